namespace DalroLor
{
    partial class DalroLorDlg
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.gvHardList = new HardCtrl.MyGridView();
            this.clmHard = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmDescrip = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmStatus = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmConnect = new System.Windows.Forms.DataGridViewButtonColumn();
            this.tbValve = new System.Windows.Forms.TextBox();
            this.tbValveHwc = new System.Windows.Forms.TextBox();
            this.lbValve = new System.Windows.Forms.Label();
            this.btnDisConn = new System.Windows.Forms.Button();
            this.tbLink = new System.Windows.Forms.TextBox();
            this.lbCurrent = new System.Windows.Forms.Label();
            this.tbValveCom = new System.Windows.Forms.TextBox();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.gvHardList)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(267, 258);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(136, 258);
            // 
            // gvHardList
            // 
            this.gvHardList.AllowUserToAddRows = false;
            this.gvHardList.AllowUserToDeleteRows = false;
            this.gvHardList.AllowUserToResizeRows = false;
            this.gvHardList.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.gvHardList.BackgroundColor = System.Drawing.Color.AliceBlue;
            this.gvHardList.BorderStyle = System.Windows.Forms.BorderStyle.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gvHardList.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.gvHardList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gvHardList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clmHard,
            this.clmDescrip,
            this.clmStatus,
            this.clmConnect});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.LightCyan;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.gvHardList.DefaultCellStyle = dataGridViewCellStyle2;
            this.gvHardList.Location = new System.Drawing.Point(15, 43);
            this.gvHardList.Margin = new System.Windows.Forms.Padding(0);
            this.gvHardList.Name = "gvHardList";
            this.gvHardList.ReadOnly = true;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gvHardList.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.gvHardList.RowHeadersVisible = false;
            this.gvHardList.RowHeadersWidth = 11;
            this.gvHardList.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.gvHardList.RowTemplate.Height = 18;
            this.gvHardList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gvHardList.ShowCellToolTips = false;
            this.gvHardList.Size = new System.Drawing.Size(421, 125);
            this.gvHardList.TabIndex = 4;
            this.gvHardList.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.gvHardList_CellMouseClick);
            // 
            // clmHard
            // 
            this.clmHard.HeaderText = "Hard";
            this.clmHard.Name = "clmHard";
            this.clmHard.ReadOnly = true;
            this.clmHard.Width = 57;
            // 
            // clmDescrip
            // 
            this.clmDescrip.HeaderText = "Descrip";
            this.clmDescrip.Name = "clmDescrip";
            this.clmDescrip.ReadOnly = true;
            this.clmDescrip.Width = 71;
            // 
            // clmStatus
            // 
            this.clmStatus.HeaderText = "Status";
            this.clmStatus.Name = "clmStatus";
            this.clmStatus.ReadOnly = true;
            this.clmStatus.Width = 67;
            // 
            // clmConnect
            // 
            this.clmConnect.HeaderText = "Connect";
            this.clmConnect.Name = "clmConnect";
            this.clmConnect.ReadOnly = true;
            this.clmConnect.Width = 59;
            // 
            // tbValve
            // 
            this.tbValve.Location = new System.Drawing.Point(138, 185);
            this.tbValve.Name = "tbValve";
            this.tbValve.Size = new System.Drawing.Size(124, 22);
            this.tbValve.TabIndex = 48;
            this.tbValve.Visible = false;
            // 
            // tbValveHwc
            // 
            this.tbValveHwc.Location = new System.Drawing.Point(268, 184);
            this.tbValveHwc.Name = "tbValveHwc";
            this.tbValveHwc.ReadOnly = true;
            this.tbValveHwc.Size = new System.Drawing.Size(34, 22);
            this.tbValveHwc.TabIndex = 56;
            this.tbValveHwc.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.tbValveHwc.Visible = false;
            // 
            // lbValve
            // 
            this.lbValve.AutoSize = true;
            this.lbValve.Location = new System.Drawing.Point(30, 191);
            this.lbValve.Name = "lbValve";
            this.lbValve.Size = new System.Drawing.Size(36, 14);
            this.lbValve.TabIndex = 41;
            this.lbValve.Text = "Valve";
            this.lbValve.Visible = false;
            // 
            // btnDisConn
            // 
            this.btnDisConn.Location = new System.Drawing.Point(351, 10);
            this.btnDisConn.Name = "btnDisConn";
            this.btnDisConn.Size = new System.Drawing.Size(85, 28);
            this.btnDisConn.TabIndex = 73;
            this.btnDisConn.Text = "DisConn";
            this.btnDisConn.UseVisualStyleBackColor = true;
            this.btnDisConn.Click += new System.EventHandler(this.btnDisConn_Click);
            // 
            // tbLink
            // 
            this.tbLink.Location = new System.Drawing.Point(66, 14);
            this.tbLink.Name = "tbLink";
            this.tbLink.ReadOnly = true;
            this.tbLink.Size = new System.Drawing.Size(279, 22);
            this.tbLink.TabIndex = 72;
            // 
            // lbCurrent
            // 
            this.lbCurrent.AutoSize = true;
            this.lbCurrent.Location = new System.Drawing.Point(13, 17);
            this.lbCurrent.Name = "lbCurrent";
            this.lbCurrent.Size = new System.Drawing.Size(48, 14);
            this.lbCurrent.TabIndex = 71;
            this.lbCurrent.Text = "Current";
            // 
            // tbValveCom
            // 
            this.tbValveCom.Location = new System.Drawing.Point(311, 184);
            this.tbValveCom.Name = "tbValveCom";
            this.tbValveCom.ReadOnly = true;
            this.tbValveCom.Size = new System.Drawing.Size(95, 22);
            this.tbValveCom.TabIndex = 79;
            this.tbValveCom.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.tbValveCom.Visible = false;
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.HeaderText = "Hard";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.Width = 105;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.HeaderText = "Status";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            this.dataGridViewTextBoxColumn2.Width = 70;
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.HeaderText = "Status";
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            this.dataGridViewTextBoxColumn3.Width = 70;
            // 
            // DalroLorDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(452, 293);
            this.Controls.Add(this.tbValveCom);
            this.Controls.Add(this.btnDisConn);
            this.Controls.Add(this.tbLink);
            this.Controls.Add(this.lbCurrent);
            this.Controls.Add(this.tbValve);
            this.Controls.Add(this.tbValveHwc);
            this.Controls.Add(this.lbValve);
            this.Controls.Add(this.gvHardList);
            this.Name = "DalroLorDlg";
            this.Text = "Form1";
            this.Controls.SetChildIndex(this.gvHardList, 0);
            this.Controls.SetChildIndex(this.lbValve, 0);
            this.Controls.SetChildIndex(this.tbValveHwc, 0);
            this.Controls.SetChildIndex(this.tbValve, 0);
            this.Controls.SetChildIndex(this.lbCurrent, 0);
            this.Controls.SetChildIndex(this.tbLink, 0);
            this.Controls.SetChildIndex(this.btnDisConn, 0);
            this.Controls.SetChildIndex(this.tbValveCom, 0);
            this.Controls.SetChildIndex(this.btnOK, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            ((System.ComponentModel.ISupportInitialize)(this.gvHardList)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion


        protected HardCtrl.MyGridView gvHardList;
        private System.Windows.Forms.TextBox tbValve;
        private System.Windows.Forms.TextBox tbValveHwc;
        private System.Windows.Forms.Label lbValve;
        protected System.Windows.Forms.Button btnDisConn;
        protected System.Windows.Forms.TextBox tbLink;
        protected System.Windows.Forms.Label lbCurrent;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.TextBox tbValveCom;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmHard;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmDescrip;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmStatus;
        private System.Windows.Forms.DataGridViewButtonColumn clmConnect;
    }
}
