/*
 * A settings page for pumps, an optional valve and a gradient editor. ref_data moves values
 * between the controls and a PumpData object in either direction, and BatchCommand, Sample and
 * Analy turn the stored values into pump and valve commands. Each grid row is bound through its
 * Tag to one Pump from ctrls, and row index i is also the index into data.pmpSets, so grid order
 * and saved settings order go together. Pressures are kept in data.pmpSets in unit 0 and shown in
 * the grid in data.pressUnit, and updatePressUnit converts the cells and moves data.pressUnit so
 * the two stay in step. Init_GrdtTime0 and GrdtCmd turn either the first gradient row or the
 * per-pump flows into starting flows.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using HardCtrl;

namespace DalroLor {
    public class PumpPage : CtrlPage {
        /// <summary>
        /// Localised captions shared by every instance; the constructor replaces the designer texts
        /// with these.
        /// </summary>
        protected static DalroLorStrs strs = new DalroLorStrs();
        protected static log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent() {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle13 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle14 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle15 = new System.Windows.Forms.DataGridViewCellStyle();
            this.gvPumps = new HardCtrl.MyGridView();
            this.gbPressUnit = new System.Windows.Forms.GroupBox();
            this.rbpuKgf = new System.Windows.Forms.RadioButton();
            this.rbpuPsi = new System.Windows.Forms.RadioButton();
            this.rbpuBar = new System.Windows.Forms.RadioButton();
            this.rbpuMpa = new System.Windows.Forms.RadioButton();
            this.cbsvName = new System.Windows.Forms.CheckBox();
            this.cbsvVolumn = new System.Windows.Forms.CheckBox();
            this.cbsvFlow = new System.Windows.Forms.CheckBox();
            this.cbpmpPress = new System.Windows.Forms.CheckBox();
            this.cbpmpMinMax = new System.Windows.Forms.CheckBox();
            this.gbSolvent = new System.Windows.Forms.GroupBox();
            this.gbPump = new System.Windows.Forms.GroupBox();
            this.cbpmpStatus = new System.Windows.Forms.CheckBox();
            this.cbpmpFlow = new System.Windows.Forms.CheckBox();
            this.cbValve = new System.Windows.Forms.CheckBox();
            this.gbCorrect = new System.Windows.Forms.GroupBox();
            this.btnCorrSet = new System.Windows.Forms.Button();
            this.btnCorrView = new System.Windows.Forms.Button();
            this.lbCorrDView = new System.Windows.Forms.Label();
            this.lbCorrCView = new System.Windows.Forms.Label();
            this.lbCorrBView = new System.Windows.Forms.Label();
            this.lbCorrAView = new System.Windows.Forms.Label();
            this.tbCorrD = new System.Windows.Forms.TextBox();
            this.tbCorrC = new System.Windows.Forms.TextBox();
            this.tbCorrB = new System.Windows.Forms.TextBox();
            this.tbCorrA = new System.Windows.Forms.TextBox();
            this.lbCorrD = new System.Windows.Forms.Label();
            this.lbCorrC = new System.Windows.Forms.Label();
            this.lbCorrB = new System.Windows.Forms.Label();
            this.lbCorrA = new System.Windows.Forms.Label();
            this.flpPump = new System.Windows.Forms.FlowLayoutPanel();
            this.gbValve = new System.Windows.Forms.GroupBox();
            this.gbEnd = new System.Windows.Forms.GroupBox();
            this.rbEndStop = new System.Windows.Forms.RadioButton();
            this.rbEndInit = new System.Windows.Forms.RadioButton();
            this.rbEndKeep = new System.Windows.Forms.RadioButton();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmpmName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmpmFlow = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmpmPressMin = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmpmPressMax = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.grdt = new DalroLor.LcGradient();
            this.tpHardParas.SuspendLayout();
            this.tpShows.SuspendLayout();
            this.tabControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gvPumps)).BeginInit();
            this.gbPressUnit.SuspendLayout();
            this.gbSolvent.SuspendLayout();
            this.gbPump.SuspendLayout();
            this.gbCorrect.SuspendLayout();
            this.flpPump.SuspendLayout();
            this.gbValve.SuspendLayout();
            this.gbEnd.SuspendLayout();
            this.SuspendLayout();
            // 
            // tpHardParas
            // 
            this.tpHardParas.Controls.Add(this.gbEnd);
            this.tpHardParas.Controls.Add(this.gbCorrect);
            this.tpHardParas.Controls.Add(this.gvPumps);
            this.tpHardParas.Controls.Add(this.gbPressUnit);
            this.tpHardParas.Controls.Add(this.grdt);
            this.tpHardParas.Size = new System.Drawing.Size(1009, 357);
            // 
            // tpShows
            // 
            this.tpShows.Controls.Add(this.flpPump);
            this.tabControl1.Size = new System.Drawing.Size(1017, 387);
            // 
            // gvPumps
            // 
            this.gvPumps.AllowUserToAddRows = false;
            this.gvPumps.AllowUserToDeleteRows = false;
            this.gvPumps.AllowUserToResizeRows = false;
            this.gvPumps.BackgroundColor = System.Drawing.Color.AliceBlue;
            this.gvPumps.BorderStyle = System.Windows.Forms.BorderStyle.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Tahoma", 9F);
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gvPumps.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.gvPumps.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gvPumps.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clmpmName,
            this.clmpmFlow,
            this.clmpmPressMin,
            this.clmpmPressMax});
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Tahoma", 9F);
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.PaleTurquoise;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.gvPumps.DefaultCellStyle = dataGridViewCellStyle3;
            this.gvPumps.Location = new System.Drawing.Point(3, 3);
            this.gvPumps.Margin = new System.Windows.Forms.Padding(0);
            this.gvPumps.Name = "gvPumps";
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("Tahoma", 9F);
            dataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gvPumps.RowHeadersDefaultCellStyle = dataGridViewCellStyle5;
            this.gvPumps.RowHeadersVisible = false;
            this.gvPumps.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.gvPumps.RowTemplate.Height = 23;
            this.gvPumps.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.gvPumps.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gvPumps.ShowCellToolTips = false;
            this.gvPumps.Size = new System.Drawing.Size(271, 114);
            this.gvPumps.TabIndex = 7;
            // 
            // gbPressUnit
            // 
            this.gbPressUnit.Controls.Add(this.rbpuKgf);
            this.gbPressUnit.Controls.Add(this.rbpuPsi);
            this.gbPressUnit.Controls.Add(this.rbpuBar);
            this.gbPressUnit.Controls.Add(this.rbpuMpa);
            this.gbPressUnit.Location = new System.Drawing.Point(283, 3);
            this.gbPressUnit.Name = "gbPressUnit";
            this.gbPressUnit.Size = new System.Drawing.Size(96, 114);
            this.gbPressUnit.TabIndex = 14;
            this.gbPressUnit.TabStop = false;
            this.gbPressUnit.Text = "PressUnit";
            // 
            // rbpuKgf
            // 
            this.rbpuKgf.AutoSize = true;
            this.rbpuKgf.Location = new System.Drawing.Point(7, 81);
            this.rbpuKgf.Name = "rbpuKgf";
            this.rbpuKgf.Size = new System.Drawing.Size(63, 18);
            this.rbpuKgf.TabIndex = 1;
            this.rbpuKgf.Text = "kgf/cm2";
            this.rbpuKgf.UseVisualStyleBackColor = true;
            this.rbpuKgf.Click += new System.EventHandler(this.rbpu_Click);
            // 
            // rbpuPsi
            // 
            this.rbpuPsi.AutoSize = true;
            this.rbpuPsi.Location = new System.Drawing.Point(7, 59);
            this.rbpuPsi.Name = "rbpuPsi";
            this.rbpuPsi.Size = new System.Drawing.Size(39, 18);
            this.rbpuPsi.TabIndex = 0;
            this.rbpuPsi.Text = "psi";
            this.rbpuPsi.UseVisualStyleBackColor = true;
            this.rbpuPsi.Click += new System.EventHandler(this.rbpu_Click);
            // 
            // rbpuBar
            // 
            this.rbpuBar.AutoSize = true;
            this.rbpuBar.Location = new System.Drawing.Point(7, 19);
            this.rbpuBar.Name = "rbpuBar";
            this.rbpuBar.Size = new System.Drawing.Size(42, 18);
            this.rbpuBar.TabIndex = 0;
            this.rbpuBar.Text = "bar";
            this.rbpuBar.UseVisualStyleBackColor = true;
            this.rbpuBar.Click += new System.EventHandler(this.rbpu_Click);
            // 
            // rbpuMpa
            // 
            this.rbpuMpa.AutoSize = true;
            this.rbpuMpa.Location = new System.Drawing.Point(7, 39);
            this.rbpuMpa.Name = "rbpuMpa";
            this.rbpuMpa.Size = new System.Drawing.Size(47, 18);
            this.rbpuMpa.TabIndex = 0;
            this.rbpuMpa.Text = "MPa";
            this.rbpuMpa.UseVisualStyleBackColor = true;
            this.rbpuMpa.Click += new System.EventHandler(this.rbpu_Click);
            // 
            // cbsvName
            // 
            this.cbsvName.AutoSize = true;
            this.cbsvName.Location = new System.Drawing.Point(10, 21);
            this.cbsvName.Name = "cbsvName";
            this.cbsvName.Size = new System.Drawing.Size(57, 18);
            this.cbsvName.TabIndex = 0;
            this.cbsvName.Text = "Name";
            this.cbsvName.UseVisualStyleBackColor = true;
            this.cbsvName.CheckedChanged += new System.EventHandler(this.cbsvName_CheckedChanged);
            // 
            // cbsvVolumn
            // 
            this.cbsvVolumn.AutoSize = true;
            this.cbsvVolumn.Location = new System.Drawing.Point(10, 45);
            this.cbsvVolumn.Name = "cbsvVolumn";
            this.cbsvVolumn.Size = new System.Drawing.Size(67, 18);
            this.cbsvVolumn.TabIndex = 0;
            this.cbsvVolumn.Text = "Volumn";
            this.cbsvVolumn.UseVisualStyleBackColor = true;
            this.cbsvVolumn.CheckedChanged += new System.EventHandler(this.cbsvVolumn_CheckedChanged);
            // 
            // cbsvFlow
            // 
            this.cbsvFlow.AutoSize = true;
            this.cbsvFlow.Location = new System.Drawing.Point(10, 69);
            this.cbsvFlow.Name = "cbsvFlow";
            this.cbsvFlow.Size = new System.Drawing.Size(51, 18);
            this.cbsvFlow.TabIndex = 0;
            this.cbsvFlow.Text = "Flow";
            this.cbsvFlow.UseVisualStyleBackColor = true;
            this.cbsvFlow.CheckedChanged += new System.EventHandler(this.cbsvFlow_CheckedChanged);
            // 
            // cbpmpPress
            // 
            this.cbpmpPress.AutoSize = true;
            this.cbpmpPress.Location = new System.Drawing.Point(13, 69);
            this.cbpmpPress.Name = "cbpmpPress";
            this.cbpmpPress.Size = new System.Drawing.Size(54, 18);
            this.cbpmpPress.TabIndex = 0;
            this.cbpmpPress.Text = "Press";
            this.cbpmpPress.UseVisualStyleBackColor = true;
            this.cbpmpPress.CheckedChanged += new System.EventHandler(this.cbpmpPress_CheckedChanged);
            // 
            // cbpmpMinMax
            // 
            this.cbpmpMinMax.AutoSize = true;
            this.cbpmpMinMax.Location = new System.Drawing.Point(13, 93);
            this.cbpmpMinMax.Name = "cbpmpMinMax";
            this.cbpmpMinMax.Size = new System.Drawing.Size(65, 18);
            this.cbpmpMinMax.TabIndex = 0;
            this.cbpmpMinMax.Text = "MinMax";
            this.cbpmpMinMax.UseVisualStyleBackColor = true;
            this.cbpmpMinMax.CheckedChanged += new System.EventHandler(this.cbpmpMinMax_CheckedChanged);
            // 
            // gbSolvent
            // 
            this.gbSolvent.Controls.Add(this.cbsvName);
            this.gbSolvent.Controls.Add(this.cbsvVolumn);
            this.gbSolvent.Controls.Add(this.cbsvFlow);
            this.gbSolvent.Location = new System.Drawing.Point(3, 3);
            this.gbSolvent.Name = "gbSolvent";
            this.gbSolvent.Size = new System.Drawing.Size(105, 100);
            this.gbSolvent.TabIndex = 1;
            this.gbSolvent.TabStop = false;
            this.gbSolvent.Text = "Solvent";
            // 
            // gbPump
            // 
            this.gbPump.Controls.Add(this.cbpmpStatus);
            this.gbPump.Controls.Add(this.cbpmpFlow);
            this.gbPump.Controls.Add(this.cbpmpPress);
            this.gbPump.Controls.Add(this.cbpmpMinMax);
            this.gbPump.Location = new System.Drawing.Point(223, 3);
            this.gbPump.Name = "gbPump";
            this.gbPump.Size = new System.Drawing.Size(107, 126);
            this.gbPump.TabIndex = 2;
            this.gbPump.TabStop = false;
            this.gbPump.Text = "Pump";
            // 
            // cbpmpStatus
            // 
            this.cbpmpStatus.AutoSize = true;
            this.cbpmpStatus.Location = new System.Drawing.Point(13, 21);
            this.cbpmpStatus.Name = "cbpmpStatus";
            this.cbpmpStatus.Size = new System.Drawing.Size(61, 18);
            this.cbpmpStatus.TabIndex = 1;
            this.cbpmpStatus.Text = "Status";
            this.cbpmpStatus.UseVisualStyleBackColor = true;
            this.cbpmpStatus.CheckedChanged += new System.EventHandler(this.cbpmpStatus_CheckedChanged);
            // 
            // cbpmpFlow
            // 
            this.cbpmpFlow.AutoSize = true;
            this.cbpmpFlow.Location = new System.Drawing.Point(13, 45);
            this.cbpmpFlow.Name = "cbpmpFlow";
            this.cbpmpFlow.Size = new System.Drawing.Size(51, 18);
            this.cbpmpFlow.TabIndex = 1;
            this.cbpmpFlow.Text = "Flow";
            this.cbpmpFlow.UseVisualStyleBackColor = true;
            this.cbpmpFlow.CheckedChanged += new System.EventHandler(this.cbpmpFlow_CheckedChanged);
            // 
            // cbValve
            // 
            this.cbValve.AutoSize = true;
            this.cbValve.Location = new System.Drawing.Point(18, 21);
            this.cbValve.Name = "cbValve";
            this.cbValve.Size = new System.Drawing.Size(55, 18);
            this.cbValve.TabIndex = 0;
            this.cbValve.Text = "Valve";
            this.cbValve.UseVisualStyleBackColor = true;
            this.cbValve.CheckedChanged += new System.EventHandler(this.cbValve_CheckedChanged);
            // 
            // gbCorrect
            // 
            this.gbCorrect.Controls.Add(this.btnCorrSet);
            this.gbCorrect.Controls.Add(this.btnCorrView);
            this.gbCorrect.Controls.Add(this.lbCorrDView);
            this.gbCorrect.Controls.Add(this.lbCorrCView);
            this.gbCorrect.Controls.Add(this.lbCorrBView);
            this.gbCorrect.Controls.Add(this.lbCorrAView);
            this.gbCorrect.Controls.Add(this.tbCorrD);
            this.gbCorrect.Controls.Add(this.tbCorrC);
            this.gbCorrect.Controls.Add(this.tbCorrB);
            this.gbCorrect.Controls.Add(this.tbCorrA);
            this.gbCorrect.Controls.Add(this.lbCorrD);
            this.gbCorrect.Controls.Add(this.lbCorrC);
            this.gbCorrect.Controls.Add(this.lbCorrB);
            this.gbCorrect.Controls.Add(this.lbCorrA);
            this.gbCorrect.Location = new System.Drawing.Point(505, 3);
            this.gbCorrect.Name = "gbCorrect";
            this.gbCorrect.Size = new System.Drawing.Size(257, 114);
            this.gbCorrect.TabIndex = 16;
            this.gbCorrect.TabStop = false;
            this.gbCorrect.Text = "Correct";
            // 
            // btnCorrSet
            // 
            this.btnCorrSet.Location = new System.Drawing.Point(193, 42);
            this.btnCorrSet.Name = "btnCorrSet";
            this.btnCorrSet.Size = new System.Drawing.Size(54, 23);
            this.btnCorrSet.TabIndex = 8;
            this.btnCorrSet.Text = "Set";
            this.btnCorrSet.UseVisualStyleBackColor = true;
            this.btnCorrSet.Click += new System.EventHandler(this.btnCorrSet_Click);
            // 
            // btnCorrView
            // 
            this.btnCorrView.Location = new System.Drawing.Point(193, 13);
            this.btnCorrView.Name = "btnCorrView";
            this.btnCorrView.Size = new System.Drawing.Size(54, 23);
            this.btnCorrView.TabIndex = 7;
            this.btnCorrView.Text = "View";
            this.btnCorrView.UseVisualStyleBackColor = true;
            this.btnCorrView.Click += new System.EventHandler(this.btnCorrView_Click);
            // 
            // lbCorrDView
            // 
            this.lbCorrDView.AutoSize = true;
            this.lbCorrDView.Location = new System.Drawing.Point(127, 88);
            this.lbCorrDView.Name = "lbCorrDView";
            this.lbCorrDView.Size = new System.Drawing.Size(42, 14);
            this.lbCorrDView.TabIndex = 6;
            this.lbCorrDView.Text = "DView";
            // 
            // lbCorrCView
            // 
            this.lbCorrCView.AutoSize = true;
            this.lbCorrCView.Location = new System.Drawing.Point(127, 65);
            this.lbCorrCView.Name = "lbCorrCView";
            this.lbCorrCView.Size = new System.Drawing.Size(41, 14);
            this.lbCorrCView.TabIndex = 6;
            this.lbCorrCView.Text = "CView";
            // 
            // lbCorrBView
            // 
            this.lbCorrBView.AutoSize = true;
            this.lbCorrBView.Location = new System.Drawing.Point(127, 41);
            this.lbCorrBView.Name = "lbCorrBView";
            this.lbCorrBView.Size = new System.Drawing.Size(41, 14);
            this.lbCorrBView.TabIndex = 6;
            this.lbCorrBView.Text = "BView";
            // 
            // lbCorrAView
            // 
            this.lbCorrAView.AutoSize = true;
            this.lbCorrAView.Location = new System.Drawing.Point(127, 17);
            this.lbCorrAView.Name = "lbCorrAView";
            this.lbCorrAView.Size = new System.Drawing.Size(42, 14);
            this.lbCorrAView.TabIndex = 6;
            this.lbCorrAView.Text = "AView";
            // 
            // tbCorrD
            // 
            this.tbCorrD.Location = new System.Drawing.Point(55, 86);
            this.tbCorrD.Name = "tbCorrD";
            this.tbCorrD.Size = new System.Drawing.Size(66, 22);
            this.tbCorrD.TabIndex = 5;
            // 
            // tbCorrC
            // 
            this.tbCorrC.Location = new System.Drawing.Point(55, 62);
            this.tbCorrC.Name = "tbCorrC";
            this.tbCorrC.Size = new System.Drawing.Size(66, 22);
            this.tbCorrC.TabIndex = 4;
            // 
            // tbCorrB
            // 
            this.tbCorrB.Location = new System.Drawing.Point(55, 38);
            this.tbCorrB.Name = "tbCorrB";
            this.tbCorrB.Size = new System.Drawing.Size(66, 22);
            this.tbCorrB.TabIndex = 3;
            // 
            // tbCorrA
            // 
            this.tbCorrA.Location = new System.Drawing.Point(55, 15);
            this.tbCorrA.Name = "tbCorrA";
            this.tbCorrA.Size = new System.Drawing.Size(66, 22);
            this.tbCorrA.TabIndex = 2;
            // 
            // lbCorrD
            // 
            this.lbCorrD.AutoSize = true;
            this.lbCorrD.Location = new System.Drawing.Point(10, 90);
            this.lbCorrD.Name = "lbCorrD";
            this.lbCorrD.Size = new System.Drawing.Size(15, 14);
            this.lbCorrD.TabIndex = 1;
            this.lbCorrD.Text = "D";
            // 
            // lbCorrC
            // 
            this.lbCorrC.AutoSize = true;
            this.lbCorrC.Location = new System.Drawing.Point(10, 65);
            this.lbCorrC.Name = "lbCorrC";
            this.lbCorrC.Size = new System.Drawing.Size(14, 14);
            this.lbCorrC.TabIndex = 1;
            this.lbCorrC.Text = "C";
            // 
            // lbCorrB
            // 
            this.lbCorrB.AutoSize = true;
            this.lbCorrB.Location = new System.Drawing.Point(10, 41);
            this.lbCorrB.Name = "lbCorrB";
            this.lbCorrB.Size = new System.Drawing.Size(14, 14);
            this.lbCorrB.TabIndex = 1;
            this.lbCorrB.Text = "B";
            // 
            // lbCorrA
            // 
            this.lbCorrA.AutoSize = true;
            this.lbCorrA.Location = new System.Drawing.Point(10, 18);
            this.lbCorrA.Name = "lbCorrA";
            this.lbCorrA.Size = new System.Drawing.Size(15, 14);
            this.lbCorrA.TabIndex = 0;
            this.lbCorrA.Text = "A";
            // 
            // flpPump
            // 
            this.flpPump.Controls.Add(this.gbSolvent);
            this.flpPump.Controls.Add(this.gbValve);
            this.flpPump.Controls.Add(this.gbPump);
            this.flpPump.Location = new System.Drawing.Point(6, 6);
            this.flpPump.Name = "flpPump";
            this.flpPump.Size = new System.Drawing.Size(354, 179);
            this.flpPump.TabIndex = 3;
            // 
            // gbValve
            // 
            this.gbValve.Controls.Add(this.cbValve);
            this.gbValve.Location = new System.Drawing.Point(114, 3);
            this.gbValve.Name = "gbValve";
            this.gbValve.Size = new System.Drawing.Size(103, 100);
            this.gbValve.TabIndex = 3;
            this.gbValve.TabStop = false;
            this.gbValve.Text = "valve";
            // 
            // gbEnd
            // 
            this.gbEnd.Controls.Add(this.rbEndStop);
            this.gbEnd.Controls.Add(this.rbEndInit);
            this.gbEnd.Controls.Add(this.rbEndKeep);
            this.gbEnd.Location = new System.Drawing.Point(386, 3);
            this.gbEnd.Name = "gbEnd";
            this.gbEnd.Size = new System.Drawing.Size(113, 114);
            this.gbEnd.TabIndex = 17;
            this.gbEnd.TabStop = false;
            this.gbEnd.Text = "End";
            // 
            // rbEndStop
            // 
            this.rbEndStop.AutoSize = true;
            this.rbEndStop.Location = new System.Drawing.Point(7, 74);
            this.rbEndStop.Name = "rbEndStop";
            this.rbEndStop.Size = new System.Drawing.Size(51, 18);
            this.rbEndStop.TabIndex = 2;
            this.rbEndStop.TabStop = true;
            this.rbEndStop.Text = "Stop";
            this.rbEndStop.UseVisualStyleBackColor = true;
            // 
            // rbEndInit
            // 
            this.rbEndInit.AutoSize = true;
            this.rbEndInit.Location = new System.Drawing.Point(7, 49);
            this.rbEndInit.Name = "rbEndInit";
            this.rbEndInit.Size = new System.Drawing.Size(43, 18);
            this.rbEndInit.TabIndex = 1;
            this.rbEndInit.TabStop = true;
            this.rbEndInit.Text = "Init";
            this.rbEndInit.UseVisualStyleBackColor = true;
            // 
            // rbEndKeep
            // 
            this.rbEndKeep.AutoSize = true;
            this.rbEndKeep.Location = new System.Drawing.Point(7, 22);
            this.rbEndKeep.Name = "rbEndKeep";
            this.rbEndKeep.Size = new System.Drawing.Size(53, 18);
            this.rbEndKeep.TabIndex = 0;
            this.rbEndKeep.TabStop = true;
            this.rbEndKeep.Text = "Keep";
            this.rbEndKeep.UseVisualStyleBackColor = true;
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.HeaderText = "Name";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewTextBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn1.Width = 70;
            // 
            // dataGridViewTextBoxColumn2
            // 
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle6.Format = "0.000";
            this.dataGridViewTextBoxColumn2.DefaultCellStyle = dataGridViewCellStyle6;
            this.dataGridViewTextBoxColumn2.HeaderText = "Flow";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewTextBoxColumn2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn2.Width = 55;
            // 
            // dataGridViewTextBoxColumn3
            // 
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.dataGridViewTextBoxColumn3.DefaultCellStyle = dataGridViewCellStyle8;
            this.dataGridViewTextBoxColumn3.HeaderText = "PressMin";
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewTextBoxColumn3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn3.Width = 55;
            // 
            // dataGridViewTextBoxColumn4
            // 
            dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.dataGridViewTextBoxColumn4.DefaultCellStyle = dataGridViewCellStyle10;
            this.dataGridViewTextBoxColumn4.HeaderText = "PressMax";
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.dataGridViewTextBoxColumn4.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewTextBoxColumn4.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn4.Width = 55;
            // 
            // clmpmName
            // 
            this.clmpmName.HeaderText = "Name";
            this.clmpmName.Name = "clmpmName";
            this.clmpmName.ReadOnly = true;
            this.clmpmName.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.clmpmName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // clmpmFlow
            // 
            dataGridViewCellStyle13.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle13.Format = "0.000";
            this.clmpmFlow.DefaultCellStyle = dataGridViewCellStyle13;
            this.clmpmFlow.HeaderText = "Flow";
            this.clmpmFlow.Name = "clmpmFlow";
            this.clmpmFlow.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.clmpmFlow.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.clmpmFlow.Width = 55;
            // 
            // clmpmPressMin
            // 
            dataGridViewCellStyle14.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.clmpmPressMin.DefaultCellStyle = dataGridViewCellStyle14;
            this.clmpmPressMin.HeaderText = "PressMin";
            this.clmpmPressMin.Name = "clmpmPressMin";
            this.clmpmPressMin.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.clmpmPressMin.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.clmpmPressMin.Width = 55;
            // 
            // clmpmPressMax
            // 
            dataGridViewCellStyle15.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.clmpmPressMax.DefaultCellStyle = dataGridViewCellStyle15;
            this.clmpmPressMax.HeaderText = "PressMax";
            this.clmpmPressMax.Name = "clmpmPressMax";
            this.clmpmPressMax.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.clmpmPressMax.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.clmpmPressMax.Width = 55;
            // 
            // grdt
            // 
            this.grdt.Font = new System.Drawing.Font("Tahoma", 9F);
            this.grdt.Location = new System.Drawing.Point(-1, 125);
            this.grdt.Name = "grdt";
            this.grdt.Size = new System.Drawing.Size(1003, 206);
            this.grdt.TabIndex = 15;
            // 
            // PumpPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.Name = "PumpPage";
            this.Size = new System.Drawing.Size(1017, 391);
            this.tpHardParas.ResumeLayout(false);
            this.tpShows.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gvPumps)).EndInit();
            this.gbPressUnit.ResumeLayout(false);
            this.gbPressUnit.PerformLayout();
            this.gbSolvent.ResumeLayout(false);
            this.gbSolvent.PerformLayout();
            this.gbPump.ResumeLayout(false);
            this.gbPump.PerformLayout();
            this.gbCorrect.ResumeLayout(false);
            this.gbCorrect.PerformLayout();
            this.flpPump.ResumeLayout(false);
            this.gbValve.ResumeLayout(false);
            this.gbValve.PerformLayout();
            this.gbEnd.ResumeLayout(false);
            this.gbEnd.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// One row per Pump found in ctrls; each row's Tag holds its Pump, and row i lines up with
        /// data.pmpSets[i].
        /// </summary>
        private HardCtrl.MyGridView gvPumps;
        private System.Windows.Forms.GroupBox gbPressUnit;
        private System.Windows.Forms.RadioButton rbpuPsi;
        private System.Windows.Forms.RadioButton rbpuBar;
        private System.Windows.Forms.RadioButton rbpuMpa;
        private LcGradient grdt;
        private System.Windows.Forms.CheckBox cbsvName;
        private System.Windows.Forms.CheckBox cbpmpMinMax;
        private System.Windows.Forms.CheckBox cbpmpPress;
        private System.Windows.Forms.CheckBox cbsvFlow;
        private System.Windows.Forms.CheckBox cbsvVolumn;
        private System.Windows.Forms.GroupBox gbSolvent;
        private System.Windows.Forms.GroupBox gbPump;
        private System.Windows.Forms.CheckBox cbValve;
        private System.Windows.Forms.CheckBox cbpmpStatus;
        private System.Windows.Forms.CheckBox cbpmpFlow;
        private System.Windows.Forms.RadioButton rbpuKgf;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private System.Windows.Forms.GroupBox gbCorrect;
        private System.Windows.Forms.TextBox tbCorrA;
        private System.Windows.Forms.Label lbCorrD;
        private System.Windows.Forms.Label lbCorrC;
        private System.Windows.Forms.Label lbCorrB;
        private System.Windows.Forms.Label lbCorrA;
        private System.Windows.Forms.TextBox tbCorrD;
        private System.Windows.Forms.TextBox tbCorrC;
        private System.Windows.Forms.TextBox tbCorrB;
        private System.Windows.Forms.Label lbCorrDView;
        private System.Windows.Forms.Label lbCorrCView;
        private System.Windows.Forms.Label lbCorrBView;
        private System.Windows.Forms.Label lbCorrAView;
        private System.Windows.Forms.Button btnCorrView;
        private System.Windows.Forms.Button btnCorrSet;
        private System.Windows.Forms.FlowLayoutPanel flpPump;
        private System.Windows.Forms.GroupBox gbValve;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmpmName;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmpmFlow;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmpmPressMin;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmpmPressMax;
        private System.Windows.Forms.GroupBox gbEnd;
        private System.Windows.Forms.RadioButton rbEndStop;
        private System.Windows.Forms.RadioButton rbEndInit;
        private System.Windows.Forms.RadioButton rbEndKeep;

        /// <summary>
        /// First valve found in ctrls, or null; when set, GrdtCmd drives one pump plus the valve
        /// instead of one pump per solvent, and gbValve is shown.
        /// </summary>
        private Valve valve;

        /// <summary>
        /// Applies localised captions over the designer texts and binds the page to a new PumpData
        /// and PumpPanel.
        /// </summary>
        public PumpPage() {
            InitializeComponent();

            clmpmName.HeaderText = strs.Pump;
            clmpmFlow.HeaderText = strs.Flow + "\n[mL/min]";
            // Makes the read-only name column look the same whether or not its row is selected.
            clmpmName.DefaultCellStyle.BackColor = clmpmName.DefaultCellStyle.SelectionBackColor = SystemColors.Control;

            // Numeric columns parse edits into Single, which the (Single) casts in ref_data and
            // updatePressUnit depend on.
            clmpmFlow.ValueType = clmpmPressMin.ValueType = clmpmPressMax.ValueType = typeof(System.Single);

            gbPressUnit.Text = strs.PressUnit;
            // Tags carry the pressure-unit code stored in data.pressUnit; rbpu_Click passes them
            // to updatePressUnit.
            rbpuBar.Tag = (byte)0;
            rbpuMpa.Tag = (byte)1;
            rbpuPsi.Tag = (byte)2;
            rbpuKgf.Tag = (byte)3;

            gbSolvent.Text = strs.Solvent;
            cbsvName.Text = strs.Name;
            cbsvVolumn.Text = strs.Volumn;
            cbsvFlow.Text = strs.Flow;

            gbValve.Text = strs.Valve;
            cbValve.Text = strs.Valve;

            gbPump.Text = strs.Pump;
            cbpmpPress.Text = strs.Pressure;
            cbpmpMinMax.Text = strs.PressMinMax;
            cbpmpFlow.Text = strs.Flow;
            cbpmpStatus.Text = strs.Status;

            gbCorrect.Text = strs.CorrectParam;
            grdt.checkGrdtValue = true;

            gbEnd.Text = strs.SampleEnd;
            rbEndKeep.Text = strs.KeepFlow;
            rbEndInit.Text = strs.InitFlow;
            rbEndStop.Text = strs.StopPumps;

            Name = strs.Pump;
            data = new PumpData();
            Shared = true;
            InsPanel = new PumpPanel(this);
        }
        /// <summary>
        /// On stop, applies the sample-end choice: opeEnd 1 resends the time-zero flows, 2 stops
        /// each pump that has a setting, and 0 leaves the pumps as they are. start is then passed
        /// to grdt.CtrlsEnabledChanged through Invoke, so the call runs on the thread that created
        /// grdt whichever thread Analy runs on.
        /// </summary>
        public void Analy(bool start) {
            if(!start) {
                PumpData data = this.data as PumpData;
                if(data.opeEnd == 1) {
                    Init_GrdtTime0();
                } else if(data.opeEnd == 2) {
                    // Rows[i] is needed for every pmpSets entry; ref_data(false) sizes pmpSets to
                    // the row count.
                    for(int i = 0; i < data.pmpSets.Length; ++i) {
                        (gvPumps.Rows[i].Tag as Pump).Run(false);
                    }
                }
            }

            grdt.Invoke(new EventHandler(delegate(object n, EventArgs e) { grdt.CtrlsEnabledChanged(start); }));
        }
        /// <summary>
        /// Hands the current gradient and GrdtCmd to grdt first. On start each pump gets its
        /// pressure limits (unit 0 values) and the display unit and is run, and only then are the
        /// time-zero flows sent; on stop the same opeEnd rules as in Analy apply.
        /// </summary>
        public void Sample(bool start) {
            grdt.Set((this.data as PumpData).grdt, GrdtCmd);
            PumpData data = this.data as PumpData;
            if(start) {
                for(int i = 0; i < data.pmpSets.Length; ++i) {
                    (gvPumps.Rows[i].Tag as Pump).PressLimit(data.pmpSets[i].minPress, data.pmpSets[i].maxPress);
                    (gvPumps.Rows[i].Tag as Pump).PressUnit(data.pressUnit);
                    (gvPumps.Rows[i].Tag as Pump).Run(true);
                }

                Init_GrdtTime0();

                grdt.gpGrdtDis_Invalidate((this.data as PumpData).grdt, -1);
            } else {
                if(data.opeEnd == 1) {
                    Init_GrdtTime0();
                } else if(data.opeEnd == 2) {
                    for(int i = 0; i < data.pmpSets.Length; ++i) {
                        (gvPumps.Rows[i].Tag as Pump).Run(false);
                    }
                }
            }
        }
        /// <summary>
        /// read true fills the controls from data; false validates the controls and writes them
        /// into data. Any exception is logged, shown in a message box and rethrown, so a caller
        /// such as BatchCommand sees the failure as well.
        /// </summary>
        protected override void ref_data(bool read) {
            try {
                base.ref_data((read));
                PumpData data = this.data as PumpData;
                if(read) {
                    // Drops a half-typed cell value before the rows are rebuilt; CurrentCell is
                    // cleared only when the cancel succeeded.
                    if(gvPumps.CancelEdit()) gvPumps.CurrentCell = null;
                    grdt.CancelEdit();
                    gvPumps.Rows.Clear();
                    valve = null;
                    // Rows are created in ctrls order, so saved setting i goes to the i-th Pump
                    // whatever name was stored with it.
                    for(int i = 0; i < ctrls.Length; ++i) {
                        if(ctrls[i] is Pump) {
                            Pump pm = ctrls[i] as Pump;
                            int no = gvPumps.Rows.Add();
                            gvPumps.Rows[no].Tag = pm;
                            gvPumps.Rows[no].Cells[clmpmName.Index].Value = pm.Name;
                            // Pumps past the saved settings, such as a third pump when pmpSets has
                            // two entries, start from that pump's own defaults.
                            if(no < data.pmpSets.Length) {
                                // Saved pressures are in unit 0 and are converted into the
                                // selected display unit here.
                                Single minP = (Single)Util.convertPressUnit(data.pmpSets[no].minPress, 0, data.pressUnit);
                                Single maxP = (Single)Util.convertPressUnit(data.pmpSets[no].maxPress, 0, data.pressUnit);

                                gvPumps.Rows[no].Cells[clmpmFlow.Index].Value = data.pmpSets[no].flow;
                                gvPumps.Rows[no].Cells[clmpmPressMin.Index].Value = minP;
                                gvPumps.Rows[no].Cells[clmpmPressMax.Index].Value = maxP;
                            } else {
                                Single minP = (Single)Util.convertPressUnit((gvPumps.Rows[no].Tag as Pump).defaultMinPress, 0, data.pressUnit);
                                Single maxP = (Single)Util.convertPressUnit((gvPumps.Rows[no].Tag as Pump).defaultMaxPress, 0, data.pressUnit);

                                gvPumps.Rows[no].Cells[clmpmFlow.Index].Value = (gvPumps.Rows[no].Tag as Pump).defaultFlow;
                                gvPumps.Rows[no].Cells[clmpmPressMin.Index].Value = minP;
                                gvPumps.Rows[no].Cells[clmpmPressMax.Index].Value = maxP;
                            }
                        } else if(ctrls[i] is HardCtrl.IValve) {
                            // Only the first valve is kept; later ones are ignored.
                            if(valve == null) valve = ctrls[i] as Valve;
                        }
                    }

                    // A code above 3 checks no unit button, and updatePressUnit then labels the
                    // columns with the kgf text.
                    if(data.pressUnit == 0) rbpuBar.Checked = true;
                    else if(data.pressUnit == 1) rbpuMpa.Checked = true;
                    else if(data.pressUnit == 2) rbpuPsi.Checked = true;
                    else if(data.pressUnit == 3) rbpuKgf.Checked = true;

                    // Called directly to set headers and formats; the cells are already in
                    // data.pressUnit, so converting from that unit to itself leaves their values
                    // unchanged.
                    updatePressUnit(data.pressUnit);

                    // Codes 0 to 2 check exactly one end button; any other code leaves all three
                    // clear, and the write path then keeps the old opeEnd.
                    rbEndKeep.Checked = data.opeEnd == 0 ? true : false;
                    rbEndInit.Checked = data.opeEnd == 1 ? true : false;
                    rbEndStop.Checked = data.opeEnd == 2 ? true : false;

                    gbSolvent.Visible = grdt.Visible = data.shCtrlGradient;

                    gbCorrect.Visible = data.shCtrlCorrect;

                    gbValve.Visible = valve != null;

                    cbsvName.Checked = data.shSolvName;
                    cbsvVolumn.Checked = data.shSolvVolumn;
                    cbsvFlow.Checked = data.shSolvFlow;

                    cbValve.Checked = data.shValve;

                    cbpmpPress.Checked = data.shPumpPress;
                    cbpmpMinMax.Checked = data.shPumpMinMax;
                    cbpmpStatus.Checked = data.shPumpStatus;
                    cbpmpFlow.Checked = data.shPumpFlow;

                } else {
                    // Commits a pending grid edit first; if it can't be committed, the page
                    // caption is raised as the error.
                    if(!gvPumps.EndEdit()) throw new Exception(Parent.Text);
                    grdt.EndEdit(Parent.Text);
                    // A fresh array sized to the row count, so entries for pumps no longer present
                    // are dropped.
                    data.pmpSets = new PmpSet[0];
                    Array.Resize(ref data.pmpSets, gvPumps.Rows.Count);
                    for(int i = 0; i < gvPumps.Rows.Count; ++i) {
                        object flow = gvPumps.Rows[i].Cells[clmpmFlow.Index].Value;
                        object minP = gvPumps.Rows[i].Cells[clmpmPressMin.Index].Value;
                        object maxP = gvPumps.Rows[i].Cells[clmpmPressMax.Index].Value;

                        // Every pump needs flow, minimum and maximum; one empty cell aborts the
                        // write with a localised error before that pump is validated.
                        if(flow == null || minP == null || maxP == null ) throw new Exception(strs.Error_PumpValueRequired);

                        // Grid values are in data.pressUnit; they are converted to unit 0 before
                        // the pump checks them and before they are stored.
                        Nullable<Single> minPbar = Util.convertPressUnit((Single)minP, data.pressUnit, 0);
                        Nullable<Single> maxPbar = Util.convertPressUnit((Single)maxP, data.pressUnit, 0);

                        (gvPumps.Rows[i].Tag as Pump).validatePress((Single)minPbar, (Single)maxPbar);
                        (gvPumps.Rows[i].Tag as Pump).validateFlow((Single)flow);

                        data.pmpSets[i] = new PmpSet();
                        data.pmpSets[i].name = (gvPumps.Rows[i].Tag as Pump).Name;
                        data.pmpSets[i].flow = (Single)flow;
                        data.pmpSets[i].minPress = (Single)minPbar;
                        data.pmpSets[i].maxPress = (Single)maxPbar;
                    }

                    // Copies the checked unit button back into data.pressUnit; with none checked
                    // the stored code stays as it is.
                    if(rbpuBar.Checked) data.pressUnit = 0;
                    else if(rbpuMpa.Checked) data.pressUnit = 1;
                    else if(rbpuPsi.Checked) data.pressUnit = 2;
                    else if(rbpuKgf.Checked) data.pressUnit = 3;

                    if(rbEndKeep.Checked) data.opeEnd = 0;
                    else if(rbEndInit.Checked) data.opeEnd = 1;
                    else if(rbEndStop.Checked) data.opeEnd = 2;

                    // The check-box handlers below also write these flags on every change.
                    data.shSolvName = cbsvName.Checked;
                    data.shSolvVolumn = cbsvVolumn.Checked;
                    data.shSolvFlow = cbsvFlow.Checked;

                    data.shValve = cbValve.Checked;

                    data.shPumpPress = cbpmpPress.Checked;
                    data.shPumpMinMax = cbpmpMinMax.Checked;
                }

                // The gradient table is copied in the same direction as the rest, after the pump
                // rows.
                grdt.ref_data(ref data.grdt, read);
            } catch(Exception e) {
                log.Error(e.Message);
                log.Error(e.StackTrace);
                MessageBox.Show(e.Message);
                throw e;
            }
        }
        /// <summary>
        /// Returns an error text, or an empty string on success. A non-empty result from the base
        /// class is passed on unchanged; otherwise the controls are written into data, the panel is
        /// refreshed, the starting flows are sent and each pump gets its pressure limits and unit.
        /// Any exception, including one rethrown by ref_data, ends as its message.
        /// </summary>
        public override string BatchCommand(bool set) {
            string str = base.BatchCommand(set);
            if(!String.IsNullOrEmpty(str)) return str;

            try {
                ref_data(false);
                InsPanel.Refresh(false);

                Init_GrdtTime0();

                PumpData data = this.data as PumpData;
                // pmpSets was just sized to the grid's row count, so Rows[i] exists for each i.
                for(int i = 0; i < data.pmpSets.Length; ++i) {
                    (gvPumps.Rows[i].Tag as Pump).PressLimit(data.pmpSets[i].minPress, data.pmpSets[i].maxPress);
                    (gvPumps.Rows[i].Tag as Pump).PressUnit(data.pressUnit);
                }

                return "";
            } catch(Exception e) {
                log.Error(e.Message);
                log.Error(e.StackTrace);
                MessageBox.Show(e.Message);
                return e.Message;
            }
        }
        /// <summary>
        /// Sends the flows for time zero. When the gradient has rows and solvents, the first row's
        /// total flow and solvent percentages go to GrdtCmd, but only if that flow is above 0.
        /// Otherwise each pump that has a saved setting gets its own flow directly.
        /// </summary>
        private void Init_GrdtTime0() {
            PumpData data = this.data as PumpData;
            if(data.grdt.grdts.Length > 0 && data.grdt.solvs.Length > 0) {
                Single flow = data.grdt.grdts[0].flow;
                // Cloned so GrdtCmd gets a copy of the first row's percentages rather than the
                // row's own array.
                Single[] valves = (Single[])data.grdt.grdts[0].solvs.Clone();
                if(flow > 0) {
                    log.Debug("设置梯度初始流量");
                    GrdtCmd(flow, valves);
                }
            } else {
                log.Debug("设置等度初始流量");
                for(int i = 0; i < gvPumps.RowCount; ++i) {
                    Pump pmp = gvPumps.Rows[i].Tag as Pump;
                    if(data.pmpSets.Length > i) {
                        pmp.Flow(data.pmpSets[i].flow);
                    }
                }
            }
        }

        /// <summary>
        /// Splits a total flow by solvent percentages: for flow 1.0 and valves {30, 70} the solvent
        /// flows become 0.3 and 0.7. valves must be no longer than data.grdt.solvs. With a valve,
        /// the first pump runs the whole flow and the valve gets the percentages; without one, pump
        /// i gets its own share, skipping pumps whose SolvNo(i) is null or has a negative N.
        /// </summary>
        private void GrdtCmd(Single flow, Single[] valves) {
            for(int i = 0; i < valves.Length; ++i) {
                (data as PumpData).grdt.solvs[i].flow = flow * valves[i] / 100f;
            }

            if(valve != null) {
                // An empty grid skips the pump, but the valve still receives the percentages.
                if(gvPumps.RowCount != 0) (gvPumps.Rows[0].Tag as Pump).Flow(flow);
                valve.Percent(valves);
            } else {
                PumpData data = this.data as PumpData;
                // Stops at whichever is shorter, the pump list or the percentages.
                for(int i = 0; i < gvPumps.RowCount && i < valves.Length; ++i) {
                    Pump pmp = gvPumps.Rows[i].Tag as Pump;
                    SolvRow gsr = data.grdt.SolvNo(i);
                    if(gsr == null) continue;
                    int sn = gsr.N;
                    if(sn < 0) continue;
                    pmp.Flow(flow * valves[i] / 100f);
                }
            }
        }

        /// <summary>
        /// Click fires only for the clicked button, unlike CheckedChanged, which also fires for the
        /// button being cleared, so each change converts once; clicking the current unit converts
        /// to itself.
        /// </summary>
        private void rbpu_Click(object sender, EventArgs e) {
            RadioButton rb = sender as RadioButton;
            updatePressUnit((byte)rb.Tag);
        }

        /// <summary>
        /// Calls CorrectParam on ctrls[0], which has to be a Pump.
        /// </summary>
        private void btnCorrView_Click(object sender, EventArgs e) {
            (ctrls[0] as Pump).CorrectParam(true, 0f);
        }

        private void btnCorrSet_Click(object sender, EventArgs e) {

        }

        /// <summary>
        /// Moves the grid from the current data.pressUnit to unit. Headers take the label of the
        /// matching radio button, and any code above 2 shows the kgf text. data.pressUnit is set
        /// last because each conversion reads it as the source unit. Unit 0 shows whole numbers and
        /// the others one decimal, so 20 in unit 1 reads 20.0.
        /// </summary>
        public void updatePressUnit(byte unit) {
            string u = unit == 0 ? rbpuBar.Text : (unit == 1 ? rbpuMpa.Text : (unit == 2 ? rbpuPsi.Text : rbpuKgf.Text));
            clmpmPressMin.HeaderText = strs.PressMin + "\n[" + u + "]";
            clmpmPressMax.HeaderText = strs.PressMax + "\n[" + u + "]";
            DataGridViewCellStyle dgvcs1 = clmpmPressMin.DefaultCellStyle;
            DataGridViewCellStyle dgvcs2 = clmpmPressMax.DefaultCellStyle;
            string prestFormat = unit == 0 ? "0" : unit == 1 ? "0.0" : unit == 2 ? "0.0" : "0.0";
            dgvcs2.Format = dgvcs1.Format = prestFormat;
            for(int i = 0; i < gvPumps.RowCount; ++i) {
                DataGridViewRow dgvr = gvPumps.Rows[i];
                Single minP = (Single)dgvr.Cells[clmpmPressMin.Index].Value;
                Single maxP = (Single)dgvr.Cells[clmpmPressMax.Index].Value;
                dgvr.Cells[clmpmPressMin.Index].Value = Util.convertPressUnit(minP, (data as PumpData).pressUnit, unit);
                dgvr.Cells[clmpmPressMax.Index].Value = Util.convertPressUnit(maxP, (data as PumpData).pressUnit, unit);
            }

            (data as PumpData).pressUnit = unit;
        }

        /// <summary>
        /// Each check box writes its flag into data at once, so the choice holds even without a
        /// later ref_data(false).
        /// </summary>
        private void cbsvName_CheckedChanged(object sender, EventArgs e) {
            (data as PumpData).shSolvName = cbsvName.Checked;
        }

        private void cbsvVolumn_CheckedChanged(object sender, EventArgs e) {
            (data as PumpData).shSolvVolumn = cbsvVolumn.Checked;
        }

        private void cbsvFlow_CheckedChanged(object sender, EventArgs e) {
            (data as PumpData).shSolvFlow = cbsvFlow.Checked;
        }

        private void cbValve_CheckedChanged(object sender, EventArgs e) {
            (data as PumpData).shValve = cbValve.Checked;
        }

        private void cbpmpPress_CheckedChanged(object sender, EventArgs e) {
            (data as PumpData).shPumpPress = cbpmpPress.Checked;
        }

        private void cbpmpMinMax_CheckedChanged(object sender, EventArgs e) {
            (data as PumpData).shPumpMinMax = cbpmpMinMax.Checked;
        }

        private void cbpmpFlow_CheckedChanged(object sender, EventArgs e) {
            (data as PumpData).shPumpFlow = cbpmpFlow.Checked;
        }

        private void cbpmpStatus_CheckedChanged(object sender, EventArgs e) {
            (data as PumpData).shPumpStatus = cbpmpStatus.Checked;
        }




    }
}
