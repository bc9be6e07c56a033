namespace BELRARIA.Config
{
    partial class ConfigDlg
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
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.gvIns = new HardCtrl.MyGridView();
            this.clmInsImg = new System.Windows.Forms.DataGridViewImageColumn();
            this.clmIns = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnCut = new System.Windows.Forms.Button();
            this.gbIns = new System.Windows.Forms.GroupBox();
            this.pbOpenImg = new System.Windows.Forms.PictureBox();
            this.pbCloseImg = new System.Windows.Forms.PictureBox();
            this.tbName = new System.Windows.Forms.TextBox();
            this.cbStyle = new System.Windows.Forms.ComboBox();
            this.lbName = new System.Windows.Forms.Label();
            this.lbStyle = new System.Windows.Forms.Label();
            this.lbInsNum = new System.Windows.Forms.Label();
            this.lbInsNumV = new System.Windows.Forms.Label();
            this.cmsConfig = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miProperty = new System.Windows.Forms.ToolStripMenuItem();
            this.miAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.miEquipToIns = new System.Windows.Forms.ToolStripMenuItem();
            this.miLocateIns = new System.Windows.Forms.ToolStripMenuItem();
            this.spr = new System.Windows.Forms.ToolStripSeparator();
            this.miSmooth = new System.Windows.Forms.ToolStripMenuItem();
            this.miHamm = new System.Windows.Forms.ToolStripMenuItem();
            this.miNone = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsCtrl = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miRemoveCtrl = new System.Windows.Forms.ToolStripMenuItem();
            this.miRemoveAll = new System.Windows.Forms.ToolStripMenuItem();
            this.btnHelp = new System.Windows.Forms.Button();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tvCtrl = new BELRARIA.Common.MyTreeView();
            this.tvConfig = new BELRARIA.Common.MyTreeView();
            ((System.ComponentModel.ISupportInitialize)(this.gvIns)).BeginInit();
            this.gbIns.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbOpenImg)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbCloseImg)).BeginInit();
            this.cmsConfig.SuspendLayout();
            this.cmsCtrl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tvCtrl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tvConfig)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(307, 379);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 24);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "button1";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(400, 379);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 24);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "button1";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // gvIns
            // 
            this.gvIns.AllowUserToAddRows = false;
            this.gvIns.AllowUserToDeleteRows = false;
            this.gvIns.AllowUserToResizeRows = false;
            this.gvIns.BackgroundColor = System.Drawing.Color.AliceBlue;
            this.gvIns.BorderStyle = System.Windows.Forms.BorderStyle.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gvIns.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.gvIns.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gvIns.ColumnHeadersVisible = false;
            this.gvIns.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clmInsImg,
            this.clmIns});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.PaleTurquoise;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.gvIns.DefaultCellStyle = dataGridViewCellStyle2;
            this.gvIns.Location = new System.Drawing.Point(365, 7);
            this.gvIns.Margin = new System.Windows.Forms.Padding(0);
            this.gvIns.MultiSelect = false;
            this.gvIns.Name = "gvIns";
            this.gvIns.ReadOnly = true;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gvIns.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.gvIns.RowHeadersVisible = false;
            this.gvIns.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.gvIns.RowTemplate.Height = 18;
            this.gvIns.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gvIns.ShowCellToolTips = false;
            this.gvIns.Size = new System.Drawing.Size(115, 85);
            this.gvIns.TabIndex = 2;
            this.gvIns.SelectionChanged += new System.EventHandler(this.dgvIns_SelectionChanged);
            // 
            // clmInsImg
            // 
            this.clmInsImg.HeaderText = "Column1";
            this.clmInsImg.Name = "clmInsImg";
            this.clmInsImg.ReadOnly = true;
            this.clmInsImg.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.clmInsImg.Width = 24;
            // 
            // clmIns
            // 
            this.clmIns.HeaderText = "Column1";
            this.clmIns.Name = "clmIns";
            this.clmIns.ReadOnly = true;
            this.clmIns.Width = 70;
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(487, 14);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(31, 24);
            this.btnAdd.TabIndex = 3;
            this.btnAdd.Text = "+";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAddCut_Click);
            // 
            // btnCut
            // 
            this.btnCut.Location = new System.Drawing.Point(487, 43);
            this.btnCut.Name = "btnCut";
            this.btnCut.Size = new System.Drawing.Size(31, 24);
            this.btnCut.TabIndex = 3;
            this.btnCut.Text = "-";
            this.btnCut.UseVisualStyleBackColor = true;
            this.btnCut.Click += new System.EventHandler(this.btnAddCut_Click);
            // 
            // gbIns
            // 
            this.gbIns.Controls.Add(this.pbOpenImg);
            this.gbIns.Controls.Add(this.pbCloseImg);
            this.gbIns.Controls.Add(this.tbName);
            this.gbIns.Controls.Add(this.cbStyle);
            this.gbIns.Controls.Add(this.lbName);
            this.gbIns.Controls.Add(this.lbStyle);
            this.gbIns.Location = new System.Drawing.Point(272, 98);
            this.gbIns.Name = "gbIns";
            this.gbIns.Size = new System.Drawing.Size(250, 195);
            this.gbIns.TabIndex = 4;
            this.gbIns.TabStop = false;
            this.gbIns.Text = "groupBox1";
            // 
            // pbOpenImg
            // 
            this.pbOpenImg.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbOpenImg.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbOpenImg.Location = new System.Drawing.Point(127, 45);
            this.pbOpenImg.Name = "pbOpenImg";
            this.pbOpenImg.Size = new System.Drawing.Size(120, 90);
            this.pbOpenImg.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pbOpenImg.TabIndex = 8;
            this.pbOpenImg.TabStop = false;
            this.pbOpenImg.Click += new System.EventHandler(this.pbImage_Click);
            // 
            // pbCloseImg
            // 
            this.pbCloseImg.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbCloseImg.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbCloseImg.Location = new System.Drawing.Point(3, 45);
            this.pbCloseImg.Name = "pbCloseImg";
            this.pbCloseImg.Size = new System.Drawing.Size(120, 90);
            this.pbCloseImg.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pbCloseImg.TabIndex = 8;
            this.pbCloseImg.TabStop = false;
            this.pbCloseImg.Click += new System.EventHandler(this.pbImage_Click);
            // 
            // tbName
            // 
            this.tbName.Location = new System.Drawing.Point(153, 18);
            this.tbName.Name = "tbName";
            this.tbName.Size = new System.Drawing.Size(92, 22);
            this.tbName.TabIndex = 7;
            this.tbName.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbName_KeyUp);
            // 
            // cbStyle
            // 
            this.cbStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbStyle.FormattingEnabled = true;
            this.cbStyle.Location = new System.Drawing.Point(46, 19);
            this.cbStyle.Name = "cbStyle";
            this.cbStyle.Size = new System.Drawing.Size(58, 22);
            this.cbStyle.TabIndex = 6;
            this.cbStyle.SelectionChangeCommitted += new System.EventHandler(this.cbStyle_SelectionChangeCommitted);
            // 
            // lbName
            // 
            this.lbName.AutoSize = true;
            this.lbName.Location = new System.Drawing.Point(110, 22);
            this.lbName.Name = "lbName";
            this.lbName.Size = new System.Drawing.Size(38, 14);
            this.lbName.TabIndex = 5;
            this.lbName.Text = "label1";
            // 
            // lbStyle
            // 
            this.lbStyle.AutoSize = true;
            this.lbStyle.Location = new System.Drawing.Point(3, 23);
            this.lbStyle.Name = "lbStyle";
            this.lbStyle.Size = new System.Drawing.Size(38, 14);
            this.lbStyle.TabIndex = 5;
            this.lbStyle.Text = "label1";
            // 
            // lbInsNum
            // 
            this.lbInsNum.AutoSize = true;
            this.lbInsNum.Location = new System.Drawing.Point(305, 7);
            this.lbInsNum.Name = "lbInsNum";
            this.lbInsNum.Size = new System.Drawing.Size(38, 14);
            this.lbInsNum.TabIndex = 5;
            this.lbInsNum.Text = "label1";
            // 
            // lbInsNumV
            // 
            this.lbInsNumV.AutoSize = true;
            this.lbInsNumV.Location = new System.Drawing.Point(305, 27);
            this.lbInsNumV.Name = "lbInsNumV";
            this.lbInsNumV.Size = new System.Drawing.Size(38, 14);
            this.lbInsNumV.TabIndex = 5;
            this.lbInsNumV.Text = "label1";
            // 
            // cmsConfig
            // 
            this.cmsConfig.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miProperty,
            this.miAbout,
            this.toolStripSeparator1,
            this.miEquipToIns,
            this.miLocateIns,
            this.spr,
            this.miSmooth,
            this.miHamm,
            this.miNone});
            this.cmsConfig.Name = "cmsConfig";
            this.cmsConfig.Size = new System.Drawing.Size(142, 170);
            this.cmsConfig.Opening += new System.ComponentModel.CancelEventHandler(this.cmsConfig_Opening);
            // 
            // miProperty
            // 
            this.miProperty.Name = "miProperty";
            this.miProperty.Size = new System.Drawing.Size(141, 22);
            this.miProperty.Text = "Property";
            this.miProperty.Click += new System.EventHandler(this.cmsConfig_Click);
            // 
            // miAbout
            // 
            this.miAbout.Name = "miAbout";
            this.miAbout.Size = new System.Drawing.Size(141, 22);
            this.miAbout.Text = "About";
            this.miAbout.Click += new System.EventHandler(this.cmsConfig_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(138, 6);
            // 
            // miEquipToIns
            // 
            this.miEquipToIns.Name = "miEquipToIns";
            this.miEquipToIns.Size = new System.Drawing.Size(141, 22);
            this.miEquipToIns.Text = "EquipToIns";
            this.miEquipToIns.Click += new System.EventHandler(this.cmsConfig_Click);
            // 
            // miLocateIns
            // 
            this.miLocateIns.Name = "miLocateIns";
            this.miLocateIns.Size = new System.Drawing.Size(141, 22);
            this.miLocateIns.Text = "LocateIns";
            this.miLocateIns.Click += new System.EventHandler(this.cmsConfig_Click);
            // 
            // spr
            // 
            this.spr.Name = "spr";
            this.spr.Size = new System.Drawing.Size(138, 6);
            // 
            // miSmooth
            // 
            this.miSmooth.Name = "miSmooth";
            this.miSmooth.Size = new System.Drawing.Size(141, 22);
            this.miSmooth.Text = "Smooth";
            this.miSmooth.Click += new System.EventHandler(this.miFilter_Click);
            // 
            // miHamm
            // 
            this.miHamm.Name = "miHamm";
            this.miHamm.Size = new System.Drawing.Size(141, 22);
            this.miHamm.Text = "Hamm";
            this.miHamm.Click += new System.EventHandler(this.miFilter_Click);
            // 
            // miNone
            // 
            this.miNone.Name = "miNone";
            this.miNone.Size = new System.Drawing.Size(141, 22);
            this.miNone.Text = "None";
            this.miNone.Click += new System.EventHandler(this.miFilter_Click);
            // 
            // cmsCtrl
            // 
            this.cmsCtrl.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miRemoveCtrl,
            this.miRemoveAll});
            this.cmsCtrl.Name = "cmsCtrl";
            this.cmsCtrl.Size = new System.Drawing.Size(144, 48);
            this.cmsCtrl.Opening += new System.ComponentModel.CancelEventHandler(this.cmsCtrl_Opening);
            // 
            // miRemoveCtrl
            // 
            this.miRemoveCtrl.Name = "miRemoveCtrl";
            this.miRemoveCtrl.Size = new System.Drawing.Size(143, 22);
            this.miRemoveCtrl.Text = "RemoveCtrl";
            this.miRemoveCtrl.Click += new System.EventHandler(this.cmsCtrl_Click);
            // 
            // miRemoveAll
            // 
            this.miRemoveAll.Name = "miRemoveAll";
            this.miRemoveAll.Size = new System.Drawing.Size(143, 22);
            this.miRemoveAll.Text = "RemoveAll";
            this.miRemoveAll.Click += new System.EventHandler(this.cmsCtrl_Click);
            // 
            // btnHelp
            // 
            this.btnHelp.Location = new System.Drawing.Point(173, 379);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(75, 23);
            this.btnHelp.TabIndex = 6;
            this.btnHelp.Text = "Help";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.HeaderText = "Column1";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.Width = 70;
            // 
            // tvCtrl
            // 
            this.tvCtrl.AllowUserToResizeColumns = false;
            this.tvCtrl.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tvCtrl.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.tvCtrl.ContextMenuStrip = this.cmsCtrl;
            this.tvCtrl.DrawMode = System.Windows.Forms.TreeViewDrawMode.Normal;
            this.tvCtrl.ImageList = null;
            this.tvCtrl.Location = new System.Drawing.Point(272, 237);
            this.tvCtrl.Name = "tvCtrl";
            this.tvCtrl.RowHeadersVisible = false;
            this.tvCtrl.RowTemplate.Height = 18;
            this.tvCtrl.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.tvCtrl.Size = new System.Drawing.Size(250, 124);
            this.tvCtrl.TabIndex = 0;
            this.tvCtrl.DrawNode += new System.Windows.Forms.DrawTreeNodeEventHandler(this.tvCtrl_DrawNode);
            // 
            // tvConfig
            // 
            this.tvConfig.AllowUserToResizeColumns = false;
            this.tvConfig.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tvConfig.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.tvConfig.ContextMenuStrip = this.cmsConfig;
            this.tvConfig.DrawMode = System.Windows.Forms.TreeViewDrawMode.Normal;
            this.tvConfig.ImageList = null;
            this.tvConfig.Location = new System.Drawing.Point(7, 7);
            this.tvConfig.Name = "tvConfig";
            this.tvConfig.RowHeadersVisible = false;
            this.tvConfig.RowTemplate.Height = 18;
            this.tvConfig.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.tvConfig.Size = new System.Drawing.Size(260, 354);
            this.tvConfig.TabIndex = 0;
            this.tvConfig.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.tvConfig_NodeMouseDoubleClick);
            this.tvConfig.DrawNode += new System.Windows.Forms.DrawTreeNodeEventHandler(this.tvConfig_DrawNode);
            // 
            // ConfigDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(527, 410);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.tvCtrl);
            this.Controls.Add(this.gbIns);
            this.Controls.Add(this.lbInsNumV);
            this.Controls.Add(this.btnCut);
            this.Controls.Add(this.lbInsNum);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.gvIns);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.tvConfig);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.Name = "ConfigDlg";
            this.Text = "ConfigDlg";
            this.Load += new System.EventHandler(this.ConfigDlg_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ConfigDlg_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.gvIns)).EndInit();
            this.gbIns.ResumeLayout(false);
            this.gbIns.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbOpenImg)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbCloseImg)).EndInit();
            this.cmsConfig.ResumeLayout(false);
            this.cmsCtrl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tvCtrl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tvConfig)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private BELRARIA.Common.MyTreeView tvCtrl;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private HardCtrl.MyGridView gvIns;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnCut;
        private System.Windows.Forms.GroupBox gbIns;
        private System.Windows.Forms.DataGridViewImageColumn clmInsImg;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmIns;
        private System.Windows.Forms.Label lbInsNum;
        private System.Windows.Forms.Label lbInsNumV;
        private System.Windows.Forms.ComboBox cbStyle;
        private System.Windows.Forms.Label lbStyle;
        private System.Windows.Forms.PictureBox pbOpenImg;
        private System.Windows.Forms.PictureBox pbCloseImg;
        private System.Windows.Forms.TextBox tbName;
        private System.Windows.Forms.Label lbName;
        private System.Windows.Forms.ContextMenuStrip cmsCtrl;
        private System.Windows.Forms.ContextMenuStrip cmsConfig;
        private System.Windows.Forms.ToolStripMenuItem miProperty;
        private System.Windows.Forms.ToolStripMenuItem miAbout;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem miEquipToIns;
        private System.Windows.Forms.ToolStripMenuItem miLocateIns;
        private System.Windows.Forms.ToolStripMenuItem miRemoveCtrl;
        private System.Windows.Forms.ToolStripMenuItem miRemoveAll;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        public BELRARIA.Common.MyTreeView tvConfig;
        private System.Windows.Forms.ToolStripSeparator spr;
        private System.Windows.Forms.ToolStripMenuItem miHamm;
        private System.Windows.Forms.ToolStripMenuItem miSmooth;
        private System.Windows.Forms.ToolStripMenuItem miNone;
        private System.Windows.Forms.Button btnHelp;
    }
}
