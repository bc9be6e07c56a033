/*
 * Drives manual sample injection from a grid page. SamplerPage keeps a sequence of Injection rows
 * in SmplData, copies them between grid and data through ref_data, and keeps curRow on the row in
 * use; ChooseRow reports that row through the ChooseSampleRow callback. AnalyseInject first asks
 * the host through the AnalyseInject callback, then starts sampling and analysis on the
 * instrument's in-use devices with open ports and counts the injection. EndOrAbort stops those
 * devices and, with auto-sampling on, injects the next used row. Sampler reads its counter from,
 * and writes its display strings into, the page's SmplData.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using HardCtrl;
using GeneralCtrls;
using log4net;

namespace DalroLor
{
    /// <summary>
    /// 手动进样器：无通讯口，由进样页面(SamplerPage)驱动一次进样
    /// </summary>
    public class Sampler : SamplerP
    {
        public Sampler(Hard hard, string name, byte hwc) : base(hard, name, hwc) { }

        public override int Counter
        {
            // Yields -1 when no page is attached or its data is not a SmplData; otherwise the
            // page's injection count, which SamplerPage.AnalyseInject raises by one per accepted
            // injection.
            get { return CtrlPage != null && CtrlPage.data is SmplData ? (CtrlPage.data as SmplData).counter : -1; }
        }

        /// <summary>
        /// i=0：左上角的文件/样品信息；i=1：右下角的计数
        /// </summary>
        public override void set_strs(byte i, Color color, params string[] strs)
        {
            string s = "";
            // Each string is followed by a newline, so "A","B" becomes A, newline, B, newline, and
            // no strings gives an empty text.
            for (int j = 0; j < strs.Length; j++) s += strs[j] + "\n";
            SmplData sd = CtrlPage == null ? null : CtrlPage.data as SmplData;
            // Without a page holding SmplData the text is dropped; any i other than 0 or 1 is
            // ignored as well.
            if (sd == null) return;
            if (i == 0) { sd.color0 = color; sd.str0s = s; }
            if (i == 1) { sd.color1 = color; sd.str1s = s; }
        }

        /// <summary>
        /// 进样页面在进样开始/结束时设置采样、分析状态（外触发的启动-停止据此切换）
        /// </summary>
        public void SetSampling(bool start)
        {
            // Both inherited flags are set together, so a manual injection counts as sampling and
            // analysing at once.
            sampling = analying = start;
        }
    }

    /// <summary>
    /// 所有进样器页面的基类：进样、结束、文件名格式、序列编辑
    /// </summary>
    public class SamplerPPage : CtrlPage
    {
        protected static DalroLorStrs strs = new DalroLorStrs();
        /// <summary>
        /// Callbacks supplied by the host through Set; each may be null, and SamplerPage checks the
        /// ones it calls before use.
        /// </summary>
        protected ChooseSampleRow onChooseSampleRow;
        protected AnalyseInject onAnalyseInject;
        protected AnalyseStop onAnalyseStop;
        protected CtrlsEnabled onInjectEnabled;

        public virtual DataGridView PreviewPrintList { get { return null; } }
        public virtual string[] PreviewPrintExcepts { get { return null; } }

        public virtual void Set(ChooseSampleRow onChooseSampleRow, AnalyseInject onAnalyseInject, AnalyseStop onAnalyseStop, CtrlsEnabled onInjectEnabled)
        {
            this.onChooseSampleRow = onChooseSampleRow;
            this.onAnalyseInject = onAnalyseInject;
            this.onAnalyseStop = onAnalyseStop;
            this.onInjectEnabled = onInjectEnabled;
        }
        /// <summary>
        /// Defaults for pages without a sequence: injection is refused, editing always succeeds and
        /// format strings come back unchanged.
        /// </summary>
        public virtual bool AnalyseInject(params int[] chnlNs) { return false; }
        public virtual bool FinishEdit() { return true; }
        public virtual string Fmt_STR(string fmt, int insNo, string insName, string userName) { return fmt; }
        public virtual void General_Proc(string command) { }
        public virtual void Set_IcFile(string file) { }

        /// <summary>
        /// 完成或终止实验：所用仪器停止分析、采样
        /// </summary>
        public virtual void EndOrAbort()
        {
            // The sampler is the page's first control; with no controls, or a first control that
            // is not a SamplerP, nothing is stopped.
            SamplerP sp = ctrls == null || ctrls.Length == 0 ? null : ctrls[0] as SamplerP;
            if (sp == null) return;
            // Read once before the loop: devices receive Analy(false) only if analysis was
            // running, while Sample(false) goes to every device found.
            bool analying = sp.Analying;
            foreach (CtrlP c in UsedCtrls(sp))
            {
                if (analying) c.Analy(false);
                c.Sample(false);
            }
            // Cleared after the devices stop, so the sampler's flags go down last.
            if (sp is Sampler) (sp as Sampler).SetSampling(false);
        }

        /// <summary>
        /// 同一仪器中在用、且通讯口已打开的器件（进样器及通道除外）
        /// </summary>
        protected static List<CtrlP> UsedCtrls(SamplerP sp)
        {
            List<CtrlP> list = new List<CtrlP>();
            // nctrls is preferred; ctrls is used only when nctrls is null.
            Ctrl[] all = sp.Hard.nctrls ?? sp.Hard.ctrls;
            foreach (Ctrl c in all)
            {
                CtrlP cp = c as CtrlP;
                // The sampler itself, any other sampler and channels are skipped; AnalyseInject
                // handles channels separately through sp.channels.
                if (cp == null || cp == sp || cp is SamplerP || cp is Channel) continue;
                // Only devices in use, on the same instrument number and with an open port are
                // returned; an empty list means injecting or ending starts or stops nothing.
                if (cp.IsInsUsing && cp.insNo == sp.insNo && cp.com != null && cp.com.IsOpen) list.Add(cp);
            }
            return list;
        }
    }

    /// <summary>
    /// 手动进样页面：进样序列（Injection行），文件名/样品编号格式，进样
    /// </summary>
    public class SamplerPage : SamplerPPage
    {
        protected static ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        protected MyGridView gvSL;
        protected CheckBox cbAutoSample;
        /// <summary>
        /// Shared by the sample-ID and file-name columns through their Tag, and used by Fmt_STR to
        /// expand format strings.
        /// </summary>
        protected Cms_ParasFMT cmsFMT = new Cms_ParasFMT();
        DataGridViewTextBoxColumn clmInjNo, clmInjNum, clmTime, clmAmount, clmVolume;
        DataGridViewCheckBoxColumn clmUse, clmPrint;
        GvTextBoxCtxBtnColumn clmSampleIdFmt, clmFileFmt, clmIcFile;
        /// <summary>当前进样行</summary>
        protected int curRow = -1;

        public SamplerPage()
        {
            gvSL = new MyGridView();
            // Must come after the MyGridView constructor, which turns adding rows off; the
            // placeholder new row this enables is skipped when the grid is saved.
            gvSL.AllowUserToAddRows = true;
            gvSL.Dock = DockStyle.Fill;
            gvSL.RowHeadersVisible = false;
            gvSL.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            clmInjNo = new DataGridViewTextBoxColumn(); clmInjNo.HeaderText = strs.InjNo; clmInjNo.ValueType = typeof(int);
            clmUse = new DataGridViewCheckBoxColumn(); clmUse.HeaderText = strs.Use;
            clmInjNum = new DataGridViewTextBoxColumn(); clmInjNum.HeaderText = strs.InjNum; clmInjNum.ValueType = typeof(int);
            clmTime = new DataGridViewTextBoxColumn(); clmTime.HeaderText = strs.Time + "\n[min]"; clmTime.ValueType = typeof(int);
            clmSampleIdFmt = new GvTextBoxCtxBtnColumn(); clmSampleIdFmt.HeaderText = strs.SampleID;
            clmAmount = new DataGridViewTextBoxColumn(); clmAmount.HeaderText = strs.Amount + "\n[-]"; clmAmount.ValueType = typeof(float);
            clmVolume = new DataGridViewTextBoxColumn(); clmVolume.HeaderText = strs.Volumn + "\n[µL]"; clmVolume.ValueType = typeof(float);
            clmFileFmt = new GvTextBoxCtxBtnColumn(); clmFileFmt.HeaderText = strs.File;
            clmIcFile = new GvTextBoxCtxBtnColumn(); clmIcFile.HeaderText = strs.InsConfigFile;
            clmPrint = new DataGridViewCheckBoxColumn(); clmPrint.HeaderText = strs.Print;
            gvSL.Columns.AddRange(new DataGridViewColumn[] { clmInjNo, clmUse, clmInjNum, clmTime, clmSampleIdFmt, clmAmount, clmVolume, clmFileFmt, clmIcFile, clmPrint });
            clmSampleIdFmt.Tag = clmFileFmt.Tag = cmsFMT;
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Title = strs.InsConfigFile;
            dialog.Filter = g.Filter(".ic");
            clmIcFile.Tag = dialog;
            gvSL.DefaultValuesNeeded += gvSL_DefaultValuesNeeded;
            cbAutoSample = new CheckBox();
            cbAutoSample.Text = strs.AutoSampler;
            cbAutoSample.Dock = DockStyle.Bottom;
            // Stays hidden until ref_data reads data whose useCtrlAutoSample is set.
            cbAutoSample.Visible = false;
            tpHardParas.Controls.Add(gvSL);
            tpHardParas.Controls.Add(cbAutoSample);

            Name = strs.Sampler;
            // The data object is created before InsPanel, which receives the page;
            // SamplerPage10Tv2_11 replaces both afterwards.
            data = new SmplData();
            Shared = false;
            InsPanel = new SmplPanel(this);
        }

        void gvSL_DefaultValuesNeeded(object sender, DataGridViewRowEventArgs e)
        {
            // Fills a new row from a default Injection, then numbers it by position: the third row
            // gets injection number 3, whatever the default injNo is.
            ToRow(e.Row, new Injection());
            e.Row.Cells[clmInjNo.Index].Value = e.Row.Index + 1;
        }

        void ToRow(DataGridViewRow row, Injection inj)
        {
            row.Cells[clmInjNo.Index].Value = inj.injNo;
            row.Cells[clmUse.Index].Value = inj.use;
            row.Cells[clmInjNum.Index].Value = inj.injNum;
            row.Cells[clmTime.Index].Value = inj.time;
            row.Cells[clmSampleIdFmt.Index].Value = inj.sampleIdFmt;
            row.Cells[clmAmount.Index].Value = inj.amount;
            row.Cells[clmVolume.Index].Value = inj.volumn;
            row.Cells[clmFileFmt.Index].Value = inj.fileFmt;
            // The cell shows only the file name without extension, while the Tag keeps the full
            // path; ToInjection reads the Tag, so the path survives a round trip.
            row.Cells[clmIcFile.Index].Value = Path.GetFileNameWithoutExtension(inj.icFile);
            row.Cells[clmIcFile.Index].Tag = inj.icFile;
            row.Cells[clmPrint.Index].Value = inj.print;
        }

        Injection ToInjection(DataGridViewRow row)
        {
            Injection inj = new Injection();
            // Convert turns empty (null) cells into 0, false or an empty string; text that cannot
            // be converted throws, which FinishEdit catches and reports.
            inj.injNo = Convert.ToInt32(row.Cells[clmInjNo.Index].Value);
            inj.use = Convert.ToBoolean(row.Cells[clmUse.Index].Value);
            inj.injNum = Convert.ToInt32(row.Cells[clmInjNum.Index].Value);
            inj.time = Convert.ToInt32(row.Cells[clmTime.Index].Value);
            inj.sampleIdFmt = Convert.ToString(row.Cells[clmSampleIdFmt.Index].Value);
            inj.amount = Convert.ToSingle(row.Cells[clmAmount.Index].Value);
            inj.volumn = Convert.ToSingle(row.Cells[clmVolume.Index].Value);
            inj.fileFmt = Convert.ToString(row.Cells[clmFileFmt.Index].Value);
            inj.icFile = Convert.ToString(row.Cells[clmIcFile.Index].Tag);
            inj.print = Convert.ToBoolean(row.Cells[clmPrint.Index].Value);
            return inj;
        }

        protected override void ref_data(bool read)
        {
            base.ref_data(read);
            SmplData sd = data as SmplData;
            if (read)
            {
                // Reading rebuilds the grid from sd.injs, then restarts selection: curRow is reset
                // and the first used row is chosen and reported.
                gvSL.Rows.Clear();
                for (int i = 0; i < sd.injs.Length; i++)
                    ToRow(gvSL.Rows[gvSL.Rows.Add()], sd.injs[i]);
                cbAutoSample.Visible = sd.useCtrlAutoSample;
                cbAutoSample.Checked = sd.autoSample;
                clmFileFmt.Visible = sd.useCtrlF;
                curRow = -1;
                ChooseRow(false);
            }
            else
            {
                // Commits the cell being edited so its value is included; the placeholder new row
                // is left out.
                gvSL.EndEdit();
                List<Injection> injs = new List<Injection>();
                foreach (DataGridViewRow row in gvSL.Rows)
                    if (!row.IsNewRow) injs.Add(ToInjection(row));
                sd.injs = injs.ToArray();
                sd.autoSample = cbAutoSample.Checked;
            }
        }

        /// <summary>
        /// 选当前进样行：next为真时从当前行之后找下一个在用的行；找到则通知程序
        /// </summary>
        protected bool ChooseRow(bool next)
        {
            SmplData sd = data as SmplData;
            // next starts after the current row; otherwise the current row is tried first, and -1
            // starts at 0. Example: use flags false, true, true with curRow -1: ChooseRow(false)
            // picks 1, ChooseRow(true) then picks 2, and a further ChooseRow(true) returns false,
            // leaving curRow at 2.
            int from = next ? curRow + 1 : Math.Max(curRow, 0);
            for (int i = from; i < sd.injs.Length; i++)
            {
                if (!sd.injs[i].use) continue;
                curRow = i;
                // The callback fires even when the row is not on the grid; the grid row is
                // selected only if it exists and is not the placeholder.
                if (onChooseSampleRow != null) onChooseSampleRow(sd.injs[i]);
                if (i < gvSL.Rows.Count && !gvSL.Rows[i].IsNewRow) gvSL.Rows[i].Selected = true;
                return true;
            }
            return false;
        }

        public override bool FinishEdit()
        {
            try
            {
                // If the edit cannot be committed, nothing is saved and false is returned.
                if (!gvSL.EndEdit()) return false;
                ref_data(false);
                // Rows removed during editing can leave curRow past the end; then selection
                // restarts from the first used row, otherwise the current row is reported again
                // with its edited values.
                if (curRow < 0 || curRow >= (data as SmplData).injs.Length) { curRow = -1; ChooseRow(false); }
                else if (onChooseSampleRow != null) onChooseSampleRow((data as SmplData).injs[curRow]);
                return true;
            }
            catch (Exception e)
            {
                log.Error(e.Message);
                MessageBox.Show(e.Message);
                return false;
            }
        }

        /// <summary>
        /// 进样：程序接受后，同一仪器的器件开始采样、分析
        /// </summary>
        public override bool AnalyseInject(params int[] chnlNs)
        {
            // The host decides through the callback; if it is missing or refuses, no device,
            // channel or counter is touched.
            SamplerP sp = ctrls[0] as SamplerP;
            if (onAnalyseInject == null || !onAnalyseInject(chnlNs)) return false;
            // Taken before SetSampling(true): devices get Sample(true) only on the first injection
            // of a run, but Analy(true) on every injection.
            bool first = !sp.Sampling;
            if (sp.channels != null)
                foreach (Channel ch in sp.channels) if (ch.IsInsUsing) ch.dtBegin = DateTime.Now;
            foreach (CtrlP cp in UsedCtrls(sp))
            {
                if (first) cp.Sample(true);
                cp.Analy(true);
            }
            if (sp is Sampler) (sp as Sampler).SetSampling(true);
            (data as SmplData).counter++;
            return true;
        }

        /// <summary>
        /// 结束：自动进样时转到下一行
        /// </summary>
        public override void EndOrAbort()
        {
            // Stops devices first; then, with auto-sampling both offered and checked, the next
            // used row is chosen and injected at once, so the end of each run starts the next
            // until ChooseRow finds no further used row.
            base.EndOrAbort();
            SmplData sd = data as SmplData;
            if (sd.useCtrlAutoSample && sd.autoSample && ChooseRow(true))
                AnalyseInject();
        }

        public override string Fmt_STR(string fmt, int insNo, string insName, string userName)
        {
            SmplData sd = data as SmplData;
            // injNo of the current row, or 0 when no row is chosen or curRow is out of range.
            int injNo = curRow >= 0 && curRow < sd.injs.Length ? sd.injs[curRow].injNo : 0;
            return cmsFMT.FmtStr(fmt, sd.counter, injNo, insNo, insName, userName);
        }

        public override void General_Proc(string command)
        {
            SmplData sd = data as SmplData;
            switch (command)
            {
                // New resets the data to defaults and reloads the grid; Save copies the grid into
                // the data; other commands do nothing.
                case "New":
                    sd.DefaultData();
                    ref_data(true);
                    break;
                case "Save":
                    ref_data(false);
                    break;
            }
        }

        public override void Set_IcFile(string file)
        {
            // Only a real selected row is changed; as in ToRow, the name is shown while the Tag
            // keeps the full path.
            if (gvSL.SelectedRows.Count == 0 || gvSL.SelectedRows[0].IsNewRow) return;
            gvSL.SelectedRows[0].Cells[clmIcFile.Index].Value = Path.GetFileNameWithoutExtension(file);
            gvSL.SelectedRows[0].Cells[clmIcFile.Index].Tag = file;
        }

        /// <summary>
        /// The live grid is handed out, so callers also see edits not yet saved into the data.
        /// </summary>
        public override DataGridView PreviewPrintList { get { return gvSL; } }
        public override string[] PreviewPrintExcepts { get { return new string[] { clmUse.Name, clmPrint.Name }; } }

        public override void CtrlsEnabledChanged(bool enabled)
        {
            base.CtrlsEnabledChanged(enabled);
            // The sequence cannot be edited while the controls are disabled.
            gvSL.ReadOnly = !enabled;
        }
    }
}

namespace DalroLor.Page.Sampler
{
    /// <summary>
    /// 10Tv2.11的进样页面：多一个“自动进样”选项
    /// </summary>
    public class SamplerPage10Tv2_11 : SamplerPage
    {
        /// <summary>
        /// The base constructor has already built the grid and a panel around a plain SmplData;
        /// both the data and the panel are replaced here.
        /// </summary>
        public SamplerPage10Tv2_11()
        {
            data = new SmplData10Tv2_11();
            InsPanel = new SmplPanel(this);
        }
    }
}
