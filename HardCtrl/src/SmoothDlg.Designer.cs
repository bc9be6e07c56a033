namespace HardCtrl {
    partial class SmoothDlg {
        private Smooth smooth;
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form 設計工具產生的程式碼

        private void InitializeComponent() {
            this.lbWinWidth = new System.Windows.Forms.Label();
            this.nudWinWidth = new System.Windows.Forms.NumericUpDown();
            this.btnApply = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.nudWinWidth)).BeginInit();
            this.SuspendLayout();
            // 
            // lbWinWidth
            // 
            this.lbWinWidth.AutoSize = true;
            this.lbWinWidth.Location = new System.Drawing.Point(8, 14);
            this.lbWinWidth.Name = "lbWinWidth";
            this.lbWinWidth.Size = new System.Drawing.Size(38, 14);
            this.lbWinWidth.TabIndex = 0;
            this.lbWinWidth.Text = "WinWidth";
            // 
            // nudWinWidth
            // 
            this.nudWinWidth.Location = new System.Drawing.Point(124, 10);
            this.nudWinWidth.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudWinWidth.Maximum = new decimal(new int[] { 999, 0, 0, 0 });
            this.nudWinWidth.Name = "nudWinWidth";
            this.nudWinWidth.Size = new System.Drawing.Size(62, 22);
            this.nudWinWidth.TabIndex = 1;
            this.nudWinWidth.Value = new decimal(new int[] { 19, 0, 0, 0 });
            this.nudWinWidth.ValueChanged += new System.EventHandler(this.nudWinWidth_ValueChanged);
            // 
            // btnApply
            // 
            this.btnApply.Location = new System.Drawing.Point(30, 48);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(75, 23);
            this.btnApply.TabIndex = 2;
            this.btnApply.Text = "Apply";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(120, 48);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 3;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // SmoothDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(206, 82);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.nudWinWidth);
            this.Controls.Add(this.lbWinWidth);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.KeyPreview = true;
            this.Name = "SmoothDlg";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "SmoothDlg";
            this.TopMost = true;
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SmoothDlg_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.nudWinWidth)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.Label lbWinWidth;
        private System.Windows.Forms.NumericUpDown nudWinWidth;
        private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.Button btnClose;
        static Text strs = new Text();
    }
}
