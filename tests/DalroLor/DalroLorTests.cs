using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DalroLor;
using GeneralCtrls;
using HardCtrl;
using Stubs.DalroLor;
using Tests.GeneralCtrls;
using Xunit;

namespace Tests.DalroLor
{
    /// <summary>
    /// DalroLor is reached only behind the licence key: as ConfigDlg does once a key set the
    /// edition, each test constructs DalroLorHard(edition) and runs the plug-in from there.
    /// The plug-in keeps its links, pages and parsers in statics, so the tests share one class
    /// (run one after another) and close the links they open.
    /// </summary>
    public class DalroLorTests
    {
        /// <summary>
        /// Timeout in milliseconds for WaitFor, which polls every 20 ms: 20000 gives 1000 checks,
        /// about 20 s plus the time spent in DoEvents.
        /// </summary>
        const int Wait = 20000;

        /// <summary>
        /// Reads an instance field by name, public or not, walking up the base types because
        /// GetField on a derived type does not return private fields declared in a base class;
        /// throws MissingFieldException when no type in the chain declares it.
        /// </summary>
        internal static T Field<T>(object o, string name)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (f != null) return (T)f.GetValue(o);
            }
            throw new MissingFieldException(o.GetType().Name, name);
        }

        internal static bool WaitFor(Func<bool> cond)
        {
            // Each round checks the condition, then runs Application.DoEvents so timers and queued
            // UI work can run on this thread before the 20 ms sleep.
            for (int i = 0; i < Wait / 20; i++) { if (cond()) return true; Application.DoEvents(); Thread.Sleep(20); }
            // One last check after the timeout, so a condition that came true during the final
            // sleep still passes.
            return cond();
        }

        /// <summary>The link settings dialog (SzSpDlg) sets the port and opens the link.</summary>
        internal static void ConnectSerial(SpCom com, string port)
        {
            // No owner form; the dialog is disposed when the block ends, after OK has applied the
            // port.
            using (SzSpDlg dlg = new SzSpDlg(null))
            {
                dlg.spCom = com;
                dlg.Show();
                dlg.cbPort.Text = port;
                // Clicking OK is what opens the link; the assertion below fails the test if it did
                // not.
                dlg.btnOk.PerformClick();
            }
            Assert.True(com.IsOpen);
        }

        internal static void RequirePty()
        {
            // Throws rather than skipping, so pty tests fail loudly when the process was started
            // without the preload library that lets SerialPort open a pty; the message names the
            // path to preload.
            if (!PtyPair.Preloaded) throw new Exception("run the tests with LD_PRELOAD=" + PtyPair.SoPath);
        }

        [Fact]
        public void Editions10Tvp_BuildPumpsDetectorChannelOnUsbLink()
        {
            // Editions 2 and 3 are both expected to produce the same LC-10Tvp layout.
            foreach (uint edition in new uint[] { 2, 3 })
            {
                DalroLorHard hard = new DalroLorHard(edition);
                Assert.Equal("LC-10Tvp", hard.Name);
                Assert.Equal(new[] { typeof(Pump10T), typeof(Pump10T), typeof(Sampler), typeof(Detector10T), typeof(Channel) },
                    hard.nctrls.Select(c => c.GetType()).ToArray());
                // coms is static: after this construction it must hold only the USB link, with no
                // serial link.
                Assert.Equal(new Com[] { DalroLorHard.usbCom10T }, DalroLorHard.coms.ToArray());
                Detector10T d = (Detector10T)hard.nctrls[3];
                // The control at index 4 must be the detector's only channel, the very same
                // object.
                Assert.Same(hard.nctrls[4], d.channels.Single());
                Assert.IsType<PumpPage10T>(hard.nctrls[0].CtrlPageStyle);
                Assert.IsType<DtcrPage10T>(d.CtrlPageStyle);
                // Every control belongs to instrument 0 on this single-instrument edition.
                Assert.All(hard.nctrls, c => Assert.Equal(0, c.insNo));
                // All controls share one resolve object, and its ctrlPs covers every control.
                Assert.Same(d.resolve, ((CtrlP)hard.nctrls[0]).resolve);
                Assert.Equal(hard.nctrls.Length, d.resolve.ctrlPs.Length);
                Assert.IsType<DalroLorDlg>(hard.dlgSetup);
            }
        }

        [Fact]
        public void EditionN2000_BuildsTwoInstrumentSetsOnOneSerialLink()
        {
            // Edition 101 lays out two samplers, one work site and two channels for two
            // instruments sharing one serial link.
            DalroLorHard hard = new DalroLorHard(101);
            Assert.Equal("N2000", hard.Name);
            Assert.Equal(new[] { typeof(Sampler), typeof(Sampler), typeof(WorkSiteN2000), typeof(Channel), typeof(Channel) },
                hard.nctrls.Select(c => c.GetType()).ToArray());
            DalroLorStrs strs = new DalroLorStrs();
            Assert.Equal(strs.Channel + "1", hard.nctrls[3].Name);
            Assert.Equal(strs.Channel + "2", hard.nctrls[4].Name);
            WorkSite ws = (WorkSite)hard.nctrls[2];
            Assert.Equal(new[] { hard.nctrls[3], hard.nctrls[4] }, ws.channels);
            // insNo marks the instrument each control belongs to: the second sampler (index 1) and
            // the second channel (index 4) go to instrument 1.
            Assert.Equal(new[] { 0, 1, 0, 0, 1 }, hard.nctrls.Select(c => c.insNo).ToArray());
            Assert.Equal(new Com[] { DalroLorHard.spComN2000 }, DalroLorHard.coms.ToArray());
            Assert.IsType<WorkSitePageN2000>(ws.CtrlPageStyle);
            // the two instruments' channels share the trigger worker: it stops with the last one
            hard.nctrls[3].InstruWin(true); hard.nctrls[4].InstruWin(true);
            // Closing the first channel while the second is open must leave the worker running;
            // finally closes the second even if this assertion fails, so the worker does not
            // outlive the test.
            try { hard.nctrls[3].InstruWin(false); Assert.False(hard.bgw.CancellationPending); }
            finally { hard.nctrls[4].InstruWin(false); }
            // Once the last channel is closed, cancellation has been requested on the worker.
            Assert.True(hard.bgw.CancellationPending);
        }

        [Fact]
        public void SetupDialog_ListsLinks_AndConnectsSerialLinkOnItsPort()
        {
            RequirePty();
            // The pty pair is disposed after finally has closed the static link that uses its A
            // end.
            using (PtyPair pty = new PtyPair())
            {
                DalroLorHard hard = new DalroLorHard(101);
                DalroLorDlg dlg = (DalroLorDlg)hard.dlgSetup;
                // Grid, columns and OK button are private fields of the dialog, reached through
                // Field.
                DataGridView gv = Field<DataGridView>(dlg, "gvHardList");
                DataGridViewColumn clmConnect = Field<DataGridViewColumn>(dlg, "clmConnect");
                DataGridViewColumn clmStatus = Field<DataGridViewColumn>(dlg, "clmStatus");
                string listed = null, status = null;
                // Two timers: one works the setup dialog, the other the link dialog that Connect
                // opens modally from inside the first one's tick.
                System.Windows.Forms.Timer tmr = new System.Windows.Forms.Timer(), tmrSz = new System.Windows.Forms.Timer();
                // SetupDialog blocks in a modal loop, so the test's steps run from these timers'
                // ticks inside that loop.
                tmr.Interval = tmrSz.Interval = 100;
                tmrSz.Tick += delegate
                {
                    // Polls until the link dialog is shown; it is not up on the first ticks.
                    SzSpDlg sz = Application.OpenForms.OfType<SzSpDlg>().FirstOrDefault();
                    if (sz == null || !sz.Visible) return;
                    // Stops first so the port is filled in and OK clicked only once.
                    tmrSz.Stop();
                    sz.cbPort.Text = pty.A;
                    sz.btnOk.PerformClick();
                };
                tmr.Tick += delegate
                {
                    // Waits for the setup dialog, then stops itself so the steps below run once.
                    if (!dlg.Visible) return;
                    tmr.Stop();
                    // Records the first row's name and link text before connecting, to compare
                    // after SetupDialog returns.
                    listed = gv.Rows[0].Cells[0].Value + "|" + gv.Rows[0].Cells[1].Value;
                    gv.CurrentCell = gv.Rows[0].Cells[clmConnect.Index];
                    // tmrSz must start before the click handler is invoked, because the handler
                    // shows the link dialog modally and does not return until it is closed.
                    tmrSz.Start();
                    // The private click handler is called directly with a left click on row 0 of
                    // the connect column, as a mouse click on the grid would.
                    dlg.GetType().GetMethod("gvHardList_CellMouseClick", BindingFlags.Instance | BindingFlags.NonPublic)
                        .Invoke(dlg, new object[] { gv, new DataGridViewCellMouseEventArgs(clmConnect.Index, 0, 1, 1, new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0)) });
                    // Read after the link dialog has closed and the handler has returned, so it
                    // holds the status that connecting left.
                    status = (string)gv.Rows[0].Cells[clmStatus.Index].Value;
                    // Clicking OK ends the modal loop, so SetupDialog returns OK.
                    Field<Button>(dlg, "btnOK").PerformClick();
                };
                tmr.Start();
                try
                {
                    Assert.Equal(DialogResult.OK, hard.SetupDialog(null));
                    // The row lists the link with its default settings, as it stood before the
                    // port was changed.
                    Assert.Equal("N2000|COM1,baud:9600,parity:None", listed);
                    Assert.Equal(new DalroLorStrs().Connected, status);
                    Assert.True(DalroLorHard.spComN2000.IsOpen);
                    // The port chosen in the link dialog stays on the static link, and needOpen is
                    // set.
                    Assert.Equal(pty.A, DalroLorHard.spComN2000.port);
                    Assert.True(DalroLorHard.spComN2000.needOpen);
                }
                finally
                {
                    // Stops both timers in case an assertion ended the test before they stopped
                    // themselves, then closes the static link so later tests find it closed.
                    tmr.Stop(); tmrSz.Stop();
                    DalroLorHard.spComN2000.close();
                }
            }
        }

        [Fact]
        public void PumpPage_FlowIsSentAsPumpFrame_AndStatusReplyShowsOnPanel()
        {
            RequirePty();
            using (PtyPair pty = new PtyPair())
            using (Form form = new Form())
            {
                // Edition 202 puts a PumpPle10 first; its link is a serial SpCom.
                DalroLorHard hard = new DalroLorHard(202);
                PumpPle10 pump = (PumpPle10)hard.nctrls[0];
                SpCom com = (SpCom)pump.com;
                using (Ple10Pump dev = new Ple10Pump(pty.B, pump.hwc))
                {
                    ConnectSerial(com, pty.A);
                    try
                    {
                        // The instrument window's part: page from the style, the pump in use.
                        CtrlPage page = pump.CtrlPageStyle.Clone();
                        // Attaching the pump to a clone of its page style and adding page and
                        // panel to a shown form mirrors an instrument window.
                        page.Append(pump);
                        pump.CtrlPage = page;
                        form.Controls.Add(page);
                        form.Controls.Add(page.InsPanel);
                        form.Show();
                        // Opens the instrument, loads default page data and shows it, and starts
                        // the pump, all before a flow value is edited.
                        pump.InstruWin(true);
                        page.data.DefaultData();
                        page.RefData(true);
                        pump.Run(true);

                        DataGridView gv = Field<DataGridView>(page, "gvPumps");
                        // Puts 1.5 in the flow cell of the first pump row; BatchCommand then sends
                        // the edits, and the test expects an empty result.
                        gv.Rows[0].Cells[Field<DataGridViewColumn>(page, "clmpmFlow").Index].Value = 1.5f;
                        Assert.Equal("", page.BatchCommand(true));

                        // Payload bytes are the float reversed to big-endian: 1.5f is 00 00 C0 3F
                        // in little-endian order and goes out as 3F C0 00 00.
                        byte[] hex = BitConverter.GetBytes(1.5f);
                        byte[] expected = Ple10Pump.Frame(pump.hwc, 0x21, new byte[] { hex[3], hex[2], hex[1], hex[0] });
                        Assert.True(WaitFor(() => { lock (dev.commands) return dev.commands.Any(f => f.SequenceEqual(expected)); }));
                        Assert.True(WaitFor(() => pump.press > 0));
                        Assert.Equal(1, pump.Status);
                        Assert.Equal(1.5f, pump.flowRate);

                        // The panel's pump picture shows the reply: status, flow and pressure.
                        page.InsPanel.Refresh(true);
                        Control pb = page.InsPanel.Controls.OfType<PumpPB>().First();
                        pb.GetType().GetMethod("updateInfo", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(pb, null);// as on each paint
                        // str holds the text the picture draws: status word, flow and pressure on
                        // separate lines.
                        string shown = Field<string>(pb, "str");
                        DalroLorStrs strs = new DalroLorStrs();
                        // Expected pressure for 1.5 ml/min: 1.5 × 800 × 0.0689476 / 10 ≈ 8.27,
                        // shown as 8.27MPa.
                        float mpa = 1.5f * 800 * 0.0689476f / 10;
                        Assert.Equal(strs.Pump_Run + "\n1.500 ml/min\n" + mpa.ToString("0.00") + "MPa", shown);
                    }
                    finally
                    {
                        // Closes the instrument and the static link even when an assertion failed.
                        pump.InstruWin(false);
                        com.close();
                    }
                }
            }
        }

        [Fact]
        public void Detector_ReadingsReachChannelGetData()
        {
            RequirePty();
            using (PtyPair pty = new PtyPair())
            {
                // Edition 203 puts a Detector10T_1309 at index 3 and its channel at index 4.
                DalroLorHard hard = new DalroLorHard(203);
                Detector10T_1309 dtcr = (Detector10T_1309)hard.nctrls[3];
                Channel chnl = (Channel)hard.nctrls[4];
                SpCom com = (SpCom)dtcr.com;
                List<float> got = new List<float>();
                // Only the data callback does work: it collects each batch the channel passes on,
                // under the same lock the checks below take.
                chnl.Set(0, delegate { }, (n, vs) => { lock (got) got.AddRange(vs); }, n => true, n => { }, e => { }, n => { });
                using (Uv10TDetector dev = new Uv10TDetector(pty.B, new float[] { 1.25f, -0.5f, 3.0f }, 20))
                {
                    ConnectSerial(com, pty.A);
                    try
                    {
                        // Opens the channel, then the detector; finally closes them in reverse
                        // order.
                        chnl.InstruWin(true);
                        dtcr.InstruWin(true);
                        // The channel passes readings on in batches of its frequency (20).
                        Assert.True(WaitFor(() => { lock (got) return got.Count >= 20; }));
                        float[] cycle = { 1.25f, -0.5f, 3.0f };
                        lock (got)
                            for (int i = 0; i < got.Count; i++)
                            {
                                // Each reading must be a cycle value and must follow its
                                // predecessor in cycle order (-0.5 after 1.25, 3.0 after -0.5,
                                // 1.25 after 3.0), so a dropped, repeated or mangled reading fails
                                // while the starting phase may be any.
                                int k = Array.IndexOf(cycle, got[i]);
                                // On failure the message lists every reading received.
                                Assert.True(k >= 0, string.Join(",", got));
                                if (i > 0) Assert.Equal(cycle[(Array.IndexOf(cycle, got[i - 1]) + 1) % 3], got[i]);
                            }
                    }
                    finally
                    {
                        dtcr.InstruWin(false);
                        chnl.InstruWin(false);
                        com.close();
                    }
                }
            }
        }

        [Fact]
        public void Detector10T_FrameWithBadChecksumIsDropped()
        {
            // No link is opened: frames are fed straight to the parser, so this test needs no pty.
            DalroLorHard hard = new DalroLorHard(2);
            Detector10T dtcr = (Detector10T)hard.nctrls[3];
            Channel chnl = (Channel)hard.nctrls[4];
            List<float> got = new List<float>();
            // No lock here: the assertion right after dataReceived expects the batch to have been
            // delivered by the time that call returns.
            chnl.Set(0, delegate { }, (n, vs) => got.AddRange(vs), n => true, n => { }, e => { }, n => { });
            chnl.InstruWin(true);
            dtcr.InstruWin(true);
            try
            {
                // What the USB link hands the parser: C0, big-endian float, XOR of bytes 0-4.
                Func<float, bool, byte[]> frame = (v, bad) =>
                {
                    byte[] b = BitConverter.GetBytes(v);
                    byte[] f = new byte[] { 0xC0, b[3], b[2], b[1], b[0], 0 };
                    // Worked example: 1.0f gives C0 3F 80 00 00, and C0^3F^80 = 7F, so a good
                    // frame ends in 7F and the bad variant in 7E.
                    f[5] = (byte)(f[0] ^ f[1] ^ f[2] ^ f[3] ^ f[4] ^ (bad ? 1 : 0));
                    return f;
                };
                // 20 good readings (one batch of the channel) with a corrupted one among them.
                List<byte> all = new List<byte>();
                for (int i = 1; i <= 20; i++)
                {
                    all.AddRange(frame(i, false));
                    // The corrupted frame carries 99 and sits after the tenth reading.
                    if (i == 10) all.AddRange(frame(99f, true));
                }
                // All 21 frames arrive in one Cmd tagged usb, so the parser has to split them and
                // carry on after the bad one.
                Assert.True(dtcr.resolve.dataReceived(new Cmd(null, all.ToArray(), "usb")));
                // Exactly 1 to 20 in order: the bad frame is dropped and none of its neighbours is
                // lost.
                Assert.Equal(Enumerable.Range(1, 20).Select(i => (float)i).ToArray(), got.ToArray());
            }
            finally
            {
                dtcr.InstruWin(false);
                chnl.InstruWin(false);
            }
        }
    }
}
