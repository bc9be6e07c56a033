/*
 * Builds a Windows Forms page for one work site, where the user can view and set network
 * addresses, choose a sampling frequency, send a zero command and toggle frequency display.
 * ref_data moves settings both ways between a WorkSiteData object and the controls, and
 * BatchCommand runs it after the base page's own batch step. Button handlers read the controls and
 * pass the values to the first entry of ctrls, cast as a WorkSite. updateIps writes address
 * results back into the text boxes through Invoke.
 */
using System;
using System.Collections.Generic;

using System.Windows.Forms;
using System.Drawing;

using System.ComponentModel;

using log4net;
using System.Reflection;

using HardCtrl;
using GeneralCtrls;

namespace DalroLor
{
    public class WorkSitePage : CtrlPage
    {
        GroupBox gbParam;
        Label lbSuperM;
        Label lbBusiM;
        Label lbLocalM;
        Button btnSet;
        Button btnView;
        TextBox tbSuper;
        TextBox tbBusi;
        TextBox tbLocal;

        GroupBox gbFreq;
        Button btnFreq;
        ComboBox cbFreq;

        TextBox tbGateway;
        TextBox tbSubnetMask;
        TextBox tbLocalIp;
        Label lbGateway;
        Label lbSubnetMask;
        Label lbLocalIp;

        /// <summary>
        /// Shared by all page instances; it supplies the localized captions that replace the
        /// designer's placeholder texts in the constructor.
        /// </summary>
        protected static DalroLorStrs strs = new DalroLorStrs();
        protected static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        
        CheckBox cbShFreq;

        public WorkSitePage()
        {
            // Must run first, because every later line sets properties on controls that it
            // creates.
            InitializeComponent();

            btnFreq.Text = strs.Sets;
            // Selects the first designer item, "1", so the combo does not start empty.
            cbFreq.SelectedIndex = 0;

            lbLocalIp.Text = strs.LocalIP;
            lbSubnetMask.Text = strs.SubnetMask;
            lbGateway.Text = strs.Gateway;
            lbLocalM.Text = strs.LocalManager;
            lbBusiM.Text = strs.BusiManager;
            lbSuperM.Text = strs.SuperManager;
            btnView.Text = strs.View;
            btnSet.Text = strs.Sets;
            cbShFreq.Text = strs.SampleFreq;
            gbParam.Text = strs.Param + strs.Sets;
            gbFreq.Text = strs.SampleFreq;
            btnZero.Text = strs.SetZero;
            Name = strs.WorkSite;

            // ref_data casts this back to WorkSiteData, so it must stay that type.
            data = new WorkSiteData();
            data.insWinWidth = 150;

            Shared = false;

            InsPanel = new WorkSitePanel(this);
        }

        public void Sample(bool start)
        {
        }

        public void Analy(bool start)
        {
        }

        #region Reference
        protected override void ref_data(bool read)
        {
            try
            {
                WorkSiteData vd = data as WorkSiteData;

                base.ref_data(read);

                if (read)
                {
                    // When read is true, settings flow from the data object into the controls, and
                    // the three show flags decide which parts are visible or usable.
                    gbParam.Visible = vd.shCtrlParam;
                    gbFreq.Enabled = vd.shCtrlFreqSet;
                    btnZero.Visible = vd.shCtrlZero;

                    // With frequency setting disabled, the combo holds only the stored value. For
                    // example, freq 50 gives a one-item list with 50 selected.
                    if (!vd.shCtrlFreqSet)
                    {
                        cbFreq.Items.Clear();
                        cbFreq.Items.Add(vd.freq);
                        cbFreq.SelectedIndex = 0;
                    }
                    else
                    {
                        // Otherwise the designer's fixed list is replaced by freqList and the
                        // stored value is selected in it. A null list leaves the combo empty.
                        cbFreq.Items.Clear();
                        if (vd.freqList != null)
                        {
                            for (int i = 0; i < vd.freqList.Length; i++)
                                cbFreq.Items.Add(vd.freqList[i]);
                        }
                        cbFreq.SelectedItem = vd.freq;
                    }
                    cbShFreq.Checked = vd.shFreq;
                }
                else
                {
                    // Only the frequency combo's current item is written back, and only while the
                    // send button is visible and an item is selected.
                    if (btnFreq.Visible && cbFreq.SelectedItem != null)
                        vd.freq = Convert.ToInt32(cbFreq.SelectedItem);

                    vd.shFreq = cbShFreq.Checked;
                }
            }
            catch (Exception e)
            {
                log.Error(e.Message);
                log.Error(e.StackTrace);
                MessageBox.Show(e.Message);
                // The error is logged and shown first, then rethrown so the caller sees the
                // failure.
                throw e;
            }
        }
        #endregion
        public override string BatchCommand(bool set)
        {
            string res = base.BatchCommand(set);
            // A non-empty result from the base step is an error, and it stops the work-site step
            // from running.
            if (!string.IsNullOrEmpty(res)) return res;

            try
            {
                // set is passed as read, so true pushes stored settings into the controls and
                // false collects the controls into the data object. An empty string means success;
                // otherwise the exception's message is returned.
                ref_data(set);
                return "";
            }
            catch (Exception e)
            {
                log.Error(e.Message);
                log.Error(e.StackTrace);
                MessageBox.Show(e.Message);
                return e.Message;
            }
        }

        private void btnFreq_Click(object sender, EventArgs e)
        {
            WorkSite ctrl = ctrls[0] as WorkSite;

            if (cbFreq.SelectedItem == null) return;
            // Convert.ToInt32 handles both the designer's string items and the values added from
            // freqList.
            ctrl.SetFreq(Convert.ToInt32(cbFreq.SelectedItem));
        }

        private void btnSet_Click(object sender, EventArgs e)
        {
            try
            {
                string ip0 = tbLocalIp.Text.Trim();
                string ip1 = tbSubnetMask.Text.Trim();
                string ip2 = tbGateway.Text.Trim();
                string ip3 = tbLocal.Text.Trim();
                string ip4 = tbBusi.Text.Trim();
                string ip5 = tbSuper.Text.Trim();

                System.Text.RegularExpressions.Regex reg = new 
                    System.Text.RegularExpressions.Regex(@"^((?:(?:25[0-5]|2[0-4]\d|((1\d{2})|([1-9]?\d)))\.){3}(?:25[0-5]|2[0-4]\d|((1\d{2})|([1-9]?\d))))$");
                
                // Checking stops at the first bad field, whose message the catch below shows, so
                // nothing is sent unless all six fields match.
                if (!reg.IsMatch(ip0)) 
                    throw new Exception("本机Ip不正确");
                if (!reg.IsMatch(ip1))
                    throw new Exception("子网掩码不正确");
                if (!reg.IsMatch(ip2))
                    throw new Exception("网关不正确");
                if (!reg.IsMatch(ip3))
                    throw new Exception("本地处理Ip地址不正确");
                if (!reg.IsMatch(ip4))
                    throw new Exception("业务主管Ip地址不正确");
                if (!reg.IsMatch(ip5))
                    throw new Exception("上级主管Ip地址不正确");
                // The order is local IP, mask, gateway, then the local, business and super manager
                // addresses, the same indices that updateIps reads back.
                List<string> ips = new List<string>();
                ips.Add(ip0);
                ips.Add(ip1);
                ips.Add(ip2);
                ips.Add(ip3);
                ips.Add(ip4);
                ips.Add(ip5);

                (ctrls[0] as WorkSite).SetIps(ips);
            }
            catch (Exception ee)
            {
                MessageBox.Show(ee.Message);
            }
        }


        private void btnView_Click(object sender, EventArgs e)
        {
            (ctrls[0] as WorkSite).ViewIps(null);
        }

        public void updateIps(string[] ips)
        {
            try
            {
                // A null array or one with fewer than six entries is ignored, and no box changes.
                if (ips != null && ips.Length >= 6)
                {
                    // Invoke runs each assignment on the thread that owns the text box, so this
                    // method can be called from a non-UI thread. Any exception is shown in a
                    // message box.
                    tbLocalIp.Invoke(new EventHandler(delegate(object b, EventArgs c)
                    {
                        tbLocalIp.Text = ips[0];
                    }));
                    tbSubnetMask.Invoke(new EventHandler(delegate(object b, EventArgs c)
                    {
                        tbSubnetMask.Text = ips[1];
                    }));
                    tbGateway.Invoke(new EventHandler(delegate(object b, EventArgs c)
                    {
                        tbGateway.Text = ips[2];
                    }));
                    tbLocal.Invoke(new EventHandler(delegate(object b, EventArgs c)
                    {
                        tbLocal.Text = ips[3];
                    }));
                    tbBusi.Invoke(new EventHandler(delegate(object b, EventArgs c)
                    {
                        tbBusi.Text = ips[4];
                    }));
                    tbSuper.Invoke(new EventHandler(delegate(object b, EventArgs c)
                    {
                        tbSuper.Text = ips[5];
                    }));
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
        }

        private void cbShow_CheckedChanged(object sender, EventArgs e)
        {
            // Writes the check state into the data object at once, without waiting for ref_data.
            if ((sender as CheckBox) == cbShFreq)
            {
                (data as WorkSiteData).shFreq = cbShFreq.Checked;
            }
        }

        private void btnZero_Click(object sender, EventArgs e)
        {
            (ctrls[0] as WorkSite).Zero();
        }
        Button btnZero;

        #region Component_Designer
        private System.ComponentModel.IContainer components = null;
        protected override void Dispose(bool disposing)
        {
            // components holds non-control resources and is disposed only when disposing is true.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Adds the new controls to tpHardParas and tpShows, which this class uses but does not
        /// declare, while layout is suspended. The captions set here are replaced in the
        /// constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.gbParam = new System.Windows.Forms.GroupBox();
            this.tbGateway = new System.Windows.Forms.TextBox();
            this.tbSubnetMask = new System.Windows.Forms.TextBox();
            this.tbLocalIp = new System.Windows.Forms.TextBox();
            this.lbGateway = new System.Windows.Forms.Label();
            this.lbSubnetMask = new System.Windows.Forms.Label();
            this.lbLocalIp = new System.Windows.Forms.Label();
            this.tbSuper = new System.Windows.Forms.TextBox();
            this.tbBusi = new System.Windows.Forms.TextBox();
            this.tbLocal = new System.Windows.Forms.TextBox();
            this.btnView = new System.Windows.Forms.Button();
            this.btnSet = new System.Windows.Forms.Button();
            this.lbSuperM = new System.Windows.Forms.Label();
            this.lbBusiM = new System.Windows.Forms.Label();
            this.lbLocalM = new System.Windows.Forms.Label();
            this.gbFreq = new System.Windows.Forms.GroupBox();
            this.btnFreq = new System.Windows.Forms.Button();
            this.cbFreq = new System.Windows.Forms.ComboBox();
            this.cbShFreq = new System.Windows.Forms.CheckBox();
            this.btnZero = new System.Windows.Forms.Button();
            this.tpHardParas.SuspendLayout();
            this.tpShows.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.gbParam.SuspendLayout();
            this.gbFreq.SuspendLayout();
            this.SuspendLayout();
            // 
            // tpHardParas
            // 
            this.tpHardParas.Controls.Add(this.btnZero);
            this.tpHardParas.Controls.Add(this.gbFreq);
            this.tpHardParas.Controls.Add(this.gbParam);
            // 
            // tpShows
            // 
            this.tpShows.Controls.Add(this.cbShFreq);
            // 
            // gbParam
            // 
            this.gbParam.Controls.Add(this.tbGateway);
            this.gbParam.Controls.Add(this.tbSubnetMask);
            this.gbParam.Controls.Add(this.tbLocalIp);
            this.gbParam.Controls.Add(this.lbGateway);
            this.gbParam.Controls.Add(this.lbSubnetMask);
            this.gbParam.Controls.Add(this.lbLocalIp);
            this.gbParam.Controls.Add(this.tbSuper);
            this.gbParam.Controls.Add(this.tbBusi);
            this.gbParam.Controls.Add(this.tbLocal);
            this.gbParam.Controls.Add(this.btnView);
            this.gbParam.Controls.Add(this.btnSet);
            this.gbParam.Controls.Add(this.lbSuperM);
            this.gbParam.Controls.Add(this.lbBusiM);
            this.gbParam.Controls.Add(this.lbLocalM);
            this.gbParam.Location = new System.Drawing.Point(12, 63);
            this.gbParam.Name = "gbParam";
            this.gbParam.Size = new System.Drawing.Size(323, 190);
            this.gbParam.TabIndex = 16;
            this.gbParam.TabStop = false;
            this.gbParam.Text = "Parameter";
            // 
            // tbGateway
            // 
            this.tbGateway.Location = new System.Drawing.Point(107, 74);
            this.tbGateway.Name = "tbGateway";
            this.tbGateway.Size = new System.Drawing.Size(122, 22);
            this.tbGateway.TabIndex = 10;
            // 
            // tbSubnetMask
            // 
            this.tbSubnetMask.Location = new System.Drawing.Point(107, 48);
            this.tbSubnetMask.Name = "tbSubnetMask";
            this.tbSubnetMask.Size = new System.Drawing.Size(122, 22);
            this.tbSubnetMask.TabIndex = 11;
            // 
            // tbLocalIp
            // 
            this.tbLocalIp.Location = new System.Drawing.Point(107, 21);
            this.tbLocalIp.Name = "tbLocalIp";
            this.tbLocalIp.Size = new System.Drawing.Size(122, 22);
            this.tbLocalIp.TabIndex = 12;
            // 
            // lbGateway
            // 
            this.lbGateway.AutoSize = true;
            this.lbGateway.Location = new System.Drawing.Point(8, 77);
            this.lbGateway.Name = "lbGateway";
            this.lbGateway.Size = new System.Drawing.Size(55, 14);
            this.lbGateway.TabIndex = 9;
            this.lbGateway.Text = "Gateway";
            // 
            // lbSubnetMask
            // 
            this.lbSubnetMask.AutoSize = true;
            this.lbSubnetMask.Location = new System.Drawing.Point(8, 51);
            this.lbSubnetMask.Name = "lbSubnetMask";
            this.lbSubnetMask.Size = new System.Drawing.Size(73, 14);
            this.lbSubnetMask.TabIndex = 8;
            this.lbSubnetMask.Text = "SubnetMask";
            // 
            // lbLocalIp
            // 
            this.lbLocalIp.AutoSize = true;
            this.lbLocalIp.Location = new System.Drawing.Point(8, 21);
            this.lbLocalIp.Name = "lbLocalIp";
            this.lbLocalIp.Size = new System.Drawing.Size(45, 14);
            this.lbLocalIp.TabIndex = 7;
            this.lbLocalIp.Text = "LocalIp";
            // 
            // tbSuper
            // 
            this.tbSuper.Location = new System.Drawing.Point(107, 156);
            this.tbSuper.Name = "tbSuper";
            this.tbSuper.Size = new System.Drawing.Size(122, 22);
            this.tbSuper.TabIndex = 6;
            // 
            // tbBusi
            // 
            this.tbBusi.Location = new System.Drawing.Point(107, 129);
            this.tbBusi.Name = "tbBusi";
            this.tbBusi.Size = new System.Drawing.Size(122, 22);
            this.tbBusi.TabIndex = 6;
            // 
            // tbLocal
            // 
            this.tbLocal.Location = new System.Drawing.Point(107, 102);
            this.tbLocal.Name = "tbLocal";
            this.tbLocal.Size = new System.Drawing.Size(122, 22);
            this.tbLocal.TabIndex = 6;
            // 
            // btnView
            // 
            this.btnView.Location = new System.Drawing.Point(256, 128);
            this.btnView.Name = "btnView";
            this.btnView.Size = new System.Drawing.Size(63, 23);
            this.btnView.TabIndex = 5;
            this.btnView.Text = "View";
            this.btnView.UseVisualStyleBackColor = true;
            this.btnView.Click += new System.EventHandler(this.btnView_Click);
            // 
            // btnSet
            // 
            this.btnSet.Location = new System.Drawing.Point(256, 155);
            this.btnSet.Name = "btnSet";
            this.btnSet.Size = new System.Drawing.Size(63, 23);
            this.btnSet.TabIndex = 4;
            this.btnSet.Text = "Set";
            this.btnSet.UseVisualStyleBackColor = true;
            this.btnSet.Click += new System.EventHandler(this.btnSet_Click);
            // 
            // lbSuperM
            // 
            this.lbSuperM.AutoSize = true;
            this.lbSuperM.Location = new System.Drawing.Point(8, 159);
            this.lbSuperM.Name = "lbSuperM";
            this.lbSuperM.Size = new System.Drawing.Size(89, 14);
            this.lbSuperM.TabIndex = 2;
            this.lbSuperM.Text = "Super Manager";
            // 
            // lbBusiM
            // 
            this.lbBusiM.AutoSize = true;
            this.lbBusiM.Location = new System.Drawing.Point(8, 132);
            this.lbBusiM.Name = "lbBusiM";
            this.lbBusiM.Size = new System.Drawing.Size(102, 14);
            this.lbBusiM.TabIndex = 1;
            this.lbBusiM.Text = "Business Manager";
            // 
            // lbLocalM
            // 
            this.lbLocalM.AutoSize = true;
            this.lbLocalM.Location = new System.Drawing.Point(8, 102);
            this.lbLocalM.Name = "lbLocalM";
            this.lbLocalM.Size = new System.Drawing.Size(84, 14);
            this.lbLocalM.TabIndex = 0;
            this.lbLocalM.Text = "Local Manager";
            // 
            // gbFreq
            // 
            this.gbFreq.Controls.Add(this.btnFreq);
            this.gbFreq.Controls.Add(this.cbFreq);
            this.gbFreq.Location = new System.Drawing.Point(12, 6);
            this.gbFreq.Name = "gbFreq";
            this.gbFreq.Size = new System.Drawing.Size(209, 51);
            this.gbFreq.TabIndex = 17;
            this.gbFreq.TabStop = false;
            this.gbFreq.Text = "Freq";
            // 
            // btnFreq
            // 
            this.btnFreq.Location = new System.Drawing.Point(106, 20);
            this.btnFreq.Name = "btnFreq";
            this.btnFreq.Size = new System.Drawing.Size(75, 23);
            this.btnFreq.TabIndex = 9;
            this.btnFreq.Text = "Set";
            this.btnFreq.UseVisualStyleBackColor = true;
            this.btnFreq.Click += new System.EventHandler(this.btnFreq_Click);
            // 
            // cbFreq
            // 
            this.cbFreq.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFreq.FormattingEnabled = true;
            this.cbFreq.Items.AddRange(new object[] {
            "1",
            "5",
            "10",
            "25",
            "50",
            "100",
            "500",
            "1000"});
            this.cbFreq.Location = new System.Drawing.Point(17, 20);
            this.cbFreq.Name = "cbFreq";
            this.cbFreq.Size = new System.Drawing.Size(75, 22);
            this.cbFreq.TabIndex = 8;
            // 
            // cbShFreq
            // 
            this.cbShFreq.AutoSize = true;
            this.cbShFreq.Location = new System.Drawing.Point(18, 16);
            this.cbShFreq.Name = "cbShFreq";
            this.cbShFreq.Size = new System.Drawing.Size(50, 18);
            this.cbShFreq.TabIndex = 0;
            this.cbShFreq.Text = "Freq";
            this.cbShFreq.UseVisualStyleBackColor = true;
            this.cbShFreq.CheckedChanged += new System.EventHandler(this.cbShow_CheckedChanged);
            // 
            // btnZero
            // 
            this.btnZero.Location = new System.Drawing.Point(238, 26);
            this.btnZero.Name = "btnZero";
            this.btnZero.Size = new System.Drawing.Size(75, 23);
            this.btnZero.TabIndex = 19;
            this.btnZero.Text = "Zero";
            this.btnZero.UseVisualStyleBackColor = true;
            this.btnZero.Click += new System.EventHandler(this.btnZero_Click);
            // 
            // WorkSitePage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.Name = "WorkSitePage";
            this.tpHardParas.ResumeLayout(false);
            this.tpShows.ResumeLayout(false);
            this.tpShows.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.gbParam.ResumeLayout(false);
            this.gbParam.PerformLayout();
            this.gbFreq.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
    #region WorkSite Panel
    /// <summary>
    /// A CtrlPanel for an owning page with a fixed width of 160. Begin has an empty body that
    /// subclasses can override.
    /// </summary>
    public class SmplPPanel : CtrlPanel
    {
        public SmplPPanel(CtrlPage owner)
            : base(owner)
        {
            Width = 160;
        }

        public virtual void Begin()
        {
        }

    }
    #endregion
}
