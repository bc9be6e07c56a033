/*
 * Dialog that lets the user choose a workstation endpoint found by a TcpCom and hand it to the
 * owning window. On Load it opens tcpCom and starts a 2-second timer that polls tcpCom.clients.
 * When clients appear, the timer fills the combo box, enables it and OK, and stops. OK stores the
 * chosen endpoint as tcpCom.connIp and notifies a DalroLorDlg owner. Closing without a chosen
 * endpoint closes tcpCom, and the Check button shows local addresses and an external address read
 * from a web page.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Net;
using System.IO;
using System.Text.RegularExpressions;
using GeneralCtrls;
using HardCtrl;
using System.Reflection;
using log4net;
using log4net.Config;
using log4net.Appender;

namespace DalroLor
{
    public class SzTcpDlg : Form
    {
        private System.ComponentModel.IContainer components;
        private GroupBox gbIP;
        private Label lbLocalIp;
        private Label lbWideIp;
        private Label lbWIp;
        private Label lbLIp;
        private Button btnCheck;
        private Label lbInfo;
        private Button btnOk;
        private GroupBox gbWorkSite;
        private ComboBox cbWorksite;
        /// <summary>
        /// Must be assigned after construction and before the form loads, or the whole form is
        /// disabled.
        /// </summary>
        public TcpCom tcpCom;
        /// <summary>
        /// Owner passed to the constructor, used only when it is a DalroLorDlg.
        /// </summary>
        public Object sender;
        protected static DalroLorStrs strs = new DalroLorStrs();
        private string ip;
        private string port;
        private System.Windows.Forms.Timer clientsTmr;
        protected static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 自动生成的代码
        private void InitializeComponent()
        {
            this.gbIP = new System.Windows.Forms.GroupBox();
            this.lbWIp = new System.Windows.Forms.Label();
            this.btnCheck = new System.Windows.Forms.Button();
            this.lbLIp = new System.Windows.Forms.Label();
            this.lbWideIp = new System.Windows.Forms.Label();
            this.lbLocalIp = new System.Windows.Forms.Label();
            this.lbInfo = new System.Windows.Forms.Label();
            this.btnOk = new System.Windows.Forms.Button();
            this.gbWorkSite = new System.Windows.Forms.GroupBox();
            this.cbWorksite = new System.Windows.Forms.ComboBox();
            this.gbIP.SuspendLayout();
            this.gbWorkSite.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbIP
            // 
            this.gbIP.Controls.Add(this.lbWIp);
            this.gbIP.Controls.Add(this.btnCheck);
            this.gbIP.Controls.Add(this.lbLIp);
            this.gbIP.Controls.Add(this.lbWideIp);
            this.gbIP.Controls.Add(this.lbLocalIp);
            this.gbIP.Location = new System.Drawing.Point(10, 36);
            this.gbIP.Name = "gbIP";
            this.gbIP.Size = new System.Drawing.Size(324, 100);
            this.gbIP.TabIndex = 0;
            this.gbIP.TabStop = false;
            this.gbIP.Text = "IPAddress";

            // 
            // lbWIp
            // 
            this.lbWIp.AutoSize = true;
            this.lbWIp.Location = new System.Drawing.Point(63, 60);
            this.lbWIp.Name = "lbWIp";
            this.lbWIp.Size = new System.Drawing.Size(41, 12);
            this.lbWIp.TabIndex = 3;
            this.lbWIp.Text = "label2";
            // 
            // btnCheck
            // 
            this.btnCheck.Location = new System.Drawing.Point(255, 60);
            this.btnCheck.Name = "btnCheck";
            this.btnCheck.Size = new System.Drawing.Size(63, 23);
            this.btnCheck.TabIndex = 4;
            this.btnCheck.Text = "Check";
            this.btnCheck.UseVisualStyleBackColor = true;
            this.btnCheck.Click += new System.EventHandler(this.btnCheck_Click);
            // 
            // lbLIp
            // 
            this.lbLIp.AutoSize = true;
            this.lbLIp.Location = new System.Drawing.Point(63, 21);
            this.lbLIp.Name = "lbLIp";
            this.lbLIp.Size = new System.Drawing.Size(41, 12);
            this.lbLIp.TabIndex = 2;
            this.lbLIp.Text = "label1";
            // 
            // lbWideIp
            // 
            this.lbWideIp.AutoSize = true;
            this.lbWideIp.Location = new System.Drawing.Point(7, 60);
            this.lbWideIp.Name = "lbWideIp";
            this.lbWideIp.Size = new System.Drawing.Size(41, 12);
            this.lbWideIp.TabIndex = 1;
            this.lbWideIp.Text = "WideIp";
            // 
            // lbLocalIp
            // 
            this.lbLocalIp.AutoSize = true;
            this.lbLocalIp.Location = new System.Drawing.Point(7, 21);
            this.lbLocalIp.Name = "lbLocalIp";
            this.lbLocalIp.Size = new System.Drawing.Size(47, 12);
            this.lbLocalIp.TabIndex = 0;
            this.lbLocalIp.Text = "LocalIp";
            // 
            // lbInfo
            // 
            this.lbInfo.AutoSize = true;
            this.lbInfo.ForeColor = System.Drawing.Color.Red;
            this.lbInfo.Location = new System.Drawing.Point(17, 9);
            this.lbInfo.Name = "lbInfo";
            this.lbInfo.Size = new System.Drawing.Size(41, 12);
            this.lbInfo.TabIndex = 5;
            this.lbInfo.Text = "label1";
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(255, 20);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(63, 23);
            this.btnOk.TabIndex = 7;
            this.btnOk.Text = "Ok";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // gbWorkSite
            // 
            this.gbWorkSite.Controls.Add(this.cbWorksite);
            this.gbWorkSite.Controls.Add(this.btnOk);
            this.gbWorkSite.Location = new System.Drawing.Point(10, 142);
            this.gbWorkSite.Name = "gbWorkSite";
            this.gbWorkSite.Size = new System.Drawing.Size(324, 70);
            this.gbWorkSite.TabIndex = 9;
            this.gbWorkSite.TabStop = false;
            this.gbWorkSite.Text = "WorkSite";
            // 
            // cbWorksite
            // 
            this.cbWorksite.FormattingEnabled = true;
            this.cbWorksite.Location = new System.Drawing.Point(9, 20);
            this.cbWorksite.Name = "cbWorksite";
            this.cbWorksite.Size = new System.Drawing.Size(151, 20);
            this.cbWorksite.TabIndex = 8;
            // 
            // SzTcpDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(346, 238);
            this.Controls.Add(this.lbInfo);
            this.Controls.Add(this.gbIP);
            this.Controls.Add(this.gbWorkSite);
            this.Name = "SzTcpDlg";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SzTcpDlg";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.SzTcpDlg_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.SzTcpDlg_FormClosed);
            this.gbIP.ResumeLayout(false);
            this.gbIP.PerformLayout();
            this.gbWorkSite.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        /// <summary>
        /// The combo box and OK stay disabled until the timer finds clients. The timer is created
        /// here but only started in Load.
        /// </summary>
        public SzTcpDlg(Object sender)
        {
            this.components = null;

            InitializeComponent();
            this.sender = sender;
            lbLIp.Text = "";
            lbWIp.Text = "";
            gbIP.Text = strs.IpAddress;
            lbWideIp.Text = strs.WideIP;
            lbLocalIp.Text = strs.LocalIP;
            btnCheck.Text = strs.CheckIP;
            btnOk.Text = strs.OK;
            gbWorkSite.Text = strs.WorkSite;
            cbWorksite.Enabled = false;
            btnOk.Enabled = false;
            this.Text = strs.Sets + "IP";
            clientsTmr = new System.Windows.Forms.Timer();//扫描时间
            clientsTmr.Interval = 2000;//初始值,2000ms
            clientsTmr.Tick += new EventHandler(clientsTmr_Tick);
        }
        private void SzTcpDlg_Load(Object sender, EventArgs e)
        {
            // Without a TcpCom there is nothing to scan, so the form is left disabled.
            if (tcpCom == null)
            {
                this.Enabled = false;
                return;
            }
            lbInfo.Text = "正在扫描可连接的工作站ip";
            clientsTmr.Enabled = true;
            btnOk.Enabled = false;
            cbWorksite.Items.Clear();
            cbWorksite.Enabled = false;
            tcpCom.open();
            clientsTmr.Enabled = true;
        }
        private void SzTcpDlg_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Closes the TcpCom only when no endpoint was chosen, so a chosen connection stays
            // open.
            if (tcpCom != null && tcpCom.connIp == null)
                tcpCom.close();
            clientsTmr.Enabled = false;
        }

        #region Net functions
        /// <summary>
        /// Lists every host address separated by commas and removes the trailing comma. The ip
        /// field is left holding the last address in the list.
        /// </summary>
        private void btnCheck_Click(Object sender, EventArgs e)
        {
            try
            {
                lbLIp.Text = "";
                lbWIp.Text = "";
                IPAddress[] ips = GetServerIP();
                for (int i = 0; i < ips.Length; i++)
                {
                    this.ip = ips[i].ToString();
                    lbLIp.Text += ip + ",";
                }
                lbLIp.Text = lbLIp.Text.Substring(0, lbLIp.Text.Length - 1);
                lbWIp.Text = GetWIPAddress();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private IPAddress[] GetServerIP()
        {
            IPHostEntry ipHost = Dns.GetHostByName(Dns.GetHostName());
            return ipHost.AddressList;
        }
        /// <summary>
        /// Reads the page with the system default encoding and returns the first dotted four-number
        /// group, or an empty string if none matches.
        /// </summary>
        private string GetWIPAddress()
        {
            string sURL = "http://iframe.ip138.com/ic.asp";
            Uri url = new Uri(sURL);
            WebRequest wr = WebRequest.Create(url);
            string all;
            using (WebResponse resp = wr.GetResponse())
            using (Stream s = resp.GetResponseStream())
            using (StreamReader sr = new StreamReader(s, System.Text.Encoding.Default))
                all = sr.ReadToEnd();
            Match reg;
            string sreg = @"(\d+)\.(\d+)\.(\d+)\.(\d+)";
            reg = Regex.Match(all, sreg, RegexOptions.IgnoreCase);
            return reg.ToString();
        }

        /// <summary>
        /// The dialog closes even if the selection matches no client. On a match, the owner's
        /// hardware list is refreshed before the link is passed to it.
        /// </summary>
        private void btnOk_Click(Object sender, EventArgs e)
        {
            try
            {
                IPEndPoint node = (IPEndPoint)cbWorksite.SelectedItem;
                for (int i = 0; i < tcpCom.clients.Count; i++)
                {
                    if (tcpCom.clients[i] == node)
                    {
                        tcpCom.connIp = tcpCom.clients[i];//选中的连接工作站
                        if (this.sender is DalroLorDlg)
                        {
                            (this.sender as DalroLorDlg).RefreshHardList();
                            (this.sender as DalroLorDlg).setLink(tcpCom);
                        }
                        break;
                    }
                }
                this.Close();
            }
            catch(Exception ex)
            {
                log.Error(ex.Message);
                log.Error(ex.StackTrace);
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// The list is rebuilt on every tick, and polling stops after the first non-empty result.
        /// The current connection is preselected if set, otherwise the first client is.
        /// </summary>
        private void clientsTmr_Tick(Object sender, EventArgs e)
        {
            try
            {
            cbWorksite.Items.Clear();
            if (tcpCom.clients.Count > 0)
            {
                cbWorksite.Items.AddRange(tcpCom.clients.ToArray());
                clientsTmr.Enabled = false;
                cbWorksite.Enabled = true;
                btnOk.Enabled = true;
                lbInfo.Text = "查询到" + tcpCom.clients.Count + "个工作站ip";
            }
            else
            {
                lbInfo.Text = "正在扫描可连接的工作站ip";
            }
            if (tcpCom.connIp != null)
                cbWorksite.SelectedItem = tcpCom.connIp;
            else if (tcpCom.clients.Count > 0)
                cbWorksite.SelectedIndex = 0;
            }
            catch(Exception ex)
            {
                log.Error(ex.Message);
                log.Error(ex.StackTrace);
            }
        }

    }
    #endregion
}
