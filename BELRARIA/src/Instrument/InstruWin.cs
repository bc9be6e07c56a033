/*
 * Each instrument gets one window for its sample list, data acquisition, wavelength scan, flow and
 * fraction settings and system configuration. The constructor fills menus, tabs, grids and buttons
 * with text and images from the Strs and Images resources. Show starts the instrument timer and
 * hardware control and restores the user's layout from wis[instru.No + 10]. FmClosing writes the
 * layout back into that same slot. WndProc turns the custom processing messages into the
 * noise/drift grid and the peak snapshot grid, all read from refresh_signal. Closing is always
 * cancelled: the form is hidden, and only after a check that no sampling or scan is running.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using HardCtrl;
using GeneralCtrls;
using BELRARIA;
using BELRARIA.Data;
using BELRARIA.Common;
using BELRARIA.Audit;
using BELRARIA.Display;
using BELRARIA.Main;

namespace BELRARIA.Instrument {
    public partial class InstruWin : Form {
        /// <summary>
        /// Minus one second is written for any empty pump or detector time cell in SaveUserInfo, so
        /// an empty cell is kept apart from a zero span.
        /// </summary>
        TimeSpan tsNull = TimeSpan.FromSeconds(-1);
        /// <summary>
        /// Set only by WndProc, from the WParam of an SJ_ENABLED message.
        /// </summary>
        public int sj_en = 0;
        int status = 0;
        public string sFile = Strs.MyText.File + ": ";
        string sSampleID = Strs.MyText.SampleID + ": ";
        string sInsConfig = Strs.MyText.InsConfigFile + ": ";
        string sCounter = Strs.InstruWin.Counter + ": ";
        Color SampleTextColor = Color.Blue;
        string save_dir = "";
        /// <summary>
        /// FmClosing refuses to hide the window while this is true. Show resets it to false
        /// together with the scan start and stop buttons.
        /// </summary>
        bool IsScaning = false;
        ArrayList icInfos = new ArrayList();
        FrameDis icDis = new FrameDis();
        private IContainer components = null;

        /// <summary>
        /// Private, so it is reached only through InstruWin(Instru). InitializeComponent must run
        /// first because every control set up below is created there.
        /// </summary>
        InstruWin() {
            InitializeComponent();
            G.Form_Apply0(this, true);
            tsDataAcq.Visible = true;

            // 通道页
            tcChnl.Dock = chnlPanel.Dock = DockStyle.Fill;
            // pnlInsConfig is moved into p3 and pinned to its top, above the controls already
            // there.
            p3.Controls.Add(pnlInsConfig); pnlInsConfig.BringToFront(); pnlInsConfig.Top = 0;

            // 菜单
            // - 文件
            miFile.Text = Strs.Common.File;
            miFiDisOption.Text = btnFiDisOption.Text = Strs.OptionDlg.Title;
            miFiExit.Text = Strs.Common.Exit;
            btnsi_text();

            // - 分析
            miAnalyse.Text = Strs.InstruWin.Analyse;
            miAlyInject.Text = Strs.InstruWin.Inject;
            miAlyStop.Text = Strs.InstruWin.Stop;
            miAlyAbort.Text = Strs.InstruWin.Abort;
            // The shortcut is only appended to the button captions, reusing the already localized
            // menu text.
            btnAlyInject.Text = miAlyInject.Text + "(F3)";
            btnAlyStop.Text = miAlyStop.Text + "(F4)";
            btnAlyAbort.Text = miAlyAbort.Text + "(Ctrl+Q)";

            // - 波长扫描
            tpWaveScan.Text = Strs.InstruWin.WaveScan;
            slbwsStart.Text = Strs.InstruWin.StartW;
            slbwsEnd.Text = Strs.InstruWin.EndW;
            slbwsStep.Text = Strs.InstruWin.StepW;
            sbtnwsStart.Text = Strs.InstruWin.wsStart;
            sbtnwsStop.Text = Strs.InstruWin.wsStop;

            // - 视图
            miView.Text = Strs.Common.View;
            miVwTopMost.Text = Strs.Common.TopMost;
            miVwFixHorz.Text = Strs.InstruWin.FixHorz;
            miVwExtHorz.Text = Strs.InstruWin.ExtHorz;
            miVwNoChgHorz.Text = Strs.InstruWin.NoChgHorz;
            miVwMaxVert.Text = Strs.InstruWin.MaxVert;
            miVw2ndVert.Text = Strs.InstruWin.SecVert;
            miVwNoChgVert.Text = Strs.InstruWin.NoChgVert;
            miwsOpenFile.Text = Strs.InstruWin.wsOpenFile;
            miwsClearOthers.Text = Strs.InstruWin.wsClearOthers;

            // -帮助
            miHelp.Text = miHpHelp.Text = Strs.Common.Help;

            // 工具图标
            // - 仪器图标
            btnsiNew.Image = Images.Common.New;
            btnsiOpen.Image = Images.Common.FolderOpen;
            btnsiSave.Image = Images.Common.Save;
            btnsiSaveas.Image = Images.Common.SaveAs;
            miFiDisOption.Image = btnFiDisOption.Image = Images.General.Sets;
            btnsiPreview.Image = Images.Common.Preview;
            btnsiPrint.Image = Images.Common.Print;

            // - 分析
            miAlyInject.Image = btnAlyInject.Image = Images.InstruWin.Inject;
            btnRefresh.Image = Images.InstruWin.Snapshot;
            miAlyStop.Image = btnAlyStop.Image = Images.InstruWin.Stop;
            miAlyAbort.Image = btnAlyAbort.Image = Images.InstruWin.Abort;
            sbtnwsStart.Image = Images.InstruWin.Scan;
            sbtnwsStop.Image = Images.InstruWin.Stop;

            // 主页面标签页
            tpSampleList.Text = Strs.InstruWin.SampleList;
            tpDataAcq.Text = Strs.InstruWin.DataAcq;
            tpInsConfig.Text = Strs.InstruWin.InsConfig;
            tpDevMonitor.Text = Strs.InstruWin.DevMonitor;

            // 手动进样页
            lbSaveDir.Text = Strs.InstruWin.SaveDir;
            // Starts with an empty sample list file name and the inputs enabled.
            ShowSampleListFileName("");
            SetEnabled(true);

            // 其他
            michlSetBkChm.Text = Strs.InstruWin.SetBkChm;
            michlResetBkChm.Text = Strs.InstruWin.ResetBkChm;
            michlResetBkChm.Image = miwsClearOthers.Image = Images.Common.Cross;
            lbTimeFrom.Text = Strs.InstruWin.TimeFrom;
            lbTimeTo.Text = Strs.InstruWin.TimeTo;
            lbSignalFrom.Text = Strs.InstruWin.SignalFrom;
            lbSignalTo.Text = Strs.InstruWin.SignalTo;

            // 快照页
            btnDaVis.Text = Strs.InstruWin.DaVis;
            btnDaVis.Image = Images.ConfigDlg.Icon;
            tpSnapshot.Text = Strs.InstruWin.Snapshot;
            lbChlCpFile.Text = Strs.InstruWin.NoCpFile;
            btnRefresh.Text = Strs.InstruWin.Refresh;
            
            // 其他
            tpSoft.Text = Strs.InstruWin.Soft;
            // The grid has exactly two rows. WndProc writes noise into row 0 and drift into row 1
            // by index.
            gvND.RowCount = 2;
            clmTimeA.HeaderText = Strs.General.Time + "A";
            clmTimeB.HeaderText = Strs.General.Time + "B";
            clmValue.HeaderText = Strs.ChmGnlWin.Value;
            gvND.Rows[0].HeaderCell.Value = SysVI.strs.EvlNoise;
            gvND.Rows[1].HeaderCell.Value = SysVI.strs.EvlDrift;
            // The time cells are typed float, so values the user edits are stored as floats.
            clmTimeA.ValueType = clmTimeB.ValueType = typeof(float);

            // 软页
            G.SetCheckBoxToGroupBox(ref cbTotalControl, gbTotalControl, Strs.InstruWin.TotalControl);
            lbtcTotal.Text = Strs.InstruWin.TotalFlow;
            btntcReset.Text = Strs.General.Reset;
            lbtcWarn.Text = Strs.InstruWin.tfWarn;
            lbtcStop.Text = Strs.InstruWin.tfStop;
            gvFracColl.AllowUserToDeleteRows = gvFracColl.AllowUserToAddRows = true;
            G.SetCheckBoxToGroupBox(ref cbFracColl, gbFracColl, Strs.InstruWin.FracColl);
            clmfcStartTime.HeaderText = Strs.InstruWin.StartTime;
            clmfcEndTime.HeaderText = Strs.InstruWin.EndTime;
            lbfcDtcWidth.Text = Strs.InstruWin.DtcWidth;
            lbfcConfirm_mV.Text = Strs.InstruWin.Confirm + " mV/Au";
            lbfcConfirm_min.Text = Strs.InstruWin.Confirm + " min";
            clmssRT.HeaderText = Strs.Result.RetainTime;
            clmssName.HeaderText = Strs.Result.CmpdName;
            // SaveUserInfo unboxes these cells with (float)o, so they must hold float values and
            // not strings.
            clmfcStartTime.ValueType = clmfcEndTime.ValueType = typeof(float);

            // 系统配置页
            tcChnl.ImageList = Images.IL.ImgList;
            btnInsConfigSave.Text = Strs.Common.Save;
            btnInsConfigQuery.Text = Strs.InstruWin.IcQuery; tpIcInfo.Text = Strs.InstruWin.Info;
            lbDescript.Text = Strs.InstruWin.Descript;
            lbColumn.Text = Strs.InstruWin.Column;
            lbMobilePhase.Text = Strs.InstruWin.MobilePhase;
            lbFlowRate.Text = Strs.InstruWin.Flow;
            lbPressure.Text = Strs.InstruWin.Pressure;
            lbDetect.Text = Strs.InstruWin.Detect;
            lbTemperature.Text = Strs.InstruWin.Temp;
            lbComment.Text = Strs.InstruWin.Note;
            gvdmPump.AllowUserToDeleteRows = gvdmPump.AllowUserToAddRows = true;
            gvdmDetector.AllowUserToDeleteRows = gvdmDetector.AllowUserToAddRows = true;
            tpInfo.Text = Strs.InstruWin.Info;
            tpPump.Text = Strs.MyText.Pump; tpDetector.Text = Strs.MyText.Detector;
            tpItems.Text = Strs.InstruWin.Items;
            clmifCompound.HeaderText = Strs.InstruWin.Compound;
            clmifFlow.HeaderText = Strs.InstruWin.Flow;
            // Five info rows. Only the label of the last row, the total, is fixed here.
            gvInfo.RowCount = 5; gvInfo.Rows[4].Cells[0].Value = Strs.InstruWin.TotalR;

            // 系统配置页 - 泵
            clmpmPistonW.HeaderText = Strs.InstruWin.PistonW;
            clmpmPiston.HeaderText = Strs.InstruWin.Piston;
            clmpmPistonS.HeaderText = clmpmSealS.HeaderText = clmpmChkValveS.HeaderText = clmdtcLgtTimeS.HeaderText = Strs.General.Reset;
            clmpmSealW.HeaderText = Strs.InstruWin.SealW;
            clmpmSeal.HeaderText = Strs.InstruWin.Seal;
            clmpmChkValveW.HeaderText = Strs.InstruWin.ChkValveW;
            clmpmChkValve.HeaderText = Strs.InstruWin.ChkValve;
            clmdtcLgtTimeW.HeaderText = Strs.InstruWin.LgtTimeW;
            clmdtcLgtTime.HeaderText = Strs.InstruWin.LgtTime;
            // Typed as TimeSpan because SaveUserInfo unboxes every one of these cells with
            // (TimeSpan)o.
            clmpmPistonW.ValueType = clmpmPiston.ValueType = clmpmSealW.ValueType = clmpmSeal.ValueType = clmpmChkValveW.ValueType = clmpmChkValve.ValueType = clmdtcLgtTimeW.ValueType = clmdtcLgtTime.ValueType = typeof(TimeSpan);
            
            // 系统配置页 - 采样阀
            gbSampleValve.Text = Strs.InstruWin.SampleValve;
            lbsvTimes.Text = Strs.InstruWin.Times;

            // 系统配置页 - 色谱柱
            gbColumn.Text = Strs.InstruWin.Column;
            lbclmTimeW.Text = Strs.InstruWin.clmTimeW;
            lbclmTime.Text = Strs.InstruWin.clmTime;
            btnclmReset.Text = btnsvReset.Text = Strs.General.Reset;

            // 其他
            tsTmrInstru = TimeSpan.FromMilliseconds(tmrInstru.Interval);
            miwsExport.Text = Strs.ChmGnlWin.Export;
            spWaveScan.cms = cmsWaveScan;
            // The second data-acquisition page is removed by index. The device monitor page is
            // removed by reference, so it is gone whatever its position.
            tcDataAcq.TabPages.RemoveAt(1);
            tcInstruWin.TabPages.Remove(tpDevMonitor);
        }

        /// <summary>
        /// this() runs the full control setup before instru is stored. Show and FmClosing
        /// dereference instru, so it must not be null.
        /// </summary>
        public InstruWin(Instru instru): this(){
            this.instru = instru;
            btnSend.Text = Strs.InstruWin.Send;
            gvSnapshot.ScrollBars = ScrollBars.Vertical;
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData) {
            // keyData carries modifier bits, so only a bare F1 to F12 falls in this range; Ctrl+F5
            // and the like skip all three checks. F1 to F12 pass 1 to 12 to OnPressF, which is
            // called only when a handler is attached.
            if (OnPressF != null && 0x70 <= (int)keyData && (int)keyData <= 0x7B) OnPressF((int)keyData - 0x70 + 1);
            // F5 to F8 map to AlyInject(0) to AlyInject(3). These keys also match the OnPressF
            // range above, so both calls run for one key press.
            if (0x74 <= (int)keyData && (int)keyData <= 0x77) AlyInject((int)keyData - 0x74);
            // F9 to F12 map to AlyStop(0) to AlyStop(3), and these keys likewise trigger OnPressF
            // as well.
            if (0x78 <= (int)keyData && (int)keyData <= 0x7B) AlyStop((int)keyData - 0x78);
            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override void WndProc(ref Message m) {
            base.WndProc(ref m);
            // Any later message that is not SJ_ENABLED leaves sj_en at its last value.
            if (m.Msg == SJ_ENABLED) { sj_en = m.WParam.ToInt32(); }    // 仪器通道使能通知
            
            // 收到仪器线程停止回馈信号
            if (m.Msg == (int)SysVI.MyMessage.ProcessComplete) {
                // proc may be null. Then Load is skipped by short-circuit, cGnl stays null and
                // peaks keep the names already in RetPeak.
                ChmProc proc = refresh_signal.proc;

                // 加载定量校正数据
                CaliGnl cGnl = new CaliGnl();
                if (proc == null
                    || !SysVI.BaseClamp.Load(cGnl.LoadFromFile, proc.rltSet.calibFile, new string[] { Strs.CalGnlWin.Title })
                    ) cGnl = null;

                // 色谱图文件名
                string sFile = refresh_signal.show_cpFile;
                // This local hides the sFile field. An empty or null name shows the "no
                // chromatogram file" text instead.
                lbChlCpFile.Text = string.IsNullOrEmpty(sFile) ? Strs.InstruWin.NoCpFile : sFile;

                // Only the value cells of both rows are cleared. A missing noise or drift result
                // then shows a blank value rather than the previous run's.
                gvND.Rows[0].Cells[clmValue.Index].Value = gvND.Rows[1].Cells[clmValue.Index].Value = null;
                HardCtrl.SignalUnit sigUnit = refresh_signal.sigUnit;
                SysVI.ItgSnap itg = refresh_signal.itg;
                SysVI.ItgRow ir = itg.Noise;
                if(ir!=null){
                    DataGridViewRow gr = gvND.Rows[0];
                    gr.Cells[clmTimeA.Index].Value = ir.timeA;
                    gr.Cells[clmTimeB.Index].Value = ir.timeB;
                    // For example, a value of 0.01234 shows as "0.012" followed by the unit string
                    // vUnit builds for sigUnit.
                    gr.Cells[clmValue.Index].Value = ((float)ir.value).ToString("0.000") + ir.vUnit(sigUnit);
                }
                ir = itg.Drift;
                if (ir != null) {
                    DataGridViewRow gr = gvND.Rows[1];
                    gr.Cells[clmTimeA.Index].Value = ir.timeA;
                    gr.Cells[clmTimeB.Index].Value = ir.timeB;
                    gr.Cells[clmValue.Index].Value = ((float)ir.value).ToString("0.000") + ir.vUnit(sigUnit);
                }

                // Resizing to PeaksNum drops rows left from a longer previous run. With zero peaks
                // the grid ends up empty.
                gvSnapshot.RowCount = refresh_signal.PeaksNum;
                for (int j = 0; j < refresh_signal.PeaksNum; j++) {
                    SysVI.Peak pk = refresh_signal.RetPeak(j);
                    DataGridViewRow row = gvSnapshot.Rows[j];
                    row.Cells[clmssRT.Index].Value = pk.pkRT;
                    if (proc != null) {
                        RltSet rltSet = proc.rltSet;
                        // A name from the manual name list for this retention time comes first. A
                        // compound found in the calibration at the same time then overwrites it,
                        // so the calibration name wins when both match.
                        SysVI.ManuName.Name(rltSet.manuNames, pk.pkRT, ref pk.name);
                        if (cGnl != null) {
                            SysVI.Compound cmpd = cGnl.FindCompound(pk.pkRT);
                            if(cmpd!=null) pk.name = cmpd.info.name;
                        }
                    }
                    row.Cells[clmssName.Index].Value = pk.name;
                    row.Cells[clmssArea.Index].Value = pk.area;
                }
                // Only a checked vertical scaling item gets the "Click" tag. Unchecked items keep
                // whatever tag they had.
                if (miVwMaxVert.Checked) miVwMaxVert.Tag = "Click";
                if (miVw2ndVert.Checked) miVw2ndVert.Tag = "Click";
            }

            // 数据处理失败通知
            if (m.Msg == (int)SysVI.MyMessage.ProcessCancel) SetStatus(Color.Red, Strs.InstruWin.ProcFail, 4);
        }

        private void InstruWin_Load(object sender, EventArgs e) {
            G.RelinkInstru(this);
        }

        /// <summary>
        /// Steps run in this order: show and reset status, audit, restore layout, enable the timer
        /// and hardware, refresh the current channel tab, reset scan buttons, then apply display
        /// options.
        /// </summary>
        public void Show() {
            base.Show(); ResetStatus();
            AddAudit(Operate.wOpen, Strs.AuditWin.OpenInstru + ": " + instru.Name);
            // The `as` cast yields null if the slot holds another type. SaveUserInfo on close uses
            // the same index.
            LoadUserInfo(instru.User.userInfo.wis[instru.No + 10] as WiInstruWin);
            tmrInstru.Enabled = true; instru.HardCtrl(true);
            tcChnl_SelectedIndexChanged(null, null);
            IsScaning = false; sbtnwsStart.Enabled = true; sbtnwsStop.Enabled = false;
            pnlInstruWin.Select();
            ApplyOption();
        }
        /// <summary>
        /// The close is cancelled first, so each early return below leaves the window open. When it
        /// does go ahead, the form is only hidden.
        /// </summary>
        public void FmClosing(object sender, FormClosingEventArgs e) {
            if (e != null) e.Cancel = true;
            // A disabled inject button is treated like active sampling. Either one blocks closing.
            if (!btnAlyInject.Enabled || instru.Sampling) {
                MessageBox.Show(Strs.InstruWin.InsSampling, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (IsScaning) {
                MessageBox.Show(Strs.InstruWin.InsScaning, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // The configuration tab is selected before its save handler runs. With no file name
            // yet the user may press Cancel, and closing then goes on without saving the
            // configuration.
            tcInstruWin.SelectedTab = tpInsConfig;
            if (string.IsNullOrEmpty(lbInsConfigFile.Text)) {
                DialogResult r = MessageBox.Show(Strs.InstruWin.SaveIC, Text, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                if (r == DialogResult.OK) btnics_Click(btnsiSave, null);
            } else btnics_Click(btnsiSave, null);

            tcInstruWin.SelectedTab = tpSampleList;
            // The tab's Tag holds the sample list file path and is also stored as wi.sampleFile.
            // An empty path asks first, as for the configuration above.
            if (string.IsNullOrEmpty((string)tpSampleList.Tag)) {
                DialogResult r = MessageBox.Show(Strs.InstruWin.SaveSampList, Text, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                if (r == DialogResult.OK) btnsls_Click(btnsiSave, null);
            } else btnsls_Click(btnsiSave, null);

            // Saving comes before this teardown. Hardware control is switched off, the layout
            // saved, the panel closed, and the graph controls of the main panel and of every
            // channel page from index 1 are reset.
            Visible = false; tmrInstru.Enabled = false; instru.HardCtrl(false);
            SaveUserInfo(instru.User.userInfo.wis[instru.No + 10] as WiInstruWin);
            instru.panel.Close();
            AddAudit(Operate.wClose, Strs.AuditWin.CloseInstru + ": " + instru.Name);
            chnlPanel.dis.Reset_gCtrl();
            // Each channel tab after the first must have a ChnlPanel as its first control, or the
            // cast throws.
            for (int j = 1; j < tcChnl.TabCount; j++) ((ChnlPanel)tcChnl.TabPages[j].Controls[0]).dis.Reset_gCtrl();
        }

        /// <summary>
        /// Any exception from the audit log is swallowed, so a failed audit never stops opening or
        /// closing the window.
        /// </summary>
        public void AddAudit(Operate operate, string descript) {
            try {
                MainWin.winAudit.AddAudit(operate, instru.User.name, Target.Instru, instru.No, descript);
            } catch { }
        }

        /// <summary>
        /// Every text field goes through TryParse. Text that does not parse leaves the value
        /// already in wi unchanged instead of clearing it.
        /// </summary>
        private void SaveUserInfo(WiInstruWin wi) {
            wi.Location = Location; wi.Size = Size;
            wi.insWinHgt = pnlInstruWin.Height;
            wi.sampleFile = (string)tpSampleList.Tag;
            // 波长扫描
            ushort us;
            // ushort takes 0 to 65535, so entries such as "-5" or "70000" fail and keep the stored
            // value.
            if (ushort.TryParse(stbwsStart.Text, out us)) wi.ws_start = us;
            if (ushort.TryParse(stbwsEnd.Text, out us)) wi.ws_end = us;
            if (ushort.TryParse(stbwsStep.Text, out us)) wi.ws_step = us;
            // 土法流速控制
            float ht;
            wi.totalControl = cbTotalControl.Checked;
            if (float.TryParse(tbtcTotal.Text, out ht)) wi.tcTotal = ht;
            // The flow value is parsed from a label's text, not from an editable box.
            if (float.TryParse(lbtcFlow.Text, out ht)) wi.tcFlow = ht;
            if (float.TryParse(tbtcWarn.Text, out ht)) wi.tcWarn = ht;
            if (float.TryParse(tbtcStop.Text, out ht)) wi.tcStop = ht;
            // 土法馏分收集
            wi.fracColl = cbFracColl.Checked;
            // RowCount includes the grid's new-entry row, since adding rows is allowed. Its empty
            // cells become a NaN pair.
            Array.Resize(ref wi.fcRows, gvFracColl.RowCount);
            for (int j = 0; j < wi.fcRows.Length; j++) {
                object o = gvFracColl.Rows[j].Cells[clmfcStartTime.Index].Value;
                // A null cell becomes NaN. A non-null value must be a boxed float or the unboxing
                // throws.
                wi.fcRows[j].X = o != null ? (float)o : float.NaN;
                o = gvFracColl.Rows[j].Cells[clmfcEndTime.Index].Value;
                wi.fcRows[j].Y = o != null ? (float)o : float.NaN;
            }
            if (float.TryParse(tbfcDtcWidth.Text, out ht)) wi.fcDtcWidth = ht;
            if (float.TryParse(tbfcConfirm_mV.Text, out ht)) wi.fcConfirm_mV = ht;
            if (float.TryParse(tbfcConfirm_min.Text, out ht)) wi.fcConfirm_min = ht;
            // 系统配置 - 泵
            Array.Resize(ref wi.pumpRows, gvdmPump.RowCount);
            for (int j = 0; j < wi.pumpRows.Length; j++) {
                object o = gvdmPump.Rows[j].Cells[clmpmPistonW.Index].Value;
                wi.pumpRows[j].piston.tsW = o != null ? (TimeSpan)o : tsNull;
                o = gvdmPump.Rows[j].Cells[clmpmPiston.Index].Value;
                wi.pumpRows[j].piston.ts = o != null ? (TimeSpan)o : tsNull;
                o = gvdmPump.Rows[j].Cells[clmpmSealW.Index].Value;
                wi.pumpRows[j].seal.tsW = o != null ? (TimeSpan)o : tsNull;
                o = gvdmPump.Rows[j].Cells[clmpmSeal.Index].Value;
                wi.pumpRows[j].seal.ts = o != null ? (TimeSpan)o : tsNull;
                o = gvdmPump.Rows[j].Cells[clmpmChkValveW.Index].Value;
                wi.pumpRows[j].chkValve.tsW = o != null ? (TimeSpan)o : tsNull;
                o = gvdmPump.Rows[j].Cells[clmpmChkValve.Index].Value;
                wi.pumpRows[j].chkValve.ts = o != null ? (TimeSpan)o : tsNull;
            }
            // 系统配置 - 检测器
            Array.Resize(ref wi.lgtTime, gvdmDetector.RowCount);
            for (int j = 0; j < wi.lgtTime.Length; j++) {
                object o = gvdmDetector.Rows[j].Cells[clmdtcLgtTimeW.Index].Value;
                wi.lgtTime[j].tsW = o != null ? (TimeSpan)o : tsNull;
                o = gvdmDetector.Rows[j].Cells[clmdtcLgtTime.Index].Value;
                wi.lgtTime[j].ts = o != null ? (TimeSpan)o : tsNull;
            }
            // 系统配置 - 采样阀
            int hr;
            // The valve count is read from a label. Non-integer text keeps the stored count.
            if (int.TryParse(lbsvTimesV.Text, out hr)) wi.sampleValve = hr;
            // 系统配置 - 色谱柱
            TimeSpan ts;
            // TimeSpan.TryParse reads text such as "1.02:03:04", which is 1 day, 2 hours, 3
            // minutes and 4 seconds. Text that fails keeps the stored column time.
            if (TimeSpan.TryParse(lbclmTimeWV.Text, out ts)) wi.column.tsW = ts;
            if (TimeSpan.TryParse(lbclmTimeV.Text, out ts)) wi.column.ts = ts;
        }
    }
}
