/*
 * Runs CyraNexHard end to end against the USB library and the acquisition box described in the
 * class summary. NewHard writes a signal file, points SIUSBXP_SIGNAL and SIUSBXP_SERIAL at it and
 * creates the hard. Setting product to Serial opens the link, and an empty product closes it. The
 * tests wire channels from hard.ctrls with Set callbacks that collect frequencies, points and
 * start events, then poll them with WaitFor. Dispose unlinks, clears both variables and deletes
 * the temporary folder.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CyraNex;
using HardCtrl;
using Xunit;

namespace Tests.CyraNex
{
    /// <summary>
    /// CyraNexHard as ConfigDlg creates it, linked through UsbCom to the USBXpress stand-in
    /// (libSiUSBXp.so beside GeneralCtrls.dll) and the acquisition-box stand-in, which plays the
    /// signal file named by SIUSBXP_SIGNAL.
    /// </summary>
    public class CyraNexTests : IDisposable
    {
        /// <summary>
        /// The serial the box reports; tests expect it in the dialog's list and as the linked
        /// product.
        /// </summary>
        const string Serial = "CNX-TEST";
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own folder.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "cyranex-" + Guid.NewGuid().ToString("N"));
        CyraNexHard hard;

        public CyraNexTests() { Directory.CreateDirectory(dir); }

        /// <summary>
        /// The stand-in library sits beside GeneralCtrls.dll in the output folder; when the runner
        /// shadow-copies the assemblies it is copied beside the copy, where Mono looks for it.
        /// </summary>
        static CyraNexTests()
        {
            Assembly a = typeof(global::GeneralCtrls.UsbCom).Assembly;
            // CodeBase gives the assembly's original folder and Location its shadow copy; the
            // library is copied only when it is present in the original folder and missing beside
            // the copy.
            string from = Path.Combine(Path.GetDirectoryName(new Uri(a.CodeBase).LocalPath), "libSiUSBXp.so");
            string to = Path.Combine(Path.GetDirectoryName(a.Location), "libSiUSBXp.so");
            if (File.Exists(from) && !File.Exists(to)) File.Copy(from, to);
        }

        public void Dispose()
        {
            if (hard != null) hard.product = "";      // closes the link and its read thread
            // Cleared so that the next test's NewHard starts from its own settings.
            Environment.SetEnvironmentVariable("SIUSBXP_SIGNAL", null);
            Environment.SetEnvironmentVariable("SIUSBXP_SERIAL", null);
            Directory.Delete(dir, true);
        }

        /// <summary> chromatogram-like points, one per 1/freq s; key set on line keyAt </summary>
        CyraNexHard NewHard(float[] mV, int freq, int keyAt = -1)
        {
            // A header, then seconds and mV per line; the line at keyAt gets a third column of 1,
            // and "R" with the invariant culture writes values that read back exactly.
            string file = Path.Combine(dir, "signal.txt");
            using (StreamWriter sw = new StreamWriter(file))
            {
                sw.WriteLine("Time[sec]\tSignal[mV]");
                for (int k = 0; k < mV.Length; k++)
                    sw.WriteLine(((double)k / freq).ToString("R", CultureInfo.InvariantCulture) + "\t"
                        + mV[k].ToString("R", CultureInfo.InvariantCulture) + (k == keyAt ? "\t1" : ""));
            }
            Environment.SetEnvironmentVariable("SIUSBXP_SIGNAL", file);
            Environment.SetEnvironmentVariable("SIUSBXP_SERIAL", Serial);
            // Kept in the field for Setup and Dispose.
            return hard = new CyraNexHard(0);
        }

        /// <summary>
        /// Baseline 5 mV, a gaussian of height 200 with width 15 points centred at n / 2 (integer
        /// division), plus a 3 mV sine ripple.
        /// </summary>
        static float[] Peak(int n)
        {
            float[] v = new float[n];
            for (int k = 0; k < n; k++)
                v[k] = (float)(5 + 200 * Math.Exp(-Math.Pow((k - n / 2) / 15.0, 2)) + 3 * Math.Sin(k / 5.0));
            return v;
        }

        /// <summary> what the host gets: mV through the box's 24-bit counts at range 2500 mV </summary>
        static float[] Scaled(float[] mV)
        {
            float[] q = new float[mV.Length];
            for (int k = 0; k < mV.Length; k++)
                q[k] = (int)Math.Floor(mV[k] / 2500.0 * 8388607 + 0.5) * (2500 / 8388607f);
            return q;
        }

        static void WaitFor(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddSeconds(40);
            while (!done() && DateTime.Now < end) { Application.DoEvents(); Thread.Sleep(20); }
            // done is evaluated again, so a success that arrives just at the deadline still
            // passes.
            Assert.True(done(), "timed out");
        }

        static T Field<T>(object o, string name)
        {
            // Looks the field up on DataDlg, whatever the runtime type of o.
            return (T)typeof(DataDlg).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
        }

        /// <summary> shows the hard's setup dialog as ConfigDlg does; act runs in it, then OK </summary>
        DialogResult Setup(Action<DataDlg> act)
        {
            // The hard's dlgSetup must be a DataDlg.
            DataDlg dlg = (DataDlg)hard.dlgSetup;
            System.Windows.Forms.Timer t = new System.Windows.Forms.Timer();
            t.Interval = 300;
            // Fires once, 300 ms in, inside the modal SetupDialog loop, runs act and then presses
            // OK; the timer is disposed when the dialog returns.
            t.Tick += (s, e) => { t.Stop(); act(dlg); Field<Button>(dlg, "btnOK").PerformClick(); };
            t.Start();
            try { return hard.SetupDialog(null); }
            finally { t.Dispose(); }
        }

        [Fact]
        public void DataDlg_ListsTheBox_LinksAndUnlinksIt()
        {
            NewHard(Peak(30), 30);
            TreeView tv = new TreeView();
            tv.Nodes.Add(new TreeNode(hard.Name) { Tag = hard });
            // Gives BaseHC the hard list and the tree nodes, with null as the third argument,
            // before the dialog lists hardware.
            BaseHC.Set(() => new Hard[] { hard }, () => tv.Nodes, null);
            string listed = null;

            // The first session reads the serial from row 0's Tag and clicks column 2 of that row,
            // which links the box.
            Assert.Equal(DialogResult.OK, Setup(dlg =>
            {
                DataGridView gv = Field<DataGridView>(dlg, "gvHardList");
                listed = gv.Rows[0].Tag as string;
                gv.CurrentCell = gv.Rows[0].Cells[0];
                typeof(DataDlg).GetMethod("gvHardList_CellMouseClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dlg,
                    new object[] { gv, new DataGridViewCellMouseEventArgs(2, 0, 5, 5, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0)) });
            }));
            Assert.Equal(Serial, listed);
            Assert.Equal(Serial, hard.product);
            Assert.True(hard.Linking);

            string shown = null;
            // The second session reads the linked serial from tbLink and presses btnDisConn, which
            // empties product and unlinks.
            Assert.Equal(DialogResult.OK, Setup(dlg =>
            {
                shown = Field<TextBox>(dlg, "tbLink").Text;
                Field<Button>(dlg, "btnDisConn").PerformClick();
            }));
            Assert.Equal(Serial, shown);
            Assert.Equal("", hard.product);
            Assert.False(hard.Linking);
        }

        [Theory]
        [InlineData(0)]
        [InlineData(1)]
        [InlineData(2)]
        public void SignalFile_ComesOutOfGetData_ScaledAndFiltered(int filterNo)
        {
            // at the box's own starting frequency, so no point is played before the setting arrives
            float[] mV = Peak(300);
            NewHard(mV, 30);
            // ctrls[2] is wired as channel 0; its batches of points are appended under a lock
            // because they can arrive on the link's read thread.
            Channel chnl = (Channel)hard.ctrls[2];
            chnl.FilterNo = filterNo;
            List<float> got = new List<float>();
            chnl.Set(0, (n, f) => { }, (n, v) => { lock (got) got.AddRange(v); }, c => true, c => { }, en => { }, c => { });

            // what the channel's filter makes of the scaled points
            List<float> expected = new List<float>();
            float[] inp = Scaled(mV);
            if (filterNo == 0) expected.AddRange(inp);
            // The expected output runs the same filter over the whole scaled array in one call.
            if (filterNo == 1) { Smooth s = new Smooth(); s.OnDataProced += d => expected.AddRange(d); s.GetData(inp); }
            if (filterNo == 2) { Hamming h = new Hamming(); h.OnDataProced += d => expected.AddRange(d); h.GetData(inp); }
            Assert.NotEmpty(expected);

            // Range and frequency are set before linking.
            hard.SetParas(2500, 30);
            hard.product = Serial;
            Assert.True(hard.Linking);
            // Waits for at least as many points as expected, then compares each point to within
            // 1e-4.
            WaitFor(() => { lock (got) return got.Count >= expected.Count; });
            lock (got)
                for (int i = 0; i < expected.Count; i++)
                    Assert.True(Math.Abs(expected[i] - got[i]) < 1e-4, "point " + i + ": " + expected[i] + " != " + got[i]);
            // For the filtered cases the middle point must differ from the raw one, which shows
            // that the filter ran.
            if (filterNo != 0)
                Assert.NotEqual(inp[expected.Count / 2], got[expected.Count / 2]);
        }

        [Fact]
        public void FrequencyChange_IsReportedThroughChgFreq()
        {
            NewHard(Peak(300), 30);
            Channel chnl = (Channel)hard.ctrls[3];
            List<float> freqs = new List<float>();
            // ctrls[3] is wired as channel 1; each frequency report for channel 1 is recorded, and
            // reports for any other channel are recorded as -1.
            chnl.Set(1, (n, f) => { lock (freqs) freqs.Add(n == 1 ? f : -1); }, (n, v) => { }, c => true, c => { }, en => { }, c => { });
            // the instrument window's Send: the channel page's settings go to the box
            ChnlPage page = (ChnlPage)chnl.CtrlPageStyle.Clone();
            page.Append(chnl);
            // The page's defaults are sent once, and linking then yields the first report, 30.
            page.data.DefaultData();
            page.RefData(true);
            hard.product = Serial;
            WaitFor(() => { lock (freqs) return freqs.Count > 0; });

            (page.data as ChnlData).dtFreqIndex = 2;
            page.RefData(true);     // the page shows 60 Hz; Send sends what it shows
            Assert.Equal("", page.BatchCommand(true));
            WaitFor(() => { lock (freqs) return freqs.Count > 1; });
            // The extra 300 ms would catch any further report; exactly 30 then 60 is expected.
            Thread.Sleep(300);
            lock (freqs) Assert.Equal(new float[] { 30, 60 }, freqs.ToArray());
            Assert.Equal(60, hard.Freq);
        }

        [Fact]
        public void BoxKey_StartsARunThroughAnalyseInject()
        {
            NewHard(Peak(100), 30, 40);
            Channel chnl = (Channel)hard.ctrls[2];
            // External start is enabled with style 0.
            chnl.extUse = true;
            chnl.extStyle = 0;
            int points = 0, pointsAtStart = -1, started = -1;
            chnl.Set(0, (n, f) => { }, (n, v) => Interlocked.Add(ref points, v.Length),
                c => { pointsAtStart = points; started = c[0]; return true; }, c => { }, en => { }, c => { });
            hard.product = Serial;
            WaitFor(() => started >= 0);
            // The start reached channel 0, and the channel is sampling afterwards.
            Assert.Equal(0, started);
            Assert.Equal(41, pointsAtStart);       // the points up to the key's line went out first
            Assert.True(chnl.Sampling);
        }
    }
}
