namespace HardCtrl {
    partial class HammingDlg {
        /// <summary>
        /// 設計工具所需的變數。
        /// </summary>
        private Hamming hamming;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清除任何使用中的資源。
        /// </summary>
        /// <param name="disposing">如果應該處置 Managed 資源則為 true，否則為 false。</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form 設計工具產生的程式碼

        /// <summary>
        /// 此為設計工具支援所必須的 - 請勿使用程式碼編輯器修改
        /// 這個方法的內容。
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HammingDlg));
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lbWa = new System.Windows.Forms.Label();
            this.lbWb = new System.Windows.Forms.Label();
            this.tbWa = new System.Windows.Forms.TextBox();
            this.tbWb = new System.Windows.Forms.TextBox();
            this.lbAmResp = new System.Windows.Forms.Label();
            this.lbNormalFreq = new System.Windows.Forms.Label();
            this.lbHamExp = new System.Windows.Forms.Label();
            this.lbWinWidth = new System.Windows.Forms.Label();
            this.lbWinWidthV = new System.Windows.Forms.Label();
            this.btnApply = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(9, 102);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(249, 133);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // lbWa
            // 
            this.lbWa.AutoSize = true;
            this.lbWa.Location = new System.Drawing.Point(4, 11);
            this.lbWa.Name = "lbWa";
            this.lbWa.Size = new System.Drawing.Size(38, 14);
            this.lbWa.TabIndex = 1;
            this.lbWa.Text = "label1";
            // 
            // lbWb
            // 
            this.lbWb.AutoSize = true;
            this.lbWb.Location = new System.Drawing.Point(4, 34);
            this.lbWb.Name = "lbWb";
            this.lbWb.Size = new System.Drawing.Size(38, 14);
            this.lbWb.TabIndex = 1;
            this.lbWb.Text = "label1";
            // 
            // tbWa
            // 
            this.tbWa.Location = new System.Drawing.Point(124, 6);
            this.tbWa.Name = "tbWa";
            this.tbWa.Size = new System.Drawing.Size(62, 22);
            this.tbWa.TabIndex = 2;
            this.tbWa.TextChanged += new System.EventHandler(this.tbWa_TextChanged);
            // 
            // tbWb
            // 
            this.tbWb.Location = new System.Drawing.Point(124, 30);
            this.tbWb.Name = "tbWb";
            this.tbWb.Size = new System.Drawing.Size(62, 22);
            this.tbWb.TabIndex = 2;
            this.tbWb.TextChanged += new System.EventHandler(this.tbWa_TextChanged);
            // 
            // lbAmResp
            // 
            this.lbAmResp.AutoSize = true;
            this.lbAmResp.Location = new System.Drawing.Point(85, 85);
            this.lbAmResp.Name = "lbAmResp";
            this.lbAmResp.Size = new System.Drawing.Size(38, 14);
            this.lbAmResp.TabIndex = 1;
            this.lbAmResp.Text = "label1";
            // 
            // lbNormalFreq
            // 
            this.lbNormalFreq.AutoSize = true;
            this.lbNormalFreq.Location = new System.Drawing.Point(85, 238);
            this.lbNormalFreq.Name = "lbNormalFreq";
            this.lbNormalFreq.Size = new System.Drawing.Size(38, 14);
            this.lbNormalFreq.TabIndex = 1;
            this.lbNormalFreq.Text = "label1";
            // 
            // lbHamExp
            // 
            this.lbHamExp.AutoEllipsis = true;
            this.lbHamExp.ForeColor = System.Drawing.Color.DarkRed;
            this.lbHamExp.Location = new System.Drawing.Point(265, 9);
            this.lbHamExp.Name = "lbHamExp";
            this.lbHamExp.Size = new System.Drawing.Size(328, 207);
            this.lbHamExp.TabIndex = 1;
            this.lbHamExp.Text = "HamExp";
            // 
            // lbWinWidth
            // 
            this.lbWinWidth.AutoSize = true;
            this.lbWinWidth.Location = new System.Drawing.Point(4, 57);
            this.lbWinWidth.Name = "lbWinWidth";
            this.lbWinWidth.Size = new System.Drawing.Size(38, 14);
            this.lbWinWidth.TabIndex = 1;
            this.lbWinWidth.Text = "label1";
            // 
            // lbWinWidthV
            // 
            this.lbWinWidthV.AutoSize = true;
            this.lbWinWidthV.Location = new System.Drawing.Point(121, 57);
            this.lbWinWidthV.Name = "lbWinWidthV";
            this.lbWinWidthV.Size = new System.Drawing.Size(69, 14);
            this.lbWinWidthV.TabIndex = 1;
            this.lbWinWidthV.Text = "WinWidthV";
            // 
            // btnApply
            // 
            this.btnApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnApply.Location = new System.Drawing.Point(389, 225);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(75, 23);
            this.btnApply.TabIndex = 3;
            this.btnApply.Text = "Apply";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(483, 225);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 3;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // HammingDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(601, 257);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.tbWb);
            this.Controls.Add(this.tbWa);
            this.Controls.Add(this.lbHamExp);
            this.Controls.Add(this.lbNormalFreq);
            this.Controls.Add(this.lbAmResp);
            this.Controls.Add(this.lbWinWidthV);
            this.Controls.Add(this.lbWinWidth);
            this.Controls.Add(this.lbWb);
            this.Controls.Add(this.lbWa);
            this.Controls.Add(this.pictureBox1);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.KeyPreview = true;
            this.Name = "HammingDlg";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "HammingDlg";
            this.TopMost = true;
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.HammingDlg_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label lbWa;
        private System.Windows.Forms.Label lbWb;
        private System.Windows.Forms.TextBox tbWa;
        private System.Windows.Forms.TextBox tbWb;
        private System.Windows.Forms.Label lbAmResp;
        private System.Windows.Forms.Label lbNormalFreq;
        private System.Windows.Forms.Label lbHamExp;
        private System.Windows.Forms.Label lbWinWidth;
        private System.Windows.Forms.Label lbWinWidthV;
        private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.Button btnClose;
        static Text strs= new Text();
    }
}
