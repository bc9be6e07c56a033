/*
 * Runs each instrument edition's devices against a peer on the far side of a pseudo-terminal pair,
 * a loopback TCP box or a USB library, and checks both directions of traffic. OpenPage attaches a
 * control to a cloned page and puts it in use, and Collect hooks a channel's data callback into a
 * locked list. SetFlow drives a pump through its page's grid. Each test then waits for the
 * expected command bytes in the peer's log, or for the reply to show on the device's fields, page
 * or channel. The test closes the shared static port in its finally block, so the next test can
 * connect the same link again.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;
using DalroLor;
using GeneralCtrls;
using HardCtrl;
using Stubs.DalroLor;
using Tests.GeneralCtrls;
using Xunit;
using static Tests.DalroLor.DalroLorTests;

namespace Tests.DalroLor
{
    /// <summary>
    /// The editions' devices against their stand-ins (stubs/dalrolor, stubs/siusbxp): a command set
    /// on the device's page goes out as its frame, and the stand-in's reply reaches the page, panel
    /// or the channel's GetData; frames the resolvers reject change nothing. As in DalroLorTests,
    /// each test constructs DalroLorHard(edition) as ConfigDlg does behind the licence key.
    /// </summary>
    public class EditionsTests
    {
        /// <summary>
        /// the instrument window's part: page from the style, the control in use. The panel is not
        /// shown: the work-site panels paint SysApply\Images\Ctrls\worksite.gif, which the test
        /// folder does not have.
        /// </summary>
        static CtrlPage OpenPage(Form form, CtrlP c)
        {
            // The page comes from the control's own style, so each device gets the page class it
            // normally uses. The control and page are linked both ways before the page is shown.
            CtrlPage page = c.CtrlPageStyle.Clone();
            page.Append(c);
            c.CtrlPage = page;
            form.Controls.Add(page);
            // The form is shown only once, because several pages share one form in a test.
            if (!form.Visible) form.Show();
            // The control goes into use after the page is on a visible form, and then the page's
            // data is reset to its defaults.
            c.InstruWin(true);
            page.data.DefaultData();
            return page;
        }

        /// <summary>
        /// Installs a data callback that appends every batch of values the channel delivers. It
        /// then puts the channel in use and returns the list, which keeps filling as data comes in.
        /// </summary>
        static List<float> Collect(Channel chnl)
        {
            List<float> got = new List<float>();
            // The list is locked because Has and the assertions read it under the same lock while
            // values are still being appended. The other callbacks do nothing or always accept.
            chnl.Set(0, delegate { }, (n, vs) => { lock (got) got.AddRange(vs); }, n => true, n => { }, e => { }, n => { });
            chnl.InstruWin(true);
            return got;
        }

        /// <summary>
        /// Any list shared with a receiving side is searched under its own lock, matching the lock
        /// taken by Collect and by the assertions.
        /// </summary>
        static bool Has<T>(List<T> list, Func<T, bool> match) { lock (list) return list.Any(match); }

        static void SetFlow(CtrlPage page, float flow)
        {
            // Writes the flow into the first pump row's flow cell of the page's pump grid.
            Field<DataGridView>(page, "gvPumps").Rows[0].Cells[Field<DataGridViewColumn>(page, "clmpmFlow").Index].Value = flow;
            // BatchCommand(true) must return an empty string here, otherwise the test fails before
            // looking for the outgoing frame.
            Assert.Equal("", page.BatchCommand(true));
        }

        [Fact]
        public void Edition1180_PumpFlowAndOvenTemperatureGoOut_StatusRepliesAndDetectorSignalComeBack()
        {
            RequirePty();
            using (PtyPair pty = new PtyPair())
            using (Form form = new Form())
            using (Lc1180Box box = new Lc1180Box(pty.B, 200f, 400f))
            {
                // Edition 4 builds the 1180 set. The casts fix which index of nctrls holds the
                // valve, pump, oven, detector and channel.
                DalroLorHard hard = new DalroLorHard(4);
                Pump1180 pump = (Pump1180)hard.nctrls[1];
                Thermostat1180 therm = (Thermostat1180)hard.nctrls[6];
                Detector1180 dtcr = (Detector1180)hard.nctrls[7];
                ConnectSerial(DalroLorHard.spCom1180, pty.A);
                try
                {
                    // Both pages are opened and filled before any value is set, so the flow and
                    // temperature go through the pages' own command path.
                    CtrlPage pp = OpenPage(form, pump), tp = OpenPage(form, therm);
                    pp.RefData(true); tp.RefData(true);
                    List<float> got = Collect((Channel)hard.nctrls[8]);
                    dtcr.InstruWin(true);
                    SetFlow(pp, 1.25f);
                    Field<TextBox>(tp, "tbSetTemp").Text = "35.5";
                    Assert.Equal("", tp.BatchCommand(true));
                    // pump C0 func 20 mode 1 flow in µL/min; oven 01 func 20 temperature in m°C
                    Assert.True(WaitFor(() => Has(box.bodies, b => b[1] == 0xC0 && b[2] == 0x20 && b[4] == 1 && Lc1180Box.Int(b, 8) == 1250)));
                    Assert.True(WaitFor(() => Has(box.bodies, b => b[1] == 0x01 && b[2] == 0x20 && Lc1180Box.Int(b, 8) == 35500)));
                    // The pressure and temperature are only set from replies, so this waits for
                    // those replies to arrive.
                    Assert.True(WaitFor(() => pump.press == 5f && therm.temp == 35.5f));
                    Assert.Equal(1.25f, pump.flowRate);
                    // the proportioning valve: percentages go out in tenths, its polled registers come back
                    Valve1180 valve = (Valve1180)hard.nctrls[0];
                    // The valve joins the pump's page instead of getting a page of its own.
                    pp.Append(valve);
                    valve.CtrlPage = pp;
                    valve.InstruWin(true);
                    valve.Percent(new float[] { 60, 30, 10, 0 });
                    Assert.True(WaitFor(() => valve.percents.SequenceEqual(new float[] { 60, 30, 10, 0 })));
                    // The percentages 60, 30, 10 and 0 reach the box as 600, 300, 100 and 0.
                    Assert.Equal(new[] { 600, 300, 100, 0 }, box.valve);
                    // A0 samples: A = -1000 log10(s/r)
                    Assert.True(WaitFor(() => { lock (got) return got.Count >= 2; }));
                    // The two detector signals the box was built with, 200 and 400, are the only
                    // values allowed on the channel, within 0.5.
                    lock (got) Assert.All(got, v => Assert.True(Math.Abs(v - 200) < 0.5 || Math.Abs(v - 400) < 0.5, v.ToString()));
                    // a pump status with a bad checksum and a short body are dropped; the oven frame after them is taken
                    byte[] bad = Lc1180Box.Frame(0xC0, 0x80, new byte[] { 3, 0, 0, 0, 0x10, 0x27, 0, 0, 0x10, 0x27, 0, 0 });
                    // Flipping bits in a body byte leaves the frame with the wrong checksum.
                    bad[5] ^= 0x55;
                    box.Write(bad);
                    box.Write(new byte[] { 0x10, 0x02, 0x20, 0xC0, 0x80, 0x00, 0x10, 0x03 });
                    // The bytes 0x40, 0x9C at offset 8 read as 40000 m°C, which is 40 °C.
                    box.Write(Lc1180Box.Frame(0x01, 0x80, new byte[] { 0, 0, 0, 0, 0, 0, 0, 0, 0x40, 0x9C, 0, 0 }));
                    Assert.True(WaitFor(() => therm.temp == 40f));
                    // The pressure and flow are unchanged, so neither dropped frame reached the
                    // pump.
                    Assert.Equal(5f, pump.press);
                    Assert.Equal(1.25f, pump.flowRate);
                    // 4.112 mL/min is 10 10 (hex): doubled on the line, counted once in the checksum
                    SetFlow(pp, 4.112f);
                    Assert.True(WaitFor(() => Has(box.bodies, b => b[1] == 0xC0 && Lc1180Box.Int(b, 8) == 4112)));
                    byte[] sent;
                    // The newest pump frame is the one carrying 4112.
                    lock (box.bodies) sent = box.bodies.Last(b => b[1] == 0xC0);
                    // The checksum byte at index 3 is the low byte of the sum of every other byte,
                    // XORed with 0xFF.
                    Assert.Equal((byte)(sent.Where((x, i) => i != 3).Sum(x => x) ^ 0xFF), sent[3]);
                    box.Write(Lc1180Box.Frame(0x01, 0x80, new byte[] { 0, 0, 0, 0, 0, 0, 0, 0, 0x10, 0x10, 0, 0 }));
                    // The oven reply with 0x10, 0x10 reads back as 4112 m°C, so the doubled bytes
                    // were taken as single bytes.
                    Assert.True(WaitFor(() => therm.temp == 4.112f));
                    // the detector's rate goes out as set (func 25)
                    dtcr.SetFreq(10);
                    Assert.True(WaitFor(() => Has(box.bodies, b => b[1] == 0x70 && b[2] == 0x25 && Lc1180Box.Int(b, 4) == 10)));
                    // a blank scan of 400, 395, 390 nm: each A2 reading (r, s) fills the next point
                    OpenPage(form, dtcr);
                    dtcr.Set(0, delegate { });
                    dtcr.ScanBlank(true, 400, 390, 5);
                    // Each reply carries r = 1000 and one s. With A = -1000 log10(s/r), s values
                    // of 100, 10 and 1 give 1000, 2000 and 3000.
                    foreach (int s in new[] { 100, 10, 1 }) box.Write(Lc1180Box.Frame(0x70, 0xA2, BitConverter.GetBytes(1000).Concat(BitConverter.GetBytes(s)).ToArray()));
                    // Point 2 is the last of the three wavelengths, so once it is filled the whole
                    // scan is in.
                    Assert.True(WaitFor(() => !float.IsNaN(dtcr.scanBlanks[2].value)));
                    Assert.Equal(new[] { 1000.0, 2000.0, 3000.0 }, dtcr.scanBlanks.Select(r => Math.Round(r.value)));
                }
                finally
                {
                    // Every device of the edition is taken out of use before the shared port is
                    // closed.
                    foreach (Ctrl c in hard.nctrls) c.InstruWin(false);
                    DalroLorHard.spCom1180.close();
                }
            }
        }

        [Fact]
        public void AutoSampler1180_SequenceStartsProgram_InjectAndNextInjectionDriveTheRun_LogWindowShowsThem()
        {
            RequirePty();
            using (PtyPair pty = new PtyPair())
            using (Form form = new Form())
            using (Lc1180Box box = new Lc1180Box(pty.B))
            {
                // Same 1180 edition as the test above; index 5 holds the autosampler.
                DalroLorHard hard = new DalroLorHard(4);
                AutoSampler1180 smpl = (AutoSampler1180)hard.nctrls[5];
                ConnectSerial(DalroLorHard.spCom1180, pty.A);
                try
                {
                    AutoSamplerPage page = (AutoSamplerPage)OpenPage(form, smpl);
                    ((AutoSmplData)page.data).seqs.Add(new SampleEvent { no = 7, count = 2, name = "s1", analy = smpl.analyEvents[2] });
                    page.RefData(true);
                    // The channel is put in use, but its values are not checked.
                    Collect((Channel)hard.nctrls[8]);
                    int injected = 0, stopped = 0;
                    // The counters record the page's inject and stop callbacks. The inject
                    // callback returns true to accept the injection.
                    page.Set(i => { }, ns => { injected++; return true; }, ns => stopped++, e => { });
                    Assert.True(page.AnalyseInject());
                    // the sequence registers (start vial 7, count 2), then the program start
                    Func<string, bool> sent = s => Has(box.bodies, b => b[1] == 0xA0 && Encoding.ASCII.GetString(b, 4, 10) == s);
                    // The register commands are ASCII text at offset 4 of the body, and each is
                    // compared as exactly 10 characters.
                    Assert.True(WaitFor(() => sent("0601780007") && sent("06017A0002") && sent("0601F30000")));
                    // status text INJECT starts the analysis; the polled injection count 1 -> 2 ends it
                    Assert.True(WaitFor(() => injected == 1 && stopped >= 1));
                    DalroLorStrs strs = new DalroLorStrs();
                    // The log button is found by its caption anywhere among the page's nested
                    // controls.
                    Button log = AllControls(page).OfType<Button>().First(b => b.Text == strs.ViewLog);
                    log.PerformClick();
                    // The newest open AutoSamplerLog form is the one this click opened.
                    AutoSamplerLog win = Application.OpenForms.OfType<AutoSamplerLog>().Last();
                    try
                    {
                        TextBox tb = Field<TextBox>(win, "tbLog");
                        // The log must name the sample start, the INJECT status, and the start and
                        // end of the injection, in any order.
                        Assert.True(WaitFor(() => new[] { strs.LogSampleStart, strs.AutoSmplStatus_INJECT, strs.LogInjectStart, strs.LogInjectEnd }.All(tb.Text.Contains)), tb.Text);
                    }
                    finally { win.Close(); }
                    // Ending the run must put one more command on the line, checked below.
                    page.EndOrAbort();
                    Assert.True(WaitFor(() => sent("0601F40001")));
                }
                finally
                {
                    foreach (Ctrl c in hard.nctrls) c.InstruWin(false);
                    DalroLorHard.spCom1180.close();
                }
            }
        }

        /// <summary>
        /// Depth-first walk of the whole control tree under c: each child is yielded, followed by
        /// its own descendants.
        /// </summary>
        static IEnumerable<Control> AllControls(Control c)
        {
            foreach (Control k in c.Controls) { yield return k; foreach (Control g in AllControls(k)) yield return g; }
        }

        [Fact]
        public void EditionAS11_SequenceRowInjectsVial_InjectReplyStartsAnalysis_StatusPollKeepsParsing()
        {
            RequirePty();
            using (PtyPair pty = new PtyPair())
            using (Form form = new Form())
            using (As11Sampler dev = new As11Sampler(pty.B))
            {
                // Edition 205 puts the serial autosampler at index 2 and the channel at index 4,
                // and it talks over the second AIser port.
                DalroLorHard hard = new DalroLorHard(205);
                AutoSamplerAISer smpl = (AutoSamplerAISer)hard.nctrls[2];
                ConnectSerial(DalroLorHard.spComAIser[1], pty.A);
                try
                {
                    AutoSamplerPageAISer page = (AutoSamplerPageAISer)OpenPage(form, smpl);
                    int injected = 0;
                    page.Set(i => { }, ns => { injected++; return true; }, ns => { }, e => { });
                    InjectionAISer inj = (InjectionAISer)((AutoSmplDataAISer)page.data).injs[0];
                    // Injection row 0 is filled in and switched on, so the run injects vial 5 once
                    // with volume 20.
                    inj.injNo = 5; inj.injNum = 1; inj.volumn = 20; inj.time = 2; inj.fileFmt = "x"; inj.use = true;
                    page.RefData(true);
                    Collect((Channel)hard.nctrls[4]);
                    // A status reply is needed before injecting, and the sampler starts out in
                    // Pause.
                    Assert.True(WaitFor(() => smpl.statusBean != null));
                    Assert.Equal(ProtocolAISer.SmplStatus.Pause, smpl.statusBean.status);
                    Assert.True(page.AnalyseInject());
                    // The vial number goes out two digits wide: 5 becomes "05".
                    Assert.True(WaitFor(() => Has(dev.commands, s => s == "AS,G0,05") && injected == 1));
                    Assert.True(Has(dev.commands, s => s == "AS,S3,1,020,020,1"));
                    Assert.Equal(new[] { 5, 1 }, smpl.sampleNumAndInjNum);
                    Assert.True(WaitFor(() => smpl.statusBean.status == ProtocolAISer.SmplStatus.RunSeq));
                    // a status line with fields missing is dropped; the next one is parsed
                    dev.Write(Encoding.ASCII.GetBytes("AS,Q2,5\r\nAS,Q2,4,0,0,0\r\n"));
                    dev.status = 4;
                    Assert.True(WaitFor(() => smpl.statusBean.status == ProtocolAISer.SmplStatus.WashCycle));
                }
                finally
                {
                    // The sampling is stopped before the devices go out of use.
                    smpl.StartSample(false);
                    foreach (Ctrl c in hard.nctrls) c.InstruWin(false);
                    DalroLorHard.spComAIser[1].close();
                }
            }
        }

        [Fact]
        public void EditionLaballiance_TJ0FlowGoesOut_PolledRepliesShowOnPanel_ErrorReplyIsCleared()
        {
            RequirePty();
            using (PtyPair pty = new PtyPair())
            using (Form form = new Form())
            using (Tj0Pump dev = new Tj0Pump(pty.B))
            {
                // Edition 200 has the TJ0 pump at index 0 on the first TJ0 port.
                DalroLorHard hard = new DalroLorHard(200);
                PumpTJ0 pump = (PumpTJ0)hard.nctrls[0];
                ConnectSerial(DalroLorHard.spComTJ0[0], pty.A);
                try
                {
                    CtrlPage page = OpenPage(form, pump);
                    page.RefData(true);
                    SetFlow(page, 1.5f);
                    pump.Run(true);
                    // 1.5 mL/min goes out as "FO0150", four digits wide. "RU" follows from
                    // Run(true).
                    Assert.True(WaitFor(() => Has(dev.commands, s => s == "FO0150") && Has(dev.commands, s => s == "RU")));
                    // CS: status/limits (psi), CC: pressure 150 psi and flow, RH: head type
                    float bar = Util.convertPressUnit(150, Util.PRESS_PSI, Util.PRESS_BAR).Value;
                    Assert.True(WaitFor(() => pump.Status == 1 && pump.flowRate == 1.5f && pump.pumpHead == 1 && Math.Abs(pump.press - bar) < 1e-3));
                    page.InsPanel.Refresh(true);
                    Control pb = page.InsPanel.Controls.OfType<PumpPB>().First();
                    // updateInfo is non-public, so it is called through reflection to rebuild the
                    // panel text without painting.
                    pb.GetType().GetMethod("updateInfo", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(pb, null);
                    // The panel text starts with the run caption, a newline and the flow with
                    // three decimals.
                    Assert.StartsWith(new DalroLorStrs().Pump_Run + "\n1.500 ml/min", Field<string>(pb, "str"));
                    // "Er/" is answered with '#', which clears the pump's error; "CC/" (too short) is dropped
                    dev.Write(Encoding.ASCII.GetBytes("CC/RUEr/"));
                    Assert.True(WaitFor(() => Has(dev.commands, s => s == "#")));
                }
                finally
                {
                    pump.InstruWin(false);
                    DalroLorHard.spComTJ0[0].close();
                }
            }
        }

        [Fact]
        public void EditionOurlab_BJ0FlowGoesOut_StatusAndPressurePushesReachPump_BadChecksumDropped()
        {
            RequirePty();
            using (PtyPair pty = new PtyPair())
            using (Form form = new Form())
            {
                // Edition 201 has the BJ0 pump at index 0. The peer is made from the pump's hwc,
                // so it is created only after the pump.
                DalroLorHard hard = new DalroLorHard(201);
                PumpBJ0 pump = (PumpBJ0)hard.nctrls[0];
                using (Bj0Pump dev = new Bj0Pump(pty.B, pump.hwc))
                {
                    ConnectSerial(DalroLorHard.spComBJ0[1], pty.A);
                    try
                    {
                        CtrlPage page = OpenPage(form, pump);
                        page.RefData(true);
                        SetFlow(page, 1.2f);
                        pump.Run(true);
                        // 1.2 mL/min appears as 1200 in the command, and the peer must also be
                        // running.
                        Assert.True(WaitFor(() => Has(dev.commands, s => s.StartsWith("!10010  1200")) && dev.run));
                        // polled 04: run flag and flow; pushed 90: pressure 3.60 MPa
                        Assert.True(WaitFor(() => pump.Status == 1 && pump.flowRate == 1.2f && pump.press > 0));
                        // 3.60 MPa is held as 36 (bar).
                        Assert.Equal(36f, pump.press, 3);
                        // a second wash of 0.001 min replaces the first one's timer: the pump is stopped (16) once
                        Func<int> stops = () => { lock (dev.commands) return dev.commands.Count(s => s.Substring(4, 2) == "16"); };
                        pump.Wash(1.2f, 0.001f); pump.Wash(1.2f, 0.001f);
                        Assert.True(WaitFor(() => stops() == 1));
                        // Messages are pumped for about 500 ms, so a leftover timer would fire and
                        // show up as a second stop.
                        for (int i = 0; i < 25; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
                        Assert.Equal(1, stops());
                        // link closed: a frame with a wrong checksum and a short one are dropped
                        DalroLorHard.spComBJ0[1].close();
                        byte[] bad = Bj0Pump.Frame("10", "90", "   900");
                        // One ASCII byte of the pressure frame is changed, so its checksum no
                        // longer matches.
                        bad[12]++;
                        pump.resolve.dataReceived(new Cmd(null, bad.Concat(Encoding.ASCII.GetBytes("!100900\n")).Concat(Bj0Pump.Frame("10", "04", "002000")).ToArray(), "sp"));
                        // Only the final valid 04 frame is taken, so flow becomes 2 and pressure
                        // stays 36.
                        Assert.Equal(2f, pump.flowRate);
                        Assert.Equal(36f, pump.press, 3);
                        // run state 2 is the pump stopped
                        pump.resolve.dataReceived(new Cmd(null, Bj0Pump.Frame("10", "04", "100500"), "sp"));
                        // A run state of 1 keeps the status at 1, while state 2 sets it to 0.
                        Assert.Equal(1, pump.Status);
                        pump.resolve.dataReceived(new Cmd(null, Bj0Pump.Frame("10", "04", "200000"), "sp"));
                        Assert.Equal(0, pump.Status);
                    }
                    finally
                    {
                        pump.InstruWin(false);
                        DalroLorHard.spComBJ0[1].close();
                    }
                }
            }
        }

        [Fact]
        public void Edition10Tv2_11_TriggerPageSendsStartAndEndPulse()
        {
            RequirePty();
            using (PtyPair pty = new PtyPair())
            using (Form form = new Form())
            using (ByteRecorder dev = new ByteRecorder(pty.B))
            {
                // Edition 204 has the trigger at index 3 on the 10Tv2_11 port.
                DalroLorHard hard = new DalroLorHard(204);
                Trigger10Tv2_11 trig = (Trigger10Tv2_11)hard.nctrls[3];
                ConnectSerial(DalroLorHard.spCom10Tv2_11, pty.A);
                try
                {
                    CtrlPage page = OpenPage(form, trig);
                    page.RefData(true);
                    // A time of 0 makes the end pulse follow the start at once.
                    Field<TextBox>(page, "tbTime").Text = "0";
                    page.CtrlsEnabledChanged(true);
                    // The two 11-byte frames differ only in byte 9: 1 for the start and 0 for the
                    // end.
                    byte[] start = { 0x27, 0x06, 0, 0, 0, 1, 0, 0, 0, 1, 0x2E }, end = { 0x27, 0x06, 0, 0, 0, 1, 0, 0, 0, 0, 0x2E };
                    // Two frames make 22 bytes, and the whole recording must be exactly start then
                    // end.
                    Assert.True(WaitFor(() => { lock (dev.bytes) return dev.bytes.Count >= 22; }));
                    lock (dev.bytes) Assert.Equal(start.Concat(end), dev.bytes);
                }
                finally
                {
                    trig.InstruWin(false);
                    DalroLorHard.spCom10Tv2_11.close();
                }
            }
        }

        /// <summary>Shows SzTcpDlg as the setup dialog does; the box connects; OK picks it.</summary>
        static void ConnectTcp(TcpCom com, Func<NetBox> connect, ref NetBox box)
        {
            // The dialog is set up and shown first, so it is listening when the box connects.
            using (SzTcpDlg dlg = new SzTcpDlg(null))
            {
                dlg.tcpCom = com;
                dlg.Show();
                // The box is handed back through ref before any assertion, so the caller's finally
                // can dispose it even when a later step fails.
                box = connect();
                Button ok = Field<Button>(dlg, "btnOk");
                // OK becomes enabled only once a client has connected, and clicking it sets the
                // link's chosen address.
                Assert.True(WaitFor(() => ok.Enabled));
                ok.PerformClick();
            }
            Assert.NotNull(com.connIp);
            Assert.True(IPAddress.IsLoopback(com.connIp.Address));
        }

        [Fact]
        public void EditionNet_BoxFramesReachChannels_PageQueryShowsItsAddresses_BadCrcDropped()
        {
            using (Form form = new Form())
            {
                // Edition 100 has the network work site at index 2 and its two channels at indices
                // 3 and 4.
                DalroLorHard hard = new DalroLorHard(100);
                WorkSiteWeb ws = (WorkSiteWeb)hard.nctrls[2];
                NetBox nb = null;
                try
                {
                    ConnectTcp(DalroLorHard.tcpComWeb, () => new WebBox(8000), ref nb);
                    WebBox box = (WebBox)nb;
                    CtrlPage page = OpenPage(form, ws);
                    page.RefData(true);
                    List<float> ch1 = Collect((Channel)hard.nctrls[3]), ch2 = Collect((Channel)hard.nctrls[4]);
                    float[] v1 = Enumerable.Range(0, 10).Select(i => 0.001f * i).ToArray(), v2 = Enumerable.Range(0, 10).Select(i => -0.5f).ToArray();
                    // This frame lists detector type 7 before 3, and its last byte is flipped to
                    // break the CRC.
                    byte[] bad = box.Data(1, Tuple.Create((byte)7, v2), Tuple.Create((byte)3, v1));
                    bad[bad.Length - 1] ^= 1;
                    box.Write(bad);
                    // Two good frames, type 3 first, give each channel 20 values. Because the bad
                    // frame was dropped, the first type seen is 3.
                    for (int k = 0; k < 2; k++) box.Write(box.Data(1, Tuple.Create((byte)3, v1), Tuple.Create((byte)7, v2)));
                    // channel 1 takes the first detector type seen (3), channel 2 the next (7); values in mV
                    Assert.True(WaitFor(() => { lock (ch1) lock (ch2) return ch1.Count >= 20 && ch2.Count >= 20; }));
                    // Volts become millivolts: 0.001·i V is i mV, and -0.5 V is -500 mV.
                    Assert.Equal(v1.Select(v => v * 1000), ch1.Take(10), new Near());
                    Assert.Equal(v2.Select(v => v * 1000), ch2.Take(10), new Near());
                    // the page's view button sends the parameter query (48); the box's 7 addresses come back
                    Field<Button>(page, "btnView").PerformClick();
                    // The query byte 48 sits at offset 24, and the frame's last byte is the CRC8
                    // of all the bytes before it.
                    Assert.True(WaitFor(() => Has(box.frames, f => f[24] == 48 && f[f.Length - 1] == WebBox.Crc8(f.Take(f.Length - 1).ToArray(), 6))));
                    Assert.True(WaitFor(() => Field<TextBox>(page, "tbGateway").Text == "192.168.1.1"));
                    // the page takes the addresses one by one: the last is in before the page closes
                    Assert.True(WaitFor(() => Field<TextBox>(page, "tbSuper").Text == "10.0.0.3"));
                }
                finally
                {
                    foreach (Ctrl c in hard.nctrls) c.InstruWin(false);
                    DalroLorHard.tcpComWeb.close();
                    if (nb != null) nb.Dispose();
                }
            }
        }

        [Fact]
        public void EditionNet_FirstChannelNotInUse_SecondDetectorTypeStillReachesTheSecondChannel()
        {
            using (Form form = new Form())
            {
                // Only the second channel is collected. The first channel, index 3, is never put
                // in use.
                DalroLorHard hard = new DalroLorHard(100);
                NetBox nb = null;
                try
                {
                    ConnectTcp(DalroLorHard.tcpComWeb, () => new WebBox(8000), ref nb);
                    WebBox box = (WebBox)nb;
                    OpenPage(form, (WorkSiteWeb)hard.nctrls[2]);
                    List<float> ch2 = Collect((Channel)hard.nctrls[4]);
                    float[] v = Enumerable.Repeat(0.5f, 10).ToArray();
                    // The type-3 values are zeros meant for the unused channel, and type 7 still
                    // routes to channel 2.
                    for (int k = 0; k < 2; k++) box.Write(box.Data(1, Tuple.Create((byte)3, new float[10]), Tuple.Create((byte)7, v)));
                    Assert.True(WaitFor(() => { lock (ch2) return ch2.Count >= 10; }));
                    // 0.5 V arrives as 500 mV.
                    Assert.Equal(v.Select(x => x * 1000), ch2.Take(10), new Near());
                }
                finally
                {
                    foreach (Ctrl c in hard.nctrls) c.InstruWin(false);
                    DalroLorHard.tcpComWeb.close();
                    if (nb != null) nb.Dispose();
                }
            }
        }

        /// <summary>
        /// A tolerance of 0.01 for comparing float sequences.
        /// </summary>
        class Near : IEqualityComparer<float>
        {
            public bool Equals(float a, float b) { return Math.Abs(a - b) < 0.01; }
            /// <summary>
            /// Every value hashes the same, so equality is decided by Equals alone. A tolerance
            /// can't keep equal values in equal hash buckets.
            /// </summary>
            public int GetHashCode(float f) { return 0; }
        }

        [Fact]
        public void EditionGC9860_SampleRequestGoesOut_CsdFramesReachChannel()
        {
            // Edition 300 has the GC at index 1 and its channel at index 2.
            DalroLorHard hard = new DalroLorHard(300);
            GC08 gc = (GC08)hard.nctrls[1];
            NetBox nb = null;
            try
            {
                // The box is built with four values, which it sends back as data.
                ConnectTcp(DalroLorHard.tcpComGC08, () => new GcBox(8000, new[] { 1.5f, 2.25f, -3f, 4f }), ref nb);
                GcBox box = (GcBox)nb;
                List<float> got = Collect((Channel)hard.nctrls[2]);
                gc.InstruWin(true);
                box.Write(GcBox.Frame("CRI"));           // the link replies to the client it last heard
                Assert.True(WaitFor(() => Field<System.Net.Sockets.TcpClient>(DalroLorHard.tcpComGC08, "connClient") != null));
                // The sample request goes out as two commands, CARPR1 and CSDRQ.
                gc.Sample(true);
                Assert.True(WaitFor(() => Has(box.commands, s => s == "CARPR1") && Has(box.commands, s => s == "CSDRQ")));
                box.Write(Encoding.ASCII.GetBytes("CSDP09,9,9\n"));  // no ESC: not a frame
                Assert.True(WaitFor(() => { lock (got) return got.Count >= 20; }));
                // Twenty values are five repeats of the box's four values, in order.
                lock (got) Assert.Equal(Enumerable.Repeat(new[] { 1.5f, 2.25f, -3f, 4f }, 5).SelectMany(v => v), got.Take(20));
            }
            finally
            {
                foreach (Ctrl c in hard.nctrls) c.InstruWin(false);
                DalroLorHard.tcpComGC08.close();
                if (nb != null) nb.Dispose();
            }
        }

        /// <summary>libSiUSBXp.so (stubs/siusbxp) beside GeneralCtrls.dll, where Mono looks for SiUSBXp.dll</summary>
        static void UsbStandIn([CallerFilePath] string here = "")
        {
            // The library is built only once, and an existing file is reused.
            string so = Path.Combine(Path.GetDirectoryName(typeof(UsbCom).Assembly.Location), "libSiUSBXp.so");
            if (File.Exists(so)) return;
            // CallerFilePath gives this source file's own path, so the C sources are found two
            // directories up from it, in the siusbxp folder.
            string src = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(here), "..", "..", "stubs", "siusbxp"));
            Process gcc = Process.Start(new ProcessStartInfo("gcc", "-shared -fPIC -O2 -o \"" + so + "\" \"" + src + "/siusbxp.c\" \"" + src + "/box.c\" -lpthread -lm") { UseShellExecute = false });
            // The build gets up to 120000 ms and must exit with code 0.
            Assert.True(gcc.WaitForExit(120000) && gcc.ExitCode == 0);
        }

        [Fact]
        public void EditionVI2010_UsbBoxFramesReachBothChannels()
        {
            UsbStandIn();
            string dir = Path.Combine(Path.GetTempPath(), "vi2010-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // Each file holds a constant signal, 100 and -50, read by the USB library through the
            // two environment variables.
            File.WriteAllText(Path.Combine(dir, "1.txt"), "0 100\n10 100\n");
            File.WriteAllText(Path.Combine(dir, "2.txt"), "0 -50\n10 -50\n");
            Environment.SetEnvironmentVariable("SIUSBXP_SIGNAL", Path.Combine(dir, "1.txt"));
            Environment.SetEnvironmentVariable("SIUSBXP_SIGNAL2", Path.Combine(dir, "2.txt"));
            // Edition 5 has the VI2010 work site at index 1 and channels at indices 2 and 3.
            DalroLorHard hard = new DalroLorHard(5);
            WorkSiteVI2010 ws = (WorkSiteVI2010)hard.nctrls[1];
            UsbCom com = DalroLorHard.usbComVI2010;
            try
            {
                using (SzUsbDlg dlg = new SzUsbDlg(null))
                {
                    dlg.usbCom = com;
                    dlg.Show();
                    // The first listed product is chosen and OK opens the USB link.
                    dlg.cbProduct.SelectedIndex = 0;
                    dlg.btnOk.PerformClick();
                }
                Assert.True(com.IsOpen);
                List<float> ch1 = Collect((Channel)hard.nctrls[2]), ch2 = Collect((Channel)hard.nctrls[3]);
                ws.InstruWin(true);
                // the channels pass readings on in batches of the work site's frequency (90)
                Assert.True(WaitFor(() => { lock (ch1) lock (ch2) return ch1.Count >= 90 && ch2.Count >= 90; }));
                // The scale of one count, used to check the hand-fed frames below.
                float q = 2500f / 8388607f;
                lock (ch1) Assert.All(ch1, v => Assert.Equal(100f, v, 3));
                lock (ch2) Assert.All(ch2, v => Assert.Equal(-50f, v, 3));
                // bytes before the 0xA5 sync are skipped
                foreach (Ctrl c in hard.nctrls) c.InstruWin(false);
                com.close();
                List<float> got = Collect((Channel)hard.nctrls[2]);
                ws.InstruWin(true);
                // The first two bytes precede the 0xA5 sync and are skipped. The 0x10 after the
                // sync is 16 counts, which gives 16·q.
                byte[] f = { 0x00, 0x17, 0xA5, 90, 0x10, 0, 0, 0, 0, 0, 0, 0 };
                // Each frame yields one reading, so 180 frames make two batches of 90. Only the
                // second batch is checked.
                for (int i = 0; i < 180; i++) ws.resolve.dataReceived(new Cmd(null, f, "usb"));
                Assert.Equal(180, got.Count);
                Assert.All(got.Skip(90), v => Assert.Equal(16 * q, v, 5));
            }
            finally
            {
                foreach (Ctrl c in hard.nctrls) c.InstruWin(false);
                if (com.IsOpen) com.close();
                // The variables and the temporary folder are removed even when a step fails.
                Environment.SetEnvironmentVariable("SIUSBXP_SIGNAL", null);
                Environment.SetEnvironmentVariable("SIUSBXP_SIGNAL2", null);
                Directory.Delete(dir, true);
            }
        }
    }
}
