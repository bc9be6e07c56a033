/*
 * Edits and runs an injection sequence for the sampler. Each grid row's Tag is an Injection
 * object, and the row's state is kept in its status cell colour. ref_data copies rows to and from
 * SmplData.injs. AnalyseInject picks a ready row, reports it to the window and asks the window to
 * inject. EndOrAbort advances the counters and moves on to the next ready row. Set must be called
 * first to supply the window's callbacks; until then no row choice is reported and AnalyseInject
 * returns false.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using GeneralCtrls;
using HardCtrl;

namespace CyraNex
{
    /// <summary>
    /// 进样器页面: 进样序列表(SmplData.injs), 手动进样.
    /// A row's state is kept in its status cell colour: blue ready, red injecting, gray done.
    /// The row's Tag is its Injection, so the current injection is the object in the list.
    /// </summary>
    public class SamplerPage : CtrlPage
    {
        #region UIFACE
        protected MyGridView gvSL;
        protected DataGridViewTextBoxColumn clmStatus;
        protected DataGridViewCheckBoxColumn clmUse;
        protected DataGridViewTextBoxColumn clmInjNum;
        protected DataGridViewTextBoxColumn clmInjNo;
        protected DataGridViewTextBoxColumn clmTime;
        protected GvTextBoxCtxBtnColumn clmSampleIdFmt;
        protected DataGridViewTextBoxColumn clmAmount;
        protected DataGridViewTextBoxColumn clmVolume;
        protected GvTextBoxCtxBtnColumn clmFileFmt;
        protected GvTextBoxCtxBtnColumn clmIcFile;
        protected DataGridViewCheckBoxColumn clmPrint;
        private ContextMenuStrip cmsSeq;
        private ToolStripMenuItem tsmiNew;
        private ToolStripMenuItem tsmiInsert;
        private ToolStripMenuItem tsmiDelete;
        private ToolStripMenuItem tsmiReset;
        private IContainer components = null;
        #endregion

        private static CyraNexStrs strs = new CyraNexStrs();
        private Color clrReady = Color.Blue;
        private Color clrSample = Color.Red;
        private Color clrOver = Color.Gray;
        /// <summary>
        /// One format menu serves both the sample ID and file name columns, and Fmt_STR uses it
        /// too.
        /// </summary>
        protected Cms_ParasFMT cmsFMT;
        /// <summary> 当前进样行 </summary>
        protected DataGridViewRow currRow = null;

        /// <summary>
        /// Set replaces these handlers outright rather than adding to them.
        /// </summary>
        private event ChooseSampleRow OnChooseSampleRow;
        private event AnalyseInject OnAnalyseInject;
        private event AnalyseStop OnAnalyseStop;
        private event CtrlsEnabled OnInjectEnabled;

        public SamplerPage()
        {
            InitializeComponent();
            clmStatus.HeaderText = strs.Status;
            clmUse.HeaderText = strs.Use;
            clmInjNum.HeaderText = strs.InjNum;
            clmInjNo.HeaderText = strs.Counter;
            clmTime.HeaderText = strs.Time + "\n[min]";
            clmSampleIdFmt.HeaderText = strs.SampleID;
            clmAmount.HeaderText = strs.Amount + "\n[-]";
            clmVolume.HeaderText = strs.Volumn + "\n[µL]";
            clmFileFmt.HeaderText = strs.File;
            clmIcFile.HeaderText = strs.InsConfigFile;
            clmPrint.HeaderText = strs.Print;
            tsmiNew.Text = strs.New;
            tsmiInsert.Text = strs.Insert;
            tsmiDelete.Text = strs.Delete;
            tsmiReset.Text = strs.ResetStatus;
            // 样品ID与文件名格式共用一个格式菜单, Fmt_STR 也用它
            clmSampleIdFmt.Tag = clmFileFmt.Tag = cmsFMT = new Cms_ParasFMT();
            OpenFileDialog f = new OpenFileDialog();
            f.Title = strs.InsConfigFile;
            f.Filter = g.Filter(".ic");
            f.InitialDirectory = Environment.CurrentDirectory;
            clmIcFile.Tag = f;
            // With typed columns, cell edits are parsed to int or float; text that can't be parsed
            // raises DataError.
            clmInjNum.ValueType = clmInjNo.ValueType = clmTime.ValueType = typeof(int);
            clmAmount.ValueType = clmVolume.ValueType = typeof(float);
            Name = strs.Sampler;
            data = new SmplData();
            data.DefaultData();
            InsPanel = new SmplPanel(this);
        }

        #region CtrlPage
        /// <summary>
        /// read: rows rebuilt from data (all ready) and the first usable row chosen; otherwise the
        /// rows replace data.injs.
        /// </summary>
        protected override void ref_data(bool read)
        {
            base.ref_data(read);
            SmplData sd = data as SmplData;
            if (sd == null) return;
            if (read)
            {
                // Rows are rebuilt and ToRow marks each one ready, so injected or done colours
                // don't survive a reload. Each row's injNo value is kept.
                gvSL.Rows.Clear();
                for (int i = 0; i < sd.injs.Length; i++)
                    ToRow(gvSL.Rows[gvSL.Rows.Add()], sd.injs[i]);
                // NextRow(null) scans from the first row.
                currRow = NextRow(null);
                if (currRow != null && OnChooseSampleRow != null) OnChooseSampleRow(currRow.Tag as Injection);
            }
            else
            {
                // Commits any cell still being edited before the rows are read.
                gvSL.EndEdit();
                // The array is new, but its elements are the same Injection objects from the row
                // Tags, updated in place.
                sd.injs = new Injection[gvSL.Rows.Count];
                for (int i = 0; i < sd.injs.Length; i++)
                    sd.injs[i] = ToInjection(gvSL.Rows[i]);
            }
        }

        public void Set(ChooseSampleRow onChooseSampleRow, AnalyseInject onAnalyseInject, AnalyseStop onAnalyseStop, CtrlsEnabled onInjectEnabled)
        {
            OnChooseSampleRow = onChooseSampleRow;
            OnAnalyseInject = onAnalyseInject;
            OnAnalyseStop = onAnalyseStop;
            OnInjectEnabled = onInjectEnabled;
        }

        /// <summary>
        /// 进样: the selected ready row (or the current one) is injected. Its row turns red and
        /// read-only until EndOrAbort; false when no usable row or the window refuses.
        /// </summary>
        public bool AnalyseInject(params int[] chnlNs)
        {
            if (!FinishEdit()) return false;
            DataGridViewRow row = null;
            // A selected row is used only if it is ready. Otherwise NextRow(currRow) searches from
            // currRow itself, then the rows below it.
            if (gvSL.SelectedRows.Count > 0 && IsReady(gvSL.SelectedRows[0])) row = gvSL.SelectedRows[0];
            if (row == null) row = NextRow(currRow);
            if (row == null)
            {
                MessageBox.Show(strs.ChkInjRow, Name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            currRow = row;
            // The row is reported before the inject callback runs, so the window sees this row's
            // values.
            if (OnChooseSampleRow != null) OnChooseSampleRow(ToInjection(row));
            // On refusal, currRow has already moved to this row, but the row stays blue and
            // editable.
            if (OnAnalyseInject == null || !OnAnalyseInject(chnlNs)) return false;
            SetStatus(row, clrSample);
            row.ReadOnly = true;
            return true;
        }

        /// <summary>
        /// 完成或终止进样: the counter and the row's injection number go up; the row is done once
        /// it has been injected injNum times, and the next usable row is chosen.
        /// </summary>
        public void EndOrAbort()
        {
            // also after a run the box's key started (it goes to the window, not through here)
            if (currRow == null) return;
            SmplData sd = data as SmplData;
            Injection inj = currRow.Tag as Injection;
            // The counter counts every ended or aborted injection across all rows, while injNo
            // counts only this row's.
            sd.counter++;
            inj.injNo++;
            currRow.Cells[clmInjNo.Index].Value = inj.injNo;
            currRow.ReadOnly = false;
            // New rows start with injNo 1. With injNum 2, the first end makes injNo 2 and the row
            // stays ready; the second makes it 3, which exceeds 2, so the row is done after two
            // injections.
            if (inj.injNo > inj.injNum)
            {
                SetStatus(currRow, clrOver);
                currRow.ReadOnly = true;
                DataGridViewRow next = NextRow(currRow);
                // If there is no later ready row, currRow stays on the done row. IsReady then
                // fails below, so no row choice is reported.
                if (next != null) currRow = next;
            }
            else SetStatus(currRow, clrReady);
            if (IsReady(currRow) && OnChooseSampleRow != null) OnChooseSampleRow(currRow.Tag as Injection);
        }

        public string Fmt_STR(string fmt, int insNo, string insName, string userName)
        {
            // With no current row, the injection number given to the format is 1.
            Injection inj = currRow == null ? null : currRow.Tag as Injection;
            return cmsFMT.FmtStr(fmt, inj == null ? 1 : inj.injNo, (data as SmplData).counter, insNo, insName, userName);
        }

        /// <summary> 结束编辑; false when the typed value cannot be committed </summary>
        public bool FinishEdit()
        {
            try
            {
                if (!gvSL.EndEdit()) return false;
                // Every row is written into its Injection. A value that can't be converted throws,
                // and the catch below shows the message.
                for (int i = 0; i < gvSL.Rows.Count; i++) ToInjection(gvSL.Rows[i]);
                return true;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                return false;
            }
        }

        public void General_Proc(string command)
        {
            // Only "New" is handled; it resets the data and rebuilds the rows. Other commands are
            // ignored.
            if (command == "New")
            {
                data.DefaultData();
                ref_data(true);
            }
        }

        public void Set_IcFile(string file)
        {
            // The selected row takes priority; without a selection the file goes to currRow.
            DataGridViewRow row = gvSL.SelectedRows.Count > 0 ? gvSL.SelectedRows[0] : currRow;
            if (row == null) return;
            // The cell shows the name without its extension, while the full path is kept in the
            // cell Tag, which is what ToInjection reads.
            row.Cells[clmIcFile.Index].Value = Path.GetFileNameWithoutExtension(file);
            row.Cells[clmIcFile.Index].Tag = file;
            (row.Tag as Injection).icFile = file;
        }

        public DataGridView PreviewPrintList { get { return gvSL; } }

        /// <summary>
        /// The status column is left out of the print preview.
        /// </summary>
        public string[] PreviewPrintExcepts { get { return new string[] { clmStatus.Name }; } }
        #endregion

        #region rows
        private Color GetStatus(DataGridViewRow row) { return row.Cells[clmStatus.Index].Style.BackColor; }
        private void SetStatus(DataGridViewRow row, Color color)
        {
            // SelectionBackColor is set too, so the colour stays visible on a selected row. Only
            // BackColor is read back by GetStatus.
            row.Cells[clmStatus.Index].Style.BackColor = row.Cells[clmStatus.Index].Style.SelectionBackColor = color;
        }
        private bool IsReady(DataGridViewRow row)
        {
            // A row is ready only when Use is checked and its status is blue.
            return row != null && (bool)row.Cells[clmUse.Index].Value && GetStatus(row) == clrReady;
        }
        /// <summary> first usable row from row on (row itself included); null when none </summary>
        private DataGridViewRow NextRow(DataGridViewRow row)
        {
            // The scan starts at row itself, not after it.
            for (int i = row == null ? 0 : row.Index; i < gvSL.Rows.Count; i++)
                if (IsReady(gvSL.Rows[i])) return gvSL.Rows[i];
            return null;
        }

        /// <summary> cell values into the row's Injection (the same object) </summary>
        private Injection ToInjection(DataGridViewRow row)
        {
            // The row's Tag is the Injection set by ToRow, and this method updates that object
            // rather than creating a new one.
            Injection inj = row.Tag as Injection;
            inj.use = (bool)row.Cells[clmUse.Index].Value;
            inj.injNum = Convert.ToInt32(row.Cells[clmInjNum.Index].Value);
            inj.injNo = Convert.ToInt32(row.Cells[clmInjNo.Index].Value);
            inj.time = Convert.ToInt32(row.Cells[clmTime.Index].Value);
            inj.sampleIdFmt = Convert.ToString(row.Cells[clmSampleIdFmt.Index].Value);
            inj.amount = Convert.ToSingle(row.Cells[clmAmount.Index].Value);
            inj.volumn = Convert.ToSingle(row.Cells[clmVolume.Index].Value);
            inj.fileFmt = Convert.ToString(row.Cells[clmFileFmt.Index].Value);
            // The path comes from the cell Tag, not from the displayed name.
            inj.icFile = (row.Cells[clmIcFile.Index].Tag as string) ?? "";
            inj.print = (bool)row.Cells[clmPrint.Index].Value;
            return inj;
        }

        private void ToRow(DataGridViewRow row, Injection inj)
        {
            row.Tag = inj;
            row.Cells[clmUse.Index].Value = inj.use;
            row.Cells[clmInjNum.Index].Value = inj.injNum;
            row.Cells[clmInjNo.Index].Value = inj.injNo;
            row.Cells[clmTime.Index].Value = inj.time;
            row.Cells[clmSampleIdFmt.Index].Value = inj.sampleIdFmt;
            row.Cells[clmAmount.Index].Value = inj.amount;
            row.Cells[clmVolume.Index].Value = inj.volumn;
            row.Cells[clmFileFmt.Index].Value = inj.fileFmt;
            row.Cells[clmIcFile.Index].Value = Path.GetFileNameWithoutExtension(inj.icFile);
            row.Cells[clmIcFile.Index].Tag = inj.icFile;
            row.Cells[clmPrint.Index].Value = inj.print;
            row.ReadOnly = false;
            SetStatus(row, clrReady);
        }

        private void cmsSeq_Click(object sender, EventArgs e)
        {
            DataGridViewRow src = gvSL.SelectedRows.Count > 0 ? gvSL.SelectedRows[0] : null;
            if (sender == tsmiNew || sender == tsmiInsert)
            {
                // 复制所选行 (无则默认); 新增在末尾, 插入在所选行前
                Injection inj = new Injection();
                // Copies the selected row's current values; with no selection, a default Injection
                // is used.
                if (src != null) inj.LoadFrom(ToInjection(src));
                // The copy starts its own injection count at 1.
                inj.injNo = 1;
                // Insert puts the row at the selected row's index, pushing that row down. New, or
                // Insert with no selection, appends to the end.
                int i = sender == tsmiInsert && src != null ? src.Index : -1;
                if (i < 0) i = gvSL.Rows.Add();
                else gvSL.Rows.Insert(i, 1);
                ToRow(gvSL.Rows[i], inj);
            }
            if (sender == tsmiDelete)
            {
                // 正在进样的行和最后一行不删
                for (int i = gvSL.Rows.Count - 1; i >= 0; i--)
                    if (gvSL.Rows[i].Selected && GetStatus(gvSL.Rows[i]) != clrSample && gvSL.Rows.Count > 1)
                    {
                        // Clearing currRow makes the next search start again from the top.
                        if (gvSL.Rows[i] == currRow) currRow = null;
                        gvSL.Rows.RemoveAt(i);
                    }
            }
            if (sender == tsmiReset)
            {
                for (int i = 0; i < gvSL.Rows.Count; i++)
                {
                    // An injecting row is left alone. Every other row, including a done row,
                    // becomes ready and editable again, but its injNo is not reset.
                    if (GetStatus(gvSL.Rows[i]) == clrSample) continue;
                    SetStatus(gvSL.Rows[i], clrReady);
                    gvSL.Rows[i].ReadOnly = false;
                }
            }
        }

        private void gvSL_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            MessageBox.Show(e.Exception.Message);
            // Cancelling keeps the user in the cell instead of letting the grid raise the
            // exception.
            e.Cancel = true;
        }

        private void gvSL_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // 空闲时点选一行即选为当前进样行
            if (e.RowIndex < 0 || !IsReady(gvSL.Rows[e.RowIndex])) return;
            // The current row can't be changed while an injection is running.
            if (currRow != null && GetStatus(currRow) == clrSample) return;
            currRow = gvSL.Rows[e.RowIndex];
            if (OnChooseSampleRow != null) OnChooseSampleRow(ToInjection(currRow));
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The order of columns in AddRange fixes each column's Index, which is used for all
        /// clm*.Index lookups in this class.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.gvSL = new HardCtrl.MyGridView();
            this.clmStatus = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmUse = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.clmInjNum = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmInjNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmSampleIdFmt = new GvTextBoxCtxBtnColumn();
            this.clmAmount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmVolume = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmFileFmt = new GvTextBoxCtxBtnColumn();
            this.clmIcFile = new GvTextBoxCtxBtnColumn();
            this.clmPrint = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.cmsSeq = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiNew = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiInsert = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiReset = new System.Windows.Forms.ToolStripMenuItem();
            this.tpHardParas.SuspendLayout();
            this.tabControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gvSL)).BeginInit();
            this.cmsSeq.SuspendLayout();
            this.SuspendLayout();
            // 
            // tpHardParas
            // 
            this.tpHardParas.Controls.Add(this.gvSL);
            this.tpHardParas.Size = new System.Drawing.Size(834, 365);
            // 
            // tabControl1
            // 
            this.tabControl1.Size = new System.Drawing.Size(842, 395);
            // 
            // gvSL
            // 
            this.gvSL.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clmStatus,
            this.clmUse,
            this.clmInjNum,
            this.clmInjNo,
            this.clmTime,
            this.clmSampleIdFmt,
            this.clmAmount,
            this.clmVolume,
            this.clmFileFmt,
            this.clmIcFile,
            this.clmPrint});
            this.gvSL.ContextMenuStrip = this.cmsSeq;
            this.gvSL.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gvSL.Name = "gvSL";
            this.gvSL.RowHeadersWidth = 31;
            this.gvSL.TabIndex = 0;
            this.gvSL.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gvSL_CellClick);
            this.gvSL.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.gvSL_DataError);
            // 
            // clmStatus
            // 
            this.clmStatus.Frozen = true;
            this.clmStatus.Name = "clmStatus";
            this.clmStatus.ReadOnly = true;
            this.clmStatus.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.clmStatus.Width = 46;
            // 
            // clmUse
            // 
            this.clmUse.Name = "clmUse";
            this.clmUse.Width = 40;
            // 
            // clmInjNum
            // 
            this.clmInjNum.Name = "clmInjNum";
            this.clmInjNum.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.clmInjNum.Width = 50;
            // 
            // clmInjNo
            // 
            this.clmInjNo.Name = "clmInjNo";
            this.clmInjNo.ReadOnly = true;
            this.clmInjNo.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.clmInjNo.Width = 50;
            // 
            // clmTime
            // 
            this.clmTime.Name = "clmTime";
            this.clmTime.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.clmTime.Width = 50;
            // 
            // clmSampleIdFmt
            // 
            this.clmSampleIdFmt.Name = "clmSampleIdFmt";
            this.clmSampleIdFmt.Width = 90;
            // 
            // clmAmount
            // 
            this.clmAmount.Name = "clmAmount";
            this.clmAmount.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.clmAmount.Width = 55;
            // 
            // clmVolume
            // 
            this.clmVolume.Name = "clmVolume";
            this.clmVolume.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.clmVolume.Width = 55;
            // 
            // clmFileFmt
            // 
            this.clmFileFmt.Name = "clmFileFmt";
            this.clmFileFmt.Width = 110;
            // 
            // clmIcFile
            // 
            this.clmIcFile.Name = "clmIcFile";
            this.clmIcFile.ReadOnly = true;
            this.clmIcFile.Width = 110;
            // 
            // clmPrint
            // 
            this.clmPrint.Name = "clmPrint";
            this.clmPrint.Width = 40;
            // 
            // cmsSeq
            // 
            this.cmsSeq.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiNew,
            this.tsmiInsert,
            this.tsmiDelete,
            this.tsmiReset});
            this.cmsSeq.Name = "cmsSeq";
            // 
            // tsmiNew
            // 
            this.tsmiNew.Name = "tsmiNew";
            this.tsmiNew.Text = "New";
            this.tsmiNew.Click += new System.EventHandler(this.cmsSeq_Click);
            // 
            // tsmiInsert
            // 
            this.tsmiInsert.Name = "tsmiInsert";
            this.tsmiInsert.Text = "Insert";
            this.tsmiInsert.Click += new System.EventHandler(this.cmsSeq_Click);
            // 
            // tsmiDelete
            // 
            this.tsmiDelete.Name = "tsmiDelete";
            this.tsmiDelete.Text = "Delete";
            this.tsmiDelete.Click += new System.EventHandler(this.cmsSeq_Click);
            // 
            // tsmiReset
            // 
            this.tsmiReset.Name = "tsmiReset";
            this.tsmiReset.Text = "Reset";
            this.tsmiReset.Click += new System.EventHandler(this.cmsSeq_Click);
            // 
            // SamplerPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "SamplerPage";
            this.Size = new System.Drawing.Size(842, 399);
            this.Controls.SetChildIndex(this.tabControl1, 0);
            this.tpHardParas.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gvSL)).EndInit();
            this.cmsSeq.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
