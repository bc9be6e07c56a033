/*
 * Drives the sst tab of ChmGnlWin and the form's print callbacks. The sst part keeps two grids in
 * step: gvSstCmpds lists the compounds of sst with a use check box, and gvSstCmpd holds limits and
 * results for the selected compound in curCmpd. The shield flag stops SelectionChanged from
 * running while gvSstCmpds rows are rebuilt. Printing runs in pairs: each *_DocuBegin clears the
 * shared cursor fields (r, part, item, i_prt, c_prt) and builds header layouts. Each *_DocuPage
 * then runs once per page and returns false with those cursors left in place when a PRT call
 * reports false, so the next call resumes at the same item.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;
using System.Xml.Serialization;
using SysVI;
using HardCtrl;
using BELRARIA.Instrument;
using BELRARIA.Audit;
using GeneralCtrls;
using BELRARIA.Data;
using BELRARIA.Display;
using BELRARIA.Report;
namespace BELRARIA.ChromProc
{
    public partial class ChmGnlWin : Form
    {
        /// <summary>
        /// Only rows 0 to 2 stay editable (upper limit, lower limit and RSD demand, as sst_row
        /// labels them), which matches the three cases handled in gvSstCmpd_CellValidating. The row
        /// headers number only the rows after the six fixed rows: row 6 shows "1" and row 9 shows
        /// "4", while rows 0 to 5 get an empty header.
        /// </summary>
        void gvSstCmpdRows_CollectionChanged(object sender, CollectionChangeEventArgs e)
        {
            for (int r = 3; r < gvSstCmpd.RowCount; r++)
                gvSstCmpd.Rows[r].ReadOnly = true;

            for (int r = 0; r < gvSstCmpd.RowCount; r++)
                gvSstCmpd.Rows[r].HeaderCell.Value = r < 6 ? "" : (r - 5).ToString();
        }

        /// <summary>
        /// Reacts only to the clmscUse column in a data row, so header clicks (RowIndex -1) and
        /// other columns are ignored.
        /// </summary>
        private void gvSstCmpds_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
        {
            if ((e.RowIndex < 0) || (e.ColumnIndex != clmscUse.Index)) return;

            // EndEdit commits the check box first, so EditedFormattedValue holds the new checked
            // state rather than the one before the click.
            gvSstCmpds.EndEdit();
            curCmpd.used = (bool)gvSstCmpds.CurrentCell.EditedFormattedValue;
            WinRefresh();
        }

        /// <summary>
        /// The handler is also called directly with null arguments after menu actions, to resync
        /// curCmpd and the window.
        /// </summary>
        private void gvSstCmpds_SelectionChanged(object sender, EventArgs e)
        {
            if (shield) return;
            // curCmpd is set only when exactly one row is selected; zero or several selected rows
            // give null. The row Tag is the SSTCmpd stored by gvSstCmpds_rows.
            curCmpd = gvSstCmpds.SelectedRows.Count != 1 ? null :
                gvSstCmpds.SelectedRows[0].Tag as SSTCmpd;

            WinRefresh();
        }

        /// <summary>
        /// Maps a result to its grid icon: None gives no image, and any value other than None,
        /// Success or Fail shows the question image.
        /// </summary>
        private Bitmap sstResult(SSTResult result)
        {
            switch (result)
            {
                case SSTResult.None: return null;
                case SSTResult.Success: return BELRARIA.Common.Images.Common.Ok;
                case SSTResult.Fail: return BELRARIA.Common.Images.Common.Cross; 
                default: return BELRARIA.Common.Images.Common.Question;
            }
        }

        /// <summary>
        /// Reads the stream as pairs of Int32, keeps the first value of each pair scaled by 1/1000,
        /// and skips the second by seeking 4 bytes. For example, an 80-byte stream gives 80/4/2 =
        /// 10 values, and a stored 12345 becomes 12.345f. The array size comes from the whole
        /// stream length.
        /// </summary>
        private void rs_n2k(BinaryReader br)
        {
            n2k_values =
                new float[br.BaseStream.Length / sizeof (Int32) / 2];

            for (int i = 0; i < n2k_values.Length; i++)
            {
                n2k_values[i] = br.ReadInt32() / 1000f;
                br.BaseStream.Seek(sizeof(Int32), SeekOrigin.Current);
            }
        }

        private void gvSstCmpd_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            // With no selected compound the edit is left to the grid unchanged.
            if (curCmpd == null) return;

            float value;
            string tmp = e.FormattedValue.ToString();
            // An empty cell stores NaN as the limit, and text that does not parse as a float
            // cancels the edit, so the old value stays.
            if (tmp == "") value = float.NaN;
            else if (!float.TryParse(tmp, out value))
            {
                gvSstCmpd.CancelEdit();
                return;
            }

            // The column name is the item key passed to the setters, and the row picks which limit
            // is set; edits on rows 3 and above are not stored here, since those rows are
            // read-only.
            string name = gvSstCmpd.Columns[e.ColumnIndex].Name;
            switch (e.RowIndex)
            {
                case 0: curCmpd.SetUpperLimit(name, value); break;
                case 1: curCmpd.SetLowerLimit(name, value); break;
                case 2: curCmpd.SetRsdPerLimit(name, value); break;
            }

            // After a limit changes, the compound is recalculated over the visible item columns.
            // CancelEdit then drops the typed text, because the value now lives in curCmpd and
            // WinRefresh redraws the grid from it.
            curCmpd.Calcu(SST_Items());
            gvSstCmpd.CancelEdit();
            WinRefresh();
        }

        /// <summary>
        /// Walks the columns to the right of clmfstChromName in display-index order and passes the
        /// Name of each visible one to g.Append with items, so hidden columns are left out of
        /// Calcu.
        /// </summary>
        string[] SST_Items()
        {
            MyGridView gv = gvSstCmpd;
            string[] items = new string[] {};

            for (int i = clmfstChromName.Index + 1; i < gv.ColumnCount; i++)
                if (gv.Columns[i].Visible)
                    g.Append(ref items, gv.Columns[i].Name);

            return items;
        }

        private void rbscCriterion_Click(object sender, EventArgs e)
        {
            // The buttons map to 0 (EP), 1 (USP) and 2 (any other), and the integer is cast to
            // SSTCriterion. This must match the enum order that the open path in cmsSstCmpds_Click
            // reads back into the radio buttons.
            sst.criterion =
                (SSTCriterion)(rbscEP.Checked ? 0 : rbscUSP.Checked ? 1 : 2);

            WinRefresh();
        }

        private void gvSstCmpd_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            DataGridView gv = sender as DataGridView;
            int x = e.ColumnIndex;
            int y = e.RowIndex;
            // This local g is the cell's Graphics and hides the g used elsewhere in the class for
            // Append.
            Graphics g = e.Graphics;
            bool selected = (e.State & DataGridViewElementStates.Selected) != 0;
            // The background is always painted here. Cells that are not marked Handled below still
            // get their default content painted by the grid.
            e.PaintBackground(e.ClipBounds, selected);

            // Removing the right border of clmfstRlt in the six fixed rows lets that cell join the
            // next one visually.
            if (x == clmfstRlt.Index && (0 <= y && y <= 5))
                e.AdvancedBorderStyle.Right = DataGridViewAdvancedCellBorderStyle.None;

            // Labels for the fixed rows are drawn and not stored as cell values, which is why
            // sst_DocuBegin must write them into its print copy.
            if (x == clmfstChromName.Index && (0 <= y && y <= 5))
            {
                g.DrawString(sst_row(y), gv.Font, Brushes.Black, e.CellBounds, sf1);
                e.Handled = true;
            }

            // Row 5 (the parameter result row) shows its item values as images through
            // Gv_CellImage, as does the clmfstRlt column of every compound row below it.
            if (x > clmfstChromName.Index && y == 5)
            {
                BELRARIA.Common.G.Gv_CellImage(g, e.CellBounds, e.Value);
                e.Handled = true;
            }

            if (y > 5 && x == clmfstRlt.Index)
            {
                BELRARIA.Common.G.Gv_CellImage(g, e.CellBounds, e.Value);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Gives the label for each of the six fixed rows of gvSstCmpd; any row past 5 gets "?".
        /// Used by painting and by the printed copy.
        /// </summary>
        private string sst_row(int r)
        {
            if (r == 0) return BELRARIA.Common.Strs.ChmGnlWin.UpLimit;
            else if (r == 1) return BELRARIA.Common.Strs.ChmGnlWin.LowLimit;
            else if (r == 2) return BELRARIA.Common.Strs.ChmGnlWin.RsdDemand;
            else if (r == 3) return BELRARIA.Common.Strs.ChmGnlWin.Average;
            else if (r == 4) return "RSD[%]";
            else if (r == 5) return BELRARIA.Common.Strs.ChmGnlWin.ParaRlt;
            else return "?";
        }

        /// <summary>
        /// One handler serves every item of the compound-list menu and branches on sender. Each
        /// branch ends in the final SelectionChanged call, except when a file dialog is cancelled,
        /// which returns early.
        /// </summary>
        private void cmsSstCmpds_Click(object sender, EventArgs e)
        {
            if (sender == miStNew)
            {
                sst.fullName = BELRARIA.Common.Strs.General.NoName;
                sst.ResetCmpds();
                // shield keeps SelectionChanged from firing while RowCount drops to zero; the call
                // at the end then clears curCmpd once.
                shield = true;
                gvSstCmpds.RowCount = 0;
                shield = false;
            }

            if (sender == miStOpen)
            {
                // The dialog is created on first use and then reused, so it keeps the folder last
                // browsed.
                if (ofdSST == null)
                {
                    ofdSST = new OpenFileDialog();
                    ofdSST.Filter = HardCtrl.g.Filter(".sst");
                    ofdSST.InitialDirectory = BELRARIA.Common.G.diData.FullName;
                }

                if (ofdSST.ShowDialog() != DialogResult.OK) return;

                string file;
                sst.fullName = file = ofdSST.FileName;
                sst.LoadFromFile(file);
                gvSstCmpds_rows();
                tbsstDescript.Text = sst.descript;
                if (sst.criterion == SSTCriterion.EP) rbscEP.Checked = true;
                else if (sst.criterion == SSTCriterion.USP) rbscUSP.Checked = true;
                else rbscJP.Checked = true;

                // The audit entry is written only after LoadFromFile and the UI updates return
                // without an exception.
                AddAudit(BELRARIA.Audit.Operate.OpenFile2,sst.fullName);
            }

            if (sender == miStSave)
            {
                sst.descript = tbsstDescript.Text;

                // A file with no name yet, or with the default NoName, is routed through Save As
                // by calling this handler again with miStSaveas as sender.
                if (sst.fullName == "" || sst.fullName == BELRARIA.Common.Strs.General.NoName)
                    cmsSstCmpds_Click(miStSaveas, null);
                else
                {
                    sst.SaveToFile(sst.fullName);

                    AddAudit(BELRARIA.Audit.Operate.SaveFile2,sst.fullName);
                }
            }

            if (sender == miStSaveas)
            {
                if (sfdSST == null)
                {
                    sfdSST = new SaveFileDialog();
                    sfdSST.Filter = HardCtrl.g.Filter(".sst");
                    sfdSST.InitialDirectory = BELRARIA.Common.G.diData.FullName;
                }

                if (sfdSST.ShowDialog() != DialogResult.OK) return;

                // The description is copied only after the dialog is accepted, so cancelling
                // leaves sst.descript as it was.
                sst.descript = tbsstDescript.Text;

                string file;
                sst.fullName = file = sfdSST.FileName;
                sst.SaveToFile(file);

                AddAudit(BELRARIA.Audit.Operate.SaveFile2,sst.fullName);
            }

            if (sender == miStUpdateFromCalib)
            {
                // Rebuilds the compound list from the calibrations of all loaded chromatograms. A
                // compound whose peak retention time already gives a non-null RetCmpd is skipped,
                // so a time shared by several calibrations yields one entry, named after the first
                // one found.
                sst.ResetCmpds();
                // b stays true only when no chromatogram has a calibration. The warning is shown
                // only if there are chromatograms at all, so an empty chms just clears the status
                // text.
                bool b = true;
                foreach (Chrom chm in chms)
                {
                    CaliGnl caliGnl = chm.CaliGnl;
                    if (caliGnl == null) continue;
                    else b = false;

                    for (int j = 0; j < caliGnl.cmpds.Length; j++)
                    {
                        CmpdInfo c = caliGnl.cmpds[j].info;
                        SSTCmpd d = sst.RetCmpd(c.pkRT);
                        if (d != null) continue;

                        d = new SSTCmpd();
                        d.name = c.name;
                        d.RT = c.pkRT;
                        d.calib = Path.GetFileName(caliGnl.fullName);
                        g.Append(ref sst.sstCmpds, d);
                    }
                }

                set_tsslbExpress("", "");
                if (chms.Count != 0 && b)
                    set_tsslbExpress(BELRARIA.Common.Strs.ChmGnlWin.SST, BELRARIA.Common.Strs.ChmGnlWin.NoCalibFile);
                gvSstCmpds_rows();
            }

            gvSstCmpds_SelectionChanged(null, null);
        }

        /// <summary>
        /// RowCount is set under shield because resizing can change the selection. Each row's Tag
        /// then links it to the SSTCmpd at the same index, which sst_DocuPage relies on when it
        /// reads sst.sstCmpds by grid row.
        /// </summary>
        private void gvSstCmpds_rows()
        {
            shield = true;
            gvSstCmpds.RowCount = sst.sstCmpds.Length;
            shield = false;
            for (int r = 0; r < gvSstCmpds.RowCount; r++)
            {
                DataGridViewRow row = gvSstCmpds.Rows[r];
                SSTCmpd data = sst.sstCmpds[r];
                row.Cells[clmscUse.Index].Value = data.used;
                row.Cells[clmscCmpdName.Index].Value = data.name;
                row.Cells[clmscRetainTime.Index].Value = data.RT;
                row.Tag = data;
            }
        }

        /// <summary>
        /// Column setup opens the column dialog with dft_gvSstCmpd as the defaults. Clearing one
        /// compound needs a selection, while clearing all works on the whole sst.
        /// </summary>
        private void cmsSstCmpd_Click(object sender, EventArgs e)
        {
            if (sender == miStClmSet)
                BELRARIA.Common.G.DlgGvClmSet.
                    SstDialog(BELRARIA.Common.Strs.ChmGnlWin.SST, gvSstCmpd, dft_gvSstCmpd);

            if (sender == miStClearCmpdParas)
                if(curCmpd != null) curCmpd.ResetItems();

            if (sender == miStClearAllCmpdsParas) sst.ClearItems();

            WinRefresh();
        }

        private void cr_DocuBegin(PrintEventArgs e)
        {
            try
            {
                // Resets the shared print cursors, then builds a header of the form "File: "
                // followed by each chromatogram's full name on its own indented line.
                r = part = item = 0;
                strEx = BELRARIA.Common.Strs.Common.File + ": ";
                for (int i = 0; i < chms.Count; i++)
                    strEx += "\n    " + ((Chrom)chms[i]).fullName;

                ghCombRlt = GvHeaders.Get(BELRARIA.Common.G.rptStyle.PgWidth, gvCombRlt);
                // A null header layout cancels the print job. The display setup below still runs,
                // and any exception in this block also cancels.
                if (ghCombRlt == null) e.Cancel = true;

                // dis_cr is sized to the report graph area from rptStyle and takes the current
                // display state of pnlGraph, so the printed graph matches the screen view.
                dis_cr.dskRC =
                    new Rectangle(0, 0, BELRARIA.Common.G.rptStyle.gsWidth, BELRARIA.Common.G.rptStyle.gsHeight);
                dis_cr.opt = User.Opt;
                dis_cr.showMsLgValue = false;
                dis_cr.AuxStyle = pnlGraph.dis.AuxStyle;
                dis_cr.disChain.Append(pnlGraph.dis.disChain.Current.Clone());
                dis_cr.RefSignals(chms, CurChrom);
            }
            catch
            {
                e.Cancel = true;
            }
        }

        private bool cr_DocuPage(Graphics g)
        {
            // The file header is printed once; setting strEx to null keeps later pages from
            // printing it again.
            if (strEx != null)
            {
                if (!PRT._Str(strEx, 1, StringAlignment.Near)) return false;
                strEx = null;
            }

            // Prints the parts chosen in rptStyle.combRlt in their listed order; names other than
            // the two handled ones are skipped.
            for (; item < BELRARIA.Common.G.rptStyle.combRlt.Length; item++)
                switch (BELRARIA.Common.G.rptStyle.combRlt[item])
                {
                    case "cbCombPeakRlt":
                        if (!PRT._Gv(ghCombRlt, ref part, ref r)) return false;
                        break;
                    case "cbCombGraph":
                        if (!PRT._Graph(dis_cr)) return false;
                        break;
                }

            return true;
        }

        private void smy_DocuBegin(PrintEventArgs e)
        {
            try
            {
                r = part = item = 0;
                // If gvSummary.Tag is not a GvCombineColumnInfo, data is null and the exception
                // from data.combH is caught, which cancels printing.
                GvCombineColumnInfo data = (gvSummary.Tag as GvCombineColumnInfo);
                ghSmy = GvHeaders.Get(BELRARIA.Common.G.rptStyle.PgWidth, gvSummary, data.combH);
                if (ghSmy == null) e.Cancel = true;

                dis_cr.dskRC = new Rectangle(0, 0, BELRARIA.Common.G.rptStyle.gsWidth, BELRARIA.Common.G.rptStyle.gsHeight);
                dis_cr.opt = User.Opt;
                dis_cr.showMsLgValue = false;
                dis_cr.AuxStyle = pnlGraph.dis.AuxStyle;
                dis_cr.disChain.Append(pnlGraph.dis.disChain.Current.Clone());
                dis_cr.RefSignals(chms, CurChrom);
            }
            catch
            {
                e.Cancel = true;
            }
        }

        private bool smy_DocuPage(Graphics g)
        {
            // Same resumable loop as cr_DocuPage, driven by rptStyle.summary, without a file
            // header.
            for (; item < BELRARIA.Common.G.rptStyle.summary.Length; item++)
                switch (BELRARIA.Common.G.rptStyle.summary[item])
                {
                    case "cbSmyRlt":
                        if (!PRT._Gv(ghSmy, ref part, ref r)) return false;
                        break;
                    case "cbSmyGraph":
                        if (!PRT._Graph(dis_cr)) return false;
                        break;
                }

            return true;
        }

        private void sst_DocuBegin(PrintEventArgs e)
        {
            try
            {
                r = part = i_prt = item = 0;
                strEx = BELRARIA.Common.Strs.CalGnlWin.Title + BELRARIA.Common.Strs.Common.File + ": " + sst.fullName;

                // The printout uses a clone with the same row count and headers. The first six
                // rows get their labels as real cell values, since on screen those labels are only
                // painted.
                DataGridView gvsst = PRT.gvClone(gvSstCmpd);
                gvsst.RowCount = gvSstCmpd.RowCount;
                for (int r = 0; r < gvsst.RowCount; r++)
                {
                    gvsst.Rows[r].HeaderCell.Value = gvSstCmpd.Rows[r].HeaderCell.Value;
                    if (r >= 6) continue;
                    DataGridViewCell cell = gvsst.Rows[r].Cells[clmfstChromName.Index];
                    cell.Value = sst_row(r);
                }

                gh_sst_cmpd = GvHeaders.Get(BELRARIA.Common.G.rptStyle.PgWidth, gvsst);
                gh_sst_cmpds = GvHeaders.Get(BELRARIA.Common.G.rptStyle.PgWidth, gvSstCmpds);
                // Either layout being null cancels the job; cmpd_sst is cleared so the first
                // compound heading always prints.
                if (gh_sst_cmpds == null || gh_sst_cmpd == null) e.Cancel = true;
                cmpd_sst = null;
            }
            catch
            {
                e.Cancel = true;
            }
        }

        private bool sst_DocuPage(Graphics g)
        {
            if (strEx != null)
            {
                if (!PRT._Str(strEx, 1, StringAlignment.Near)) return false;
                strEx = null;
            }

            // The description is printed while the page index is 0.
            if (PRT.PgIndex == 0)
                if (!PRT._Str(BELRARIA.Common.Strs.InstruWin.Descript, sst.descript)) return false;

            // Item 0 prints the compound list and item 1 prints one limit table per used compound;
            // item and i_prt keep the position across pages.
            for (; item < 2; item++) switch (item)
                {
                    case 0:
                        if (!PRT._Gv(gh_sst_cmpds, ref part, ref r)) return false;
                        break;
                    case 1:
                        for (; i_prt < gvSstCmpds.RowCount; i_prt++)
                        {
                            if (sst.sstCmpds[i_prt].used == false) continue;
                            // sst_cmpd receives the compound and the grid of the first header
                            // layout, and its returned string is used as that compound's heading.
                            // The heading is printed only when it differs from the last one
                            // printed.
                            string cmpd = sst_cmpd(gvSstCmpds.Rows[i_prt].Tag as SSTCmpd, gh_sst_cmpd[0].gv);
                            if (cmpd != cmpd_sst)
                            {
                                if (!PRT._Str(cmpd, 1, StringAlignment.Near)) return false;
                                cmpd_sst = cmpd;
                            }
                            if (!PRT._Gv(gh_sst_cmpd, ref part, ref r)) return false;
                        }
                        break;
                }

            return true;
        }

        private void chm_DocuBegin(PrintEventArgs e)
        {
            try
            {
                // When an event is given, an empty prtChroms cancels the job at once.
                if (e != null)
                    if (e.Cancel = (prtChroms.Length == 0)) return;

                i_prt = c_prt = 0;

                DataGridView gv = PRT.gvClone(gvInteg);
                gh_integ = GvHeaders.Get(BELRARIA.Common.G.rptStyle.PgWidth, gv, new string[] { });

                gv = PRT.gvClone(gvRlt);
                gv.Parent = this;
                gv.Parent = null;
                gh_rlt = GvHeaders.Get(BELRARIA.Common.G.rptStyle.PgWidth, gv, new string[] { });

                gv = PRT.gvClone(gvPerform);
                gh_pfm = GvHeaders.Get(BELRARIA.Common.G.rptStyle.PgWidth, gv, new string[] { });

                gv = PRT.gvClone(gvAudit);
                gh_audit = GvHeaders.Get(BELRARIA.Common.G.rptStyle.PgWidth, gv, new string[] { });

                // Combined mode needs both the report style to allow it (chmSingle false) and at
                // least two chromatograms; one chromatogram always prints alone.
                chmsComb = (!BELRARIA.Common.G.rptStyle.chmSingle && prtChroms.Length >= 2);
                for (int i = 0; i < prtChroms.Length; i++)
                    prtChroms[i].docuBegin(chmsComb, BELRARIA.Common.G.rptStyle.chmGroup, AuxStyle, e);

                // In single mode the title is the first file's name without extension. Outside
                // vMode the page count comes from that chromatogram's stored pgNum.
                if (!chmsComb)
                {
                    Chrom chm = prtChroms[0];
                    PRT.title = Path.GetFileNameWithoutExtension(chm.fullName);
                    if (!PRT.vMode)
                    {
                        PRT.PgIndex = 0;
                        PRT.PgNum = chm.pgNum;
                    }
                }
                else
                {
                    // A blank chmTitle leaves the current title in place.
                    if (BELRARIA.Common.G.rptStyle.chmTitle.Trim() != "")
                        PRT.title = BELRARIA.Common.G.rptStyle.chmTitle;

                    Array.Resize(ref chmsName, prtChroms.Length);
                    for (int i = 0; i < chmsName.Length; i++)
                        chmsName[i] = prtChroms[i].fullName;
                }
            }
            catch
            {
                e.Cancel = true;
            }
        }

        private bool chm_DocuPage(Graphics g)
        {
            string[] rptItems = BELRARIA.Common.G.rptStyle.chrom;

            Chrom chm;
            // Separate path (not combined, or combined but not grouped): each chromatogram fills
            // the grids for its selected report items and prints all items itself.
            if (!chmsComb || BELRARIA.Common.G.rptStyle.chmGroup == false)
            {
                while (i_prt < prtChroms.Length)
                {
                    chm = prtChroms[i_prt];
                    if (!(Array.IndexOf(rptItems, "cbChmGraph") < 0))
                        chm.InitPrintDisplay(User.Opt, pnlGraph.dis.disChain.Current);

                    if (!(Array.IndexOf(rptItems, "cbInteg") < 0))
                        GvItgRefresh(gh_integ[0].gv, chm, true, false);

                    if (!(Array.IndexOf(rptItems, "cbPeakRlt") < 0))
                        GvResult(gh_rlt[0].gv, new Chrom[] { chm });

                    if (!(Array.IndexOf(rptItems, "cbPerform") < 0))
                        GvPerform(gh_pfm[0].gv, chm);

                    if (!(Array.IndexOf(rptItems, "cbAuditTrail") < 0))
                        GvAudit(gh_audit[0].gv, chm);

                    if (!chm.docuPage(false, rptItems, g)) return false;
                    i_prt++;

                    // In single mode each chromatogram is its own document. In vMode its page
                    // count is recorded as 1 + PgIndex, so pages 0 to 2 give pgNum 3. The title
                    // then moves to the next file and PgIndex is set to -1, and returning false
                    // starts it on a new page.
                    if (!chmsComb)
                    {
                        if (PRT.vMode) chm.pgNum = 1 + PRT.PgIndex;
                        if (i_prt >= prtChroms.Length) break;
                        chm = prtChroms[i_prt];
                        PRT.title = Path.GetFileNameWithoutExtension(chm.fullName);
                        PRT.PgIndex = -1;
                        if (!PRT.vMode) PRT.PgNum = chm.pgNum;
                        return false;
                    }
                }
            }
            else
            {
                // Grouped path: page 0 first lists every file, the first line starting with "File:
                // " and the rest indented by six spaces. i_prt is then reused as the index into
                // rptItems.
                if (PRT.PgIndex == 0)
                {
                    for (; i_prt < chmsName.Length; i_prt++)
                    {
                        string strEx =
                            i_prt == 0 ? BELRARIA.Common.Strs.Common.File + ": " : "      ";

                        if (!PRT._Str(strEx + chmsName[i_prt], 1, StringAlignment.Near))
                            return false;
                    }
                    i_prt = 0;
                }

                // Output is ordered by report item, then by chromatogram: each chromatogram prints
                // only the current item. c_prt is reset after each item so the next one starts
                // again from the first chromatogram.
                for (; i_prt < rptItems.Length; i_prt++)
                {
                    for (; c_prt < prtChroms.Length; c_prt++)
                    {
                        string item = rptItems[i_prt];
                        chm = prtChroms[c_prt];

                        if (item == "cbChmGraph")
                            chm.InitPrintDisplay(User.Opt, pnlGraph.dis.disChain.Current);

                        if (item == "cbInteg")
                            GvItgRefresh(gh_integ[0].gv, chm, true, false);

                        if (item == "cbPeakRlt")
                            GvResult(gh_rlt[0].gv, new Chrom[] { chm });

                        if (item == "cbPerform")
                            GvPerform(gh_pfm[0].gv, chm);

                        if (item == "cbAuditTrail")
                            GvAudit(gh_audit[0].gv, chm);

                        if (!chm.docuPage(true, new string[] { item }, g))
                            return false;
                    }

                    c_prt = 0;
                }
            }

            return true;
        }

        private void spec_DocuBegin(PrintEventArgs e)
        {
            try
            {
                // Same setup as chm_DocuBegin for spectra: an empty specs cancels when an event is
                // given, and combined mode needs specSingle false and at least two spectra.
                if (e != null)
                    if (e.Cancel = (specs.Length == 0)) return;

                i_prt = c_prt = 0;

                specsComb = (!BELRARIA.Common.G.rptStyle.specSingle && specs.Length >= 2);
                for (int i = 0; i < specs.Length; i++)
                    specs[i].docuBegin(specsComb, BELRARIA.Common.G.rptStyle.specGroup, e);

                if (!specsComb)
                {
                    Spectrum spcr = specs[0];
                    PRT.title = Path.GetFileNameWithoutExtension(spcr.fullName);
                    if (!PRT.vMode)
                    {
                        PRT.PgIndex = 0;
                        PRT.PgNum = spcr.pgNum;
                    }
                }
                else
                {
                    if (BELRARIA.Common.G.rptStyle.specTitle.Trim() != "")
                        PRT.title = BELRARIA.Common.G.rptStyle.specTitle;

                    Array.Resize(ref specsName, specs.Length);
                    for (int i = 0; i < specsName.Length; i++)
                        specsName[i] = specs[i].fullName;
                }
            }
            catch
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Same two-path paging as chm_DocuPage: one document per spectrum, one combined run, or a
        /// combined run grouped by report item. The graph display is taken from DisScan.
        /// </summary>
        private bool spec_DocuPage(Graphics g)
        {
            string[] rptItems = BELRARIA.Common.G.rptStyle.spec;

            Spectrum spcr;
            if (!specsComb || BELRARIA.Common.G.rptStyle.specGroup == false)
            {
                while (i_prt < specs.Length)
                {
                    spcr = specs[i_prt];
                    if (!(Array.IndexOf(rptItems, "cbSpecGraph") < 0))
                        spcr.ini_prt_dis(User.Opt, DisScan.disChain.Current);

                    if (!spcr.docuPage(false, rptItems, g)) return false;
                    i_prt++;

                    if (!specsComb)
                    {
                        // In vMode the page count just printed is stored on the spectrum, so a
                        // later non-vMode run can set PgNum from it.
                        if (PRT.vMode) spcr.pgNum = 1 + PRT.PgIndex;
                        if (i_prt >= specs.Length) break;
                        spcr = specs[i_prt];
                        PRT.title = Path.GetFileNameWithoutExtension(spcr.fullName);
                        PRT.PgIndex = -1;
                        if (!PRT.vMode) PRT.PgNum = spcr.pgNum;
                        return false;
                    }
                }
            }
            else
            {
                if (PRT.PgIndex == 0)
                {
                    for (; i_prt < specsName.Length; i_prt++)
                    {
                        string strEx =
                            i_prt == 0 ? BELRARIA.Common.Strs.Common.File + ": " : "      ";

                        if (!PRT._Str(strEx + specsName[i_prt], 1, StringAlignment.Near))
                            return false;
                    }
                    i_prt = 0;
                }

                for (; i_prt < rptItems.Length; i_prt++)
                {
                    for (; c_prt < specs.Length; c_prt++)
                    {
                        string item = rptItems[i_prt];
                        spcr = specs[c_prt];

                        if (item == "cbSpecGraph")
                            spcr.ini_prt_dis(User.Opt, DisScan.disChain.Current);
                        if (!spcr.docuPage(true, new string[] { item }, g)) return false;
                    }

                    c_prt = 0;
                }
            }

            return true;
        }

        private void splitContainer2_SplitterMoved(object sender, SplitterEventArgs e)
        {
            // Repaints scp so it follows the new splitter position.
            scp.Invalidate();
        }

        private void OpenFile(string file, EventHandler handler)
        {
            // The worker is created and its three handlers are wired only once, so repeated calls
            // do not add duplicate handlers.
            if (bgwOF == null)
            {
                bgwOF = new BackgroundWorker();
                bgwOF.DoWork += new DoWorkEventHandler(bgwOF_DoWork);
                bgwOF.ProgressChanged += new ProgressChangedEventHandler(bgwOF_ProgressChanged);
                bgwOF.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgwOF_RunWorkerCompleted);
            }

            // Only one file opens at a time: while the worker is busy the request is refused with
            // a message and not queued. Otherwise the file and callback travel to the worker in a
            // ParaPassOF.
            if (bgwOF.IsBusy)
                System.Windows.Forms.MessageBox.Show(BELRARIA.Common.Strs.ChmGnlWin.OpenIsBusy);
            else bgwOF.RunWorkerAsync(new ParaPassOF(file, handler));
        }
    }
}
