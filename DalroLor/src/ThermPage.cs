/*
 * Provides a WinForms settings page for a thermostat: a set-temperature text box and two display
 * checkboxes, bound to a ThermData object. ref_data copies values between the controls and that
 * object in either direction. BatchCommand first lets the base class handle its own parameters,
 * then copies values from the form and sends the temperature to the first controller.
 */
using System;

namespace DalroLor
{
    public class ThermPage : HardCtrl.CtrlPage
    {

        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组建设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.lbSetTemp = new System.Windows.Forms.Label();
            this.tbSetTemp = new System.Windows.Forms.TextBox();
            this.cbClmInfo = new System.Windows.Forms.CheckBox();
            this.cbCurTemp = new System.Windows.Forms.CheckBox();
            this.tpHardParas.SuspendLayout();
            this.tpShows.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tpHardParas
            // 
            this.tpHardParas.Controls.Add(this.tbSetTemp);
            this.tpHardParas.Controls.Add(this.lbSetTemp);
            this.tpHardParas.Size = new System.Drawing.Size(363, 185);
            // 
            // tpShows
            // 
            this.tpShows.Controls.Add(this.cbCurTemp);
            this.tpShows.Controls.Add(this.cbClmInfo);
            this.tpShows.Size = new System.Drawing.Size(363, 185);
            // 
            // tabControl1
            // 
            this.tabControl1.Size = new System.Drawing.Size(371, 215);
            // 
            // lbSetTemp
            // 
            this.lbSetTemp.AutoSize = true;
            this.lbSetTemp.Location = new System.Drawing.Point(6, 19);
            this.lbSetTemp.Name = "lbSetTemp";
            this.lbSetTemp.Size = new System.Drawing.Size(58, 14);
            this.lbSetTemp.TabIndex = 1;
            this.lbSetTemp.Text = "SetTemp";
            // 
            // tbSetTemp
            // 
            this.tbSetTemp.Location = new System.Drawing.Point(110, 16);
            this.tbSetTemp.Name = "tbSetTemp";
            this.tbSetTemp.Size = new System.Drawing.Size(52, 22);
            this.tbSetTemp.TabIndex = 2;
            // 
            // cbClmInfo
            // 
            this.cbClmInfo.AutoSize = true;
            this.cbClmInfo.Location = new System.Drawing.Point(17, 16);
            this.cbClmInfo.Name = "cbClmInfo";
            this.cbClmInfo.Size = new System.Drawing.Size(67, 18);
            this.cbClmInfo.TabIndex = 0;
            this.cbClmInfo.Text = "ClmInfo";
            this.cbClmInfo.UseVisualStyleBackColor = true;
            // 
            // cbCurTemp
            // 
            this.cbCurTemp.AutoSize = true;
            this.cbCurTemp.Location = new System.Drawing.Point(17, 40);
            this.cbCurTemp.Name = "cbCurTemp";
            this.cbCurTemp.Size = new System.Drawing.Size(76, 18);
            this.cbCurTemp.TabIndex = 0;
            this.cbCurTemp.Text = "CurTemp";
            this.cbCurTemp.UseVisualStyleBackColor = true;
            // 
            // ThermPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.Name = "ThermPage";
            this.Size = new System.Drawing.Size(371, 219);
            this.tpHardParas.ResumeLayout(false);
            this.tpHardParas.PerformLayout();
            this.tpShows.ResumeLayout(false);
            this.tpShows.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TextBox tbSetTemp;
        private System.Windows.Forms.Label lbSetTemp;
        private System.Windows.Forms.CheckBox cbCurTemp;
        private System.Windows.Forms.CheckBox cbClmInfo;

        protected static log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        protected DalroLorStrs strs = new DalroLorStrs();

        public ThermPage()
        {
            InitializeComponent();
            lbSetTemp.Text = strs.SetTemp;
            cbClmInfo.Text = strs.ClmInfo;
            cbCurTemp.Text = strs.CurTemp;

            // The ClmInfo option is hidden, though its value is still copied to and from the data.
            cbClmInfo.Visible = false;
            Name = strs.Thermostat;
            // The data, sharing flag and panel are set after the labels so that the base class has
            // a ThermData instance to work with.
            data = new ThermData();
            Shared = false;
            InsPanel = new ThermPanel(this); 
        }

        /// <summary>
        /// With read true, the stored values fill the controls; with read false, the control values
        /// are written back to the data.
        /// </summary>
        protected override void ref_data(bool read)
        {
            try
            {
                base.ref_data(read);
                ThermData thermData = data as ThermData;
                if (read)
                {
                    tbSetTemp.Text = thermData.temp.ToString();
                    cbClmInfo.Checked = thermData.shClmInfo;
                    cbCurTemp.Checked = thermData.shCurTemp;
                }
                else
                {
                    float temp;
                    // A value that does not parse leaves the stored temperature unchanged, so
                    // "abc" keeps the old setpoint.
                    if (float.TryParse(tbSetTemp.Text, out temp))
                        thermData.temp = temp;
                    thermData.shClmInfo = cbClmInfo.Checked;
                    thermData.shCurTemp = cbCurTemp.Checked;
                }
            }
            catch (Exception e)
            {
                log.Error(e.Message);
                log.Error(e.StackTrace);
                System.Windows.Forms.MessageBox.Show(e.Message);
                // The error is logged and shown to the user, then rethrown, so BatchCommand sees
                // it and returns its message.
                throw e;
            }   
        }

        public override string BatchCommand(bool set)
        {
            // A non-empty result from the base class is an error or a finished command, and it
            // stops here before anything is sent to the device.
            string res = base.BatchCommand(set);//先处理软件内部参数
            if (!string.IsNullOrEmpty(res)) return res;
            try
            {
                // The form values are copied into the data first, so the temperature sent is the
                // one currently typed in.
                ref_data(false);
                ThermData thermData = data as ThermData;
                (ctrls[0] as Thermostat).SetTemp(thermData.temp);
                return "";
            }
            catch (Exception e)
            {
                log.Error(e.Message);
                log.Error(e.StackTrace);
                System.Windows.Forms.MessageBox.Show(e.Message);
                return e.Message;
            }
        }

        /// <summary>
        /// The checkbox state goes straight into the data, without waiting for ref_data.
        /// </summary>
        private void cbClmInfo_CheckedChanged(object sender, EventArgs e)
        {
			(data as ThermData).shClmInfo = cbClmInfo.Checked;
        }

        private void cbCurTemp_CheckedChanged(object sender, EventArgs e)
        {
            (data as ThermData).shCurTemp = cbCurTemp.Checked;
        }
    }
}
