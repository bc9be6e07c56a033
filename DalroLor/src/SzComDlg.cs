/*
 * Two modal settings dialogs, one for a serial link and one for a USB link, edit a link object
 * that the caller assigns to spCom or usbCom before the form loads. On Load each dialog fills its
 * lists from that link, or disables the whole form when none was assigned. OK closes the link,
 * writes the chosen settings into it, reopens it and sets needOpen. When the constructor's sender
 * is a DalroLorDlg, OK then refreshes that window's hardware list and passes it the link. Any
 * exception along the way is logged and shown, and the dialog stays open.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO.Ports;
using System.Windows.Forms;
using GeneralCtrls;
using log4net;

namespace DalroLor
{
    /// <summary>
    /// 串口连接设置：端口、波特率、校验；确定后打开串口并在设置对话框中显示为已连接
    /// </summary>
    public class SzSpDlg : Form
    {
        protected static DalroLorStrs strs = new DalroLorStrs();
        protected static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        public SpCom spCom;
        public Object sender;
        public ComboBox cbPort, cbBaud, cbParity;
        public Button btnOk, btnCancel;

        public SzSpDlg(Object sender)
        {
            this.sender = sender;
            Text = strs.Sets + strs.Port;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(260, 150);
            // AddRow makes every combo a fixed list, so the port combo is switched to an editable
            // DropDown here, letting a port name be typed that is not in the list.
            cbPort = AddRow(strs.Port, 10); cbPort.DropDownStyle = ComboBoxStyle.DropDown;
            // The baud combo is editable too, so any integer can be typed; it is parsed only when
            // OK is clicked.
            cbBaud = AddRow(strs.Baud, 40); cbBaud.DropDownStyle = ComboBoxStyle.DropDown;
            cbBaud.Items.AddRange(new object[] { 2400, 4800, 9600, 19200, 38400, 57600, 115200 });
            // Parity keeps the fixed list, so only the three listed values can be picked.
            cbParity = AddRow(strs.Parity, 70);
            cbParity.Items.AddRange(new object[] { Parity.None, Parity.Odd, Parity.Even });
            btnOk = new Button(); btnOk.Text = strs.OK; btnOk.Location = new Point(60, 110);
            btnCancel = new Button(); btnCancel.Text = strs.Cancel; btnCancel.Location = new Point(150, 110);
            btnCancel.DialogResult = DialogResult.Cancel;
            btnOk.Click += btnOk_Click;
            Controls.Add(btnOk); Controls.Add(btnCancel);
            AcceptButton = btnOk; CancelButton = btnCancel;
            Load += SzSpDlg_Load;
        }

        /// <summary>
        /// The label sits 3 px lower than its combo so the two line up; the combo spans x 90 to 240
        /// inside the 260 px client width.
        /// </summary>
        ComboBox AddRow(string label, int y)
        {
            Label lb = new Label(); lb.Text = label; lb.Location = new Point(10, y + 3); lb.AutoSize = true;
            ComboBox cb = new ComboBox(); cb.Location = new Point(90, y); cb.Width = 150; cb.DropDownStyle = ComboBoxStyle.DropDownList;
            Controls.Add(lb); Controls.Add(cb);
            return cb;
        }

        void SzSpDlg_Load(object s, EventArgs e)
        {
            // Without a link there is nothing to show or edit, so the form is disabled and the
            // controls are left empty.
            if (spCom == null) { Enabled = false; return; }
            cbPort.Items.Clear();
            foreach (string p in SerialPort.GetPortNames()) cbPort.Items.Add(p);
            // A saved port that is not currently present is put first in the list so it still
            // shows; with saved "COM7" and ports COM1 and COM3 the list reads COM7, COM1, COM3.
            if (!string.IsNullOrEmpty(spCom.port) && !cbPort.Items.Contains(spCom.port)) cbPort.Items.Insert(0, spCom.port);
            cbPort.Text = spCom.port;
            cbBaud.Text = spCom.baud.ToString();
            // The items are boxed Parity values, so a saved None, Odd or Even is matched. Any
            // other value selects nothing, and OK then leaves spCom.parity unchanged.
            cbParity.SelectedItem = spCom.parity;
        }

        /// <summary>
        /// 保存设置并打开串口；成功后需要在程序启动时重新打开
        /// </summary>
        void btnOk_Click(object s, EventArgs e)
        {
            try
            {
                // The port is closed before its settings change so that open applies the new port,
                // baud and parity.
                spCom.close();
                spCom.port = cbPort.Text.Trim();
                // Text such as "96OO" makes int.Parse throw, and the catch below keeps the dialog
                // open.
                spCom.baud = int.Parse(cbBaud.Text.Trim());
                if (cbParity.SelectedItem != null) spCom.parity = (Parity)cbParity.SelectedItem;
                spCom.open();
                // needOpen marks the link to be opened by the main window at the next start.
                spCom.needOpen = true;
                if (sender is DalroLorDlg)
                {
                    (sender as DalroLorDlg).RefreshHardList();
                    (sender as DalroLorDlg).setLink(spCom);
                }
                // Setting DialogResult ends a modal dialog; Close also covers a form shown without
                // ShowDialog.
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                log.Error(ex.Message);
                MessageBox.Show(ex.Message);
            }
        }
    }

    /// <summary>
    /// USB连接设置：列出USBXpress设备的产品号，选中后打开
    /// </summary>
    public class SzUsbDlg : Form
    {
        protected static DalroLorStrs strs = new DalroLorStrs();
        protected static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        public UsbCom usbCom;
        public Object sender;
        public ComboBox cbProduct;
        public Button btnOk, btnCancel;

        public SzUsbDlg(Object sender)
        {
            this.sender = sender;
            Text = strs.Sets + "USB";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(260, 90);
            Label lb = new Label(); lb.Text = strs.Product; lb.Location = new Point(10, 13); lb.AutoSize = true;
            cbProduct = new ComboBox(); cbProduct.Location = new Point(90, 10); cbProduct.Width = 150; cbProduct.DropDownStyle = ComboBoxStyle.DropDownList;
            btnOk = new Button(); btnOk.Text = strs.OK; btnOk.Location = new Point(60, 50);
            btnCancel = new Button(); btnCancel.Text = strs.Cancel; btnCancel.Location = new Point(150, 50);
            btnCancel.DialogResult = DialogResult.Cancel;
            btnOk.Click += btnOk_Click;
            Controls.AddRange(new Control[] { lb, cbProduct, btnOk, btnCancel });
            AcceptButton = btnOk; CancelButton = btnCancel;
            Load += SzUsbDlg_Load;
        }

        void SzUsbDlg_Load(object s, EventArgs e)
        {
            if (usbCom == null) { Enabled = false; return; }
            // products is emptied before scanUsbs so that the list shows only what this scan adds.
            usbCom.products.Clear();
            usbCom.scanUsbs();
            cbProduct.Items.Clear();
            cbProduct.Items.AddRange(usbCom.products.ToArray());
            // The current product is kept selected if the scan still lists it; otherwise the first
            // product is selected.
            if (usbCom.products.Contains(usbCom.currProduct)) cbProduct.SelectedItem = usbCom.currProduct;
            else if (cbProduct.Items.Count > 0) cbProduct.SelectedIndex = 0;
            // With no product found, OK stays disabled, so the click handler always has a selected
            // item to cast.
            btnOk.Enabled = cbProduct.Items.Count > 0;
        }

        void btnOk_Click(object s, EventArgs e)
        {
            try
            {
                usbCom.close();
                // The items come from products as strings, so the cast matches what was listed.
                usbCom.currProduct = (string)cbProduct.SelectedItem;
                usbCom.open();
                usbCom.needOpen = true;
                if (sender is DalroLorDlg)
                {
                    (sender as DalroLorDlg).RefreshHardList();
                    (sender as DalroLorDlg).setLink(usbCom);
                }
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                log.Error(ex.Message);
                MessageBox.Show(ex.Message);
            }
        }
    }
}
