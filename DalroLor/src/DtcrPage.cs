/*
 * Builds a detector settings page with wavelength, rise time, frequency, lamp, program-wavelength
 * and scan controls in a scrolling flow panel. ref_data(true) applies the DtcrData sh* visibility
 * flags and fills the controls, while ref_data(false) parses them, checks values with the Detector
 * when one is present and stores them. BatchCommand commits the page and sends the basic settings.
 * Sample and Analy run the time-programmed wavelength mode (dtcrMode 1). The blank and scan
 * buttons toggle device operations, and the update* methods bring device results back onto the UI
 * thread.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using HardCtrl;
using log4net;

namespace DalroLor
{
    /// <summary>
    /// 检测器页面：波长、响应时间、频率、灯、归零、特殊波长、程序波长（含空白）、波长扫描、读波长。
    /// 各控件按DtcrData的sh*标志显示；设置经BatchCommand发给ctrls[0]（Detector）。
    /// </summary>
    public class DtcrPage : CtrlPage
    {
        protected static DalroLorStrs strs = new DalroLorStrs();
        protected static ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        FlowLayoutPanel flp;
        TextBox tbWave, tbWave1, tbScStart, tbScEnd, tbScStep;
        ComboBox cbRistTime, cbFreq, cbLamp, cbMode;
        Button btnZero, btnSpecial, btnLampOn, btnLampOff, btnViewWave, btnProgBlank, btnScanBlank, btnScanLight, btnScanPower;
        CheckBox cbEndCloseLamp, cbShWave, cbShFreq;
        GroupBox gbProg, gbScan;
        DataGridView gvProg;
        Label lbScanBlank;
        /// <summary>
        /// progBlanking flips on every program-blank click and is cleared by
        /// updateBlankOrProgButton or by an error. One scanning flag is shared by all three scan
        /// buttons.
        /// </summary>
        bool progBlanking, scanning;

        public DtcrPage()
        {
            flp = new FlowLayoutPanel();
            flp.Dock = DockStyle.Fill;
            flp.AutoScroll = true;
            tpHardParas.Controls.Add(flp);

            tbWave = AddText(flp, strs.WaveLength + "[nm]");
            tbWave1 = AddText(flp, strs.WaveLength + "2[nm]");
            cbRistTime = AddCombo(flp, strs.RistTime + "[s]");
            cbFreq = AddCombo(flp, strs.Freq + "[Hz]");
            cbLamp = AddCombo(flp, strs.Lamp);
            // The item index is stored as lampType.
            cbLamp.Items.AddRange(new object[] { strs.DLamp, strs.TLamp });
            btnLampOn = AddButton(flp, strs.OpenLamp, delegate { Dtcr.LightSet(1); });
            btnLampOff = AddButton(flp, strs.CloseLamp, delegate { Dtcr.LightSet(0); });
            btnZero = AddButton(flp, strs.SetZero, delegate { Dtcr.Zero(); });
            btnSpecial = AddButton(flp, strs.SpecialWave, delegate { Dtcr.SpecialWave(); });
            btnViewWave = AddButton(flp, strs.ViewWave, delegate { Dtcr.Wave(true, 0); });
            cbEndCloseLamp = new CheckBox(); cbEndCloseLamp.Text = strs.EndCloseLamp; cbEndCloseLamp.AutoSize = true;
            flp.Controls.Add(cbEndCloseLamp);
            cbMode = AddCombo(flp, strs.DtcrMode);
            // Index 0 is single-wavelength and index 1 is program mode; dtcrMode == 1 selects
            // program behaviour elsewhere.
            cbMode.Items.AddRange(new object[] { strs.dmSingle, strs.dmProgram });

            gbProg = new GroupBox(); gbProg.Text = strs.dmProgram; gbProg.Size = new Size(300, 180);
            gvProg = new DataGridView(); gvProg.Dock = DockStyle.Fill; gvProg.RowHeadersVisible = false;
            gvProg.AllowUserToAddRows = true; gvProg.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            gvProg.Columns.Add("time", strs.Time + "[min]");
            gvProg.Columns.Add("wave", strs.clmWave);
            gvProg.Columns.Add("blank", strs.clmBlankValue);
            // Typed as float so that edits are parsed to numbers. The blank column stays text and
            // is filled only by the device.
            gvProg.Columns[0].ValueType = gvProg.Columns[1].ValueType = typeof(float);
            gvProg.Columns[2].ReadOnly = true;
            btnProgBlank = new Button(); btnProgBlank.Text = strs.ScanBlank; btnProgBlank.Dock = DockStyle.Bottom;
            btnProgBlank.Click += btnProgBlank_Click;
            gbProg.Controls.Add(gvProg); gbProg.Controls.Add(btnProgBlank);
            flp.Controls.Add(gbProg);

            gbScan = new GroupBox(); gbScan.Text = strs.dmScan; gbScan.Size = new Size(300, 120);
            FlowLayoutPanel fs = new FlowLayoutPanel(); fs.Dock = DockStyle.Fill; gbScan.Controls.Add(fs);
            tbScStart = AddText(fs, strs.dmStart); tbScEnd = AddText(fs, strs.dmEnd); tbScStep = AddText(fs, strs.dmStep);
            btnScanBlank = AddButton(fs, strs.ScanBlank, delegate { Scan(0); });
            btnScanLight = AddButton(fs, strs.dmLight, delegate { Scan(1); });
            btnScanPower = AddButton(fs, strs.dmPower, delegate { Scan(2); });
            lbScanBlank = new Label(); lbScanBlank.AutoSize = true; fs.Controls.Add(lbScanBlank);
            flp.Controls.Add(gbScan);

            cbShWave = new CheckBox(); cbShWave.Text = strs.WaveLength; cbShWave.Location = new Point(10, 10); cbShWave.AutoSize = true;
            cbShFreq = new CheckBox(); cbShFreq.Text = strs.Freq; cbShFreq.Location = new Point(10, 34); cbShFreq.AutoSize = true;
            tpShows.Controls.Add(cbShWave); tpShows.Controls.Add(cbShFreq);

            Name = strs.Detector;
            data = new DtcrData();
            InsPanel = new DtcrPanel(this);
        }

        static TextBox AddText(Control parent, string label)
        {
            Label lb = new Label(); lb.Text = label; lb.AutoSize = true; lb.Margin = new Padding(3, 6, 0, 0);
            TextBox tb = new TextBox(); tb.Width = 60;
            parent.Controls.Add(lb); parent.Controls.Add(tb);
            // The label is kept in Tag so that Show can hide the field and its label together.
            tb.Tag = lb;
            return tb;
        }
        static ComboBox AddCombo(Control parent, string label)
        {
            Label lb = new Label(); lb.Text = label; lb.AutoSize = true; lb.Margin = new Padding(3, 6, 0, 0);
            ComboBox cb = new ComboBox(); cb.Width = 80; cb.DropDownStyle = ComboBoxStyle.DropDownList;
            parent.Controls.Add(lb); parent.Controls.Add(cb);
            cb.Tag = lb;
            return cb;
        }
        Button AddButton(Control parent, string text, EventHandler click)
        {
            Button b = new Button(); b.Text = text; b.AutoSize = true;
            b.Click += delegate (object s, EventArgs e)
            {
                try { click(s, e); }
                catch (Exception ex) { log.Error(ex.Message); MessageBox.Show(ex.Message); }
            };
            parent.Controls.Add(b);
            return b;
        }
        static void Show(Control c, bool visible)
        {
            c.Visible = visible;
            if (c.Tag is Label) (c.Tag as Label).Visible = visible;
        }

        /// <summary>
        /// Null when the page has no controllers or ctrls[0] is not a Detector.
        /// </summary>
        protected Detector Dtcr { get { return ctrls.Length > 0 ? ctrls[0] as Detector : null; } }

        protected override void ref_data(bool read)
        {
            base.ref_data(read);
            DtcrData d = data as DtcrData;
            if (read)
            {
                Show(tbWave1, d.shCtrlWaveLength1);
                Show(cbRistTime, d.shCtrlRistTime);
                Show(cbFreq, d.shCtrlFreq);
                Show(cbLamp, d.shCtrlLamp); btnLampOn.Visible = btnLampOff.Visible = d.shCtrlLamp;
                btnZero.Visible = d.shCtrlBtnZero;
                btnSpecial.Visible = d.shCtrlBtnSpecial;
                btnViewWave.Visible = d.shCtrlViewWave;
                cbEndCloseLamp.Visible = d.shCtrlEndCloseLamp;
                Show(cbMode, d.shCtrlProgram); gbProg.Visible = d.shCtrlProgram;
                gbScan.Visible = d.shCtrlScan;
                // The step box is read-only unless the data allows step editing.
                tbScStep.ReadOnly = !d.shCtrlScStepEdit;

                tbWave.Text = d.waveLength.ToString();
                tbWave1.Text = d.waveLength1.ToString();
                cbRistTime.Items.Clear();
                // Items are boxed floats, so the cast back in ref_data(false) works. ristTime
                // selects an entry only when it equals one of them.
                foreach (float f in d.ristTimeItems) cbRistTime.Items.Add(f);
                cbRistTime.SelectedItem = d.ristTime;
                cbFreq.Items.Clear();
                foreach (int f in d.freqItems) cbFreq.Items.Add(f);
                cbFreq.SelectedItem = d.freq;
                // An index past the list falls back to 0. For example, lampType 5 with two lamps
                // selects the first lamp.
                cbLamp.SelectedIndex = d.lampType < cbLamp.Items.Count ? d.lampType : 0;
                cbMode.SelectedIndex = d.dtcrMode < cbMode.Items.Count ? d.dtcrMode : 0;
                cbEndCloseLamp.Checked = d.isEndCloseLamp;
                gvProg.Rows.Clear();
                // Blank values are shown with four decimals, or empty when the row has none.
                foreach (ProgWaveRow r in d.pwRows) gvProg.Rows.Add(r.time, r.wave, r.HasValue ? r.value.ToString("0.0000") : "");
                tbScStart.Text = d.scWaveStart.ToString(); tbScEnd.Text = d.scWaveEnd.ToString(); tbScStep.Text = d.scWaveStep.ToString();
                cbShWave.Checked = d.shWaveLength; cbShFreq.Checked = d.shFreq;
            }
            else
            {
                // A cell that fails to commit throws with the page name as the message.
                if (!gvProg.EndEdit()) throw new Exception(Name);
                Detector dt = Dtcr;
                // ushort.Parse throws on text that is not a whole number from 0 to 65535. The
                // detector range check runs only when a Detector is present.
                d.waveLength = ushort.Parse(tbWave.Text.Trim());
                if (dt != null) dt.validateWave(d.waveLength);
                if (d.shCtrlWaveLength1) { d.waveLength1 = ushort.Parse(tbWave1.Text.Trim()); if (dt != null) dt.validateWave(d.waveLength1); }
                if (d.shCtrlRistTime && cbRistTime.SelectedItem != null) d.ristTime = (float)cbRistTime.SelectedItem;
                if (d.shCtrlFreq && cbFreq.SelectedItem != null) d.freq = (int)cbFreq.SelectedItem;
                // No selection (-1) is stored as 0.
                if (d.shCtrlLamp) d.lampType = (byte)Math.Max(cbLamp.SelectedIndex, 0);
                d.dtcrMode = (byte)Math.Max(cbMode.SelectedIndex, 0);
                d.isEndCloseLamp = cbEndCloseLamp.Checked;
                List<ProgWaveRow> rows = new List<ProgWaveRow>();
                foreach (DataGridViewRow r in gvProg.Rows)
                {
                    if (r.IsNewRow) continue;
                    // Empty time or wavelength cells convert to 0. The blank starts as NaN and is
                    // replaced only when the cell text parses, e.g. "0.1234" gives 0.1234.
                    ProgWaveRow pw = new ProgWaveRow(Convert.ToSingle(r.Cells[0].Value), Convert.ToSingle(r.Cells[1].Value), float.NaN);
                    float v;
                    if (float.TryParse(Convert.ToString(r.Cells[2].Value), out v)) pw.value = v;
                    if (dt != null) { dt.validateWave(pw.wave); dt.validateTime(pw.time); }
                    rows.Add(pw);
                }
                d.pwRows = rows.ToArray();
                // Program mode needs at least one time/wavelength row.
                if (d.shCtrlProgram && d.dtcrMode == 1 && d.pwRows.Length == 0) throw new Exception(strs.Error_TimeWaveRequired);
                if (d.shCtrlScan)
                {
                    // float.Parse throws on invalid text, which reaches the caller as the error
                    // message.
                    d.scWaveStart = float.Parse(tbScStart.Text); d.scWaveEnd = float.Parse(tbScEnd.Text); d.scWaveStep = float.Parse(tbScStep.Text);
                }
                d.shWaveLength = cbShWave.Checked; d.shFreq = cbShFreq.Checked;
            }
        }

        /// <summary>
        /// 写回页面并把波长、响应时间、频率、灯发给检测器；成功返回""
        /// </summary>
        public override string BatchCommand(bool set)
        {
            // A non-empty message from the base command stops the send and is returned unchanged.
            string str = base.BatchCommand(set);
            if (!string.IsNullOrEmpty(str)) return str;
            try
            {
                ref_data(false);
                InsPanel.Refresh(false);
                DtcrData d = data as DtcrData;
                Detector dt = Dtcr;
                // Sends both wavelengths in one call when the second wavelength is shown. After
                // that, each setting is sent only if its control is shown.
                if (d.shCtrlWaveLength1) dt.Wave(false, d.waveLength, d.waveLength1);
                else dt.Wave(false, d.waveLength);
                if (d.shCtrlRistTime) dt.RistTime(d.ristTime);
                if (d.shCtrlFreq) dt.SetFreq(d.freq);
                if (d.shCtrlLamp) dt.ChooseLamp(d.lampType);
                return "";
            }
            catch (Exception e)
            {
                log.Error(e.Message);
                MessageBox.Show(e.Message);
                // Returns the error text instead of "" so the caller sees the failure.
                return e.Message;
            }
        }

        /// <summary>
        /// 开始采样：程序波长模式下检查空白并启动程序
        /// </summary>
        public void Sample(bool start)
        {
            DtcrData d = data as DtcrData;
            if (start && d.shCtrlProgram && d.dtcrMode == 1)
            {
                // Every program row must already have a blank value. The rows are then handed to
                // the detector for the run.
                foreach (ProgWaveRow r in d.pwRows) if (!r.HasValue) throw new Exception(strs.Error_BlankProgFirst);
                Dtcr.progBlanks = d.pwRows;
            }
        }

        /// <summary>
        /// 分析开始/结束：程序波长运行；结束时按设置关灯、回初始波长
        /// </summary>
        public void Analy(bool start)
        {
            DtcrData d = data as DtcrData;
            Detector dt = Dtcr;
            if (d.shCtrlProgram && d.dtcrMode == 1)
            {
                // The program start time is reset on both start and stop.
                dt.progStartTime = DateTime.Now;
                dt.ProgWave(start, d.pwRows);
            }
            if (!start)
            {
                // With opeEnd 1 the detector returns to the main wavelength when analysis ends.
                // The lamp is turned off only when both its control and its checkbox are on.
                if (d.opeEnd == 1) dt.Wave(false, d.waveLength);
                if (d.shCtrlEndCloseLamp && d.isEndCloseLamp) dt.LightSet(0);
            }
        }

        void btnProgBlank_Click(object sender, EventArgs e)
        {
            try
            {
                ref_data(false);
                DtcrData d = data as DtcrData;
                if (d.pwRows.Length == 0) throw new Exception(strs.Error_BlankProgRequired);
                // Each click toggles. Starting clears every row's blank to NaN and hands the rows
                // to the detector before ProgBlank(true).
                progBlanking = !progBlanking;
                if (progBlanking)
                {
                    foreach (ProgWaveRow r in d.pwRows) r.value = float.NaN;
                    Dtcr.progBlanks = d.pwRows;
                }
                Dtcr.ProgBlank(progBlanking, d.pwRows);
                btnProgBlank.Text = progBlanking ? strs.Stop : strs.ScanBlank;
            }
            catch (Exception ex) { progBlanking = false; MessageBox.Show(ex.Message); }
        }

        /// <summary>0空白扫描，1样品(光)扫描，2能量扫描；再点一次停止</summary>
        void Scan(int kind)
        {
            ref_data(false);
            DtcrData d = data as DtcrData;
            Detector dt = Dtcr;
            // The range is checked before the toggle, so invalid scan settings leave the button
            // state unchanged.
            dt.validateWaveScan(d.scWaveStart, d.scWaveEnd, d.scWaveStep);
            scanning = !scanning;
            if (kind == 0) dt.ScanBlank(scanning, d.scWaveStart, d.scWaveEnd, d.scWaveStep);
            else
            {
                // 无对应空白时检测器按零空白扣除
                if (scanning && kind == 1 && !dt.checkScanBlank(d.scWaveStart, d.scWaveEnd, d.scWaveStep)) log.Debug(strs.Error_NoScanBlank);
                // A sample scan (kind 1) passes true; an energy scan (kind 2) passes false.
                dt.ScanWave(kind == 1, scanning, d.scWaveStart, d.scWaveEnd, d.scWaveStep);
            }
            (kind == 0 ? btnScanBlank : kind == 1 ? btnScanLight : btnScanPower).Text = scanning ? strs.Stop : (kind == 0 ? strs.ScanBlank : kind == 1 ? strs.dmLight : strs.dmPower);
        }

        void OnUi(MethodInvoker m)
        {
            if (IsHandleCreated && InvokeRequired) BeginInvoke(m); else m();
        }

        /// <summary>某一程序行的空白值已测到</summary>
        public void updateProgBlank(ProgWaveRow row)
        {
            OnUi(delegate
            {
                DtcrData d = data as DtcrData;
                // The row's position in pwRows selects the grid row. A row not found or past the
                // grid is ignored.
                int i = Array.IndexOf(d.pwRows, row);
                if (i >= 0 && i < gvProg.Rows.Count) gvProg.Rows[i].Cells[2].Value = row.value.ToString("0.0000");
            });
        }

        /// <summary>扫描空白的点数</summary>
        public void updateScanBlank(ProgWaveRow[] rows)
        {
            OnUi(delegate { lbScanBlank.Text = strs.ScanBlank + ": " + rows.Length; });
        }

        /// <summary>程序空白(blank=true)或程序波长结束，恢复按钮</summary>
        public void updateBlankOrProgButton(bool blank)
        {
            // Called for the end of either operation; it resets only the program-blank toggle and
            // its button.
            OnUi(delegate { progBlanking = false; btnProgBlank.Text = strs.ScanBlank; });
        }

        /// <summary>扫描（空白或样品）结束，恢复按钮</summary>
        public void updateBlankOrScanButton(bool blank)
        {
            OnUi(delegate
            {
                // Clears the shared scanning flag and restores all three scan button captions,
                // whichever scan ended.
                scanning = false;
                btnScanBlank.Text = strs.ScanBlank; btnScanLight.Text = strs.dmLight; btnScanPower.Text = strs.dmPower;
            });
        }
    }
}
