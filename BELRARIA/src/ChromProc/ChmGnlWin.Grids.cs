/* ChmGnlWin.cs */
// chrom general window

using System;
using System.IO;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using HardCtrl;
using SysVI;
using BELRARIA.Data;
using BELRARIA.Account;
using BELRARIA.Common;
namespace BELRARIA.ChromProc
{
    public partial class ChmGnlWin : Form
    {
        static object fd    = new object();
        class ParaPassOF
        {
            public ParaPassOF(string file, EventHandler handler)
            {
                this.file    = file;
                this.handler = handler;
            }
            public string     file       = "";
            public EventHandler handler  = null;
            public Chrom      chrom      = null;
        }

        private string sst_cmpd(SSTCmpd cmpd, DataGridView gv)
        {
            // Item columns start just after the chromatogram-name column and run to the last
            // column. Each column's Name is the key passed to RetItem and SstItem.getValue, and
            // hidden columns are skipped both here and in the per-chromatogram rows below.
            int c = clmfstChromName.Index + 1;

            while (c < gv.ColumnCount)
            {
                if (gv.Columns[c].Visible)
                {
                    // RetItem may return null for a column with no matching item. In that case
                    // value stays NaN for all five statistic rows, the cells are left empty, and
                    // their colours are left unchanged.
                    SstItem item = cmpd.RetItem(gv.Columns[c].Name, false);
                    // Rows 0 to 4 hold upper limit, lower limit, RSD% limit, mean and RSD% in that
                    // order. Row 5 holds the item result, and chromatogram rows start at 6, so gv
                    // must already have at least 6 + chms.Count rows.
                    for (int r = 0;   r < 5;   r ++)
                    {
                        DataGridViewCell    cell  = gv.Rows[r].Cells[c];
                        DataGridViewCellStyle   s = cell.Style;
                        float   value = float.NaN;

                        if (item != null)
                        switch (r)
                        {
                        case 0:
                            value = item.upperLimit;
                            break;
                        case 1:
                            value = item.lowerLimit;
                            break;
                        case 2:
                            value = item.rsdPerLimit;
                            break;
                        case 3:
                            value = item.mean;
                            // The mean is shown in blue when neither limit is set, because there
                            // is nothing to judge it against. Otherwise it is black only when both
                            // rltLower and rltUpper are true; for example, a passing upper check
                            // with a failing lower check gives red.
                            if (float.IsNaN(item.upperLimit) && float.IsNaN(item.lowerLimit))
                                s.ForeColor = s.SelectionForeColor = Color.Blue;
                            else
                                cell.Style.ForeColor = s.SelectionForeColor =
                                    item.rltLower && item.rltUpper ? Color.Black : Color.Red;
                            break;
                        case 4:
                            value = item.rsdPer;
                            // RSD% uses the same rule against its single limit: blue when
                            // rsdPerLimit is NaN, otherwise black or red from rltRsdPer.
                            if (float.IsNaN(item.rsdPerLimit))
                                s.ForeColor = s.SelectionForeColor = Color.Blue;
                            else
                                cell.Style.ForeColor = s.SelectionForeColor =
                                    item.rltRsdPer ? Color.Black : Color.Red;
                            break;
                        }

                        // A NaN value is written as a null cell value, so the grid shows an empty
                        // cell rather than the text NaN.
                        object txt = null;
                        if (!float.IsNaN(value))    txt = value;
                        cell.Value = txt;
                    }

                    // When the column has no item, the result row shows the text for
                    // SSTResult.None.
                    Data.SSTResult rlt = Data.SSTResult.None;
                    if (item != null)   rlt = item.result;
                    gv.Rows[5].Cells[c].Value = sstResult(rlt);
                }
                c ++;
            }

            // Rows 6 onward get one chromatogram each, in the order of chms. The name cell shows
            // the file name without folder or extension.
            for (int i = 0;   i < chms.Count;   i ++)
            {
                int r = 6 + i;
                Chrom   chrom  = chms[i] as Chrom;
                gv.Rows[r].Cells[clmfstChromName.Index].Value = Path.GetFileNameWithoutExtension(chrom.fullName);
                Data.SSTResult  rlt = cmpd.extResult(chrom, sst.criterion);
                // The per-chromatogram result cell is left blank when the compound is not marked
                // as used.
                gv.Rows[r].Cells[clmfstRlt.Index].Value = cmpd.used ? sstResult(rlt) : null;

                SysVI.Peak  peak  = chrom.RetPeak(cmpd.name);
                // When the chromatogram has no peak with this compound name, every visible item
                // cell in the row is cleared. This keeps values from an earlier compound from
                // staying in the row.
                if (peak == null)
                {
                    for (c = clmfstChromName.Index + 1;   c < gv.ColumnCount;   c ++)
                        if (gv.Columns[c].Visible)
                            gv.Rows[r].Cells[c].Value = null;
                }
                else
                {
                    for (c = clmfstChromName.Index + 1;   c < gv.ColumnCount;   c ++)
                    {
                        if (gv.Columns[c].Visible)
                        {
                            string   item  = gv.Columns[c].Name;
                            // The value is taken from the peak for this column's item under the
                            // current criterion. NaN again becomes an empty cell.
                            float   value = Data.SstItem.getValue(peak, item, sst.criterion);
                            DataGridViewCell    cell  = gv.Rows[r].Cells[c];
                            if (float.IsNaN(value))
                                cell.Value = null;
                            else
                            {
                                cell.Value = value;
                                DataGridViewCellStyle   cs = cell.Style;
                                // For a used compound, the value is red only when the column has
                                // an item and that item's extResult on the value is not Success. A
                                // column without an item stays black.
                                if (cmpd.used)
                                {
                                    SstItem si = cmpd.RetItem(item, false);

                                    cs.ForeColor = cs.SelectionForeColor = (si == null || si.extResult(value) == SSTResult.Success) ?
                                        Color.Black : Color.Red;
                                }
                                else
                                    cs.ForeColor = cs.SelectionForeColor = Color.Black;
                            }
                        }
                    }
                }
            }

            // The returned caption combines the verify text, the criterion, the compound's
            // calibration in angle brackets and the compound name.
            return Strs.ChmGnlWin.Verify + sst.criterion + "    <" + cmpd.calib + "> "
                + Strs.Result.CmpdName + ": " + cmpd.name;
        }

        /// <summary>
        /// Fills the performance grid with one row per peak, skipping group entries. The grid is
        /// first sized to the whole pkGrp array and trimmed afterwards. Row headers keep the peak's
        /// original position, so for pkGrp [A, group, B] the rows read A as "1" and B as "3", and
        /// RowCount ends at 2.
        /// </summary>
        private void GvPerform(DataGridView gv, Chrom chrom)
        {
            gv.RowCount = chrom.pkGrp.Length;
            int idx = 0;

            for (int si = 0; si < gv.RowCount; si++)
            {
                SysVI.Peak peak = chrom.pkGrp[si];
                if (peak.IsGroup)
                    continue;

                DataGridViewRow row = gv.Rows[idx++];
                GvRltPfm(row, peak, si + 1, false, null);
            }

            gv.RowCount = idx;
        }

        /// <summary>
        /// Fills one row per audit trail in the order of info.trails. Each row's Tag holds its
        /// AuditTrail, so handlers can read the record behind the row.
        /// </summary>
        private void GvAudit(DataGridView gv, Chrom chrom)
        {
            ChmInfo info = chrom.info;
            AuditTrail[] trs = info.trails;
            gv.RowCount = trs.Length;

            for (int i = 0;  i < gv.RowCount;   i ++)
            {
                DataGridViewRow r = gv.Rows[i];
                AuditTrail trail = trs[i];

                // The check mark flags trails whose proc equals the chromatogram's current tpProc.
                // A null proc always gives an empty cell.
                r.Cells[clmadtX.Index].Value      = (trail.proc != null &&
                                                     trail.proc.Equals(chrom.tpProc)) ? "√" : "";
                r.Cells[clmadtUser.Index].Value   = trail.user;
                r.Cells[clmadtTime.Index].Value   = trail.time;
                r.Cells[clmadtStyle.Index].Value  = trail.style;
                r.Cells[clmadtAction.Index].Value = trail.action;
                r.Cells[clmadtNote.Index].Value   = trail.note;
                r.Tag                        = trail;
            }
        }

        /// <summary>
        /// Rebuilds the result grid from scratch by appending each chromatogram's pkGrp in turn. It
        /// then sets the unit headers and appends one summary row. Row numbers run on across
        /// chromatograms: two chromatograms with 3 and 2 peaks give headers 1 to 3 and 4 to 5.
        /// </summary>
        private void GvResult(DataGridView gv, params Chrom[] chms)
        {
            gv.Rows.Clear();
            bool multi = chms.Length > 1;

            for (int i = 0; i < chms.Length; i++)
            {
                Chrom chm = chms[i];
                int peakCnt = chm.pkGrp.Length;
                int start = gv.RowCount;

                gv.RowCount += peakCnt;
                for (int j = 0; j < peakCnt; j++)
                {
                    SysVI.Peak peak = chm.pkGrp[j];
                    DataGridViewRow row = gv.Rows[start + j];
                    // With more than one chromatogram, the file name is passed as chmName. PkItem
                    // then prefixes compound names with it and switches the percentage columns to
                    // the cross-chromatogram ac values.
                    GvRltPfm(row, peak, start + j + 1, true, multi ? Path.GetFileNameWithoutExtension(chm.fullName) : null);

                    // highlight internal standard
                    if (gv == gvRlt && chm.tpProc.rltSet.calcu == Calcu.Istd && peak.Istd)
                    {
                        DataGridViewCellStyle bs = row.DefaultCellStyle;
                        bs.BackColor = bs.SelectionBackColor = Color.Gainsboro;
                    }
                }
            }

            // Headers are set after the peak rows are filled and before the summary row is added.
            // The unit text depends only on chms, not on the rows.
            GvClmUnit(gv, chms);

            // RowCount++ yields the old count, which is the index of the newly added last row.
            int r = gv.RowCount ++;
            DataGridViewRow summary = gv.Rows[r];
            // With a single chromatogram, its own summary peak is shown with a null chmName, so
            // plain percentages are used and no row number is shown, because -1 gives an empty
            // header.
            if (!multi)
                GvRltPfm(summary, chms[0].summary, -1, true, null);
            else
            {
                // pkComb is created once and then reused on later calls. That is why every total
                // is reset to zero before being summed again.
                if (pkComb == null)   pkComb = SysVI.Peak.Summary();

                pkComb.amount       =
                pkComb.area         =
                pkComb.sqArea       =
                pkComb.height       =
                pkComb.acAmountPer  =
                pkComb.acAreaPer    =
                pkComb.acSqAreaPer  =
                pkComb.acHeightPer  =
                pkComb.custom1      =
                    pkComb.custom2      = 0;

                // The combined summary adds each chromatogram's summary figures. For the ac
                // percentages this sums values that WhMake computed against the grand totals of
                // all chromatograms together.
                for (int i = 0; i < chms.Length; i++)
                {
                    SysVI.Peak sum = chms[i].summary;

                    pkComb.amount  += sum.amount;
                    pkComb.area    += sum.area;
                    pkComb.sqArea  += sum.sqArea;
                    pkComb.height  += sum.height;

                    pkComb.acAmountPer += sum.acAmountPer;
                    pkComb.acAreaPer   += sum.acAreaPer;
                    pkComb.acSqAreaPer += sum.acSqAreaPer;
                    pkComb.acHeightPer += sum.acHeightPer;

                    pkComb.custom1 += sum.custom1;
                    pkComb.custom2 += sum.custom2;
                }

                // Passing "" rather than null keeps PkItem in multi mode, so ac percentages are
                // used, while leaving the compound name without a file prefix.
                GvRltPfm(summary, pkComb, -1, true, "");
            }
        }

        /// <summary>
        /// Works out one amount unit and one signal unit shared by all chromatograms, writes them
        /// into the Amount, Height and Area headers, and replaces a unit with "?" when
        /// chromatograms disagree. For example, "mg" and "mg" stay "mg", while "mg" and "ug" give
        /// "?". With no chromatograms the headers are left untouched.
        /// </summary>
        private void GvClmUnit(DataGridView gv, params Chrom[] chms)
        {
            if (chms.Length == 0)   return;

            string sfu = null, signal = null;
            for (int i = 0;  i < chms.Length;  i ++)
            {
                Chrom chm   = chms[i];
                RltSet set  = chm.tpProc.rltSet;
                // The amount unit is the scale-factor unit when useScaleF is set. Otherwise it is
                // the calibration's compound unit, or "-" when there is no calibration.
                string  u   = set.useScaleF ? set.sfUnit : chm.CaliGnl != null ? chm.CaliGnl.cmpdUnit : "-";

                if (sfu == null)    sfu = u;
                else if (u != sfu)  sfu = "?";

                // Signal units are compared as strings, built by appending "" to the unit value.
                if (signal == null)     signal = chm.signal.sigUnit + "";
                else if (chm.signal.sigUnit + "" != signal)
                                        signal = "?";
            }

            string c = "Amount";
            if (gv.Columns.Contains(c))
                gv.Columns[c].HeaderText = Strs.Result.Amount + sfu + "]";
            if (gv.Columns.Contains(c = "Height"))
                gv.Columns[c].HeaderText = Strs.Result.Height + signal + "]";

            // Area is signal multiplied by time, so for example "mV" becomes "mV.s". A "?" is left
            // as it is.
            if (signal != "?")  signal += ".s";
            if (gv.Columns.Contains(c = "Area"))
                gv.Columns[c].HeaderText = Strs.Result.Area + signal + "]";
        }

        /// <summary>
        /// Fills one row from a peak and stores the peak in row.Tag. When result is true, each
        /// column's value comes from PkItem by column Name. Otherwise it comes from the fixed
        /// performance list below, and a column name not on that list stays empty. A value of no ≤
        /// 0, as passed for summary rows, leaves the row header blank.
        /// </summary>
        private void GvRltPfm(DataGridViewRow row, SysVI.Peak peak, int no, bool result, string chmName)
        {
            DataGridView view = row.DataGridView;
            row.Tag = peak;

            for (int c = 0;   c < view.ColumnCount;   c ++)
            {
                object value = null;

                if (result)   // result view
                {
                    string item = view.Columns[c].Name;
                    value = PkItem(peak, item, chmName);
                    // Compound names on summary rows are right-aligned, setting them apart from
                    // peak names.
                    if (item == "CmpdName" && peak.IsSummary)
                        row.Cells[c].Style.Alignment = DataGridViewContentAlignment.MiddleRight;
                }
                else    // performance view
                {
                    DataGridViewColumn col = view.Columns[c];
                    switch (col.Name)
                    {
                    case "CmpdName":   value = peak.name;          break;
                    case "RetainTime": value = peak.pkRT;          break;
                    case "HalfWidth":  value = peak.WO5;           break;
                    case "Asymmetry":  value = peak.Asymmetry;     break;
                    case "Tail":       value = peak.SymmTail;      break;
                    case "Capacity":   value = peak.Capacity;      break;
                    case "Efficiency": value = peak.Efficiency_EP; break;
                    case "Eff_ColL":   value = peak.Eff_Column_EP; break;
                    case "Resolution": value = peak.Resolution_EP; break;
                    }
                }

                // A boxed float NaN compares equal to float.NaN through Equals, so NaN values
                // become empty cells. Values of other types never match this test.
                if (value != null && value.Equals(float.NaN))
                    value = null;
                row.Cells[c].Value = value;
                // Row selection follows the peak's own selected flag, so a refilled grid restores
                // the selection kept on the peaks.
                row.Selected = peak.selected;
                row.HeaderCell.Value = no > 0 ? no.ToString() : "";
            }
        }

        /// <summary>
        /// Maps a result column name to the value shown for a peak. It returns null for a null
        /// peak, for an unknown column, and for columns that do not apply to groups or summaries. A
        /// non-null chmName, even "", switches the percentage columns to the cross-chromatogram ac
        /// fields.
        /// </summary>
        private object PkItem(SysVI.Peak peak, string item, string chmName)
        {
            object value = null;
            if (peak == null)   return value;

            bool multi = chmName != null;
            switch (item)
            {
            case "CmpdName":
                    // A group is shown as its name in braces followed by its PkStr. The file
                    // prefix is added only when chmName is non-empty, for example "run1." before
                    // the name.
                    value = peak.IsGroup ? "{" + peak.name + "}" + (peak as Group).PkStr : peak.name;
                    if (multi && chmName != "")
                        value = chmName + "." + value;
                    break;
            case "PeakStyle":
                // Style flags are joined with commas in a fixed order: single, extend, overlap,
                // shoulder. A peak with none of them shows an empty string. Groups and summaries
                // show nothing.
                if (!peak.IsGroup && !peak.IsSummary)
                {
                    string str = "";
                    if (peak.IsSingle)  str += (str == "" ? "" : ",") + Strs.Result.psSingle;
                    if (peak.IsExtend)  str += (str == "" ? "" : ",") + Strs.Result.psExtend;
                    if (peak.IsOverlap) str += (str == "" ? "" : ",") + Strs.Result.psOverlap;
                    if (peak.IsShoulder) str += (str == "" ? "" : ",") + Strs.Result.psShoulder;
                    value = str;
                }
                break;
            case "RetainTime":
                if (!peak.IsGroup)
                    value = peak.pkRT;
                break;
            case "StartTime":  value = peak.startT;    break;
            case "EndTime":    value = peak.endT;      break;
            case "Width":      if (!peak.IsGroup && !peak.IsSummary)
                                    value = peak.width;
                                break;
            case "HalfWidth":  if (!peak.IsGroup && !peak.IsSummary) value = peak.WO5; break;
            case "Area":       value = peak.area;   break;
            // Fractions are shown as percentages, so an acAreaPer of 0.25 displays as 25.
            case "AreaPer":    value = (multi? peak.acAreaPer: peak.areaPer)* 100;   break;
            case "Height":     value = peak.height; break;
            case "HeightPer":  value = (multi? peak.acHeightPer: peak.heightPer)* 100;   break;
            case "SqArea":     value = peak.sqArea;   break;
            case "SqAreaPer":  value = (multi? peak.acSqAreaPer: peak.sqAreaPer)* 100;   break;
            case "Amount":     value = peak.amount;   break;
            case "AmountPer":  value = (multi? peak.acAmountPer: peak.amountPer)* 100;   break;
            case "S/N":        value = peak.s_n;    break;
            case "CusCalcu1":  value = peak.custom1; break;
            case "CusCalcu2":  value = peak.custom2; break;
            }

            return value;
        }

        /// <summary>
        /// Row 0 is the ALL row, checked when the list contains "*". Rows 1 to n follow
        /// AccountDlg.users in order. A null reads or writes array leaves every box in that column
        /// unchecked.
        /// </summary>
        private void GvClearUserRight(string[] reads, string[] writes, bool frozenUserRight)
        {
	        User[] users	= AccountDlg.users;
	        gvUserRight.RowCount = users.Length+1;

	        DataGridViewRow row = gvUserRight.Rows[0];				// ALL
	        row.Cells[clmurRead.Index].Value  = reads  != null && Array.IndexOf(reads,  "*") >= 0;
	        row.Cells[clmurWrite.Index].Value = writes != null && Array.IndexOf(writes, "*") >= 0;

	        for (int i = 0;  i < users.Length;  i ++)
	        {
		        row = gvUserRight.Rows[1+i];
		        string name = users[i].name;

		        row.Cells[clmurUser.Index].Value  = name;
		        row.Cells[clmurRead.Index].Value  = reads  != null && Array.IndexOf(reads,  name) >= 0;
		        row.Cells[clmurWrite.Index].Value = writes != null && Array.IndexOf(writes, name) >= 0;
	        }

	        // Freezing disables both the grid and the freeze button.
	        gvUserRight.Enabled = btnFreezeUserRight.Enabled = !frozenUserRight;
	        if (frozenUserRight)	// clear selection
	        {
		        // Each deselection removes that row from SelectedRows, so the loop keeps taking
		        // index 0 until the collection is empty.
		        while (gvUserRight.SelectedRows.Count > 0)
			        gvUserRight.SelectedRows[0].Selected = false;
	        }
        }
        /// <summary>
        /// Computes each peak's share of totals taken over all given chromatograms together. A
        /// first pass sums every non-solvent pkGrp entry of every chromatogram, counting NaN as 0.
        /// A second pass sets the ac fractions and adds them into each chromatogram's summary. For
        /// example, areas 30 and 10 in one run and 60 in another give 0.3, 0.1 and 0.6, and the
        /// first summary gets 0.4.
        /// </summary>
        private void WhMake(Chrom[] chroms)
        {
            float totalAmount = 0, totalArea = 0, totalSqArea = 0, totalHeight = 0;
            for (int i = 0; i < chroms.Length; i++)
            {
                for (int j = 0; j < chroms[i].pkGrp.Length; j++)
                {
                    SysVI.Peak peak = chroms[i].pkGrp[j];
                    if (peak.solvent)   continue;

                    totalAmount += v(peak.amount);
                    totalArea += v(peak.area);
                    totalSqArea += v(peak.sqArea);
                    totalHeight += v(peak.height);
                }
            }

            for (int i = 0; i < chroms.Length; i++)
            {
                SysVI.Peak peak;
                SysVI.Peak summary = chroms[i].summary;
                // The summaries are accumulated with += below, so their old ac values must be
                // zeroed first.
                summary.acAmountPer =
                summary.acAreaPer =
                summary.acSqAreaPer =
                summary.acHeightPer = 0;
                for (int j = 0; j < chroms[i].pkGrp.Length; j++)
                {
                    peak = chroms[i].pkGrp[j];
                    // Solvent peaks are skipped, so they add nothing to the totals or summaries
                    // and their own ac fields are not updated.
                    if (peak.solvent)   continue;

                    peak.acAmountPer = (v(peak.amount)) / (totalAmount);
                    peak.acAreaPer = (v(peak.area)) / (totalArea);
                    peak.acSqAreaPer = (v(peak.sqArea)) / (totalSqArea);
                    peak.acHeightPer = (v(peak.height)) / (totalHeight);

                    summary.acAmountPer += peak.acAmountPer;
                    summary.acAreaPer += peak.acAreaPer;
                    summary.acSqAreaPer += peak.acSqAreaPer;
                    summary.acHeightPer += peak.acHeightPer;
                }
            }

            // Groups are remade only after every peak's ac values are set, in a separate final
            // pass.
            for (int i = 0; i < chroms.Length; i++)
                for (int j = 0; j < chroms[i].pkGrp.Length; j++)
                    if (chroms[i].pkGrp[j].IsGroup)
                        (chroms[i].pkGrp[j] as Group).Make(true);
        }

        /// <summary>
        /// Treats NaN as 0 so that one missing value does not turn a whole total into NaN.
        /// </summary>
        private float v(float value)
        {
            return float.IsNaN(value) ? 0 : value;
        }

        /// <summary>
        /// Moves integration events between the chromatogram's ItgSnap and the grid. When read is
        /// true, the snapshot is written into the grid rows; a null chromatogram gives an empty
        /// snapshot and mV as the unit. When read is false, the snapshot is rebuilt from the grid,
        /// but only while the chromatogram is not processing.
        /// </summary>
        private void GvItgRefresh(DataGridView gv, Chrom chrom, bool read, bool toLast)
        {
            // A grid with no parent is treated as newly shown, and its rows are all drawn black
            // instead of by result.
            bool newly	= gv.Parent == null;

	        ItgSnap	itgSnap = (chrom != null) ? chrom.tpProc.itgSnap : new ItgSnap();
	        if (read)
	        {
		        SignalUnit sigUnit = (chrom != null) ? chrom.signal.sigUnit : SignalUnit.mV;

		        gv.RowCount   = itgSnap.Count;

		        for (int i = 0; i < gv.RowCount; i++)
		        {
			        DataGridViewRow		 row   = gv.Rows[i];
			        ItgRow				 ir    = itgSnap.itgRows[i];
			        DataGridViewCellStyle st    = row.DefaultCellStyle;
			        st.ForeColor = st.SelectionForeColor = newly?					Color.Black:
							        ir.result?		Color.Black: Color.Red;
            
			        row.Cells[clmitgOperate.Index].Value = ir.oText();
			        // The operation enum is kept in the cell's Tag because From rebuilds the
			        // ItgRow from that Tag, not from the displayed text.
			        row.Cells[clmitgOperate.Index].Tag   = ir.operate;
			        row.Cells[clmitgTimeA.Index].Value   = ir.timeA;
			        row.Cells[clmitgTimeB.Index].Value   = ir.timeB;
			        row.Cells[clmitgValue.Index].Value   = ir.value;
			        // pkGroupAdd carries a text value, while every other operation carries a number.
			        row.Cells[clmitgValue.Index].ValueType = ir.operate == ItgOperate.pkGroupAdd ? typeof(String) : typeof(float);
			        row.Cells[clmitgUnit.Index].Value    = ir.vUnit(sigUnit);

                    DataGridViewCell cta = row.Cells[clmitgTimeA.Index];
                    DataGridViewCell ctb = row.Cells[clmitgTimeB.Index];
                    DataGridViewCell cv  = row.Cells[clmitgValue.Index];
                    // All three cells are made editable first, because rows are reused between
                    // refreshes and may carry read-only flags from a different operation.
                    cv.ReadOnly = ctb.ReadOnly = cta.ReadOnly = false;

			        switch (ir.operate)
			        {
			        // These operations take only a value, so both time cells are locked.
			        case ItgOperate.gblDtecDelay:
			        case ItgOperate.gblPeakWidth:
			        case ItgOperate.gblThreshold:
			        case ItgOperate.blTgntAreaF:
			        case ItgOperate.blTgntSlopeF:
			        case ItgOperate.pkSeperate:
				        cta.ReadOnly  = ctb.ReadOnly = true;
				        break;
    			    
			        // These operations take only times, so the value cell is locked.
			        case ItgOperate.pkDtecNeg:
			        case ItgOperate.pkAddPositive:
			        case ItgOperate.pkAddNegtive:
			        case ItgOperate.pkCut:
			        case ItgOperate.pkV1:
			        case ItgOperate.pkV2:
			        case ItgOperate.pkSolventPeak:
			        case ItgOperate.pkFlowMarker:
			        case ItgOperate.blValley:
			        case ItgOperate.blTogether:
			        case ItgOperate.blForwHorz:
			        case ItgOperate.blBackHorz:
			        case ItgOperate.blFrontTgnt:
			        case ItgOperate.blTailTgnt:
				        cv.ReadOnly   = true;
				        break;
    			    
			        // These operations use both times and a value, so all three cells stay
			        // editable.
			        case ItgOperate.pkWidth:
			        case ItgOperate.pkThreshold:
			        case ItgOperate.pkHalfWidth:
			        case ItgOperate.pkArea:
			        case ItgOperate.pkGroupAdd:
				        break;
			        }

			        // Locked cells are emptied so that From reads null for them and leaves the
			        // matching ItgRow fields at their defaults.
			        if (cta.ReadOnly)	cta.Value = null;
			        if (ctb.ReadOnly)	ctb.Value = null;
			        if (cv .ReadOnly)	cv .Value = null;
		        }

		        if (toLast)	gv.FirstDisplayedScrollingRowIndex = gv.RowCount - 1;
	        }
	        else if (!chrom.IsProcessing)
	        {
		        // The snapshot is cleared and then refilled in grid order. Rows for which From
		        // returns null are dropped.
		        itgSnap.Reset();

		        for (int i = 0;	 i < gv.RowCount;  i ++)
		        {
			        ItgRow	ir = From(gv.Rows[i]);
			        if (ir == null)		continue;
			        itgSnap.AddRow(ir);
		        }
	        }
        }

        /// <summary>
        /// Rebuilds an ItgRow from a grid row. It returns null when the row has no operation Tag.
        /// Times are unboxed directly as float, so a cell holding any other boxed type throws, and
        /// the catch turns that into null as well.
        /// </summary>
        private ItgRow From(DataGridViewRow row)
        {
            Object  o = row.Cells[clmitgOperate.Index].Tag;
            if (o == null)  return null;

            ItgRow ir   = new ItgRow((ItgOperate)o);
            Object oa = row.Cells[clmitgTimeA.Index].Value;
            Object ob = row.Cells[clmitgTimeB.Index].Value;
            Object ov = row.Cells[clmitgValue.Index].Value;

            try
            {
                if (oa != null) ir.timeA = (float)oa;
                if (ob != null) ir.timeB = (float)ob;
                // The value is stored as an object, since pkGroupAdd carries text while the other
                // operations carry numbers.
                if (ov != null) ir.value = ov;
                return ir;
            }
            catch
            {
                return null;
            }
        }

        
        /// <summary>
        /// Captures the window and the watcher event. Post matches the EventHandler signature, so
        /// it can be run as a delegate and forward the event to the window as an FD_CREATED
        /// message. The path travels as a BSTR allocated by Marshal.StringToBSTR and is not freed
        /// here.
        /// </summary>
        private sealed class CreatedNotifier
        {
            public ChmGnlWin win;
            public FileSystemEventArgs e;
            
            public void Post(object a, EventArgs b)
            {
                IntPtr p = Marshal.StringToBSTR(e.FullPath);
                win.Post(FD_CREATED, IntPtr.Zero, p);
            }
        }
        
        /// <summary>
        /// Same as the created notifier, but posts FD_DELETED with the deleted path as the second
        /// argument.
        /// </summary>
        private sealed class DeletedNotifier
        {
            public ChmGnlWin win;
            public FileSystemEventArgs e;
            
            public void Post(object a, EventArgs b)
            {
                IntPtr p = Marshal.StringToBSTR(e.FullPath);
                win.Post(FD_DELETED, IntPtr.Zero, p);
            }
        }
        
        /// <summary>
        /// Posts FD_RENAMED with the old path as the first argument and the new path as the second.
        /// Both are BSTRs allocated here.
        /// </summary>
        private sealed class RenamedNotifier
        {
            public ChmGnlWin win;
            public RenamedEventArgs e;
            
            public void Post(object a, EventArgs b)
            {
                IntPtr p = Marshal.StringToBSTR(e.OldFullPath);
                IntPtr q = Marshal.StringToBSTR(e.FullPath);
                win.Post(FD_RENAMED, p, q);
            }
        }
    }
}
