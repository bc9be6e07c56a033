namespace BELRARIA.Audit
{
    partial class AuditWin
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AuditWin));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            this.msAudit = new System.Windows.Forms.MenuStrip();
            this.miFile = new System.Windows.Forms.ToolStripMenuItem();
            this.miFiOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.miFiPreview = new System.Windows.Forms.ToolStripMenuItem();
            this.miFiPrint = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.miFiExit = new System.Windows.Forms.ToolStripMenuItem();
            this.miFilter = new System.Windows.Forms.ToolStripMenuItem();
            this.miFltShowAll = new System.Windows.Forms.ToolStripMenuItem();
            this.spltr = new System.Windows.Forms.ToolStripSeparator();
            this.miFltSysInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.miFltCalib = new System.Windows.Forms.ToolStripMenuItem();
            this.miFltChrom = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.miView = new System.Windows.Forms.ToolStripMenuItem();
            this.miVwTopMost = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.miVwItemsSet = new System.Windows.Forms.ToolStripMenuItem();
            this.miHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.miHpHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.tsAudit = new System.Windows.Forms.ToolStrip();
            this.btnFiOpen = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.btnFiPreview = new System.Windows.Forms.ToolStripButton();
            this.btnFiPrint = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.btnFltSysInfo = new System.Windows.Forms.ToolStripButton();
            this.btnFltCalib = new System.Windows.Forms.ToolStripButton();
            this.btnFltChrom = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.btnVwItemsSet = new System.Windows.Forms.ToolStripButton();
            this.lbHistory = new System.Windows.Forms.ToolStripLabel();
            this.btnPdfView = new System.Windows.Forms.ToolStripButton();
            this.ssAudit = new System.Windows.Forms.StatusStrip();
            this.tsslbExpress = new System.Windows.Forms.ToolStripStatusLabel();
            this.progress = new System.Windows.Forms.ToolStripProgressBar();
            this.tcAudit = new System.Windows.Forms.TabControl();
            this.tpCurrent = new System.Windows.Forms.TabPage();
            this.tpFile = new System.Windows.Forms.TabPage();
            this.gvAudit = new HardCtrl.MyGridView();
            this.clmTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmOperate = new System.Windows.Forms.DataGridViewImageColumn();
            this.clmUser = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmInsNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmDescript = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pnlItemsSet = new System.Windows.Forms.Panel();
            this.tcItemsSet = new System.Windows.Forms.TabControl();
            this.tpSystem = new System.Windows.Forms.TabPage();
            this.cbConfig = new System.Windows.Forms.CheckBox();
            this.cbUser = new System.Windows.Forms.CheckBox();
            this.cbCloseSystem = new System.Windows.Forms.CheckBox();
            this.cbOpenSystem = new System.Windows.Forms.CheckBox();
            this.tpCalib = new System.Windows.Forms.TabPage();
            this.cbSaveCalGnl = new System.Windows.Forms.CheckBox();
            this.cbCloseCalGnlWin = new System.Windows.Forms.CheckBox();
            this.cbOpenCalGnlWin = new System.Windows.Forms.CheckBox();
            this.cbEditCalGnl = new System.Windows.Forms.CheckBox();
            this.cbOpenCalGnl = new System.Windows.Forms.CheckBox();
            this.tpChrom = new System.Windows.Forms.TabPage();
            this.cbCloseChromWin = new System.Windows.Forms.CheckBox();
            this.cbOpenChromWin = new System.Windows.Forms.CheckBox();
            this.cbOpenSST = new System.Windows.Forms.CheckBox();
            this.cbOpenChrom = new System.Windows.Forms.CheckBox();
            this.cbSaveSST = new System.Windows.Forms.CheckBox();
            this.cbSaveChrom = new System.Windows.Forms.CheckBox();
            this.tpInstru = new System.Windows.Forms.TabPage();
            this.cbCloseInstru = new System.Windows.Forms.CheckBox();
            this.cbInject = new System.Windows.Forms.CheckBox();
            this.cbSaveFile = new System.Windows.Forms.CheckBox();
            this.cbOpenFile = new System.Windows.Forms.CheckBox();
            this.cbOpenInstru = new System.Windows.Forms.CheckBox();
            this.cbPrint = new System.Windows.Forms.CheckBox();
            this.bgwShow = new System.ComponentModel.BackgroundWorker();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.msAudit.SuspendLayout();
            this.tsAudit.SuspendLayout();
            this.ssAudit.SuspendLayout();
            this.tcAudit.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gvAudit)).BeginInit();
            this.pnlItemsSet.SuspendLayout();
            this.tcItemsSet.SuspendLayout();
            this.tpSystem.SuspendLayout();
            this.tpCalib.SuspendLayout();
            this.tpChrom.SuspendLayout();
            this.tpInstru.SuspendLayout();
            this.SuspendLayout();
            // 
            // msAudit
            // 
            this.msAudit.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miFile,
            this.miFilter,
            this.miView,
            this.miHelp});
            this.msAudit.Location = new System.Drawing.Point(0, 0);
            this.msAudit.Name = "msAudit";
            this.msAudit.Padding = new System.Windows.Forms.Padding(7, 2, 0, 2);
            this.msAudit.Size = new System.Drawing.Size(812, 24);
            this.msAudit.TabIndex = 0;
            this.msAudit.Text = "menuStrip1";
            // 
            // miFile
            // 
            this.miFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miFiOpen,
            this.toolStripSeparator1,
            this.miFiPreview,
            this.miFiPrint,
            this.toolStripSeparator5,
            this.miFiExit});
            this.miFile.Name = "miFile";
            this.miFile.Size = new System.Drawing.Size(41, 20);
            this.miFile.Text = "File";
            // 
            // miFiOpen
            // 
            this.miFiOpen.Name = "miFiOpen";
            this.miFiOpen.Size = new System.Drawing.Size(112, 22);
            this.miFiOpen.Text = "Open";
            this.miFiOpen.Click += new System.EventHandler(this.miFile_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(109, 6);
            // 
            // miFiPreview
            // 
            this.miFiPreview.Name = "miFiPreview";
            this.miFiPreview.Size = new System.Drawing.Size(112, 22);
            this.miFiPreview.Text = "Preview";
            this.miFiPreview.Click += new System.EventHandler(this.miFile_Click);
            // 
            // miFiPrint
            // 
            this.miFiPrint.Name = "miFiPrint";
            this.miFiPrint.Size = new System.Drawing.Size(112, 22);
            this.miFiPrint.Text = "Print";
            this.miFiPrint.Click += new System.EventHandler(this.miFile_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(109, 6);
            // 
            // miFiExit
            // 
            this.miFiExit.Name = "miFiExit";
            this.miFiExit.Size = new System.Drawing.Size(112, 22);
            this.miFiExit.Text = "Exit";
            this.miFiExit.Click += new System.EventHandler(this.miFile_Click);
            // 
            // miFilter
            // 
            this.miFilter.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miFltShowAll,
            this.spltr,
            this.miFltSysInfo,
            this.miFltCalib,
            this.miFltChrom,
            this.toolStripSeparator3});
            this.miFilter.Name = "miFilter";
            this.miFilter.Size = new System.Drawing.Size(53, 20);
            this.miFilter.Text = "Filter";
            // 
            // miFltShowAll
            // 
            this.miFltShowAll.Name = "miFltShowAll";
            this.miFltShowAll.Size = new System.Drawing.Size(112, 22);
            this.miFltShowAll.Text = "ShowAll";
            this.miFltShowAll.Click += new System.EventHandler(this.miFilter_Click);
            // 
            // spltr
            // 
            this.spltr.Name = "spltr";
            this.spltr.Size = new System.Drawing.Size(109, 6);
            // 
            // miFltSysInfo
            // 
            this.miFltSysInfo.Name = "miFltSysInfo";
            this.miFltSysInfo.Size = new System.Drawing.Size(112, 22);
            this.miFltSysInfo.Text = "SysInfo";
            this.miFltSysInfo.Click += new System.EventHandler(this.miFilter_Click);
            // 
            // miFltCalib
            // 
            this.miFltCalib.Name = "miFltCalib";
            this.miFltCalib.Size = new System.Drawing.Size(112, 22);
            this.miFltCalib.Text = "Calib";
            this.miFltCalib.Click += new System.EventHandler(this.miFilter_Click);
            // 
            // miFltChrom
            // 
            this.miFltChrom.Name = "miFltChrom";
            this.miFltChrom.Size = new System.Drawing.Size(112, 22);
            this.miFltChrom.Text = "Chrom";
            this.miFltChrom.Click += new System.EventHandler(this.miFilter_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(109, 6);
            // 
            // miView
            // 
            this.miView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miVwTopMost,
            this.toolStripSeparator4,
            this.miVwItemsSet});
            this.miView.Name = "miView";
            this.miView.Size = new System.Drawing.Size(41, 20);
            this.miView.Text = "View";
            // 
            // miVwTopMost
            // 
            this.miVwTopMost.Name = "miVwTopMost";
            this.miVwTopMost.Size = new System.Drawing.Size(118, 22);
            this.miVwTopMost.Text = "TopMost";
            this.miVwTopMost.Click += new System.EventHandler(this.miView_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(115, 6);
            // 
            // miVwItemsSet
            // 
            this.miVwItemsSet.Name = "miVwItemsSet";
            this.miVwItemsSet.Size = new System.Drawing.Size(118, 22);
            this.miVwItemsSet.Text = "ItemsSet";
            this.miVwItemsSet.Click += new System.EventHandler(this.miView_Click);
            // 
            // miHelp
            // 
            this.miHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miHpHelp});
            this.miHelp.Name = "miHelp";
            this.miHelp.Size = new System.Drawing.Size(41, 20);
            this.miHelp.Text = "Help";
            // 
            // miHpHelp
            // 
            this.miHpHelp.Name = "miHpHelp";
            this.miHpHelp.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.miHpHelp.Size = new System.Drawing.Size(111, 22);
            this.miHpHelp.Text = "Help";
            this.miHpHelp.Click += new System.EventHandler(this.miHelp_Click);
            // 
            // tsAudit
            // 
            this.tsAudit.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnFiOpen,
            this.toolStripSeparator7,
            this.btnFiPreview,
            this.btnFiPrint,
            this.toolStripSeparator2,
            this.btnFltSysInfo,
            this.btnFltCalib,
            this.btnFltChrom,
            this.toolStripSeparator6,
            this.toolStripSeparator8,
            this.btnVwItemsSet,
            this.lbHistory,
            this.btnPdfView});
            this.tsAudit.Location = new System.Drawing.Point(0, 24);
            this.tsAudit.Name = "tsAudit";
            this.tsAudit.Size = new System.Drawing.Size(812, 25);
            this.tsAudit.TabIndex = 1;
            this.tsAudit.Text = "toolStrip1";
            // 
            // btnFiOpen
            // 
            this.btnFiOpen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnFiOpen.Image = ((System.Drawing.Image)(resources.GetObject("btnFiOpen.Image")));
            this.btnFiOpen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnFiOpen.Name = "btnFiOpen";
            this.btnFiOpen.Size = new System.Drawing.Size(23, 22);
            this.btnFiOpen.Text = "toolStripButton1";
            this.btnFiOpen.Click += new System.EventHandler(this.miFile_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(6, 25);
            // 
            // btnFiPreview
            // 
            this.btnFiPreview.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnFiPreview.Image = ((System.Drawing.Image)(resources.GetObject("btnFiPreview.Image")));
            this.btnFiPreview.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnFiPreview.Name = "btnFiPreview";
            this.btnFiPreview.Size = new System.Drawing.Size(23, 22);
            this.btnFiPreview.Text = "toolStripButton2";
            this.btnFiPreview.Click += new System.EventHandler(this.miFile_Click);
            // 
            // btnFiPrint
            // 
            this.btnFiPrint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnFiPrint.Image = ((System.Drawing.Image)(resources.GetObject("btnFiPrint.Image")));
            this.btnFiPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnFiPrint.Name = "btnFiPrint";
            this.btnFiPrint.Size = new System.Drawing.Size(23, 22);
            this.btnFiPrint.Text = "toolStripButton1";
            this.btnFiPrint.Click += new System.EventHandler(this.miFile_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // btnFltSysInfo
            // 
            this.btnFltSysInfo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnFltSysInfo.Image = ((System.Drawing.Image)(resources.GetObject("btnFltSysInfo.Image")));
            this.btnFltSysInfo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnFltSysInfo.Name = "btnFltSysInfo";
            this.btnFltSysInfo.Size = new System.Drawing.Size(23, 22);
            this.btnFltSysInfo.Text = "toolStripButton4";
            this.btnFltSysInfo.Click += new System.EventHandler(this.miFilter_Click);
            // 
            // btnFltCalib
            // 
            this.btnFltCalib.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnFltCalib.Image = ((System.Drawing.Image)(resources.GetObject("btnFltCalib.Image")));
            this.btnFltCalib.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnFltCalib.Name = "btnFltCalib";
            this.btnFltCalib.Size = new System.Drawing.Size(23, 22);
            this.btnFltCalib.Text = "toolStripButton1";
            this.btnFltCalib.Click += new System.EventHandler(this.miFilter_Click);
            // 
            // btnFltChrom
            // 
            this.btnFltChrom.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnFltChrom.Image = ((System.Drawing.Image)(resources.GetObject("btnFltChrom.Image")));
            this.btnFltChrom.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnFltChrom.Name = "btnFltChrom";
            this.btnFltChrom.Size = new System.Drawing.Size(23, 22);
            this.btnFltChrom.Text = "toolStripButton2";
            this.btnFltChrom.Click += new System.EventHandler(this.miFilter_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(6, 25);
            // 
            // btnVwItemsSet
            // 
            this.btnVwItemsSet.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnVwItemsSet.Image = ((System.Drawing.Image)(resources.GetObject("btnVwItemsSet.Image")));
            this.btnVwItemsSet.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnVwItemsSet.Name = "btnVwItemsSet";
            this.btnVwItemsSet.Size = new System.Drawing.Size(23, 22);
            this.btnVwItemsSet.Text = "toolStripButton5";
            this.btnVwItemsSet.Click += new System.EventHandler(this.miView_Click);
            // 
            // lbHistory
            // 
            this.lbHistory.Margin = new System.Windows.Forms.Padding(10, 1, 0, 2);
            this.lbHistory.Name = "lbHistory";
            this.lbHistory.Size = new System.Drawing.Size(47, 22);
            this.lbHistory.Text = "History";
            // 
            // btnPdfView
            // 
            this.btnPdfView.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnPdfView.Image = ((System.Drawing.Image)(resources.GetObject("btnPdfView.Image")));
            this.btnPdfView.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnPdfView.Name = "btnPdfView";
            this.btnPdfView.Size = new System.Drawing.Size(23, 22);
            this.btnPdfView.Text = "toolStripButton1";
            this.btnPdfView.Click += new System.EventHandler(this.miFile_Click);
            // 
            // ssAudit
            // 
            this.ssAudit.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsslbExpress,
            this.progress});
            this.ssAudit.Location = new System.Drawing.Point(0, 538);
            this.ssAudit.Name = "ssAudit";
            this.ssAudit.Padding = new System.Windows.Forms.Padding(1, 0, 16, 0);
            this.ssAudit.Size = new System.Drawing.Size(812, 25);
            this.ssAudit.TabIndex = 2;
            this.ssAudit.Text = "statusStrip1";
            // 
            // tsslbExpress
            // 
            this.tsslbExpress.Name = "tsslbExpress";
            this.tsslbExpress.Size = new System.Drawing.Size(23, 20);
            this.tsslbExpress.Text = "abc";
            // 
            // progress
            // 
            this.progress.Name = "progress";
            this.progress.Size = new System.Drawing.Size(117, 19);
            // 
            // tcAudit
            // 
            this.tcAudit.Alignment = System.Windows.Forms.TabAlignment.Bottom;
            this.tcAudit.Controls.Add(this.tpCurrent);
            this.tcAudit.Controls.Add(this.tpFile);
            this.tcAudit.Location = new System.Drawing.Point(14, 87);
            this.tcAudit.Name = "tcAudit";
            this.tcAudit.SelectedIndex = 0;
            this.tcAudit.Size = new System.Drawing.Size(185, 416);
            this.tcAudit.TabIndex = 3;
            this.tcAudit.SelectedIndexChanged += new System.EventHandler(this.tcAudit_SelectedIndexChanged);
            // 
            // tpCurrent
            // 
            this.tpCurrent.Location = new System.Drawing.Point(4, 4);
            this.tpCurrent.Name = "tpCurrent";
            this.tpCurrent.Size = new System.Drawing.Size(177, 389);
            this.tpCurrent.TabIndex = 0;
            this.tpCurrent.Text = "tabPage1";
            this.tpCurrent.UseVisualStyleBackColor = true;
            // 
            // tpFile
            // 
            this.tpFile.Location = new System.Drawing.Point(4, 4);
            this.tpFile.Name = "tpFile";
            this.tpFile.Size = new System.Drawing.Size(177, 389);
            this.tpFile.TabIndex = 1;
            this.tpFile.Text = "tabPage2";
            this.tpFile.UseVisualStyleBackColor = true;
            // 
            // gvAudit
            // 
            this.gvAudit.AllowUserToAddRows = false;
            this.gvAudit.AllowUserToDeleteRows = false;
            this.gvAudit.AllowUserToResizeRows = false;
            this.gvAudit.BackgroundColor = System.Drawing.Color.AliceBlue;
            this.gvAudit.BorderStyle = System.Windows.Forms.BorderStyle.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gvAudit.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.gvAudit.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gvAudit.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clmTime,
            this.clmOperate,
            this.clmUser,
            this.clmInsNo,
            this.clmDescript});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.PaleTurquoise;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.gvAudit.DefaultCellStyle = dataGridViewCellStyle2;
            this.gvAudit.Location = new System.Drawing.Point(233, 87);
            this.gvAudit.Margin = new System.Windows.Forms.Padding(0);
            this.gvAudit.Name = "gvAudit";
            this.gvAudit.ReadOnly = true;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gvAudit.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.gvAudit.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.gvAudit.RowTemplate.Height = 18;
            this.gvAudit.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gvAudit.ShowCellToolTips = false;
            this.gvAudit.Size = new System.Drawing.Size(280, 175);
            this.gvAudit.TabIndex = 4;
            // 
            // clmTime
            // 
            this.clmTime.HeaderText = "Column1";
            this.clmTime.Name = "clmTime";
            this.clmTime.ReadOnly = true;
            this.clmTime.Width = 150;
            // 
            // clmOperate
            // 
            this.clmOperate.HeaderText = "";
            this.clmOperate.Name = "clmOperate";
            this.clmOperate.ReadOnly = true;
            this.clmOperate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.clmOperate.Width = 24;
            // 
            // clmUser
            // 
            this.clmUser.HeaderText = "Column1";
            this.clmUser.Name = "clmUser";
            this.clmUser.ReadOnly = true;
            this.clmUser.Width = 80;
            // 
            // clmInsNo
            // 
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.clmInsNo.DefaultCellStyle = dataGridViewCellStyle4;
            this.clmInsNo.HeaderText = "";
            this.clmInsNo.Name = "clmInsNo";
            this.clmInsNo.ReadOnly = true;
            this.clmInsNo.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.clmInsNo.Width = 20;
            // 
            // clmDescript
            // 
            this.clmDescript.HeaderText = "Column1";
            this.clmDescript.Name = "clmDescript";
            this.clmDescript.ReadOnly = true;
            this.clmDescript.Width = 180;
            // 
            // pnlItemsSet
            // 
            this.pnlItemsSet.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.pnlItemsSet.Controls.Add(this.tcItemsSet);
            this.pnlItemsSet.Controls.Add(this.cbPrint);
            this.pnlItemsSet.Location = new System.Drawing.Point(272, 278);
            this.pnlItemsSet.Name = "pnlItemsSet";
            this.pnlItemsSet.Padding = new System.Windows.Forms.Padding(5);
            this.pnlItemsSet.Size = new System.Drawing.Size(269, 129);
            this.pnlItemsSet.TabIndex = 5;
            this.pnlItemsSet.Visible = false;
            // 
            // tcItemsSet
            // 
            this.tcItemsSet.Controls.Add(this.tpSystem);
            this.tcItemsSet.Controls.Add(this.tpCalib);
            this.tcItemsSet.Controls.Add(this.tpChrom);
            this.tcItemsSet.Controls.Add(this.tpInstru);
            this.tcItemsSet.Dock = System.Windows.Forms.DockStyle.Top;
            this.tcItemsSet.Location = new System.Drawing.Point(5, 5);
            this.tcItemsSet.Name = "tcItemsSet";
            this.tcItemsSet.SelectedIndex = 0;
            this.tcItemsSet.Size = new System.Drawing.Size(259, 93);
            this.tcItemsSet.TabIndex = 0;
            // 
            // tpSystem
            // 
            this.tpSystem.Controls.Add(this.cbConfig);
            this.tpSystem.Controls.Add(this.cbUser);
            this.tpSystem.Controls.Add(this.cbCloseSystem);
            this.tpSystem.Controls.Add(this.cbOpenSystem);
            this.tpSystem.Location = new System.Drawing.Point(4, 23);
            this.tpSystem.Name = "tpSystem";
            this.tpSystem.Padding = new System.Windows.Forms.Padding(3);
            this.tpSystem.Size = new System.Drawing.Size(251, 66);
            this.tpSystem.TabIndex = 0;
            this.tpSystem.Text = "System";
            this.tpSystem.UseVisualStyleBackColor = true;
            // 
            // cbConfig
            // 
            this.cbConfig.AutoSize = true;
            this.cbConfig.Checked = true;
            this.cbConfig.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbConfig.Location = new System.Drawing.Point(7, 45);
            this.cbConfig.Name = "cbConfig";
            this.cbConfig.Size = new System.Drawing.Size(60, 18);
            this.cbConfig.TabIndex = 0;
            this.cbConfig.Text = "Config";
            this.cbConfig.UseVisualStyleBackColor = true;
            this.cbConfig.Click += new System.EventHandler(this.cbOptions_Click);
            // 
            // cbUser
            // 
            this.cbUser.AutoSize = true;
            this.cbUser.Checked = true;
            this.cbUser.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbUser.Location = new System.Drawing.Point(7, 26);
            this.cbUser.Name = "cbUser";
            this.cbUser.Size = new System.Drawing.Size(50, 18);
            this.cbUser.TabIndex = 0;
            this.cbUser.Text = "User";
            this.cbUser.UseVisualStyleBackColor = true;
            this.cbUser.Click += new System.EventHandler(this.cbOptions_Click);
            // 
            // cbCloseSystem
            // 
            this.cbCloseSystem.AutoSize = true;
            this.cbCloseSystem.Checked = true;
            this.cbCloseSystem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbCloseSystem.Location = new System.Drawing.Point(139, 7);
            this.cbCloseSystem.Name = "cbCloseSystem";
            this.cbCloseSystem.Size = new System.Drawing.Size(94, 18);
            this.cbCloseSystem.TabIndex = 0;
            this.cbCloseSystem.Text = "CloseSystem";
            this.cbCloseSystem.UseVisualStyleBackColor = true;
            this.cbCloseSystem.Click += new System.EventHandler(this.cbOptions_Click);
            // 
            // cbOpenSystem
            // 
            this.cbOpenSystem.AutoSize = true;
            this.cbOpenSystem.Checked = true;
            this.cbOpenSystem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbOpenSystem.Location = new System.Drawing.Point(7, 7);
            this.cbOpenSystem.Name = "cbOpenSystem";
            this.cbOpenSystem.Size = new System.Drawing.Size(96, 18);
            this.cbOpenSystem.TabIndex = 0;
            this.cbOpenSystem.Text = "OpenSystem";
            this.cbOpenSystem.UseVisualStyleBackColor = true;
            this.cbOpenSystem.Click += new System.EventHandler(this.cbOptions_Click);
            // 
            // tpCalib
            // 
            this.tpCalib.Controls.Add(this.cbSaveCalGnl);
            this.tpCalib.Controls.Add(this.cbCloseCalGnlWin);
            this.tpCalib.Controls.Add(this.cbOpenCalGnlWin);
            this.tpCalib.Controls.Add(this.cbEditCalGnl);
            this.tpCalib.Controls.Add(this.cbOpenCalGnl);
            this.tpCalib.Location = new System.Drawing.Point(4, 23);
            this.tpCalib.Name = "tpCalib";
            this.tpCalib.Padding = new System.Windows.Forms.Padding(3);
            this.tpCalib.Size = new System.Drawing.Size(251, 66);
            this.tpCalib.TabIndex = 1;
            this.tpCalib.Text = "Calib";
            this.tpCalib.UseVisualStyleBackColor = true;
            // 
            // cbSaveCalGnl
            // 
            this.cbSaveCalGnl.AutoSize = true;
            this.cbSaveCalGnl.Checked = true;
            this.cbSaveCalGnl.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbSaveCalGnl.Location = new System.Drawing.Point(138, 26);
            this.cbSaveCalGnl.Name = "cbSaveCalGnl";
            this.cbSaveCalGnl.Size = new System.Drawing.Size(84, 18);
            this.cbSaveCalGnl.TabIndex = 1;
            this.cbSaveCalGnl.Text = "SaveCalGnl";
            this.cbSaveCalGnl.UseVisualStyleBackColor = true;
            this.cbSaveCalGnl.Click += new System.EventHandler(this.cbOptions_Click);
            // 
            // cbCloseCalGnlWin
            // 
            this.cbCloseCalGnlWin.AutoSize = true;
            this.cbCloseCalGnlWin.Checked = true;
            this.cbCloseCalGnlWin.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbCloseCalGnlWin.Location = new System.Drawing.Point(138, 7);
            this.cbCloseCalGnlWin.Name = "cbCloseCalGnlWin";
            this.cbCloseCalGnlWin.Size = new System.Drawing.Size(107, 18);
            this.cbCloseCalGnlWin.TabIndex = 1;
            this.cbCloseCalGnlWin.Text = "CloseCalGnlWin";
            this.cbCloseCalGnlWin.UseVisualStyleBackColor = true;
            this.cbCloseCalGnlWin.Click += new System.EventHandler(this.cbOptions_Click);
            // 
            // cbOpenCalGnlWin
            // 
            this.cbOpenCalGnlWin.AutoSize = true;
            this.cbOpenCalGnlWin.Checked = true;
            this.cbOpenCalGnlWin.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbOpenCalGnlWin.Location = new System.Drawing.Point(7, 7);
            this.cbOpenCalGnlWin.Name = "cbOpenCalGnlWin";
            this.cbOpenCalGnlWin.Size = new System.Drawing.Size(109, 18);
            this.cbOpenCalGnlWin.TabIndex = 1;
            this.cbOpenCalGnlWin.Text = "OpenCalGnlWin";
            this.cbOpenCalGnlWin.UseVisualStyleBackColor = true;
            this.cbOpenCalGnlWin.Click += new System.EventHandler(this.cbOptions_Click);
            // 
            // cbEditCalGnl
            // 
            this.cbEditCalGnl.AutoSize = true;
            this.cbEditCalGnl.Checked = true;
            this.cbEditCalGnl.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbEditCalGnl.Location = new System.Drawing.Point(7, 45);
            this.cbEditCalGnl.Name = "cbEditCalGnl";
            this.cbEditCalGnl.Size = new System.Drawing.Size(79, 18);
            this.cbEditCalGnl.TabIndex = 1;
            this.cbEditCalGnl.Text = "EditCalGnl";
            this.cbEditCalGnl.UseVisualStyleBackColor = true;
            this.cbEditCalGnl.Click += new System.EventHandler(this.cbOptions_Click);
            // 
            // cbOpenCalGnl
            // 
            this.cbOpenCalGnl.AutoSize = true;
            this.cbOpenCalGnl.Checked = true;
            this.cbOpenCalGnl.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbOpenCalGnl.Location = new System.Drawing.Point(7, 26);
            this.cbOpenCalGnl.Name = "cbOpenCalGnl";
            this.cbOpenCalGnl.Size = new System.Drawing.Size(88, 18);
            this.cbOpenCalGnl.TabIndex = 1;
            this.cbOpenCalGnl.Text = "OpenCalGnl";
            this.cbOpenCalGnl.UseVisualStyleBackColor = true;
            this.cbOpenCalGnl.Click += new System.EventHandler(this.cbOptions_Click);
            // 
            // tpChrom
            // 
            this.tpChrom.Controls.Add(this.cbCloseChromWin);
            this.tpChrom.Controls.Add(this.cbOpenChromWin);
            this.tpChrom.Controls.Add(this.cbOpenSST);
            this.tpChrom.Controls.Add(this.cbOpenChrom);
            this.tpChrom.Controls.Add(this.cbSaveSST);
            this.tpChrom.Controls.Add(this.cbSaveChrom);
            this.tpChrom.Location = new System.Drawing.Point(4, 23);
            this.tpChrom.Name = "tpChrom";
            this.tpChrom.Padding = new System.Windows.Forms.Padding(3);
            this.tpChrom.Size = new System.Drawing.Size(251, 66);
            this.tpChrom.TabIndex = 2;
            this.tpChrom.Text = "Chrom";
            this.tpChrom.UseVisualStyleBackColor = true;
            // 
            // cbCloseChromWin
            // 
            this.cbCloseChromWin.AutoSize = true;
            this.cbCloseChromWin.Checked = true;
            this.cbCloseChromWin.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbCloseChromWin.Location = new System.Drawing.Point(138, 7);
            this.cbCloseChromWin.Name = "cbCloseChromWin";
            this.cbCloseChromWin.Size = new System.Drawing.Size(110, 18);
            this.cbCloseChromWin.TabIndex = 5;
            this.cbCloseChromWin.Text = "CloseChromWin";
            this.cbCloseChromWin.UseVisualStyleBackColor = true;
            this.cbCloseChromWin.Click += new System.EventHandler(this.cbOptions_Click);
            // 
            // cbOpenChromWin
            // 
            this.cbOpenChromWin.AutoSize = true;
            this.cbOpenChromWin.Checked = true;
            this.cbOpenChromWin.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbOpenChromWin.Location = new System.Drawing.Point(7, 7);
            this.cbOpenChromWin.Name = "cbOpenChromWin";
            this.cbOpenChromWin.Size = new System.Drawing.Size(112, 18);
            this.cbOpenChromWin.TabIndex = 4;
            this.cbOpenChromWin.Text = "OpenChromWin";
            this.cbOpenChromWin.UseVisualStyleBackColor = true;
            this.cbOpenChromWin.Click += new System.EventHandler(this.cbOptions_Click);
            // 
            // cbOpenSST
            // 
            this.cbOpenSST.AutoSize = true;
            this.cbOpenSST.Checked = true;
            this.cbOpenSST.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbOpenSST.Location = new System.Drawing.Point(7, 45);
            this.cbOpenSST.Name = "cbOpenSST";
            this.cbOpenSST.Size = new System.Drawing.Size(78, 18);
            this.cbOpenSST.TabIndex = 2;
            this.cbOpenSST.Text = "OpenSST";
            this.cbOpenSST.UseVisualStyleBackColor = true;
            this.cbOpenSST.Click += new System.EventHandler(this.cbOptions_Click);
            // 
            // cbOpenChrom
            // 
            this.cbOpenChrom.AutoSize = true;
            this.cbOpenChrom.Checked = true;
            this.cbOpenChrom.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbOpenChrom.Location = new System.Drawing.Point(7, 26);
            this.cbOpenChrom.Name = "cbOpenChrom";
            this.cbOpenChrom.Size = new System.Drawing.Size(91, 18);
            this.cbOpenChrom.TabIndex = 2;
            this.cbOpenChrom.Text = "OpenChrom";
            this.cbOpenChrom.UseVisualStyleBackColor = true;
            this.cbOpenChrom.Click += new System.EventHandler(this.cbOptions_Click);
            // 
            // cbSaveSST
            // 
            this.cbSaveSST.AutoSize = true;
            this.cbSaveSST.Checked = true;
            this.cbSaveSST.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbSaveSST.Location = new System.Drawing.Point(138, 45);
            this.cbSaveSST.Name = "cbSaveSST";
            this.cbSaveSST.Size = new System.Drawing.Size(74, 18);
            this.cbSaveSST.TabIndex = 2;
            this.cbSaveSST.Text = "SaveSST";
            this.cbSaveSST.UseVisualStyleBackColor = true;
            this.cbSaveSST.Click += new System.EventHandler(this.cbOptions_Click);
            // 
            // cbSaveChrom
            // 
            this.cbSaveChrom.AutoSize = true;
            this.cbSaveChrom.Checked = true;
            this.cbSaveChrom.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbSaveChrom.Location = new System.Drawing.Point(138, 26);
            this.cbSaveChrom.Name = "cbSaveChrom";
            this.cbSaveChrom.Size = new System.Drawing.Size(87, 18);
            this.cbSaveChrom.TabIndex = 2;
            this.cbSaveChrom.Text = "SaveChrom";
            this.cbSaveChrom.UseVisualStyleBackColor = true;
            this.cbSaveChrom.Click += new System.EventHandler(this.cbOptions_Click);
            // 
            // tpInstru
            // 
            this.tpInstru.Controls.Add(this.cbCloseInstru);
            this.tpInstru.Controls.Add(this.cbInject);
            this.tpInstru.Controls.Add(this.cbSaveFile);
            this.tpInstru.Controls.Add(this.cbOpenFile);
            this.tpInstru.Controls.Add(this.cbOpenInstru);
            this.tpInstru.Location = new System.Drawing.Point(4, 23);
            this.tpInstru.Name = "tpInstru";
            this.tpInstru.Padding = new System.Windows.Forms.Padding(3);
            this.tpInstru.Size = new System.Drawing.Size(251, 66);
            this.tpInstru.TabIndex = 3;
            this.tpInstru.Text = "Instru";
            this.tpInstru.UseVisualStyleBackColor = true;
            // 
            // cbCloseInstru
            // 
            this.cbCloseInstru.AutoSize = true;
            this.cbCloseInstru.Checked = true;
            this.cbCloseInstru.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbCloseInstru.Location = new System.Drawing.Point(139, 7);
            this.cbCloseInstru.Name = "cbCloseInstru";
            this.cbCloseInstru.Size = new System.Drawing.Size(86, 18);
            this.cbCloseInstru.TabIndex = 3;
            this.cbCloseInstru.Text = "CloseInstru";
            this.cbCloseInstru.UseVisualStyleBackColor = true;
            this.cbCloseInstru.Click += new System.EventHandler(this.cbOptions_Click);
            // 
            // cbInject
            // 
            this.cbInject.AutoSize = true;
            this.cbInject.Checked = true;
            this.cbInject.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbInject.Location = new System.Drawing.Point(7, 45);
            this.cbInject.Name = "cbInject";
            this.cbInject.Size = new System.Drawing.Size(58, 18);
            this.cbInject.TabIndex = 3;
            this.cbInject.Text = "Inject";
            this.cbInject.UseVisualStyleBackColor = true;
            this.cbInject.Click += new System.EventHandler(this.cbOptions_Click);
            // 
            // cbSaveFile
            // 
            this.cbSaveFile.AutoSize = true;
            this.cbSaveFile.Checked = true;
            this.cbSaveFile.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbSaveFile.Location = new System.Drawing.Point(139, 26);
            this.cbSaveFile.Name = "cbSaveFile";
            this.cbSaveFile.Size = new System.Drawing.Size(69, 18);
            this.cbSaveFile.TabIndex = 3;
            this.cbSaveFile.Text = "SaveFile";
            this.cbSaveFile.UseVisualStyleBackColor = true;
            this.cbSaveFile.Click += new System.EventHandler(this.cbOptions_Click);
            // 
            // cbOpenFile
            // 
            this.cbOpenFile.AutoSize = true;
            this.cbOpenFile.Checked = true;
            this.cbOpenFile.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbOpenFile.Location = new System.Drawing.Point(7, 26);
            this.cbOpenFile.Name = "cbOpenFile";
            this.cbOpenFile.Size = new System.Drawing.Size(73, 18);
            this.cbOpenFile.TabIndex = 3;
            this.cbOpenFile.Text = "OpenFile";
            this.cbOpenFile.UseVisualStyleBackColor = true;
            this.cbOpenFile.Click += new System.EventHandler(this.cbOptions_Click);
            // 
            // cbOpenInstru
            // 
            this.cbOpenInstru.AutoSize = true;
            this.cbOpenInstru.Checked = true;
            this.cbOpenInstru.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbOpenInstru.Location = new System.Drawing.Point(7, 7);
            this.cbOpenInstru.Name = "cbOpenInstru";
            this.cbOpenInstru.Size = new System.Drawing.Size(88, 18);
            this.cbOpenInstru.TabIndex = 3;
            this.cbOpenInstru.Text = "OpenInstru";
            this.cbOpenInstru.UseVisualStyleBackColor = true;
            this.cbOpenInstru.Click += new System.EventHandler(this.cbOptions_Click);
            // 
            // cbPrint
            // 
            this.cbPrint.AutoSize = true;
            this.cbPrint.BackColor = System.Drawing.Color.Transparent;
            this.cbPrint.Checked = true;
            this.cbPrint.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbPrint.Location = new System.Drawing.Point(16, 104);
            this.cbPrint.Name = "cbPrint";
            this.cbPrint.Size = new System.Drawing.Size(51, 18);
            this.cbPrint.TabIndex = 3;
            this.cbPrint.Text = "Print";
            this.cbPrint.UseVisualStyleBackColor = false;
            this.cbPrint.Click += new System.EventHandler(this.cbOptions_Click);
            // 
            // bgwShow
            // 
            this.bgwShow.WorkerReportsProgress = true;
            this.bgwShow.WorkerSupportsCancellation = true;
            this.bgwShow.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwShow_DoWork);
            this.bgwShow.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwShow_RunWorkerCompleted);
            this.bgwShow.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgwShow_ProgressChanged);
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.HeaderText = "Column1";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.Width = 150;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.HeaderText = "Column1";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.Width = 80;
            // 
            // dataGridViewTextBoxColumn3
            // 
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.dataGridViewTextBoxColumn3.DefaultCellStyle = dataGridViewCellStyle5;
            this.dataGridViewTextBoxColumn3.HeaderText = "";
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewTextBoxColumn3.Width = 20;
            // 
            // dataGridViewTextBoxColumn4
            // 
            this.dataGridViewTextBoxColumn4.HeaderText = "Column1";
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.dataGridViewTextBoxColumn4.Width = 180;
            // 
            // AuditWin
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(812, 563);
            this.Controls.Add(this.pnlItemsSet);
            this.Controls.Add(this.gvAudit);
            this.Controls.Add(this.tcAudit);
            this.Controls.Add(this.ssAudit);
            this.Controls.Add(this.tsAudit);
            this.Controls.Add(this.msAudit);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.KeyPreview = true;
            this.MainMenuStrip = this.msAudit;
            this.Name = "AuditWin";
            this.Text = "AuditWin";
            this.Load += new System.EventHandler(this.AuditWin_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AuditWin_FormClosing);
            this.Resize += new System.EventHandler(this.AuditWin_Resize);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.AuditWin_KeyDown);
            this.msAudit.ResumeLayout(false);
            this.msAudit.PerformLayout();
            this.tsAudit.ResumeLayout(false);
            this.tsAudit.PerformLayout();
            this.ssAudit.ResumeLayout(false);
            this.ssAudit.PerformLayout();
            this.tcAudit.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gvAudit)).EndInit();
            this.pnlItemsSet.ResumeLayout(false);
            this.pnlItemsSet.PerformLayout();
            this.tcItemsSet.ResumeLayout(false);
            this.tpSystem.ResumeLayout(false);
            this.tpSystem.PerformLayout();
            this.tpCalib.ResumeLayout(false);
            this.tpCalib.PerformLayout();
            this.tpChrom.ResumeLayout(false);
            this.tpChrom.PerformLayout();
            this.tpInstru.ResumeLayout(false);
            this.tpInstru.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.MenuStrip msAudit;
        private System.Windows.Forms.ToolStripMenuItem miFile;
        private System.Windows.Forms.ToolStripMenuItem miFiOpen;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem miFiExit;
        private System.Windows.Forms.ToolStripMenuItem miFilter;
        private System.Windows.Forms.ToolStripMenuItem miFltShowAll;
        private System.Windows.Forms.ToolStripSeparator spltr;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem miFltSysInfo;
        private System.Windows.Forms.ToolStripMenuItem miView;
        private System.Windows.Forms.ToolStripMenuItem miVwTopMost;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem miVwItemsSet;
        private System.Windows.Forms.ToolStripMenuItem miHelp;
        private System.Windows.Forms.ToolStripMenuItem miHpHelp;
        private System.Windows.Forms.ToolStrip tsAudit;
        private System.Windows.Forms.ToolStripButton btnFiOpen;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton btnFltSysInfo;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripButton btnVwItemsSet;
        private System.Windows.Forms.StatusStrip ssAudit;
        private System.Windows.Forms.ToolStripStatusLabel tsslbExpress;
        private System.Windows.Forms.TabControl tcAudit;
        private System.Windows.Forms.TabPage tpCurrent;
        private System.Windows.Forms.TabPage tpFile;
        private HardCtrl.MyGridView gvAudit;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmTime;
        private System.Windows.Forms.DataGridViewImageColumn clmOperate;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmUser;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmInsNo;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmDescript;
        private System.Windows.Forms.ToolStripMenuItem miFltCalib;
        private System.Windows.Forms.ToolStripMenuItem miFltChrom;
        private System.Windows.Forms.ToolStripButton btnFltCalib;
        private System.Windows.Forms.ToolStripButton btnFltChrom;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.Panel pnlItemsSet;
        private System.Windows.Forms.TabControl tcItemsSet;
        private System.Windows.Forms.TabPage tpSystem;
        private System.Windows.Forms.TabPage tpCalib;
        private System.Windows.Forms.TabPage tpChrom;
        private System.Windows.Forms.TabPage tpInstru;
        private System.Windows.Forms.CheckBox cbCloseSystem;
        private System.Windows.Forms.CheckBox cbOpenSystem;
        private System.Windows.Forms.CheckBox cbSaveCalGnl;
        private System.Windows.Forms.CheckBox cbOpenCalGnl;
        private System.Windows.Forms.CheckBox cbSaveSST;
        private System.Windows.Forms.CheckBox cbSaveChrom;
        private System.Windows.Forms.CheckBox cbInject;
        private System.Windows.Forms.CheckBox cbSaveFile;
        private System.Windows.Forms.CheckBox cbOpenFile;
        private System.Windows.Forms.CheckBox cbOpenInstru;
        private System.Windows.Forms.CheckBox cbCloseInstru;
        private System.Windows.Forms.CheckBox cbConfig;
        private System.Windows.Forms.CheckBox cbUser;
        private System.Windows.Forms.CheckBox cbPrint;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripProgressBar progress;
        private System.ComponentModel.BackgroundWorker bgwShow;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private System.Windows.Forms.ToolStripMenuItem miFiPreview;
        private System.Windows.Forms.ToolStripMenuItem miFiPrint;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripButton btnFiPreview;
        private System.Windows.Forms.ToolStripButton btnFiPrint;
        private System.Windows.Forms.ToolStripButton btnPdfView;
        private System.Windows.Forms.ToolStripLabel lbHistory;
        private System.Windows.Forms.CheckBox cbCloseChromWin;
        private System.Windows.Forms.CheckBox cbOpenChromWin;
        private System.Windows.Forms.CheckBox cbOpenSST;
        private System.Windows.Forms.CheckBox cbOpenChrom;
        private System.Windows.Forms.CheckBox cbCloseCalGnlWin;
        private System.Windows.Forms.CheckBox cbOpenCalGnlWin;
        private System.Windows.Forms.CheckBox cbEditCalGnl;
    }
}
