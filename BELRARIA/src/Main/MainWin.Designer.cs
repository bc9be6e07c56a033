namespace BELRARIA.Main
{
    partial class MainWin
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

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainWin));
            this.btnConfig = new System.Windows.Forms.ToolStripButton();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.tsslbIcon = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsslbExplain = new System.Windows.Forms.ToolStripStatusLabel();
            this.btnAudit = new System.Windows.Forms.ToolStripButton();
            this.btnAccount = new System.Windows.Forms.ToolStripButton();
            this.btnAbout = new System.Windows.Forms.ToolStripButton();
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.btnRptStyle = new System.Windows.Forms.ToolStripButton();
            this.btnOutput = new System.Windows.Forms.ToolStripButton();
            this.btnChmGnlProc = new System.Windows.Forms.ToolStripButton();
            this.btnCaliGnl = new System.Windows.Forms.ToolStripButton();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.pb1 = new System.Windows.Forms.PictureBox();
            this.statusStrip1.SuspendLayout();
            this.toolStrip2.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pb1)).BeginInit();
            this.SuspendLayout();
            // 
            // btnConfig
            // 
            this.btnConfig.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnConfig.Image = ((System.Drawing.Image)(resources.GetObject("btnConfig.Image")));
            this.btnConfig.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnConfig.Name = "btnConfig";
            this.btnConfig.Size = new System.Drawing.Size(21, 20);
            this.btnConfig.Text = "toolStripButton2";
            this.btnConfig.Click += new System.EventHandler(this.btnLeftBtns_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsslbIcon,
            this.tsslbExplain});
            this.statusStrip1.Location = new System.Drawing.Point(24, 224);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Padding = new System.Windows.Forms.Padding(1, 0, 19, 0);
            this.statusStrip1.Size = new System.Drawing.Size(445, 22);
            this.statusStrip1.SizingGrip = false;
            this.statusStrip1.TabIndex = 5;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // tsslbIcon
            // 
            this.tsslbIcon.Font = new System.Drawing.Font("微软雅黑", 10.5F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tsslbIcon.ForeColor = System.Drawing.Color.Blue;
            this.tsslbIcon.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsslbIcon.Margin = new System.Windows.Forms.Padding(0);
            this.tsslbIcon.Name = "tsslbIcon";
            this.tsslbIcon.Size = new System.Drawing.Size(54, 22);
            this.tsslbIcon.Text = "Lumenax";
            // 
            // tsslbExplain
            // 
            this.tsslbExplain.Name = "tsslbExplain";
            this.tsslbExplain.Size = new System.Drawing.Size(29, 17);
            this.tsslbExplain.Text = "abc";
            // 
            // btnAudit
            // 
            this.btnAudit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnAudit.Image = ((System.Drawing.Image)(resources.GetObject("btnAudit.Image")));
            this.btnAudit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnAudit.Name = "btnAudit";
            this.btnAudit.Size = new System.Drawing.Size(21, 20);
            this.btnAudit.Text = "toolStripButton3";
            this.btnAudit.Click += new System.EventHandler(this.btnLeftBtns_Click);
            // 
            // btnAccount
            // 
            this.btnAccount.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnAccount.Image = ((System.Drawing.Image)(resources.GetObject("btnAccount.Image")));
            this.btnAccount.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnAccount.Name = "btnAccount";
            this.btnAccount.Size = new System.Drawing.Size(21, 20);
            this.btnAccount.Text = "toolStripButton1";
            this.btnAccount.Click += new System.EventHandler(this.btnLeftBtns_Click);
            // 
            // btnAbout
            // 
            this.btnAbout.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnAbout.Image = ((System.Drawing.Image)(resources.GetObject("btnAbout.Image")));
            this.btnAbout.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnAbout.Name = "btnAbout";
            this.btnAbout.Size = new System.Drawing.Size(21, 20);
            this.btnAbout.Text = "toolStripButton4";
            this.btnAbout.Click += new System.EventHandler(this.btnLeftBtns_Click);
            // 
            // toolStrip2
            // 
            this.toolStrip2.Dock = System.Windows.Forms.DockStyle.Left;
            this.toolStrip2.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnAccount,
            this.btnConfig,
            this.btnAudit,
            this.btnRptStyle,
            this.btnAbout,
            this.btnOutput});
            this.toolStrip2.Location = new System.Drawing.Point(0, 40);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new System.Drawing.Size(24, 206);
            this.toolStrip2.TabIndex = 4;
            this.toolStrip2.Text = "toolStrip2";
            // 
            // btnRptStyle
            // 
            this.btnRptStyle.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnRptStyle.Image = ((System.Drawing.Image)(resources.GetObject("btnRptStyle.Image")));
            this.btnRptStyle.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnRptStyle.Name = "btnRptStyle";
            this.btnRptStyle.Size = new System.Drawing.Size(21, 20);
            this.btnRptStyle.Text = "toolStripButton1";
            this.btnRptStyle.Click += new System.EventHandler(this.btnLeftBtns_Click);
            // 
            // btnOutput
            // 
            this.btnOutput.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnOutput.Image = ((System.Drawing.Image)(resources.GetObject("btnOutput.Image")));
            this.btnOutput.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnOutput.Name = "btnOutput";
            this.btnOutput.Size = new System.Drawing.Size(21, 20);
            this.btnOutput.Text = "toolStripButton1";
            this.btnOutput.Click += new System.EventHandler(this.btnLeftBtns_Click);
            // 
            // btnChmGnlProc
            // 
            this.btnChmGnlProc.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.btnChmGnlProc.Image = ((System.Drawing.Image)(resources.GetObject("btnChmGnlProc.Image")));
            this.btnChmGnlProc.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnChmGnlProc.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnChmGnlProc.Name = "btnChmGnlProc";
            this.btnChmGnlProc.Size = new System.Drawing.Size(33, 37);
            this.btnChmGnlProc.Text = "abc";
            this.btnChmGnlProc.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnChmGnlProc.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnChmGnlProc.Click += new System.EventHandler(this.btnChmGnlProc_Click);
            // 
            // btnCaliGnl
            // 
            this.btnCaliGnl.Image = ((System.Drawing.Image)(resources.GetObject("btnCaliGnl.Image")));
            this.btnCaliGnl.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnCaliGnl.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnCaliGnl.Name = "btnCaliGnl";
            this.btnCaliGnl.Size = new System.Drawing.Size(33, 37);
            this.btnCaliGnl.Text = "abc";
            this.btnCaliGnl.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnCaliGnl.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnCaliGnl.Click += new System.EventHandler(this.btnCaliGnl_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnCaliGnl,
            this.btnChmGnlProc});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(469, 40);
            this.toolStrip1.TabIndex = 3;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // pb1
            // 
            this.pb1.Image = ((System.Drawing.Image)(resources.GetObject("pb1.Image")));
            this.pb1.Location = new System.Drawing.Point(40, 56);
            this.pb1.Name = "pb1";
            this.pb1.Size = new System.Drawing.Size(145, 45);
            this.pb1.TabIndex = 6;
            this.pb1.TabStop = false;
            this.pb1.Visible = false;
            // 
            // MainWin
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(469, 246);
            this.Controls.Add(this.pb1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.toolStrip2);
            this.Controls.Add(this.toolStrip1);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.Name = "MainWin";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Form1";
            this.Load += new System.EventHandler(this.MainWin_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.MainWin_Paint);
            this.Shown += new System.EventHandler(this.MainWin_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainWin_FormClosing);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pb1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.ToolStripButton btnConfig;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel tsslbExplain;
        private System.Windows.Forms.ToolStripButton btnAudit;
        private System.Windows.Forms.ToolStripButton btnAccount;
        private System.Windows.Forms.ToolStripButton btnAbout;
        private System.Windows.Forms.ToolStrip toolStrip2;
        private System.Windows.Forms.ToolStripButton btnChmGnlProc;
        private System.Windows.Forms.ToolStripButton btnCaliGnl;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton btnRptStyle;
        public System.Windows.Forms.ToolStripButton btnOutput;
        private System.Windows.Forms.ToolStripStatusLabel tsslbIcon;
        private System.Windows.Forms.PictureBox pb1;
    }
}
