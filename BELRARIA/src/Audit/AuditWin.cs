/*
 * Shows audit rows in a grid, either the session's own rows (static arCurrent) or rows loaded from
 * log files, and lets the user filter them by category, instrument and operation. Every change to
 * the tab, a filter or an option checkbox goes through ShowAuditRows, which starts bgwShow. The
 * worker filters and builds cell values off the UI thread, then hands each row to ProgressChanged,
 * which writes it into the grid. SaveToLog appends the session rows to a dated log as a
 * checksummed block, and ReadStream reads those blocks back. The print path is Preview or Print,
 * which passes DocuBegin and DocuPage to the report code.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Diagnostics;
using System.Drawing.Printing;
using SysVI;
using BELRARIA.Account;
using BELRARIA.Config;
using BELRARIA.Common;
using BELRARIA.Report;

namespace BELRARIA.Audit
{
    public partial class AuditWin : Form
    {
        /// <summary>
        /// Static, so all rows added through AddAudit on any instance collect in one array; it
        /// grows by exactly one element per AddAudit call and is never trimmed here.
        /// </summary>
        public static AuditRow[] arCurrent = new AuditRow[0];
        /// <summary>
        /// Rows from every log file opened since the last Show, concatenated in opening order; it
        /// is shown only when the File tab is selected.
        /// </summary>
        AuditRow[] arFile;
        /// <summary>
        /// Set when a refresh is requested while bgwShow is running; RunWorkerCompleted checks it
        /// and starts one more refresh, so a burst of requests collapses into a single rerun.
        /// </summary>
        bool has_new;
        OpenFileDialog ofdLog;
        /// <summary>
        /// Full paths already merged into arFile; OpenFile uses this list to skip a path opened a
        /// second time.
        /// </summary>
        string[] files;
        /// <summary>
        /// Scratch output of ReadStream; OpenFile reads it right after BaseClamp.Load returns true.
        /// </summary>
        AuditRow[] fars;
        /// <summary>
        /// Print cursor kept between DocuPage calls, so each page continues the grid where the
        /// previous one stopped.
        /// </summary>
        int part, r;
        /// <summary>
        /// Heading still to be printed; DocuPage sets it to null once the heading is printed.
        /// </summary>
        string strEx;
        /// <summary>
        /// One filter entry per instrument; index a matches AuditRow.insNo, and mis[a] and btns[a]
        /// always carry the same Checked state.
        /// </summary>
        ToolStripMenuItem[] mis = new ToolStripMenuItem[12];
        ToolStripButton[] btns = new ToolStripButton[12];
        HardCtrl.GvHeaders[] ghAudit;
        User user;

        public AuditWin()
        {
            // The designer lays out fixed sizes; docking here makes the tab control fill the form
            // and the grid fill whichever tab page hosts it.
            InitializeComponent();
            tcAudit.Dock = gvAudit.Dock = DockStyle.Fill;
            AppUtils.Form_Apply0(this, true);

            Icon = Images.RetIcon(Images.AuditWin.Icon);
            Text = tsslbExpress.Text = ResourceStrings.AuditWin.Title;

            miFile.Text = ResourceStrings.Common.File;
            miFiOpen.Text = btnFiOpen.Text = ResourceStrings.Common.Open;
            miFiPreview.Text = btnFiPreview.Text = ResourceStrings.Common.Preview;
            btnPdfView.Text = "PDF "+ResourceStrings.Common.View;
            miFiPrint.Text = btnFiPrint.Text = ResourceStrings.Common.Print;
            miFiExit.Text = ResourceStrings.Common.Exit;

            miFilter.Text = ResourceStrings.AuditWin.Filter;
            miFltShowAll.Text = ResourceStrings.AuditWin.ShowAll;
            miFltSysInfo.Text = btnFltSysInfo.Text = ResourceStrings.AuditWin.SysInfo;
            miFltCalib.Text = btnFltCalib.Text = tpCalib.Text = ResourceStrings.CalGnlWin.Title;
            miFltChrom.Text = btnFltChrom.Text = tpChrom.Text = ResourceStrings.ChmGnlWin.Title;
            lbHistory.Text = ResourceStrings.AuditWin.History;
            tpSystem.Text = ResourceStrings.AuditWin.System;
            tpInstru.Text = ResourceStrings.General.Ins;
            cbOpenSystem.Text = ResourceStrings.AuditWin.OpenSystem;
            cbCloseSystem.Text = ResourceStrings.AuditWin.CloseSystem;
            cbUser.Text = ResourceStrings.AccountDlg.Title;
            cbConfig.Text = ResourceStrings.ConfigDlg.Title;
            cbOpenCalGnlWin.Text = ResourceStrings.AuditWin.OpenCalGnlWin;
            cbCloseCalGnlWin.Text = ResourceStrings.AuditWin.CloseCalGnlWin;
            cbOpenCalGnl.Text = ResourceStrings.AuditWin.OpenCalGnl;
            cbSaveCalGnl.Text = ResourceStrings.AuditWin.SaveCalGnl;
            cbEditCalGnl.Text = ResourceStrings.AuditWin.EditCalGnl;
            cbOpenChromWin.Text = ResourceStrings.AuditWin.OpenChromWin;
            cbCloseChromWin.Text = ResourceStrings.AuditWin.CloseChromWin;
            cbOpenChrom.Text = ResourceStrings.AuditWin.OpenChrom;
            cbSaveChrom.Text = ResourceStrings.AuditWin.SaveChrom;
            cbOpenSST.Text = ResourceStrings.AuditWin.OpenSST;
            cbSaveSST.Text = ResourceStrings.AuditWin.SaveSST;
            cbOpenInstru.Text = ResourceStrings.AuditWin.OpenInstru;
            cbCloseInstru.Text = ResourceStrings.AuditWin.CloseInstru;
            cbOpenFile.Text = ResourceStrings.Common.Open + ResourceStrings.Common.File;
            cbSaveFile.Text = ResourceStrings.Common.Save + ResourceStrings.Common.File;
            cbInject.Text = ResourceStrings.InstruWin.Inject;
            cbPrint.Text = ResourceStrings.Common.Print;
            // Creates the twelve instrument filters at runtime, each wired to miFilter_Click like
            // the fixed filters; Apply_Config later hides the ones beyond the configured
            // instrument count.
            for (int a = 0; a < mis.Length; a++)
            {
                mis[a] = new ToolStripMenuItem(ResourceStrings.General.Ins + " " + (a + 1));
                mis[a].Click += new EventHandler(miFilter_Click);
                miFilter.DropDownItems.Add(mis[a]);

                btns[a] = new ToolStripButton(mis[a].Text);
                btns[a].Click += new EventHandler(miFilter_Click);
                btns[a].DisplayStyle = ToolStripItemDisplayStyle.Image;
                // Index 9 is toolStripSeparator8 in the designer's item order, so the instrument
                // buttons land between the two separators after the Chrom filter button.
                tsAudit.Items.Insert(9 + a, btns[a]);
            }

            miView.Text = ResourceStrings.Common.View;
            miVwTopMost.Text = ResourceStrings.Common.TopMost;
            miVwItemsSet.Text = btnVwItemsSet.Text = ResourceStrings.Common.ItemsSet;
            miHelp.Text = miHpHelp.Text = ResourceStrings.Common.Help;

            btnFiPreview.Image = miFiPreview.Image = Images.Common.Preview;
            btnFiPrint.Image = miFiPrint.Image = Images.Common.Print;
            btnPdfView.Image = Images.AuditWin.Pdf;
            btnFiOpen.Image = miFiOpen.Image = Images.Common.OpenTo;
            btnFltSysInfo.Image = miFltSysInfo.Image = Images.AuditWin.SysInfo;
            btnFltCalib.Image = miFltCalib.Image = Images.CaliWin.Icon;
            btnFltChrom.Image = miFltChrom.Image = Images.ChmWin.Icon;
            btnVwItemsSet.Image = miVwItemsSet.Image = Images.General.Sets;

            tpCurrent.Text = ResourceStrings.AuditWin.Current;
            clmTime.HeaderText = ResourceStrings.General.DateTime;
            clmUser.HeaderText = ResourceStrings.AuditWin.User;
            clmDescript.HeaderText = ResourceStrings.AuditWin.Descript;

            // Places the grid on the initially selected tab; the refresh inside does nothing yet
            // because the form is not visible.
            tcAudit_SelectedIndexChanged(null, null);
        }

        private void AuditWin_Load(object sender, EventArgs e)
        {
            // Starts with every filter checked, so a first Show lists all rows.
            miFilter_Click(miFltShowAll, null);
            AuditWin_Resize(null, null);
            // Runs after the form is loaded, once the filter state has been set.
            AppUtils.RelinkInstru(this);
        }

        private void AuditWin_KeyDown(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// Keeps the options panel anchored by hand near the right edge of the tab area at toolbar
        /// height, since it is not docked; Load calls this once for the initial position.
        /// </summary>
        private void AuditWin_Resize(object sender, EventArgs e)
        {
            pnlItemsSet.Location = new Point(tcAudit.Right - pnlItemsSet.Width - 25, tsAudit.Top);
        }

        /// <summary>
        /// The one grid is moved between the Current and File tabs instead of keeping two grids, so
        /// switching tabs must reload its rows.
        /// </summary>
        private void tcAudit_SelectedIndexChanged(object sender, EventArgs e)
        {
            gvAudit.Parent = tcAudit.SelectedTab;
            ShowAuditRows();
        }

        /// <summary>
        /// Any option checkbox change reruns the whole filter, since the worker reads the
        /// checkboxes each time it runs.
        /// </summary>
        private void cbOptions_Click(object sender, EventArgs e)
        {
            ShowAuditRows();
        }

        public User User
        {
            get { return user; }
            private set { user = value; }
        }

        /// <summary>
        /// Called each time the window is opened for a user: it resets to the Current tab and
        /// forgets all previously opened files, so File starts empty with its plain title.
        /// </summary>
        public void Show(User user)
        {
            User = user;
            // Icons are assigned here rather than in the constructor, so each instrument entry
            // shows the image with the same index from Images.InstruWin.Icons.
            for (int a = 0; a < mis.Length; mis[a].Image = btns[a].Image = Images.InstruWin.Icons[a], a++) ;
            Apply_Config(ConfigDlg.instrus.Length);

            // This may fire tcAudit_SelectedIndexChanged, but its refresh returns early while
            // hidden; the explicit ShowAuditRows after base.Show does the real load.
            tcAudit.SelectedTab = tpCurrent;
            Array.Resize<AuditRow>(ref arFile, 0);
            tpFile.Text = ResourceStrings.Common.File;
            Array.Resize<string>(ref files, 0);

            base.Show();
            ShowAuditRows();
        }

        /// <summary>
        /// Shows only the first instrusNum instrument filters; for example 3 leaves entries 0 to 2
        /// visible and hides 3 to 11, without changing their Checked state.
        /// </summary>
        public void Apply_Config(int instrusNum)
        {
            for (int a = 0; a < mis.Length; a++)
                mis[a].Visible = btns[a].Visible = (a < instrusNum);
        }

        /// <summary>
        /// Single entry point for refreshing the grid. Hidden windows skip the work, and a call
        /// during a running pass only marks has_new so the completion handler repeats it.
        /// </summary>
        private void ShowAuditRows()
        {
            if (!Visible) return;
            if (bgwShow.IsBusy) { has_new = true; return; }

            // Clears the grid and progress bar before the worker starts, because the worker only
            // adds rows through ProgressChanged.
            gvAudit.RowCount = progress.Value = 0;
            // Passes the array that the selected tab shows; the worker reads it while the UI
            // thread keeps running.
            bgwShow.RunWorkerAsync(tcAudit.SelectedTab == tpCurrent ? arCurrent : arFile);
            has_new = false;
        }

        private void bgwShow_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread; rows are walked from last to first, so the newest row
            // ends up at grid index 0.
            AuditRow[] a = (AuditRow[])e.Argument;

            //筛选出要显示的 AuditRow 集合
            AuditRow[] b = new AuditRow[0];
            for (int c = a.Length - 1; c >= 0; c--)
            {
                // A row is kept only if two tests pass. First, one of its categories is enabled:
                // System, CalGnl or Chrom by target, or an instrument by insNo, which is -1 for
                // none. Second, its operation is enabled: Print rows depend only on cbPrint, and
                // other rows on the checkbox matching their target and operation. Example: an
                // Instru row with insNo 2 and operate Stop shows only when mis[2] and cbInject are
                // both checked. Targets outside the four named ones pass the second test.
                if (!
                    (((miFltSysInfo.Checked && a[c].target == Target.System)
                    || (miFltCalib.Checked && a[c].target == Target.CalGnl)
                    || (miFltChrom.Checked && a[c].target == Target.Chrom)
                    || (a[c].insNo >= 0 && mis[a[c].insNo].Checked))
                    && (a[c].operate == Operate.Print ? cbPrint.Checked :
                    (
                    a[c].target != Target.System
                    || ((cbOpenSystem.Checked && a[c].operate == Operate.wOpen)
                    || (cbCloseSystem.Checked && a[c].operate == Operate.wClose)
                    || (cbUser.Checked && a[c].operate == Operate.User)
                    || (cbConfig.Checked && a[c].operate == Operate.Config)))
                    && (
                    a[c].target != Target.CalGnl
                    || ((cbOpenCalGnlWin.Checked && a[c].operate == Operate.wOpen)
                    || (cbCloseCalGnlWin.Checked && a[c].operate == Operate.wClose)
                    || (cbOpenCalGnl.Checked && (a[c].operate == Operate.NewFile || a[c].operate == Operate.OpenFile))
                    || (cbSaveCalGnl.Checked && a[c].operate == Operate.SaveFile)
                    || (cbEditCalGnl.Checked && a[c].operate == Operate.Edit)))
                    && (
                    a[c].target != Target.Chrom
                    || ((cbOpenChromWin.Checked && a[c].operate == Operate.wOpen)
                    || (cbCloseChromWin.Checked && a[c].operate == Operate.wClose)
                    || (cbOpenChrom.Checked && a[c].operate == Operate.OpenFile)
                    || (cbSaveChrom.Checked && a[c].operate == Operate.SaveFile)
                    || (cbOpenSST.Checked && a[c].operate == Operate.OpenFile2)
                    || (cbSaveSST.Checked && a[c].operate == Operate.SaveFile2)))
                    && (
                    a[c].target != Target.Instru
                    || ((cbOpenInstru.Checked && a[c].operate == Operate.wOpen)
                    || (cbCloseInstru.Checked && a[c].operate == Operate.wClose)
                    || (cbOpenFile.Checked && (a[c].operate == Operate.NewFile || a[c].operate == Operate.OpenFile || a[c].operate == Operate.OpenFile2))
                    || (cbSaveFile.Checked && (a[c].operate == Operate.SaveFile || a[c].operate == Operate.SaveFile2))
                    || (cbInject.Checked && (a[c].operate == Operate.Inject || a[c].operate == Operate.Stop || a[c].operate == Operate.Abort)))))))
                    continue;

                // Collects the kept rows in display order (newest first) before any grid work
                // starts.
                HardCtrl.HardGlobals.Append<AuditRow>(ref b, a[c]);
            }

            //将要显示的 AuditRow 集合都显示出来
            bgwShow.ReportProgress(0, new show_para(b.Length));
            // Sends one report per kept row, after the first report with only the count (Row null)
            // so the grid can size itself beforehand.
            for (int n = 0; n < b.Length; n++)
            {
                AuditRow ar = b[n];
                // The per-user, per-instrument color tints the instrument open and close icons
                // here and the description text in ProgressChanged.
                Color color = AccountDlg.InsColor(ar.user, ar.insNo);
                object[] vs = new object[gvAudit.ColumnCount];
                // Values are matched to columns by object identity rather than by position, so the
                // column order in the designer can change without breaking this.
                for (int m = 0; m < gvAudit.ColumnCount; m++)
                {
                    object o = null;
                    DataGridViewColumn c = gvAudit.Columns[m];
                    if (c == clmTime)
                    {
                        o = ar.time;
                    }
                    else if (c == clmOperate)
                    {
                        // Generic images by operation come first; the target-specific switches
                        // below run later and overwrite them for window, user, config and
                        // injection operations.
                        if (ar.operate == Operate.Print)
                            o = Images.AuditWin.Pdf;
                        if (ar.operate == Operate.NewFile)
                            o = Images.Common.New;
                        if (ar.operate == Operate.OpenFile)
                            o = Images.Common.OpenTo;
                        if (ar.operate == Operate.OpenFile2)
                            o = Images.Common.OpenTo2;
                        if (ar.operate == Operate.SaveFile)
                            o = Images.Common.Save;
                        if (ar.operate == Operate.SaveFile2)
                            o = Images.Common.Save2;
                        if (ar.operate == Operate.Edit)
                            o = Images.AuditWin.Edit;
                        if (ar.target == Target.System)
                        {
                            switch (ar.operate)
                            {
                                case Operate.wOpen: o = Images.MainWin.Icon; break;
                                case Operate.User: o = Images.AccountDlg.Icon; break;
                                case Operate.Config: o = Images.ConfigDlg.Icon; break;
                            }
                        }
                        if (ar.target == Target.CalGnl)
                        {
                            switch (ar.operate)
                            {
                                case Operate.wOpen: case Operate.wClose: o = Images.CaliWin.Icon; break;
                            }
                        }
                        if (ar.target == Target.Chrom)
                        {
                            switch (ar.operate)
                            {
                                case Operate.wOpen: case Operate.wClose: o = Images.ChmWin.Icon; break;
                            }
                        }
                        if (ar.target == Target.Instru)
                        {
                            switch (ar.operate)
                            {
                                // Open and close of an instrument window get a bitmap built with
                                // the row's color, so the icon matches that instrument's color.
                                case Operate.wOpen: o = Images.RetBmp(Images.AuditWin.OpenInstru, 4, 12, color); break;
                                case Operate.wClose: o = Images.RetBmp(Images.AuditWin.CloseInstru, 4, 12, color); break;
                                case Operate.Inject: o = Images.InstruWin.Inject; break;
                                case Operate.Stop: o = Images.InstruWin.Stop; break;
                                case Operate.Abort: o = Images.InstruWin.Abort; break;
                            }
                        }
                    }
                    else if (c == clmUser)
                    {
                        o = ar.user;
                    }
                    else if (c == clmInsNo)
                    {
                        // Shows instrument numbers 1-based (insNo 0 becomes 1); rows with insNo -1
                        // leave the cell empty.
                        if (ar.insNo >= 0)
                            o = (ar.insNo + 1);
                    }
                    else if (c == clmDescript)
                    {
                        o = ar.descript;
                    }
                    vs[m] = o;
                }
                show_para p = new show_para();
                p.index = n;
                p.Row = ar;
                p.Values = vs;
                p.color = color;
                bgwShow.ReportProgress(0, p);
            }
        }

        /// <summary>
        /// Carries one progress report to the UI thread. With Row null, index holds the total row
        /// count; otherwise it is the grid row to fill.
        /// </summary>
        private class show_para
        {
            public int index;
            public AuditRow Row;
            public object[] Values;
            public Color color = Color.Black;
            public show_para() { }
            public show_para(int count) { index = count; }
        }
        private void bgwShow_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Runs on the UI thread, so all grid writes happen here and not in DoWork.
            show_para p = (show_para)e.UserState;
            AuditRow ar = p.Row;
            if (ar == null)
            {
                // Creates every row slot at once; the following reports fill rows by index, which
                // relies on the count report arriving first.
                gvAudit.RowCount = p.index;
            }
            else
            {
                // The bar counts up and wraps to its minimum when full, so it shows activity
                // rather than an exact fraction.
                if (progress.Value < progress.Maximum) progress.Value++; else progress.Value = progress.Minimum;
                DataGridViewRow r = gvAudit.Rows[p.index];
                // The row object is kept in Tag so the PDF button can recover it from the selected
                // rows.
                r.Tag = ar;
                // Numbers rows in reverse, so the oldest is 1; with 5 rows, index 0 gets "5" and
                // index 4 gets "1".
                r.HeaderCell.Value = (gvAudit.RowCount - p.index).ToString();
                for (int a = 0; a < gvAudit.ColumnCount; a++)
                {
                    DataGridViewCell c = r.Cells[a];
                    c.Value = p.Values[a];
                    if (gvAudit.Columns[a] == clmDescript)
                        c.Style.ForeColor = c.Style.SelectionForeColor = ar.target == Target.Instru ? p.color : Color.Black;
                    if (gvAudit.Columns[a] == clmTime)
                        c.Style.ForeColor = c.Style.SelectionForeColor = ar.read_pass ? Color.Black : Color.Red;
                }
            }
        }

        private void bgwShow_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            progress.Value = progress.Maximum; //解决个别情况下进度条未走满的问题
            // Reruns once if a refresh was requested while this pass was running.
            if (has_new) ShowAuditRows();
        }

        /// <summary>
        /// Shorthand with no extra data.
        /// </summary>
        public AuditRow AddAudit(Operate operate, string user, Target target, int insNo, string descript)
        {
            return AddAudit(operate, user, target, insNo, descript, "");
        }

        /// <summary>
        /// Shorthand for rows tied to no instrument, using insNo -1, which the grid and instrument
        /// filters treat as none.
        /// </summary>
        public AuditRow AddAudit(Operate operate, string user, Target target, string descript)
        {
            return AddAudit(operate, user, target, -1, descript, "");
        }

        /// <summary>
        /// Appends one row to the shared session list and refreshes if the window is visible. The
        /// row is returned so the caller keeps a reference to it.
        /// </summary>
        public AuditRow AddAudit(Operate operate, string user, Target target, int insNo, string descript, string data)
        {
            AuditRow ar = new AuditRow();
            ar.operate = operate;
            ar.user = user;
            ar.target = target;
            ar.insNo = insNo;
            ar.descript = descript;
            ar.data = data;

            int a = arCurrent.Length;
            Array.Resize<AuditRow>(ref arCurrent, a + 1);
            arCurrent[a] = ar;

            has_new = true;
            ShowAuditRows();
            return ar;
        }

        private void miFile_Click(object sender, EventArgs e)
        {
            if (sender == miFiOpen || sender == btnFiOpen)
            {
                // The dialog is created once and kept, so later openings reuse the same settings
                // and multiple selection.
                if (ofdLog == null)
                {
                    ofdLog = new OpenFileDialog();
                    ofdLog.Title = ResourceStrings.AuditWin.OpenLog;
                    ofdLog.Filter = HardCtrl.HardGlobals.Filter(".log");
                    ofdLog.InitialDirectory = AppUtils.diAudit.FullName;
                    ofdLog.Multiselect = true;
                }

                // Refuses to open files while a refresh is running, because arFile must not change
                // while the worker may be reading it.
                if (bgwShow.IsBusy || ofdLog.ShowDialog() != DialogResult.OK)
                    return;

                for (int a = 0; a < ofdLog.FileNames.Length; a++)
                    OpenFile(ofdLog.FileNames[a]);

                // Switching to the File tab already refreshes through SelectedIndexChanged; the
                // direct call covers the case where File was already selected.
                if (tcAudit.SelectedTab != tpFile) tcAudit.SelectedTab = tpFile;
                else ShowAuditRows();
            }

            if (sender == miFiPreview || sender == btnFiPreview)
            {
                // The report code calls DocuBegin once and then DocuPage for the pages; both read
                // the grid as it is filtered at that moment.
                AppUtils.Report.Preview(User.signGraph, Text, User.name, Target.System, -1, DocuBegin, DocuPage);
            }

            if (sender == miFiPrint || sender == btnFiPrint)
            {
                AppUtils.Report.Print(User.signGraph, Text, User.name, Target.System, -1, DocuBegin, DocuPage);
            }

            if (sender == btnPdfView)
            {
                // Opens the stored PDF for each selected Print row whose data field names a
                // document file; rows without data, or whose file is missing, are skipped.
                for (int a = 0; a < gvAudit.SelectedRows.Count; a++)
                {
                    AuditRow ar = gvAudit.SelectedRows[a].Tag as AuditRow;
                    if (ar != null && ar.operate == Operate.Print && !string.IsNullOrEmpty(ar.data))
                    {
                        string pdfFile = AppUtils.diDocument.FullName + "\\" + ar.data + ".pdf";
                        if (File.Exists(pdfFile))
                            try
                            {
                                // Mono cannot start a document by its name: it goes to the desktop's opener, with the path MONO_IOMAP maps
                                if (Environment.OSVersion.Platform == PlatformID.Unix) Process.Start("xdg-open", "\"" + (File.Exists(pdfFile.Replace('\\', '/')) ? pdfFile.Replace('\\', '/') : pdfFile) + "\"");
                                else Process.Start(pdfFile);
                            }
                            catch (Exception err)
                            {
                                // After a failure the remaining selected rows are not tried.
                                MessageBox.Show(err.Message);
                                return;
                            }
                    }
                }
            }

            // Close does not dispose the window; AuditWin_FormClosing hides it.
            if (sender == miFiExit) Close();
        }

        private void OpenFile(string file)
        {
            // The check compares exact path strings, so the same file reached through a different
            // spelling is loaded again.
            if (Array.IndexOf<string>(files, file) >= 0) return;

            // BaseClamp.Load drives ReadStream on the file; on false, tab title, arFile and files
            // all stay unchanged.
            if (!BaseClamp.Load(new ReadB(ReadStream), file, new string[] { Text, ResourceStrings.AuditWin.Error })) return;

            // The first file adds ":" and later ones ",", so two files named a and b give a title
            // like "File:a,b".
            tpFile.Text += (arFile.Length == 0 ? ":" : ",") + Path.GetFileNameWithoutExtension(file);
            int a = arFile.Length;
            Array.Resize<AuditRow>(ref arFile, a + fars.Length);
            for (int b = 0; b < fars.Length; b++) arFile[a + b] = fars[b];

            HardCtrl.HardGlobals.Append<string>(ref files, file);
        }

        /// <summary>
        /// Reads the block format that SaveToLog writes: an Int32 row count, that many rows, then a
        /// digest string of every byte from the count through the last row. Blocks repeat until the
        /// end of the stream, and rows from all blocks go into one fars array.
        /// </summary>
        private void ReadStream(BinaryReader br)
        {
            fars = new AuditRow[0];
            while (br.BaseStream.Position < br.BaseStream.Length)
            {
                long ps = br.BaseStream.Position;
                int cnt = fars.Length;
                Array.Resize<AuditRow>(ref fars, cnt + br.ReadInt32());
                for (int k = cnt; k < fars.Length; k++)
                {
                    fars[k] = new AuditRow();
                    fars[k].LoadFromFile(br);
                }

                long pe = br.BaseStream.Position;
                // Seeks back to the block start and rereads its bytes, which also leaves the
                // position at the block end before the digest string is read.
                br.BaseStream.Seek(ps, SeekOrigin.Begin);
                byte[] bb = br.ReadBytes((int)(pe - ps));
                string tt0 = md5.Encrypt(bb, true);
                string tt = br.ReadString();
                // The check result applies to every row of this block only, so one changed block
                // marks only its own rows and not the rest of the file.
                bool read_pass = tt == tt0;
                for (int k = cnt; k < fars.Length; k++)
                    fars[k].read_pass = read_pass;
            }
        }

        /// <summary>
        /// Keeps each menu item and its toolbar button in step. The new state is the opposite of
        /// the sender's current Checked value, since neither uses CheckOnClick. ShowAll does not
        /// toggle; it sets every category and instrument filter to checked.
        /// </summary>
        private void miFilter_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem tsi = sender as ToolStripMenuItem;
            ToolStripButton tsb = sender as ToolStripButton;
            if (sender == miFltShowAll)
            {
                for (int a = 0; a < mis.Length; mis[a].Checked = btns[a].Checked = true, a++) ;
                miFltSysInfo.Checked = btnFltSysInfo.Checked = miFltCalib.Checked = btnFltCalib.Checked = miFltChrom.Checked = btnFltChrom.Checked = true;
            }
            else if (sender == miFltSysInfo || sender == btnFltSysInfo)
            {
                if (tsi != null) miFltSysInfo.Checked = btnFltSysInfo.Checked = !tsi.Checked;
                if (tsb != null) miFltSysInfo.Checked = btnFltSysInfo.Checked = !tsb.Checked;
            }
            else if (sender == miFltCalib || sender == btnFltCalib)
            {
                if (tsi != null) miFltCalib.Checked = btnFltCalib.Checked = !tsi.Checked;
                if (tsb != null) miFltCalib.Checked = btnFltCalib.Checked = !tsb.Checked;
            }
            else if (sender == miFltChrom || sender == btnFltChrom)
            {
                if (tsi != null) miFltChrom.Checked = btnFltChrom.Checked = !tsi.Checked;
                if (tsb != null) miFltChrom.Checked = btnFltChrom.Checked = !tsb.Checked;
            }
            else if (tsi != null)
            {
                // Runtime instrument items are found by reference; the matching button takes the
                // same state.
                for (int a = 0; a < mis.Length; a++)
                    if (mis[a] == tsi) { mis[a].Checked = btns[a].Checked = !tsi.Checked; break; }
            }
            else if (tsb != null)
            {
                for (int a = 0; a < btns.Length; a++)
                    if (btns[a] == tsb) { mis[a].Checked = btns[a].Checked = !tsb.Checked; break; }
            }
            else throw new Exception("不可能！");

            ShowAuditRows();

        }

        private void miView_Click(object sender, EventArgs e)
        {
            if (sender == miVwItemsSet || sender == btnVwItemsSet)
            {
                // The menu item's current state drives the toggle whichever control was clicked,
                // so both checks and the panel always agree.
                miVwItemsSet.Checked = btnVwItemsSet.Checked = pnlItemsSet.Visible = !miVwItemsSet.Checked;
            }

            if (sender == miVwTopMost)
            {
                // Only the menu item controls this; the menu check mirrors the form's TopMost
                // value.
                TopMost = (miVwTopMost.Checked = !miVwTopMost.Checked);
            }
        }

        private void miHelp_Click(object sender, EventArgs e)
        {
            AppUtils.ShowHelp(ResourceStrings.Help.DailyAudit);
        }

        /// <summary>
        /// Prepares a print run: it resets the grid cursor, builds column headers scaled to the
        /// report page width, and queues the selected tab's title as the heading. If the headers
        /// are null or anything throws, printing is cancelled.
        /// </summary>
        private void DocuBegin(PrintEventArgs e)
        {
            try
            {
                part = r = 0;
                ghAudit = HardCtrl.GvHeaders.Get(AppUtils.rptStyle.PgWidth, gvAudit, 0);
                strEx = tcAudit.SelectedTab.Text;
                if (ghAudit == null) e.Cancel = true;
            }
            catch { e.Cancel = true; }
        }
        /// <summary>
        /// Prints the heading once and then continues the grid from part and r. A false return from
        /// either PRT call is passed back, and the heading stays queued until _Str succeeds.
        /// </summary>
        private bool DocuPage(Graphics g)
        {
            if (strEx != null)
            {
                if (!PRT._Str(strEx, 1, StringAlignment.Near)) return false;
                strEx = null;
            }

            if (!PRT._Gv(ghAudit, ref part, ref r)) return false;
            return true;
        }

        /// <summary>
        /// Appends the whole session list as one block to a daily file; the name has year and month
        /// each followed by an underscore and the day unpadded. Every call writes all current rows
        /// again, so the file holds as many blocks as calls were made.
        /// </summary>
        public void SaveToLog()
        {
            DateTime now = DateTime.Now;
            string file = AppUtils.diAudit.FullName + "\\" + now.Year.ToString("0_") + now.Month.ToString("0_") + now.Day.ToString() + ".log";
            FileInfo fi = new FileInfo(file);
            FileStream fs = null;
            MemoryStream ms = null;
            BinaryWriter bw0 = null;
            BinaryWriter bw = null;
            try
            {
                ms = new MemoryStream();
                bw0 = new BinaryWriter(ms);
                // The block is first built in memory so that the digest covers exactly the count
                // and row bytes that ReadStream later rereads.
                bw0.Write(arCurrent.Length);
                for (int a = 0; a < arCurrent.Length; a++)
                    arCurrent[a].SaveToFile(bw0);
                byte[] bb = ms.ToArray();

                // OpenOrCreate with a seek to the end appends after any blocks written earlier on
                // the same day.
                fs = fi.Open(FileMode.OpenOrCreate);
                bw = new BinaryWriter(fs);
                bw.Seek(0, SeekOrigin.End);
                bw.Write(bb);
                bw.Write(md5.Encrypt(bb, true));
            }
            finally
            {
                // Everything opened is closed, also when serialization or writing throws; the
                // exception still propagates to the caller.
                if (bw0 != null) bw0.Close();
                if (bw != null) bw.Close();
                if (ms != null) ms.Close();
                if (fs != null) fs.Close();
            }
        }

        /// <summary>
        /// Other close reasons, such as application exit, are not cancelled, but the window is
        /// hidden first in every case.
        /// </summary>
        private void AuditWin_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A user's close only hides the one audit window, so it can be shown again.
            if (e.CloseReason == CloseReason.UserClosing) e.Cancel = true;
            Visible = false;  //逻辑上可不用隐藏，但刷新界面时显示闪烁
        }
    }
}
