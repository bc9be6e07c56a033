/*
 * Drives the LcCom1 hardware's pump, detector and channel controls against an LcCom1Device on the
 * other end of a pty pair, which records every command it receives. The tests check the exact
 * frames each page action sends and how replies change the page. Open mirrors the instrument
 * window: it clones the page, attaches the controls, loads defaults, then puts each control into
 * use, which opens the serial port; each test's finally takes them out of use so the port closes
 * again. Waits keep the message loop running, and the batching test uses no port at all.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using HardCtrl;
using LcCom1;
using Stubs.LcCom1;
using Tests.GeneralCtrls;
using Xunit;

namespace Tests.LcCom1
{
    public class LcCom1Tests
    {
        /// <summary>
        /// Every wait is limited to 20 s.
        /// </summary>
        const int Wait = 20000;

        /// <summary>
        /// Polls every 10 ms and runs pending messages each time. It returns false after 20 s
        /// rather than throwing, so callers assert on the result. Integer subtraction keeps the
        /// difference correct when TickCount wraps.
        /// </summary>
        static bool Until(Func<bool> done)
        {
            for (int t = Environment.TickCount; !done(); Thread.Sleep(10))
            {
                Application.DoEvents();
                if (Environment.TickCount - t > Wait) return false;
            }
            return true;
        }

        /// <summary>
        /// Searches the whole control tree and returns the first control with that name.
        /// </summary>
        static T Find<T>(Control parent, string name) where T : Control { return (T)parent.Controls.Find(name, true)[0]; }

        // A mouse click on a grid cell, as the grid raises it.
        static void Click(DataGridView gv, int row, string column)
        {
            // Calls the grid's protected OnCellMouseClick by reflection, so the CellMouseClick
            // handlers run as for a left click at offset (1,1) inside the cell.
            int c = gv.Columns[column].Index;
            gv.CurrentCell = gv.Rows[row].Cells[c];
            typeof(DataGridView).GetMethod("OnCellMouseClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(gv,
                new object[] { new DataGridViewCellMouseEventArgs(c, row, 1, 1, new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0)) });
        }

        // Typing a value into a grid cell and leaving it.
        static void Edit(DataGridView gv, int row, string column, string text)
        {
            // EndEdit commits the typed text, so the page sees a finished edit, not one still
            // open.
            gv.CurrentCell = gv.Rows[row].Cells[column];
            Assert.True(gv.BeginEdit(true));
            gv.EditingControl.Text = text;
            Assert.True(gv.EndEdit());
        }

        // The instrument window: the control's page cloned from its template and shown, a new method
        // (defaults read into the page, then written back), then the control comes into use.
        static CtrlPage Open(Form form, params Ctrl[] ctrls)
        {
            // The template page is cloned so each test has its own. Every control is appended and
            // given the page before defaults are read.
            CtrlPage page = ctrls[0].CtrlPageStyle.Clone();
            foreach (Ctrl c in ctrls) { page.Append(c); c.CtrlPage = page; }
            form.Controls.Add(page);
            form.Show();
            page.data.DefaultData();
            page.RefData(true);
            page.RefData(false);
            foreach (Ctrl c in ctrls)
            {
                // Each pump gets an empty callback and is told the window is shown before it comes
                // into use.
                if (c is IPump) { (c as IPump).Set(0, delegate { }); (c as IPump).OnShowInstruWin(); }
                c.InstruWin(true);
            }
            return page;
        }

        /// <summary>
        /// Waits until the device has received more than n commands and returns the n-th, counting
        /// from 0. The list is locked because the device adds to it while the test reads.
        /// </summary>
        static byte[] Sent(LcCom1Device dev, int n)
        {
            Assert.True(Until(() => { lock (dev.commands) return dev.commands.Count > n; }));
            lock (dev.commands) return dev.commands[n];
        }

        /// <summary>
        /// Hooks Shown so the action runs once the modal dialog is up, then clicks OK. SetupDialog
        /// returns after that, and the handler is removed either way so the reused dialog does not
        /// run it again.
        /// </summary>
        static DialogResult Setup(LcCom1Hard hard, Action<Form> act)
        {
            Form dlg = hard.dlgSetup;
            EventHandler shown = delegate { act(dlg); Find<Button>(dlg, "btnOK").PerformClick(); };
            dlg.Shown += shown;
            try { return hard.SetupDialog(null); } finally { dlg.Shown -= shown; }
        }

        [Fact]
        public void SetupDialog_ListsPorts_LinksAFreeOne_RefusesOneTaken()
        {
            var hard = new LcCom1Hard();
            var other = new LcCom1Hard();
            var tree = new TreeView();
            tree.Nodes.Add(new TreeNode(hard.Name) { Tag = hard });
            tree.Nodes.Add(new TreeNode(other.Name) { Tag = other });
            // Gives BaseHC both hards, the tree's nodes and an empty callback, so each dialog can
            // see which port the other hard holds.
            BaseHC.Set(() => new Hard[] { hard, other }, () => tree.Nodes, delegate { });
            string[] ports = SerialPort.GetPortNames();
            string equiped = new LcCom1Strs().Equiped;
            var listed = new List<string>();
            Assert.Equal(DialogResult.OK, Setup(hard, dlg =>
            {
                var gv = Find<DataGridView>(dlg, "gvComList");
                foreach (DataGridViewRow r in gv.Rows) listed.Add((string)r.Cells[0].Value);
                // Connect on the first row links that port. With no ports the grid is empty and
                // nothing is clicked.
                if (gv.RowCount > 0) Click(gv, 0, "clmConnect");
            }));
            Assert.Equal(ports, listed.ToArray());
            // On a machine without serial ports the hard stays unlinked with an empty port name,
            // and the test ends here.
            if (ports.Length == 0) { Assert.Equal("", hard.PortName); return; }
            Assert.Equal(ports[0], hard.PortName);
            Assert.True(hard.Linking);

            // The other hard's dialog shows that port as taken and does not link it.
            string status = null;
            Assert.Equal(DialogResult.OK, Setup(other, dlg =>
            {
                var gv = Find<DataGridView>(dlg, "gvComList");
                // The second hard's dialog shows the same first row with the Equiped text.
                // Clicking Connect there leaves that hard unlinked.
                status = (string)gv.Rows[0].Cells["clmStatus"].Value;
                Click(gv, 0, "clmConnect");
            }));
            Assert.Equal(equiped, status);
            Assert.Equal("", other.PortName);
            Assert.False(other.Linking);
        }

        [Fact]
        public void PumpPage_FlowAndPressureLimit_GoOutAsFrames_ReplyUpdatesPage()
        {
            // The pty pair needs the preload library, and without it the test fails with the path
            // to set.
            if (!PtyPair.Preloaded) throw new Exception("run the tests with LD_PRELOAD=" + PtyPair.SoPath);
            using (var pty = new PtyPair())
            using (var dev = new LcCom1Device(pty.B))
            using (var form = new Form())
            {
                var hard = new LcCom1Hard();
                hard.PortName = pty.A;
                var pump = (Pump)hard.ctrls[0];
                try
                {
                    var page = Open(form, pump, hard.ctrls[1]);
                    Assert.True(hard.sp.IsOpen);
                    var gv = Find<DataGridView>(page, "gvPumps");

                    Edit(gv, 0, "clmpmFlow", "1.5");
                    // A flow of 1.5 goes out as "1500", and the pressure limit of 20 below goes
                    // out as "2000".
                    Assert.Equal(LcCom1Device.Frame('!', "10", '0', "10", "1500"), Sent(dev, 0));
                    Assert.True(Until(() => pump.FlowRate == 1.5f));   // '#' taken for the flow

                    Edit(gv, 0, "clmpmMaxPress", "20");
                    Assert.Equal(LcCom1Device.Frame('!', "10", '0', "13", "2000"), Sent(dev, 1));
                    // The device keeps the limit as the number 2000.
                    Assert.Equal(2000, dev.pumps["10"].pressMax);

                    // Reading the status: the '&' reply shows the pump's flow on the page.
                    Click(gv, 0, "clmpmCflow");
                    Assert.Equal(LcCom1Device.Frame('!', "10", '0', "04", "0"), Sent(dev, 2));
                    Assert.True(Until(() => 1.5f.Equals(gv.Rows[0].Cells["clmpmCflow"].Value)));
                    // A running pump's reply leads with its run flag: 101500 is running at 1.5 mL/min.
                    dev.pumps["10"].running = true;
                    pump.pumpD.cFlow = 0;
                    Click(gv, 0, "clmpmCflow");
                    Assert.True(Until(() => pump.pumpD.cFlow != 0));
                    Assert.Equal(1.5f, pump.pumpD.cFlow);
                    Assert.True(pump.pumpD.running);
                }
                finally { pump.InstruWin(false); hard.ctrls[1].InstruWin(false); }
                // Taking both controls out of use closed the port.
                Assert.False(hard.sp.IsOpen);
            }
        }

        [Fact]
        public void DtcrPage_WavelengthSet_AndReadBack()
        {
            if (!PtyPair.Preloaded) throw new Exception("run the tests with LD_PRELOAD=" + PtyPair.SoPath);
            using (var pty = new PtyPair())
            using (var dev = new LcCom1Device(pty.B))
            using (var form = new Form())
            {
                var hard = new LcCom1Hard();
                hard.PortName = pty.A;
                var dtcr = (Detector)hard.ctrls[2];
                try
                {
                    var page = Open(form, dtcr);
                    var tb = Find<TextBox>(page, "tbWave1");
                    tb.Text = "254";
                    Find<TextBox>(page, "tbWave2").Text = "0";
                    // Enter in the first wavelength box sends the value. With the second box at 0,
                    // the frame carries 254 padded to six digits, "000254".
                    typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tb, new object[] { new KeyEventArgs(Keys.Enter) });
                    Assert.Equal(LcCom1Device.Frame('!', "51", '0', "10", "000254"), Sent(dev, 0));
                    Assert.Equal("000254", dev.wave);

                    var gv = Find<DataGridView>(page, "gvDtcr");
                    // Row 8 of the detector grid is the wavelength, and the reply "254" appears in
                    // its read cell.
                    Click(gv, 8, "clmdtRead");   // the wavelength row
                    Assert.Equal(LcCom1Device.Frame('!', "51", '0', "09", "0"), Sent(dev, 1));
                    Assert.True(Until(() => "254".Equals(gv.Rows[8].Cells["clmdtRead"].Value)));
                }
                finally { dtcr.InstruWin(false); }
            }
        }

        // EXAMPLE.md's steps: pump and detector on their pages, quick commands, the detector's output on.
        [Fact]
        public void Example_PumpSetFromReplies_DetectorSignalInChannel()
        {
            if (!PtyPair.Preloaded) throw new Exception("run the tests with LD_PRELOAD=" + PtyPair.SoPath);
            using (var pty = new PtyPair())
            using (var dev = new LcCom1Device(pty.B))
            using (var form = new Form())
            {
                // These are the device's output samples, and every value the channel receives must
                // be one of these three.
                dev.signal = new float[] { 0.5f, 1.25f, 2f };
                var hard = new LcCom1Hard();
                hard.PortName = pty.A;
                var pump = (Pump)hard.ctrls[0];
                var dtcr = (Detector)hard.ctrls[2];
                var chnl = (global::LcCom1.Channel)hard.ctrls[3];
                var got = new List<float>();
                try
                {
                    Open(form, pump);
                    Open(form, dtcr);
                    // Channel index 0, whose data callback collects values under a lock that the
                    // wait below also takes.
                    chnl.Set(0, delegate { }, (n, v) => { lock (got) got.AddRange(v); }, null, null, null, null);
                    chnl.InstruWin(true);
                    // These calls send, in order, flow, pressure limit, control on and detector
                    // output; Sent then checks commands 0 to 3 in that order.
                    pump.wFlow(1.0f);
                    pump.wPressure(true, 20f);
                    pump.wControl(true);
                    dtcr.wAu(1);
                    Assert.Equal(LcCom1Device.Frame('!', "10", '0', "10", "1000"), Sent(dev, 0));
                    Assert.Equal(LcCom1Device.Frame('!', "10", '0', "13", "2000"), Sent(dev, 1));
                    Assert.Equal(LcCom1Device.Frame('!', "10", '0', "15", "0"), Sent(dev, 2));
                    Assert.Equal(LcCom1Device.Frame('!', "51", '0', "18", "1"), Sent(dev, 3));
                    Assert.True(Until(() => { lock (got) return got.Count >= 10; }));
                    Assert.Equal(1.0f, pump.FlowRate);                  // '#' to "10"
                    Assert.True(pump.working && pump.pumpD.running);    // '#' to "15"
                    Assert.Equal(2000, dev.pumps["10"].pressMax);
                    // The channel's data can only come from the detector's output.
                    lock (got) Assert.All(got, v => Assert.Contains(v, dev.signal));
                }
                finally { pump.InstruWin(false); dtcr.InstruWin(false); chnl.InstruWin(false); }
                Assert.False(hard.sp.IsOpen);
            }
        }

        [Fact]
        public void DetectorSignal_ReachesChannel_InBatchesOfTen()
        {
            // No port is opened here, and GetData is fed values directly.
            var hard = new LcCom1Hard();
            var chnl = (IChannel)hard.ctrls[3];
            var freqs = new List<float>();
            var got = new List<float[]>();
            // Index 1 is given to the channel. The frequency callback records each rate, and the
            // data callback checks the channel number it is passed.
            chnl.Set(1, (n, hz) => freqs.Add(hz), (n, v) => { Assert.Equal(1, n); got.Add(v); },
                chs => true, delegate { }, delegate { }, delegate { });
            // Twenty-five values on channel 0 give two batches of ten: 0.001–0.010 and
            // 0.011–0.020. The last five stay unsent, so got[1][9] is the 20th value, 0.020.
            for (int i = 1; i <= 25; i++) hard.GetData(0, i * 0.001f);
            // Channel 2 has no matching channel and adds nothing.
            hard.GetData(2, 9f);   // no third channel
            // The channel reports 20 Hz exactly once, and its unit is mV.
            Assert.Equal(new float[] { 20 }, freqs.ToArray());
            Assert.Equal(2, got.Count);
            Assert.Equal(0.001f, got[0][0]);
            Assert.Equal(20 * 0.001f, got[1][9]);
            Assert.Equal(SignalUnit.mV, chnl.SigUnit);
        }
    }
}
