/*
 * Runs the instrument window of the first configured instrument against a CyraNex box whose signal
 * comes from a text file named in an environment variable. The constructor makes a temporary data
 * folder, writes the signal, builds the hardware and instrument lists and shows the window;
 * Dispose undoes this in reverse. Tests read private fields and call handlers of InstruWin by
 * reflection through F and M, filling boxes as a user would. Acquisition tests first link the box
 * by setting its product to the serial, then wait with WaitFor while the message loop runs until
 * data, sampling or files appear.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BELRARIA.Account;
using BELRARIA.Config;
using BELRARIA.Data;
using BELRARIA.Instrument;
using HardCtrl;
using SysVI;
using Xunit;

namespace Tests.Instrument
{
    // The instrument window of instrument 1 with the edition-0 hardware (CyraNex box): device
    // pages, the method (.ic) and the sample list (.ss) files.
    public class InstruWinTests : IDisposable
    {
        /// <summary>
        /// Includes non-public and static members, because the window's controls and handlers are
        /// private.
        /// </summary>
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;
        /// <summary>
        /// Each test instance has its own folder, so any .cdf or method file found there comes from
        /// that test. Dispose deletes it.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "instru_" + Guid.NewGuid().ToString("N"));
        readonly Instru ins;
        readonly global::CyraNex.CyraNexHard hard;
        readonly InstruWin win;

        public InstruWinTests()
        {
            // The program's start (G.Initialize), with the data folder in a temporary folder
            Directory.CreateDirectory(dir);
            global::BELRARIA.Common.G.Initialize();
            // This is set after Initialize, so it replaces whatever data folder Initialize chose.
            // The trailing slash keeps it a folder path.
            global::BELRARIA.Common.G.diData = new DirectoryInfo(dir + "/");

            // the box stand-in (stubs/siusbxp) plays a 20 mV + ramp signal at 30 Hz once linked
            string sig = Path.Combine(dir, "sig.txt");
            using (StreamWriter sw = new StreamWriter(sig))
            {
                sw.WriteLine("Time[sec]\tSignal[mV]");
                // There are 3600 rows at 1/30 s steps, which is 120 s of data. The value runs 20,
                // 21 … 119 and then wraps, so k = 150 gives time 5 and 70 mV. The invariant
                // culture keeps a dot as the decimal mark on any locale.
                for (int k = 0; k < 3600; k++) sw.WriteLine((k / 30.0).ToString(System.Globalization.CultureInfo.InvariantCulture) + "\t" + (20 + k % 100));
            }
            // Both variables are in place before any test links the box. Dispose clears them
            // again.
            Environment.SetEnvironmentVariable("SIUSBXP_SIGNAL", sig);
            Environment.SetEnvironmentVariable("SIUSBXP_SERIAL", "CNX-INS");
            // There is one hardware of edition 0 and two instruments, and the tests use index 0,
            // which the comments call instrument 1.
            ConfigDlg.hards = new Hard[] { hard = new global::CyraNex.CyraNexHard(0) };
            ConfigDlg.instrus = new Instru[] { new Instru(0), new Instru(1) };
            ins = ConfigDlg.instrus[0];
            ins.Name = "LC";
            // RefreshCtrls comes after the hardware list is set, so the instrument picks up its
            // sampler and channel. The window is then built from those controls.
            ins.RefreshCtrls();
            // The saved chromatogram is later loaded under this user's name, "tester".
            ins.User = new User("tester");
            win = ins.win = new InstruWin(ins);
            win.RefreshOnce();
            win.Show();
        }

        public void Dispose()
        {
            // Teardown order: release the hardware control, unlink the box, hide the window, and
            // only then delete the folder that holds the signal file and the runs.
            ins.HardCtrl(false);
            hard.product = "";          // closes the link and its read thread
            win.Hide();
            Environment.SetEnvironmentVariable("SIUSBXP_SIGNAL", null);
            Environment.SetEnvironmentVariable("SIUSBXP_SERIAL", null);
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// F reads a window field by name and casts it to T. M invokes a window method with the
        /// given arguments, the way an event handler would be called with a sender and args.
        /// </summary>
        T F<T>(string name) { return (T)typeof(InstruWin).GetField(name, All).GetValue(win); }
        object M(string name, params object[] a) { return typeof(InstruWin).GetMethod(name, All).Invoke(win, a); }

        [Fact]
        public void WindowShowsDevicePagesAndMethodIsSavedAndOpened()
        {
            // instrument 1 gets sampler 1 and channel 1: one signal, the sampler page on the
            // sample list tab, the channel page as a method tab, both panels on top
            Assert.Equal(2, ins.ctrls.Length);
            // A single signal means only the channel feeds data, and the sampler adds none.
            Assert.Single(ins.signals);
            // Cast copies the panel's controls to an array, so Assert.Single can check that the
            // sampler page is the only one.
            Assert.IsType<global::CyraNex.SamplerPage>(Assert.Single(F<Panel>("pnlAutoSampler").Controls.Cast()));
            TabControl tc = F<TabControl>("tcInsConfig");
            // The channel page is looked for under tab index 1.
            Assert.Equal(2, tc.TabCount);
            global::CyraNex.ChnlPage page = Assert.IsType<global::CyraNex.ChnlPage>(tc.TabPages[1].Controls[0]);
            // Only CtrlPanel children are counted, so other controls on the panel do not affect
            // the count of two.
            Assert.Equal(2, Array.FindAll(F<Panel>("pnlInstruWin").Controls.Cast(), c => c is CtrlPanel).Length);

            // the channel page as the user sets it: 60 Hz, external start off, start-only
            Func<string, object> P = n => typeof(global::CyraNex.ChnlPage).GetField(n, All).GetValue(page);
            ((ComboBox)P("cbdtFreq")).SelectedIndex = 2;
            ((CheckBox)P("cbextUse")).Checked = false;
            ((RadioButton)P("rbextStartOnly")).Checked = true;
            // Save writes to the path shown in lbInsConfigFile, so the label is set before the
            // Save handler runs.
            string file = Path.Combine(dir, "m.ic");
            F<TextBox>("tbDescript").Text = "assay 7";
            F<Label>("lbInsConfigFile").Text = file;
            // One handler serves several toolbar buttons and tells them apart by sender, which
            // here is the Save button.
            M("btnics_Click", F<ToolStripButton>("btnsiSave"), null);
            Assert.True(File.Exists(file));

            // New clears the description and returns the frequency to index 1. That differs from
            // the saved index 2, so reopening the file visibly restores it.
            M("btnics_Click", F<ToolStripButton>("btnsiNew"), null);
            Assert.Equal("", F<TextBox>("tbDescript").Text);
            Assert.Equal(1, ((ComboBox)P("cbdtFreq")).SelectedIndex);

            // Opening the file must bring back the description, frequency index 2 and both option
            // states, and it leaves the status label empty.
            M("OpenInsConfigFile", file, true);
            Assert.Equal("assay 7", F<TextBox>("tbDescript").Text);
            Assert.Equal("", F<Label>("lbInsConfigStatus").Text);
            Assert.Equal(2, ((ComboBox)P("cbdtFreq")).SelectedIndex);
            Assert.False(((CheckBox)P("cbextUse")).Checked);
            Assert.True(((RadioButton)P("rbextStartOnly")).Checked);
            Assert.NotNull(win.CurInsConfig);
            Assert.IsType<global::CyraNex.ChnlData>(Assert.Single(win.CurInsConfig.datas));
        }

        /// <summary>
        /// Runs the message loop every 20 ms for up to 40 s, because the window's timers and
        /// handlers run on this thread. The final check fails with "timed out" if the condition
        /// never held.
        /// </summary>
        static void WaitFor(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddSeconds(40);
            while (!done() && DateTime.Now < end) { Application.DoEvents(); Thread.Sleep(20); }
            Assert.True(done(), "timed out");
        }

        // The box's data reaches the channel's signal through the window (baseline), 60 Hz chosen
        // on the channel page goes to the box with Send, Inject restarts the signal as a run, Stop
        // saves the run as .cdf in the save folder and ends sampling.
        [Fact]
        public void InjectAcquiresAndStopSavesChromatogram()
        {
            // Setting the product to the serial given in SIUSBXP_SERIAL links the box. Data then
            // reaches the channel's signal before any run is started.
            hard.product = "CNX-INS";
            Signal s = ins.signals[0];
            WaitFor(() => s.DotsNum > 0);
            F<TextBox>("tbSaveDir").Text = dir;
            CtrlPage page = (CtrlPage)F<TabControl>("tcInsConfig").TabPages[1].Controls[0];
            ((ComboBox)typeof(global::CyraNex.ChnlPage).GetField("cbdtFreq", All).GetValue(page)).SelectedIndex = 2;
            // Send pushes the page's settings to the box. The signal's freq becomes 60 only once
            // those settings take effect, hence the wait.
            M("btnSend_Click", null, null);
            WaitFor(() => s.freq == 60);

            // Inject restarts the signal, so right after it fewer than 30 points exist. Waiting
            // for 60 points at 60 Hz then covers one second of the run.
            Assert.True(win.AlyInject(0));
            Assert.True(ins.Sampling);
            Assert.True(s.DotsNum < 30);
            WaitFor(() => s.DotsNum >= 60);
            win.AlyStop(0);
            Assert.False(ins.Sampling);

            // Stop must write exactly one .cdf, into the save folder set to dir above.
            string file = Assert.Single(Directory.GetFiles(dir, "*.cdf"));
            // G.cdf is reached through the program's assembly by reflection. Its Load is given the
            // user name, the file and false.
            object cdf = typeof(InsConfig).Assembly.GetType("BELRARIA.Common.G").GetField("cdf").GetValue(null);
            BELRARIA.Data.Chrom chrom = (BELRARIA.Data.Chrom)cdf.GetType().GetMethod("Load").Invoke(cdf, new object[] { "tester", file, false });
            Assert.Equal(60.0, chrom.signal.freq, 3);
            Assert.True(chrom.signal.DotsNum >= 60);
            Assert.Equal("LC", chrom.info.instru);
            // MinV must lie within the file's 20–119 mV span, with 0.1 of slack on each side.
            Assert.InRange(chrom.signal.MinV, 19.9f, 120.1f);
        }

        [Fact]
        public void SampleListIsSavedAndReadBack()
        {
            string file = Path.Combine(dir, "l.ss");
            // The sampler's page holds its data. After injs[0] is changed, RefData(true) brings
            // the data into the page's controls, so Save stores the new format.
            CtrlPage page = (ins.iSampler as Ctrl).CtrlPage;
            global::CyraNex.SmplData sd = (global::CyraNex.SmplData)page.data;
            sd.injs[0].fileFmt = "Run%n";
            page.RefData(true);
            // This folder is never created. Only its text is stored and then read back.
            F<TextBox>("tbSaveDir").Text = "/data/runs";
            // The sample list tab's Tag holds the path that Save writes to.
            F<TabPage>("tpSampleList").Tag = file;
            M("btnsls_Click", F<ToolStripButton>("btnsiSave"), null);
            Assert.True(File.Exists(file));

            // New clears the save folder and resets the first injection's file format away from
            // "Run%n".
            M("btnsls_Click", F<ToolStripButton>("btnsiNew"), null);
            Assert.Equal("", F<TextBox>("tbSaveDir").Text);
            Assert.NotEqual("Run%n", ((global::CyraNex.SmplData)page.data).injs[0].fileFmt);

            // SL_ReadStream is bound to this window as a ReadB delegate, so BaseClamp.Load reads
            // the file through the window's own reader. The private ss_over and save_dir fields
            // then show what was read.
            ReadB rb = (ReadB)Delegate.CreateDelegate(typeof(ReadB), win, typeof(InstruWin).GetMethod("SL_ReadStream", All));
            Assert.True(BaseClamp.Load(rb, file));
            Assert.True(F<bool>("ss_over"));
            Assert.Equal("/data/runs", F<string>("save_dir"));
            Assert.Equal("Run%n", ((global::CyraNex.SmplData)page.data).injs[0].fileFmt);
        }

        // Answers every message box with res while the returned timer runs.
        static System.Windows.Forms.Timer Answer(DialogResult res)
        {
            // Polls every 200 ms. Setting DialogResult on an open message box closes it with that
            // answer, and the caller disposes the timer to stop answering.
            System.Windows.Forms.Timer t = new System.Windows.Forms.Timer { Interval = 200 };
            t.Tick += delegate
            {
                foreach (Form f in Application.OpenForms)
                    if (f.GetType().Name == "MessageBoxForm") { f.DialogResult = res; break; }
            };
            t.Start();
            return t;
        }

        // The box plays three peaks (3, 8.5, 14 s after its start contact closes at 4 s) at the
        // method's 60 Hz, with the channel's processing method (.cp, peak width 0.7 s): the contact
        // starts the run through the window, the snapshot lists the peaks while sampling, Stop
        // saves a .cdf that ChmGnlWin integrates to the same peaks.
        [Fact]
        public void BoxKeyStartsRun_SnapshotAndSavedChromatogramShowThreePeaks()
        {
            // Peak times count from the contact at 4 s, so the peaks stand at 7, 12.5 and 18 s
            // into the file.
            double[] rt = { 3, 8.5, 14 }, h = { 100, 50, 80 };
            System.Globalization.CultureInfo inv = System.Globalization.CultureInfo.InvariantCulture;
            using (StreamWriter sw = new StreamWriter(Path.Combine(dir, "sig.txt")))
            {
                sw.WriteLine("Time[sec]\tSignal[mV]");
                // There are 2401 rows at 10 ms steps covering 0–24 s. Each value is a 2 mV base
                // plus three Gaussians with sigma 0.4 s; for example, at t = 7 s the first peak
                // adds its full 100.
                for (int k = 0; k <= 2400; k++)
                {
                    double t = k / 100.0, v = 2;
                    for (int i = 0; i < 3; i++) v += h[i] * Math.Exp(-Math.Pow(t - 4 - rt[i], 2) / (2 * 0.4 * 0.4));
                    // Only row k = 400, at t = 4 s, carries a third column of 1, which is the
                    // start contact.
                    sw.WriteLine(t.ToString(inv) + "\t" + v.ToString("0.0000", inv) + (k == 400 ? "\t1" : ""));
                }
            }
            ChmProc cp = new ChmProc();
            // The snapshot integration table gets a global peak width of 0.7, and the method is
            // saved as p.cp.
            cp.itgSnap.AddRow(new ItgRow(ItgOperate.gblPeakWidth) { value = 0.7f });
            string cpFile = Path.Combine(dir, "p.cp");
            Assert.True(BaseClamp.Save(cp.Save, cpFile));

            hard.product = "CNX-INS";
            Signal s = ins.signals[0];
            WaitFor(() => s.DotsNum > 0);
            F<TextBox>("tbSaveDir").Text = dir;
            CtrlPage page = (CtrlPage)F<TabControl>("tcInsConfig").TabPages[1].Controls[0];
            global::CyraNex.ChnlData cd = (global::CyraNex.ChnlData)page.data;
            cd.dtFreqIndex = 2;
            // The entry is "0," followed by the path. Once the run starts, the signal reports the
            // file's name without its extension, "p".
            cd.cpFiles.Add("0," + cpFile);
            page.RefData(true);
            M("btnSend_Click", null, null);

            // There is no Inject call here: the contact in the signal file starts sampling, so the
            // test waits for it.
            WaitFor(() => ins.Sampling);
            // The run's file name is read at the start, and the saved .cdf must carry it.
            string name = F<string>("vFile");
            Assert.Equal(60.0, s.freq, 3);
            Assert.Equal("p", s.show_cpFile);
            // Times in this test are minutes, so the 14 s peak is checked near 14/60. Waiting past
            // 16/60 lets the last peak finish.
            WaitFor(() => s.Time > 16f / 60);
            DataGridView snap = F<DataGridView>("gvSnapshot");
            using (Answer(DialogResult.OK))     // the .cp names no calibration file: its load error
            {
                // Refresh fills the snapshot grid and raises a message box about the calibration
                // file, which Answer closes with OK.
                M("btnRefresh_Click", null, null);
                WaitFor(() => snap.RowCount == 3);
            }
            // Each peak must lie within 0.05 s of its planned time, in minutes; for 3 s this gives
            // 0.04917 to 0.05083.
            for (int i = 0; i < 3; i++) Assert.InRange((float)snap.Rows[i].Cells[0].Value, (rt[i] - 0.05) / 60, (rt[i] + 0.05) / 60);
            // Stop goes through the menu handler with the Stop button as sender, which saves the
            // run and ends sampling.
            M("miAnalyse_Click", F<ToolStripButton>("btnAlyStop"), null);
            Assert.False(ins.Sampling);

            string file = Assert.Single(Directory.GetFiles(dir, "*.cdf"));
            Assert.Equal(name + ".cdf", Path.GetFileName(file));
            Type G = typeof(InsConfig).Assembly.GetType("BELRARIA.Common.G");
            // The general window's export folder is pointed at dir.
            G.GetField("diExport").SetValue(null, new DirectoryInfo(dir + "/"));
            global::BELRARIA.ChromProc.ChmGnlWin cw = new global::BELRARIA.ChromProc.ChmGnlWin();
            cw.Show(ins.User);
            MethodInfo open = typeof(global::BELRARIA.ChromProc.ChmGnlWin).GetMethod("OpenFile", All);
            // OpenFile is given the window's own open_file handler as its callback. The wait below
            // lasts until the chromatogram has finished processing and has peaks.
            open.Invoke(cw, new object[] { file, Delegate.CreateDelegate(typeof(EventHandler), cw, typeof(global::BELRARIA.ChromProc.ChmGnlWin).GetMethod("open_file", All)) });
            System.Collections.ArrayList chms = (System.Collections.ArrayList)typeof(global::BELRARIA.ChromProc.ChmGnlWin).GetField("chms", All).GetValue(cw);
            WaitFor(() => chms.Count == 1 && !((BELRARIA.Data.Chrom)chms[0]).IsProcessing && ((BELRARIA.Data.Chrom)chms[0]).pkGrp.Length > 0);
            BELRARIA.Data.Chrom c = (BELRARIA.Data.Chrom)chms[0];
            Assert.Equal(60.0, c.signal.freq, 3);
            // The run keeps the method it was made with: a single channel data whose frequency
            // index is 2.
            Assert.Equal(2, ((global::CyraNex.ChnlData)Assert.Single(c.insConfig.datas)).dtFreqIndex);
            Assert.NotNull(c.injection);
            Assert.Equal(3, c.pkGrp.Length);
            for (int i = 0; i < 3; i++)
            {
                Assert.InRange(c.pkGrp[i].pkRT, (rt[i] - 0.05) / 60, (rt[i] + 0.05) / 60);
                // A Gaussian's area is height × sigma × √(2π); for the first peak this is 100 ×
                // 0.4 × 2.5066 ≈ 100.27, with 3% allowed either way.
                double area = h[i] * 0.4 * Math.Sqrt(2 * Math.PI);
                Assert.InRange(c.pkGrp[i].area, area * 0.97, area * 1.03);
            }
            cw.Dispose();
        }

        // A file name typed in the current row and injected straight away (the cell still being
        // edited) names the saved run.
        [Fact]
        public void TypedFileNameNamesTheRunInjectedStraightAway()
        {
            hard.product = "CNX-INS";
            Signal s = ins.signals[0];
            // Waits for the row's existing file name, so that the typed name is what replaces it.
            WaitFor(() => s.DotsNum > 0 && F<string>("vFile") != "");     // the row's old name
            F<TextBox>("tbSaveDir").Text = dir;
            CtrlPage page = (ins.iSampler as Ctrl).CtrlPage;
            DataGridView gv = (DataGridView)typeof(global::CyraNex.SamplerPage).GetField("gvSL", All).GetValue(page);
            DataGridViewColumn clm = (DataGridViewColumn)typeof(global::CyraNex.SamplerPage).GetField("clmFileFmt", All).GetValue(page);
            // The file format cell is put into edit mode and "runB%3n" is typed without ending the
            // edit, so Inject has to take the text from the open editor.
            gv.CurrentCell = gv.Rows[0].Cells[clm.Index];
            Assert.True(gv.BeginEdit(true));
            gv.EditingControl.Text = "runB%3n";

            // Inject is triggered through the menu handler. The saved name must then be "runB"
            // followed by three digits.
            M("miAnalyse_Click", F<ToolStripButton>("btnAlyInject"), null);
            Assert.True(ins.Sampling);
            // Waits for at least 30 points before stopping.
            WaitFor(() => s.DotsNum >= 30);
            M("miAnalyse_Click", F<ToolStripButton>("btnAlyStop"), null);
            Assert.Matches(@"^runB\d{3}\.cdf$", Path.GetFileName(Assert.Single(Directory.GetFiles(dir, "*.cdf"))));
        }

        // F5 injects channel 1; Abort (confirmed) ends the run and saves nothing.
        [Fact]
        public void AbortDiscardsTheRun()
        {
            hard.product = "CNX-INS";
            WaitFor(() => ins.signals[0].DotsNum > 0);
            F<TextBox>("tbSaveDir").Text = dir;
            // ProcessCmdKey returns false for F5, yet the key has already started sampling on
            // channel 1.
            Message msg = new Message();
            Assert.False((bool)M("ProcessCmdKey", msg, Keys.F5));
            Assert.True(ins.Sampling);
            // Abort asks for confirmation. Answer gives OK, after which sampling stops and no .cdf
            // is written.
            using (Answer(DialogResult.OK))
                M("miAnalyse_Click", F<ToolStripButton>("btnAlyAbort"), null);
            Assert.False(ins.Sampling);
            Assert.Empty(Directory.GetFiles(dir, "*.cdf"));
        }

        // Preview of the sample list renders its pages through Rpt.
        [Fact]
        public void SampleListPreviewProducesPages()
        {
            // Preview needs the document folder, report style and report object set on G, with the
            // page counters zeroed.
            Type G = typeof(InsConfig).Assembly.GetType("BELRARIA.Common.G");
            G.GetField("diDocument").SetValue(null, new DirectoryInfo(dir + "/"));
            G.GetField("rptStyle").SetValue(null, new global::BELRARIA.Report.RptStyle());
            G.GetField("Rpt").SetValue(null, new global::BELRARIA.Report.Rpt());
            global::BELRARIA.Report.PRT.PgIndex = global::BELRARIA.Report.PRT.PgNum = 0;
            // The deadline is 40 s, after which the timer closes the preview whatever its state.
            DateTime end = DateTime.Now.AddSeconds(40);
            System.Windows.Forms.Timer t = new System.Windows.Forms.Timer { Interval = 300 };
            t.Tick += delegate
            {
                // The preview stays open while PRT.vMode is set or no page is counted. Once it
                // closes, the modal preview returns and btnsls_Click finishes.
                if ((global::BELRARIA.Report.PRT.vMode || global::BELRARIA.Report.PRT.PgIndex == 0) && DateTime.Now < end) return;
                foreach (Form f in Application.OpenForms)
                    if (f is PrintPreviewDialog) { t.Stop(); f.Close(); break; }
            };
            t.Start();
            M("btnsls_Click", F<ToolStripButton>("btnsiPreview"), null);
            t.Dispose();
            // At least one page was produced, and the counters agree.
            Assert.True(global::BELRARIA.Report.PRT.PgIndex >= 1);
            Assert.Equal(global::BELRARIA.Report.PRT.PgNum, global::BELRARIA.Report.PRT.PgIndex);
        }
    }

    /// <summary>
    /// Cast copies a control collection into an array, so array helpers and Assert.Single can work
    /// on it.
    /// </summary>
    static class Ext
    {
        public static Control[] Cast(this Control.ControlCollection cc)
        {
            Control[] a = new Control[cc.Count];
            cc.CopyTo(a, 0);
            return a;
        }
    }
}
