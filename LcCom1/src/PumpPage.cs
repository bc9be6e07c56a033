/*
 * Shows one grid row per pump controller found in ctrls, next to a gradient editor. ref_data
 * either fills the cells from the stored PumpD records, matched by pump name, or resizes the
 * record array to the row count and binds each pump to its record by position. Clicking a cell
 * sends a read or write command to that row's pump. Finishing an edit parses the cell, writes it
 * to the pump and copies it into the record. Control passes the stored gradient to grdt with
 * GrdtCmd as callback, which turns total flow and solvent percentages into flow commands for each
 * pump according to its mode.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.ComponentModel;

using HardCtrl;
using GeneralCtrls;

namespace LcCom1
{
  public class PumpPage : CtrlPage
  {
    private DataGridView gvPumps;
    private DataGridViewTextBoxColumn clmpmID;
    private DataGridViewTextBoxColumn clmpmCserialH;
    private DataGridViewTextBoxColumn clmpmCserialL;
    private DataGridViewTextBoxColumn clmpmVersion;
    private DataGridViewTextBoxColumn clmpmCflow;
    private DataGridViewTextBoxColumn clmpmCcorrect;
    private DataGridViewTextBoxColumn clmpmCpressure;
    private DataGridViewTextBoxColumn clmpmCevent;
    private DataGridViewTextBoxColumn clmpmCerror;
    /// <summary>
    /// Read-only, 3 pixels wide and with an empty header, it separates the read-only columns on its
    /// left from the mostly editable settings columns on its right.
    /// </summary>
    private DataGridViewTextBoxColumn clmpm1;
    private DataGridViewTextBoxColumn clmpmSerialH;
    private DataGridViewTextBoxColumn clmpmSerialL;
    private DataGridViewTextBoxColumn clmpmFlow;
    private DataGridViewTextBoxColumn clmpmCorrect;
    private DataGridViewTextBoxColumn clmpmMaxPress;
    private DataGridViewTextBoxColumn clmpmMinPress;
    private DataGridViewButtonColumn clmpmPressZero;
    private DataGridViewTextBoxColumn clmpmPressFreq;
    private DataGridViewButtonColumn clmpmStart;
    private DataGridViewButtonColumn clmpmStop;
    private DataGridViewTextBoxColumn clmpmTotal;
    private DataGridViewTextBoxColumn clmpmDate;
    private DataGridViewTextBoxColumn clmpmMode;
    private DalroLor.LcGradient grdt;

    IContainer components = null;

    LcCom1Strs strs = new LcCom1Strs();

    /// <summary>
    /// Header texts set here replace the designer defaults, so they must run after
    /// InitializeComponent.
    /// </summary>
    public PumpPage()
    {
      InitializeComponent();

      g.Gv_Apply(new DataGridView[] { gvPumps });

      clmpmSerialH.HeaderText = clmpmCserialH.HeaderText = strs.Serial + ".H";
      clmpmSerialL.HeaderText = clmpmCserialL.HeaderText = strs.Serial + ".L";
      clmpmVersion.HeaderText = strs.Version;

      clmpmFlow.HeaderText = clmpmCflow.HeaderText = strs.Flow + "\n[mL/min]";
      clmpmCorrect.HeaderText = clmpmCcorrect.HeaderText = strs.Flow + "\n" + strs.Correct;
      clmpmCpressure.HeaderText = strs.Pressure + "\n[MPa]";
      clmpmCevent.HeaderText = strs.Event;
      clmpmCerror.HeaderText = strs.Error;

      clmpmMaxPress.HeaderText = strs.PressMax + "\n[MPa]";
      clmpmMinPress.HeaderText = strs.PressMin + "\n[MPa]";
      clmpmPressZero.HeaderText = strs.PressZero;
      clmpmPressFreq.HeaderText = strs.PressFreq;
      clmpmStart.HeaderText = strs.Start;
      clmpmStop.HeaderText = strs.Stop;
      clmpmTotal.HeaderText = strs.SealTotal;
      clmpmDate.HeaderText = strs.StartDate;
      clmpmMode.HeaderText = strs.Mode;

      // With these value types the grid parses typed text into float or int before CellEndEdit
      // sees the cell value.
      clmpmFlow.ValueType =
      clmpmMaxPress.ValueType = clmpmMinPress.ValueType = typeof(System.Single);
      clmpmSerialH.ValueType = clmpmSerialL.ValueType =
      clmpmPressFreq.ValueType = clmpmTotal.ValueType = typeof(System.Int32);

      Name = strs.Pump;

      // ref_data, the edit handler and Control all cast data back to PumpData.
      data = new PumpData();
      Shared = true;
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
        components.Dispose();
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
      this.gvPumps = new System.Windows.Forms.DataGridView();
      this.clmpmID = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.clmpmCserialH = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.clmpmCserialL = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.clmpmVersion = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.clmpmCflow = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.clmpmCcorrect = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.clmpmCpressure = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.clmpmCevent = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.clmpmCerror = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.clmpm1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.clmpmSerialH = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.clmpmSerialL = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.clmpmFlow = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.clmpmCorrect = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.clmpmMaxPress = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.clmpmMinPress = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.clmpmPressZero = new System.Windows.Forms.DataGridViewButtonColumn();
      this.clmpmPressFreq = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.clmpmStart = new System.Windows.Forms.DataGridViewButtonColumn();
      this.clmpmStop = new System.Windows.Forms.DataGridViewButtonColumn();
      this.clmpmTotal = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.clmpmDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.clmpmMode = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.grdt = new DalroLor.LcGradient();
      this.tabControl1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.gvPumps)).BeginInit();
      this.SuspendLayout();
      // 
      // tpHardParas
      // 
      this.tpHardParas.Size = new System.Drawing.Size(711, 258);
      // 
      // tabControl1
      // 
      this.tabControl1.Location = new System.Drawing.Point(0, 102);
      this.tabControl1.Size = new System.Drawing.Size(719, 288);
      // 
      // gvPumps
      // 
      this.gvPumps.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.gvPumps.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clmpmID,
            this.clmpmCserialH,
            this.clmpmCserialL,
            this.clmpmVersion,
            this.clmpmCflow,
            this.clmpmCcorrect,
            this.clmpmCpressure,
            this.clmpmCevent,
            this.clmpmCerror,
            this.clmpm1,
            this.clmpmSerialH,
            this.clmpmSerialL,
            this.clmpmFlow,
            this.clmpmCorrect,
            this.clmpmMaxPress,
            this.clmpmMinPress,
            this.clmpmPressZero,
            this.clmpmPressFreq,
            this.clmpmStart,
            this.clmpmStop,
            this.clmpmTotal,
            this.clmpmDate,
            this.clmpmMode});
      this.gvPumps.Dock = System.Windows.Forms.DockStyle.Top;
      this.gvPumps.Location = new System.Drawing.Point(0, 4);
      this.gvPumps.Name = "gvPumps";
      dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.BottomLeft;
      dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
      dataGridViewCellStyle1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
      dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
      dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
      dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
      this.gvPumps.RowHeadersDefaultCellStyle = dataGridViewCellStyle1;
      this.gvPumps.RowHeadersWidth = 61;
      this.gvPumps.RowTemplate.Height = 23;
      this.gvPumps.ScrollBars = System.Windows.Forms.ScrollBars.Horizontal;
      this.gvPumps.Size = new System.Drawing.Size(719, 98);
      this.gvPumps.TabIndex = 9;
      this.gvPumps.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.gvPumps_CellMouseClick);
      this.gvPumps.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.gvPumps_CellEndEdit);
      // 
      // clmpmID
      // 
      dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
      dataGridViewCellStyle2.Format = "0.000";
      this.clmpmID.DefaultCellStyle = dataGridViewCellStyle2;
      this.clmpmID.HeaderText = "ID";
      this.clmpmID.Name = "clmpmID";
      this.clmpmID.ReadOnly = true;
      this.clmpmID.Resizable = System.Windows.Forms.DataGridViewTriState.False;
      this.clmpmID.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      this.clmpmID.Width = 55;
      // 
      // clmpmCserialH
      // 
      dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
      this.clmpmCserialH.DefaultCellStyle = dataGridViewCellStyle3;
      this.clmpmCserialH.HeaderText = "CserialH";
      this.clmpmCserialH.Name = "clmpmCserialH";
      this.clmpmCserialH.ReadOnly = true;
      this.clmpmCserialH.Resizable = System.Windows.Forms.DataGridViewTriState.False;
      this.clmpmCserialH.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      this.clmpmCserialH.Width = 60;
      // 
      // clmpmCserialL
      // 
      dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
      this.clmpmCserialL.DefaultCellStyle = dataGridViewCellStyle4;
      this.clmpmCserialL.HeaderText = "CserialL";
      this.clmpmCserialL.Name = "clmpmCserialL";
      this.clmpmCserialL.ReadOnly = true;
      this.clmpmCserialL.Resizable = System.Windows.Forms.DataGridViewTriState.False;
      this.clmpmCserialL.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      this.clmpmCserialL.Width = 60;
      // 
      // clmpmVersion
      // 
      this.clmpmVersion.HeaderText = "Version";
      this.clmpmVersion.Name = "clmpmVersion";
      this.clmpmVersion.ReadOnly = true;
      this.clmpmVersion.Resizable = System.Windows.Forms.DataGridViewTriState.False;
      this.clmpmVersion.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      this.clmpmVersion.Width = 60;
      // 
      // clmpmCflow
      // 
      dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
      this.clmpmCflow.DefaultCellStyle = dataGridViewCellStyle5;
      this.clmpmCflow.HeaderText = "Cflow";
      this.clmpmCflow.Name = "clmpmCflow";
      this.clmpmCflow.ReadOnly = true;
      this.clmpmCflow.Resizable = System.Windows.Forms.DataGridViewTriState.False;
      this.clmpmCflow.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      this.clmpmCflow.Width = 60;
      // 
      // clmpmCcorrect
      // 
      this.clmpmCcorrect.HeaderText = "Ccorrect";
      this.clmpmCcorrect.Name = "clmpmCcorrect";
      this.clmpmCcorrect.ReadOnly = true;
      this.clmpmCcorrect.Resizable = System.Windows.Forms.DataGridViewTriState.False;
      this.clmpmCcorrect.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      this.clmpmCcorrect.Width = 60;
      // 
      // clmpmCpressure
      // 
      this.clmpmCpressure.HeaderText = "Cpressure";
      this.clmpmCpressure.Name = "clmpmCpressure";
      this.clmpmCpressure.ReadOnly = true;
      this.clmpmCpressure.Resizable = System.Windows.Forms.DataGridViewTriState.False;
      this.clmpmCpressure.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      this.clmpmCpressure.Width = 60;
      // 
      // clmpmCevent
      // 
      this.clmpmCevent.HeaderText = "Cevent";
      this.clmpmCevent.Name = "clmpmCevent";
      this.clmpmCevent.ReadOnly = true;
      this.clmpmCevent.Resizable = System.Windows.Forms.DataGridViewTriState.False;
      this.clmpmCevent.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      this.clmpmCevent.Width = 60;
      // 
      // clmpmCerror
      // 
      this.clmpmCerror.HeaderText = "Cerror";
      this.clmpmCerror.Name = "clmpmCerror";
      this.clmpmCerror.ReadOnly = true;
      this.clmpmCerror.Resizable = System.Windows.Forms.DataGridViewTriState.False;
      this.clmpmCerror.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      this.clmpmCerror.Width = 60;
      // 
      // clmpm1
      // 
      this.clmpm1.HeaderText = "";
      this.clmpm1.MinimumWidth = 3;
      this.clmpm1.Name = "clmpm1";
      this.clmpm1.ReadOnly = true;
      this.clmpm1.Resizable = System.Windows.Forms.DataGridViewTriState.False;
      this.clmpm1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      this.clmpm1.Width = 3;
      // 
      // clmpmSerialH
      // 
      dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
      this.clmpmSerialH.DefaultCellStyle = dataGridViewCellStyle6;
      this.clmpmSerialH.HeaderText = "SerialH";
      this.clmpmSerialH.Name = "clmpmSerialH";
      this.clmpmSerialH.Resizable = System.Windows.Forms.DataGridViewTriState.False;
      this.clmpmSerialH.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      this.clmpmSerialH.Width = 60;
      // 
      // clmpmSerialL
      // 
      dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
      this.clmpmSerialL.DefaultCellStyle = dataGridViewCellStyle7;
      this.clmpmSerialL.HeaderText = "SerialL";
      this.clmpmSerialL.Name = "clmpmSerialL";
      this.clmpmSerialL.Resizable = System.Windows.Forms.DataGridViewTriState.False;
      this.clmpmSerialL.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      this.clmpmSerialL.Width = 60;
      // 
      // clmpmFlow
      // 
      dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
      this.clmpmFlow.DefaultCellStyle = dataGridViewCellStyle8;
      this.clmpmFlow.HeaderText = "Flow";
      this.clmpmFlow.Name = "clmpmFlow";
      this.clmpmFlow.Resizable = System.Windows.Forms.DataGridViewTriState.False;
      this.clmpmFlow.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      this.clmpmFlow.Width = 60;
      // 
      // clmpmCorrect
      // 
      this.clmpmCorrect.HeaderText = "Correct";
      this.clmpmCorrect.Name = "clmpmCorrect";
      this.clmpmCorrect.Resizable = System.Windows.Forms.DataGridViewTriState.False;
      this.clmpmCorrect.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      this.clmpmCorrect.Width = 60;
      // 
      // clmpmMaxPress
      // 
      dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
      this.clmpmMaxPress.DefaultCellStyle = dataGridViewCellStyle9;
      this.clmpmMaxPress.HeaderText = "MaxPress";
      this.clmpmMaxPress.Name = "clmpmMaxPress";
      this.clmpmMaxPress.Resizable = System.Windows.Forms.DataGridViewTriState.False;
      this.clmpmMaxPress.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      this.clmpmMaxPress.Width = 60;
      // 
      // clmpmMinPress
      // 
      dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
      this.clmpmMinPress.DefaultCellStyle = dataGridViewCellStyle10;
      this.clmpmMinPress.HeaderText = "MinPress";
      this.clmpmMinPress.Name = "clmpmMinPress";
      this.clmpmMinPress.Resizable = System.Windows.Forms.DataGridViewTriState.False;
      this.clmpmMinPress.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      this.clmpmMinPress.Width = 60;
      // 
      // clmpmPressZero
      // 
      this.clmpmPressZero.HeaderText = "PressZero";
      this.clmpmPressZero.Name = "clmpmPressZero";
      this.clmpmPressZero.Resizable = System.Windows.Forms.DataGridViewTriState.False;
      this.clmpmPressZero.Width = 40;
      // 
      // clmpmPressFreq
      // 
      dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
      this.clmpmPressFreq.DefaultCellStyle = dataGridViewCellStyle11;
      this.clmpmPressFreq.HeaderText = "PressFreq";
      this.clmpmPressFreq.Name = "clmpmPressFreq";
      this.clmpmPressFreq.Resizable = System.Windows.Forms.DataGridViewTriState.False;
      this.clmpmPressFreq.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      this.clmpmPressFreq.Width = 60;
      // 
      // clmpmStart
      // 
      this.clmpmStart.HeaderText = "Start";
      this.clmpmStart.Name = "clmpmStart";
      this.clmpmStart.Resizable = System.Windows.Forms.DataGridViewTriState.False;
      this.clmpmStart.Width = 40;
      // 
      // clmpmStop
      // 
      this.clmpmStop.HeaderText = "Stop";
      this.clmpmStop.Name = "clmpmStop";
      this.clmpmStop.Resizable = System.Windows.Forms.DataGridViewTriState.False;
      this.clmpmStop.Width = 40;
      // 
      // clmpmTotal
      // 
      dataGridViewCellStyle12.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
      this.clmpmTotal.DefaultCellStyle = dataGridViewCellStyle12;
      this.clmpmTotal.HeaderText = "Total";
      this.clmpmTotal.Name = "clmpmTotal";
      this.clmpmTotal.Resizable = System.Windows.Forms.DataGridViewTriState.False;
      this.clmpmTotal.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      this.clmpmTotal.Width = 60;
      // 
      // clmpmDate
      // 
      dataGridViewCellStyle13.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
      this.clmpmDate.DefaultCellStyle = dataGridViewCellStyle13;
      this.clmpmDate.HeaderText = "Date";
      this.clmpmDate.Name = "clmpmDate";
      this.clmpmDate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
      this.clmpmDate.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      this.clmpmDate.Width = 60;
      // 
      // clmpmMode
      // 
      dataGridViewCellStyle14.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
      this.clmpmMode.DefaultCellStyle = dataGridViewCellStyle14;
      this.clmpmMode.HeaderText = "Mode";
      this.clmpmMode.Name = "clmpmMode";
      this.clmpmMode.ReadOnly = true;
      this.clmpmMode.Resizable = System.Windows.Forms.DataGridViewTriState.False;
      this.clmpmMode.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      this.clmpmMode.Width = 60;
      // 
      // grdt
      // 
      this.grdt.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.grdt.Location = new System.Drawing.Point(0, 101);
      this.grdt.Name = "grdt";
      this.grdt.Size = new System.Drawing.Size(595, 257);
      this.grdt.TabIndex = 10;
      // 
      // PumpPage
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
      this.Controls.Add(this.grdt);
      this.Controls.Add(this.gvPumps);
      this.Name = "PumpPage";
      this.Size = new System.Drawing.Size(719, 390);
      this.Controls.SetChildIndex(this.gvPumps, 0);
      this.Controls.SetChildIndex(this.grdt, 0);
      this.Controls.SetChildIndex(this.tabControl1, 0);
      this.tabControl1.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.gvPumps)).EndInit();
      this.ResumeLayout(false);
    }

    /// <summary>
    /// With read true, cells are filled from the stored records. With read false, the records are
    /// rebuilt from the rows and attached to the pumps. The gradient is handled in both cases.
    /// </summary>
    protected override void ref_data(bool read)
    {
      base.ref_data(read);//被禁止的话，后面的数据也不会显示。

      if (gvPumps.RowCount == 0)
      {
        string tag = ToString();
      }

      // The grid is touched only inside this Invoke. Invoke runs the delegate on the control's UI
      // thread and waits for it to finish.
      Invoke(new EventHandler(delegate(object s, EventArgs e)
      {
        PumpData pumpd = data as PumpData;
        // Rows are built only while the grid is empty, one for each control implementing IPump.
        // Row.Tag keeps the pump, and every handler below reads it back from there.
        if (gvPumps.RowCount == 0)
          for (int i = 0; i < ctrls.Length; i++)
            if (ctrls[i] as IPump != null)
            {
              Pump pump = ctrls[i] as Pump;
              int rowN = gvPumps.Rows.Add();
              DataGridViewRow row = gvPumps.Rows[rowN];
              row.Tag = pump;
              row.HeaderCell.Value = pump.Name;
            }

        if (read)
        {
          for (int r = 0; r < gvPumps.RowCount;r++ )
          {
            DataGridViewRow row = gvPumps.Rows[r];
            Pump pump = row.Tag as Pump;
            PumpD pumpD = null;
            // Records are found by name. A row with no matching record is skipped and keeps its
            // previous cell values.
            for (int i = 0; i < pumpd.pds.Length; i++)
              if (pumpd.pds[i].name == pump.Name)
              {
                pumpD = pumpd.pds[i];
                break;
              }
            if (pumpD == null) continue;

            row.Cells[clmpmID.Index            ].Value = pumpD.id;
            row.Cells[clmpmCserialH.Index      ].Value = pumpD.cSerialH;
            row.Cells[clmpmCserialL.Index      ].Value = pumpD.cSerialL;
            row.Cells[clmpmVersion.Index       ].Value = pumpD.version;
            row.Cells[clmpmCflow.Index         ].Value = pumpD.cFlow;
            row.Cells[clmpmCcorrect.Index      ].Value = pumpD.cCorrect;
            row.Cells[clmpmCpressure.Index     ].Value = pumpD.cPressure;
            row.Cells[clmpmCevent.Index        ].Value = pumpD.cEvent;
            row.Cells[clmpmCerror.Index        ].Value = pumpD.cError;
            row.Cells[clmpmSerialH.Index       ].Value = pumpD.serialH;
            row.Cells[clmpmSerialL.Index       ].Value = pumpD.serialL;
            row.Cells[clmpmFlow.Index          ].Value = pumpD.flow;
            row.Cells[clmpmCorrect.Index       ].Value = pumpD.correct;
            row.Cells[clmpmMaxPress.Index      ].Value = pumpD.pressMax;
            row.Cells[clmpmMinPress.Index      ].Value = pumpD.pressMin;
            row.Cells[clmpmPressFreq.Index     ].Value = pumpD.pressFreq;
            // Exactly one of the Start and Stop button cells shows a check mark, according to
            // running.
            row.Cells[clmpmStart.Index         ].Value = pumpD.running ? "√" : "";
            row.Cells[clmpmStop.Index          ].Value = pumpD.running ? "" : "√";
            row.Cells[clmpmTotal.Index         ].Value = pumpD.total;
            row.Cells[clmpmDate.Index          ].Value = pumpD.date;

            // Modes 1 to 5 pick their own text. Mode 0 and any value outside 0 to 5 show gdtLow.
            string gdtmode = strs.gdtLow;
            switch (pumpD.mode)
            {
            case 0: break;
            case 1: gdtmode = strs.gdtHigh1; break;
            case 2: gdtmode = strs.gdtHigh2; break;
            case 3: gdtmode = strs.gdtHigh3; break;
            case 4: gdtmode = strs.gdtHigh4; break;
            case 5: gdtmode = strs.gdtAux ; break;
            default: break;
            }
            row.Cells[clmpmMode.Index          ].Value = gdtmode;
          }
        }
        else
        {
          // Array.Resize keeps existing entries in order and pads with nulls or truncates. For
          // example, with 3 rows and 2 stored records, the third record is created new. Records
          // are then matched by position, renamed to the row's pump name, and shared with
          // pump.pumpD, so GrdtCmd sees the same objects.
          Array.Resize<PumpD>(ref pumpd.pds, gvPumps.RowCount);
          for (int i = 0; i < pumpd.pds.Length; i++)
          {
            if (pumpd.pds[i] == null) pumpd.pds[i] = new PumpD();
            PumpD pumpD = pumpd.pds[i];
            Pump pump = gvPumps.Rows[i].Tag as Pump;
            pump.pumpD = pumpD;
            pumpD.name = pump.Name;
          }
        }

        // The gradient data is passed by ref so grdt can both read it and store it back.
        grdt.ref_data(ref pumpd.grdt, read);
      }));
    }

    private void gvPumps_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
    {
      int r = e.RowIndex;
      int c = e.ColumnIndex;
      if (r < 0) return;//可能点在header上

      Pump pump = gvPumps.Rows[r].Tag as Pump;
      // Clicks on read-back columns request the value from the pump. Clicks on the button columns
      // send a write.
      if (c == clmpmID.Index       ) pump.rID();
      if (c == clmpmCserialH.Index ) pump.rSerialH();
      if (c == clmpmCserialL.Index ) pump.rSerialL();
      if (c == clmpmVersion.Index  ) pump.rVersion();
      if (c == clmpmCflow.Index    ) pump.rStatus();
      if (c == clmpmCcorrect.Index ) pump.rCorrect();

      if (c == clmpmPressZero.Index) pump.wPressZero();
      if (c == clmpmStart.Index    ) pump.wControl(true);
      if (c == clmpmStop.Index     ) pump.wControl(false);
      if (c == clmpmMode.Index)
      {
        // A left click calls CurrentMode. A right click advances the mode, then refreshes the page
        // with RefData(true) so the mode text is redrawn.
        if (e.Button == MouseButtons.Left) pump.CurrentMode();
        if (e.Button == MouseButtons.Right)
        {
          pump.NextMode();
          RefData(true);
        }
      }
    }

    private void gvPumps_CellEndEdit(object sender, DataGridViewCellEventArgs e)
    {
      int r = e.RowIndex;
      int c = e.ColumnIndex;

      Pump pump = gvPumps.Rows[r].Tag as Pump;
      DataGridViewCell cell = gvPumps.Rows[r].Cells[c];
      PumpData pumpd = data as PumpData;
      PumpD pumpD = null;
      // No break here, so if two records share a name, the last one wins.
      for (int i = 0; i < pumpd.pds.Length; i++)
        if (pumpd.pds[i].name == pump.Name)
          pumpD = pumpd.pds[i];

      object oV = cell.Value;
      // Expects "number-letter" text. For example, "12-A" splits into {"12","A"} and sends
      // wCorrect(12, 'A'). "12-" or "1-2-3" sends nothing, but the raw text is still stored in the
      // record.
      if (c == clmpmCorrect.Index)
      {
        string v = oV == null ? "" : oV.ToString();
        string[] vs = v.Split(new char[] {'-'});
        if(vs.Length==2)
        {
          int Vnum;
          if (int.TryParse(vs[0], out Vnum))
            if (vs[1].Length > 0)//要主的空格。
              pump.wCorrect(Vnum, vs[1][0]);
        }
        
        pumpD.correct = v;
      }
      else if (c == clmpmDate.Index)
      {
        // The date is sent and stored as plain text without any parsing.
        string v = oV == null ? "" : oV.ToString();
        pump.wStartDate(v);
        pumpD.date = v;
      }
      else
      {
        // An empty numeric cell sends nothing and leaves the record unchanged.
        if (oV == null) return;
        float fv = Convert.ToSingle(oV);

        // The integer settings go through float and a cast that truncates toward zero, so 12.7
        // would become 12.
        if (c == clmpmSerialH.Index  ) { int v = (int)fv; pump.wSerialH(v); pumpD.serialH = v; }
        if (c == clmpmSerialL.Index  ) { int v = (int)fv; pump.wSerialL(v); pumpD.serialL = v; }
        if (c == clmpmFlow.Index     ) { pump.wFlow(fv); pumpD.flow = fv; }
        if (c == clmpmMaxPress.Index ) { pump.wPressure(true, fv); pumpD.pressMax = fv; }
        if (c == clmpmMinPress.Index ) { pump.wPressure(false, fv); pumpD.pressMin = fv; }
        if (c == clmpmPressFreq.Index) { int v = (int)fv; pump.wPressFreq(v); pumpD.pressFreq = v; }
        if (c == clmpmTotal.Index    ) { int v = (int)fv; pump.wSealTotal(v); pumpD.total = v; }
      }
    }

    /// <summary>
    /// The base class handles start or stop first. After that, grdt receives the stored gradient
    /// and GrdtCmd as the callback for each flow step.
    /// </summary>
    public override void Control(bool start)
    {
      base.Control(start);
      PumpData pumpd = data as PumpData;
      grdt.Set(pumpd.grdt, GrdtCmd);
    }
    void GrdtCmd(float flow, float[] valves)
    {
      // For example, flow 1.0 with valves {60, 40} gives flows {0.6, 0.4}.
      float[] flows = new float[valves.Length];//梯度给出总流量和各溶剂百分比，换成各通道流量。
      for (int i = 0; i < flows.Length; i++) flows[i] = flow * valves[i] / 100;
      for (int r = 0; r < gvPumps.RowCount; r++ )
      {
        Pump pump = gvPumps.Rows[r].Tag as Pump;

        PumpD pumpd1 = pump.pumpD;
        // A mode 0 pump gets the summed flow (1.0 in the example) plus each channel's share as a
        // 1-based percent: wPercent(1, 60) and wPercent(2, 40). A pump in modes 1 to 4 gets only
        // the flow of channel mode-1. Mode 5 and higher receive nothing here.
        if (pumpd1.mode == 0)
        { //先把总流量设置了。
          float totalf = 0;
          for (int i = 0; i < flows.Length; i++) totalf += flows[i];
          pump.wFlow(totalf);
          // A total of zero skips the percent writes, which would otherwise divide by zero.
          if (totalf > 0)
            for (int i = 0; i < flows.Length; i++)
              pump.wPercent(i+1, 100*flows[i]/totalf);
        }
        else if (pumpd1.mode < 5) pump.wFlow(flows[pumpd1.mode - 1]);
      }
    }
  }
}
