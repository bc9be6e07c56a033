namespace BELRARIA.Report
{
    partial class RptStyleDlg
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle12 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle13 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle14 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle15 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle16 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle17 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle18 = new System.Windows.Forms.DataGridViewCellStyle();
            this.btnOpen = new System.Windows.Forms.Button();
            this.btnNew = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnSaveas = new System.Windows.Forms.Button();
            this.tabCtrl = new System.Windows.Forms.TabControl();
            this.tpPageSet = new System.Windows.Forms.TabPage();
            this.gbGraphSize = new System.Windows.Forms.GroupBox();
            this.tbgsW = new System.Windows.Forms.TextBox();
            this.tbgsH = new System.Windows.Forms.TextBox();
            this.lbgsW = new System.Windows.Forms.Label();
            this.lbgsH = new System.Windows.Forms.Label();
            this.gbPattern = new System.Windows.Forms.GroupBox();
            this.tbPattern = new System.Windows.Forms.TextBox();
            this.btnPattern = new System.Windows.Forms.Button();
            this.cbPrintTime = new System.Windows.Forms.CheckBox();
            this.cbSysInfo = new System.Windows.Forms.CheckBox();
            this.cbSign = new System.Windows.Forms.CheckBox();
            this.gbBorder = new System.Windows.Forms.GroupBox();
            this.nudBottom = new System.Windows.Forms.NumericUpDown();
            this.nudTop = new System.Windows.Forms.NumericUpDown();
            this.nudRight = new System.Windows.Forms.NumericUpDown();
            this.nudLeft = new System.Windows.Forms.NumericUpDown();
            this.lbBottom = new System.Windows.Forms.Label();
            this.lbTop = new System.Windows.Forms.Label();
            this.lbRight = new System.Windows.Forms.Label();
            this.lbLeft = new System.Windows.Forms.Label();
            this.fbtnValue = new BELRARIA.Common.FontButton();
            this.fbtnTitle = new BELRARIA.Common.FontButton();
            this.fbtnItem = new BELRARIA.Common.FontButton();
            this.tpSampleList = new System.Windows.Forms.TabPage();
            this.lbSampleList = new System.Windows.Forms.Label();
            this.tpInsConfig = new System.Windows.Forms.TabPage();
            this.cbIcInfo = new System.Windows.Forms.CheckBox();
            this.cbIcPara = new System.Windows.Forms.CheckBox();
            this.cbIcGraph = new System.Windows.Forms.CheckBox();
            this.gvInsConfig = new HardCtrl.MyGridView();
            this.tpCalibGnl = new System.Windows.Forms.TabPage();
            this.cbCalGnlCaliDots = new System.Windows.Forms.CheckBox();
            this.gvCaliGnl = new HardCtrl.MyGridView();
            this.cbCalGnlCmpds = new System.Windows.Forms.CheckBox();
            this.cbCalGnlOpt = new System.Windows.Forms.CheckBox();
            this.gbCaliDots = new System.Windows.Forms.GroupBox();
            this.cbcgcdSet = new System.Windows.Forms.CheckBox();
            this.cbcgcdGraph = new System.Windows.Forms.CheckBox();
            this.cbcgcdRecs = new System.Windows.Forms.CheckBox();
            this.tpChrom = new System.Windows.Forms.TabPage();
            this.cbChmIcGraph = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tbChmTitle = new System.Windows.Forms.TextBox();
            this.cbChmGroup = new System.Windows.Forms.CheckBox();
            this.rbChmComb = new System.Windows.Forms.RadioButton();
            this.rbChmSingle = new System.Windows.Forms.RadioButton();
            this.dataGridView1 = new HardCtrl.MyGridView();
            this.gbDisLogic = new System.Windows.Forms.GroupBox();
            this.rbCurDis = new System.Windows.Forms.RadioButton();
            this.rbSecDis = new System.Windows.Forms.RadioButton();
            this.rbFullDis = new System.Windows.Forms.RadioButton();
            this.cbAuditTrail = new System.Windows.Forms.CheckBox();
            this.cbAccRight = new System.Windows.Forms.CheckBox();
            this.cbChmIcParas = new System.Windows.Forms.CheckBox();
            this.cbInjInfo = new System.Windows.Forms.CheckBox();
            this.cbChmInfo = new System.Windows.Forms.CheckBox();
            this.cbChmIcInfo = new System.Windows.Forms.CheckBox();
            this.cbPerform = new System.Windows.Forms.CheckBox();
            this.cbPeakRlt = new System.Windows.Forms.CheckBox();
            this.cbInteg = new System.Windows.Forms.CheckBox();
            this.cbChmGraph = new System.Windows.Forms.CheckBox();
            this.tpCombRlt = new System.Windows.Forms.TabPage();
            this.dataGridView2 = new HardCtrl.MyGridView();
            this.tbcrTitle = new System.Windows.Forms.TextBox();
            this.lbcrTitle = new System.Windows.Forms.Label();
            this.cbCombPeakRlt = new System.Windows.Forms.CheckBox();
            this.cbCombGraph = new System.Windows.Forms.CheckBox();
            this.tpSummary = new System.Windows.Forms.TabPage();
            this.dataGridView3 = new HardCtrl.MyGridView();
            this.cbSmyRlt = new System.Windows.Forms.CheckBox();
            this.cbSmyGraph = new System.Windows.Forms.CheckBox();
            this.tbsmyTitle = new System.Windows.Forms.TextBox();
            this.lbsmyTitle = new System.Windows.Forms.Label();
            this.tpSST = new System.Windows.Forms.TabPage();
            this.tbsstTitle = new System.Windows.Forms.TextBox();
            this.lbsstTitle = new System.Windows.Forms.Label();
            this.lbSST = new System.Windows.Forms.Label();
            this.tpAudit = new System.Windows.Forms.TabPage();
            this.lbAudit = new System.Windows.Forms.Label();
            this.tpSpectrum = new System.Windows.Forms.TabPage();
            this.myGridView1 = new HardCtrl.MyGridView();
            this.cbSpecIcGraph = new System.Windows.Forms.CheckBox();
            this.cbSpecIcParas = new System.Windows.Forms.CheckBox();
            this.cbSpecIcInfo = new System.Windows.Forms.CheckBox();
            this.cbSpecGraph = new System.Windows.Forms.CheckBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.cbSpecGroup = new System.Windows.Forms.CheckBox();
            this.tbSpecComb = new System.Windows.Forms.TextBox();
            this.rbSpecComb = new System.Windows.Forms.RadioButton();
            this.rbSpecSingle = new System.Windows.Forms.RadioButton();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            this.gbSpecDisLogic = new System.Windows.Forms.GroupBox();
            this.rbSpecCurDis = new System.Windows.Forms.RadioButton();
            this.rbSpecFullDis = new System.Windows.Forms.RadioButton();
            this.tabCtrl.SuspendLayout();
            this.tpPageSet.SuspendLayout();
            this.gbGraphSize.SuspendLayout();
            this.gbPattern.SuspendLayout();
            this.gbBorder.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudBottom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudTop)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudRight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudLeft)).BeginInit();
            this.tpSampleList.SuspendLayout();
            this.tpInsConfig.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gvInsConfig)).BeginInit();
            this.tpCalibGnl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gvCaliGnl)).BeginInit();
            this.gbCaliDots.SuspendLayout();
            this.tpChrom.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.gbDisLogic.SuspendLayout();
            this.tpCombRlt.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView2)).BeginInit();
            this.tpSummary.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView3)).BeginInit();
            this.tpSST.SuspendLayout();
            this.tpAudit.SuspendLayout();
            this.tpSpectrum.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.myGridView1)).BeginInit();
            this.panel2.SuspendLayout();
            this.gbSpecDisLogic.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOpen
            // 
            this.btnOpen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOpen.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.btnOpen.Location = new System.Drawing.Point(595, 158);
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Size = new System.Drawing.Size(60, 23);
            this.btnOpen.TabIndex = 0;
            this.btnOpen.Text = "Open";
            this.btnOpen.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnOpen.UseVisualStyleBackColor = true;
            this.btnOpen.Click += new System.EventHandler(this.btns_Click);
            // 
            // btnNew
            // 
            this.btnNew.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnNew.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.btnNew.Location = new System.Drawing.Point(595, 187);
            this.btnNew.Name = "btnNew";
            this.btnNew.Size = new System.Drawing.Size(60, 23);
            this.btnNew.TabIndex = 0;
            this.btnNew.Text = "New";
            this.btnNew.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnNew.UseVisualStyleBackColor = true;
            this.btnNew.Click += new System.EventHandler(this.btns_Click);
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.btnSave.Location = new System.Drawing.Point(595, 216);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(60, 23);
            this.btnSave.TabIndex = 0;
            this.btnSave.Text = "Save";
            this.btnSave.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btns_Click);
            // 
            // btnSaveas
            // 
            this.btnSaveas.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSaveas.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.btnSaveas.Location = new System.Drawing.Point(595, 244);
            this.btnSaveas.Name = "btnSaveas";
            this.btnSaveas.Size = new System.Drawing.Size(60, 23);
            this.btnSaveas.TabIndex = 0;
            this.btnSaveas.Text = "Saveas";
            this.btnSaveas.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnSaveas.UseVisualStyleBackColor = true;
            this.btnSaveas.Click += new System.EventHandler(this.btns_Click);
            // 
            // tabCtrl
            // 
            this.tabCtrl.Controls.Add(this.tpPageSet);
            this.tabCtrl.Controls.Add(this.tpSampleList);
            this.tabCtrl.Controls.Add(this.tpInsConfig);
            this.tabCtrl.Controls.Add(this.tpCalibGnl);
            this.tabCtrl.Controls.Add(this.tpChrom);
            this.tabCtrl.Controls.Add(this.tpCombRlt);
            this.tabCtrl.Controls.Add(this.tpSummary);
            this.tabCtrl.Controls.Add(this.tpSST);
            this.tabCtrl.Controls.Add(this.tpAudit);
            this.tabCtrl.Controls.Add(this.tpSpectrum);
            this.tabCtrl.Dock = System.Windows.Forms.DockStyle.Left;
            this.tabCtrl.Location = new System.Drawing.Point(3, 5);
            this.tabCtrl.Multiline = true;
            this.tabCtrl.Name = "tabCtrl";
            this.tabCtrl.SelectedIndex = 0;
            this.tabCtrl.Size = new System.Drawing.Size(572, 381);
            this.tabCtrl.TabIndex = 1;
            // 
            // tpPageSet
            // 
            this.tpPageSet.Controls.Add(this.gbGraphSize);
            this.tpPageSet.Controls.Add(this.gbPattern);
            this.tpPageSet.Controls.Add(this.cbPrintTime);
            this.tpPageSet.Controls.Add(this.cbSysInfo);
            this.tpPageSet.Controls.Add(this.cbSign);
            this.tpPageSet.Controls.Add(this.gbBorder);
            this.tpPageSet.Controls.Add(this.fbtnValue);
            this.tpPageSet.Controls.Add(this.fbtnTitle);
            this.tpPageSet.Controls.Add(this.fbtnItem);
            this.tpPageSet.Location = new System.Drawing.Point(4, 23);
            this.tpPageSet.Name = "tpPageSet";
            this.tpPageSet.Padding = new System.Windows.Forms.Padding(3);
            this.tpPageSet.Size = new System.Drawing.Size(564, 354);
            this.tpPageSet.TabIndex = 0;
            this.tpPageSet.Text = "PageSet";
            this.tpPageSet.UseVisualStyleBackColor = true;
            // 
            // gbGraphSize
            // 
            this.gbGraphSize.Controls.Add(this.tbgsW);
            this.gbGraphSize.Controls.Add(this.tbgsH);
            this.gbGraphSize.Controls.Add(this.lbgsW);
            this.gbGraphSize.Controls.Add(this.lbgsH);
            this.gbGraphSize.Location = new System.Drawing.Point(338, 150);
            this.gbGraphSize.Name = "gbGraphSize";
            this.gbGraphSize.Size = new System.Drawing.Size(97, 78);
            this.gbGraphSize.TabIndex = 11;
            this.gbGraphSize.TabStop = false;
            this.gbGraphSize.Text = "GraphSize";
            // 
            // tbgsW
            // 
            this.tbgsW.Location = new System.Drawing.Point(44, 21);
            this.tbgsW.Name = "tbgsW";
            this.tbgsW.Size = new System.Drawing.Size(45, 22);
            this.tbgsW.TabIndex = 10;
            // 
            // tbgsH
            // 
            this.tbgsH.Location = new System.Drawing.Point(44, 47);
            this.tbgsH.Name = "tbgsH";
            this.tbgsH.Size = new System.Drawing.Size(45, 22);
            this.tbgsH.TabIndex = 9;
            // 
            // lbgsW
            // 
            this.lbgsW.AutoSize = true;
            this.lbgsW.Location = new System.Drawing.Point(7, 25);
            this.lbgsW.Name = "lbgsW";
            this.lbgsW.Size = new System.Drawing.Size(19, 14);
            this.lbgsW.TabIndex = 7;
            this.lbgsW.Text = "W";
            // 
            // lbgsH
            // 
            this.lbgsH.AutoSize = true;
            this.lbgsH.Location = new System.Drawing.Point(7, 51);
            this.lbgsH.Name = "lbgsH";
            this.lbgsH.Size = new System.Drawing.Size(15, 14);
            this.lbgsH.TabIndex = 8;
            this.lbgsH.Text = "H";
            // 
            // gbPattern
            // 
            this.gbPattern.Controls.Add(this.tbPattern);
            this.gbPattern.Controls.Add(this.btnPattern);
            this.gbPattern.Location = new System.Drawing.Point(6, 93);
            this.gbPattern.Name = "gbPattern";
            this.gbPattern.Size = new System.Drawing.Size(326, 51);
            this.gbPattern.TabIndex = 6;
            this.gbPattern.TabStop = false;
            this.gbPattern.Text = "Pattern";
            // 
            // tbPattern
            // 
            this.tbPattern.Location = new System.Drawing.Point(7, 21);
            this.tbPattern.Name = "tbPattern";
            this.tbPattern.Size = new System.Drawing.Size(239, 22);
            this.tbPattern.TabIndex = 4;
            // 
            // btnPattern
            // 
            this.btnPattern.Location = new System.Drawing.Point(250, 20);
            this.btnPattern.Name = "btnPattern";
            this.btnPattern.Size = new System.Drawing.Size(70, 23);
            this.btnPattern.TabIndex = 5;
            this.btnPattern.Text = "...";
            this.btnPattern.UseVisualStyleBackColor = true;
            this.btnPattern.Click += new System.EventHandler(this.btnPattern_Click);
            // 
            // cbPrintTime
            // 
            this.cbPrintTime.AutoSize = true;
            this.cbPrintTime.Checked = true;
            this.cbPrintTime.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbPrintTime.Enabled = false;
            this.cbPrintTime.Location = new System.Drawing.Point(11, 285);
            this.cbPrintTime.Name = "cbPrintTime";
            this.cbPrintTime.Size = new System.Drawing.Size(77, 18);
            this.cbPrintTime.TabIndex = 2;
            this.cbPrintTime.Text = "PrintDate";
            this.cbPrintTime.UseVisualStyleBackColor = true;
            // 
            // cbSysInfo
            // 
            this.cbSysInfo.AutoSize = true;
            this.cbSysInfo.Location = new System.Drawing.Point(11, 266);
            this.cbSysInfo.Name = "cbSysInfo";
            this.cbSysInfo.Size = new System.Drawing.Size(66, 18);
            this.cbSysInfo.TabIndex = 2;
            this.cbSysInfo.Text = "SysInfo";
            this.cbSysInfo.UseVisualStyleBackColor = true;
            // 
            // cbSign
            // 
            this.cbSign.AutoSize = true;
            this.cbSign.Location = new System.Drawing.Point(11, 247);
            this.cbSign.Name = "cbSign";
            this.cbSign.Size = new System.Drawing.Size(49, 18);
            this.cbSign.TabIndex = 2;
            this.cbSign.Text = "Sign";
            this.cbSign.UseVisualStyleBackColor = true;
            // 
            // gbBorder
            // 
            this.gbBorder.Controls.Add(this.nudBottom);
            this.gbBorder.Controls.Add(this.nudTop);
            this.gbBorder.Controls.Add(this.nudRight);
            this.gbBorder.Controls.Add(this.nudLeft);
            this.gbBorder.Controls.Add(this.lbBottom);
            this.gbBorder.Controls.Add(this.lbTop);
            this.gbBorder.Controls.Add(this.lbRight);
            this.gbBorder.Controls.Add(this.lbLeft);
            this.gbBorder.Location = new System.Drawing.Point(6, 150);
            this.gbBorder.Name = "gbBorder";
            this.gbBorder.Size = new System.Drawing.Size(326, 93);
            this.gbBorder.TabIndex = 1;
            this.gbBorder.TabStop = false;
            this.gbBorder.Text = "Border";
            // 
            // nudBottom
            // 
            this.nudBottom.Location = new System.Drawing.Point(157, 65);
            this.nudBottom.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.nudBottom.Name = "nudBottom";
            this.nudBottom.Size = new System.Drawing.Size(54, 22);
            this.nudBottom.TabIndex = 1;
            // 
            // nudTop
            // 
            this.nudTop.Location = new System.Drawing.Point(157, 15);
            this.nudTop.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.nudTop.Name = "nudTop";
            this.nudTop.Size = new System.Drawing.Size(54, 22);
            this.nudTop.TabIndex = 1;
            // 
            // nudRight
            // 
            this.nudRight.Location = new System.Drawing.Point(263, 40);
            this.nudRight.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.nudRight.Name = "nudRight";
            this.nudRight.Size = new System.Drawing.Size(54, 22);
            this.nudRight.TabIndex = 1;
            // 
            // nudLeft
            // 
            this.nudLeft.Location = new System.Drawing.Point(46, 40);
            this.nudLeft.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.nudLeft.Name = "nudLeft";
            this.nudLeft.Size = new System.Drawing.Size(54, 22);
            this.nudLeft.TabIndex = 1;
            // 
            // lbBottom
            // 
            this.lbBottom.AutoSize = true;
            this.lbBottom.Location = new System.Drawing.Point(108, 70);
            this.lbBottom.Name = "lbBottom";
            this.lbBottom.Size = new System.Drawing.Size(48, 14);
            this.lbBottom.TabIndex = 0;
            this.lbBottom.Text = "Bottom";
            // 
            // lbTop
            // 
            this.lbTop.AutoSize = true;
            this.lbTop.Location = new System.Drawing.Point(108, 18);
            this.lbTop.Name = "lbTop";
            this.lbTop.Size = new System.Drawing.Size(29, 14);
            this.lbTop.TabIndex = 0;
            this.lbTop.Text = "Top";
            // 
            // lbRight
            // 
            this.lbRight.AutoSize = true;
            this.lbRight.Location = new System.Drawing.Point(220, 46);
            this.lbRight.Name = "lbRight";
            this.lbRight.Size = new System.Drawing.Size(35, 14);
            this.lbRight.TabIndex = 0;
            this.lbRight.Text = "Right";
            // 
            // lbLeft
            // 
            this.lbLeft.AutoSize = true;
            this.lbLeft.Location = new System.Drawing.Point(7, 46);
            this.lbLeft.Name = "lbLeft";
            this.lbLeft.Size = new System.Drawing.Size(29, 14);
            this.lbLeft.TabIndex = 0;
            this.lbLeft.Text = "Left";
            // 
            // fbtnValue
            // 
            this.fbtnValue.IsColor = true;
            this.fbtnValue.Location = new System.Drawing.Point(184, 49);
            this.fbtnValue.Name = "fbtnValue";
            this.fbtnValue.Size = new System.Drawing.Size(125, 38);
            this.fbtnValue.TabIndex = 0;
            this.fbtnValue.Text = "Value";
            this.fbtnValue.UseVisualStyleBackColor = true;
            // 
            // fbtnTitle
            // 
            this.fbtnTitle.IsColor = true;
            this.fbtnTitle.Location = new System.Drawing.Point(20, 8);
            this.fbtnTitle.Name = "fbtnTitle";
            this.fbtnTitle.Size = new System.Drawing.Size(125, 38);
            this.fbtnTitle.TabIndex = 0;
            this.fbtnTitle.Text = "Title";
            this.fbtnTitle.UseVisualStyleBackColor = true;
            // 
            // fbtnItem
            // 
            this.fbtnItem.IsColor = true;
            this.fbtnItem.Location = new System.Drawing.Point(20, 49);
            this.fbtnItem.Name = "fbtnItem";
            this.fbtnItem.Size = new System.Drawing.Size(125, 38);
            this.fbtnItem.TabIndex = 0;
            this.fbtnItem.Text = "Item";
            this.fbtnItem.UseVisualStyleBackColor = true;
            // 
            // tpSampleList
            // 
            this.tpSampleList.Controls.Add(this.lbSampleList);
            this.tpSampleList.Location = new System.Drawing.Point(4, 23);
            this.tpSampleList.Name = "tpSampleList";
            this.tpSampleList.Padding = new System.Windows.Forms.Padding(3);
            this.tpSampleList.Size = new System.Drawing.Size(564, 354);
            this.tpSampleList.TabIndex = 1;
            this.tpSampleList.Text = "SampleList";
            this.tpSampleList.UseVisualStyleBackColor = true;
            // 
            // lbSampleList
            // 
            this.lbSampleList.AutoSize = true;
            this.lbSampleList.Location = new System.Drawing.Point(17, 23);
            this.lbSampleList.Name = "lbSampleList";
            this.lbSampleList.Size = new System.Drawing.Size(64, 14);
            this.lbSampleList.TabIndex = 0;
            this.lbSampleList.Text = "SampleList";
            // 
            // tpInsConfig
            // 
            this.tpInsConfig.Controls.Add(this.cbIcInfo);
            this.tpInsConfig.Controls.Add(this.cbIcPara);
            this.tpInsConfig.Controls.Add(this.cbIcGraph);
            this.tpInsConfig.Controls.Add(this.gvInsConfig);
            this.tpInsConfig.Location = new System.Drawing.Point(4, 23);
            this.tpInsConfig.Name = "tpInsConfig";
            this.tpInsConfig.Padding = new System.Windows.Forms.Padding(3);
            this.tpInsConfig.Size = new System.Drawing.Size(564, 354);
            this.tpInsConfig.TabIndex = 2;
            this.tpInsConfig.Text = "InsConfig";
            this.tpInsConfig.UseVisualStyleBackColor = true;
            // 
            // cbIcInfo
            // 
            this.cbIcInfo.AutoSize = true;
            this.cbIcInfo.Location = new System.Drawing.Point(12, 17);
            this.cbIcInfo.Name = "cbIcInfo";
            this.cbIcInfo.Size = new System.Drawing.Size(48, 18);
            this.cbIcInfo.TabIndex = 0;
            this.cbIcInfo.Text = "Info";
            this.cbIcInfo.UseVisualStyleBackColor = true;
            // 
            // cbIcPara
            // 
            this.cbIcPara.AutoSize = true;
            this.cbIcPara.Location = new System.Drawing.Point(12, 41);
            this.cbIcPara.Name = "cbIcPara";
            this.cbIcPara.Size = new System.Drawing.Size(49, 18);
            this.cbIcPara.TabIndex = 0;
            this.cbIcPara.Text = "Para";
            this.cbIcPara.UseVisualStyleBackColor = true;
            // 
            // cbIcGraph
            // 
            this.cbIcGraph.AutoSize = true;
            this.cbIcGraph.Location = new System.Drawing.Point(12, 65);
            this.cbIcGraph.Name = "cbIcGraph";
            this.cbIcGraph.Size = new System.Drawing.Size(58, 18);
            this.cbIcGraph.TabIndex = 0;
            this.cbIcGraph.Text = "Graph";
            this.cbIcGraph.UseVisualStyleBackColor = true;
            // 
            // gvInsConfig
            // 
            this.gvInsConfig.AllowUserToAddRows = false;
            this.gvInsConfig.AllowUserToDeleteRows = false;
            this.gvInsConfig.AllowUserToResizeRows = false;
            this.gvInsConfig.BackgroundColor = System.Drawing.Color.AliceBlue;
            this.gvInsConfig.BorderStyle = System.Windows.Forms.BorderStyle.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gvInsConfig.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.gvInsConfig.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.PaleTurquoise;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.gvInsConfig.DefaultCellStyle = dataGridViewCellStyle2;
            this.gvInsConfig.Location = new System.Drawing.Point(33, 127);
            this.gvInsConfig.Margin = new System.Windows.Forms.Padding(0);
            this.gvInsConfig.Name = "gvInsConfig";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gvInsConfig.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.gvInsConfig.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.gvInsConfig.RowTemplate.Height = 18;
            this.gvInsConfig.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gvInsConfig.ShowCellToolTips = false;
            this.gvInsConfig.Size = new System.Drawing.Size(240, 109);
            this.gvInsConfig.TabIndex = 1;
            // 
            // tpCalibGnl
            // 
            this.tpCalibGnl.Controls.Add(this.cbCalGnlCaliDots);
            this.tpCalibGnl.Controls.Add(this.gvCaliGnl);
            this.tpCalibGnl.Controls.Add(this.cbCalGnlCmpds);
            this.tpCalibGnl.Controls.Add(this.cbCalGnlOpt);
            this.tpCalibGnl.Controls.Add(this.gbCaliDots);
            this.tpCalibGnl.Location = new System.Drawing.Point(4, 23);
            this.tpCalibGnl.Name = "tpCalibGnl";
            this.tpCalibGnl.Padding = new System.Windows.Forms.Padding(3);
            this.tpCalibGnl.Size = new System.Drawing.Size(564, 354);
            this.tpCalibGnl.TabIndex = 6;
            this.tpCalibGnl.Text = "CalibGnl";
            this.tpCalibGnl.UseVisualStyleBackColor = true;
            // 
            // cbCalGnlCaliDots
            // 
            this.cbCalGnlCaliDots.AutoSize = true;
            this.cbCalGnlCaliDots.Location = new System.Drawing.Point(12, 65);
            this.cbCalGnlCaliDots.Name = "cbCalGnlCaliDots";
            this.cbCalGnlCaliDots.Size = new System.Drawing.Size(68, 18);
            this.cbCalGnlCaliDots.TabIndex = 0;
            this.cbCalGnlCaliDots.Text = "CaliDots";
            this.cbCalGnlCaliDots.UseVisualStyleBackColor = true;
            // 
            // gvCaliGnl
            // 
            this.gvCaliGnl.AllowUserToAddRows = false;
            this.gvCaliGnl.AllowUserToDeleteRows = false;
            this.gvCaliGnl.AllowUserToResizeRows = false;
            this.gvCaliGnl.BackgroundColor = System.Drawing.Color.AliceBlue;
            this.gvCaliGnl.BorderStyle = System.Windows.Forms.BorderStyle.None;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gvCaliGnl.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.gvCaliGnl.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.Color.PaleTurquoise;
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.gvCaliGnl.DefaultCellStyle = dataGridViewCellStyle5;
            this.gvCaliGnl.Location = new System.Drawing.Point(110, 156);
            this.gvCaliGnl.Margin = new System.Windows.Forms.Padding(0);
            this.gvCaliGnl.Name = "gvCaliGnl";
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle6.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle6.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle6.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gvCaliGnl.RowHeadersDefaultCellStyle = dataGridViewCellStyle6;
            this.gvCaliGnl.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.gvCaliGnl.RowTemplate.Height = 18;
            this.gvCaliGnl.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gvCaliGnl.ShowCellToolTips = false;
            this.gvCaliGnl.Size = new System.Drawing.Size(240, 109);
            this.gvCaliGnl.TabIndex = 3;
            // 
            // cbCalGnlCmpds
            // 
            this.cbCalGnlCmpds.AutoSize = true;
            this.cbCalGnlCmpds.Location = new System.Drawing.Point(12, 41);
            this.cbCalGnlCmpds.Name = "cbCalGnlCmpds";
            this.cbCalGnlCmpds.Size = new System.Drawing.Size(62, 18);
            this.cbCalGnlCmpds.TabIndex = 0;
            this.cbCalGnlCmpds.Text = "Cmpds";
            this.cbCalGnlCmpds.UseVisualStyleBackColor = true;
            // 
            // cbCalGnlOpt
            // 
            this.cbCalGnlOpt.AutoSize = true;
            this.cbCalGnlOpt.Location = new System.Drawing.Point(12, 17);
            this.cbCalGnlOpt.Name = "cbCalGnlOpt";
            this.cbCalGnlOpt.Size = new System.Drawing.Size(47, 18);
            this.cbCalGnlOpt.TabIndex = 0;
            this.cbCalGnlOpt.Text = "Opt";
            this.cbCalGnlOpt.UseVisualStyleBackColor = true;
            // 
            // gbCaliDots
            // 
            this.gbCaliDots.Controls.Add(this.cbcgcdSet);
            this.gbCaliDots.Controls.Add(this.cbcgcdGraph);
            this.gbCaliDots.Controls.Add(this.cbcgcdRecs);
            this.gbCaliDots.Location = new System.Drawing.Point(12, 92);
            this.gbCaliDots.Name = "gbCaliDots";
            this.gbCaliDots.Size = new System.Drawing.Size(204, 48);
            this.gbCaliDots.TabIndex = 4;
            this.gbCaliDots.TabStop = false;
            this.gbCaliDots.Text = "               ";
            // 
            // cbcgcdSet
            // 
            this.cbcgcdSet.AutoSize = true;
            this.cbcgcdSet.Location = new System.Drawing.Point(139, 21);
            this.cbcgcdSet.Name = "cbcgcdSet";
            this.cbcgcdSet.Size = new System.Drawing.Size(45, 18);
            this.cbcgcdSet.TabIndex = 0;
            this.cbcgcdSet.Text = "Set";
            this.cbcgcdSet.UseVisualStyleBackColor = true;
            // 
            // cbcgcdGraph
            // 
            this.cbcgcdGraph.AutoSize = true;
            this.cbcgcdGraph.Location = new System.Drawing.Point(75, 21);
            this.cbcgcdGraph.Name = "cbcgcdGraph";
            this.cbcgcdGraph.Size = new System.Drawing.Size(58, 18);
            this.cbcgcdGraph.TabIndex = 0;
            this.cbcgcdGraph.Text = "Graph";
            this.cbcgcdGraph.UseVisualStyleBackColor = true;
            // 
            // cbcgcdRecs
            // 
            this.cbcgcdRecs.AutoSize = true;
            this.cbcgcdRecs.Location = new System.Drawing.Point(11, 21);
            this.cbcgcdRecs.Name = "cbcgcdRecs";
            this.cbcgcdRecs.Size = new System.Drawing.Size(51, 18);
            this.cbcgcdRecs.TabIndex = 0;
            this.cbcgcdRecs.Text = "Recs";
            this.cbcgcdRecs.UseVisualStyleBackColor = true;
            // 
            // tpChrom
            // 
            this.tpChrom.Controls.Add(this.cbChmIcGraph);
            this.tpChrom.Controls.Add(this.panel1);
            this.tpChrom.Controls.Add(this.dataGridView1);
            this.tpChrom.Controls.Add(this.gbDisLogic);
            this.tpChrom.Controls.Add(this.cbAuditTrail);
            this.tpChrom.Controls.Add(this.cbAccRight);
            this.tpChrom.Controls.Add(this.cbChmIcParas);
            this.tpChrom.Controls.Add(this.cbInjInfo);
            this.tpChrom.Controls.Add(this.cbChmInfo);
            this.tpChrom.Controls.Add(this.cbChmIcInfo);
            this.tpChrom.Controls.Add(this.cbPerform);
            this.tpChrom.Controls.Add(this.cbPeakRlt);
            this.tpChrom.Controls.Add(this.cbInteg);
            this.tpChrom.Controls.Add(this.cbChmGraph);
            this.tpChrom.Location = new System.Drawing.Point(4, 23);
            this.tpChrom.Name = "tpChrom";
            this.tpChrom.Padding = new System.Windows.Forms.Padding(3);
            this.tpChrom.Size = new System.Drawing.Size(564, 354);
            this.tpChrom.TabIndex = 3;
            this.tpChrom.Text = "Chrom";
            this.tpChrom.UseVisualStyleBackColor = true;
            // 
            // cbChmIcGraph
            // 
            this.cbChmIcGraph.AutoSize = true;
            this.cbChmIcGraph.Location = new System.Drawing.Point(225, 115);
            this.cbChmIcGraph.Name = "cbChmIcGraph";
            this.cbChmIcGraph.Size = new System.Drawing.Size(68, 18);
            this.cbChmIcGraph.TabIndex = 6;
            this.cbChmIcGraph.Text = "IcGraph";
            this.cbChmIcGraph.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.tbChmTitle);
            this.panel1.Controls.Add(this.cbChmGroup);
            this.panel1.Controls.Add(this.rbChmComb);
            this.panel1.Controls.Add(this.rbChmSingle);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(3, 3);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(558, 56);
            this.panel1.TabIndex = 5;
            // 
            // tbChmTitle
            // 
            this.tbChmTitle.Location = new System.Drawing.Point(126, 25);
            this.tbChmTitle.Name = "tbChmTitle";
            this.tbChmTitle.Size = new System.Drawing.Size(273, 22);
            this.tbChmTitle.TabIndex = 2;
            // 
            // cbChmGroup
            // 
            this.cbChmGroup.AutoSize = true;
            this.cbChmGroup.Location = new System.Drawing.Point(405, 27);
            this.cbChmGroup.Name = "cbChmGroup";
            this.cbChmGroup.Size = new System.Drawing.Size(59, 18);
            this.cbChmGroup.TabIndex = 1;
            this.cbChmGroup.Text = "Group";
            this.cbChmGroup.UseVisualStyleBackColor = true;
            // 
            // rbChmComb
            // 
            this.rbChmComb.AutoSize = true;
            this.rbChmComb.Location = new System.Drawing.Point(12, 26);
            this.rbChmComb.Name = "rbChmComb";
            this.rbChmComb.Size = new System.Drawing.Size(56, 18);
            this.rbChmComb.TabIndex = 0;
            this.rbChmComb.TabStop = true;
            this.rbChmComb.Text = "Comb";
            this.rbChmComb.UseVisualStyleBackColor = true;
            // 
            // rbChmSingle
            // 
            this.rbChmSingle.AutoSize = true;
            this.rbChmSingle.Checked = true;
            this.rbChmSingle.Location = new System.Drawing.Point(12, 5);
            this.rbChmSingle.Name = "rbChmSingle";
            this.rbChmSingle.Size = new System.Drawing.Size(57, 18);
            this.rbChmSingle.TabIndex = 0;
            this.rbChmSingle.TabStop = true;
            this.rbChmSingle.Text = "Single";
            this.rbChmSingle.UseVisualStyleBackColor = true;
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToResizeRows = false;
            this.dataGridView1.BackgroundColor = System.Drawing.Color.AliceBlue;
            this.dataGridView1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle7.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle7.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle7.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle7.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle7.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle7.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle7;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle8.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle8.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle8.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle8.SelectionBackColor = System.Drawing.Color.PaleTurquoise;
            dataGridViewCellStyle8.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle8.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridView1.DefaultCellStyle = dataGridViewCellStyle8;
            this.dataGridView1.Location = new System.Drawing.Point(120, 200);
            this.dataGridView1.Margin = new System.Windows.Forms.Padding(0);
            this.dataGridView1.Name = "dataGridView1";
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle9.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle9.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle9.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle9.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle9.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle9.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.RowHeadersDefaultCellStyle = dataGridViewCellStyle9;
            this.dataGridView1.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dataGridView1.RowTemplate.Height = 18;
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.ShowCellToolTips = false;
            this.dataGridView1.Size = new System.Drawing.Size(240, 109);
            this.dataGridView1.TabIndex = 4;
            // 
            // gbDisLogic
            // 
            this.gbDisLogic.Controls.Add(this.rbCurDis);
            this.gbDisLogic.Controls.Add(this.rbSecDis);
            this.gbDisLogic.Controls.Add(this.rbFullDis);
            this.gbDisLogic.Location = new System.Drawing.Point(366, 63);
            this.gbDisLogic.Name = "gbDisLogic";
            this.gbDisLogic.Size = new System.Drawing.Size(116, 91);
            this.gbDisLogic.TabIndex = 1;
            this.gbDisLogic.TabStop = false;
            this.gbDisLogic.Text = "DisLogic";
            // 
            // rbCurDis
            // 
            this.rbCurDis.AutoSize = true;
            this.rbCurDis.Location = new System.Drawing.Point(7, 62);
            this.rbCurDis.Name = "rbCurDis";
            this.rbCurDis.Size = new System.Drawing.Size(58, 18);
            this.rbCurDis.TabIndex = 0;
            this.rbCurDis.TabStop = true;
            this.rbCurDis.Text = "CurDis";
            this.rbCurDis.UseVisualStyleBackColor = true;
            // 
            // rbSecDis
            // 
            this.rbSecDis.AutoSize = true;
            this.rbSecDis.Location = new System.Drawing.Point(7, 41);
            this.rbSecDis.Name = "rbSecDis";
            this.rbSecDis.Size = new System.Drawing.Size(60, 18);
            this.rbSecDis.TabIndex = 0;
            this.rbSecDis.TabStop = true;
            this.rbSecDis.Text = "SecDis";
            this.rbSecDis.UseVisualStyleBackColor = true;
            // 
            // rbFullDis
            // 
            this.rbFullDis.AutoSize = true;
            this.rbFullDis.Location = new System.Drawing.Point(7, 20);
            this.rbFullDis.Name = "rbFullDis";
            this.rbFullDis.Size = new System.Drawing.Size(57, 18);
            this.rbFullDis.TabIndex = 0;
            this.rbFullDis.TabStop = true;
            this.rbFullDis.Text = "FullDis";
            this.rbFullDis.UseVisualStyleBackColor = true;
            // 
            // cbAuditTrail
            // 
            this.cbAuditTrail.AutoSize = true;
            this.cbAuditTrail.Location = new System.Drawing.Point(120, 140);
            this.cbAuditTrail.Name = "cbAuditTrail";
            this.cbAuditTrail.Size = new System.Drawing.Size(55, 18);
            this.cbAuditTrail.TabIndex = 0;
            this.cbAuditTrail.Text = "Audit";
            this.cbAuditTrail.UseVisualStyleBackColor = true;
            // 
            // cbAccRight
            // 
            this.cbAccRight.AutoSize = true;
            this.cbAccRight.Location = new System.Drawing.Point(120, 115);
            this.cbAccRight.Name = "cbAccRight";
            this.cbAccRight.Size = new System.Drawing.Size(74, 18);
            this.cbAccRight.TabIndex = 0;
            this.cbAccRight.Text = "AccRight";
            this.cbAccRight.UseVisualStyleBackColor = true;
            // 
            // cbChmIcParas
            // 
            this.cbChmIcParas.AutoSize = true;
            this.cbChmIcParas.Location = new System.Drawing.Point(225, 89);
            this.cbChmIcParas.Name = "cbChmIcParas";
            this.cbChmIcParas.Size = new System.Drawing.Size(64, 18);
            this.cbChmIcParas.TabIndex = 0;
            this.cbChmIcParas.Text = "IcParas";
            this.cbChmIcParas.UseVisualStyleBackColor = true;
            // 
            // cbInjInfo
            // 
            this.cbInjInfo.AutoSize = true;
            this.cbInjInfo.Location = new System.Drawing.Point(120, 63);
            this.cbInjInfo.Name = "cbInjInfo";
            this.cbInjInfo.Size = new System.Drawing.Size(62, 18);
            this.cbInjInfo.TabIndex = 0;
            this.cbInjInfo.Text = "InjInfo";
            this.cbInjInfo.UseVisualStyleBackColor = true;
            // 
            // cbChmInfo
            // 
            this.cbChmInfo.AutoSize = true;
            this.cbChmInfo.Location = new System.Drawing.Point(120, 89);
            this.cbChmInfo.Name = "cbChmInfo";
            this.cbChmInfo.Size = new System.Drawing.Size(72, 18);
            this.cbChmInfo.TabIndex = 0;
            this.cbChmInfo.Text = "ChmInfo";
            this.cbChmInfo.UseVisualStyleBackColor = true;
            // 
            // cbChmIcInfo
            // 
            this.cbChmIcInfo.AutoSize = true;
            this.cbChmIcInfo.Location = new System.Drawing.Point(225, 63);
            this.cbChmIcInfo.Name = "cbChmIcInfo";
            this.cbChmIcInfo.Size = new System.Drawing.Size(58, 18);
            this.cbChmIcInfo.TabIndex = 0;
            this.cbChmIcInfo.Text = "IcInfo";
            this.cbChmIcInfo.UseVisualStyleBackColor = true;
            // 
            // cbPerform
            // 
            this.cbPerform.AutoSize = true;
            this.cbPerform.Location = new System.Drawing.Point(15, 140);
            this.cbPerform.Name = "cbPerform";
            this.cbPerform.Size = new System.Drawing.Size(69, 18);
            this.cbPerform.TabIndex = 0;
            this.cbPerform.Text = "Perform";
            this.cbPerform.UseVisualStyleBackColor = true;
            // 
            // cbPeakRlt
            // 
            this.cbPeakRlt.AutoSize = true;
            this.cbPeakRlt.Location = new System.Drawing.Point(15, 115);
            this.cbPeakRlt.Name = "cbPeakRlt";
            this.cbPeakRlt.Size = new System.Drawing.Size(66, 18);
            this.cbPeakRlt.TabIndex = 0;
            this.cbPeakRlt.Text = "PeakRlt";
            this.cbPeakRlt.UseVisualStyleBackColor = true;
            // 
            // cbInteg
            // 
            this.cbInteg.AutoSize = true;
            this.cbInteg.Location = new System.Drawing.Point(15, 89);
            this.cbInteg.Name = "cbInteg";
            this.cbInteg.Size = new System.Drawing.Size(56, 18);
            this.cbInteg.TabIndex = 0;
            this.cbInteg.Text = "Integ";
            this.cbInteg.UseVisualStyleBackColor = true;
            // 
            // cbChmGraph
            // 
            this.cbChmGraph.AutoSize = true;
            this.cbChmGraph.Location = new System.Drawing.Point(15, 63);
            this.cbChmGraph.Name = "cbChmGraph";
            this.cbChmGraph.Size = new System.Drawing.Size(58, 18);
            this.cbChmGraph.TabIndex = 0;
            this.cbChmGraph.Text = "Graph";
            this.cbChmGraph.UseVisualStyleBackColor = true;
            // 
            // tpCombRlt
            // 
            this.tpCombRlt.Controls.Add(this.dataGridView2);
            this.tpCombRlt.Controls.Add(this.tbcrTitle);
            this.tpCombRlt.Controls.Add(this.lbcrTitle);
            this.tpCombRlt.Controls.Add(this.cbCombPeakRlt);
            this.tpCombRlt.Controls.Add(this.cbCombGraph);
            this.tpCombRlt.Location = new System.Drawing.Point(4, 23);
            this.tpCombRlt.Name = "tpCombRlt";
            this.tpCombRlt.Padding = new System.Windows.Forms.Padding(3);
            this.tpCombRlt.Size = new System.Drawing.Size(564, 354);
            this.tpCombRlt.TabIndex = 7;
            this.tpCombRlt.Text = "CombRlt";
            this.tpCombRlt.UseVisualStyleBackColor = true;
            // 
            // dataGridView2
            // 
            this.dataGridView2.AllowUserToAddRows = false;
            this.dataGridView2.AllowUserToDeleteRows = false;
            this.dataGridView2.AllowUserToResizeRows = false;
            this.dataGridView2.BackgroundColor = System.Drawing.Color.AliceBlue;
            this.dataGridView2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle10.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle10.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle10.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle10.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle10.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle10.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView2.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle10;
            this.dataGridView2.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle11.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle11.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle11.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle11.SelectionBackColor = System.Drawing.Color.PaleTurquoise;
            dataGridViewCellStyle11.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle11.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridView2.DefaultCellStyle = dataGridViewCellStyle11;
            this.dataGridView2.Location = new System.Drawing.Point(123, 184);
            this.dataGridView2.Margin = new System.Windows.Forms.Padding(0);
            this.dataGridView2.Name = "dataGridView2";
            dataGridViewCellStyle12.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle12.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle12.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle12.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle12.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle12.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle12.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView2.RowHeadersDefaultCellStyle = dataGridViewCellStyle12;
            this.dataGridView2.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dataGridView2.RowTemplate.Height = 18;
            this.dataGridView2.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView2.ShowCellToolTips = false;
            this.dataGridView2.Size = new System.Drawing.Size(240, 109);
            this.dataGridView2.TabIndex = 5;
            // 
            // tbcrTitle
            // 
            this.tbcrTitle.Location = new System.Drawing.Point(64, 14);
            this.tbcrTitle.Name = "tbcrTitle";
            this.tbcrTitle.Size = new System.Drawing.Size(247, 22);
            this.tbcrTitle.TabIndex = 4;
            // 
            // lbcrTitle
            // 
            this.lbcrTitle.AutoSize = true;
            this.lbcrTitle.Location = new System.Drawing.Point(9, 17);
            this.lbcrTitle.Name = "lbcrTitle";
            this.lbcrTitle.Size = new System.Drawing.Size(31, 14);
            this.lbcrTitle.TabIndex = 3;
            this.lbcrTitle.Text = "Title";
            // 
            // cbCombPeakRlt
            // 
            this.cbCombPeakRlt.AutoSize = true;
            this.cbCombPeakRlt.Location = new System.Drawing.Point(12, 80);
            this.cbCombPeakRlt.Name = "cbCombPeakRlt";
            this.cbCombPeakRlt.Size = new System.Drawing.Size(66, 18);
            this.cbCombPeakRlt.TabIndex = 2;
            this.cbCombPeakRlt.Text = "PeakRlt";
            this.cbCombPeakRlt.UseVisualStyleBackColor = true;
            // 
            // cbCombGraph
            // 
            this.cbCombGraph.AutoSize = true;
            this.cbCombGraph.Location = new System.Drawing.Point(12, 55);
            this.cbCombGraph.Name = "cbCombGraph";
            this.cbCombGraph.Size = new System.Drawing.Size(89, 18);
            this.cbCombGraph.TabIndex = 1;
            this.cbCombGraph.Text = "CombGraph";
            this.cbCombGraph.UseVisualStyleBackColor = true;
            // 
            // tpSummary
            // 
            this.tpSummary.Controls.Add(this.dataGridView3);
            this.tpSummary.Controls.Add(this.cbSmyRlt);
            this.tpSummary.Controls.Add(this.cbSmyGraph);
            this.tpSummary.Controls.Add(this.tbsmyTitle);
            this.tpSummary.Controls.Add(this.lbsmyTitle);
            this.tpSummary.Location = new System.Drawing.Point(4, 23);
            this.tpSummary.Name = "tpSummary";
            this.tpSummary.Padding = new System.Windows.Forms.Padding(3);
            this.tpSummary.Size = new System.Drawing.Size(564, 354);
            this.tpSummary.TabIndex = 4;
            this.tpSummary.Text = "Summary";
            this.tpSummary.UseVisualStyleBackColor = true;
            // 
            // dataGridView3
            // 
            this.dataGridView3.AllowUserToAddRows = false;
            this.dataGridView3.AllowUserToDeleteRows = false;
            this.dataGridView3.AllowUserToResizeRows = false;
            this.dataGridView3.BackgroundColor = System.Drawing.Color.AliceBlue;
            this.dataGridView3.BorderStyle = System.Windows.Forms.BorderStyle.None;
            dataGridViewCellStyle13.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle13.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle13.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle13.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle13.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle13.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle13.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView3.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle13;
            this.dataGridView3.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle14.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle14.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle14.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle14.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle14.SelectionBackColor = System.Drawing.Color.PaleTurquoise;
            dataGridViewCellStyle14.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle14.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridView3.DefaultCellStyle = dataGridViewCellStyle14;
            this.dataGridView3.Location = new System.Drawing.Point(132, 189);
            this.dataGridView3.Margin = new System.Windows.Forms.Padding(0);
            this.dataGridView3.Name = "dataGridView3";
            dataGridViewCellStyle15.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle15.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle15.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle15.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle15.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle15.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle15.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView3.RowHeadersDefaultCellStyle = dataGridViewCellStyle15;
            this.dataGridView3.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dataGridView3.RowTemplate.Height = 18;
            this.dataGridView3.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView3.ShowCellToolTips = false;
            this.dataGridView3.Size = new System.Drawing.Size(240, 109);
            this.dataGridView3.TabIndex = 9;
            // 
            // cbSmyRlt
            // 
            this.cbSmyRlt.AutoSize = true;
            this.cbSmyRlt.Location = new System.Drawing.Point(12, 80);
            this.cbSmyRlt.Name = "cbSmyRlt";
            this.cbSmyRlt.Size = new System.Drawing.Size(63, 18);
            this.cbSmyRlt.TabIndex = 8;
            this.cbSmyRlt.Text = "SmyRlt";
            this.cbSmyRlt.UseVisualStyleBackColor = true;
            // 
            // cbSmyGraph
            // 
            this.cbSmyGraph.AutoSize = true;
            this.cbSmyGraph.Location = new System.Drawing.Point(12, 55);
            this.cbSmyGraph.Name = "cbSmyGraph";
            this.cbSmyGraph.Size = new System.Drawing.Size(81, 18);
            this.cbSmyGraph.TabIndex = 7;
            this.cbSmyGraph.Text = "SmyGraph";
            this.cbSmyGraph.UseVisualStyleBackColor = true;
            // 
            // tbsmyTitle
            // 
            this.tbsmyTitle.Location = new System.Drawing.Point(64, 14);
            this.tbsmyTitle.Name = "tbsmyTitle";
            this.tbsmyTitle.Size = new System.Drawing.Size(247, 22);
            this.tbsmyTitle.TabIndex = 6;
            // 
            // lbsmyTitle
            // 
            this.lbsmyTitle.AutoSize = true;
            this.lbsmyTitle.Location = new System.Drawing.Point(9, 17);
            this.lbsmyTitle.Name = "lbsmyTitle";
            this.lbsmyTitle.Size = new System.Drawing.Size(31, 14);
            this.lbsmyTitle.TabIndex = 5;
            this.lbsmyTitle.Text = "Title";
            // 
            // tpSST
            // 
            this.tpSST.Controls.Add(this.tbsstTitle);
            this.tpSST.Controls.Add(this.lbsstTitle);
            this.tpSST.Controls.Add(this.lbSST);
            this.tpSST.Location = new System.Drawing.Point(4, 23);
            this.tpSST.Name = "tpSST";
            this.tpSST.Padding = new System.Windows.Forms.Padding(3);
            this.tpSST.Size = new System.Drawing.Size(564, 354);
            this.tpSST.TabIndex = 5;
            this.tpSST.Text = "SST";
            this.tpSST.UseVisualStyleBackColor = true;
            // 
            // tbsstTitle
            // 
            this.tbsstTitle.Location = new System.Drawing.Point(64, 14);
            this.tbsstTitle.Name = "tbsstTitle";
            this.tbsstTitle.Size = new System.Drawing.Size(247, 22);
            this.tbsstTitle.TabIndex = 6;
            // 
            // lbsstTitle
            // 
            this.lbsstTitle.AutoSize = true;
            this.lbsstTitle.Location = new System.Drawing.Point(9, 17);
            this.lbsstTitle.Name = "lbsstTitle";
            this.lbsstTitle.Size = new System.Drawing.Size(31, 14);
            this.lbsstTitle.TabIndex = 5;
            this.lbsstTitle.Text = "Title";
            // 
            // lbSST
            // 
            this.lbSST.AutoSize = true;
            this.lbSST.Location = new System.Drawing.Point(16, 59);
            this.lbSST.Name = "lbSST";
            this.lbSST.Size = new System.Drawing.Size(29, 14);
            this.lbSST.TabIndex = 2;
            this.lbSST.Text = "SST";
            // 
            // tpAudit
            // 
            this.tpAudit.Controls.Add(this.lbAudit);
            this.tpAudit.Location = new System.Drawing.Point(4, 23);
            this.tpAudit.Name = "tpAudit";
            this.tpAudit.Padding = new System.Windows.Forms.Padding(3);
            this.tpAudit.Size = new System.Drawing.Size(564, 354);
            this.tpAudit.TabIndex = 8;
            this.tpAudit.Text = "Audit";
            this.tpAudit.UseVisualStyleBackColor = true;
            // 
            // lbAudit
            // 
            this.lbAudit.AutoSize = true;
            this.lbAudit.Location = new System.Drawing.Point(26, 30);
            this.lbAudit.Name = "lbAudit";
            this.lbAudit.Size = new System.Drawing.Size(36, 14);
            this.lbAudit.TabIndex = 3;
            this.lbAudit.Text = "Audit";
            // 
            // tpSpectrum
            // 
            this.tpSpectrum.Controls.Add(this.gbSpecDisLogic);
            this.tpSpectrum.Controls.Add(this.myGridView1);
            this.tpSpectrum.Controls.Add(this.cbSpecIcGraph);
            this.tpSpectrum.Controls.Add(this.cbSpecIcParas);
            this.tpSpectrum.Controls.Add(this.cbSpecIcInfo);
            this.tpSpectrum.Controls.Add(this.cbSpecGraph);
            this.tpSpectrum.Controls.Add(this.panel2);
            this.tpSpectrum.Location = new System.Drawing.Point(4, 23);
            this.tpSpectrum.Name = "tpSpectrum";
            this.tpSpectrum.Padding = new System.Windows.Forms.Padding(3);
            this.tpSpectrum.Size = new System.Drawing.Size(564, 354);
            this.tpSpectrum.TabIndex = 9;
            this.tpSpectrum.Text = "Spectrum";
            this.tpSpectrum.UseVisualStyleBackColor = true;
            // 
            // myGridView1
            // 
            this.myGridView1.AllowUserToAddRows = false;
            this.myGridView1.AllowUserToDeleteRows = false;
            this.myGridView1.AllowUserToResizeRows = false;
            this.myGridView1.BackgroundColor = System.Drawing.Color.AliceBlue;
            this.myGridView1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            dataGridViewCellStyle16.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle16.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle16.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle16.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle16.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle16.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle16.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.myGridView1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle16;
            this.myGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle17.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle17.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle17.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle17.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle17.SelectionBackColor = System.Drawing.Color.PaleTurquoise;
            dataGridViewCellStyle17.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle17.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.myGridView1.DefaultCellStyle = dataGridViewCellStyle17;
            this.myGridView1.Location = new System.Drawing.Point(84, 199);
            this.myGridView1.Margin = new System.Windows.Forms.Padding(0);
            this.myGridView1.Name = "myGridView1";
            dataGridViewCellStyle18.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle18.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle18.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle18.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle18.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle18.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle18.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.myGridView1.RowHeadersDefaultCellStyle = dataGridViewCellStyle18;
            this.myGridView1.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.myGridView1.RowTemplate.Height = 18;
            this.myGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.myGridView1.ShowCellToolTips = false;
            this.myGridView1.Size = new System.Drawing.Size(240, 109);
            this.myGridView1.TabIndex = 12;
            // 
            // cbSpecIcGraph
            // 
            this.cbSpecIcGraph.AutoSize = true;
            this.cbSpecIcGraph.Location = new System.Drawing.Point(120, 114);
            this.cbSpecIcGraph.Name = "cbSpecIcGraph";
            this.cbSpecIcGraph.Size = new System.Drawing.Size(68, 18);
            this.cbSpecIcGraph.TabIndex = 11;
            this.cbSpecIcGraph.Text = "IcGraph";
            this.cbSpecIcGraph.UseVisualStyleBackColor = true;
            // 
            // cbSpecIcParas
            // 
            this.cbSpecIcParas.AutoSize = true;
            this.cbSpecIcParas.Location = new System.Drawing.Point(120, 89);
            this.cbSpecIcParas.Name = "cbSpecIcParas";
            this.cbSpecIcParas.Size = new System.Drawing.Size(64, 18);
            this.cbSpecIcParas.TabIndex = 10;
            this.cbSpecIcParas.Text = "IcParas";
            this.cbSpecIcParas.UseVisualStyleBackColor = true;
            // 
            // cbSpecIcInfo
            // 
            this.cbSpecIcInfo.AutoSize = true;
            this.cbSpecIcInfo.Location = new System.Drawing.Point(120, 63);
            this.cbSpecIcInfo.Name = "cbSpecIcInfo";
            this.cbSpecIcInfo.Size = new System.Drawing.Size(58, 18);
            this.cbSpecIcInfo.TabIndex = 9;
            this.cbSpecIcInfo.Text = "IcInfo";
            this.cbSpecIcInfo.UseVisualStyleBackColor = true;
            // 
            // cbSpecGraph
            // 
            this.cbSpecGraph.AutoSize = true;
            this.cbSpecGraph.Location = new System.Drawing.Point(15, 63);
            this.cbSpecGraph.Name = "cbSpecGraph";
            this.cbSpecGraph.Size = new System.Drawing.Size(58, 18);
            this.cbSpecGraph.TabIndex = 7;
            this.cbSpecGraph.Text = "Graph";
            this.cbSpecGraph.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel2.Controls.Add(this.cbSpecGroup);
            this.panel2.Controls.Add(this.tbSpecComb);
            this.panel2.Controls.Add(this.rbSpecComb);
            this.panel2.Controls.Add(this.rbSpecSingle);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(3, 3);
            this.panel2.Margin = new System.Windows.Forms.Padding(0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(558, 56);
            this.panel2.TabIndex = 6;
            // 
            // cbSpecGroup
            // 
            this.cbSpecGroup.AutoSize = true;
            this.cbSpecGroup.Location = new System.Drawing.Point(405, 27);
            this.cbSpecGroup.Name = "cbSpecGroup";
            this.cbSpecGroup.Size = new System.Drawing.Size(59, 18);
            this.cbSpecGroup.TabIndex = 3;
            this.cbSpecGroup.Text = "Group";
            this.cbSpecGroup.UseVisualStyleBackColor = true;
            // 
            // tbSpecComb
            // 
            this.tbSpecComb.Location = new System.Drawing.Point(126, 25);
            this.tbSpecComb.Name = "tbSpecComb";
            this.tbSpecComb.Size = new System.Drawing.Size(273, 22);
            this.tbSpecComb.TabIndex = 2;
            // 
            // rbSpecComb
            // 
            this.rbSpecComb.AutoSize = true;
            this.rbSpecComb.Location = new System.Drawing.Point(12, 26);
            this.rbSpecComb.Name = "rbSpecComb";
            this.rbSpecComb.Size = new System.Drawing.Size(56, 18);
            this.rbSpecComb.TabIndex = 0;
            this.rbSpecComb.TabStop = true;
            this.rbSpecComb.Text = "Comb";
            this.rbSpecComb.UseVisualStyleBackColor = true;
            // 
            // rbSpecSingle
            // 
            this.rbSpecSingle.AutoSize = true;
            this.rbSpecSingle.Checked = true;
            this.rbSpecSingle.Location = new System.Drawing.Point(12, 5);
            this.rbSpecSingle.Name = "rbSpecSingle";
            this.rbSpecSingle.Size = new System.Drawing.Size(57, 18);
            this.rbSpecSingle.TabIndex = 0;
            this.rbSpecSingle.TabStop = true;
            this.rbSpecSingle.Text = "Single";
            this.rbSpecSingle.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(585, 20);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(70, 24);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(585, 48);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(70, 24);
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnHelp
            // 
            this.btnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnHelp.Location = new System.Drawing.Point(585, 96);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(70, 24);
            this.btnHelp.TabIndex = 2;
            this.btnHelp.Text = "Help";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // gbSpecDisLogic
            // 
            this.gbSpecDisLogic.Controls.Add(this.rbSpecCurDis);
            this.gbSpecDisLogic.Controls.Add(this.rbSpecFullDis);
            this.gbSpecDisLogic.Location = new System.Drawing.Point(366, 63);
            this.gbSpecDisLogic.Name = "gbSpecDisLogic";
            this.gbSpecDisLogic.Size = new System.Drawing.Size(116, 70);
            this.gbSpecDisLogic.TabIndex = 13;
            this.gbSpecDisLogic.TabStop = false;
            this.gbSpecDisLogic.Text = "DisLogic";
            // 
            // rbSpecCurDis
            // 
            this.rbSpecCurDis.AutoSize = true;
            this.rbSpecCurDis.Location = new System.Drawing.Point(7, 42);
            this.rbSpecCurDis.Name = "rbSpecCurDis";
            this.rbSpecCurDis.Size = new System.Drawing.Size(58, 18);
            this.rbSpecCurDis.TabIndex = 0;
            this.rbSpecCurDis.TabStop = true;
            this.rbSpecCurDis.Text = "CurDis";
            this.rbSpecCurDis.UseVisualStyleBackColor = true;
            // 
            // rbSpecFullDis
            // 
            this.rbSpecFullDis.AutoSize = true;
            this.rbSpecFullDis.Location = new System.Drawing.Point(7, 20);
            this.rbSpecFullDis.Name = "rbSpecFullDis";
            this.rbSpecFullDis.Size = new System.Drawing.Size(57, 18);
            this.rbSpecFullDis.TabIndex = 0;
            this.rbSpecFullDis.TabStop = true;
            this.rbSpecFullDis.Text = "FullDis";
            this.rbSpecFullDis.UseVisualStyleBackColor = true;
            // 
            // RptStyleDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(670, 389);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.tabCtrl);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSaveas);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnNew);
            this.Controls.Add(this.btnOpen);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.KeyPreview = true;
            this.Name = "RptStyleDlg";
            this.Padding = new System.Windows.Forms.Padding(3, 5, 0, 3);
            this.Text = "RptStyleDlg";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RptStyleDlg_KeyDown);
            this.tabCtrl.ResumeLayout(false);
            this.tpPageSet.ResumeLayout(false);
            this.tpPageSet.PerformLayout();
            this.gbGraphSize.ResumeLayout(false);
            this.gbGraphSize.PerformLayout();
            this.gbPattern.ResumeLayout(false);
            this.gbPattern.PerformLayout();
            this.gbBorder.ResumeLayout(false);
            this.gbBorder.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudBottom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudTop)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudRight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudLeft)).EndInit();
            this.tpSampleList.ResumeLayout(false);
            this.tpSampleList.PerformLayout();
            this.tpInsConfig.ResumeLayout(false);
            this.tpInsConfig.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gvInsConfig)).EndInit();
            this.tpCalibGnl.ResumeLayout(false);
            this.tpCalibGnl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gvCaliGnl)).EndInit();
            this.gbCaliDots.ResumeLayout(false);
            this.gbCaliDots.PerformLayout();
            this.tpChrom.ResumeLayout(false);
            this.tpChrom.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.gbDisLogic.ResumeLayout(false);
            this.gbDisLogic.PerformLayout();
            this.tpCombRlt.ResumeLayout(false);
            this.tpCombRlt.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView2)).EndInit();
            this.tpSummary.ResumeLayout(false);
            this.tpSummary.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView3)).EndInit();
            this.tpSST.ResumeLayout(false);
            this.tpSST.PerformLayout();
            this.tpAudit.ResumeLayout(false);
            this.tpAudit.PerformLayout();
            this.tpSpectrum.ResumeLayout(false);
            this.tpSpectrum.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.myGridView1)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.gbSpecDisLogic.ResumeLayout(false);
            this.gbSpecDisLogic.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button btnOpen;
        private System.Windows.Forms.Button btnNew;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnSaveas;
        private System.Windows.Forms.TabControl tabCtrl;
        private System.Windows.Forms.TabPage tpPageSet;
        private System.Windows.Forms.TabPage tpSampleList;
        private System.Windows.Forms.TabPage tpInsConfig;
        private System.Windows.Forms.TabPage tpChrom;
        private System.Windows.Forms.TabPage tpSummary;
        private System.Windows.Forms.TabPage tpSST;
        private BELRARIA.Common.FontButton fbtnItem;
        private System.Windows.Forms.CheckBox cbPrintTime;
        private System.Windows.Forms.CheckBox cbSysInfo;
        private System.Windows.Forms.CheckBox cbSign;
        private System.Windows.Forms.GroupBox gbBorder;
        private System.Windows.Forms.NumericUpDown nudBottom;
        private System.Windows.Forms.NumericUpDown nudTop;
        private System.Windows.Forms.NumericUpDown nudRight;
        private System.Windows.Forms.NumericUpDown nudLeft;
        private System.Windows.Forms.Label lbBottom;
        private System.Windows.Forms.Label lbTop;
        private System.Windows.Forms.Label lbRight;
        private System.Windows.Forms.Label lbLeft;
        private BELRARIA.Common.FontButton fbtnValue;
        private System.Windows.Forms.Label lbSampleList;
        private System.Windows.Forms.CheckBox cbIcInfo;
        private System.Windows.Forms.CheckBox cbIcGraph;
        private System.Windows.Forms.CheckBox cbIcPara;
        private System.Windows.Forms.TabPage tpCalibGnl;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.CheckBox cbCalGnlOpt;
        private System.Windows.Forms.CheckBox cbcgcdGraph;
        private System.Windows.Forms.CheckBox cbcgcdRecs;
        private System.Windows.Forms.CheckBox cbCalGnlCmpds;
        private System.Windows.Forms.CheckBox cbChmIcInfo;
        private System.Windows.Forms.CheckBox cbPerform;
        private System.Windows.Forms.CheckBox cbPeakRlt;
        private System.Windows.Forms.CheckBox cbChmGraph;
        private System.Windows.Forms.GroupBox gbDisLogic;
        private System.Windows.Forms.RadioButton rbCurDis;
        private System.Windows.Forms.RadioButton rbSecDis;
        private System.Windows.Forms.RadioButton rbFullDis;
        private System.Windows.Forms.TabPage tpCombRlt;
        private System.Windows.Forms.CheckBox cbCombPeakRlt;
        private System.Windows.Forms.CheckBox cbCombGraph;
        private System.Windows.Forms.Label lbSST;
        private System.Windows.Forms.TextBox tbcrTitle;
        private System.Windows.Forms.Label lbcrTitle;
        private System.Windows.Forms.TextBox tbsmyTitle;
        private System.Windows.Forms.Label lbsmyTitle;
        private System.Windows.Forms.CheckBox cbInteg;
        private HardCtrl.MyGridView gvInsConfig;
        private HardCtrl.MyGridView gvCaliGnl;
        private System.Windows.Forms.TabPage tpAudit;
        private System.Windows.Forms.Label lbAudit;
        private HardCtrl.MyGridView dataGridView1;
        private HardCtrl.MyGridView dataGridView2;
        private System.Windows.Forms.GroupBox gbCaliDots;
        private System.Windows.Forms.CheckBox cbcgcdSet;
        private BELRARIA.Common.FontButton fbtnTitle;
        private System.Windows.Forms.CheckBox cbChmIcParas;
        private System.Windows.Forms.CheckBox cbAuditTrail;
        private System.Windows.Forms.CheckBox cbAccRight;
        private System.Windows.Forms.CheckBox cbCalGnlCaliDots;
        private System.Windows.Forms.TextBox tbsstTitle;
        private System.Windows.Forms.Label lbsstTitle;
        private System.Windows.Forms.CheckBox cbChmInfo;
        private System.Windows.Forms.CheckBox cbInjInfo;
        private System.Windows.Forms.CheckBox cbSmyRlt;
        private System.Windows.Forms.CheckBox cbSmyGraph;
        private HardCtrl.MyGridView dataGridView3;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TextBox tbChmTitle;
        private System.Windows.Forms.CheckBox cbChmGroup;
        private System.Windows.Forms.RadioButton rbChmComb;
        private System.Windows.Forms.RadioButton rbChmSingle;
        private System.Windows.Forms.TextBox tbPattern;
        private System.Windows.Forms.Button btnPattern;
        private System.Windows.Forms.GroupBox gbPattern;
        private System.Windows.Forms.CheckBox cbChmIcGraph;
        private System.Windows.Forms.TextBox tbgsH;
        private System.Windows.Forms.Label lbgsH;
        private System.Windows.Forms.TextBox tbgsW;
        private System.Windows.Forms.Label lbgsW;
        private System.Windows.Forms.GroupBox gbGraphSize;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.TabPage tpSpectrum;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.TextBox tbSpecComb;
        private System.Windows.Forms.RadioButton rbSpecComb;
        private System.Windows.Forms.RadioButton rbSpecSingle;
        private System.Windows.Forms.CheckBox cbSpecGraph;
        private System.Windows.Forms.CheckBox cbSpecGroup;
        private System.Windows.Forms.CheckBox cbSpecIcGraph;
        private System.Windows.Forms.CheckBox cbSpecIcParas;
        private System.Windows.Forms.CheckBox cbSpecIcInfo;
        private HardCtrl.MyGridView myGridView1;
        private System.Windows.Forms.GroupBox gbSpecDisLogic;
        private System.Windows.Forms.RadioButton rbSpecCurDis;
        private System.Windows.Forms.RadioButton rbSpecFullDis;
        private System.Windows.Forms.OpenFileDialog ofdPattern;
        private System.Windows.Forms.OpenFileDialog ofdRptStyle;
        private System.Windows.Forms.SaveFileDialog sfdRptStyle;
    }
}
