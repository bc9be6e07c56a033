/*
 * Edits a report style through a tabbed dialog that works on its own RptStyle copy. The
 * constructor localizes every caption and, on each tab page that has a grid, turns the grid into a
 * one-column print-order list: checking a box on that page appends a row tagged with the box's
 * Name, and unchecking removes it. ShowDialog loads the caller's style into the copy and pushes it
 * into the controls with Refresh(true). Only on OK does it pull the controls back with
 * Refresh(false) and copy the result into the caller's object. Open, New, Save and Saveas work on
 * the same copy and on .sty files. ref_r rebuilds a page's list by re-checking boxes in stored
 * order, and ref_w reads the row tags back out.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using SysVI;
using HardCtrl;
using AppUtils = BELRARIA.Common.AppUtils;

namespace BELRARIA.Report
{
    public partial class RptStyleDlg : Form
    {
        /// <summary>
        /// Working copy that every control reads from and writes to; the caller's style is changed
        /// only when ShowDialog ends with OK.
        /// </summary>
        private RptStyle rptStyle = new RptStyle();
        /// <summary>
        /// Shortcut to this dialog's localized string table, used for most captions below.
        /// </summary>
        static Common.StrsRptStyleDlg St { get { return Common.ResourceStrings.RptStyleDlg; } }

        public RptStyleDlg()
        {
            InitializeComponent();
            AppUtils.Form_Apply0(this, false);
            this.Text = St.Title;
            tpPageSet.Text = St.PageSet;
            tpSampleList.Text = Common.ResourceStrings.InstruWin.SampleList;
            tpInsConfig.Text = Common.ResourceStrings.InstruWin.InsConfig;
            tpCalibGnl.Text = Common.ResourceStrings.CalGnlWin.Title;
            tpChrom.Text = Common.ResourceStrings.ChmGnlWin.Title;
            tpCombRlt.Text = Common.ResourceStrings.ChmGnlWin.CombRlt + Common.ResourceStrings.ChmGnlWin.PeakRlt;
            tpSummary.Text = Common.ResourceStrings.ChmGnlWin.Summary;
            tpSST.Text = Common.ResourceStrings.ChmGnlWin.SST;
            tpAudit.Text = Common.ResourceStrings.AuditWin.Title;
            fbtnTitle.Text = St.title;
            fbtnItem.Text = St.Item;
            fbtnValue.Text = St.Value;
            gbPattern.Text = St.Pattern;
            gbBorder.Text = St.Border;
            lbLeft.Text = St.Left;
            lbRight.Text = St.Right;
            lbTop.Text = St.Top;
            lbBottom.Text = St.Bottom;
            gbGraphSize.Text = St.GraphSize;
            lbgsW.Text = St.Width;
            lbgsH.Text = St.Height;

            cbSign.Text = St.Sign;
            cbSysInfo.Text = St.SysInfo;
            cbPrintTime.Text = St.PrintTime;
            lbSampleList.Text = Common.ResourceStrings.Common.Print + Common.ResourceStrings.InstruWin.SampleList;
            cbIcInfo.Text = Common.ResourceStrings.InstruWin.Info;
            cbIcPara.Text = Common.ResourceStrings.ChmGnlWin.Paras;
            cbIcGraph.Text = cbcgcdGraph.Text = Common.ResourceStrings.OptionDlg.Graph;
            cbCalGnlOpt.Text = Common.ResourceStrings.General.Option;
            cbCalGnlCmpds.Text = St.Cmpds;
            cbCalGnlCaliDots.Text = St.CaliDot;
            cbcgcdRecs.Text = St.Recs;
            cbcgcdSet.Text = Common.ResourceStrings.General.Set;
            // Moves the group box so its caption row, which is blank spaces, sits just under the
            // CaliDots checkbox; with the designer values 65 + 2 gives a Top of 67.
            gbCaliDots.Top = cbCalGnlCaliDots.Top + 2;

            rbChmSingle.Text = St.Single;
            rbChmComb.Text = St.Comb;
            cbChmGroup.Text = cbSpecGroup.Text = St.Group;
            cbChmGraph.Text = Common.ResourceStrings.ChmGnlWin.Title;
            cbInteg.Text = Common.ResourceStrings.ChmGnlWin.Integ;
            cbSmyRlt.Text = cbCombPeakRlt.Text = cbPeakRlt.Text = Common.ResourceStrings.ChmGnlWin.PeakRlt;
            cbPerform.Text = Common.ResourceStrings.ChmGnlWin.Perform;
            cbInjInfo.Text = St.InjInfo;
            cbChmInfo.Text = Common.ResourceStrings.ChmGnlWin.Title + Common.ResourceStrings.InstruWin.Info;
            cbSpecIcInfo.Text = cbChmIcInfo.Text = Common.ResourceStrings.InstruWin.InsConfig + " - " + Common.ResourceStrings.InstruWin.Info;
            cbSpecIcParas.Text = cbChmIcParas.Text = Common.ResourceStrings.InstruWin.InsConfig + " - " + Common.ResourceStrings.ChmGnlWin.Paras;
            cbSpecIcGraph.Text = cbChmIcGraph.Text = Common.ResourceStrings.InstruWin.InsConfig + " - " + Common.ResourceStrings.OptionDlg.Graph;
            cbAccRight.Text = St.AccRight;
            cbAuditTrail.Text = St.AuditTrail;
            gbDisLogic.Text = Common.ResourceStrings.ChmGnlWin.Title + St.DisLogic;
            gbSpecDisLogic.Text = Common.ResourceStrings.OptionDlg.Graph + St.DisLogic;
            rbFullDis.Text = rbSpecFullDis.Text = St.FullDis;
            rbSecDis.Text = St.SecDis;
            rbCurDis.Text = rbSpecCurDis.Text = St.CurDis;
            lbsmyTitle.Text = lbcrTitle.Text = lbsstTitle.Text = St.title;
            // Both checkboxes get the combined-graph caption followed by the current-display
            // caption in square brackets.
            cbSmyGraph.Text = cbCombGraph.Text = St.CombGraph + " [" + St.CurDis + "]";

            lbSST.Text = Common.ResourceStrings.Common.Print + Common.ResourceStrings.ChmGnlWin.SST;
            lbAudit.Text = Common.ResourceStrings.Common.Print + Common.ResourceStrings.AuditWin.Title;

            tpSpectrum.Text = St.Spectrum;
            rbSpecSingle.Text = St.SpecSingle;
            rbSpecComb.Text = St.Comb;
            cbSpecGraph.Text = Common.ResourceStrings.OptionDlg.Graph;

            btnHelp.Text = Common.ResourceStrings.Common.HelpF1;
            btnOK.Text = Common.ResourceStrings.Common.OK;
            btnCancel.Text = Common.ResourceStrings.Common.Cancel;
            btnOpen.Text = Common.ResourceStrings.Common.Open;
            btnNew.Text = Common.ResourceStrings.Common.New;
            btnSave.Text = Common.ResourceStrings.Common.Save;
            btnSaveas.Text = Common.ResourceStrings.Common.Saveas;

            btnOpen.Image = Common.Images.Common.OpenTo;
            btnNew.Image = Common.Images.Common.New;
            btnSave.Image = Common.Images.Common.Save;

            // Visits only direct children of each tab page, so checkboxes nested in group boxes or
            // panels (the CaliDots trio, the Group boxes) are not wired to a list and are stored
            // through their own fields in Refresh. Adding the Clear button grows the collection
            // mid-loop; the loop visits the button later, but it is neither a CheckBox nor a grid,
            // so nothing happens.
            for (int i = 0; i < tabCtrl.TabCount; i++)
                for (int j = 0; j < tabCtrl.TabPages[i].Controls.Count; j++)
                {
                    TabPage tp = tabCtrl.TabPages[i];
                    Control c = tp.Controls[j];
                    // Every directly placed checkbox gets the handler, including those on pages
                    // without a grid, where the handler returns early.
                    if (c is CheckBox) (c as CheckBox).CheckedChanged += cbs_CheckedChanged;

                    MyGridView gv = c as MyGridView;
                    if (gv == null) continue;
                    // Docked to the bottom with height 150 on a 354-high page with padding 3, the
                    // grid's top lands at 201. The Clear button placed at y 170 (ending at 193)
                    // therefore sits just above it.
                    gv.Dock = DockStyle.Bottom;
                    // Rows come only from checkbox changes, so the user cannot edit the list
                    // directly.
                    gv.ReadOnly = true;
                    gv.Height = 150;
                    gv.ColumnCount = 1;
                    gv.Columns[0].Width = 200;
                    gv.Columns[0].HeaderText = St.PrintSequ;
                    // Sorting is disabled because row order is the print order that ref_w saves.
                    gv.Columns[0].SortMode = DataGridViewColumnSortMode.NotSortable;

                    Button btnClear = new Button();
                    tp.Controls.Add(btnClear);
                    btnClear.Text = Common.ResourceStrings.InstruWin.Clear;
                    btnClear.Location = new System.Drawing.Point(gv.Left, 170);
                    btnClear.Size = new System.Drawing.Size(60, 23);
                    // Every page's Clear button shares btn_Click, which finds its page through the
                    // button's Parent.
                    btnClear.Click += btn_Click;
                }
        }

        private void RptStyleDlg_KeyDown(object sender, KeyEventArgs e)
        {
            // Only reaches here for keys pressed in child controls because the designer sets
            // KeyPreview on the form.
            if (e.KeyCode == Keys.F1) btnHelp_Click(null, null);
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            AppUtils.ShowHelp(Common.ResourceStrings.Help.ReportStyle);
        }

        private void btnPattern_Click(object sender, EventArgs e)
        {
            // The picture dialog is created on first use and kept, so it remembers its last folder
            // between clicks.
            if (ofdPattern == null)
            {
                ofdPattern = new OpenFileDialog();
                ofdPattern.Filter = "(*.jpg)|*.jpg";
                ofdPattern.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
            }
            // The Tag holds the full path and the text box shows only the file name; opening in
            // the Tag's folder works only when that file still exists.
            string file = tbPattern.Tag as string;
            if (File.Exists(file)) ofdPattern.InitialDirectory = Path.GetDirectoryName(file);
            if (ofdPattern.ShowDialog() != DialogResult.OK) return;
            file = ofdPattern.FileName;
            tbPattern.Tag = file;
            tbPattern.Text = Path.GetFileName(file);
        }

        private void title()
        {
            // With no file, as after New or a style never saved, the window shows the localized
            // dialog title; otherwise it shows the full file path.
            if (string.IsNullOrEmpty(rptStyle.file)) this.Text = St.Title;
            else this.Text = rptStyle.file;
        }

        public DialogResult ShowDialog(RptStyle rptStyle)
        {
            // The caller's object is copied in rather than edited live, so Cancel leaves it
            // exactly as passed.
            this.rptStyle.LoadFrom(rptStyle);
            title(); Refresh(true);
            DialogResult drlt = base.ShowDialog();
            if (drlt == DialogResult.OK)
            {
                // Controls are written back into the working copy first, and only then copied out
                // to the caller's object.
                Refresh(false);
                rptStyle.LoadFrom(this.rptStyle);
            }
            return drlt;
        }

        private void btns_Click(object sender, EventArgs e)
        {
            // A single handler serves all four file buttons; the sender picks the branch, and each
            // path ends at title() so the caption follows rptStyle.file.
            if (sender == btnOpen)
            {
                if (ofdRptStyle == null)
                {
                    ofdRptStyle = new OpenFileDialog();
                    ofdRptStyle.Title = St.Title;
                    ofdRptStyle.Filter = "(*.sty)|*.sty";
                    ofdRptStyle.InitialDirectory = AppUtils.diData.FullName;
                }
                if (ofdRptStyle.ShowDialog() != DialogResult.OK) return;
                rptStyle.file = ofdRptStyle.FileName;
                // The next Open starts in the folder of the file just chosen.
                ofdRptStyle.InitialDirectory = Path.GetDirectoryName(rptStyle.file);
                // The controls are refreshed only when BaseClamp.Load reports success.
                if (BaseClamp.Load(rptStyle.Load, rptStyle.file, new string[] { St.Title })) Refresh(true);
            }
            if (sender == btnNew)
            {
                rptStyle.file = null;
                // New clears the file name first, so a later Save falls through to Saveas.
                rptStyle.Reset();
                Refresh(true);
            }
            if (sender == btnSave)
            {
                // With no file yet, Save reuses the Saveas branch through a recursive call;
                // title() then runs in both calls.
                if (rptStyle.file == null) btns_Click(btnSaveas, null);
                else
                {
                    // Pulls the controls into rptStyle before saving, so unsaved edits on screen
                    // are included.
                    Refresh(false);
                    BaseClamp.Save(rptStyle.Save, rptStyle.file);
                }
            }
            if (sender == btnSaveas)
            {
                if (sfdRptStyle == null)
                {
                    sfdRptStyle = new SaveFileDialog();
                    sfdRptStyle.Title = St.Title;
                    sfdRptStyle.Filter = "(*.sty)|*.sty";
                    sfdRptStyle.InitialDirectory = AppUtils.diData.FullName;
                }
                if (sfdRptStyle.ShowDialog() != DialogResult.OK) return;
                rptStyle.file = sfdRptStyle.FileName;
                sfdRptStyle.InitialDirectory = Path.GetDirectoryName(rptStyle.file);
                Refresh(false);
                BaseClamp.Save(rptStyle.Save, rptStyle.file);
            }
            title();
        }

        private void cbs_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox cb = sender as CheckBox;
            // Only checkboxes are subscribed to this handler, so any other sender is treated as an
            // error.
            if (cb == null) throw new Exception(sender.ToString());

            // Walks up parents until a TabPage is found; the loop assumes the checkbox lies
            // somewhere inside a tab page.
            Control c = cb.Parent;
            while (!(c is TabPage)) c = c.Parent;

            TabPage tabPage = c as TabPage;
            DataGridView gv = null;
            // Takes the last grid among the page's direct children; each page here holds at most
            // one.
            for (int i = 0; i < tabPage.Controls.Count; i++)
                if (tabPage.Controls[i] is DataGridView) gv =
                    tabPage.Controls[i] as DataGridView;
            if (gv == null) return;

            if (cb != null)
                if (cb.Checked)
                {
                    // Appending rather than inserting means the list records the order in which
                    // the boxes were checked. Checking Graph then PeakRlt gives rows Graph,
                    // PeakRlt.
                    int k = gv.Rows.Add();
                    gv.Rows[k].Tag = cb.Name;
                    gv.Rows[k].Cells[0].Value = cb.Text;
                }
                else
                    for (int k = 0; k < gv.RowCount; k++)
                        if (((string)gv.Rows[k].Tag) == (cb.Name))
                            gv.Rows.RemoveAt(k--);
        }

        private void btn_Click(object sender, EventArgs e)
        {
            Button btn = sender as Button;
            TabPage tp = btn.Parent as TabPage;
            for (int j = 0; j < tp.Controls.Count; j++)
            {
                CheckBox cb = tp.Controls[j] as CheckBox;
                // Unchecking fires cbs_CheckedChanged, which already drops the matching rows; the
                // Clear below then empties anything that remains.
                if (cb != null) cb.Checked = false;
            }
            DataGridView gv = null;
            for (int j = 0; j < tp.Controls.Count; j++)
                if (tp.Controls[j] is DataGridView) gv = tp.Controls[j] as DataGridView;
            if (gv != null) gv.Rows.Clear();
        }

        /// <summary>
        /// true copies rptStyle into the controls and false copies the controls back. Each field
        /// must be handled on both sides, or it will not survive a round trip.
        /// </summary>
        private void Refresh(bool read)
        {
            if (read)
            {
                fbtnTitle.Font = rptStyle.titleFont;
                fbtnTitle.ForeColor = rptStyle.titleColor;
                fbtnItem.Font = rptStyle.itemFont;
                fbtnItem.ForeColor = rptStyle.itemColor;
                fbtnValue.Font = rptStyle.valueFont;
                fbtnValue.ForeColor = rptStyle.valueColor;

                tbPattern.Tag = rptStyle.pattern;
                tbPattern.Text = Path.GetFileName(rptStyle.pattern);
                // The NumericUpDown setter throws when a stored margin is outside 0 to 1000, the
                // designer Maximum and the default Minimum.
                nudLeft.Value = rptStyle.mgLeft;
                nudRight.Value = rptStyle.mgRight;
                nudTop.Value = rptStyle.mgTop;
                nudBottom.Value = rptStyle.mgBottom;
                tbgsW.Text = rptStyle.gsWidth.ToString();
                tbgsH.Text = rptStyle.gsHeight.ToString();

                cbSign.Checked = rptStyle.sign;
                cbSysInfo.Checked = rptStyle.sysInfo;
                // Each page's list is rebuilt from the stored Name array. The sample-list page has
                // no grid, so it is only cleared.
                ref_r(tpSampleList, rptStyle.sample);
                ref_r(tpInsConfig, rptStyle.insConfig);
                ref_r(tpCalibGnl, rptStyle.calibGnl);
                ref_r(tpChrom, rptStyle.chrom);
                ref_r(tpCombRlt, rptStyle.combRlt);
                ref_r(tpSummary, rptStyle.summary);
                ref_r(tpSST, rptStyle.sst);
                ref_r(tpSpectrum, rptStyle.spec);
                ref_r(tpAudit, rptStyle.audit);

                // These three checkboxes sit inside gbCaliDots and are not wired to a list, so
                // they are stored by index: 0 Recs, 1 Graph, 2 Set.
                cbcgcdRecs.Checked = rptStyle.cgcds[0];
                cbcgcdGraph.Checked = rptStyle.cgcds[1];
                cbcgcdSet.Checked = rptStyle.cgcds[2];
                rbChmSingle.Checked = rptStyle.chmSingle;
                rbChmComb.Checked = !rptStyle.chmSingle;
                tbChmTitle.Text = rptStyle.chmTitle;
                cbChmGroup.Checked = rptStyle.chmGroup;
                rbSpecSingle.Checked = rptStyle.specSingle;
                tbSpecComb.Text = rptStyle.specTitle;
                rbSpecComb.Checked = !rptStyle.specSingle;
                cbSpecGroup.Checked = rptStyle.specGroup;

                // 0 selects FullDis, 1 SecDis, and any other value, including 2 as written below,
                // selects CurDis.
                switch (rptStyle.chmDisLogic)
                {
                    case 0: rbFullDis.Checked = true; break;
                    case 1: rbSecDis.Checked = true; break;
                    default: rbCurDis.Checked = true; break;
                }

                // Only 0 and 1 are matched; any other value leaves the spectrum radio buttons as
                // they were.
                switch (rptStyle.specDisLogic)
                {
                    case 0: rbSpecFullDis.Checked = true; break;
                    case 1: rbSpecCurDis.Checked = true; break;
                }

                tbcrTitle.Text = rptStyle.combRltTitle;
                tbsmyTitle.Text = rptStyle.summaryTitle;
                tbsstTitle.Text = rptStyle.sstTitle;
            }
            else
            {
                // The fonts are cloned so the stored style does not share Font objects with the
                // buttons.
                rptStyle.titleFont = (Font)fbtnTitle.Font.Clone();
                rptStyle.titleColor = fbtnTitle.ForeColor;
                rptStyle.itemFont = (Font)fbtnItem.Font.Clone();
                rptStyle.itemColor = fbtnItem.ForeColor;
                rptStyle.valueFont = (Font)fbtnValue.Font.Clone();
                rptStyle.valueColor = fbtnValue.ForeColor;

                rptStyle.pattern = tbPattern.Tag as string;
                // An emptied text box means no pattern, even if the Tag still holds an older path.
                if (tbPattern.Text == "") rptStyle.pattern = "";
                // The decimal values are truncated to int; with the default of no decimal places
                // they are whole numbers already.
                rptStyle.mgLeft = (int)nudLeft.Value;
                rptStyle.mgRight = (int)nudRight.Value;
                rptStyle.mgTop = (int)nudTop.Value;
                rptStyle.mgBottom = (int)nudBottom.Value;
                // Unparsable width or height text falls back to 500 and 300; for example "abc" in
                // W stores 500.
                if (!int.TryParse(tbgsW.Text.Trim(), out rptStyle.gsWidth)) rptStyle.gsWidth = 500;
                if (!int.TryParse(tbgsH.Text.Trim(), out rptStyle.gsHeight)) rptStyle.gsHeight = 300;

                rptStyle.sign = cbSign.Checked;
                rptStyle.sysInfo = cbSysInfo.Checked;
                ref_w(tpSampleList, ref rptStyle.sample);
                ref_w(tpInsConfig, ref rptStyle.insConfig);
                ref_w(tpCalibGnl, ref rptStyle.calibGnl);
                ref_w(tpChrom, ref rptStyle.chrom);
                ref_w(tpCombRlt, ref rptStyle.combRlt);
                ref_w(tpSummary, ref rptStyle.summary);
                ref_w(tpSST, ref rptStyle.sst);
                ref_w(tpSpectrum, ref rptStyle.spec);
                ref_w(tpAudit, ref rptStyle.audit);

                rptStyle.cgcds[0] = cbcgcdRecs.Checked;
                rptStyle.cgcds[1] = cbcgcdGraph.Checked;
                rptStyle.cgcds[2] = cbcgcdSet.Checked;
                rptStyle.chmSingle = rbChmSingle.Checked;
                rptStyle.chmTitle = tbChmTitle.Text;
                rptStyle.chmGroup = cbChmGroup.Checked;
                rptStyle.specSingle = rbSpecSingle.Checked;
                rptStyle.specTitle = tbSpecComb.Text;
                rptStyle.specGroup = cbSpecGroup.Checked;

                // Encodes the chromatogram radio choice as 0 FullDis, 1 SecDis, 2 CurDis, matching
                // the read switch above.
                if (rbFullDis.Checked) rptStyle.chmDisLogic = 0;
                else if (rbSecDis.Checked) rptStyle.chmDisLogic = 1;
                else rptStyle.chmDisLogic = 2;
                if (rbSpecFullDis.Checked) rptStyle.specDisLogic = 0;
                else rptStyle.specDisLogic = 1;

                rptStyle.combRltTitle = tbcrTitle.Text;
                rptStyle.summaryTitle = tbsmyTitle.Text;
                rptStyle.sstTitle = tbsstTitle.Text;
            }
        }

        private void ref_r(TabPage page, string[] items)
        {
            // Clicking the page's button, here its Clear button, unchecks every box and empties
            // the grid first. Re-checking a box that stayed checked would not raise
            // CheckedChanged, so without this step rows would be lost or left stale.
            for (int i = 0; i < page.Controls.Count; i++)
                if (page.Controls[i] is Button) btn_Click(page.Controls[i], null);
            // An empty array leaves the page cleared; a page without a grid is also left cleared
            // and its items are ignored.
            if (items.Length == 0) return;
            DataGridView dgv = null;
            for (int i = 0; i < page.Controls.Count; i++)
                if (page.Controls[i] is DataGridView) dgv = page.Controls[i] as DataGridView;
            if (dgv == null) return;

            // The loop runs over items in the outer position, so boxes are checked in stored order
            // and CheckedChanged appends rows in that same order. For example,
            // {"cbPeakRlt","cbChmGraph"} yields PeakRlt first. Names with no matching direct
            // checkbox are skipped.
            for (int i = 0; i < items.Length; i++)
                for (int j = 0; j < page.Controls.Count; j++)
                {
                    CheckBox chk = page.Controls[j] as CheckBox;
                    if (chk == null || chk.Name != items[i]) continue;
                    chk.Checked = true;
                }
        }

        private void ref_w(TabPage page, ref string[] items)
        {
            // Replaces the field passed by ref with an empty array, so a page without a grid saves
            // as empty.
            Array.Resize<string>(ref items, 0);
            DataGridView dgv = null;
            for (int i = 0; i < page.Controls.Count; i++)
                if (page.Controls[i] is DataGridView) dgv = page.Controls[i] as DataGridView;
            if (dgv == null) return;

            // Row order becomes the saved order; each row's Tag is the checkbox Name that
            // cbs_CheckedChanged stored, passed to HardGlobals.Append.
            for (int i = 0; i < dgv.RowCount; i++)
            {
                DataGridViewRow row = dgv.Rows[i];
                HardGlobals.Append(ref items, (string)row.Tag);
            }
        }
    }
}
