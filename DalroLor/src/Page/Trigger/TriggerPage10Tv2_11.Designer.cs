namespace DalroLor.Page.Trigger
{
    partial class TriggerPage10Tv2_11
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

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lbTime = new System.Windows.Forms.Label();
            this.tbTime = new System.Windows.Forms.TextBox();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.tpHardParas.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tpHardParas
            // 
            this.tpHardParas.Controls.Add(this.tbTime);
            this.tpHardParas.Controls.Add(this.lbTime);
            this.tpHardParas.Size = new System.Drawing.Size(581, 248);
            // 
            // tabControl1
            // 
            this.tabControl1.Location = new System.Drawing.Point(0, 5);
            this.tabControl1.Size = new System.Drawing.Size(589, 278);
            // 
            // lbTime
            // 
            this.lbTime.AutoSize = true;
            this.lbTime.Location = new System.Drawing.Point(6, 22);
            this.lbTime.Name = "lbTime";
            this.lbTime.Size = new System.Drawing.Size(34, 14);
            this.lbTime.TabIndex = 0;
            this.lbTime.Text = "Time";
            // 
            // tbTime
            // 
            this.tbTime.Location = new System.Drawing.Point(89, 19);
            this.tbTime.Name = "tbTime";
            this.tbTime.Size = new System.Drawing.Size(63, 22);
            this.tbTime.TabIndex = 1;
            this.tbTime.Validating += new System.ComponentModel.CancelEventHandler(this.tbTime_Validating);
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // TriggerPage10Tv2_11
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "TriggerPage10Tv2_11";
            this.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.Size = new System.Drawing.Size(589, 283);
            this.tpHardParas.ResumeLayout(false);
            this.tpHardParas.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.ResumeLayout(false);

        }



        #endregion

        private System.Windows.Forms.Label lbTime;
        private System.Windows.Forms.TextBox tbTime;
        private System.Windows.Forms.Timer timer1;
    }
}
