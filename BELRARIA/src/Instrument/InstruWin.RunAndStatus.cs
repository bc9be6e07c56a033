/*
 * Builds and drives the instrument window: restoring saved window and maintenance settings, laying
 * out one control page per instrument control, switching the signal display between one shared
 * panel and one tab per channel, and running inject, stop and abort. AlyInject and AlyStop start
 * or end sampling on the instrument, stamp the current injection row and log each action.
 * tmrInstru_Tick ties this together: it counts down the status text, refreshes the strings shown
 * on sampler, thermostat and channel controls, repaints the visible display, and applies any
 * enable change queued by InjectEnabled11. RefreshOnce must run before the display and run code,
 * since it attaches pages to the controls and hooks the sampler callbacks.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using HardCtrl;
using SysVI;
using BELRARIA.Data;
using BELRARIA.Common;
using BELRARIA.Instrument;
using BELRARIA.Display;
using System.Drawing;
using BELRARIA.Audit;
using System.IO;
using System.Diagnostics;


namespace BELRARIA.Instrument
{
    public partial class InstruWin : Form
    {
        /// <summary>
        /// Restores the window from a saved settings object; a fresh (Original) one only starts a
        /// new sample list and leaves the form and grids as they are.
        /// </summary>
        private void LoadUserInfo(WiInstruWin wi)
        {
            if (wi.Original)
                btnsls_Click(btnsiNew, null);
            else
            {
                // A saved position beyond -1000 on either axis is treated as off-screen and reset
                // to the origin at 800x600.
                Location = wi.Location; Size = wi.Size;
                if (Left < -1000 || Top < -1000)
                { Location = new Point(); Size = new Size(800,600); }
                pnlInstruWin.Height = wi.insWinHgt;

                // Clears the current injection row before the saved sample list is loaded, so
                // nothing from a previous list stays selected.
                OnChooseSampleRow(new Injection());
                // The list is only opened when a sampler exists, the load succeeds and ss_over is
                // set afterwards; any other outcome falls back to a new empty list.
                if (instru.iSampler != null && BaseClamp.Load(SL_ReadStream, wi.sampleFile, new string[] { Strs.InstruWin.SampleList }) && ss_over)
                {
                    AddAudit(Operate.OpenFile, wi.sampleFile);
                    tbSaveDir.Text = save_dir;
                    (instru.iSampler as Ctrl).CtrlPage.RefData(true);
                    ShowSampleListFileName(wi.sampleFile);
                }
                else
                    btnsls_Click(btnsiNew, null);

                stbwsStart.Text = wi.ws_start.ToString();
                stbwsEnd.Text = wi.ws_end.ToString();
                stbwsStep.Text = wi.ws_step.ToString();

                cbTotalControl.Checked = wi.totalControl;
                tbtcTotal.Text = wi.tcTotal.ToString();
                lbtcFlow.Text = wi.tcFlow.ToString();
                tbtcWarn.Text = wi.tcWarn.ToString();
                tbtcStop.Text = wi.tcStop.ToString();

                cbFracColl.Checked = wi.fracColl;
                // RowCount is at least 1, so with no saved rows the grid still shows one empty row
                // and the loop below fills nothing.
                gvFracColl.RowCount = Math.Max(1, wi.fcRows.Length); DataGridViewCell dgvc;
                for (int j = 0; j < wi.fcRows.Length; j++)
                {
                    Single v = wi.fcRows[j].X;
                    dgvc = gvFracColl.Rows[j].Cells[clmfcStartTime.Index];
                    // NaN marks an unset start or end time and becomes an empty cell rather than
                    // the text "NaN".
                    if (Single.IsNaN(v)) dgvc.Value = null; else dgvc.Value = v;
                    v = wi.fcRows[j].Y;
                    dgvc = gvFracColl.Rows[j].Cells[clmfcEndTime.Index];
                    if (Single.IsNaN(v)) dgvc.Value = null; else dgvc.Value = v;
                }
                tbfcDtcWidth.Text = wi.fcDtcWidth.ToString();
                tbfcConfirm_mV.Text = wi.fcConfirm_mV.ToString();
                tbfcConfirm_min.Text = wi.fcConfirm_min.ToString();

                // Each pump row holds a warning time (tsW) and a time (ts) for piston, seal and
                // check valve; tsNull marks an unset value and leaves the cell empty.
                gvdmPump.RowCount = Math.Max(1, wi.pumpRows.Length);
                for (int j = 0; j < wi.pumpRows.Length; j++)
                {
                    TimeSpan v = wi.pumpRows[j].piston.tsW;
                    dgvc = gvdmPump.Rows[j].Cells[clmpmPistonW.Index];
                    if (v == tsNull) dgvc.Value = null; else dgvc.Value = v;
                    v = wi.pumpRows[j].piston.ts;
                    dgvc = gvdmPump.Rows[j].Cells[clmpmPiston.Index];
                    if (v == tsNull) dgvc.Value = null; else dgvc.Value = v;
                    v = wi.pumpRows[j].seal.tsW;
                    dgvc = gvdmPump.Rows[j].Cells[clmpmSealW.Index];
                    if (v == tsNull) dgvc.Value = null; else dgvc.Value = v;
                    v = wi.pumpRows[j].seal.ts;
                    dgvc = gvdmPump.Rows[j].Cells[clmpmSeal.Index];
                    if (v == tsNull) dgvc.Value = null; else dgvc.Value = v;
                    v = wi.pumpRows[j].chkValve.tsW;
                    dgvc = gvdmPump.Rows[j].Cells[clmpmChkValveW.Index];
                    if (v == tsNull) dgvc.Value = null; else dgvc.Value = v;
                    v = wi.pumpRows[j].chkValve.ts;
                    dgvc = gvdmPump.Rows[j].Cells[clmpmChkValve.Index];
                    if (v == tsNull) dgvc.Value = null; else dgvc.Value = v;
                }
                gvdmDetector.RowCount = Math.Max(1, wi.lgtTime.Length);
                for (int j = 0; j < wi.lgtTime.Length; j++)
                {
                    TimeSpan v = wi.lgtTime[j].tsW;
                    dgvc = gvdmDetector.Rows[j].Cells[clmdtcLgtTimeW.Index];
                    if (v == tsNull) dgvc.Value = null; else dgvc.Value = v;
                    v = wi.lgtTime[j].ts;
                    dgvc = gvdmDetector.Rows[j].Cells[clmdtcLgtTime.Index];
                    if (v == tsNull) dgvc.Value = null; else dgvc.Value = v;
                }
                // Seeds the sample valve counter label, which AlyInject later parses and
                // increments on each new injection.
                lbsvTimesV.Text = wi.sampleValve.ToString();
                lbclmTimeWV.Text = wi.column.tsW.ToString();
                lbclmTimeV.Text = wi.column.ts.ToString();

                // Checked again after loading with a wider limit; a window still beyond -2000 is
                // also forced out of maximized or minimized state before being reset.
                if (Left < -2000 || Top < -2000)
                {
                    WindowState = FormWindowState.Normal;
                    Location = new Point();
                    Size = new Size(800, 600);
                }
            }
        }
        /// <summary>
        /// Rebuilt in RefreshOnce from the OnPressF handler of each cloned control page.
        /// </summary>
        event PressF OnPressF;

        /// <summary>
        /// Rebuilds the window for the current instrument: signal unit header, control pages and
        /// their splitter panels, sampler callbacks and whether the wave scan tab is shown.
        /// </summary>
        public void RefreshOnce()
        {
            AuxStyle = AuxStyle.None;
            lbAuxStyleText();
            tcDataAcq.Visible = false; btnDaVis.Checked = false;

            Signal[] sigs = instru.signals;
            // The area column unit comes from the first signal only; with no signals it shows "?".
            string sUnit = sigs.Length > 0 ? (sigs[0].sigUnit == SignalUnit.mAu ? "mAu" : "mV") : "?";
            clmssArea.HeaderText = Strs.Result.Area + sUnit + ".s]";
            tsbtnShowStyle.Visible = sigs.Length > 1;
            tsbtnShowStyle.Text = Strs.InstruWin.CombineShow;
            // The button text is set to CombineShow first, so this simulated click always flips it
            // to SeperateShow and draws every signal in the single shared panel.
            tsbtnShowStyle_Click(null, null);

            while (pnlInstruWin.Controls.Count != 0)
                pnlInstruWin.Controls.RemoveAt(0);
            CtrlPanel[] panels = new CtrlPanel[0];
            OnPressF = null;
            // Keeps the first configuration tab and drops every tab added by an earlier call.
            while (tcInsConfig.TabPages.Count > 1)
                tcInsConfig.TabPages.RemoveAt(1);
            pnlAutoSampler.Controls.Clear();
            // Parallel arrays: a shared page type and the page built for it are appended in the
            // same pass, so equal indices always match a type to its page.
            Type[] lastTypes = new Type[0]; CtrlPage[] lastPages = new CtrlPage[0];
            for (int i = 0; i < instru.ctrls.Length; i++)
            {
                Ctrl ctrl = instru.ctrls[i];
                // Only the instrument's active sampler gets a page; other sampler controls are
                // skipped.
                if (ctrl is ISampler && ctrl != instru.iSampler) continue;
                CtrlPage ctrlPage = ctrl.CtrlPageStyle;
                if (ctrlPage == null) continue;
                if (ctrlPage.Shared)
                {
                    Type thisType = ctrlPage.GetType();
                    int c = Array.IndexOf(lastTypes, thisType);
                    // Another control with the same shared page type has already built a page, so
                    // this control is attached to that page instead of getting its own.
                    if (c >= 0)
                    {
                        lastPages[c].Append(ctrl); ctrl.CtrlPage = lastPages[c]; continue;
                    }
                    else g.Append(ref lastTypes, thisType);
                }
                // The page from CtrlPageStyle acts as a template; each shown page is a clone.
                CtrlPage thisPage = ctrlPage.Clone();
                g.Append(ref panels, thisPage.InsPanel);
                OnPressF += new PressF(thisPage.OnPressF);
                // The sampler page goes into its own panel, every other page into a new
                // configuration tab.
                if (ctrl is ISampler)
                    pnlAutoSampler.Controls.Add(thisPage);
                else
                {
                    TabPage tp = new TabPage(thisPage.Name);
                    tp.Controls.Add(thisPage);
                    tcInsConfig.TabPages.Add(tp);
                }
                thisPage.Append(ctrl); ctrl.CtrlPage = thisPage;
                if (ctrlPage.Shared) g.Append(ref lastPages, thisPage);
            }
            // Panels are added last to first, each followed by a splitter; previous links each
            // panel to the one built before it, the first gets null.
            for (int i = panels.Length - 1; i >= 0; i--)
            {
                Splitter sp = new Splitter();
                sp.MinSize = 100; sp.BackColor = Color.LightGray;
                sp.BorderStyle = BorderStyle.Fixed3D;
                pnlInstruWin.Controls.Add(sp);
                pnlInstruWin.Controls.Add(panels[i]);
                panels[i].previous = i >= 1 ? panels[i - 1] : null;
            }
            // Hands the sampler the window's callbacks for choosing a row, injecting, stopping and
            // switching controls on or off.
            if (instru.iSampler != null) instru.iSampler.Set(new ChooseSampleRow(OnChooseSampleRow), new AnalyseInject(AlyInject), new AnalyseStop(AlyStop), new CtrlsEnabled(SetEnabled));
            if (instru.iDetector != null)
            {
                // When the wave scan tab is added, the two setters place it at index 2 with the
                // configuration tab after it at index 3.
                if (!tcInstruWin.TabPages.Contains(tpWaveScan))
                {
                    tcInstruWin.TabPages.Add(tpWaveScan);
                    tcInstruWin.TabPages[2] = tpWaveScan;
                    tcInstruWin.TabPages[3] = tpInsConfig;
                }
                spWaveScan.dis.opt = instru.User.Opt;
                spWaveScan.dis.ClearSpectrums(true);
                spWaveScan.dis.AddSpectrum(instru.scaning);
            }
            else
            {
                if (tcInstruWin.TabPages.Contains(tpWaveScan))
                    tcInstruWin.TabPages.Remove(tpWaveScan);
            }
        }
        /// <summary>
        /// The button text names the view a click will switch to: while it reads SeperateShow, all
        /// signals share chnlPanel; while it reads CombineShow, each signal has its own tab.
        /// </summary>
        private void tsbtnShowStyle_Click(object sender, EventArgs e)
        {
            if (tsbtnShowStyle.Text == Strs.InstruWin.SeperateShow)
            {
                tsbtnShowStyle.Text = Strs.InstruWin.CombineShow;
                tsbtnShowStyle.Image = Images.InstruWin.CombineShow;
                tcChnl.Show();
            }
            else
            {
                tsbtnShowStyle.Text = Strs.InstruWin.SeperateShow;
                tsbtnShowStyle.Image = Images.InstruWin.SeperateShow;
                // Moves chnlPanel back out of the channel tab it may sit in, into the shared
                // panel.
                pnlChannel.Controls.Add(chnlPanel);
                tcChnl.Hide();
            }
            show_style();
        }
        /// <summary>
        /// Fills whichever view the button text selects; it clears and re-adds the signals each
        /// time, so repeated calls do not duplicate them.
        /// </summary>
        void show_style()
        {
            Signal[] sigs = instru.signals;
            if (tsbtnShowStyle.Text == Strs.InstruWin.SeperateShow)
            {
                chnlPanel.cms = cmsChl;
                SignalDis dis = chnlPanel.dis;
                dis.insStyle = instru.insStyle;
                dis.opt = instru.User.Opt;
                dis.ClearSignals();
                for (int i = 0; i < sigs.Length; i++)
                    dis.AddSignal(sigs[i]);
            }
            else
            {
                tcChnl.TabPages.Clear();
                for (int i = 0; i < sigs.Length; i++)
                {
                    // The first tab reuses chnlPanel, which moves it off the shared panel; every
                    // further signal gets a new panel.
                    ChnlPanel cp = i == 0 ? chnlPanel : new ChnlPanel();
                    cp.cms = cmsChl; cp.Dock = DockStyle.Fill;
                    TabPage p = new TabPage();
                    p.Controls.Add(cp);
                    p.Margin = p.Padding = new Padding(0);
                    tcChnl.TabPages.Add(p);
                }
                for (int i = 0; i < tcChnl.TabCount; i++)
                {
                    TabPage p = tcChnl.TabPages[i];
                    ChnlPanel cp = p.Controls[0] as ChnlPanel;
                    // Tab i was built for signal i above, so the two indices always match.
                    p.Text = sigs[i].channel.Name;
                    p.ImageIndex = Images.IL.idxRunBaseline;
                    SignalDis dis = cp.dis;
                    dis.insStyle = instru.insStyle;
                    dis.opt = instru.User.Opt;
                    dis.ClearSignals();
                    dis.AddSignal(sigs[i]);
                }
            }
            // Colors depend on the view just chosen, so they are reapplied after every switch.
            ApplyOption();
            ref_FromTo(); ShowChnlIcon();
        }
        private void miFile_Click(object sender, EventArgs e)
        {
            if (sender == miFiDisOption || sender == btnFiDisOption)
            {
                G.DlgDisOption.ShowDialog(instru.User.Opt, new ApplyOption(ApplyOption));
            }

            if (sender == miFiExit) { Close(); }
        }
        /// <summary>
        /// In the shared panel each signal takes the color at its own index, so the color list must
        /// be at least as long as the signal list; in tab view all signals use the first color.
        /// </summary>
        void ApplyOption()
        {
            for (int i = 0; i < instru.signals.Length; i++)
                instru.signals[i].color = tsbtnShowStyle.Text == Strs.InstruWin.SeperateShow ? instru.User.Opt.colors[i] : instru.User.Opt.colors[0];
        }
        /// <summary>
        /// Starts sampling on the given channels; a single channel out of range or already sampling
        /// is refused. It also refuses when the sampler's edit fails, the current row is not OK, or
        /// no instrument configuration can be written.
        /// </summary>
        public bool AlyInject(params int[] chnlNs)
        {
            Debug.WriteLine("AlyInject");
            if (chnlNs.Length == 1)
            {
                int chnlN = chnlNs[0];
                if (chnlN >= instru.signals.Length || instru.signals[chnlN].sampling) return false;
            }
            if (instru.iSampler != null)
                if (!instru.iSampler.FinishEdit()) return false;
            if (CurInj == null || !CurInj.OK)
            {
                MessageBox.Show(Strs.MyText.ChkInjRow, tpSampleList.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            if (CurInsConfig == null)
            {
                // WriteTo_CurInsConfig can return true without setting a configuration; the user
                // is then sent to the configuration tab.
                if (!WriteTo_CurInsConfig()) return false;
                if (CurInsConfig == null)
                {
                    tcInstruWin.SelectedTab = tpInsConfig; return false;
                }
            }
            // Row fields are only stamped when no channel is sampling yet, so a channel joining a
            // running injection keeps the first stamp.
            if (!instru.Sampling)
            {
                // The file and sample ID are formatted again from the row as edited (the timer
                // does it only on its next tick).
                if (instru.iSampler != null)
                {
                    vFile = instru.iSampler.Fmt_STR(CurInj.fileFmt, instru.No, instru.Name, instru.User.name);
                    vSampleID = instru.iSampler.Fmt_STR(CurInj.sampleIdFmt, instru.No, instru.Name, instru.User.name);
                }
                // Example: a volume of 20 is stored as "20 uL", and the time comes from the shared
                // clock.
                CurInj.SampleId = vSampleID;
                CurInj.InjVolumn = CurInj.volumn + " uL";
                CurInj.InjDateTime = G.NowDT;
                CurInj.icLink = CurInsConfig;
                int times;
                // The counter only advances when the label holds a whole number, e.g. "41" becomes
                // "42".
                if (Int32.TryParse(lbsvTimesV.Text, out times)) lbsvTimesV.Text = (++times).ToString();
                if (instru.iSampler != null) instru.iSampler.StartAnimation();
            }
            instru.BeginSample(true, chnlNs);
            AddAudit(Operate.Inject, Strs.InstruWin.Inject + audit_detail(chnlNs));
            ShowChnlIcon();
            return true;
        }
        /// <summary>
        /// Stops the given channels; a single channel out of range or not sampling is ignored. The
        /// sample is saved before sampling ends, and once no channel is sampling the sampler is
        /// ended without a global stop.
        /// </summary>
        public void AlyStop(params int[] chnlNs)
        {
            Debug.WriteLine("AlyStop");
            if (chnlNs.Length == 1)
            {
                int chnlN = chnlNs[0];
                if (chnlN >= instru.signals.Length || !instru.signals[chnlN].sampling) return;
            }
            if (CurInsConfig == null)
            {
                tcInstruWin.SelectedTab = tpInsConfig; return;
            }
            AddAudit(Operate.Stop, Strs.InstruWin.Stop + audit_detail(chnlNs));
            instru.SaveSample(CurInj, chnlNs);
            instru.BeginSample(false, chnlNs);
            if (!instru.Sampling)
            {
                abort(false);
            }
            ShowChnlIcon();
        }
        /// <summary>
        /// Builds the channel suffix for the audit entry with 1-based numbers: {0, 2} gives "1, 3,
        /// ", trimmed to " " + Channel text + "&lt;1, 3&gt;". No channels give an empty string.
        /// </summary>
        string audit_detail(params int[] chnlNs)
        {
            string sCs = "";
            for (int i = 0; i < chnlNs.Length; i++)
                sCs += (chnlNs[i] + 1) + ", ";
            if (!string.IsNullOrEmpty(sCs)) sCs = " " + Strs.MyText.Channel + "<" + sCs.Remove(sCs.Length - 2) + ">";
            return sCs;
        }
        /// <summary>
        /// 显示通道进样图标
        /// </summary>
        void ShowChnlIcon()
        {
            // Icons exist only in tab view; tab i shows whether signal i is sampling.
            if (tsbtnShowStyle.Text == Strs.InstruWin.SeperateShow) return;
            for (int i = 0; i < tcChnl.TabPages.Count; i++)
                tcChnl.TabPages[i].ImageIndex = instru.signals[i].sampling ? Common.Images.IL.idxSampling : Common.Images.IL.idxRunBaseline;
        }
        #region 分析 ==============================
        /// <summary>
        /// Inject goes through the sampler's AnalyseInject and locks the controls only when it
        /// returns true; with no sampler the inject command does nothing here. Stop unlocks first
        /// and stops without naming channels; abort asks for confirmation and stops every channel.
        /// </summary>
        private void miAnalyse_Click(object sender, EventArgs e)
        {
            if (instru.iSampler != null && !instru.iSampler.FinishEdit()) return;
            if (!CurInj.use) return;
            if (sender == miAlyInject || sender == btnAlyInject)
            {
                if (instru.iSampler != null && instru.iSampler.AnalyseInject()) SetEnabled(false);
            }
            if (sender == miAlyStop || sender == btnAlyStop)
            {
                SetEnabled(true);
                AlyStop();
            }
            if (sender == miAlyAbort || sender == btnAlyAbort)
            {
                if (MessageBox.Show(Strs.InstruWin.AbortSample, Strs.InstruWin.SampleList, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                {
                    SetEnabled(true);
                    abort(true);
                    AddAudit(Operate.Abort, Strs.InstruWin.Abort + Strs.InstruWin.Inject);
                    ShowChnlIcon();
                }
            }
        }
        /// <summary>
        /// true means idle: file and inject commands are on and stop and abort are off; false means
        /// running and flips both sets. The sample text color set here is read by tmrInstru_Tick,
        /// blue when idle and red when running.
        /// </summary>
        public void SetEnabled(bool enabled)
        {
            miAlyInject.Enabled = btnAlyInject.Enabled = btnSaveDir.Enabled =
                btnsiNew.Enabled = btnsiOpen.Enabled = btnsiSave.Enabled = btnsiSaveas.Enabled = enabled;
            SampleTextColor = enabled ? Color.Blue : Color.Red;
            for (int i = 0; i < tcInsConfig.TabCount; i++)
                set_enabled(tcInsConfig.TabPages[i].Controls[0], enabled);
            if (instru != null && instru.iSampler != null)
            {
                CtrlPage ctrlPage = (instru.iSampler as Ctrl).CtrlPage;
                if (ctrlPage != null)
                    ctrlPage.CtrlsEnabledChanged(enabled);
            }

            miAlyStop.Enabled = btnAlyStop.Enabled = miAlyAbort.Enabled = btnAlyAbort.Enabled = !enabled;
        }
        /// <summary>
        /// Walks a control tree: grids become read-only instead of disabled, containers pass the
        /// flag down without being disabled themselves, and control pages are also told of the
        /// change with the negated flag.
        /// </summary>
        void set_enabled(Control ctrl, bool enabled)
        {
            if (ctrl is DataGridView)
            { (ctrl as DataGridView).ReadOnly = !enabled; return; }
            if (ctrl is TabControl || ctrl is CtrlPage || ctrl is TabPage || ctrl is UserControl)
            {
                if (ctrl is CtrlPage) (ctrl as CtrlPage).CtrlsEnabledChanged(!enabled);
                for (int i = 0; i < ctrl.Controls.Count; i++)
                    set_enabled(ctrl.Controls[i], enabled);
            }
            else ctrl.Enabled = enabled;
        }
        /// <summary>
        /// global also ends sampling on every channel; in both cases the sampler is ended or
        /// aborted.
        /// </summary>
        void abort(bool global)
        {
            if (global)
            {
                instru.BeginSample(false);
            }
            if (instru.iSampler != null)
                instru.iSampler.EndOrAbort();
        }
        /// <summary>
        /// Only records the request; tmrInstru_Tick applies it on its next tick with SetEnabled and
        /// resets sj_en to 0, where 0 means nothing pending.
        /// </summary>
        public void InjectEnabled11(bool enabled)
        {
            sj_en = enabled ? 1 : -1;
        }
        #endregion
        /// <summary>
        /// Horizontal and vertical items each form a group where checking one clears the other two;
        /// every item clicked gets its Tag set to "Click".
        /// </summary>
        private void miView_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem mi = (sender as ToolStripMenuItem);

            if (sender == miVwTopMost) { miVwTopMost.Checked = TopMost = !mi.Checked; }
            if (sender == miVwExtHorz) { miVwNoChgHorz.Checked = miVwFixHorz.Checked = false; mi.Checked = true; }
            if (sender == miVwFixHorz) { miVwExtHorz.Checked = miVwNoChgHorz.Checked = false; mi.Checked = true; }
            if (sender == miVwNoChgHorz) { miVwExtHorz.Checked = miVwFixHorz.Checked = false; mi.Checked = true; }
            if (sender == miVwMaxVert) { miVw2ndVert.Checked = miVwNoChgVert.Checked = false; mi.Checked = true; }
            if (sender == miVw2ndVert) { miVwMaxVert.Checked = miVwNoChgVert.Checked = false; mi.Checked = true; }
            if (sender == miVwNoChgVert) { miVwMaxVert.Checked = miVw2ndVert.Checked = false; mi.Checked = true; }

            mi.Tag = "Click";
        }
        /// <summary>
        /// Chooses a help topic by the selected tab and edition; an edition not listed keeps the
        /// previous choice, by default the injection analysis topic.
        /// </summary>
        private void miHelp_Click(object sender, EventArgs e)
        {
            string helpName = Strs.Help.InjAnalysis;
            if (tcInstruWin.SelectedTab == tpInsConfig)
                switch (g.Edition)
                {
                    case EditionNo.All: case EditionNo.Vi2010: helpName = Strs.Help.ConfigVI2010; break;
                    case EditionNo.Vi10Tvp: helpName = Strs.Help.Config10Tvp; break;
                }
            if (tcInstruWin.SelectedTab == tpSampleList) helpName = Strs.Help.Single;
            if (tcInstruWin.SelectedTab == tpDataAcq)
                switch (g.Edition)
                {
                    case EditionNo.All: case EditionNo.Vi2010: helpName = Strs.Help.InstruVI2010; break;
                    case EditionNo.Vi10Tvp: helpName = Strs.Help.Instru10Tvp; break;
                }
            G.ShowHelp(helpName);
        }
        public void SetStatus(MsgStatus msgStatus) { SetStatus(msgStatus.color, msgStatus.message, msgStatus.status); }
        /// <summary>
        /// status is the number of timer ticks the message stays: 3 clears it on the third tick,
        /// while 0 or less keeps it until replaced. An empty message is ignored and keeps the old
        /// text.
        /// </summary>
        public void SetStatus(Color color, string message, int status)
        {
            if (string.IsNullOrEmpty(message)) return;
            tsslbExplain.ForeColor = color;
            tsslbExplain.Text = message;
            this.status = status;
        }
        void ResetStatus() { tsslbExplain.Text = ""; }
        /// <summary>
        /// Routes the shared file buttons to the sample list or configuration handler by the
        /// selected tab.
        /// </summary>
        private void btnsm_Click(object sender, EventArgs e)
        {
            if (tcInstruWin.SelectedTab == tpSampleList) btnsls_Click(sender, null);
            if (tcInstruWin.SelectedTab == tpInsConfig) btnics_Click(sender, null);
        }
        private void tcInstruWin_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The file buttons are shown only on the sample list and configuration tabs.
            bool saf = tcInstruWin.SelectedTab == tpSampleList,
                icf = tcInstruWin.SelectedTab == tpInsConfig;
            btnsiNew.Visible = btnsiOpen.Visible = btnsiSave.Visible = btnsiSaveas.Visible = btnsiPreview.Visible = btnsiPrint.Visible = saf || icf;
            btnsi_text();
            pnlInsConfig.Visible = icf;

            if (tcInstruWin.SelectedTab == tpWaveScan)
            {
                // The wave scan display gets its first-show call each time its tab is selected.
                spWaveScan.dis.FirstClickShow();
            }
        }
        void btnsi_text()
        {
            // Any tab other than the sample list gets the configuration wording.
            string s = tcInstruWin.SelectedTab == tpSampleList ? Strs.InstruWin.SampleList : Strs.InstruWin.InsConfig; s = " " + s;
            btnsiNew.Text = Strs.Common.New + s;
            btnsiOpen.Text = Strs.Common.Open + s;
            btnsiSave.Text = Strs.Common.Save + s;
            btnsiSaveas.Text = Strs.Common.Saveas + s;
            btnsiPreview.Text = Strs.Common.Preview + s;
            btnsiPrint.Text = Strs.Common.Print + s;
        }
        /// <summary>
        /// Runs the periodic work: status countdown, display strings for the sampler, thermostats
        /// and channels, repainting and any queued enable change.
        /// </summary>
        private void tmrInstru_Tick(object sender, EventArgs e)
        {
            if (status > 0)
            {
                status--; if (status == 0) ResetStatus();
            }
            if (CurInj != null && CurInj.OK)
            {
                Debug.WriteLine("instru.Sampling: " + instru.Sampling);
                // File name and sample ID are formatted only while no channel samples, so during a
                // run they keep the values stamped at injection.
                if (!instru.Sampling && instru.iSampler != null)
                {
                    vFile = instru.iSampler.Fmt_STR(CurInj.fileFmt, instru.No, instru.Name, instru.User.name);
                    vSampleID = instru.iSampler.Fmt_STR(CurInj.sampleIdFmt, instru.No, instru.Name, instru.User.name);
                }
                vInsConfig = Path.GetFileNameWithoutExtension(CurInj.icFile);
            }
            else vInsConfig = vSampleID = vFile = "";

            if (instru.iSampler != null)
            {
                instru.iSampler.set_strs(0, Color.Black, new string[] { sFile + vFile, sSampleID + vSampleID, sInsConfig + vInsConfig, });
                instru.iSampler.set_strs(1, SampleTextColor, new string[] { sCounter + instru.iSampler.Counter, });
            }
            for (int i = 0; i < instru.ctrls.Length; i++)
                if (instru.ctrls[i] is IThermostat) 
                {
                    IThermostat thermostat = instru.ctrls[i] as IThermostat;
                    thermostat.set_strs(0, tbColumn.Text);
                    thermostat.set_strs(1, instru.ThermCurTemp.ToString("0.0℃"));
                }
                else if (instru.ctrls[i] is IChannel)
                {
                    IChannel channel = instru.ctrls[i] as IChannel;
                    channel.set_strs(SampleTextColor, Strs.MyText.Channel + ":");
                }

            Chnl_ScanRefresh();

            if (sj_en != 0)
            {
                SetEnabled(sj_en == 1); sj_en = 0;
            }
        }
        /// <summary>
        /// Repaints only the display on the selected tab and nothing while minimized; in tab view
        /// only the selected channel tab is invalidated.
        /// </summary>
        void Chnl_ScanRefresh()
        {
            if (WindowState == FormWindowState.Minimized) return;
            if (tcInstruWin.SelectedTab == tpDataAcq)
            {
                if (tsbtnShowStyle.Text == Strs.InstruWin.SeperateShow) chnlPanel.Invalidate();
                else
                    if (tcChnl.SelectedTab != null) tcChnl.SelectedTab.Controls[0].Invalidate();
            }
            if (tcInstruWin.SelectedTab == tpWaveScan)
                if (spWaveScan.dis.real_refresh)
                {
                    spWaveScan.dis.FullShow();
                    spWaveScan.Invalidate();
                }
        }
        #region 重绘"扫描界面" ==============================
        /// <summary>
        /// Repainting is paused while a splitter is dragged and resumes once it is released.
        /// </summary>
        private void splitter1_SplitterMoving(object sender, SplitterEventArgs e)
        {
            tmrInsPanel.Enabled = false;
        }

        private void splitter1_SplitterMoved(object sender, SplitterEventArgs e)
        {
            tmrInsPanel.Enabled = true;
        }
        /// <summary>
        /// Controls that are not CtrlPanel, such as the splitters, are skipped.
        /// </summary>
        private void tmrInsPanel_Tick(object sender, EventArgs e)
        {
            if (!Visible || WindowState == FormWindowState.Minimized) return;
            for (int i = 0; i < pnlInstruWin.Controls.Count; i++)
            {
                CtrlPanel panel = pnlInstruWin.Controls[i] as CtrlPanel;
                if (panel == null) continue;
                panel.Invalidate(true);
            }
        }
        #endregion
        /// <summary>
        /// Tag keeps the full path while the tab shows only the name without extension: a path
        /// ending in run1.txt shows SampleList + "[run1]".
        /// </summary>
        private void ShowSampleListFileName(string file)
        {
            tpSampleList.Tag = file;
            string f = Path.GetFileNameWithoutExtension(file);
            tpSampleList.Text = Strs.InstruWin.SampleList + "[" + f + "]";
        }
    }
}
