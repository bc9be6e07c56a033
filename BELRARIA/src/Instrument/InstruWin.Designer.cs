using System;
using System.Windows.Forms;
using HardCtrl;
using BELRARIA.Data;

namespace BELRARIA.Instrument
{
    partial class InstruWin
    {
        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.miFile = new System.Windows.Forms.ToolStripMenuItem();
            this.miFiDisOption = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.miFiExit = new System.Windows.Forms.ToolStripMenuItem();
            this.miAnalyse = new System.Windows.Forms.ToolStripMenuItem();
            this.miAlyInject = new System.Windows.Forms.ToolStripMenuItem();
            this.miAlyStop = new System.Windows.Forms.ToolStripMenuItem();
            this.miAlyAbort = new System.Windows.Forms.ToolStripMenuItem();
            this.miView = new System.Windows.Forms.ToolStripMenuItem();
            this.miVwTopMost = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.miVwExtHorz = new System.Windows.Forms.ToolStripMenuItem();
            this.miVwFixHorz = new System.Windows.Forms.ToolStripMenuItem();
            this.miVwNoChgHorz = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.miVwMaxVert = new System.Windows.Forms.ToolStripMenuItem();
            this.miVw2ndVert = new System.Windows.Forms.ToolStripMenuItem();
            this.miVwNoChgVert = new System.Windows.Forms.ToolStripMenuItem();
            this.miHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.miHpHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.tsAnalyse = new System.Windows.Forms.ToolStrip();
            this.btnAlyInject = new System.Windows.Forms.ToolStripButton();
            this.btnAlyStop = new System.Windows.Forms.ToolStripButton();
            this.btnAlyAbort = new System.Windows.Forms.ToolStripButton();
            this.p3 = new System.Windows.Forms.Panel();
            this.tsFile = new System.Windows.Forms.ToolStrip();
            this.btnsiNew = new System.Windows.Forms.ToolStripButton();
            this.btnsiOpen = new System.Windows.Forms.ToolStripButton();
            this.btnsiSave = new System.Windows.Forms.ToolStripButton();
            this.btnsiSaveas = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.btnsiPreview = new System.Windows.Forms.ToolStripButton();
            this.btnsiPrint = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.btnFiDisOption = new System.Windows.Forms.ToolStripButton();
            this.pnlInsConfig = new System.Windows.Forms.Panel();
            this.btnSend = new System.Windows.Forms.Button();
            this.btnInsConfigSave = new System.Windows.Forms.Button();
            this.btnInsConfigQuery = new System.Windows.Forms.Button();
            this.lbInsConfigFile = new System.Windows.Forms.Label();
            this.pnlInstruWin = new System.Windows.Forms.Panel();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.tcInstruWin = new System.Windows.Forms.TabControl();
            this.tpSampleList = new System.Windows.Forms.TabPage();
            this.pnlAutoSampler = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lbSaveDir = new System.Windows.Forms.Label();
            this.tbSaveDir = new System.Windows.Forms.TextBox();
            this.btnSaveDir = new System.Windows.Forms.Button();
            this.tpDataAcq = new System.Windows.Forms.TabPage();
            this.pnlChannel = new System.Windows.Forms.Panel();
            this.tcChnl = new System.Windows.Forms.TabControl();
            this.chnlPanel = new BELRARIA.Instrument.ChnlPanel();
            this.tcDataAcq = new System.Windows.Forms.TabControl();
            this.tpSnapshot = new System.Windows.Forms.TabPage();
            this.gvSnapshot = new HardCtrl.MyGridView();
            this.clmssRT = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmssName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmssArea = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.gvND = new HardCtrl.MyGridView();
            this.clmTimeA = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmTimeB = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lbChlCpFile = new System.Windows.Forms.Label();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.tpSoft = new System.Windows.Forms.TabPage();
            this.gbFracColl = new System.Windows.Forms.GroupBox();
            this.cbFracColl = new System.Windows.Forms.CheckBox();
            this.gvFracColl = new HardCtrl.MyGridView();
            this.clmfcStartTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmfcEndTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lbfcDtcWidth = new System.Windows.Forms.Label();
            this.tbfcDtcWidth = new System.Windows.Forms.TextBox();
            this.lbfcConfirm_mV = new System.Windows.Forms.Label();
            this.tbfcConfirm_mV = new System.Windows.Forms.TextBox();
            this.lbfcConfirm_min = new System.Windows.Forms.Label();
            this.tbfcConfirm_min = new System.Windows.Forms.TextBox();
            this.gbTotalControl = new System.Windows.Forms.GroupBox();
            this.cbTotalControl = new System.Windows.Forms.CheckBox();
            this.lbtcTotal = new System.Windows.Forms.Label();
            this.tbtcTotal = new System.Windows.Forms.TextBox();
            this.btntcReset = new System.Windows.Forms.Button();
            this.lbtcFlow = new System.Windows.Forms.Label();
            this.lbtcWarn = new System.Windows.Forms.Label();
            this.tbtcWarn = new System.Windows.Forms.TextBox();
            this.lbtcStop = new System.Windows.Forms.Label();
            this.tbtcStop = new System.Windows.Forms.TextBox();
            this.flpFromTo = new System.Windows.Forms.FlowLayoutPanel();
            this.lbTimeFrom = new System.Windows.Forms.Label();
            this.tbTimeFrom = new System.Windows.Forms.TextBox();
            this.lbTimeTo = new System.Windows.Forms.Label();
            this.tbTimeTo = new System.Windows.Forms.TextBox();
            this.lbSignalFrom = new System.Windows.Forms.Label();
            this.tbSignalFrom = new System.Windows.Forms.TextBox();
            this.lbSignalTo = new System.Windows.Forms.Label();
            this.tbSignalTo = new System.Windows.Forms.TextBox();
            this.lbAuxStyle = new System.Windows.Forms.Label();
            this.tsDataAcq = new System.Windows.Forms.ToolStrip();
            this.tsbtnShowStyle = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.btnDaVis = new System.Windows.Forms.ToolStripButton();
            this.tpWaveScan = new System.Windows.Forms.TabPage();
            this.spWaveScan = new BELRARIA.Instrument.ScanPanel();
            this.tsWaveScan = new System.Windows.Forms.ToolStrip();
            this.slbwsStart = new System.Windows.Forms.ToolStripLabel();
            this.stbwsStart = new System.Windows.Forms.ToolStripTextBox();
            this.slbwsEnd = new System.Windows.Forms.ToolStripLabel();
            this.stbwsEnd = new System.Windows.Forms.ToolStripTextBox();
            this.slbwsStep = new System.Windows.Forms.ToolStripLabel();
            this.stbwsStep = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.sbtnwsStart = new System.Windows.Forms.ToolStripButton();
            this.sbtnwsStop = new System.Windows.Forms.ToolStripButton();
            this.tpInsConfig = new System.Windows.Forms.TabPage();
            this.tcInsConfig = new System.Windows.Forms.TabControl();
            this.tpIcInfo = new System.Windows.Forms.TabPage();
            this.pnlIcInfo = new System.Windows.Forms.Panel();
            this.lbDescript = new System.Windows.Forms.Label();
            this.tbDescript = new System.Windows.Forms.TextBox();
            this.lbColumn = new System.Windows.Forms.Label();
            this.tbColumn = new System.Windows.Forms.TextBox();
            this.lbMobilePhase = new System.Windows.Forms.Label();
            this.tbMobilePhase = new System.Windows.Forms.TextBox();
            this.lbFlowRate = new System.Windows.Forms.Label();
            this.tbFlowRate = new System.Windows.Forms.TextBox();
            this.lbPressure = new System.Windows.Forms.Label();
            this.tbPressure = new System.Windows.Forms.TextBox();
            this.lbDetect = new System.Windows.Forms.Label();
            this.tbDetect = new System.Windows.Forms.TextBox();
            this.lbTemperature = new System.Windows.Forms.Label();
            this.tbTemperature = new System.Windows.Forms.TextBox();
            this.lbComment = new System.Windows.Forms.Label();
            this.tbComment = new System.Windows.Forms.TextBox();
            this.lbInsConfigStatus = new System.Windows.Forms.Label();
            this.tpDevMonitor = new System.Windows.Forms.TabPage();
            this.tcDevMonitor = new System.Windows.Forms.TabControl();
            this.tpInfo = new System.Windows.Forms.TabPage();
            this.gvInfo = new HardCtrl.MyGridView();
            this.clmifCompound = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmifFlow = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tpPump = new System.Windows.Forms.TabPage();
            this.gvdmPump = new HardCtrl.MyGridView();
            this.clmpmPistonW = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmpmPiston = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmpmPistonS = new System.Windows.Forms.DataGridViewButtonColumn();
            this.clmpmSealW = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmpmSeal = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmpmSealS = new System.Windows.Forms.DataGridViewButtonColumn();
            this.clmpmChkValveW = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmpmChkValve = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmpmChkValveS = new System.Windows.Forms.DataGridViewButtonColumn();
            this.tpDetector = new System.Windows.Forms.TabPage();
            this.gvdmDetector = new HardCtrl.MyGridView();
            this.clmdtcLgtTimeW = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmdtcLgtTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmdtcLgtTimeS = new System.Windows.Forms.DataGridViewButtonColumn();
            this.tpItems = new System.Windows.Forms.TabPage();
            this.gbColumn = new System.Windows.Forms.GroupBox();
            this.lbclmTimeW = new System.Windows.Forms.Label();
            this.lbclmTimeWV = new System.Windows.Forms.Label();
            this.lbclmTime = new System.Windows.Forms.Label();
            this.lbclmTimeV = new System.Windows.Forms.Label();
            this.btnclmReset = new System.Windows.Forms.Button();
            this.gbSampleValve = new System.Windows.Forms.GroupBox();
            this.lbsvTimes = new System.Windows.Forms.Label();
            this.lbsvTimesV = new System.Windows.Forms.Label();
            this.btnsvReset = new System.Windows.Forms.Button();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.tsslbExplain = new System.Windows.Forms.ToolStripStatusLabel();
            this.cmsChl = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.michlSetBkChm = new System.Windows.Forms.ToolStripMenuItem();
            this.michlResetBkChm = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsWaveScan = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miwsOpenFile = new System.Windows.Forms.ToolStripMenuItem();
            this.miwsClearOthers = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.miwsExport = new System.Windows.Forms.ToolStripMenuItem();
            this.tmrInstru = new System.Windows.Forms.Timer(this.components);
            this.tmrInsPanel = new System.Windows.Forms.Timer(this.components);
            this.menuStrip1.SuspendLayout();
            this.tsAnalyse.SuspendLayout();
            this.p3.SuspendLayout();
            this.tsFile.SuspendLayout();
            this.pnlInsConfig.SuspendLayout();
            this.tcInstruWin.SuspendLayout();
            this.tpSampleList.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tpDataAcq.SuspendLayout();
            this.pnlChannel.SuspendLayout();
            this.tcDataAcq.SuspendLayout();
            this.tpSnapshot.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gvSnapshot)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvND)).BeginInit();
            this.tpSoft.SuspendLayout();
            this.gbFracColl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gvFracColl)).BeginInit();
            this.gbTotalControl.SuspendLayout();
            this.flpFromTo.SuspendLayout();
            this.tsDataAcq.SuspendLayout();
            this.tpWaveScan.SuspendLayout();
            this.tsWaveScan.SuspendLayout();
            this.tpInsConfig.SuspendLayout();
            this.tcInsConfig.SuspendLayout();
            this.tpIcInfo.SuspendLayout();
            this.pnlIcInfo.SuspendLayout();
            this.tpDevMonitor.SuspendLayout();
            this.tcDevMonitor.SuspendLayout();
            this.tpInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gvInfo)).BeginInit();
            this.tpPump.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gvdmPump)).BeginInit();
            this.tpDetector.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gvdmDetector)).BeginInit();
            this.tpItems.SuspendLayout();
            this.gbColumn.SuspendLayout();
            this.gbSampleValve.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.cmsChl.SuspendLayout();
            this.cmsWaveScan.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miFile, this.miAnalyse, this.miView, this.miHelp});
            this.menuStrip1.Name = "menuStrip1";
            // 
            // miFile
            // 
            this.miFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miFiDisOption, this.toolStripSeparator1, this.miFiExit});
            this.miFile.Name = "miFile";
            this.miFiDisOption.Name = "miFiDisOption";
            this.miFiDisOption.Click += new System.EventHandler(this.miFile_Click);
            this.miFiExit.Name = "miFiExit";
            this.miFiExit.Click += new System.EventHandler(this.miFile_Click);
            // 
            // miAnalyse
            // 
            this.miAnalyse.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miAlyInject, this.miAlyStop, this.miAlyAbort});
            this.miAnalyse.Name = "miAnalyse";
            this.miAlyInject.Name = "miAlyInject";
            this.miAlyInject.ShortcutKeys = System.Windows.Forms.Keys.F3;
            this.miAlyInject.Click += new System.EventHandler(this.miAnalyse_Click);
            this.miAlyStop.Name = "miAlyStop";
            this.miAlyStop.ShortcutKeys = System.Windows.Forms.Keys.F4;
            this.miAlyStop.Click += new System.EventHandler(this.miAnalyse_Click);
            this.miAlyAbort.Name = "miAlyAbort";
            this.miAlyAbort.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Q)));
            this.miAlyAbort.Click += new System.EventHandler(this.miAnalyse_Click);
            // 
            // miView
            // 
            this.miView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miVwTopMost, this.toolStripSeparator2, this.miVwExtHorz, this.miVwFixHorz, this.miVwNoChgHorz,
            this.toolStripSeparator3, this.miVwMaxVert, this.miVw2ndVert, this.miVwNoChgVert});
            this.miView.Name = "miView";
            this.miVwTopMost.Name = "miVwTopMost";
            this.miVwTopMost.Click += new System.EventHandler(this.miView_Click);
            this.miVwExtHorz.Checked = true;
            this.miVwExtHorz.Name = "miVwExtHorz";
            this.miVwExtHorz.Click += new System.EventHandler(this.miView_Click);
            this.miVwFixHorz.Name = "miVwFixHorz";
            this.miVwFixHorz.Click += new System.EventHandler(this.miView_Click);
            this.miVwNoChgHorz.Name = "miVwNoChgHorz";
            this.miVwNoChgHorz.Click += new System.EventHandler(this.miView_Click);
            this.miVwMaxVert.Checked = true;
            this.miVwMaxVert.Name = "miVwMaxVert";
            this.miVwMaxVert.Click += new System.EventHandler(this.miView_Click);
            this.miVw2ndVert.Name = "miVw2ndVert";
            this.miVw2ndVert.Click += new System.EventHandler(this.miView_Click);
            this.miVwNoChgVert.Name = "miVwNoChgVert";
            this.miVwNoChgVert.Click += new System.EventHandler(this.miView_Click);
            // 
            // miHelp
            // 
            this.miHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miHpHelp});
            this.miHelp.Name = "miHelp";
            this.miHpHelp.Name = "miHpHelp";
            this.miHpHelp.Click += new System.EventHandler(this.miHelp_Click);
            // 
            // tsAnalyse
            // 
            this.tsAnalyse.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsAnalyse.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnAlyInject, this.btnAlyStop, this.btnAlyAbort});
            this.tsAnalyse.Name = "tsAnalyse";
            this.btnAlyInject.Name = "btnAlyInject";
            this.btnAlyInject.Click += new System.EventHandler(this.miAnalyse_Click);
            this.btnAlyStop.Name = "btnAlyStop";
            this.btnAlyStop.Click += new System.EventHandler(this.miAnalyse_Click);
            this.btnAlyAbort.Name = "btnAlyAbort";
            this.btnAlyAbort.Click += new System.EventHandler(this.miAnalyse_Click);
            // 
            // p3
            // 
            this.p3.Controls.Add(this.pnlInsConfig);
            this.p3.Controls.Add(this.tsFile);
            this.p3.Dock = System.Windows.Forms.DockStyle.Top;
            this.p3.Name = "p3";
            this.p3.Size = new System.Drawing.Size(800, 28);
            this.p3.Resize += new System.EventHandler(this.p3_Resize);
            // 
            // tsFile
            // 
            this.tsFile.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tsFile.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsFile.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnsiNew, this.btnsiOpen, this.btnsiSave, this.btnsiSaveas, this.toolStripSeparator4,
            this.btnsiPreview, this.btnsiPrint, this.toolStripSeparator5, this.btnFiDisOption});
            this.tsFile.Name = "tsFile";
            this.btnsiNew.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnsiNew.Name = "btnsiNew";
            this.btnsiNew.Tag = "New";
            this.btnsiNew.Click += new System.EventHandler(this.btnsm_Click);
            this.btnsiOpen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnsiOpen.Name = "btnsiOpen";
            this.btnsiOpen.Tag = "Open";
            this.btnsiOpen.Click += new System.EventHandler(this.btnsm_Click);
            this.btnsiSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnsiSave.Name = "btnsiSave";
            this.btnsiSave.Tag = "Save";
            this.btnsiSave.Click += new System.EventHandler(this.btnsm_Click);
            this.btnsiSaveas.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnsiSaveas.Name = "btnsiSaveas";
            this.btnsiSaveas.Tag = "Saveas";
            this.btnsiSaveas.Click += new System.EventHandler(this.btnsm_Click);
            this.btnsiPreview.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnsiPreview.Name = "btnsiPreview";
            this.btnsiPreview.Tag = "Preview";
            this.btnsiPreview.Click += new System.EventHandler(this.btnsm_Click);
            this.btnsiPrint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnsiPrint.Name = "btnsiPrint";
            this.btnsiPrint.Tag = "Print";
            this.btnsiPrint.Click += new System.EventHandler(this.btnsm_Click);
            this.btnFiDisOption.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnFiDisOption.Name = "btnFiDisOption";
            this.btnFiDisOption.Click += new System.EventHandler(this.miFile_Click);
            // 
            // pnlInsConfig
            // 
            this.pnlInsConfig.Controls.Add(this.lbInsConfigFile);
            this.pnlInsConfig.Controls.Add(this.btnInsConfigQuery);
            this.pnlInsConfig.Controls.Add(this.btnInsConfigSave);
            this.pnlInsConfig.Controls.Add(this.btnSend);
            this.pnlInsConfig.Location = new System.Drawing.Point(310, 0);
            this.pnlInsConfig.Name = "pnlInsConfig";
            this.pnlInsConfig.Size = new System.Drawing.Size(490, 28);
            this.pnlInsConfig.Visible = false;
            this.btnSend.Location = new System.Drawing.Point(2, 2);
            this.btnSend.Name = "btnSend";
            this.btnSend.Size = new System.Drawing.Size(75, 24);
            this.btnSend.Click += new System.EventHandler(this.btnSend_Click);
            this.btnInsConfigSave.Location = new System.Drawing.Point(80, 2);
            this.btnInsConfigSave.Name = "btnInsConfigSave";
            this.btnInsConfigSave.Size = new System.Drawing.Size(75, 24);
            this.btnInsConfigSave.Click += new System.EventHandler(this.btnInsConfigSave_Click);
            this.btnInsConfigQuery.Location = new System.Drawing.Point(158, 2);
            this.btnInsConfigQuery.Name = "btnInsConfigQuery";
            this.btnInsConfigQuery.Size = new System.Drawing.Size(75, 24);
            this.btnInsConfigQuery.Click += new System.EventHandler(this.btnInsConfigQuery_Click);
            this.lbInsConfigFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lbInsConfigFile.AutoEllipsis = true;
            this.lbInsConfigFile.Location = new System.Drawing.Point(240, 7);
            this.lbInsConfigFile.Name = "lbInsConfigFile";
            this.lbInsConfigFile.Size = new System.Drawing.Size(245, 16);
            // 
            // pnlInstruWin
            // 
            this.pnlInstruWin.AutoScroll = true;
            this.pnlInstruWin.BackColor = System.Drawing.Color.White;
            this.pnlInstruWin.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlInstruWin.Name = "pnlInstruWin";
            this.pnlInstruWin.Size = new System.Drawing.Size(800, 150);
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(800, 4);
            this.splitter1.SplitterMoving += new System.Windows.Forms.SplitterEventHandler(this.splitter1_SplitterMoving);
            this.splitter1.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitter1_SplitterMoved);
            // 
            // tcInstruWin
            // 
            this.tcInstruWin.Controls.Add(this.tpSampleList);
            this.tcInstruWin.Controls.Add(this.tpDataAcq);
            this.tcInstruWin.Controls.Add(this.tpWaveScan);
            this.tcInstruWin.Controls.Add(this.tpInsConfig);
            this.tcInstruWin.Controls.Add(this.tpDevMonitor);
            this.tcInstruWin.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcInstruWin.Name = "tcInstruWin";
            this.tcInstruWin.SelectedIndex = 0;
            this.tcInstruWin.SelectedIndexChanged += new System.EventHandler(this.tcInstruWin_SelectedIndexChanged);
            // 
            // tpSampleList
            // 
            this.tpSampleList.Controls.Add(this.pnlAutoSampler);
            this.tpSampleList.Controls.Add(this.panel1);
            this.tpSampleList.Name = "tpSampleList";
            this.pnlAutoSampler.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlAutoSampler.Name = "pnlAutoSampler";
            this.panel1.Controls.Add(this.btnSaveDir);
            this.panel1.Controls.Add(this.tbSaveDir);
            this.panel1.Controls.Add(this.lbSaveDir);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(790, 28);
            this.lbSaveDir.AutoSize = true;
            this.lbSaveDir.Location = new System.Drawing.Point(4, 7);
            this.lbSaveDir.Name = "lbSaveDir";
            this.tbSaveDir.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tbSaveDir.Location = new System.Drawing.Point(110, 4);
            this.tbSaveDir.Name = "tbSaveDir";
            this.tbSaveDir.Size = new System.Drawing.Size(640, 21);
            this.tbSaveDir.TextChanged += new System.EventHandler(this.tbSaveDir_TextChanged);
            this.btnSaveDir.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSaveDir.Location = new System.Drawing.Point(754, 3);
            this.btnSaveDir.Name = "btnSaveDir";
            this.btnSaveDir.Size = new System.Drawing.Size(32, 23);
            this.btnSaveDir.Text = "...";
            this.btnSaveDir.Click += new System.EventHandler(this.btnSaveDir_Click);
            // 
            // tpDataAcq
            // 
            this.tpDataAcq.Controls.Add(this.pnlChannel);
            this.tpDataAcq.Controls.Add(this.tcDataAcq);
            this.tpDataAcq.Controls.Add(this.flpFromTo);
            this.tpDataAcq.Controls.Add(this.tsDataAcq);
            this.tpDataAcq.Name = "tpDataAcq";
            this.pnlChannel.Controls.Add(this.chnlPanel);
            this.pnlChannel.Controls.Add(this.tcChnl);
            this.pnlChannel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlChannel.Name = "pnlChannel";
            this.tcChnl.Name = "tcChnl";
            this.tcChnl.SelectedIndexChanged += new System.EventHandler(this.tcChnl_SelectedIndexChanged);
            this.chnlPanel.Name = "chnlPanel";
            // 
            // tcDataAcq
            // 
            this.tcDataAcq.Controls.Add(this.tpSnapshot);
            this.tcDataAcq.Controls.Add(this.tpSoft);
            this.tcDataAcq.Dock = System.Windows.Forms.DockStyle.Right;
            this.tcDataAcq.Name = "tcDataAcq";
            this.tcDataAcq.Size = new System.Drawing.Size(300, 300);
            // 
            // tpSnapshot
            // 
            this.tpSnapshot.Controls.Add(this.gvSnapshot);
            this.tpSnapshot.Controls.Add(this.gvND);
            this.tpSnapshot.Controls.Add(this.lbChlCpFile);
            this.tpSnapshot.Controls.Add(this.btnRefresh);
            this.tpSnapshot.Name = "tpSnapshot";
            this.btnRefresh.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnRefresh.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(292, 26);
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            this.lbChlCpFile.AutoEllipsis = true;
            this.lbChlCpFile.Dock = System.Windows.Forms.DockStyle.Top;
            this.lbChlCpFile.Name = "lbChlCpFile";
            this.lbChlCpFile.Size = new System.Drawing.Size(292, 20);
            this.gvND.AllowUserToAddRows = false;
            this.gvND.AllowUserToDeleteRows = false;
            this.gvND.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clmTimeA, this.clmTimeB, this.clmValue});
            this.gvND.Dock = System.Windows.Forms.DockStyle.Top;
            this.gvND.Name = "gvND";
            this.gvND.RowHeadersWidth = 60;
            this.gvND.Size = new System.Drawing.Size(292, 72);
            this.clmTimeA.Name = "clmTimeA";
            this.clmTimeA.Width = 60;
            this.clmTimeB.Name = "clmTimeB";
            this.clmTimeB.Width = 60;
            this.clmValue.Name = "clmValue";
            this.clmValue.ReadOnly = true;
            this.clmValue.Width = 100;
            this.gvSnapshot.AllowUserToAddRows = false;
            this.gvSnapshot.AllowUserToDeleteRows = false;
            this.gvSnapshot.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clmssRT, this.clmssName, this.clmssArea});
            this.gvSnapshot.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gvSnapshot.Name = "gvSnapshot";
            this.gvSnapshot.ReadOnly = true;
            this.clmssRT.Name = "clmssRT";
            this.clmssRT.Width = 60;
            this.clmssName.Name = "clmssName";
            this.clmssName.Width = 90;
            this.clmssArea.Name = "clmssArea";
            this.clmssArea.Width = 90;
            // 
            // tpSoft
            // 
            this.tpSoft.Controls.Add(this.gbFracColl);
            this.tpSoft.Controls.Add(this.gbTotalControl);
            this.tpSoft.Name = "tpSoft";
            this.gbTotalControl.Controls.Add(this.cbTotalControl);
            this.gbTotalControl.Controls.Add(this.lbtcTotal);
            this.gbTotalControl.Controls.Add(this.tbtcTotal);
            this.gbTotalControl.Controls.Add(this.btntcReset);
            this.gbTotalControl.Controls.Add(this.lbtcFlow);
            this.gbTotalControl.Controls.Add(this.lbtcWarn);
            this.gbTotalControl.Controls.Add(this.tbtcWarn);
            this.gbTotalControl.Controls.Add(this.lbtcStop);
            this.gbTotalControl.Controls.Add(this.tbtcStop);
            this.gbTotalControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbTotalControl.Name = "gbTotalControl";
            this.gbTotalControl.Size = new System.Drawing.Size(292, 110);
            this.cbTotalControl.AutoSize = true;
            this.cbTotalControl.Location = new System.Drawing.Point(8, 0);
            this.cbTotalControl.Name = "cbTotalControl";
            this.lbtcTotal.AutoSize = true;
            this.lbtcTotal.Location = new System.Drawing.Point(8, 24);
            this.lbtcTotal.Name = "lbtcTotal";
            this.tbtcTotal.Location = new System.Drawing.Point(110, 21);
            this.tbtcTotal.Name = "tbtcTotal";
            this.tbtcTotal.Size = new System.Drawing.Size(70, 21);
            this.btntcReset.Location = new System.Drawing.Point(186, 20);
            this.btntcReset.Name = "btntcReset";
            this.btntcReset.Size = new System.Drawing.Size(60, 23);
            this.lbtcFlow.AutoSize = true;
            this.lbtcFlow.Location = new System.Drawing.Point(110, 48);
            this.lbtcFlow.Name = "lbtcFlow";
            this.lbtcWarn.AutoSize = true;
            this.lbtcWarn.Location = new System.Drawing.Point(8, 68);
            this.lbtcWarn.Name = "lbtcWarn";
            this.tbtcWarn.Location = new System.Drawing.Point(110, 65);
            this.tbtcWarn.Name = "tbtcWarn";
            this.tbtcWarn.Size = new System.Drawing.Size(70, 21);
            this.lbtcStop.AutoSize = true;
            this.lbtcStop.Location = new System.Drawing.Point(8, 90);
            this.lbtcStop.Name = "lbtcStop";
            this.tbtcStop.Location = new System.Drawing.Point(110, 87);
            this.tbtcStop.Name = "tbtcStop";
            this.tbtcStop.Size = new System.Drawing.Size(70, 21);
            this.gbFracColl.Controls.Add(this.cbFracColl);
            this.gbFracColl.Controls.Add(this.gvFracColl);
            this.gbFracColl.Controls.Add(this.lbfcDtcWidth);
            this.gbFracColl.Controls.Add(this.tbfcDtcWidth);
            this.gbFracColl.Controls.Add(this.lbfcConfirm_mV);
            this.gbFracColl.Controls.Add(this.tbfcConfirm_mV);
            this.gbFracColl.Controls.Add(this.lbfcConfirm_min);
            this.gbFracColl.Controls.Add(this.tbfcConfirm_min);
            this.gbFracColl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbFracColl.Name = "gbFracColl";
            this.cbFracColl.AutoSize = true;
            this.cbFracColl.Location = new System.Drawing.Point(8, 0);
            this.cbFracColl.Name = "cbFracColl";
            this.gvFracColl.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clmfcStartTime, this.clmfcEndTime});
            this.gvFracColl.Location = new System.Drawing.Point(8, 20);
            this.gvFracColl.Name = "gvFracColl";
            this.gvFracColl.Size = new System.Drawing.Size(276, 120);
            this.clmfcStartTime.Name = "clmfcStartTime";
            this.clmfcEndTime.Name = "clmfcEndTime";
            this.lbfcDtcWidth.AutoSize = true;
            this.lbfcDtcWidth.Location = new System.Drawing.Point(8, 149);
            this.lbfcDtcWidth.Name = "lbfcDtcWidth";
            this.tbfcDtcWidth.Location = new System.Drawing.Point(150, 146);
            this.tbfcDtcWidth.Name = "tbfcDtcWidth";
            this.tbfcDtcWidth.Size = new System.Drawing.Size(70, 21);
            this.lbfcConfirm_mV.AutoSize = true;
            this.lbfcConfirm_mV.Location = new System.Drawing.Point(8, 175);
            this.lbfcConfirm_mV.Name = "lbfcConfirm_mV";
            this.tbfcConfirm_mV.Location = new System.Drawing.Point(150, 172);
            this.tbfcConfirm_mV.Name = "tbfcConfirm_mV";
            this.tbfcConfirm_mV.Size = new System.Drawing.Size(70, 21);
            this.lbfcConfirm_min.AutoSize = true;
            this.lbfcConfirm_min.Location = new System.Drawing.Point(8, 201);
            this.lbfcConfirm_min.Name = "lbfcConfirm_min";
            this.tbfcConfirm_min.Location = new System.Drawing.Point(150, 198);
            this.tbfcConfirm_min.Name = "tbfcConfirm_min";
            this.tbfcConfirm_min.Size = new System.Drawing.Size(70, 21);
            // 
            // flpFromTo
            // 
            this.flpFromTo.Controls.Add(this.lbTimeFrom);
            this.flpFromTo.Controls.Add(this.tbTimeFrom);
            this.flpFromTo.Controls.Add(this.lbTimeTo);
            this.flpFromTo.Controls.Add(this.tbTimeTo);
            this.flpFromTo.Controls.Add(this.lbSignalFrom);
            this.flpFromTo.Controls.Add(this.tbSignalFrom);
            this.flpFromTo.Controls.Add(this.lbSignalTo);
            this.flpFromTo.Controls.Add(this.tbSignalTo);
            this.flpFromTo.Controls.Add(this.lbAuxStyle);
            this.flpFromTo.Dock = System.Windows.Forms.DockStyle.Top;
            this.flpFromTo.Name = "flpFromTo";
            this.flpFromTo.Size = new System.Drawing.Size(790, 26);
            this.flpFromTo.WrapContents = false;
            this.lbTimeFrom.AutoSize = true;
            this.lbTimeFrom.Margin = new System.Windows.Forms.Padding(3, 6, 0, 0);
            this.lbTimeFrom.Name = "lbTimeFrom";
            this.tbTimeFrom.Name = "tbTimeFrom";
            this.tbTimeFrom.Size = new System.Drawing.Size(60, 21);
            this.tbTimeFrom.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbFromTo_KeyDown);
            this.tbTimeFrom.DoubleClick += new System.EventHandler(this.tbFromTo_DoubleClick);
            this.lbTimeTo.AutoSize = true;
            this.lbTimeTo.Margin = new System.Windows.Forms.Padding(3, 6, 0, 0);
            this.lbTimeTo.Name = "lbTimeTo";
            this.tbTimeTo.Name = "tbTimeTo";
            this.tbTimeTo.Size = new System.Drawing.Size(60, 21);
            this.tbTimeTo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbFromTo_KeyDown);
            this.tbTimeTo.DoubleClick += new System.EventHandler(this.tbFromTo_DoubleClick);
            this.lbSignalFrom.AutoSize = true;
            this.lbSignalFrom.Margin = new System.Windows.Forms.Padding(3, 6, 0, 0);
            this.lbSignalFrom.Name = "lbSignalFrom";
            this.tbSignalFrom.Name = "tbSignalFrom";
            this.tbSignalFrom.Size = new System.Drawing.Size(60, 21);
            this.tbSignalFrom.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbFromTo_KeyDown);
            this.tbSignalFrom.DoubleClick += new System.EventHandler(this.tbFromTo_DoubleClick);
            this.lbSignalTo.AutoSize = true;
            this.lbSignalTo.Margin = new System.Windows.Forms.Padding(3, 6, 0, 0);
            this.lbSignalTo.Name = "lbSignalTo";
            this.tbSignalTo.Name = "tbSignalTo";
            this.tbSignalTo.Size = new System.Drawing.Size(60, 21);
            this.tbSignalTo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbFromTo_KeyDown);
            this.tbSignalTo.DoubleClick += new System.EventHandler(this.tbFromTo_DoubleClick);
            this.lbAuxStyle.AutoSize = true;
            this.lbAuxStyle.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lbAuxStyle.ForeColor = System.Drawing.Color.Blue;
            this.lbAuxStyle.Margin = new System.Windows.Forms.Padding(12, 6, 0, 0);
            this.lbAuxStyle.Name = "lbAuxStyle";
            this.lbAuxStyle.Click += new System.EventHandler(this.lbAuxStyle_Click);
            // 
            // tsDataAcq
            // 
            this.tsDataAcq.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsDataAcq.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbtnShowStyle, this.toolStripSeparator6, this.btnDaVis});
            this.tsDataAcq.Name = "tsDataAcq";
            this.tsbtnShowStyle.Name = "tsbtnShowStyle";
            this.tsbtnShowStyle.Click += new System.EventHandler(this.tsbtnShowStyle_Click);
            this.btnDaVis.Name = "btnDaVis";
            this.btnDaVis.Click += new System.EventHandler(this.btnDaVis_Click);
            // 
            // tpWaveScan
            // 
            this.tpWaveScan.Controls.Add(this.spWaveScan);
            this.tpWaveScan.Controls.Add(this.tsWaveScan);
            this.tpWaveScan.Name = "tpWaveScan";
            this.spWaveScan.Dock = System.Windows.Forms.DockStyle.Fill;
            this.spWaveScan.Name = "spWaveScan";
            this.tsWaveScan.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsWaveScan.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.slbwsStart, this.stbwsStart, this.slbwsEnd, this.stbwsEnd, this.slbwsStep, this.stbwsStep,
            this.toolStripSeparator7, this.sbtnwsStart, this.sbtnwsStop});
            this.tsWaveScan.Name = "tsWaveScan";
            this.slbwsStart.Name = "slbwsStart";
            this.stbwsStart.Name = "stbwsStart";
            this.stbwsStart.Size = new System.Drawing.Size(50, 25);
            this.slbwsEnd.Name = "slbwsEnd";
            this.stbwsEnd.Name = "stbwsEnd";
            this.stbwsEnd.Size = new System.Drawing.Size(50, 25);
            this.slbwsStep.Name = "slbwsStep";
            this.stbwsStep.Name = "stbwsStep";
            this.stbwsStep.Size = new System.Drawing.Size(50, 25);
            this.sbtnwsStart.Name = "sbtnwsStart";
            this.sbtnwsStart.Click += new System.EventHandler(this.btnWaveScan_Click);
            this.sbtnwsStop.Name = "sbtnwsStop";
            this.sbtnwsStop.Click += new System.EventHandler(this.btnWaveScan_Click);
            // 
            // tpInsConfig
            // 
            this.tpInsConfig.Controls.Add(this.tcInsConfig);
            this.tpInsConfig.Name = "tpInsConfig";
            this.tcInsConfig.Controls.Add(this.tpIcInfo);
            this.tcInsConfig.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcInsConfig.Name = "tcInsConfig";
            this.tpIcInfo.Controls.Add(this.pnlIcInfo);
            this.tpIcInfo.Name = "tpIcInfo";
            this.pnlIcInfo.AutoScroll = true;
            this.pnlIcInfo.Controls.Add(this.lbDescript);
            this.pnlIcInfo.Controls.Add(this.tbDescript);
            this.pnlIcInfo.Controls.Add(this.lbColumn);
            this.pnlIcInfo.Controls.Add(this.tbColumn);
            this.pnlIcInfo.Controls.Add(this.lbMobilePhase);
            this.pnlIcInfo.Controls.Add(this.tbMobilePhase);
            this.pnlIcInfo.Controls.Add(this.lbFlowRate);
            this.pnlIcInfo.Controls.Add(this.tbFlowRate);
            this.pnlIcInfo.Controls.Add(this.lbPressure);
            this.pnlIcInfo.Controls.Add(this.tbPressure);
            this.pnlIcInfo.Controls.Add(this.lbDetect);
            this.pnlIcInfo.Controls.Add(this.tbDetect);
            this.pnlIcInfo.Controls.Add(this.lbTemperature);
            this.pnlIcInfo.Controls.Add(this.tbTemperature);
            this.pnlIcInfo.Controls.Add(this.lbComment);
            this.pnlIcInfo.Controls.Add(this.tbComment);
            this.pnlIcInfo.Controls.Add(this.lbInsConfigStatus);
            this.pnlIcInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlIcInfo.Name = "pnlIcInfo";
            this.pnlIcInfo.EnabledChanged += new System.EventHandler(this.pnlIcInfo_EnabledChanged);
            this.lbDescript.AutoSize = true;
            this.lbDescript.Location = new System.Drawing.Point(8, 11);
            this.lbDescript.Name = "lbDescript";
            this.tbDescript.Location = new System.Drawing.Point(120, 8);
            this.tbDescript.Name = "tbDescript";
            this.tbDescript.Size = new System.Drawing.Size(360, 21);
            this.lbColumn.AutoSize = true;
            this.lbColumn.Location = new System.Drawing.Point(8, 39);
            this.lbColumn.Name = "lbColumn";
            this.tbColumn.Location = new System.Drawing.Point(120, 36);
            this.tbColumn.Name = "tbColumn";
            this.tbColumn.Size = new System.Drawing.Size(360, 21);
            this.lbMobilePhase.AutoSize = true;
            this.lbMobilePhase.Location = new System.Drawing.Point(8, 67);
            this.lbMobilePhase.Name = "lbMobilePhase";
            this.tbMobilePhase.Location = new System.Drawing.Point(120, 64);
            this.tbMobilePhase.Name = "tbMobilePhase";
            this.tbMobilePhase.Size = new System.Drawing.Size(360, 21);
            this.lbFlowRate.AutoSize = true;
            this.lbFlowRate.Location = new System.Drawing.Point(8, 95);
            this.lbFlowRate.Name = "lbFlowRate";
            this.tbFlowRate.Location = new System.Drawing.Point(120, 92);
            this.tbFlowRate.Name = "tbFlowRate";
            this.tbFlowRate.Size = new System.Drawing.Size(360, 21);
            this.lbPressure.AutoSize = true;
            this.lbPressure.Location = new System.Drawing.Point(8, 123);
            this.lbPressure.Name = "lbPressure";
            this.tbPressure.Location = new System.Drawing.Point(120, 120);
            this.tbPressure.Name = "tbPressure";
            this.tbPressure.Size = new System.Drawing.Size(360, 21);
            this.lbDetect.AutoSize = true;
            this.lbDetect.Location = new System.Drawing.Point(8, 151);
            this.lbDetect.Name = "lbDetect";
            this.tbDetect.Location = new System.Drawing.Point(120, 148);
            this.tbDetect.Name = "tbDetect";
            this.tbDetect.Size = new System.Drawing.Size(360, 21);
            this.lbTemperature.AutoSize = true;
            this.lbTemperature.Location = new System.Drawing.Point(8, 179);
            this.lbTemperature.Name = "lbTemperature";
            this.tbTemperature.Location = new System.Drawing.Point(120, 176);
            this.tbTemperature.Name = "tbTemperature";
            this.tbTemperature.Size = new System.Drawing.Size(360, 21);
            this.lbComment.AutoSize = true;
            this.lbComment.Location = new System.Drawing.Point(8, 207);
            this.lbComment.Name = "lbComment";
            this.tbComment.Location = new System.Drawing.Point(120, 204);
            this.tbComment.Multiline = true;
            this.tbComment.Name = "tbComment";
            this.tbComment.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbComment.Size = new System.Drawing.Size(360, 60);
            this.lbInsConfigStatus.AutoSize = true;
            this.lbInsConfigStatus.ForeColor = System.Drawing.Color.Red;
            this.lbInsConfigStatus.Location = new System.Drawing.Point(8, 274);
            this.lbInsConfigStatus.Name = "lbInsConfigStatus";
            // 
            // tpDevMonitor
            // 
            this.tpDevMonitor.Controls.Add(this.tcDevMonitor);
            this.tpDevMonitor.Name = "tpDevMonitor";
            this.tcDevMonitor.Controls.Add(this.tpInfo);
            this.tcDevMonitor.Controls.Add(this.tpPump);
            this.tcDevMonitor.Controls.Add(this.tpDetector);
            this.tcDevMonitor.Controls.Add(this.tpItems);
            this.tcDevMonitor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcDevMonitor.Name = "tcDevMonitor";
            this.tpInfo.Controls.Add(this.gvInfo);
            this.tpInfo.Name = "tpInfo";
            this.gvInfo.AllowUserToAddRows = false;
            this.gvInfo.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clmifCompound, this.clmifFlow});
            this.gvInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gvInfo.Name = "gvInfo";
            this.clmifCompound.Name = "clmifCompound";
            this.clmifFlow.Name = "clmifFlow";
            this.tpPump.Controls.Add(this.gvdmPump);
            this.tpPump.Name = "tpPump";
            this.gvdmPump.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clmpmPistonW, this.clmpmPiston, this.clmpmPistonS, this.clmpmSealW, this.clmpmSeal, this.clmpmSealS,
            this.clmpmChkValveW, this.clmpmChkValve, this.clmpmChkValveS});
            this.gvdmPump.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gvdmPump.Name = "gvdmPump";
            this.gvdmPump.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gvdm_CellClick);
            this.clmpmPistonW.Name = "clmpmPistonW";
            this.clmpmPiston.Name = "clmpmPiston";
            this.clmpmPistonS.Name = "clmpmPistonS";
            this.clmpmSealW.Name = "clmpmSealW";
            this.clmpmSeal.Name = "clmpmSeal";
            this.clmpmSealS.Name = "clmpmSealS";
            this.clmpmChkValveW.Name = "clmpmChkValveW";
            this.clmpmChkValve.Name = "clmpmChkValve";
            this.clmpmChkValveS.Name = "clmpmChkValveS";
            this.tpDetector.Controls.Add(this.gvdmDetector);
            this.tpDetector.Name = "tpDetector";
            this.gvdmDetector.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clmdtcLgtTimeW, this.clmdtcLgtTime, this.clmdtcLgtTimeS});
            this.gvdmDetector.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gvdmDetector.Name = "gvdmDetector";
            this.gvdmDetector.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gvdm_CellClick);
            this.clmdtcLgtTimeW.Name = "clmdtcLgtTimeW";
            this.clmdtcLgtTime.Name = "clmdtcLgtTime";
            this.clmdtcLgtTimeS.Name = "clmdtcLgtTimeS";
            this.tpItems.Controls.Add(this.gbColumn);
            this.tpItems.Controls.Add(this.gbSampleValve);
            this.tpItems.Name = "tpItems";
            this.gbSampleValve.Controls.Add(this.lbsvTimes);
            this.gbSampleValve.Controls.Add(this.lbsvTimesV);
            this.gbSampleValve.Controls.Add(this.btnsvReset);
            this.gbSampleValve.Location = new System.Drawing.Point(8, 8);
            this.gbSampleValve.Name = "gbSampleValve";
            this.gbSampleValve.Size = new System.Drawing.Size(300, 56);
            this.lbsvTimes.AutoSize = true;
            this.lbsvTimes.Location = new System.Drawing.Point(8, 24);
            this.lbsvTimes.Name = "lbsvTimes";
            this.lbsvTimesV.AutoSize = true;
            this.lbsvTimesV.Location = new System.Drawing.Point(120, 24);
            this.lbsvTimesV.Name = "lbsvTimesV";
            this.lbsvTimesV.Text = "0";
            this.btnsvReset.Location = new System.Drawing.Point(216, 19);
            this.btnsvReset.Name = "btnsvReset";
            this.btnsvReset.Size = new System.Drawing.Size(75, 23);
            this.btnsvReset.Click += new System.EventHandler(this.btnReset_Click);
            this.gbColumn.Controls.Add(this.lbclmTimeW);
            this.gbColumn.Controls.Add(this.lbclmTimeWV);
            this.gbColumn.Controls.Add(this.lbclmTime);
            this.gbColumn.Controls.Add(this.lbclmTimeV);
            this.gbColumn.Controls.Add(this.btnclmReset);
            this.gbColumn.Location = new System.Drawing.Point(8, 72);
            this.gbColumn.Name = "gbColumn";
            this.gbColumn.Size = new System.Drawing.Size(300, 76);
            this.lbclmTimeW.AutoSize = true;
            this.lbclmTimeW.Location = new System.Drawing.Point(8, 24);
            this.lbclmTimeW.Name = "lbclmTimeW";
            this.lbclmTimeWV.AutoSize = true;
            this.lbclmTimeWV.Location = new System.Drawing.Point(120, 24);
            this.lbclmTimeWV.Name = "lbclmTimeWV";
            this.lbclmTimeWV.Text = "00:00:00";
            this.lbclmTime.AutoSize = true;
            this.lbclmTime.Location = new System.Drawing.Point(8, 48);
            this.lbclmTime.Name = "lbclmTime";
            this.lbclmTimeV.AutoSize = true;
            this.lbclmTimeV.Location = new System.Drawing.Point(120, 48);
            this.lbclmTimeV.Name = "lbclmTimeV";
            this.lbclmTimeV.Text = "00:00:00";
            this.btnclmReset.Location = new System.Drawing.Point(216, 43);
            this.btnclmReset.Name = "btnclmReset";
            this.btnclmReset.Size = new System.Drawing.Size(75, 23);
            this.btnclmReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsslbExplain});
            this.statusStrip1.Name = "statusStrip1";
            this.tsslbExplain.Name = "tsslbExplain";
            this.tsslbExplain.Spring = true;
            this.tsslbExplain.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cmsChl
            // 
            this.cmsChl.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.michlSetBkChm, this.michlResetBkChm});
            this.cmsChl.Name = "cmsChl";
            this.michlSetBkChm.Name = "michlSetBkChm";
            this.michlSetBkChm.Click += new System.EventHandler(this.cmsChl_Click);
            this.michlResetBkChm.Name = "michlResetBkChm";
            this.michlResetBkChm.Click += new System.EventHandler(this.cmsChl_Click);
            // 
            // cmsWaveScan
            // 
            this.cmsWaveScan.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miwsOpenFile, this.miwsClearOthers, this.toolStripSeparator8, this.miwsExport});
            this.cmsWaveScan.Name = "cmsWaveScan";
            this.cmsWaveScan.Opening += new System.ComponentModel.CancelEventHandler(this.cmsWaveScan_Opening);
            this.miwsOpenFile.Name = "miwsOpenFile";
            this.miwsOpenFile.Click += new System.EventHandler(this.miWaveScan_Click);
            this.miwsClearOthers.Name = "miwsClearOthers";
            this.miwsClearOthers.Click += new System.EventHandler(this.miWaveScan_Click);
            this.miwsExport.Name = "miwsExport";
            this.miwsExport.Click += new System.EventHandler(this.miWaveScan_Click);
            // 
            // tmrInstru
            // 
            this.tmrInstru.Interval = 500;
            this.tmrInstru.Tick += new System.EventHandler(this.tmrInstru_Tick);
            // 
            // tmrInsPanel
            // 
            this.tmrInsPanel.Enabled = true;
            this.tmrInsPanel.Interval = 500;
            this.tmrInsPanel.Tick += new System.EventHandler(this.tmrInsPanel_Tick);
            // 
            // InstruWin
            // 
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Controls.Add(this.tcInstruWin);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.pnlInstruWin);
            this.Controls.Add(this.p3);
            this.Controls.Add(this.tsAnalyse);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip1);
            this.KeyPreview = true;
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "InstruWin";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FmClosing);
            this.Load += new System.EventHandler(this.InstruWin_Load);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.tsAnalyse.ResumeLayout(false);
            this.tsAnalyse.PerformLayout();
            this.tsFile.ResumeLayout(false);
            this.tsFile.PerformLayout();
            this.pnlInsConfig.ResumeLayout(false);
            this.p3.ResumeLayout(false);
            this.p3.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.tpSampleList.ResumeLayout(false);
            this.pnlChannel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gvSnapshot)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvND)).EndInit();
            this.tpSnapshot.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gvFracColl)).EndInit();
            this.gbFracColl.ResumeLayout(false);
            this.gbFracColl.PerformLayout();
            this.gbTotalControl.ResumeLayout(false);
            this.gbTotalControl.PerformLayout();
            this.tpSoft.ResumeLayout(false);
            this.tcDataAcq.ResumeLayout(false);
            this.flpFromTo.ResumeLayout(false);
            this.flpFromTo.PerformLayout();
            this.tsDataAcq.ResumeLayout(false);
            this.tsDataAcq.PerformLayout();
            this.tpDataAcq.ResumeLayout(false);
            this.tpDataAcq.PerformLayout();
            this.tsWaveScan.ResumeLayout(false);
            this.tsWaveScan.PerformLayout();
            this.tpWaveScan.ResumeLayout(false);
            this.tpWaveScan.PerformLayout();
            this.pnlIcInfo.ResumeLayout(false);
            this.pnlIcInfo.PerformLayout();
            this.tpIcInfo.ResumeLayout(false);
            this.tcInsConfig.ResumeLayout(false);
            this.tpInsConfig.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gvInfo)).EndInit();
            this.tpInfo.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gvdmPump)).EndInit();
            this.tpPump.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gvdmDetector)).EndInit();
            this.tpDetector.ResumeLayout(false);
            this.gbSampleValve.ResumeLayout(false);
            this.gbSampleValve.PerformLayout();
            this.gbColumn.ResumeLayout(false);
            this.gbColumn.PerformLayout();
            this.tpItems.ResumeLayout(false);
            this.tcDevMonitor.ResumeLayout(false);
            this.tpDevMonitor.ResumeLayout(false);
            this.tcInstruWin.ResumeLayout(false);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.cmsChl.ResumeLayout(false);
            this.cmsWaveScan.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem miFile;
        private System.Windows.Forms.ToolStripMenuItem miFiDisOption;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem miFiExit;
        private System.Windows.Forms.ToolStripMenuItem miAnalyse;
        private System.Windows.Forms.ToolStripMenuItem miAlyInject;
        private System.Windows.Forms.ToolStripMenuItem miAlyStop;
        private System.Windows.Forms.ToolStripMenuItem miAlyAbort;
        private System.Windows.Forms.ToolStripMenuItem miView;
        private System.Windows.Forms.ToolStripMenuItem miVwTopMost;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem miVwExtHorz;
        private System.Windows.Forms.ToolStripMenuItem miVwFixHorz;
        private System.Windows.Forms.ToolStripMenuItem miVwNoChgHorz;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem miVwMaxVert;
        private System.Windows.Forms.ToolStripMenuItem miVw2ndVert;
        private System.Windows.Forms.ToolStripMenuItem miVwNoChgVert;
        private System.Windows.Forms.ToolStripMenuItem miHelp;
        private System.Windows.Forms.ToolStripMenuItem miHpHelp;
        private System.Windows.Forms.ToolStrip tsAnalyse;
        private System.Windows.Forms.ToolStripButton btnAlyInject;
        private System.Windows.Forms.ToolStripButton btnAlyStop;
        private System.Windows.Forms.ToolStripButton btnAlyAbort;
        private System.Windows.Forms.Panel p3;
        private System.Windows.Forms.ToolStrip tsFile;
        private System.Windows.Forms.ToolStripButton btnsiNew;
        private System.Windows.Forms.ToolStripButton btnsiOpen;
        private System.Windows.Forms.ToolStripButton btnsiSave;
        private System.Windows.Forms.ToolStripButton btnsiSaveas;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton btnsiPreview;
        private System.Windows.Forms.ToolStripButton btnsiPrint;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripButton btnFiDisOption;
        private System.Windows.Forms.Panel pnlInsConfig;
        private System.Windows.Forms.Button btnSend;
        private System.Windows.Forms.Button btnInsConfigSave;
        private System.Windows.Forms.Button btnInsConfigQuery;
        private System.Windows.Forms.Label lbInsConfigFile;
        private System.Windows.Forms.Panel pnlInstruWin;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.TabControl tcInstruWin;
        private System.Windows.Forms.TabPage tpSampleList;
        private System.Windows.Forms.Panel pnlAutoSampler;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lbSaveDir;
        internal System.Windows.Forms.TextBox tbSaveDir;
        private System.Windows.Forms.Button btnSaveDir;
        private System.Windows.Forms.TabPage tpDataAcq;
        private System.Windows.Forms.Panel pnlChannel;
        private System.Windows.Forms.TabControl tcChnl;
        private BELRARIA.Instrument.ChnlPanel chnlPanel;
        private System.Windows.Forms.TabControl tcDataAcq;
        private System.Windows.Forms.TabPage tpSnapshot;
        private HardCtrl.MyGridView gvSnapshot;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmssRT;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmssName;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmssArea;
        private HardCtrl.MyGridView gvND;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmTimeA;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmTimeB;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmValue;
        private System.Windows.Forms.Label lbChlCpFile;
        private System.Windows.Forms.Button btnRefresh;
        private System.Windows.Forms.TabPage tpSoft;
        private System.Windows.Forms.GroupBox gbFracColl;
        private System.Windows.Forms.CheckBox cbFracColl;
        private HardCtrl.MyGridView gvFracColl;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmfcStartTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmfcEndTime;
        private System.Windows.Forms.Label lbfcDtcWidth;
        private System.Windows.Forms.TextBox tbfcDtcWidth;
        private System.Windows.Forms.Label lbfcConfirm_mV;
        private System.Windows.Forms.TextBox tbfcConfirm_mV;
        private System.Windows.Forms.Label lbfcConfirm_min;
        private System.Windows.Forms.TextBox tbfcConfirm_min;
        private System.Windows.Forms.GroupBox gbTotalControl;
        private System.Windows.Forms.CheckBox cbTotalControl;
        private System.Windows.Forms.Label lbtcTotal;
        private System.Windows.Forms.TextBox tbtcTotal;
        private System.Windows.Forms.Button btntcReset;
        private System.Windows.Forms.Label lbtcFlow;
        private System.Windows.Forms.Label lbtcWarn;
        private System.Windows.Forms.TextBox tbtcWarn;
        private System.Windows.Forms.Label lbtcStop;
        private System.Windows.Forms.TextBox tbtcStop;
        private System.Windows.Forms.FlowLayoutPanel flpFromTo;
        private System.Windows.Forms.Label lbTimeFrom;
        private System.Windows.Forms.TextBox tbTimeFrom;
        private System.Windows.Forms.Label lbTimeTo;
        private System.Windows.Forms.TextBox tbTimeTo;
        private System.Windows.Forms.Label lbSignalFrom;
        private System.Windows.Forms.TextBox tbSignalFrom;
        private System.Windows.Forms.Label lbSignalTo;
        private System.Windows.Forms.TextBox tbSignalTo;
        private System.Windows.Forms.Label lbAuxStyle;
        private System.Windows.Forms.ToolStrip tsDataAcq;
        private System.Windows.Forms.ToolStripButton tsbtnShowStyle;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripButton btnDaVis;
        private System.Windows.Forms.TabPage tpWaveScan;
        private BELRARIA.Instrument.ScanPanel spWaveScan;
        private System.Windows.Forms.ToolStrip tsWaveScan;
        private System.Windows.Forms.ToolStripLabel slbwsStart;
        private System.Windows.Forms.ToolStripTextBox stbwsStart;
        private System.Windows.Forms.ToolStripLabel slbwsEnd;
        private System.Windows.Forms.ToolStripTextBox stbwsEnd;
        private System.Windows.Forms.ToolStripLabel slbwsStep;
        private System.Windows.Forms.ToolStripTextBox stbwsStep;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripButton sbtnwsStart;
        private System.Windows.Forms.ToolStripButton sbtnwsStop;
        private System.Windows.Forms.TabPage tpInsConfig;
        private System.Windows.Forms.TabControl tcInsConfig;
        private System.Windows.Forms.TabPage tpIcInfo;
        private System.Windows.Forms.Panel pnlIcInfo;
        private System.Windows.Forms.Label lbDescript;
        private System.Windows.Forms.TextBox tbDescript;
        private System.Windows.Forms.Label lbColumn;
        private System.Windows.Forms.TextBox tbColumn;
        private System.Windows.Forms.Label lbMobilePhase;
        private System.Windows.Forms.TextBox tbMobilePhase;
        private System.Windows.Forms.Label lbFlowRate;
        private System.Windows.Forms.TextBox tbFlowRate;
        private System.Windows.Forms.Label lbPressure;
        private System.Windows.Forms.TextBox tbPressure;
        private System.Windows.Forms.Label lbDetect;
        private System.Windows.Forms.TextBox tbDetect;
        private System.Windows.Forms.Label lbTemperature;
        private System.Windows.Forms.TextBox tbTemperature;
        private System.Windows.Forms.Label lbComment;
        private System.Windows.Forms.TextBox tbComment;
        private System.Windows.Forms.Label lbInsConfigStatus;
        private System.Windows.Forms.TabPage tpDevMonitor;
        private System.Windows.Forms.TabControl tcDevMonitor;
        private System.Windows.Forms.TabPage tpInfo;
        private HardCtrl.MyGridView gvInfo;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmifCompound;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmifFlow;
        private System.Windows.Forms.TabPage tpPump;
        private HardCtrl.MyGridView gvdmPump;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmpmPistonW;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmpmPiston;
        private System.Windows.Forms.DataGridViewButtonColumn clmpmPistonS;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmpmSealW;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmpmSeal;
        private System.Windows.Forms.DataGridViewButtonColumn clmpmSealS;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmpmChkValveW;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmpmChkValve;
        private System.Windows.Forms.DataGridViewButtonColumn clmpmChkValveS;
        private System.Windows.Forms.TabPage tpDetector;
        private HardCtrl.MyGridView gvdmDetector;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmdtcLgtTimeW;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmdtcLgtTime;
        private System.Windows.Forms.DataGridViewButtonColumn clmdtcLgtTimeS;
        private System.Windows.Forms.TabPage tpItems;
        private System.Windows.Forms.GroupBox gbColumn;
        private System.Windows.Forms.Label lbclmTimeW;
        private System.Windows.Forms.Label lbclmTimeWV;
        private System.Windows.Forms.Label lbclmTime;
        private System.Windows.Forms.Label lbclmTimeV;
        private System.Windows.Forms.Button btnclmReset;
        private System.Windows.Forms.GroupBox gbSampleValve;
        private System.Windows.Forms.Label lbsvTimes;
        private System.Windows.Forms.Label lbsvTimesV;
        private System.Windows.Forms.Button btnsvReset;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel tsslbExplain;
        private System.Windows.Forms.ContextMenuStrip cmsChl;
        private System.Windows.Forms.ToolStripMenuItem michlSetBkChm;
        private System.Windows.Forms.ToolStripMenuItem michlResetBkChm;
        private System.Windows.Forms.ContextMenuStrip cmsWaveScan;
        private System.Windows.Forms.ToolStripMenuItem miwsOpenFile;
        private System.Windows.Forms.ToolStripMenuItem miwsClearOthers;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripMenuItem miwsExport;
        private System.Windows.Forms.Timer tmrInstru;
        private System.Windows.Forms.Timer tmrInsPanel;

        #region 其余字段（代码使用的普通字段）
        const int SJ_ENABLED = 0x8002;                  // 仪器通道使能通知消息
        Injection CurInj;                               // 当前进样行
        Signal refresh_signal;                          // 快照所处理的信号
        bool ss_over;                                   // 样品表文件是否读到结尾
        internal string vFile = "", vSampleID = "", vInsConfig = "";
        TimeSpan tsTmrInstru;
        SysVI.AuxStyle bd;
        DtcrMode be;
        float bg = float.NaN;
        InsConfig bh;
        // 打印游标
        int aux, ii, item, part, r;
        string strEx;
        GvHeaders[] ghSampleList;
        CtrlData[] icCDs;
        IInsConfigAuxDis[] ic_AuxDiss;
        // 文件对话框（首次使用时创建）
        OpenFileDialog ofdList, ofdInsConfig, ofdSpectrum, ofdBkChm;
        SaveFileDialog sfdList, sfdInsConfig;
        FolderBrowserDialog fbdList;
        #endregion
    }
}
