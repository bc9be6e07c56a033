namespace BELRARIA.Common
{
    partial class OptionDlg
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OptionDlg));
            this.btnApply = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tpGraph = new System.Windows.Forms.TabPage();
            this.gbAux = new System.Windows.Forms.GroupBox();
            this.rbaxAll = new System.Windows.Forms.RadioButton();
            this.rbaxCurrent = new System.Windows.Forms.RadioButton();
            this.cbaxProgTemp = new System.Windows.Forms.CheckBox();
            this.cbaxThermTemp = new System.Windows.Forms.CheckBox();
            this.cbaxPress2 = new System.Windows.Forms.CheckBox();
            this.cbaxPress1 = new System.Windows.Forms.CheckBox();
            this.cbaxPress0 = new System.Windows.Forms.CheckBox();
            this.gbPeak = new System.Windows.Forms.GroupBox();
            this.cbpkColorByCali = new System.Windows.Forms.CheckBox();
            this.cbpkGroup = new System.Windows.Forms.CheckBox();
            this.cbpkNo = new System.Windows.Forms.CheckBox();
            this.cbpkName = new System.Windows.Forms.CheckBox();
            this.cbpkHeight = new System.Windows.Forms.CheckBox();
            this.cbpkArea = new System.Windows.Forms.CheckBox();
            this.cbpkRT = new System.Windows.Forms.CheckBox();
            this.fbFont = new FontButton();
            this.cbGrid = new System.Windows.Forms.CheckBox();
            this.gbBaseline = new System.Windows.Forms.GroupBox();
            this.lsbblStyle = new LineStyleBox();
            this.cbblMark = new System.Windows.Forms.CheckBox();
            this.cbblShow = new System.Windows.Forms.CheckBox();
            this.cbWpLabel = new System.Windows.Forms.CheckBox();
            this.lbBackColor = new System.Windows.Forms.Label();
            this.pbBackColor = new System.Windows.Forms.PictureBox();
            this.tpItem = new System.Windows.Forms.TabPage();
            this.gvColor = new HardCtrl.MyGridView();
            this.clmColor = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnHelp = new System.Windows.Forms.Button();
            this.tabControl1.SuspendLayout();
            this.tpGraph.SuspendLayout();
            this.gbAux.SuspendLayout();
            this.gbPeak.SuspendLayout();
            this.gbBaseline.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbBackColor)).BeginInit();
            this.tpItem.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gvColor)).BeginInit();
            this.SuspendLayout();
            // 
            // btnApply
            // 
            this.btnApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnApply.Location = new System.Drawing.Point(166, 251);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(80, 24);
            this.btnApply.TabIndex = 0;
            this.btnApply.Text = "Apply";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(268, 251);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(80, 24);
            this.btnClose.TabIndex = 0;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.tpGraph);
            this.tabControl1.Controls.Add(this.tpItem);
            this.tabControl1.Location = new System.Drawing.Point(6, 7);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(375, 238);
            this.tabControl1.TabIndex = 1;
            // 
            // tpGraph
            // 
            this.tpGraph.Controls.Add(this.gbAux);
            this.tpGraph.Controls.Add(this.gbPeak);
            this.tpGraph.Controls.Add(this.fbFont);
            this.tpGraph.Controls.Add(this.cbGrid);
            this.tpGraph.Controls.Add(this.gbBaseline);
            this.tpGraph.Controls.Add(this.cbWpLabel);
            this.tpGraph.Controls.Add(this.lbBackColor);
            this.tpGraph.Controls.Add(this.pbBackColor);
            this.tpGraph.Location = new System.Drawing.Point(4, 23);
            this.tpGraph.Name = "tpGraph";
            this.tpGraph.Size = new System.Drawing.Size(367, 211);
            this.tpGraph.TabIndex = 0;
            this.tpGraph.Text = "tabPage1";
            this.tpGraph.UseVisualStyleBackColor = true;
            // 
            // gbAux
            // 
            this.gbAux.Controls.Add(this.rbaxAll);
            this.gbAux.Controls.Add(this.rbaxCurrent);
            this.gbAux.Controls.Add(this.cbaxProgTemp);
            this.gbAux.Controls.Add(this.cbaxThermTemp);
            this.gbAux.Controls.Add(this.cbaxPress2);
            this.gbAux.Controls.Add(this.cbaxPress1);
            this.gbAux.Controls.Add(this.cbaxPress0);
            this.gbAux.Location = new System.Drawing.Point(258, 7);
            this.gbAux.Name = "gbAux";
            this.gbAux.Size = new System.Drawing.Size(104, 158);
            this.gbAux.TabIndex = 3;
            this.gbAux.TabStop = false;
            this.gbAux.Text = "Aux";
            // 
            // rbaxAll
            // 
            this.rbaxAll.AutoSize = true;
            this.rbaxAll.Location = new System.Drawing.Point(7, 37);
            this.rbaxAll.Name = "rbaxAll";
            this.rbaxAll.Size = new System.Drawing.Size(37, 18);
            this.rbaxAll.TabIndex = 0;
            this.rbaxAll.TabStop = true;
            this.rbaxAll.Text = "All";
            this.rbaxAll.UseVisualStyleBackColor = true;
            // 
            // rbaxCurrent
            // 
            this.rbaxCurrent.AutoSize = true;
            this.rbaxCurrent.Location = new System.Drawing.Point(7, 18);
            this.rbaxCurrent.Name = "rbaxCurrent";
            this.rbaxCurrent.Size = new System.Drawing.Size(66, 18);
            this.rbaxCurrent.TabIndex = 0;
            this.rbaxCurrent.TabStop = true;
            this.rbaxCurrent.Text = "Current";
            this.rbaxCurrent.UseVisualStyleBackColor = true;
            // 
            // cbaxProgTemp
            // 
            this.cbaxProgTemp.AutoSize = true;
            this.cbaxProgTemp.Checked = true;
            this.cbaxProgTemp.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbaxProgTemp.Enabled = false;
            this.cbaxProgTemp.Location = new System.Drawing.Point(7, 133);
            this.cbaxProgTemp.Name = "cbaxProgTemp";
            this.cbaxProgTemp.Size = new System.Drawing.Size(83, 18);
            this.cbaxProgTemp.TabIndex = 0;
            this.cbaxProgTemp.Text = "ProgTemp";
            this.cbaxProgTemp.UseVisualStyleBackColor = true;
            // 
            // cbaxThermTemp
            // 
            this.cbaxThermTemp.AutoSize = true;
            this.cbaxThermTemp.Checked = true;
            this.cbaxThermTemp.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbaxThermTemp.Enabled = false;
            this.cbaxThermTemp.Location = new System.Drawing.Point(7, 114);
            this.cbaxThermTemp.Name = "cbaxThermTemp";
            this.cbaxThermTemp.Size = new System.Drawing.Size(94, 18);
            this.cbaxThermTemp.TabIndex = 0;
            this.cbaxThermTemp.Text = "ThermTemp";
            this.cbaxThermTemp.UseVisualStyleBackColor = true;
            // 
            // cbaxPress2
            // 
            this.cbaxPress2.AutoSize = true;
            this.cbaxPress2.Location = new System.Drawing.Point(7, 95);
            this.cbaxPress2.Name = "cbaxPress2";
            this.cbaxPress2.Size = new System.Drawing.Size(61, 18);
            this.cbaxPress2.TabIndex = 0;
            this.cbaxPress2.Text = "Press2";
            this.cbaxPress2.UseVisualStyleBackColor = true;
            // 
            // cbaxPress1
            // 
            this.cbaxPress1.AutoSize = true;
            this.cbaxPress1.Location = new System.Drawing.Point(7, 76);
            this.cbaxPress1.Name = "cbaxPress1";
            this.cbaxPress1.Size = new System.Drawing.Size(61, 18);
            this.cbaxPress1.TabIndex = 0;
            this.cbaxPress1.Text = "Press1";
            this.cbaxPress1.UseVisualStyleBackColor = true;
            // 
            // cbaxPress0
            // 
            this.cbaxPress0.AutoSize = true;
            this.cbaxPress0.Location = new System.Drawing.Point(7, 57);
            this.cbaxPress0.Name = "cbaxPress0";
            this.cbaxPress0.Size = new System.Drawing.Size(61, 18);
            this.cbaxPress0.TabIndex = 0;
            this.cbaxPress0.Text = "Press0";
            this.cbaxPress0.UseVisualStyleBackColor = true;
            // 
            // gbPeak
            // 
            this.gbPeak.Controls.Add(this.cbpkColorByCali);
            this.gbPeak.Controls.Add(this.cbpkGroup);
            this.gbPeak.Controls.Add(this.cbpkNo);
            this.gbPeak.Controls.Add(this.cbpkName);
            this.gbPeak.Controls.Add(this.cbpkHeight);
            this.gbPeak.Controls.Add(this.cbpkArea);
            this.gbPeak.Controls.Add(this.cbpkRT);
            this.gbPeak.Location = new System.Drawing.Point(148, 7);
            this.gbPeak.Name = "gbPeak";
            this.gbPeak.Size = new System.Drawing.Size(104, 158);
            this.gbPeak.TabIndex = 2;
            this.gbPeak.TabStop = false;
            this.gbPeak.Text = "Peak";
            // 
            // cbpkColorByCali
            // 
            this.cbpkColorByCali.AutoSize = true;
            this.cbpkColorByCali.Location = new System.Drawing.Point(7, 133);
            this.cbpkColorByCali.Name = "cbpkColorByCali";
            this.cbpkColorByCali.Size = new System.Drawing.Size(83, 18);
            this.cbpkColorByCali.TabIndex = 0;
            this.cbpkColorByCali.Text = "ColorByCali";
            this.cbpkColorByCali.UseVisualStyleBackColor = true;
            // 
            // cbpkGroup
            // 
            this.cbpkGroup.AutoSize = true;
            this.cbpkGroup.Location = new System.Drawing.Point(7, 19);
            this.cbpkGroup.Name = "cbpkGroup";
            this.cbpkGroup.Size = new System.Drawing.Size(59, 18);
            this.cbpkGroup.TabIndex = 0;
            this.cbpkGroup.Text = "Group";
            this.cbpkGroup.UseVisualStyleBackColor = true;
            // 
            // cbpkNo
            // 
            this.cbpkNo.AutoSize = true;
            this.cbpkNo.Location = new System.Drawing.Point(7, 114);
            this.cbpkNo.Name = "cbpkNo";
            this.cbpkNo.Size = new System.Drawing.Size(41, 18);
            this.cbpkNo.TabIndex = 0;
            this.cbpkNo.Text = "No";
            this.cbpkNo.UseVisualStyleBackColor = true;
            // 
            // cbpkName
            // 
            this.cbpkName.AutoSize = true;
            this.cbpkName.Location = new System.Drawing.Point(7, 38);
            this.cbpkName.Name = "cbpkName";
            this.cbpkName.Size = new System.Drawing.Size(57, 18);
            this.cbpkName.TabIndex = 0;
            this.cbpkName.Text = "Name";
            this.cbpkName.UseVisualStyleBackColor = true;
            // 
            // cbpkHeight
            // 
            this.cbpkHeight.AutoSize = true;
            this.cbpkHeight.Location = new System.Drawing.Point(7, 76);
            this.cbpkHeight.Name = "cbpkHeight";
            this.cbpkHeight.Size = new System.Drawing.Size(62, 18);
            this.cbpkHeight.TabIndex = 0;
            this.cbpkHeight.Text = "Height";
            this.cbpkHeight.UseVisualStyleBackColor = true;
            // 
            // cbpkArea
            // 
            this.cbpkArea.AutoSize = true;
            this.cbpkArea.Location = new System.Drawing.Point(7, 57);
            this.cbpkArea.Name = "cbpkArea";
            this.cbpkArea.Size = new System.Drawing.Size(51, 18);
            this.cbpkArea.TabIndex = 0;
            this.cbpkArea.Text = "Area";
            this.cbpkArea.UseVisualStyleBackColor = true;
            // 
            // cbpkRT
            // 
            this.cbpkRT.AutoSize = true;
            this.cbpkRT.Location = new System.Drawing.Point(7, 95);
            this.cbpkRT.Name = "cbpkRT";
            this.cbpkRT.Size = new System.Drawing.Size(41, 18);
            this.cbpkRT.TabIndex = 0;
            this.cbpkRT.Text = "RT";
            this.cbpkRT.UseVisualStyleBackColor = true;
            // 
            // fbFont
            // 
            this.fbFont.IsColor = true;
            this.fbFont.Location = new System.Drawing.Point(9, 78);
            this.fbFont.Name = "fbFont";
            this.fbFont.Size = new System.Drawing.Size(133, 29);
            this.fbFont.TabIndex = 1;
            this.fbFont.Text = "fontButton1";
            this.fbFont.UseVisualStyleBackColor = true;
            // 
            // cbGrid
            // 
            this.cbGrid.AutoSize = true;
            this.cbGrid.Location = new System.Drawing.Point(8, 26);
            this.cbGrid.Name = "cbGrid";
            this.cbGrid.Size = new System.Drawing.Size(85, 18);
            this.cbGrid.TabIndex = 0;
            this.cbGrid.Text = "checkBox1";
            this.cbGrid.UseVisualStyleBackColor = true;
            // 
            // gbBaseline
            // 
            this.gbBaseline.Controls.Add(this.lsbblStyle);
            this.gbBaseline.Controls.Add(this.cbblMark);
            this.gbBaseline.Controls.Add(this.cbblShow);
            this.gbBaseline.Location = new System.Drawing.Point(8, 113);
            this.gbBaseline.Name = "gbBaseline";
            this.gbBaseline.Size = new System.Drawing.Size(134, 93);
            this.gbBaseline.TabIndex = 1;
            this.gbBaseline.TabStop = false;
            this.gbBaseline.Text = "groupBox1";
            // 
            // lsbblStyle
            // 
            this.lsbblStyle.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.lsbblStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.lsbblStyle.FormattingEnabled = true;
            this.lsbblStyle.Items.AddRange(new object[] {
            resources.GetObject("lsbblStyle.Items"),
            resources.GetObject("lsbblStyle.Items1"),
            resources.GetObject("lsbblStyle.Items2"),
            resources.GetObject("lsbblStyle.Items3"),
            resources.GetObject("lsbblStyle.Items4")});
            this.lsbblStyle.Location = new System.Drawing.Point(7, 41);
            this.lsbblStyle.Name = "lsbblStyle";
            this.lsbblStyle.Size = new System.Drawing.Size(121, 23);
            this.lsbblStyle.TabIndex = 3;
            // 
            // cbblMark
            // 
            this.cbblMark.AutoSize = true;
            this.cbblMark.Location = new System.Drawing.Point(7, 70);
            this.cbblMark.Name = "cbblMark";
            this.cbblMark.Size = new System.Drawing.Size(85, 18);
            this.cbblMark.TabIndex = 0;
            this.cbblMark.Text = "checkBox1";
            this.cbblMark.UseVisualStyleBackColor = true;
            // 
            // cbblShow
            // 
            this.cbblShow.AutoSize = true;
            this.cbblShow.Location = new System.Drawing.Point(7, 19);
            this.cbblShow.Name = "cbblShow";
            this.cbblShow.Size = new System.Drawing.Size(85, 18);
            this.cbblShow.TabIndex = 0;
            this.cbblShow.Text = "checkBox1";
            this.cbblShow.UseVisualStyleBackColor = true;
            // 
            // cbWpLabel
            // 
            this.cbWpLabel.AutoSize = true;
            this.cbWpLabel.Location = new System.Drawing.Point(8, 7);
            this.cbWpLabel.Name = "cbWpLabel";
            this.cbWpLabel.Size = new System.Drawing.Size(85, 18);
            this.cbWpLabel.TabIndex = 0;
            this.cbWpLabel.Text = "checkBox1";
            this.cbWpLabel.UseVisualStyleBackColor = true;
            this.cbWpLabel.Visible = false;
            // 
            // lbBackColor
            // 
            this.lbBackColor.AutoSize = true;
            this.lbBackColor.Location = new System.Drawing.Point(10, 56);
            this.lbBackColor.Name = "lbBackColor";
            this.lbBackColor.Size = new System.Drawing.Size(38, 14);
            this.lbBackColor.TabIndex = 0;
            this.lbBackColor.Text = "label1";
            // 
            // pbBackColor
            // 
            this.pbBackColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbBackColor.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbBackColor.Location = new System.Drawing.Point(79, 51);
            this.pbBackColor.Name = "pbBackColor";
            this.pbBackColor.Size = new System.Drawing.Size(63, 24);
            this.pbBackColor.TabIndex = 1;
            this.pbBackColor.TabStop = false;
            this.pbBackColor.Click += new System.EventHandler(this.pbBackColor_Click);
            // 
            // tpItem
            // 
            this.tpItem.Controls.Add(this.gvColor);
            this.tpItem.Location = new System.Drawing.Point(4, 23);
            this.tpItem.Name = "tpItem";
            this.tpItem.Size = new System.Drawing.Size(367, 211);
            this.tpItem.TabIndex = 1;
            this.tpItem.Text = "tabPage2";
            this.tpItem.UseVisualStyleBackColor = true;
            // 
            // gvColor
            // 
            this.gvColor.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gvColor.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clmColor});
            this.gvColor.Cursor = System.Windows.Forms.Cursors.Hand;
            this.gvColor.Dock = System.Windows.Forms.DockStyle.Right;
            this.gvColor.Location = new System.Drawing.Point(195, 0);
            this.gvColor.MultiSelect = false;
            this.gvColor.Name = "gvColor";
            this.gvColor.RowTemplate.Height = 18;
            this.gvColor.Size = new System.Drawing.Size(172, 211);
            this.gvColor.TabIndex = 3;
            this.gvColor.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.gvColor_CellMouseDoubleClick);
            // 
            // clmColor
            // 
            this.clmColor.HeaderText = "Column1";
            this.clmColor.Name = "clmColor";
            this.clmColor.ReadOnly = true;
            this.clmColor.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.clmColor.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.clmColor.Width = 110;
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.HeaderText = "Column1";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewTextBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn1.Width = 110;
            // 
            // btnHelp
            // 
            this.btnHelp.Location = new System.Drawing.Point(35, 252);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(75, 23);
            this.btnHelp.TabIndex = 2;
            this.btnHelp.Text = "Help";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // OptionDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(384, 280);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnApply);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.KeyPreview = true;
            this.Name = "OptionDlg";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Option";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OptionDlg_KeyDown);
            this.tabControl1.ResumeLayout(false);
            this.tpGraph.ResumeLayout(false);
            this.tpGraph.PerformLayout();
            this.gbAux.ResumeLayout(false);
            this.gbAux.PerformLayout();
            this.gbPeak.ResumeLayout(false);
            this.gbPeak.PerformLayout();
            this.gbBaseline.ResumeLayout(false);
            this.gbBaseline.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbBackColor)).EndInit();
            this.tpItem.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gvColor)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tpGraph;
        private System.Windows.Forms.TabPage tpItem;
        private System.Windows.Forms.CheckBox cbGrid;
        private System.Windows.Forms.CheckBox cbWpLabel;
        private System.Windows.Forms.GroupBox gbBaseline;
        private System.Windows.Forms.CheckBox cbblShow;
        private System.Windows.Forms.CheckBox cbblMark;
        private System.Windows.Forms.GroupBox gbPeak;
        private System.Windows.Forms.CheckBox cbpkGroup;
        private System.Windows.Forms.CheckBox cbpkNo;
        private System.Windows.Forms.CheckBox cbpkName;
        private System.Windows.Forms.CheckBox cbpkRT;
        private System.Windows.Forms.CheckBox cbpkColorByCali;
        private LineStyleBox lsbblStyle;
        private System.Windows.Forms.PictureBox pbBackColor;
        private System.Windows.Forms.Label lbBackColor;
        private FontButton fbFont;
        private HardCtrl.MyGridView gvColor;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmColor;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.GroupBox gbAux;
        private System.Windows.Forms.RadioButton rbaxAll;
        private System.Windows.Forms.RadioButton rbaxCurrent;
        private System.Windows.Forms.CheckBox cbaxPress2;
        private System.Windows.Forms.CheckBox cbaxPress1;
        private System.Windows.Forms.CheckBox cbaxPress0;
        private System.Windows.Forms.CheckBox cbaxProgTemp;
        private System.Windows.Forms.CheckBox cbaxThermTemp;
        private System.Windows.Forms.CheckBox cbpkHeight;
        private System.Windows.Forms.CheckBox cbpkArea;
        private System.Windows.Forms.Button btnHelp;
    }
}
