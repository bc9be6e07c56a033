/*
 * Builds the auto-sampler settings page from three grids and a syringe selector. The grids hold
 * system settings, analysis methods and the injection sequence, and they are filled and read by
 * reflection over the public fields of the event objects. ref_data(true) copies the sampler's
 * objects and the saved sequence into the grids. ref_data(false) validates the grids and copies
 * them back. AnalyseInject saves edits, starts the first sequence row and enables a 500 ms timer.
 * The timer polls the public flags startSample, nextSample and nextSampleRow on the UI thread to
 * start analysis, stop it, move to the next row or end the run through EndOrAbort.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using HardCtrl;
using log4net;

namespace DalroLor
{
    /// <summary>
    /// 1180自动进样器页面：注射器与系统设置、20个分析方法、进样序列、启停程序、复位、日志窗口。
    /// 进样器解析到的“开始进样/下一针/下一行”由定时器在界面线程中处理。
    /// </summary>
    public class AutoSamplerPage : SamplerPPage
    {
        protected static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        // 由AutoSampler在解析到状态时置位
        public bool startSample, nextSample, nextSampleRow;

        DataGridView gvSystem, gvAnaly, gvSeq;
        ComboBox cbSyring;
        Timer tmr;
        int seqRow = -1;
        /// <summary>
        /// The combo index equals the index into this array. A specification not in the array gives
        /// IndexOf -1, which Math.Max turns into index 0.
        /// </summary>
        static readonly int[] syringSpecs = new int[] { 1, 4, 5, 10 };// 对应50,100,250,1000ul

        public AutoSamplerPage()
        {
            FlowLayoutPanel btns = new FlowLayoutPanel(); btns.Dock = DockStyle.Top; btns.Height = 32;
            // Calls each sampler query with true: syringe, system, then one call per entry of
            // analyEvents. The grids are not refilled here.
            AddButton(btns, strs.Query, delegate { Smpl.Syring(null, true); Smpl.System(null, true); foreach (AnalyEvent a in Smpl.analyEvents) Smpl.Analy(a, true); });
            AddButton(btns, strs.Write, delegate { WriteDevice(); });
            AddButton(btns, strs.Reset, delegate { Smpl.Reset(); });
            AddButton(btns, strs.ViewLog, delegate { new AutoSamplerLog(Smpl.logList).Show(); });
            cbSyring = new ComboBox(); cbSyring.DropDownStyle = ComboBoxStyle.DropDownList;
            cbSyring.Items.AddRange(new object[] { "50ul", "100ul", "250ul", "1000ul" });
            btns.Controls.Add(cbSyring);

            gvSystem = NewGrid(typeof(SystemEvent), strs.AutoSmpl_System, 60);
            gvAnaly = NewGrid(typeof(AnalyEvent), strs.AutoSmpl_Analy, 150);
            gvSeq = NewGrid(typeof(SampleEvent), strs.AutoSmpl_Sequence, 120);
            // Only the sequence grid can gain or lose rows. The system grid holds exactly one row,
            // and method row i always maps to analyEvents[i].
            gvSeq.AllowUserToAddRows = gvSeq.AllowUserToDeleteRows = true;

            tpHardParas.Controls.Add(gvSeq);
            tpHardParas.Controls.Add(gvAnaly);
            tpHardParas.Controls.Add(gvSystem);
            tpHardParas.Controls.Add(btns);

            // The timer runs only between AnalyseInject and EndOrAbort. It drives the inject and
            // next-row handling on the UI thread.
            tmr = new Timer(); tmr.Interval = 500; tmr.Tick += tmr_Tick;

            Name = strs.AutoSampler;
            data = new AutoSmplData();
            InsPanel = new AutoSmplPanel(this);
        }

        /// <summary>
        /// The "as" cast gives null when ctrls[0] is not an AutoSampler.
        /// </summary>
        AutoSampler Smpl { get { return ctrls[0] as AutoSampler; } }

        void AddButton(Control parent, string text, EventHandler click)
        {
            Button b = new Button(); b.Text = text; b.AutoSize = true;
            b.Click += delegate (object s, EventArgs e)
            {
                // Any exception from a button action is logged and shown, so it never escapes the
                // click handler.
                try { click(s, e); }
                catch (Exception ex) { log.Error(ex.Message); MessageBox.Show(ex.Message); }
            };
            parent.Controls.Add(b);
        }

        /// <summary>
        /// 每个公共数值/布尔字段一列（SampleEvent的方法列为方法编号）
        /// </summary>
        static DataGridView NewGrid(Type t, string caption, int height)
        {
            DataGridView gv = new DataGridView();
            gv.Dock = DockStyle.Top; gv.Height = height;
            gv.AllowUserToAddRows = gv.AllowUserToDeleteRows = false;
            gv.RowHeadersVisible = false;
            gv.Tag = t;
            foreach (FieldInfo f in Fields(t))
            {
                // Each column is named after its field so that ToRow and FromRow can find cells by
                // f.Name. The "analy" column gets the method caption and an int type because it
                // shows the method number, not the object.
                int i = gv.Columns.Add(f.Name, f.Name == "analy" ? strs.AutoSmpl_Analy : f.Name);
                gv.Columns[i].ValueType = f.Name == "analy" ? typeof(int) : f.FieldType;
            }
            // Only the first column carries the grid's caption, e.g. "caption:no".
            gv.Columns[0].HeaderText = caption + ":" + gv.Columns[0].HeaderText;
            return gv;
        }
        static List<FieldInfo> Fields(Type t)
        {
            List<FieldInfo> fs = new List<FieldInfo>();
            // Keeps only public instance fields that are primitive, string or AnalyEvent. The same
            // filter builds the columns and copies row values, so cells and fields stay matched by
            // name.
            foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.Instance))
                if (f.FieldType.IsPrimitive || f.FieldType == typeof(string) || f.FieldType == typeof(AnalyEvent)) fs.Add(f);
            return fs;
        }
        void ToRow(DataGridView gv, int row, object o)
        {
            foreach (FieldInfo f in Fields(o.GetType()))
            {
                object v = f.GetValue(o);
                // A method reference is shown as its number.
                if (v is AnalyEvent) v = (v as AnalyEvent).no;
                gv.Rows[row].Cells[f.Name].Value = v;
            }
        }
        void FromRow(DataGridViewRow r, object o)
        {
            foreach (FieldInfo f in Fields(o.GetType()))
            {
                object v = r.Cells[f.Name].Value;
                if (f.FieldType == typeof(AnalyEvent))
                {
                    // A null or empty cell converts to 0 and is rejected. With 20 methods, 0 or 21
                    // throws, while 3 selects analyEvents[2].
                    int no = Convert.ToInt32(v);
                    if (no < 1 || no > Smpl.analyEvents.Length) throw new Exception(strs.Error_CheckAnaly);
                    f.SetValue(o, Smpl.analyEvents[no - 1]);
                }
                else if (v != null) f.SetValue(o, Convert.ChangeType(v, f.FieldType));
            }
        }

        protected override void ref_data(bool read)
        {
            base.ref_data(read);
            AutoSmplData d = data as AutoSmplData;
            AutoSampler s = Smpl;
            if (read)
            {
                // The system grid is rebuilt as one row from systemEvent.
                gvSystem.Rows.Clear(); gvSystem.Rows.Add(); ToRow(gvSystem, 0, s.systemEvent);
                gvAnaly.Rows.Clear();
                foreach (AnalyEvent a in s.analyEvents) ToRow(gvAnaly, gvAnaly.Rows.Add(), a);
                gvSeq.Rows.Clear();
                foreach (SampleEvent se in d.seqs) ToRow(gvSeq, gvSeq.Rows.Add(), se);
                cbSyring.SelectedIndex = Math.Max(0, Array.IndexOf(syringSpecs, s.syringEvent.specification));
            }
            else
            {
                // Commits any cell still being edited so its value is read below.
                gvSystem.EndEdit(); gvAnaly.EndEdit(); gvSeq.EndEdit();
                FromRow(gvSystem.Rows[0], s.systemEvent);
                // Row i is written into analyEvents[i]; the row count comes from the grid built in
                // read mode.
                for (int i = 0; i < gvAnaly.Rows.Count; i++) FromRow(gvAnaly.Rows[i], s.analyEvents[i]);
                // The sequence is rebuilt from the grid. Rows are checked in order, and the first
                // bad vial number or count throws.
                d.seqs.Clear();
                foreach (DataGridViewRow r in gvSeq.Rows)
                {
                    // Skips the empty placeholder row that AllowUserToAddRows shows.
                    if (r.IsNewRow) continue;
                    SampleEvent se = new SampleEvent();
                    FromRow(r, se);
                    if (se.no < 1) throw new Exception(strs.Error_CheckVialNo);
                    if (se.count < 1) throw new Exception(strs.Error_CheckCount);
                    d.seqs.Add(se);
                }
                // A combo with no selection (-1) is written as the first specification.
                s.syringEvent.specification = syringSpecs[Math.Max(0, cbSyring.SelectedIndex)];
            }
        }

        void WriteDevice()
        {
            // Commits the grids to the sampler objects first, so the writes below send the edited
            // values.
            ref_data(false);
            Smpl.Syring(Smpl.syringEvent, false);
            Smpl.System(Smpl.systemEvent, false);
            foreach (AnalyEvent a in Smpl.analyEvents) Smpl.Analy(a, false);
        }

        /// <summary>设备回读的方法</summary>
        public void updateAnalyEvent(AnalyEvent analy)
        {
            // Method numbers are 1-based, so method 3 updates row 2. Numbers outside the grid are
            // ignored.
            OnUi(delegate { int i = analy.no - 1; if (i >= 0 && i < gvAnaly.Rows.Count) ToRow(gvAnaly, i, analy); });
        }

        /// <summary>设备回读的系统设置或注射器规格（另一项为null）</summary>
        public void updateSystemSyringEvent(SystemEvent system, SyringEvent syring)
        {
            OnUi(delegate
            {
                if (system != null && gvSystem.Rows.Count > 0) ToRow(gvSystem, 0, system);
                if (syring != null) cbSyring.SelectedIndex = Math.Max(0, Array.IndexOf(syringSpecs, syring.specification));
            });
        }

        void OnUi(MethodInvoker m)
        {
            // Posts to the UI thread when called from another thread. Before the handle exists the
            // delegate runs directly.
            if (IsHandleCreated && InvokeRequired) BeginInvoke(m); else m();
        }

        public override bool FinishEdit()
        {
            // Returns false after showing the message when any grid value fails validation.
            try { ref_data(false); return true; }
            catch (Exception e) { MessageBox.Show(e.Message); return false; }
        }

        /// <summary>
        /// 进样：从序列第一行开始运行进样器程序；进样器报告“进样”后开始分析
        /// </summary>
        public override bool AnalyseInject(params int[] chnlNs)
        {
            if (!FinishEdit()) return false;
            AutoSmplData d = data as AutoSmplData;
            // An empty sequence aborts the run before anything is sent to the sampler.
            if (d.seqs.Count == 0) { MessageBox.Show(strs.Error_NoSequence); return false; }
            // Set to -1 because StartRow pre-increments, so the first call selects row 0.
            seqRow = -1;
            // Clears flags left from an earlier run so that old reports are not acted on.
            startSample = nextSample = nextSampleRow = false;
            if (!StartRow()) return false;
            // The program status and the timer are switched on only after the first row was sent
            // and started.
            Smpl.ProgamStatus(true);
            tmr.Enabled = true;
            return true;
        }

        bool StartRow()
        {
            AutoSmplData d = data as AutoSmplData;
            // With 3 rows and seqRow at 2, the increment gives 3 ≥ 3, so it returns false and
            // starts nothing.
            if (++seqRow >= d.seqs.Count) return false;
            Smpl.Sequence(d.seqs[seqRow], false);
            Smpl.StartProgram(true);
            return true;
        }

        void tmr_Tick(object sender, EventArgs e)
        {
            try
            {
                AutoSampler s = Smpl;
                if (startSample)
                {
                    // Cleared before acting so each report is handled once, even if a handler
                    // throws.
                    startSample = false;
                    // Collects the sampler's channel numbers; null channels give an empty array.
                    int[] ns = s.channels == null ? new int[0] : s.channels.ConvertAll(c => c.N).ToArray();
                    // Only when a handler exists and accepts the channels does each used
                    // controller start. It gets Sample(true), skipped if the sampler already
                    // samples, then Analy(true).
                    if (onAnalyseInject != null && onAnalyseInject(ns))
                        foreach (CtrlP cp in UsedCtrls(s)) { if (!s.Sampling) cp.Sample(true); cp.Analy(true); }
                    if (onInjectEnabled != null) onInjectEnabled(false);
                }
                if (nextSample || nextSampleRow)
                {
                    // Captured before clearing. nextSample only stops the current analysis, while
                    // nextSampleRow also moves to the next sequence row, and past the last row the
                    // whole run ends.
                    bool row = nextSampleRow;
                    nextSample = nextSampleRow = false;
                    if (onAnalyseStop != null) onAnalyseStop();
                    if (row && !StartRow()) EndOrAbort();
                }
            }
            catch (Exception ex) { log.Error(ex.Message); }
        }

        public override void EndOrAbort()
        {
            // The timer stops first so no tick can start another row while the program is being
            // shut down. Injection is re-enabled last.
            tmr.Enabled = false;
            base.EndOrAbort();
            Smpl.StartProgram(false);
            Smpl.ProgamStatus(false);
            if (onInjectEnabled != null) onInjectEnabled(true);
        }
    }
}
