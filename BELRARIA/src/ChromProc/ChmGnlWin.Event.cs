/*
 * Turns a chosen file into a chromatogram on a background worker and then refreshes the window's
 * panels for the active tab. bgwOF_DoWork builds a Chrom from an N2k .dat file (through an import
 * dialog and BaseClamp.Load into the shared n2k_values array), from a two-column time/signal .txt
 * file, or from a .cdf file through G.cdf.Load. It stores the result in the ParaPassOF argument,
 * and bgwOF_RunWorkerCompleted passes it to the handler carried in that same object. WinRefresh
 * only posts WIN_REFRESH. winRefresh fills the spectrum, graph, combined-result, summary and SST
 * views from curChrom and the chms list. smyColumn and getCusNames support the summary and result
 * grids.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using HardCtrl;
using System.Collections;
using SysVI;
using BELRARIA.Common;
using BELRARIA;
using BELRARIA.Data;
using BELRARIA.Common;

namespace BELRARIA.ChromProc
{
    public partial class ChmGnlWin : Form
    {
        /// <summary>
        /// Runs on the worker thread. e.Result is set to the parameter object before anything can
        /// fail, so the completion handler always receives p. p.chrom is only assigned when a file
        /// is actually built. A missing file, a file already open, a cancelled dialog or too little
        /// data all return early and leave p.chrom as it was passed in.
        /// </summary>
        private void bgwOF_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            ParaPassOF p = e.Argument as ParaPassOF;
            string file = p.file;
            e.Result = p;
            try
            {
            // A missing path ends the work silently, with no message box.
            if (!File.Exists(file)) return;
            // ResetIntegState runs before the duplicate check, so it runs even when the file turns
            // out to be open already.
            ResetIntegState();


            // 若已打开，则放弃
            for (int i = 0; i < chms.Count; i++) if ((chms[i] as Chrom).fullName == file) return;


            // 打开新色谱
            string file1 = file.ToLower();
            // The extension is matched on the lower-cased copy, so ".DAT" and ".dat" are treated
            // the same. The three extension checks are separate ifs, but only one can match a
            // given name.
            if (file1.EndsWith(".dat"))
            {
                // The import dialog is shown for this file, and its Freq later becomes the
                // signal's sampling frequency. Any result other than OK abandons the import.
                if (G.DlgN2kImport.ShowDialog(file) != System.Windows.Forms.DialogResult.OK) return;
                // n2k_values is read right after this load. If the load fails or yields fewer than
                // 10 values, no chromatogram is produced.
                if (!BaseClamp.Load(rs_n2k, file, Strs.Common.Open)) return;
                if (n2k_values.Length < 10) return; // „„不能凭Count属性
                Chrom cc = new Chrom();
                string path = Path.GetDirectoryName(file);
                // fullName is rebuilt from the directory and the bare file name, not copied from
                // the path the caller passed.
                cc.fullName = Path.Combine(path, Path.GetFileName(file));
                cc.info = new ChmInfo();
                cc.info.analyst = "[N2k.DAT]";
                cc.info.instru = "[N2k.DAT]";
                // Every imported chromatogram starts with exactly one audit-trail entry, which
                // records the import by the current user.
                cc.info.trails = new AuditTrail[1];
                cc.info.trails[0] = new AuditTrail(User.name, TrailStyle.Singal,
                    Strs.ChmGnlWin.Import, file);
                cc.signal = new Signal(SignalUnit.mV);
                cc.signal.SetFreq(G.DlgN2kImport.Freq);
                cc.signal.name = Path.GetFileNameWithoutExtension(file);
                cc.signal.AddDot(n2k_values);
                cc.signal.chrom = cc;
                cc.TxtCdf = Strs.ChmGnlWin.N2kDataFile;
                // Imported data has no injection or instrument configuration. winRefresh shows "?"
                // or empty text for these and builds the parameter bitmap from the null
                // configuration.
                cc.injection = null;
                cc.insConfig = null;
                cc.tpProc = new ChmProc();
                p.chrom = cc;
            }
            // Reads a whitespace-separated text file with one time value and one signal value per
            // row. An optional header such as "Time[min] Signal[mAU]" sets the units.
            if (file1.EndsWith(".txt"))
            {
                StreamReader sr = new StreamReader(file);	// the real name: Mono file names depend on case
                float time0 = 0;
                ArrayList signals = new ArrayList();
                bool b1 = true;
                // time1 converts the time column to seconds: 60 for minutes (the default), 1 for
                // seconds. sig1 scales the signal column. auSig stays true without a header, so a
                // header-less file is imported as mAu.
                float time1 = 60;
                float sig1 = 1;
                bool auSig = true;
                // tokens is a two-slot buffer reused for every row, and i0 counts the non-empty
                // fields of the current row.
                string[] tokens = new string[] { "1", "2" };
                using (sr)
                while (!sr.EndOfStream)
                {
                    string s1 = sr.ReadLine();
                    // Consecutive tabs or spaces produce empty fields here, and the loop below
                    // skips them.
                    string[] ss = s1.Split(new char[] { '\t', ' ' });
                    int i0 = 0; // must use this
                    for (int i = 0; i < ss.Length; i++)
                    {
                        if (string.IsNullOrEmpty(ss[i])) continue;
                        // Only the first two fields are stored, but i0 keeps counting, so a row
                        // with three or more fields is still recognised and rejected.
                        if (i0 < tokens.Length) tokens[i0] = ss[i];
                        i0++;
                    }
                    // Only two-column rows are read; blank, one-token and wider rows are skipped,
                    // so no token is left over from an earlier row.
                    if (i0 != 2) continue;
                    // Header detection stays active only until one header is found. Before that,
                    // every two-field row is also tested as a possible header.
                    if (b1)
                    {
                        string s01 = tokens[0].Trim().ToLower();
                        string s02 = tokens[1].Trim().ToLower();
                        // For example, "Signal[AU]" lower-cases to "signal[au]". It matches "au",
                        // so sig1 becomes 1000 and values are stored in mAU. "signal[mau]" does
                        // not start with "au", so it keeps sig1 = 1. Any other unit, such as mV,
                        // sets auSig false and keeps the scale at 1.
                        if (s01.StartsWith("time[") && s02.StartsWith("signal["))
                        {
                            s01 = s01.Replace("time[", "");
                            if (s01.StartsWith("sec")) time1 = 1;
                            if (s01.StartsWith("min")) time1 = 60;
                            s02 = s02.Replace("signal[","");
                            bool b01 = s02.StartsWith("mau");
                            bool b02 = s02.StartsWith("au");
                            auSig = b01 || b02;
                            if (b01) sig1 = 1;
                            if (b02) sig1 = 1000;
                            b1 = false;
                        }
                    }
                    // A header row fails to parse here and is skipped, because tokens keep their
                    // original text such as "Time[min]". Parsing follows the current culture's
                    // number format.
                    float f0;
                    if (!float.TryParse(tokens[0].Trim(), out f0)) continue;
                    float f1;
                    if (!float.TryParse(tokens[1].Trim(), out f1)) continue;
                    // time0 holds the largest time seen, not the last one. It serves as the run
                    // length when the frequency is derived below.
                    time0 = System.Math.Max(time0, f0);
                    signals.Add(f1*sig1);
                }
                // Runs shorter than 1 time unit are rejected. This check also keeps the division
                // below from dividing by zero.
                if (time0 < 1) return;
                n2k_values = (float[])signals.ToArray(typeof(float));
                // This assumes samples start at time 0 and are evenly spaced. For example, 600
                // rows with a largest time of 10 in minutes give 600 / (10 * 60) = 1 sample per
                // second. This overwrites the n2k_values field that the .dat path also uses.
                float freq0 = n2k_values.Length / (time0 * time1);
                if (n2k_values.Length < 10) return;
                Chrom cc = new Chrom();
                string path = Path.GetDirectoryName(file);
                cc.fullName = Path.Combine(path, Path.GetFileName(file));
                cc.info = new ChmInfo();
                cc.info.analyst = "[Singal.TXT]";
                cc.info.instru = "[Singal.TXT]";
                cc.info.trails = new AuditTrail[1];
                cc.info.trails[0] = new AuditTrail(User.name, TrailStyle.Singal,
                    Strs.ChmGnlWin.Import, file);
                // The unit follows the header: mAu when the signal column was AU or mAU, or when
                // there was no header, otherwise mV.
                cc.signal = new Signal(auSig ? SignalUnit.mAu : SignalUnit.mV);
                cc.signal.SetFreq(freq0);
                cc.signal.name = Path.GetFileNameWithoutExtension(file);
                cc.signal.AddDot(n2k_values);
                cc.signal.chrom = cc;
                cc.TxtCdf = Strs.ChmGnlWin.SingalDataFile;
                cc.injection = null;
                cc.insConfig = null;
                cc.tpProc = new ChmProc();
                p.chrom = cc;
            }
            // CDF files are loaded entirely by G.cdf.Load for the current user, and its result
            // becomes p.chrom directly.
            if (file1.EndsWith(".cdf")) p.chrom = G.cdf.Load(User.name, file, false);
            }
            catch (Exception ex)
            {
                // Any exception is reported in a message box titled with the open action and the
                // file, and is not rethrown. DoWork therefore ends normally and the completion
                // handler still runs.
                MessageBox.Show(ex.Message, Strs.Common.Open + ": " + file);
            }
        }

        /// <summary>
        /// Progress reports are not used; this handler does nothing.
        /// </summary>
        private void bgwOF_ProgressChanged(object sender,
            System.ComponentModel.ProgressChangedEventArgs e)
        {
        }

        /// <summary>
        /// Back on the UI side, the callback stored in the parameter object receives the
        /// chromatogram that DoWork produced, or p.chrom unchanged when nothing was built. The
        /// second argument is always null here.
        /// </summary>
        private void bgwOF_RunWorkerCompleted(object sender,
            System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            ParaPassOF p = e.Result as ParaPassOF;
            p.handler(p.chrom, null);
        }

        /// <summary>
        /// CurChrom reads and writes the curChrom field with no extra work, so winRefresh uses the
        /// two interchangeably.
        /// </summary>
        Chrom CurChrom
        {
            get { return curChrom; }
            set
            {
                curChrom = value;
            }
        }

        /// <summary>
        /// Completion callback for processing the current archive. Whatever the outcome or
        /// parameters, it only requests a window refresh.
        /// </summary>
        private void ProcCurArchive_End(Chrom chrom, bool success, params object[] paras)
        {
            WinRefresh();
        }

        /// <summary>
        /// Queues a WIN_REFRESH message with zero parameters through Post instead of redrawing
        /// inline.
        /// </summary>
        private void WinRefresh()
        {
            Post(WIN_REFRESH, IntPtr.Zero, IntPtr.Zero);
        }

        /// <summary>
        /// Updates the controls of the visible tab: TpChmWin gives the main tab and TpResult gives
        /// the result sub-tab of the graph page. The spectrum block runs first whatever the current
        /// chromatogram. With no current chromatogram, the active panel is cleared and the method
        /// returns. Otherwise the panel is filled, and a final pass redraws the graph and restores
        /// the result-grid selection.
        /// </summary>
        private void winRefresh()
        {
            int i, j;
            // Spectrum fields come from DisScan.CurSpectrum, not from curChrom. When no spectrum
            // is selected, they show empty text and the range header falls back to mAu.
            if (TpChmWin == tpSpectrum)
            {
                scp.Invalidate();
                Spectrum spectrum = DisScan.CurSpectrum;
                InsConfig icc = spectrum != null ? spectrum.ic : null;
                tbDescript2.Text = icc != null ? icc.descript : "";
                tbColumn2.Text = icc != null ? icc.column : "";
                tbMobilePhase2.Text = icc != null ? icc.mobile : "";
                tbFlowRate2.Text = icc != null ? icc.flowRate : "";
                tbPressure2.Text = icc != null ? icc.pressure : "";
                tbDetector2.Text = icc != null ? icc.detector : "";
                tbTemperature2.Text = icc != null ? icc.temperatute : "";
                tbComment2.Text = icc != null ? icc.comment : "";
                lbAnalystV2.Text = spectrum != null ? spectrum.analyst : "";
                lbSampleIdV2.Text = spectrum != null ? spectrum.SampleId : "";
                lbCreateDTV.Text = spectrum != null ? spectrum.CreateDT : "";
                lbInsConfigV2.Text = spectrum != null ? spectrum.icFile : "";
                lbRange2.Text = Strs.ChmGnlWin.Range + "[" + (spectrum != null ? spectrum.sigUnit : SignalUnit.mAu) + "]";
                lbRangeV2.Text = spectrum != null ? 
                    spectrum.MinV.ToString("0.000") + ", " + spectrum.MaxV.ToString("0.000") : "";
                lbSampTimeV.Text = spectrum != null ? spectrum.time.ToString("0.00") : "";
                if (spectrum != null)
                { 
                    // The instrument-parameter bitmap is built once by ic_paras and then cached on
                    // the spectrum, and the picture box height follows the bitmap.
                    if (spectrum.bmpInsConfig == null) 
                        spectrum.bmpInsConfig = ic_paras(spectrum.ic);
                    pbIcParas2.Image = spectrum.bmpInsConfig;
                    pbIcParas2.Height = spectrum.bmpInsConfig.Height;
                }
                else pbIcParas2.Image = null;
            }

            // Only the panel on the visible tab is cleared; the others keep their stale contents
            // until they are shown and refreshed.
            if (CurChrom == null)
            {
                if (TpChmWin == tpGraph)
                {
                    if (TpResult == tpPeakRlt)
                    {
                        lbRlt.Text = "";
                        gvRlt.RowCount = 0;
                        gvRlt.Columns["CusCalcu1"].HeaderText =
                            Strs.Result.CusCalcu + 1;
                        gvRlt.Columns["CusCalcu2"].HeaderText =
                            Strs.Result.CusCalcu + 2;
                    }
                    else if (TpResult == tpPerform)
                    {
                        gvPerform.RowCount = 0;
                    }
                    else if (TpResult == tpInsConfig)
                    {
                        tbDescript.Text = tbColumn.Text = tbMobilePhase.Text =
                            tbFlowRate.Text = tbPressure.Text = tbDetector.Text =
                            tbTemperature.Text = tbComment.Text = "";
                        pbIcParas.Image = null;
                    }
                    else if (TpResult == tpAudit)
                    {
                        GvClearUserRight(null, null, false);
                        gvAudit.RowCount = 0;
                    }
                    else if (TpResult == tpText)
                    {
                        rtbTxt.Text = "";
                    }
                }
                else if (TpChmWin == tpCombRlt)
                {
                    gvCombRlt.RowCount = 0;
                }
                else if (TpChmWin == tpSummary)
                {
                    // smyCmpds gets three fixed names so that SetCombineColumns still builds a
                    // compound column set when no chromatogram is current.
                    smyCmpds = new string[] { "aa", "bb", "cc" };
                    SetCombineColumns(miSoCmpdPara.Checked, smyCmpds, smyParas);
                    gvSummary.RowCount = 0;
                }
                else if (TpChmWin == tpSST)
                {

                }
                // Returning here also skips the graph redraw and selection restore at the end of
                // the method.
                return;
            }

            if (TpChmWin == tpGraph)
            {
                string scUnit = curChrom.signal.sigUnit == SignalUnit.mAu ?
                    "[mAu]" : "[mV]";
                lbSignalFrom.Text = Strs.InstruWin.SignalFrom + scUnit;
                lbSignalTo.Text = Strs.InstruWin.SignalTo + scUnit;
                if (TpResult == tpPeakRlt)
                {
                    RltSet rset = curChrom.tpProc.rltSet;
                    // An empty calibration path clears the box. Otherwise the Tag keeps the
                    // directory with a trailing backslash, the text shows the bare name, and the
                    // text turns red when that file no longer exists on disk.
                    if (rset.calibFile == "")
                    {
                        tbCalibFile.Tag = tbCalibFile.Text = "";
                    }
                    else
                    {
                        tbCalibFile.Tag = Path.GetDirectoryName(rset.calibFile) + "\\";
                        tbCalibFile.Text = Path.GetFileNameWithoutExtension(rset.calibFile);
                        tbCalibFile.ForeColor = File.Exists(rset.calibFile) ?
                            System.Drawing.Color.Black : System.Drawing.Color.Red;
                    }
                    // The combo index is the numeric value of rset.calcu, so the item order must
                    // match that enum.
                    cbCalcu.SelectedIndex = (int)rset.calcu;
                    cbrsHideInternal.Checked = rset.rsHideInternal;
                    // Values 0, 1 and 2 select the detected, identified or calibrated peak radio
                    // button. Any other value leaves the radio buttons as they were.
                    switch (rset.rsShowPeak)
                    {
                        case 0:
                            rbrsDtecPeak.Checked = true;
                            break;
                        case 1:
                            rbrsIdentPeak.Checked = true;
                            break;
                        case 2:
                            rbrsCalibPeak.Checked = true;
                            break;
                    }
                    cbUseScaleF.Checked = rset.useScaleF;
                    tbsfScaleF.Text = rset.sfScaleF.ToString();
                    tbsfUnit.Text = rset.sfUnit;
                    cbupRespStyle.SelectedIndex = (int)rset.upRespStyle;
                    tbupFactor.Text = rset.upFactor.ToString();
                    // Chromatograms without an injection, such as .dat or .txt imports, show "?"
                    // for amount and volume.
                    Injection inj = curChrom.injection;
                    lbTotalAmountV.Text = inj != null ? inj.amount.ToString() : "?";
                    lbInjVolumnV.Text = inj != null ? inj.InjVolumn : "?";
                    lbRlt.Text = curChrom.NoiseDrift();
                    GvResult(gvRlt, new Chrom[] { curChrom });
                    gvRlt.Columns["CusCalcu1"].HeaderText =
                        curChrom.tpProc.rltSet.cusCalcu1.name;
                    gvRlt.Columns["CusCalcu2"].HeaderText =
                        curChrom.tpProc.rltSet.cusCalcu2.name;
                }
                else if (TpResult == tpPerform)
                {
                    RltSet rset = curChrom.tpProc.rltSet;
                    tbpfmClmUT.Text = rset.clmUT.ToString();
                    tbpfmClmLength.Text = rset.clmLength.ToString();
                    // clmCalcu 0 selects the statistical method and 1 selects the 50 percent one.
                    // Other values change neither button.
                    switch (rset.clmCalcu)
                    {
                        case 0:
                            rbpfmStatistical.Checked = true;
                            break;
                        case 1:
                            rbpfmFrom50per.Checked = true;
                            break;
                    }
                    GvPerform(gvPerform, curChrom);
                }
                else if (TpResult == tpInsConfig)
                {
                    InsConfig icc = curChrom.insConfig;
                    tbDescript.Text = icc != null ? icc.descript : "";
                    tbColumn.Text = icc != null ? icc.column : "";
                    tbMobilePhase.Text = icc != null ? icc.mobile : "";
                    tbFlowRate.Text = icc != null ? icc.flowRate : "";
                    tbPressure.Text = icc != null ? icc.pressure : "";
                    tbDetector.Text = icc != null ? icc.detector : "";
                    tbTemperature.Text = icc != null ? icc.temperatute : "";
                    tbComment.Text = icc != null ? icc.comment : "";
                    lbAnalystV.Text = curChrom.info.analyst;
                    Injection inj = curChrom.injection;
                    lbSampleIdV.Text = inj != null ? inj.SampleId : "?";
                    lbSampleDateV.Text = inj != null ? inj.InjDateTime : "?";
                    lbInsConfigV.Text = inj != null ? inj.icFile : "?";
                    lbRange.Text = Strs.ChmGnlWin.Range + "[" + curChrom.signal.sigUnit + "]";
                    lbRangeV.Text = curChrom.signal.MinV.ToString("0.000")
                        + ", " + curChrom.signal.MaxV.ToString("0.000");
                    lbFreqV.Text = curChrom.signal.freq.ToString();
                    // The configuration bitmap is built lazily and cached on the chromatogram, so
                    // later refreshes reuse it.
                    if (curChrom.bmpInsConfig == null)
                        curChrom.bmpInsConfig = ic_paras(curChrom.insConfig);
                    pbIcParas.Image = curChrom.bmpInsConfig;
                    pbIcParas.Height = curChrom.bmpInsConfig.Height;
                }
                else if (TpResult == tpAudit)
                {
                    // Any pending edit in the user-rights grid is committed before the grid is
                    // reloaded from the chromatogram's read and write lists.
                    gvUserRight.EndEdit();
                    ChmInfo info = curChrom.info;
                    GvClearUserRight(info.canReadUsers, info.canWriteUsers, info.frozenUserRight);
                    GvAudit(gvAudit, curChrom);
                }
                else if (TpResult == tpText)
                {
                    rtbTxt.Text = curChrom.TxtCdf;
                }
            }
            else if (TpChmWin == tpCombRlt)
            {
                // The combined view covers every open chromatogram. WhMake runs on the same array
                // before GvResult fills the grid.
                Chrom[] chms1 = (Chrom[])chms.ToArray(typeof(Chrom));
                WhMake(chms1);
                GvResult(gvCombRlt, chms1);
                string name1 = null, name2 = null;
                // The custom-calculation headers are the common name across all chromatograms, or
                // "{1}"/"{2}" when they differ.
                getCusNames(chms1, ref name1, ref name2);
                gvCombRlt.Columns["CusCalcu1"].HeaderText = name1;
                gvCombRlt.Columns["CusCalcu2"].HeaderText = name2;
            }
            else if (TpChmWin == tpSummary)
            {
                Chrom[] chms1 = (Chrom[])chms.ToArray(typeof(Chrom));
                // The compound list is rebuilt from scratch on each refresh, so compounds from
                // closed chromatograms drop out.
                Array.Resize<string>(ref smyCmpds, 0);
                for (i = 0; i < chms1.Length; i++)
                {
                    SysVI.Peak[] pks1 = chms1[i].pkGrp;
                    for (j = 0; j < pks1.Length; j++)
                    {
                        string cmpd = pks1[j].name;
                        // A peak's name is collected when it is identified (non-empty name) and
                        // identified peaks are shown, or when it has a compound and calibrated
                        // peaks are shown. IndexOf keeps each name only once across all
                        // chromatograms.
                        if (((miSoIdentPeak.Checked && !String.IsNullOrEmpty(cmpd))
                            || (miSoCalibPeak.Checked && pks1[j].compound != null))
                            && Array.IndexOf(smyCmpds, cmpd) < 0)
                            g.Append(ref smyCmpds, cmpd);
                    }
                }
                GvClmUnit(gvSummary, chms1);
                SetCombineColumns(miSoCmpdPara.Checked, smyCmpds, smyParas);
                gvSummary.Rows.Clear();
                // There is one data row per chromatogram, in chms order. These rows keep a null
                // Tag, which marks them as data rows for the statistics below.
                gvSummary.RowCount = chms.Count;
                // These track one shared unit per column. The first non-empty unit is kept, and
                // any different unit later turns it into "?". For example, mV then mAu gives "?",
                // and it stays "?" from then on.
                string vUnitNoise = null, vUnitDrift = null;
                for (i = 0; i < chms.Count; i++)
                {
                    Chrom cc = chms[i] as Chrom;
                    for (j = 0; j < gvSummary.ColumnCount; j++)
                    {
                        string cName = gvSummary.Columns[j].Name;
                        object obj = null;
                        if (cName == clmscChromName.Name)
                        {
                            obj = Path.GetFileNameWithoutExtension(cc.fullName);
                        }
                        else if (cName == clmscAmount.Name)
                        {
                            if (cc.injection != null) obj = cc.injection.amount;
                        }
                        else if (cName == clmscSampleID.Name)
                        {
                            if (cc.injection != null) obj = cc.injection.SampleId;
                        }
                        else if (cName == clmscNoise.Name)
                        {
                            SignalUnit sigUnit = cc.signal.sigUnit;
                            ItgSnap snap = cc.tpProc.itgSnap;
                            ItgRow row = snap.Noise;
                            if (row != null)
                            {
                                string vUnit = row.vUnit(sigUnit);
                                if (String.IsNullOrEmpty(vUnitNoise)) vUnitNoise = vUnit;
                                else if (vUnit != vUnitNoise) vUnitNoise = "?";
                                obj = row.value;
                            }
                        }
                        else if (cName == clmscDrift.Name)
                        {
                            SignalUnit sigUnit = cc.signal.sigUnit;
                            ItgSnap snap = cc.tpProc.itgSnap;
                            ItgRow row = snap.Drift;
                            if (row != null)
                            {
                                string vUnit = row.vUnit(sigUnit);
                                if (String.IsNullOrEmpty(vUnitDrift)) vUnitDrift = vUnit;
                                else if (vUnit != vUnitDrift) vUnitDrift = "?";
                                obj = row.value;
                            }
                        }
                        else if (cName.Contains("\x0"))
                        {
                            string[] ss = cName.Split('\x0');
                            string sName = miSoCmpdPara.Checked ? ss[0] : ss[1];
                            string pName = miSoCmpdPara.Checked ? ss[1] : ss[0];
                            SysVI.Peak peak = cc.RetPeak(sName);
                            obj = PkItem(peak, pName, null);
                        }
                        // A boxed float NaN equals float.NaN under float.Equals, so NaN results
                        // appear as empty cells instead of "NaN".
                        if (obj != null && obj.Equals(float.NaN)) obj = null;
                        gvSummary.Rows[i].Cells[j].Value = obj;
                    }
                }
                clmscNoise.HeaderText = SysVI.strs.EvlNoise;
                clmscDrift.HeaderText = SysVI.strs.EvlDrift;
                if (!string.IsNullOrEmpty(vUnitNoise))
                    clmscNoise.HeaderText += "\n[" + vUnitNoise + "]";
                if (!string.IsNullOrEmpty(vUnitDrift))
                    clmscDrift.HeaderText += "\n[" + vUnitDrift + "]";
                // Three statistic rows are appended after the data rows. Their non-null Tags keep
                // them out of the sums below.
                int n0 = gvSummary.RowCount;
                gvSummary.RowCount = n0 + 3;
                DataGridViewRow dgr0 = gvSummary.Rows[n0];
                dgr0.Tag = "MEAN";
                DataGridViewRow dgr1 = gvSummary.Rows[n0 + 1];
                dgr1.Tag = "SD";
                DataGridViewRow dgr2 = gvSummary.Rows[n0 + 2];
                dgr2.Tag = "PRSD";
                DataGridViewCell dgc0 = dgr0.Cells[clmscChromName.Index];
                dgc0.Style.Alignment = DataGridViewContentAlignment.MiddleRight;
                dgc0.Value = Strs.ChmGnlWin.Mean;
                // Mean per statistic column, using only float cells that are not NaN. At least two
                // values are required; for example, 2 and 4 give 3. With fewer than two values,
                // the mean cell stays empty.
                for (j = 0; j < gvSummary.ColumnCount; j++)
                {
                    string cName = gvSummary.Columns[j].Name;
                    if (!smyColumn(cName)) continue;
                    float ft = 0;
                    int n = 0;
                    for (i = 0; i < gvSummary.RowCount; i++) if (gvSummary.Rows[i].Tag == null)
                    {
                        object obj = gvSummary.Rows[i].Cells[cName].Value;
                        if (obj is float && !float.IsNaN((float)obj))
                        {
                            ft += (float)obj;
                            n++;
                        }
                    }
                    if (n >= 2) dgr0.Cells[cName].Value = ft / n;
                }
                DataGridViewCell dgc1 = dgr1.Cells[clmscChromName.Index];
                dgc1.Style.Alignment = DataGridViewContentAlignment.MiddleRight;
                dgc1.Value = Strs.ChmGnlWin.StdDev; 
                // Sample standard deviation with an n - 1 divisor, computed only where a mean
                // exists. For 2 and 4 with mean 3, the squares sum to 2, giving sqrt(2 / 1) ≈
                // 1.414 and a %RSD of 100 × 1.414 / 3 ≈ 47.1. %RSD is left empty when the mean is
                // 0.
                for (j = 0; j < gvSummary.ColumnCount; j++)
                {
                    string cName = gvSummary.Columns[j].Name;
                    if (!smyColumn(cName)) continue;
                    object obj = dgr0.Cells[cName].Value;
                    float avr = 0; // valid avr at least
                    if (obj is float && !float.IsNaN((float)obj)) avr = (float)obj;
                    else continue;
                    float ft = 0;
                    int n = 0;
                    for (i = 0; i < gvSummary.RowCount; i++) if (gvSummary.Rows[i].Tag == null)
                    {
                        obj = gvSummary.Rows[i].Cells[cName].Value;
                        if (obj is float && !float.IsNaN((float)obj))
                        {
                            float ft1 = (float)obj - avr;
                            ft += ft1 * ft1;
                            n++;
                        }
                    }
                    if (n < 2) continue;
                    float ft2 = Convert.ToSingle(Math.Sqrt(ft / (n - 1)));
                    if (!float.IsNaN(ft2))
                    {
                        dgr1.Cells[cName].Value = ft2;
                        if(avr != 0) dgr2.Cells[cName].Value = 100 * ft2 / avr;
                    }
                }
                DataGridViewCell dgc2 = dgr2.Cells[clmscChromName.Index];
                dgc2.Style.Alignment = DataGridViewContentAlignment.MiddleRight;
                dgc2.Value = Strs.ChmGnlWin.PerRSD;
                // Row headers of the three statistic rows are blanked.
                for (i = n0; i < gvSummary.RowCount; i++) gvSummary.Rows[i].HeaderCell.Value = "";
            }
            else if (TpChmWin == tpSST)
            {
                // sst.Calcu evaluates all open chromatograms with the selected items. Results are
                // then written by row index, so grid row i must correspond to sst.sstCmpds[i].
                sst.Calcu(chms, SST_Items());
                lbSstFile.Text = Path.GetFileNameWithoutExtension(sst.fullName);
                lbSstFile.ForeColor = File.Exists(sst.fullName) ?
                    System.Drawing.Color.Black : System.Drawing.Color.Red;
                for (i = 0; i < gvSstCmpds.RowCount; i++)
                {
                    DataGridViewRow dgr = gvSstCmpds.Rows[i];
                    SSTCmpd scp = sst.sstCmpds[i];
                    dgr.Cells[clmscRlt.Index].Value = sstResult(scp.sstResult);
                }
                Chrom[] chms1 = (Chrom[])chms.ToArray(typeof(Chrom));
                DataGridView dgv = gvSstCmpd;
                GvClmUnit(dgv, chms1);
                // The compound grid has six fixed rows at the top, followed by one row per
                // chromatogram starting at row 6.
                dgv.RowCount = 6 + chms.Count;
                if (curCmpd != null)
                {
                    lbSstCmpd.Text = sst_cmpd(curCmpd, dgv);
                }
                else
                {
                    // With no compound selected, visible value cells in the six fixed rows are
                    // cleared. Each chromatogram row keeps only its name, with its values and
                    // result emptied.
                    lbSstCmpd.Text = "[...]";
                    for (j = clmfstChromName.Index + 1; j < dgv.ColumnCount; j++)
                        if (dgv.Columns[j].Visible) for (i = 0; i <= 5; i++)
                            dgv.Rows[i].Cells[j].Value = null;
                    for (i = 0; i < chms.Count; i++)
                    {
                        dgv.Rows[6 + i].Cells[clmfstChromName.Index].Value
                            = Path.GetFileNameWithoutExtension((chms[i] as Chrom).fullName);
                        for (j = clmfstChromName.Index + 1; j < dgv.ColumnCount; j++)
                        {
                            DataGridViewRow dgr = dgv.Rows[6 + i];
                            if (dgv.Columns[j].Visible)
                                dgr.Cells[j].Value = null;
                            dgr.Cells[clmfstRlt.Index].Value = null;
                        }
                    }
                }
                string name1 = null, name2 = null;
                getCusNames(chms1, ref name1, ref name2);
                dgv.Columns["CusCalcu1"].HeaderText = name1;
                dgv.Columns["CusCalcu2"].HeaderText = name2;
            }
            // The graph gets every open signal plus the current one. The synthetic mouse-up then
            // refreshes what depends on the cursor.
            if (TpChmWin == tpGraph)
            {
                pnlGraph.dis.RefSignals(chms, curChrom);
                pnlGraph.Invalidate();
                pnlGraph_MouseUp(null, null); // get and show
                if (TpResult == tpInteg)
                {
                    GvItgRefresh(gvInteg, CurChrom, true, false);
                }
                else if (TpResult == tpPeakRlt)
                {
                    // gvRlt.Tag holds a pending selection as "row:column", such as "3:5". It is
                    // applied only when it fits the refilled grid, the click handler is replayed,
                    // and the Tag is cleared so it is used once.
                    if (gvRlt.Tag != null)
                    {
                        string[] ss = (gvRlt.Tag as string).Split(':');
                        i = int.Parse(ss[0]);
                        j = int.Parse(ss[1]);
                        if (i < gvRlt.RowCount && j < gvRlt.ColumnCount)
                            gvRlt.CurrentCell = gvRlt.Rows[i].Cells[j];
                        gvResult_CellMouseUp(gvRlt, null);
                    }
                    gvRlt.Tag = null;
                }
                else if (TpResult == tpPerform)
                {

                }
                else if (TpResult == tpInsConfig)
                {

                }
                else if (TpResult == tpAudit)
                {

                }
                else if (TpResult == tpText)
                {
                }
            }
            else if (TpChmWin == tpCombRlt)
            {
            }
            else if (TpChmWin == tpSummary)
            {
            }
        }

        /// <summary>
        /// Decides which summary columns receive mean, SD and %RSD: amount, noise, drift, and
        /// compound-parameter columns whose parameter is one of the listed numeric kinds. The
        /// parameter part is chosen with the same miSoCmpdPara rule as the cell filling, so
        /// "Peak1\0Area" qualifies when that option is checked. Name and sample-ID columns never
        /// qualify.
        /// </summary>
        bool smyColumn(string name)
        {
            bool b = false;
            if (name.Contains("\x0"))
            {
                string[] ss = name.Split('\x0');
                switch (miSoCmpdPara.Checked ? ss[1] : ss[0])
                {
                    case "RetainTime":
                    case "StartTime": 
                    case "EndTime": 
                    case "Width": 
                    case "HalfWidth": 
                    case "Area": 
                    case "Height": 
                    case "SqArea": 
                    case "Amount": 
                    case "S/N":
                    case "CusCalcu1":
                    case "CusCalcu2": 
                        b = true;
                        break;
                }
            }
            if (name == clmscAmount.Name ||
                name == clmscNoise.Name ||
                name == clmscDrift.Name ||
                b) return true;
            else return false;
        }

        /// <summary>
        /// Merges the two custom-calculation names across the given chromatograms. Each name is the
        /// first one seen, or "{1}"/"{2}" once any chromatogram differs; for example, "A", "A", "B"
        /// gives "{1}". With an empty array, the default labels with the numbers 1 and 2 are used.
        /// </summary>
        void getCusNames(Chrom[] chms, ref string name1, ref string name2)
        {
            name1 = name2 = null;
            for (int i = 0; i < chms.Length; i++)
            {
                CusCalcu calc = chms[i].tpProc.rltSet.cusCalcu1;
                if (name1 == null) name1 = calc.name;
                else if (calc.name != name1) name1 = "{1}";
                calc = chms[i].tpProc.rltSet.cusCalcu2;
                if (name2 == null) name2 = calc.name;
                else if (calc.name != name2) name2 = "{2}";
            }
            name1 = name1 != null ? name1 : Strs.Result.CusCalcu + 1;
            name2 = name2 != null ? name2 : Strs.Result.CusCalcu + 2;
        }
    }
}
