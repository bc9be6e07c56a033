/*
 * Shows an autosampler injection sequence as an editable grid and runs it by polling a trigger
 * value. Each grid row keeps an InjectionAISer in its Tag, and the colour of its Status cell
 * records its state: blue means ready, red means sampling and gray means done. AnalyseInject
 * checks the channels and the row, picks the starting row, starts the sampler and enables a 500 ms
 * timer. timer1_Tick acts only when EnumTrig has changed since the last tick, and then either
 * starts sampling or analysis, or closes the current row and starts the next usable one. ref_data
 * copies rows to and from the data object's injs array, and the cell validation handlers keep each
 * row's injection in step with edits.
 */
using HardCtrl;
using log4net;
using System.IO;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;
namespace DalroLor
{
    public class AutoSamplerPageAISer : SamplerPPage
    {


        protected static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Shared string table used for column headers, menu text and error messages.
        /// </summary>
        protected static DalroLorStrs strs = new DalroLorStrs();
        /// <summary>
        /// These four callbacks are assigned by Set and are called directly in ref_data and
        /// timer1_Tick, so Set must supply them before the grid is loaded or a run starts.
        /// </summary>
        protected event ChooseSampleRow OnChooseSampleRow;
        protected event AnalyseInject OnAnalyseInject;
        public event AnalyseStop OnAnalyseStop;
        protected event CtrlsEnabled OnInjectEnabled;

        /// <summary>
        /// Status colours act as row state: GetNextOrCurrInjRow skips clrOver rows, delete skips
        /// clrOver and clrSample rows, and the context menu enables Delete only on clrReady.
        /// </summary>
        private Color clrReady = Color.Blue;
        private Color clrSample = Color.Red;
        private Color clrOver = Color.Gray;

        protected Cms_ParasFMT cmsFMT;

        /// <summary>
        /// Trigger states; timer1_Tick handles StartSeq, Analyse, NoVial and EndSeq, while None and
        /// EndAnalyse cause no action.
        /// </summary>
        public enum Trig { None, StartSeq, Analyse, EndAnalyse, EndSeq, NoVial }
        /// <summary>
        /// Requested trigger; timer1_Tick compares it with trig each tick, so only a value that
        /// differs from the last handled one is acted on.
        /// </summary>
        public Trig EnumTrig;
        /// <summary>
        /// Last trigger handled by timer1_Tick.
        /// </summary>
        private Trig trig;
        /// <summary>
        /// 点击进样时可更新当前行（当进样顺序live开启时）
        /// </summary>
        protected DataGridViewRow currRow = null;

        /// <summary>
        /// Sequence grid; row order is the injection order that ref_data writes back to injs.
        /// </summary>
        private MyGridView gvSL;
        private ContextMenuStrip cmsSeq;
        private ToolStripMenuItem addToolStripMenuItem;
        private ToolStripMenuItem deleteToolStripMenuItem;
        private ToolStripMenuItem insertToolStripMenuItem;
        private ToolStripMenuItem statusToolStripMenuItem;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        /// <summary>
        /// Polling timer, 500 ms; the designer enables it, but the constructor disables it, and
        /// only AnalyseInject turns it on.
        /// </summary>
        private System.Windows.Forms.Timer timer1;
        private DataGridViewTextBoxColumn clmInjNo;
        private DataGridViewTextBoxColumn clmStatus;
        private DataGridViewCheckBoxColumn clmUse;
        private DataGridViewTextBoxColumn clmInjNum;
        private DataGridViewTextBoxColumn clmCurrInjNum;
        private DataGridViewTextBoxColumn clmTime;
        /// <summary>
        /// Its Tag receives the shared Cms_ParasFMT in the constructor.
        /// </summary>
        private GvTextBoxCtxBtnColumn clmSampleIdFmt;
        private DataGridViewTextBoxColumn clmAmount;
        private DataGridViewTextBoxColumn clmVolume;
        private DataGridViewTextBoxColumn clmWashNum;
        private GvTextBoxCtxBtnColumn clmFileFmt;
        /// <summary>
        /// Read-only column whose Tag holds an .ic file dialog; each cell shows the file name
        /// without extension, and the cell Tag holds the full path.
        /// </summary>
        private GvTextBoxCtxBtnColumn clmIcFile;
        private DataGridViewCheckBoxColumn clmPrint;
        public AutoSamplerPageAISer()
        {
            InitializeComponent();
            data = new AutoSmplDataAISer();
            InsPanel = new AutoSmplPanelAISer(this);
            // One Cms_ParasFMT serves both format columns and is also kept in cmsFMT for Fmt_STR.
            this.clmSampleIdFmt.Tag = this.clmFileFmt.Tag = cmsFMT = new Cms_ParasFMT();
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Title = strs.InsConfigFile;
            dialog.Filter = g.Filter(".ic");
            dialog.InitialDirectory = Environment.CurrentDirectory;
            this.clmIcFile.Tag = dialog;
            clmInjNo.HeaderText = strs.InjNo;
            clmStatus.HeaderText = strs.Status;
            clmUse.HeaderText = strs.Use;
            clmInjNum.HeaderText = strs.InjNum;
            // The unit goes on a second header line because the header style wraps text.
            clmTime.HeaderText = strs.Time + "\n[min]";
            clmSampleIdFmt.HeaderText = strs.SampleID;
            clmAmount.HeaderText = strs.Amount + "\n[-]";
            clmVolume.HeaderText = strs.Volumn + "\n[µL]";
            clmFileFmt.HeaderText = strs.File;
            clmIcFile.HeaderText = strs.InsConfigFile;
            clmPrint.HeaderText = strs.Print;
            clmWashNum.HeaderText = strs.AutoSmpl_WashTimes;
            clmCurrInjNum.HeaderText = strs.AutoSmpl_Used;

            addToolStripMenuItem.Text = strs.New;
            deleteToolStripMenuItem.Text = strs.Delete;
            statusToolStripMenuItem.Text = strs.Status;
            insertToolStripMenuItem.Text = strs.Insert;

            // ConvertToInjection unboxes these cells with (int) and (float) casts, so the stored
            // values must be boxed as exactly these types; ValueType makes the grid parse edits
            // into them.
            this.clmInjNum.ValueType = this.clmTime.ValueType
                = this.clmWashNum.ValueType = this.clmInjNo.ValueType
                = typeof(int);
            this.clmAmount.ValueType = this.clmVolume.ValueType
                = typeof(float);

            // Both triggers start equal, so the first tick after a run starts does nothing until
            // EnumTrig is set to a new value.
            this.EnumTrig = this.trig = Trig.None;
            this.timer1.Enabled = false;
        }

        /// <summary>
        /// With read true, rebuilds the grid from dataXp.injs, one tagged row per injection, and
        /// reports the first injection as chosen. With read false, rebuilds injs in grid order from
        /// the row Tags, which ConvertToInjection refreshes from the cells.
        /// </summary>
        protected override void ref_data(bool read)
        {
            AutoSmplDataAISer dataXp = data as AutoSmplDataAISer;
            int i;
            if (read)
            {
                // Clearing first keeps row index i in line with injs[i] during the loop.
                gvSL.Rows.Clear();
                for (i = 0; i < dataXp.injs.Length; i++)
                {
                    gvSL.Rows.Add();
                    ConvertToRow(gvSL.Rows[i], dataXp.injs[i] as InjectionAISer);
                }
                OnChooseSampleRow(dataXp.injs[0]);
            }
            else
            {
                // Sized to the current row count, so deleted rows drop out and inserted rows are
                // included.
                dataXp.injs = new Injection[gvSL.Rows.Count];
                for (i = 0; i < dataXp.injs.Length; i++)
                {
                    dataXp.injs[i] = ConvertToInjection(gvSL.Rows[i]);
                }
            }
        }
        /// <summary>
        /// 响应chromatoForm++的enable事件, 判读是否需要停止进样、但不进行断开硬件操作(此类由软件操作, 软件自己会进行断开硬件操作)
        /// </summary>
        /// <param name="enable"></param>
        public override void CtrlsEnabledChanged(bool enable)
        {
            // When controls are re-enabled during a run, the sequence is stopped here without
            // disconnecting the hardware.
            base.CtrlsEnabledChanged(enable);
            AutoSamplerAISer par = ctrls[0] as AutoSamplerAISer;
            if (enable)
            {
                if ((ctrls[0] as SamplerP).Sampling)
                {
                    // The timer is stopped before the row is closed, so no later trigger acts on
                    // the finished run; resetting both triggers to None lets the next run's
                    // StartSeq register as a change.
                    this.timer1.Enabled = false;
                    this.EndSampleSeq();
                    par.StartSample(false);
                    this.EnumTrig = this.trig = Trig.None;
                }
            }
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            try
            {
                AutoSamplerAISer par = ctrls[0] as AutoSamplerAISer;
                // Edge detection: if EnumTrig stays StartSeq across ticks it is handled once. If
                // it goes Analyse, then EndAnalyse, then Analyse again between two ticks, no
                // change is seen.
                if (this.trig == this.EnumTrig) return;
                // Recorded before the switch, so a trigger whose handling throws is not retried on
                // the next tick.
                this.trig = this.EnumTrig;
                InjectionAISer inj;
                Ctrl ctrl;
                switch (trig)
                {
                    case Trig.StartSeq:
                        {
                            if (currRow == null) return;//可能突然断开而产生的问题
                            inj = currRow.Tag as InjectionAISer;
                            this.OnChooseSampleRow(inj);
                            log.Debug("选择进样行======" + inj.injNo + " " + inj.fileFmt + " " + inj.OK);
                            // SelectionBackColor is set as well so the red mark stays visible
                            // while the row is selected.
                            currRow.Cells[clmStatus.Index].Style.BackColor
                                = currRow.Cells[clmStatus.Index].Style.SelectionBackColor
                                = clrSample;
                            currRow.Cells[clmIcFile.Index].Style.ForeColor = Color.Gray;//显示当前进样行
                            currRow.ReadOnly = true;
                            // Only controls that are in use and have an open port are put into
                            // sample mode.
                            foreach (Ctrl ctr in (ctrls[0] as SamplerP).Hard.ctrls)
                            {
                                ctrl = ctr;
                                if (ctrl.IsInsUsing && (ctrl as CtrlP).com != null && (ctrl as CtrlP).com.IsOpen)
                                {
                                    (ctrl as CtrlP).Sample(true);
                                }
                            }
                            break;
                        }
                    case Trig.Analyse:
                        {
                            // The count reported in sampleNumAndInjNum[1] is shown only when
                            // sampleNumAndInjNum[0] matches the current row's injNo.
                            if (par.sampleNumAndInjNum != null && currRow != null && (currRow.Tag as InjectionAISer).injNo == par.sampleNumAndInjNum[0])
                            {
                                currRow.Cells[clmCurrInjNum.Index].Value = par.sampleNumAndInjNum[1];
                                currRow.ReadOnly = true;
                            }
                            // For each channel this starts sampling, stamps its start time and
                            // asks OnAnalyseInject; the hardware loop is nested, so with two
                            // accepted channels each control gets Analy(true) twice.
                            foreach (Channel chnl in (ctrls[0] as SamplerP).channels)
                            {
                                chnl.ChnlSample(true);
                                chnl.dtBegin = DateTime.Now;
                                if (OnAnalyseInject(new int[] { chnl.N }))
                                {
                                    foreach (Ctrl ctr in (ctrls[0] as SamplerP).Hard.ctrls)
                                    {
                                        ctrl = ctr;
                                        if (ctrl.IsInsUsing && (ctrl as CtrlP).com != null && (ctrl as CtrlP).com.IsOpen)
                                        {
                                            (ctrl as CtrlP).Analy(true);
                                        }
                                    }
                                }
                            }
                            break;
                        }
                    case Trig.EndAnalyse:
                        break;
                    // Handled like EndSeq, except that the row's Status text is set to the no-vial
                    // message first.
                    case Trig.NoVial:
                        currRow.Cells[clmStatus.Index].Value = strs.NoVial;
                        this.EndSampleSeq();
                        // EndSampleSeq has just grayed currRow, so the search skips it. For
                        // example, if row 1 is current, row 2 has Use off and row 3 is used and
                        // ready, row 3 is returned.
                        currRow = GetNextOrCurrInjRow(false);
                        // A null row means no usable row is left, so the sampler stops and
                        // injecting is re-enabled.
                        if (currRow == null)
                        {//进样序列结束
                            par.StartSample(false);
                            this.OnInjectEnabled(true);
                            return;
                        }
                        // The timer stays enabled, so the next change of EnumTrig drives this new
                        // row.
                        par.StartSampleSeq(ConvertToInjection(currRow));
                        break;
                    case Trig.EndSeq:
                        this.EndSampleSeq();
                        currRow = GetNextOrCurrInjRow(false);
                        if (currRow == null)
                        {//进样序列结束
                            par.StartSample(false);
                            this.OnInjectEnabled(true);
                            return;
                        }
                        par.StartSampleSeq(ConvertToInjection(currRow));
                        break;
                }
            }
            catch (Exception i)
            {
                log.Error(i.Message);
                log.Error(i.StackTrace);
                MessageBox.Show(i.Message);
            }

        }
        /// <summary>
        /// 若select,则返回选择进样的行,否则当前进样行
        /// </summary>
        /// <param name="bySelected"></param>
        /// <returns></returns>
        private DataGridViewRow GetNextOrCurrInjRow(bool bySelected)
        {
            // When bySelected is true, the selected row must have Use checked and a blue status,
            // or an exception is thrown. The scan then starts at that row, or at currRow, or at
            // row 0 if there is none, and returns the first row with Use checked that is not gray,
            // or null if no row qualifies. Red rows are not skipped.
            DataGridViewRow row = null;
            if (bySelected)
            {
                if (gvSL.SelectedRows.Count != 0)
                {
                    if ((bool)gvSL.SelectedRows[0].Cells[clmUse.Index].Value
                    && gvSL.SelectedRows[0].Cells[clmStatus.Index].Style.BackColor == clrReady)
                        row = gvSL.SelectedRows[0];
                    else
                        throw new Exception(strs.Error_ChooseValidRow);
                }
                else
                {
                    row = gvSL.SelectedRows[0];
                }
            }
            else
                row = this.currRow;

            int i = row == null ? 0 : row.Index;
            row = gvSL.Rows[i];
            // Advances while Use is unchecked or the row is gray. When i runs past the end, row
            // keeps the last row, and the check after the loop turns it into null.
            while (i < gvSL.Rows.Count && (!(row != null && (bool)row.Cells[clmUse.Index].Value) || row.Cells[clmStatus.Index].Style.BackColor == clrOver))
            {
                if ((++i) < gvSL.Rows.Count)
                    row = gvSL.Rows[i];
            }
            if (i >= gvSL.Rows.Count) row = null;
            return row;
        }

        private void EndSampleSeq()
        {
            AutoSamplerAISer par = ctrls[0] as AutoSamplerAISer;

            // Channels and controls leave analysis before they leave sample mode; analysis is
            // stopped only if the sampler reports that it is analysing.
            if (par.Analying)
            {
                foreach (Channel chnl in par.channels)
                {
                    chnl.ChnlSample(false);
                    log.Debug("OnAnalyseStop chnlN=" + chnl.N);
                }
            }
            foreach (Ctrl ctr in (ctrls[0] as SamplerP).Hard.ctrls)
            {
                if (ctr.IsInsUsing && (ctr as CtrlP).com != null && (ctr as CtrlP).com.IsOpen)
                {
                    if (par.Analying)
                        (ctr as CtrlP).Analy(false);
                    (ctr as CtrlP).Sample(false);
                }
            }

            // Requires currRow to be set; the row is grayed and locked so later searches skip it.
            currRow.Cells[clmStatus.Index].Style.BackColor
                = currRow.Cells[clmStatus.Index].Style.SelectionBackColor
                = clrOver;
            currRow.ReadOnly = true;
        }

        /// <summary>
        /// Forwards the channel numbers to OnAnalyseStop; any exception, including a missing
        /// handler, is only logged.
        /// </summary>
        public void AnalyStop(params int[] chnlN)
        {
            try
            {
                OnAnalyseStop(chnlN);
            }
            catch (Exception e)
            {
                log.Error(e.Message);
                log.Error(e.StackTrace);
            }
        }

        public override void Set(ChooseSampleRow onChooseSampleRow, AnalyseInject onAnalyseInject, AnalyseStop onAnalyseStop, CtrlsEnabled onInjectEnabled)
        {
            // Assignment replaces any earlier handler rather than adding to it.
            this.OnChooseSampleRow = onChooseSampleRow;
            this.OnAnalyseInject = onAnalyseInject;
            this.OnAnalyseStop = onAnalyseStop;
            this.OnInjectEnabled = onInjectEnabled;
        }

        public override bool AnalyseInject(params int[] chnlNs)
        {
            // Order matters: checkChannel throws when no channel is in use. currRow is then taken
            // from the selection when idle, or continued from the current row when already
            // sampling. It is assigned before FinishEdit because FinishEdit validates currRow.
            // Only after that do the sampler, the first sequence and the timer start.
            try
            {
                AutoSamplerAISer par = ctrls[0] as AutoSamplerAISer;
                log.Debug("用户点击进样");
                checkChannel();
                currRow = GetNextOrCurrInjRow(!par.Sampling);
                if (currRow == null) throw new Exception(strs.Error_NoSequence);
                if (!FinishEdit()) return false;
                par.StartSample(true);
                par.StartSampleSeq(ConvertToInjection(currRow));
                timer1.Enabled = true;
                return true;
            }
            catch (Exception e)
            {
                log.Error(e.Message);
                log.Error(e.StackTrace);
                MessageBox.Show(e.Message);
                return false;
            }
        }

        public override string Fmt_STR(string fmt, int insNo, string insName, string userName)
        {
            // Without a status bean the format string is returned unchanged; otherwise it is
            // filled with the bean's injection and sample numbers.
            SmplStatusBean bean = (ctrls[0] as AutoSamplerAISer).statusBean;
            if (bean == null) return fmt;
            return cmsFMT.FmtStr(fmt, bean.injNum, bean.sampleNum, insNo, insName, userName);
        }
        public override bool FinishEdit()
        {
            try
            {
                // With no current row there is nothing to check, so any pending edit stays
                // uncommitted and true is returned.
                if (currRow == null) return true;
                // ConvertToInjection writes the cells into the row's injection before the range
                // checks, so the injection holds the values even when false is returned.
                InjectionAISer inj = ConvertToInjection(currRow);
                if (inj.washNum < 1 || inj.washNum > 9) throw new Exception("Wash times must be 1-9");
                if (inj.volumn < 1 || inj.volumn > 999) throw new Exception("Inject volume must be 1-999 ul");
                if (inj.time < 0 || inj.time > 99.9) throw new Exception("Interval must be 0-99.9 min");
                if (inj.injNum < 1 || inj.injNum > 9) throw new Exception("Repeat must be 1-9");
                // Commits any pending cell edit; its result becomes the return value.
                return this.gvSL.EndEdit();

            }
            catch (Exception e)
            {
                log.Error(e.Message);
                log.Error(e.StackTrace);
                MessageBox.Show(e.Message);
                return false;
            }
        }

        public override void General_Proc(string command)
        {
            SmplData dataXp = data as SmplData;
            switch (command)
            {
                // New resets the data to defaults and reloads the grid.
                case "New":
                    dataXp.DefaultData();
                    ref_data(true);
                    break;
                // Save writes the grid to the data and reloads it, and ConvertToRow then resets
                // every row to blue with a used count of 0.
                case "Save":
                    this.ref_data(false);
                    this.ref_data(true);
                    break;
            }
        }

        public override void Set_IcFile(string file)
        {
            // Only the first selected row changes. For example, methods/a.ic shows as "a", and the
            // full path goes to the cell Tag, which ConvertToInjection reads.
            if (gvSL.Rows.Count == 0) return;
            gvSL.SelectedRows[0].Cells[clmIcFile.Index].Value
                = Path.GetFileNameWithoutExtension(file);
            gvSL.SelectedRows[0].Cells[clmIcFile.Index].Tag
                = file;
        }

        private void checkChannel()
        {
            Boolean ok = false;
            List<Channel> chnls = (this.ctrls[0] as AutoSamplerAISer).channels;
            // A null channel list and a list with no channel in use both fail with the same
            // message.
            if (chnls == null)
                throw new Exception(strs.Error_CheckChannel);
            for (int i = 0; i < chnls.Count; i++)
            {
                if (chnls[i].IsInsUsing)
                {
                    ok = true;
                    break;
                }
            }
            if (!ok)
            {
                throw new Exception(strs.Error_CheckChannel);
            }
        }
        private InjectionAISer ConvertToInjection(DataGridViewRow row)
        {
            // Fills the row's existing Tag object instead of creating a new one, so the returned
            // instance is the one the row keeps. icFile comes from the cell Tag, which holds the
            // full path.
            InjectionAISer inj = row.Tag as InjectionAISer;
            inj.injNo = (int)row.Cells[clmInjNo.Index].Value;
            inj.fileFmt = (String)row.Cells[clmFileFmt.Index].Value;
            inj.icFile = (String)row.Cells[clmIcFile.Index].Tag;
            inj.print = (Boolean)row.Cells[clmPrint.Index].Value;
            inj.sampleIdFmt = (String)row.Cells[clmSampleIdFmt.Index].Value;
            inj.amount = (float)row.Cells[clmAmount.Index].Value;
            inj.time = (int)row.Cells[clmTime.Index].Value;
            inj.injNum = (int)row.Cells[clmInjNum.Index].Value;
            inj.volumn = (float)row.Cells[clmVolume.Index].Value;
            inj.washNum = (int)row.Cells[clmWashNum.Index].Value;
            inj.use = (Boolean)row.Cells[clmUse.Index].Value;
            return inj;
        }
        /// <summary>
        /// The Tag is set last, after the cells. The used count starts at 0 and the status at
        /// ready, so a loaded row is always available to GetNextOrCurrInjRow if Use is checked.
        /// </summary>
        private void ConvertToRow(DataGridViewRow row, InjectionAISer injection)
        {
            row.Cells[clmFileFmt.Index].Value = injection.fileFmt;
            row.Cells[clmIcFile.Index].Value = Path.GetFileNameWithoutExtension(injection.icFile);
            row.Cells[clmIcFile.Index].Tag = injection.icFile;
            row.Cells[clmInjNo.Index].Value = injection.injNo;
            row.Cells[clmPrint.Index].Value = injection.print;
            row.Cells[clmSampleIdFmt.Index].Value = injection.sampleIdFmt;
            row.Cells[clmAmount.Index].Value = injection.amount;
            row.Cells[clmTime.Index].Value = injection.time;
            row.Cells[clmInjNum.Index].Value = injection.injNum;
            row.Cells[clmVolume.Index].Value = injection.volumn;
            row.Cells[clmWashNum.Index].Value = injection.washNum;
            row.Cells[clmUse.Index].Value = injection.use;
            row.Cells[clmCurrInjNum.Index].Value = 0;

            row.Cells[clmStatus.Index].Style.BackColor
                = row.Cells[clmStatus.Index].Style.SelectionBackColor
                = clrReady;
            row.Tag = injection;
        }

        private void addToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Appends a copy of the first selected row's injection; its icFile is refreshed from
            // the cell Tag first so the copy gets the current path.
            int i = gvSL.Rows.Add();
            InjectionAISer ww = gvSL.SelectedRows[0].Tag as InjectionAISer;
            ww.icFile = (string)gvSL.SelectedRows[0].Cells[clmIcFile.Index].Tag;
            InjectionAISer injection = new InjectionAISer();
            injection.LoadFrom(ww);
            // The vial number goes up by one only for 1 to 49, so 12 becomes 13 but 50 stays 50.
            if (injection.injNo < 50 && injection.injNo > 0)
                injection.injNo++;
            injection.washNum = ww.washNum;
            ConvertToRow(gvSL.Rows[i], injection);
        }

        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            int[] idxs = new int[gvSL.SelectedRows.Count];
            for (int t = 0; t < gvSL.SelectedRows.Count; t++)
            {
                idxs[t] = gvSL.SelectedRows[t].Index;
            }
            // Descending order means removing a higher index never shifts a lower one still to be
            // removed; with rows 1 and 3 selected, row 3 goes first.
            Array.Sort(idxs);
            Array.Reverse(idxs);
            for (int t = 0; t < idxs.Length; t++)
            {
                DataGridViewRow row = gvSL.Rows[idxs[t]];
                // Rows that are sampling or done are kept.
                if (row.Cells[clmStatus.Index].Style.BackColor == clrOver
                || row.Cells[clmStatus.Index].Style.BackColor == clrSample) continue;
                // At least one row is always kept; this return also ends the remaining deletions.
                if (gvSL.Rows.Count == 1) return;
                gvSL.Rows.RemoveAt(idxs[t]);
            }
        }

        private void insertToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DataGridViewRow srcRow = gvSL.SelectedRows[0];
            // Inserting at the source index pushes the source row down one place, so srcRow.Index
            // now points one past the new row, which is why the new row is filled at srcRow.Index
            // - 1.
            gvSL.Rows.Insert(srcRow.Index, 1);
            InjectionAISer ww = gvSL.SelectedRows[0].Tag as InjectionAISer;
            InjectionAISer injection = new InjectionAISer();
            // Unlike add, the copy keeps the same vial number.
            injection.LoadFrom(ww);
            injection.washNum = ww.washNum;
            ConvertToRow(gvSL.Rows[srcRow.Index - 1], injection);
        }

        private void statusToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Ignored while sampling. Otherwise every row returns to ready, editable, with no
            // status text and a used count of 0, so a finished sequence can run again.
            if ((ctrls[0] as SamplerP).Sampling) return;
            for (int i = 0; i < gvSL.Rows.Count; i++)
            {
                gvSL.Rows[i].Cells[clmStatus.Index].Style.BackColor
                    = gvSL.Rows[i].Cells[clmStatus.Index].Style.SelectionBackColor
                    = clrReady;
                gvSL.Rows[i].Cells[clmIcFile.Index].Style.ForeColor = Color.Black;
                gvSL.Rows[i].ReadOnly = false;
                gvSL.Rows[i].Cells[clmStatus.Index].Value = "";
                gvSL.Rows[i].Cells[clmCurrInjNum.Index].Value = 0;
            }
        }

        /// <summary>
        /// Checks the edited text before it is committed. A FormatException from int.Parse shows
        /// the generic format message, other range errors show their own message, and e.Cancel
        /// keeps the cell in edit mode.
        /// </summary>
        private void gvSL_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            try
            {
                Object egVal = e.FormattedValue;
                int i;
                if (e.ColumnIndex == clmInjNo.Index)
                {
                    i = int.Parse(egVal.ToString());
                    // Vial numbers are limited to 1-50, matching the add menu's increment limit.
                    if (i < 1 || i > 50) throw new Exception(strs.Error_CheckVialNo + " 1-50");
                }
                if (e.ColumnIndex == clmWashNum.Index)
                {
                    i = int.Parse(egVal.ToString());
                    if (i < 1 || i > 9) throw new Exception(strs.Error_WashTimes);
                }
                else if (e.ColumnIndex == clmVolume.Index)
                {
                    i = int.Parse(egVal.ToString());
                    if (i < 1 || i > 999) throw new Exception(strs.Error_InjVolume);
                }
                else if (e.ColumnIndex == clmTime.Index)
                {
                    i = int.Parse(egVal.ToString());
                    // Because the text is parsed as int, the accepted interval here is 1 to 99.
                    if (i <= 0 || i > 99.9) throw new Exception(strs.Error_Interval);
                }
                else if (e.ColumnIndex == clmInjNum.Index)
                {
                    i = int.Parse(egVal.ToString());
                    if (i < 1 || i > 9) throw new Exception(strs.Error_Repeat);
                }
                else if (e.ColumnIndex == clmAmount.Index)
                {
                    i = int.Parse(egVal.ToString());
                    if (i <= 0) throw new Exception(strs.Error_Format);
                }
            }
            catch (FormatException)
            {
                MessageBox.Show(strs.Error_Format);
                e.Cancel = true;
            }
            catch (Exception ee)
            {
                MessageBox.Show(ee.Message);
                e.Cancel = true;
            }
        }

        private void gvSL_CellValidated(object sender, DataGridViewCellEventArgs e)
        {
            // Copies the committed value into the row's injection, so the Tag object mirrors the
            // grid between ref_data calls.
            InjectionAISer injection = gvSL.Rows[e.RowIndex].Tag as InjectionAISer;
            Object egVal = gvSL.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
            if (e.ColumnIndex == clmAmount.Index)
                injection.amount = float.Parse(egVal.ToString());
            else if (e.ColumnIndex == clmFileFmt.Index)
                injection.fileFmt = egVal == null ? "" : egVal.ToString();
            else if (e.ColumnIndex == clmIcFile.Index)
                injection.icFile = egVal == null ? "" : egVal.ToString();
            else if (e.ColumnIndex == clmInjNo.Index)
                injection.injNo = int.Parse(egVal.ToString());
            else if (e.ColumnIndex == clmInjNum.Index)
                injection.injNum = int.Parse(egVal.ToString());
            else if (e.ColumnIndex == clmPrint.Index)
                injection.print = Boolean.Parse(egVal.ToString());
            else if (e.ColumnIndex == clmSampleIdFmt.Index)
                injection.sampleIdFmt = egVal == null ? "" : egVal.ToString();
            else if (e.ColumnIndex == clmTime.Index)
                injection.time = int.Parse(egVal.ToString());
            else if (e.ColumnIndex == clmUse.Index)
                injection.use = Boolean.Parse(egVal.ToString());
            else if (e.ColumnIndex == clmVolume.Index)
                injection.volumn = float.Parse(egVal.ToString());
            else if (e.ColumnIndex == clmWashNum.Index)
                injection.washNum = int.Parse(egVal.ToString());
            // Clears the orange edit marker set in gvSL_CellBeginEdit.
            gvSL.Rows[e.RowIndex].Cells[clmUse.Index].Style.BackColor = gvSL.Rows[e.RowIndex].Cells[clmUse.Index].Style.SelectionBackColor = Color.Empty;
        }

        private void gvSL_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            // The Use cell turns orange to flag a row with an edit in progress.
            gvSL.Rows[e.RowIndex].Cells[clmUse.Index].Style.BackColor = gvSL.Rows[e.RowIndex].Cells[clmUse.Index].Style.SelectionBackColor = Color.Orange;
        }

        private void cmsSeq_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            AutoSamplerAISer par = ctrls[0] as AutoSamplerAISer;
            // Status reset is offered only when idle, and Delete only when the first selected row
            // is ready.
            statusToolStripMenuItem.Enabled = !par.Sampling;
            deleteToolStripMenuItem.Enabled = gvSL.SelectedRows[0].Cells[clmStatus.Index].Style.BackColor == clrReady;
        }
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Standard Dispose that releases the designer components, which include the context menu
        /// and the timer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Designer layout: builds the grid columns and styles, the context menu with its handlers,
        /// and the 500 ms timer.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
            gvSL = new HardCtrl.MyGridView();
            this.clmInjNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmStatus = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmUse = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.clmInjNum = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmCurrInjNum = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmSampleIdFmt = new DalroLor.GvTextBoxCtxBtnColumn();
            this.clmAmount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmVolume = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmWashNum = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmFileFmt = new DalroLor.GvTextBoxCtxBtnColumn();
            this.clmIcFile = new DalroLor.GvTextBoxCtxBtnColumn();
            this.clmPrint = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.cmsSeq = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.insertToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.tpHardParas.SuspendLayout();
            this.tabControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(gvSL)).BeginInit();
            this.cmsSeq.SuspendLayout();
            this.SuspendLayout();
            // 
            // tpHardParas
            // 
            this.tpHardParas.Controls.Add(gvSL);
            this.tpHardParas.Size = new System.Drawing.Size(834, 365);
            // 
            // tabControl1
            // 
            this.tabControl1.Size = new System.Drawing.Size(842, 395);
            // 
            // gvSL
            // 
            gvSL.AllowUserToAddRows = false;
            gvSL.AllowUserToDeleteRows = false;
            gvSL.AllowUserToResizeRows = false;
            gvSL.BackgroundColor = System.Drawing.Color.AliceBlue;
            gvSL.BorderStyle = System.Windows.Forms.BorderStyle.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            gvSL.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            gvSL.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            gvSL.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clmInjNo,
            this.clmStatus,
            this.clmUse,
            this.clmInjNum,
            this.clmCurrInjNum,
            this.clmTime,
            this.clmSampleIdFmt,
            this.clmAmount,
            this.clmVolume,
            this.clmWashNum,
            this.clmFileFmt,
            this.clmIcFile,
            this.clmPrint});
            gvSL.ContextMenuStrip = this.cmsSeq;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.PaleTurquoise;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            gvSL.DefaultCellStyle = dataGridViewCellStyle2;
            gvSL.Dock = System.Windows.Forms.DockStyle.Fill;
            gvSL.Location = new System.Drawing.Point(3, 3);
            gvSL.Margin = new System.Windows.Forms.Padding(0);
            gvSL.Name = "gvSL";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            gvSL.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            gvSL.RowHeadersWidth = 31;
            gvSL.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            gvSL.RowTemplate.Height = 18;
            gvSL.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            gvSL.ShowCellToolTips = false;
            gvSL.Size = new System.Drawing.Size(828, 359);
            gvSL.TabIndex = 8;
            gvSL.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.gvSL_CellBeginEdit);
            gvSL.CellValidated += new System.Windows.Forms.DataGridViewCellEventHandler(this.gvSL_CellValidated);
            gvSL.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.gvSL_CellValidating);
            // 
            // clmInjNo
            // 
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.clmInjNo.DefaultCellStyle = dataGridViewCellStyle4;
            this.clmInjNo.Frozen = true;
            this.clmInjNo.HeaderText = "InjNo";
            this.clmInjNo.Name = "clmInjNo";
            this.clmInjNo.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.clmInjNo.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.clmInjNo.Width = 40;
            // 
            // clmStatus
            // 
            this.clmStatus.Frozen = true;
            this.clmStatus.HeaderText = "Status";
            this.clmStatus.Name = "clmStatus";
            this.clmStatus.ReadOnly = true;
            this.clmStatus.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.clmStatus.Width = 46;
            // 
            // clmUse
            // 
            this.clmUse.Frozen = true;
            this.clmUse.HeaderText = "Use";
            this.clmUse.Name = "clmUse";
            this.clmUse.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.clmUse.Width = 40;
            // 
            // clmInjNum
            // 
            this.clmInjNum.Frozen = true;
            this.clmInjNum.HeaderText = "InjNum";
            this.clmInjNum.Name = "clmInjNum";
            this.clmInjNum.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.clmInjNum.Width = 50;
            // 
            // clmCurrInjNum
            // 
            this.clmCurrInjNum.Frozen = true;
            this.clmCurrInjNum.HeaderText = "CurrInjNum";
            this.clmCurrInjNum.Name = "clmCurrInjNum";
            this.clmCurrInjNum.ReadOnly = true;
            this.clmCurrInjNum.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.clmCurrInjNum.Width = 72;
            // 
            // clmTime
            // 
            this.clmTime.HeaderText = "Time";
            this.clmTime.Name = "clmTime";
            this.clmTime.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.clmTime.Width = 50;
            // 
            // clmSampleIdFmt
            // 
            this.clmSampleIdFmt.HeaderText = "SampleIdFmt";
            this.clmSampleIdFmt.Name = "clmSampleIdFmt";
            this.clmSampleIdFmt.Width = 82;
            // 
            // clmAmount
            // 
            this.clmAmount.HeaderText = "Amount";
            this.clmAmount.Name = "clmAmount";
            this.clmAmount.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.clmAmount.Width = 55;
            // 
            // clmVolume
            // 
            this.clmVolume.HeaderText = "Volume";
            this.clmVolume.Name = "clmVolume";
            this.clmVolume.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.clmVolume.Width = 52;
            // 
            // clmWashNum
            // 
            this.clmWashNum.HeaderText = "WashNum";
            this.clmWashNum.Name = "clmWashNum";
            this.clmWashNum.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.clmWashNum.Width = 66;
            // 
            // clmFileFmt
            // 
            this.clmFileFmt.HeaderText = "FileFmt";
            this.clmFileFmt.MinimumWidth = 60;
            this.clmFileFmt.Name = "clmFileFmt";
            this.clmFileFmt.Width = 82;
            // 
            // clmIcFile
            // 
            this.clmIcFile.HeaderText = "IcFile";
            this.clmIcFile.Name = "clmIcFile";
            this.clmIcFile.ReadOnly = true;
            this.clmIcFile.Width = 90;
            // 
            // clmPrint
            // 
            this.clmPrint.HeaderText = "Print";
            this.clmPrint.Name = "clmPrint";
            this.clmPrint.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.clmPrint.ToolTipText = "需开启谱图处理窗口";
            this.clmPrint.Width = 40;
            // 
            // cmsSeq
            // 
            this.cmsSeq.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addToolStripMenuItem,
            this.deleteToolStripMenuItem,
            this.insertToolStripMenuItem,
            this.statusToolStripMenuItem});
            this.cmsSeq.Name = "cmsSeq";
            this.cmsSeq.Size = new System.Drawing.Size(153, 114);
            this.cmsSeq.Opening += new System.ComponentModel.CancelEventHandler(this.cmsSeq_Opening);
            // 
            // addToolStripMenuItem
            // 
            this.addToolStripMenuItem.Name = "addToolStripMenuItem";
            this.addToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.addToolStripMenuItem.Text = "Add";
            this.addToolStripMenuItem.Click += new System.EventHandler(this.addToolStripMenuItem_Click);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.deleteToolStripMenuItem.Text = "Delete";
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // insertToolStripMenuItem
            // 
            this.insertToolStripMenuItem.Name = "insertToolStripMenuItem";
            this.insertToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.insertToolStripMenuItem.Text = "Insert";
            this.insertToolStripMenuItem.Click += new System.EventHandler(this.insertToolStripMenuItem_Click);
            // 
            // statusToolStripMenuItem
            // 
            this.statusToolStripMenuItem.Name = "statusToolStripMenuItem";
            this.statusToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.statusToolStripMenuItem.Text = "Status";
            this.statusToolStripMenuItem.Click += new System.EventHandler(this.statusToolStripMenuItem_Click);
            // 
            // dataGridViewTextBoxColumn1
            // 
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.dataGridViewTextBoxColumn1.DefaultCellStyle = dataGridViewCellStyle5;
            this.dataGridViewTextBoxColumn1.Frozen = true;
            this.dataGridViewTextBoxColumn1.HeaderText = "InjNo";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewTextBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn1.Width = 40;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.Frozen = true;
            this.dataGridViewTextBoxColumn2.HeaderText = "Status";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            this.dataGridViewTextBoxColumn2.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewTextBoxColumn2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn2.Width = 40;
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 500;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // AutoSamplerPageAISer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "AutoSamplerPageAISer";
            this.Size = new System.Drawing.Size(842, 399);
            this.Controls.SetChildIndex(this.tabControl1, 0);
            this.tpHardParas.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(gvSL)).EndInit();
            this.cmsSeq.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
