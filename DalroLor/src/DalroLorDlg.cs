/*
 * Builds the setup dialog for a DalroLor hardware object. It lists the shared communication ports
 * in a grid and lets the user connect one: a settings dialog opens for USB, TCP and serial ports,
 * and any other port type is opened directly. The connected port is shown in the link box, and
 * Disconnect closes it. ShowDialog builds the grid and one row of editors per controller first,
 * then shows the form. Only when the user presses OK does it write the port list, the controller
 * names and the pump channel numbers back to the hardware.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using HardCtrl;
using GeneralCtrls;
using System.Reflection;
using Microsoft.Win32;
using System.IO.Ports;

namespace DalroLor
{
    public partial class DalroLorDlg : SetupDlg
    {
        /// <summary>
        /// Both fields are static, so every instance of the dialog shares the same localized
        /// strings and logger.
        /// </summary>
        protected static DalroLorStrs strs = new DalroLorStrs();
        protected static log4net.ILog log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public DalroLorDlg()
        {
            // The designer sets English captions, and the lines below replace them with localized
            // text from strs. They must run after InitializeComponent, which creates the controls.
            InitializeComponent();
            lbCurrent.Text = strs.Current;
            btnDisConn.Text = strs.DisConn;
            clmHard.HeaderText = strs.Product;
            clmDescrip.HeaderText = strs.ComDescription;
            clmStatus.HeaderText = strs.Status;
            clmConnect.HeaderText = strs.Connect;
        }

        /// <summary>
        /// 刷新硬件表
        /// </summary>
        public void RefreshHardList()
        {
            try
            {
                // The coms field receives the list held by DalroLorHard, not a copy, and
                // ShowDialog assigns it back on OK.
                coms = DalroLorHard.coms;
                this.gvHardList.RowCount = coms.Count;
                for (int i = 0; i < this.gvHardList.RowCount; i++)
                {
                    // Each row's Tag holds its Com object; the click and disconnect handlers use
                    // the Tag to find the port behind a row.
                    this.gvHardList.Rows[i].Tag = coms[i];
                    this.gvHardList.Rows[i].Cells[clmHard.Index].Value = coms[i].Name;
                    this.gvHardList.Rows[i].Cells[clmDescrip.Index].Value = coms[i].GetDescrip();
                    bool openStatus = coms[i].IsOpen;
                    // An empty status string means "not connected", and the click and link logic
                    // compare against exactly "" or strs.Connected.
                    this.gvHardList.Rows[i].Cells[clmStatus.Index].Value = ((openStatus) ? strs.Connected : "");
                }
            }
            catch (Exception e)
            {
                log.Error(e.Message);
                log.Error(e.StackTrace);
                throw e;
            }
        }

        /// <summary>
        /// 链接设置按键
        /// </summary>
        protected void gvHardList_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                int iRow = e.RowIndex;
                // A negative row index means the click landed on the column header, which has no
                // port behind it.
                if (iRow < 0) return;
                Com c = gvHardList.CurrentRow.Tag as Com;
                // The click acts only in the Connect column and only while the row's status is
                // blank, so clicking an already connected port does nothing here.
                if (e.ColumnIndex == this.clmConnect.Index && (string)gvHardList.CurrentRow.Cells[this.clmStatus.Index].Value == "")
                {
                    if (c != null)
                    {
                        if (c is UsbCom)
                        {
                            SzUsbDlg dlg = new SzUsbDlg(this);
                            dlg.usbCom = c as UsbCom;
                            dlg.ShowDialog();
                        }
                        else if (c is TcpCom)
                        {
                            SzTcpDlg dlg = new SzTcpDlg(this);
                            dlg.tcpCom = c as TcpCom;
                            dlg.ShowDialog();
                        }
                        else if (c is SpCom)
                        {
                            SzSpDlg dlg = new SzSpDlg(this);
                            dlg.spCom = c as SpCom;
                            dlg.ShowDialog();
                        }
                        else
                        {
                            // Port types without a settings dialog are opened directly, and the
                            // row shows Connected only if open() returned true.
                            if (c.open())
                                gvHardList.CurrentRow.Cells[this.clmStatus.Index].Value = strs.Connected;
                        }
                    }
                }
                // Runs on every row click, in any column, so the link box always follows the
                // selected row. For dialog-configured ports it reads the status after the dialog
                // has closed.
                setLink(c);
            }
            catch (Exception expt)
            {
                MessageBox.Show(expt.Message);
            }
        }

        public void setLink(Com com)
        {
            tbLink.Text = "";
            tbLink.Tag = null;
            // The link box shows the port only when the current row is marked Connected; otherwise
            // it stays empty with a null Tag.
            if ((string)gvHardList.CurrentRow.Cells[this.clmStatus.Index].Value == strs.Connected)
            {
                tbLink.Text = (string)this.gvHardList.CurrentRow.Cells[this.clmHard.Index].Value;
                tbLink.Tag = com;
            }
        }

        protected void btnDisConn_Click(object sender, EventArgs e)
        {
            try
            {
                Com c = tbLink.Tag as Com;
                DataGridViewRow row = gvHardList.CurrentRow;
                if (c != null)
                {
                    c.close();
                    // The loop finds the row whose Tag is the same Com reference as the link. If
                    // several rows match, the last one wins.
                    foreach (DataGridViewRow r in gvHardList.Rows)
                        if (r.Tag == c) row = r;
                    tbLink.Text = "";
                    tbLink.Tag = null;
                }
                // The linked row is cleared, or the current row when no link was held, so
                // Disconnect always blanks a row's status.
                row.Cells[this.clmStatus.Index].Value = "";
            }
            catch (Exception expt)
            {
                MessageBox.Show(expt.Message);
            }
        }

        public override DialogResult ShowDialog(IWin32Window owner, Hard hard)
        {
            // Order matters here: hard must be set before RefreshCtrls, because that method builds
            // tbCtrls and cboxCtrls, which the OK branch below reads.
            this.hard = hard;
            this.Text = hard.Name + strs.Sets;
            RefreshHardList();
            RefreshCtrls();
            DialogResult result = base.ShowDialog(owner);
            if (result == DialogResult.OK)
            {
                // Nothing is written back on Cancel. Connections opened while the dialog was up
                // are not undone.
                DalroLorHard.coms = coms;
                DalroLorHard newhard = hard as DalroLorHard;
                if (newhard != null)
                {
                    for (int i = 0; i < hard.nctrls.Length; i++)
                    {
                        // tbCtrls and cboxCtrls are indexed in step with hard.nctrls, so entry i
                        // edits controller i.
                        hard.nctrls[i].Name = tbCtrls[i].Text.Trim();
                        if (hard.nctrls[i] is Pump10T_1309)
                        {
                            (hard.nctrls[i] as Pump10T_1309).hwc = byte.Parse("" + cboxCtrls[i].SelectedItem);
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// These arrays run parallel to hard.nctrls. A combo box is created for every controller,
        /// but only Pump10T_1309 entries are shown or read.
        /// </summary>
        TextBox[] tbCtrls;
        ComboBox[] cboxCtrls;
        List<Com> coms;
        public void RefreshCtrls()
        {
            int maxY = 0;
            tbCtrls = new TextBox[hard.nctrls.Length];
            cboxCtrls = new ComboBox[hard.nctrls.Length];
            for (int i = 0; i < hard.nctrls.Length; i++)
            {
                CtrlP ctrl = hard.nctrls[i] as CtrlP;
                Label lable = new Label();
                TextBox tbox = tbCtrls[i] = new TextBox();
                TextBox hwcBox = new TextBox();
                TextBox comBox = new TextBox();
                ComboBox cmbBox = cboxCtrls[i] = new ComboBox();

                #region 确定显示位置
                // Samplers and channels get no channel-number or port boxes, because those boxes
                // are set to null here and skipped below.
                if (ctrl is Sampler)
                {
                    hwcBox = null; comBox = null;
                    lable.Text = strs.Sampler;
                }
                else if (ctrl is Channel)
                {
                    hwcBox = null; comBox = null;
                    lable.Text = strs.Channel;
                }
                else if (ctrl is Valve) lable.Text = strs.Valve;
                else if (ctrl is Pump) lable.Text = strs.Pump;
                else if (ctrl is SamplerP) lable.Text = strs.Sampler;
                else if (ctrl is WorkSite) lable.Text = strs.WorkSite;
                else if (ctrl is Detector) lable.Text = strs.Detector;
                #endregion

                //确定各个控件位置
                #region 
                if (lable != null)
                {
                    lable.AutoSize = true;
                    lable.Size = lbValve.Size;
                    // Layout is copied from hidden designer controls and moved down 30 pixels per
                    // controller; for i = 2 the label lands at Y = 191 + 60 = 251.
                    lable.Location = new Point(lbValve.Location.X, lbValve.Location.Y + i * 30);
                    lable.Visible = true;
                    Controls.Add(lable);
                }

                if (tbox != null)
                {
                    tbox.Size = tbValve.Size;
                    tbox.Text = ctrl.Name;
                    tbox.Location = new Point(tbValve.Location.X, tbValve.Location.Y + i * 30);
                    tbox.Visible = true;
                    Controls.Add(tbox);
                    // Moves the name box to the front of the form's control order.
                    Controls.SetChildIndex(tbox, 0);
                }

                if (hwcBox != null)
                {
                    hwcBox.Size = tbValveHwc.Size;
                    hwcBox.Text = ctrl.hwc.ToString();
                    hwcBox.Location = new Point(tbValveHwc.Location.X, tbValveHwc.Location.Y + i * 30);
                    hwcBox.Visible = true;
                    hwcBox.ReadOnly = true;
                    Controls.Add(hwcBox);
                }

                if (comBox != null)
                {
                    comBox.Size = tbValveCom.Size;
                    comBox.Text = ctrl.com.Name.ToString();
                    comBox.Location = new Point(tbValveCom.Location.X, tbValveCom.Location.Y + i * 30);
                    comBox.Visible = true;
                    comBox.ReadOnly = true;
                    Controls.Add(comBox);
                }
                #endregion

                // After the loop this holds the Y position of the last controller's label, which
                // sets the form height.
                maxY = lable.Location.Y;
                if (ctrl is Pump10T_1309 && cmbBox != null)
                {
                    cmbBox.DropDownStyle = ComboBoxStyle.DropDownList;
                    cmbBox.Width = 40;
                    cmbBox.Items.Clear();
                    cmbBox.Items.AddRange(new object[] { 1, 2, 3, 4, 5, 6, 7, 8, 9 });
                    // The items run from 1 to 9, so channel number hwc maps to index hwc - 1; for
                    // example, hwc 4 selects item 4 at index 3. A value outside 1 to 9 makes this
                    // assignment throw.
                    cmbBox.SelectedIndex = ctrl.hwc - 1;
                    // The combo box takes the place of the read-only channel-number box, which is
                    // then hidden.
                    cmbBox.Location = hwcBox.Location;
                    Controls.Add(cmbBox);
                    hwcBox.Visible = false;
                }
            }
            // Adds 100 pixels below the last row; with three controllers the height is 251 + 100 =
            // 351.
            Height = maxY + 100;
        }
        private List<string> getComList()
        {
            List<string> list = new List<string>();
            // The data of each value under this registry key is a serial port name, and the value
            // name is ignored. If the key is absent, the method returns an empty list.
            RegistryKey keyCom = Registry.LocalMachine.OpenSubKey(@"Hardware\DeviceMap\SerialComm");
            if (keyCom != null)
            {
                string[] sSubKeys = keyCom.GetValueNames();
                foreach (string sName in sSubKeys)
                {
                    string sValue = (string)keyCom.GetValue(sName);
                    list.Add(sValue);
                }
            }
            return list;
        }
    }
}
