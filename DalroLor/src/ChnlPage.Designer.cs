namespace DalroLor
{
    public partial class ChnlPage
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.dgvCpFile = new HardCtrl.MyGridView();
            this.clmChnl = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmCpFile = new DalroLor.GvTextBoxCtxBtnColumn();
            this.cmsCp = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiResetCp = new System.Windows.Forms.ToolStripMenuItem();
            this.lbNote = new System.Windows.Forms.Label();
            this.gbDetector = new System.Windows.Forms.GroupBox();
            this.lbChnls = new System.Windows.Forms.ListBox();
            this.gbExternCtrl = new System.Windows.Forms.GroupBox();
            this.pnlextUse = new System.Windows.Forms.Panel();
            this.rbextStartStart = new System.Windows.Forms.RadioButton();
            this.rbextStartStop = new System.Windows.Forms.RadioButton();
            this.rbextStartOnly = new System.Windows.Forms.RadioButton();
            this.panel2 = new System.Windows.Forms.Panel();
            this.pbextTrail = new System.Windows.Forms.PictureBox();
            this.pbextRise = new System.Windows.Forms.PictureBox();
            this.rbextTrail = new System.Windows.Forms.RadioButton();
            this.rbextRise = new System.Windows.Forms.RadioButton();
            this.cbextUse = new System.Windows.Forms.CheckBox();
            this.cbChnlSignal = new System.Windows.Forms.CheckBox();
            this.cbChnlName = new System.Windows.Forms.CheckBox();
            this.tpHardParas.SuspendLayout();
            this.tpShows.SuspendLayout();
            this.tabControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCpFile)).BeginInit();
            this.cmsCp.SuspendLayout();
            this.gbDetector.SuspendLayout();
            this.gbExternCtrl.SuspendLayout();
            this.pnlextUse.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbextTrail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbextRise)).BeginInit();
            this.SuspendLayout();
            // 
            // tpHardParas
            // 
            this.tpHardParas.Controls.Add(this.dgvCpFile);
            this.tpHardParas.Controls.Add(this.lbNote);
            this.tpHardParas.Controls.Add(this.gbDetector);
            this.tpHardParas.Controls.Add(this.gbExternCtrl);
            this.tpHardParas.Size = new System.Drawing.Size(665, 207);
            // 
            // tpShows
            // 
            this.tpShows.Controls.Add(this.cbChnlSignal);
            this.tpShows.Controls.Add(this.cbChnlName);
            this.tpShows.Size = new System.Drawing.Size(665, 207);
            // 
            // tabControl1
            // 
            this.tabControl1.Size = new System.Drawing.Size(673, 237);
            // 
            // dgvCpFile
            // 
            this.dgvCpFile.AllowUserToAddRows = false;
            this.dgvCpFile.AllowUserToDeleteRows = false;
            this.dgvCpFile.AllowUserToResizeRows = false;
            this.dgvCpFile.BackgroundColor = System.Drawing.Color.AliceBlue;
            this.dgvCpFile.BorderStyle = System.Windows.Forms.BorderStyle.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvCpFile.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvCpFile.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvCpFile.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clmChnl,
            this.clmCpFile});
            this.dgvCpFile.ContextMenuStrip = this.cmsCp;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.PaleTurquoise;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvCpFile.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgvCpFile.Location = new System.Drawing.Point(325, 20);
            this.dgvCpFile.Margin = new System.Windows.Forms.Padding(0);
            this.dgvCpFile.Name = "dgvCpFile";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvCpFile.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dgvCpFile.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dgvCpFile.RowTemplate.Height = 23;
            this.dgvCpFile.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvCpFile.ShowCellToolTips = false;
            this.dgvCpFile.Size = new System.Drawing.Size(248, 125);
            this.dgvCpFile.TabIndex = 12;
            // 
            // clmChnl
            // 
            this.clmChnl.HeaderText = "ChnlName";
            this.clmChnl.Name = "clmChnl";
            this.clmChnl.Width = 80;
            // 
            // clmCpFile
            // 
            this.clmCpFile.HeaderText = "CpFile";
            this.clmCpFile.Name = "clmCpFile";
            this.clmCpFile.ReadOnly = true;
            this.clmCpFile.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.clmCpFile.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.clmCpFile.Width = 120;
            // 
            // cmsCp
            // 
            this.cmsCp.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiResetCp});
            this.cmsCp.Name = "cmsCp";
            this.cmsCp.Size = new System.Drawing.Size(137, 26);
            // 
            // tsmiResetCp
            // 
            this.tsmiResetCp.Name = "tsmiResetCp";
            this.tsmiResetCp.Size = new System.Drawing.Size(136, 22);
            this.tsmiResetCp.Text = "ResetCpFile";
            // 
            // lbNote
            // 
            this.lbNote.AutoSize = true;
            this.lbNote.ForeColor = System.Drawing.Color.DarkRed;
            this.lbNote.Location = new System.Drawing.Point(12, 154);
            this.lbNote.Name = "lbNote";
            this.lbNote.Size = new System.Drawing.Size(34, 14);
            this.lbNote.TabIndex = 11;
            this.lbNote.Text = "Note";
            // 
            // gbDetector
            // 
            this.gbDetector.Controls.Add(this.lbChnls);
            this.gbDetector.Location = new System.Drawing.Point(1, 1);
            this.gbDetector.Name = "gbDetector";
            this.gbDetector.Size = new System.Drawing.Size(164, 148);
            this.gbDetector.TabIndex = 9;
            this.gbDetector.TabStop = false;
            this.gbDetector.Text = "Detector";
            // 
            // lbChnls
            // 
            this.lbChnls.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lbChnls.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lbChnls.FormattingEnabled = true;
            this.lbChnls.ItemHeight = 14;
            this.lbChnls.Location = new System.Drawing.Point(3, 17);
            this.lbChnls.Name = "lbChnls";
            this.lbChnls.ScrollAlwaysVisible = true;
            this.lbChnls.Size = new System.Drawing.Size(158, 128);
            this.lbChnls.TabIndex = 1;
            // 
            // gbExternCtrl
            // 
            this.gbExternCtrl.Controls.Add(this.pnlextUse);
            this.gbExternCtrl.Controls.Add(this.panel2);
            this.gbExternCtrl.Controls.Add(this.cbextUse);
            this.gbExternCtrl.Location = new System.Drawing.Point(171, 2);
            this.gbExternCtrl.Name = "gbExternCtrl";
            this.gbExternCtrl.Padding = new System.Windows.Forms.Padding(0);
            this.gbExternCtrl.Size = new System.Drawing.Size(148, 147);
            this.gbExternCtrl.TabIndex = 10;
            this.gbExternCtrl.TabStop = false;
            this.gbExternCtrl.Text = "ExternCtrl";
            // 
            // pnlextUse
            // 
            this.pnlextUse.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pnlextUse.Controls.Add(this.rbextStartStart);
            this.pnlextUse.Controls.Add(this.rbextStartStop);
            this.pnlextUse.Controls.Add(this.rbextStartOnly);
            this.pnlextUse.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlextUse.Location = new System.Drawing.Point(0, 38);
            this.pnlextUse.Name = "pnlextUse";
            this.pnlextUse.Size = new System.Drawing.Size(148, 64);
            this.pnlextUse.TabIndex = 4;
            // 
            // rbextStartStart
            // 
            this.rbextStartStart.AutoSize = true;
            this.rbextStartStart.Location = new System.Drawing.Point(8, 21);
            this.rbextStartStart.Name = "rbextStartStart";
            this.rbextStartStart.Size = new System.Drawing.Size(79, 18);
            this.rbextStartStart.TabIndex = 0;
            this.rbextStartStart.Text = "StartStart";
            this.rbextStartStart.UseVisualStyleBackColor = true;
            // 
            // rbextStartStop
            // 
            this.rbextStartStop.AutoSize = true;
            this.rbextStartStop.Checked = true;
            this.rbextStartStop.Location = new System.Drawing.Point(8, 40);
            this.rbextStartStop.Name = "rbextStartStop";
            this.rbextStartStop.Size = new System.Drawing.Size(78, 18);
            this.rbextStartStop.TabIndex = 0;
            this.rbextStartStop.TabStop = true;
            this.rbextStartStop.Text = "StartStop";
            this.rbextStartStop.UseVisualStyleBackColor = true;
            // 
            // rbextStartOnly
            // 
            this.rbextStartOnly.AutoSize = true;
            this.rbextStartOnly.Location = new System.Drawing.Point(8, 2);
            this.rbextStartOnly.Name = "rbextStartOnly";
            this.rbextStartOnly.Size = new System.Drawing.Size(76, 18);
            this.rbextStartOnly.TabIndex = 0;
            this.rbextStartOnly.Text = "StartOnly";
            this.rbextStartOnly.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel2.Controls.Add(this.pbextTrail);
            this.panel2.Controls.Add(this.pbextRise);
            this.panel2.Controls.Add(this.rbextTrail);
            this.panel2.Controls.Add(this.rbextRise);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Enabled = false;
            this.panel2.Location = new System.Drawing.Point(0, 102);
            this.panel2.Margin = new System.Windows.Forms.Padding(0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(148, 45);
            this.panel2.TabIndex = 3;
            // 
            // pbextTrail
            // 
            this.pbextTrail.Image = global::DalroLor.Properties.Resources.下降沿;
            this.pbextTrail.Location = new System.Drawing.Point(118, 21);
            this.pbextTrail.Name = "pbextTrail";
            this.pbextTrail.Size = new System.Drawing.Size(20, 19);
            this.pbextTrail.TabIndex = 3;
            this.pbextTrail.TabStop = false;
            // 
            // pbextRise
            // 
            this.pbextRise.Image = global::DalroLor.Properties.Resources.上升沿;
            this.pbextRise.Location = new System.Drawing.Point(118, 1);
            this.pbextRise.Name = "pbextRise";
            this.pbextRise.Size = new System.Drawing.Size(20, 19);
            this.pbextRise.TabIndex = 3;
            this.pbextRise.TabStop = false;
            // 
            // rbextTrail
            // 
            this.rbextTrail.AutoSize = true;
            this.rbextTrail.Location = new System.Drawing.Point(8, 21);
            this.rbextTrail.Name = "rbextTrail";
            this.rbextTrail.Size = new System.Drawing.Size(47, 18);
            this.rbextTrail.TabIndex = 0;
            this.rbextTrail.Text = "Trail";
            this.rbextTrail.UseVisualStyleBackColor = true;
            // 
            // rbextRise
            // 
            this.rbextRise.AutoSize = true;
            this.rbextRise.Checked = true;
            this.rbextRise.Location = new System.Drawing.Point(8, 2);
            this.rbextRise.Name = "rbextRise";
            this.rbextRise.Size = new System.Drawing.Size(46, 18);
            this.rbextRise.TabIndex = 0;
            this.rbextRise.TabStop = true;
            this.rbextRise.Text = "Rise";
            this.rbextRise.UseVisualStyleBackColor = true;
            // 
            // cbextUse
            // 
            this.cbextUse.AutoSize = true;
            this.cbextUse.Checked = true;
            this.cbextUse.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbextUse.Location = new System.Drawing.Point(9, 18);
            this.cbextUse.Name = "cbextUse";
            this.cbextUse.Size = new System.Drawing.Size(46, 18);
            this.cbextUse.TabIndex = 2;
            this.cbextUse.Text = "Use";
            this.cbextUse.UseVisualStyleBackColor = true;
            // 
            // cbChnlSignal
            // 
            this.cbChnlSignal.AutoSize = true;
            this.cbChnlSignal.Location = new System.Drawing.Point(16, 42);
            this.cbChnlSignal.Name = "cbChnlSignal";
            this.cbChnlSignal.Size = new System.Drawing.Size(80, 18);
            this.cbChnlSignal.TabIndex = 2;
            this.cbChnlSignal.Text = "ChnlSignal";
            this.cbChnlSignal.UseVisualStyleBackColor = true;
            // 
            // cbChnlName
            // 
            this.cbChnlName.AutoSize = true;
            this.cbChnlName.Location = new System.Drawing.Point(16, 18);
            this.cbChnlName.Name = "cbChnlName";
            this.cbChnlName.Size = new System.Drawing.Size(80, 18);
            this.cbChnlName.TabIndex = 1;
            this.cbChnlName.Text = "ChnlName";
            this.cbChnlName.UseVisualStyleBackColor = true;
            // 
            // ChnlPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.Name = "ChnlPage";
            this.Size = new System.Drawing.Size(673, 241);
            this.Controls.SetChildIndex(this.tabControl1, 0);
            this.tpHardParas.ResumeLayout(false);
            this.tpHardParas.PerformLayout();
            this.tpShows.ResumeLayout(false);
            this.tpShows.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvCpFile)).EndInit();
            this.cmsCp.ResumeLayout(false);
            this.gbDetector.ResumeLayout(false);
            this.gbExternCtrl.ResumeLayout(false);
            this.gbExternCtrl.PerformLayout();
            this.pnlextUse.ResumeLayout(false);
            this.pnlextUse.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbextTrail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbextRise)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        protected static log4net.ILog log = log4net.LogManager.GetLogger(
            System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        protected HardCtrl.MyGridView dgvCpFile;
        protected System.Windows.Forms.DataGridViewTextBoxColumn clmChnl;
        protected GvTextBoxCtxBtnColumn clmCpFile;
        protected System.Windows.Forms.Label lbNote;
        protected System.Windows.Forms.GroupBox gbDetector;
        protected System.Windows.Forms.ListBox lbChnls;
        protected System.Windows.Forms.GroupBox gbExternCtrl;
        System.Windows.Forms.Panel pnlextUse;
        protected System.Windows.Forms.RadioButton rbextStartStart;
        protected System.Windows.Forms.RadioButton rbextStartStop;
        protected System.Windows.Forms.RadioButton rbextStartOnly;
        System.Windows.Forms.Panel panel2;
        System.Windows.Forms.PictureBox pbextTrail;
        System.Windows.Forms.PictureBox pbextRise;
        System.Windows.Forms.RadioButton rbextTrail;
        System.Windows.Forms.RadioButton rbextRise;
        protected System.Windows.Forms.CheckBox cbextUse;
        System.Windows.Forms.ContextMenuStrip cmsCp;
        System.Windows.Forms.ToolStripMenuItem tsmiResetCp;
        System.Windows.Forms.CheckBox cbChnlSignal;
        System.Windows.Forms.CheckBox cbChnlName;
    }
}
