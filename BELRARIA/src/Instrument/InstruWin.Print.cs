/*
 * Prints two documents: a sample list and an instrument configuration report. Each has a begin
 * handler that resets the paging counters, gathers the content and cancels the job on failure.
 * Each also has a page handler that is called again and again. The page handler resumes from the
 * saved counters (part, r, item, ii, aux). It returns false as soon as a PRT call returns false,
 * and the counters are left so that the next call continues from that point. The header text in
 * strEx is printed once and then set to null. The begin handler must run before the page handler,
 * because the page handler reads the state it sets.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using Splitter = System.Windows.Forms.Splitter;
using HardCtrl;
using BELRARIA.Common;
using BELRARIA.Display;
using BELRARIA.Report;

namespace BELRARIA.Instrument {
    public partial class InstruWin : Form {
        /// <summary>
        /// Supplies the sampler print lists, the exceptions and the user options that the handlers
        /// read.
        /// </summary>
        public Instru instru;

        void sl_DocuBegin(PrintEventArgs e) {
            try {
                // Resetting the resume counters makes a new print start at the first row.
                part = r = 0;
                ghSampleList = GvHeaders.Get
                    (AppUtils.rptStyle.PgWidth,
                    instru.iSampler.PreviewPrintList,
                    0, // nAux
                    instru.iSampler.PreviewPrintExcepts);

                String filePath = tbSaveDir.Text;
                // An empty save-directory box falls back to the application's data directory.
                if (String.IsNullOrEmpty(filePath)) filePath = AppUtils.diData.FullName;

                strEx = "" +
                    ResourceStrings.Common.File + ": " + tpSampleList.Tag + '\n' +
                    lbSaveDir.Text + ": " + filePath;

                // With no column headers there is nothing to print, so the job is cancelled.
                if (ghSampleList == null) e.Cancel = true;
            } catch {
                // Any exception during setup cancels the print job instead of propagating.
                e.Cancel = true;
            }
        }
        Boolean sl_DocuPage(Graphics g) {
            if (strEx != null) {
                // strEx is cleared only after the header prints, so a failed attempt retries it on
                // the next call.
                if (!PRT._Str(strEx, 1, StringAlignment.Near)) return false;
                strEx = null;
            }

            // part and r go by ref so _Gv can advance them across pages.
            if (!PRT._Gv(ghSampleList, ref part, ref r)) return false;
            return true;
        }

        void ic_DocuBegin(PrintEventArgs e) {
            try {
                item = ii = part = r = 0;

                strEx = ResourceStrings.Common.File + ": " + lbInsConfigFile.Text;

                icInfos.Clear();
                // Info rows are collected only when the report style lists the "cbIcInfo" section.
                if (Array.IndexOf(AppUtils.rptStyle.insConfig, "cbIcInfo") >= 0) {
                    String s;
                    // Text boxes left empty produce no row.
                    if ((s = tbDescript.Text) != "") icInfos.Add(new String[] { lbDescript.Text, s });
                    if ((s = tbColumn.Text) != "") icInfos.Add(new String[] { lbColumn.Text, s });
                    if ((s = tbMobilePhase.Text) != "") icInfos.Add(new String[] { lbMobilePhase.Text, s });
                    if ((s = tbFlowRate.Text) != "") icInfos.Add(new String[] { lbFlowRate.Text, s });
                    if ((s = tbPressure.Text) != "") icInfos.Add(new String[] { lbPressure.Text, s });
                    if ((s = tbDetect.Text) != "") icInfos.Add(new String[] { lbDetect.Text, s });
                    if ((s = tbTemperature.Text) != "") icInfos.Add(new String[] { lbTemperature.Text, s });
                    if ((s = tbComment.Text) != "") icInfos.Add(new String[] { lbComment.Text, s });
                }

                if (CurInsConfig == null) WriteTo_CurInsConfig();
                icCDs = CurInsConfig.datas;
                // Both assignments hit the same element, because the left index is read before i++
                // runs.
                for (Int32 i = 0; i < icCDs.Length; ) icCDs[i].r = icCDs[i++].I = 0;

                ic_AuxDiss = null;
                // ic_AuxDiss stays null when no entry implements IInsConfigAuxDis, which later
                // skips the graph section.
                for (int i = 0; i < icCDs.Length; i++) if (icCDs[i] is IInsConfigAuxDis) HardGlobals.Append(ref ic_AuxDiss, icCDs[i] as IInsConfigAuxDis);
                if (ic_AuxDiss != null) {
                    // Graphs use a fixed 500 by 300 rectangle and a clone of the user options, and
                    // the style counter starts at 1.
                    icDis.dskRC = new Rectangle(0, 0, 500, 300);
                    icDis.opt = instru.User.Opt.Clone();
                    aux = 1;
                }
            } catch {
                e.Cancel = true;
            }
        }
        Boolean ic_DocuPage(Graphics g) {
            if (strEx != null) {
                if (!PRT._Str(strEx, 1, StringAlignment.Near)) return false;
                strEx = null;
            }

            RptStyle s = AppUtils.rptStyle;
            // Sections print in the order of insConfig, and names that match no case are skipped.
            while (item < s.insConfig.Length) {
                String[] nn; Int32 ic;
                switch (s.insConfig[item]) {
                case "cbIcInfo":
                    // ii 0 prints the heading and ii 1 to Count print the rows, so three rows use
                    // ii 0 to 3.
                    if (icInfos.Count > 0) while (ii < 1 + icInfos.Count) {
                        if (ii == 0) {
                            if (!PRT._Down(3)) return false;
                            if (!PRT._Str("{" + ResourceStrings.InstruWin.Info + "}", 1, StringAlignment.Near)) return false;
                        } else {
                            nn = icInfos[ii - 1] as String[];
                            if (!PRT._Str(nn[0], nn[1])) return false;
                        }
                        ii++;
                    }
                    // ii is shared by the sections, so it is reset before the next one.
                    ii = 0;
                    break;
                case "cbIcPara":
                    // ic is not kept between calls, so every call walks the entries from the
                    // first.
                    for (ic = 0; ic < icCDs.Length; ic++) {
                        if (!icCDs[ic].Print(PRT.g, PRT.vMode, PRT.HEIGHT, s.itemFont, s.valueFont, s.itemColor, s.valueColor, ref PRT.CurY)) return false;
                    }
                    break;
                case "cbIcGraph":
                    if (ic_AuxDiss != null) while (ii < ic_AuxDiss.Length) {
                        IInsConfigAuxDis icAD = icDis.InsConfigAuxDis = ic_AuxDiss[ii];
                        // One graph is drawn per style from 1 to Aux_MaxNum; then aux goes back to
                        // 1 and the next entry follows.
                        while (aux <= icAD.Aux_MaxNum) {
                            icDis.InsConfigAuxStyle = aux;
                            if (!PRT._Graph(icDis)) return false;
                            aux++;
                        }
                        aux = 1; ii++;
                    }
                    ii = 0;
                    break;
                }
                // item advances only once a section has finished.
                item++;
            }
            return true;
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
