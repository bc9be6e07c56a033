/*
 * Each test runs on the UI thread through OnUi and hands Start a list of steps: conditions that
 * return false until ready, and actions wrapped by Do or Later. The steps drive the main window,
 * the audit window and the dialogs they open, and Start returns the messages shown along the way.
 * Fresh empties the session's audit rows and deletes the Data, Audit and Document folders, so
 * counts of rows, logs and PDFs start from zero. Afterwards the tests check what the steps left
 * behind: the audit log's layout and checksum, the saved report style, the PDF copies and the
 * printed page images.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BELRARIA.Audit;
using BELRARIA.Common;
using BELRARIA.Main;
using BELRARIA.Report;
using Xunit;
using static Tests.Shell.ShellTests;

namespace Tests.Report
{
    /// <summary>
    /// Audit trail, report style, print/preview with the PDF copy, and the demo watermark, each run
    /// through Program.Main on the shell tests' UI thread while their timer script drives the windows.
    /// Printing needs a CUPS printer (the code cancels a run without a valid one).
    /// </summary>
    public class ReportTests
    {
        const BindingFlags All = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
        static void Fresh()
        {
            // Empties the session's audit rows. A new audit window is made only when the main
            // window exists.
            AuditWin.arCurrent = new AuditRow[0];
            if (Win != null) NewAuditWin();
            // Removes earlier logs, styles and PDFs, so Single and the counts below find only this
            // test's files.
            foreach (string d in new[] { "Data", "Audit", "Document" })
                if (Directory.Exists(Path.Combine(Dir, d))) Directory.Delete(Path.Combine(Dir, d), true);
        }
        /// <summary>
        /// The step is done once the target form is open. If a login dialog is in the way, it is
        /// confirmed with OK first.
        /// </summary>
        static Func<bool> LoginTo(string button, string form)
        {
            return () =>
            {
                if (Open("LoginDlg") != null) ((Button)F(Open("LoginDlg"), "btnOK")).PerformClick();
                else if (Open(form) == null) return false;
                return Open(form) != null;
            };
        }
        /// <summary>
        /// Clicks the named toolbar item of the owner found at the time the step runs, so an owner
        /// created later is still found.
        /// </summary>
        static Func<bool> Click(Func<object> owner, string name) { return Later(() => ((ToolStripItem)F(owner(), name)).PerformClick()); }
        /// <summary>Mono's file dialog of the given dialog object: names typed into its file-name box, then Open/Save.</summary>
        static Func<bool> FileDialogPick(Func<FileDialog> dlg, string names)
        {
            // Reaches the Mono dialog's private form, file name box and Open/Save button. The step
            // waits until the form is visible, then types the names and confirms.
            return () =>
            {
                FileDialog d = dlg();
                Form f = d == null ? null : (Form)typeof(FileDialog).GetField("form", All).GetValue(d);
                if (f == null || !f.Visible) return false;
                ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", All).GetValue(d)).Text = names;
                ((Button)typeof(FileDialog).GetField("openSaveButton", All).GetValue(d)).PerformClick();
                return true;
            };
        }
        static AuditWin Audit { get { return MainWin.winAudit; } }
        static DataGridView Grid { get { return (DataGridView)F(Audit, "gvAudit"); } }
        static Func<bool> Rows(int n)
        {
            // Ready when the background loader is idle, the grid has n rows and every row carries
            // its AuditRow in Tag.
            return () => !((System.ComponentModel.BackgroundWorker)F(Audit, "bgwShow")).IsBusy && Grid.RowCount == n
                && Grid.Rows.Cast<DataGridViewRow>().All(r => r.Tag != null);
        }
        /// <summary>
        /// Counts near-cyan pixels (red below 60, green and blue above 200) between y0 and y1. Only
        /// every second row and column is sampled, so the count is about a quarter of the actual
        /// number.
        /// </summary>
        static int Cyan(Bitmap b, int y0, int y1)
        {
            int n = 0;
            for (int y = y0; y < y1; y += 2)
                for (int x = 0; x < b.Width; x += 2)
                {
                    Color c = b.GetPixel(x, y);
                    if (c.R < 60 && c.G > 200 && c.B > 200) n++;
                }
            return n;
        }

        [Fact]
        public void Audit_CurrentFilters_SavedWithChecksum_LogsOpened_FailingChunkMarked()
        {
            OnUi(() =>
            {
                Fresh();
                string log = null;
                // The first audit window shows one row, its own opening entry, before five more
                // are added.
                Start(Shown(), Click(() => Win, "btnAudit"), LoginTo("btnAudit", "AuditWin"), Rows(1),
                    Do(() =>
                    {
                        Assert.Equal(Operate.wOpen, ((AuditRow)Grid.Rows[0].Tag).operate);
                        // what ConfigDlg, AccountDlg, InstruWin, ChmGnlWin and CalGnlWin add
                        Audit.AddAudit(Operate.Config, "Admin", Target.System, "config");
                        Audit.AddAudit(Operate.User, "Admin", Target.System, "account");
                        Audit.AddAudit(Operate.wOpen, "Admin", Target.Instru, 1, "instrument 2");
                        Audit.AddAudit(Operate.OpenFile, "Admin", Target.Chrom, "chrom");
                        Audit.AddAudit(Operate.SaveFile, "Admin", Target.CalGnl, "calib");
                    }),
                    Rows(6), Click(() => Audit, "btnFltSysInfo"), Rows(3),
                    Later(() => ((ToolStripButton[])F(Audit, "btns"))[1].PerformClick()), Rows(2),
                    Click(() => Audit, "btnFltChrom"), Rows(1),
                    Do(() => Assert.Equal("calib", ((AuditRow)Grid.Rows[0].Tag).descript)),
                    Click(() => Audit, "miFltShowAll"), Rows(6),
                    Do(() => { ((CheckBox)F(Audit, "cbConfig")).Checked = false; Call(Audit, "cbOptions_Click", null, EventArgs.Empty); }),
                    Rows(5),
                    Do(() => Assert.DoesNotContain(Grid.Rows.Cast<DataGridViewRow>(), r => ((AuditRow)r.Tag).descript == "config")),
                    Do(() => { ((CheckBox)F(Audit, "cbConfig")).Checked = true; Call(Audit, "cbOptions_Click", null, EventArgs.Empty); }),
                    Rows(6), Do(() => Win.Close()));

                // one chunk: count, rows, then md5 of count and rows
                log = Directory.GetFiles(Path.Combine(Dir, "Audit"), "*.log").Single();
                // The log is named year_month_day from today's date, without zero padding.
                DateTime now = DateTime.Now;
                Assert.EndsWith(now.Year + "_" + now.Month + "_" + now.Day + ".log", log);
                byte[] b = File.ReadAllBytes(log);
                // The first four bytes hold the row count, 7.
                Assert.Equal(7, BitConverter.ToInt32(b, 0));
                // The last 32 bytes are ASCII text equal to the md5 string of every byte before
                // the final 33. The byte in between is not covered by the checksum.
                Assert.Equal(global::SysVI.md5.Encrypt(b.Take(b.Length - 33).ToArray(), true), System.Text.Encoding.ASCII.GetString(b, b.Length - 32, 32));
                // a copy with one byte of its rows changed fails its checksum
                b[12] ^= 1;
                // The copy sits beside the real log under another day's name, so both can be
                // picked together.
                string bad = Path.Combine(Path.GetDirectoryName(log), "2000_1_1.log");
                File.WriteAllBytes(bad, b);
                AuditWin.arCurrent = new AuditRow[0];   // a new process starts with an empty session
                // The fresh audit window starts with only its own opening row.
                NewAuditWin();

                // Opening both files in one pick switches to the file tab and gives 14 rows, 7
                // from each log.
                Start(Shown(), Click(() => Win, "btnAudit"), LoginTo("btnAudit", "AuditWin"), Rows(1),
                    Click(() => Audit, "btnFiOpen"),
                    FileDialogPick(() => (FileDialog)F(Audit, "ofdLog"), "\"" + Path.GetFileName(log) + "\" \"2000_1_1.log\""),
                    () => ((TabControl)F(Audit, "tcAudit")).SelectedTab == F(Audit, "tpFile"), Rows(14),
                    Do(() =>
                    {
                        int clmTime = ((DataGridViewColumn)F(Audit, "clmTime")).Index;
                        DataGridViewRow[] rows = Grid.Rows.Cast<DataGridViewRow>().ToArray();
                        // Rows from the damaged file fail their check and show their time in red,
                        // while rows from the good file pass and show it in black. The instrument
                        // entry keeps insNo 1.
                        Assert.Equal(7, rows.Count(r => !((AuditRow)r.Tag).read_pass && r.Cells[clmTime].Style.ForeColor == Color.Red));
                        Assert.Equal(7, rows.Count(r => ((AuditRow)r.Tag).read_pass && r.Cells[clmTime].Style.ForeColor == Color.Black));
                        Assert.Contains(rows, r => ((AuditRow)r.Tag).descript == "instrument 2" && ((AuditRow)r.Tag).insNo == 1);
                    }),
                    Do(() => Win.Close()));
            });
        }

        [Fact]
        public void ReportStyle_FontsMarginsLogoItems_SavedAndLoaded_DamagedFileRefused()
        {
            OnUi(() =>
            {
                Fresh();
                // The style is saved to mine.sty, and bad.sty is written as a three-byte file that
                // cannot be read as a style.
                string sty = Path.Combine(Dir, "Data", "mine.sty"), bad = Path.Combine(Dir, "Data", "bad.sty");
                Form dlg = null;
                Func<string, object> C = n => F(dlg, n);
                // msgs collects the messages shown during the run, and is later searched for the
                // damaged file's path.
                List<string> msgs = Start(Shown(), Click(() => Win, "btnRptStyle"), () => (dlg = Open("RptStyleDlg")) != null,
                    Do(() =>
                    {
                        ((FontButton)C("fbtnTitle")).SetFontColor(new Font(FontFamily.GenericSerif, 20, FontStyle.Bold), Color.Blue);
                        ((NumericUpDown)C("nudLeft")).Value = 50;
                        ((TextBox)C("tbPattern")).Tag = "/x/logo.jpg";
                        ((TextBox)C("tbPattern")).Text = "logo.jpg";
                        ((CheckBox)C("cbChmGraph")).Checked = false;
                        ((CheckBox)C("cbPerform")).Checked = true;
                        ((CheckBox)C("cbChmGraph")).Checked = true;
                        // The chart is unchecked, performance checked, then the chart checked
                        // again. The saved list keeps that order, cbPeakRlt, cbPerform,
                        // cbChmGraph, and the logo keeps its full path from tbPattern's Tag.
                        File.WriteAllBytes(bad, new byte[] { 1, 2, 3 });
                    }),
                    Later(() => ((Button)C("btnSaveas")).PerformClick()),
                    FileDialogPick(() => (FileDialog)C("sfdRptStyle"), sty),
                    () => File.Exists(sty),
                    Do(() =>
                    {
                        // Save as puts the file path in the dialog's title, and New brings the
                        // left margin back to 80.
                        Assert.Equal(sty, dlg.Text);
                        ((Button)C("btnNew")).PerformClick();
                        Assert.Equal(80, ((NumericUpDown)C("nudLeft")).Value);
                    }),
                    Later(() => ((Button)C("btnOpen")).PerformClick()),
                    FileDialogPick(() => (FileDialog)C("ofdRptStyle"), sty),
                    () => ((NumericUpDown)C("nudLeft")).Value == 50,
                    Do(() =>
                    {
                        // Opening the file restores the font size, the colour (compared as ARGB)
                        // and the logo's file name.
                        Assert.Equal(20, ((FontButton)C("fbtnTitle")).Font.Size);
                        Assert.Equal(Color.Blue.ToArgb(), ((FontButton)C("fbtnTitle")).ForeColor.ToArgb());
                        Assert.Equal("logo.jpg", ((TextBox)C("tbPattern")).Text);
                        ((NumericUpDown)C("nudLeft")).Value = 60;
                    }),
                    // a damaged file is refused with a message and changes nothing
                    Later(() => ((Button)C("btnOpen")).PerformClick()),
                    FileDialogPick(() => (FileDialog)C("ofdRptStyle"), bad),
                    () => dlg.Text == bad,
                    Do(() => Assert.Equal(60, ((NumericUpDown)C("nudLeft")).Value)),
                    Do(() => ((Button)C("btnOK")).PerformClick()),
                    () => Open("RptStyleDlg") == null,
                    Do(() => Win.Close()));
                // The refusal shows a message naming the file, and the margin of 60 set before it
                // stays. OK then stores that margin in AppUtils.rptStyle.
                Assert.Contains(msgs, m => m.Contains(bad));
                RptStyle st = AppUtils.rptStyle;
                Assert.True(st.mgLeft == 60 && st.titleFont.Size == 20 && st.titleFont.Bold && st.pattern == "/x/logo.jpg");
                Assert.Equal(new[] { "cbPeakRlt", "cbPerform", "cbChmGraph" }, st.chrom);
            });
        }

        [Fact]
        public void TwoPreviewsInARow_EachKeepsItsPdfAndAuditRow_PageAreaIsThePaperLessTheMargins()
        {
            OnUi(() =>
            {
                Fresh();
                // Without a valid printer the code cancels the run, so the test stops here with a
                // message.
                Assert.True(new PrinterSettings().IsValid, "the preview needs a CUPS printer (see .ci/run)");
                DateTime shown = DateTime.MinValue;
                Func<bool> preview = () =>
                {
                    // closed once it shows the pages, as a user would
                    PrintPreviewDialog p = (PrintPreviewDialog)Open("PrintPreviewDialog");
                    // The preview has rendered its pages once page_infos is set.
                    if (p == null || F(p.PrintPreviewControl, "page_infos") == null) return false;
                    p.Close();
                    shown = DateTime.Now;
                    return true;
                };
                // Margins of 150, 50, 200 and 100 are set before printing, so the page area
                // becomes the paper width less 200 and its height less 300.
                Start(Shown(), Do(() => { RptStyle rs = AppUtils.rptStyle; rs.mgLeft = 150; rs.mgRight = 50; rs.mgTop = 200; rs.mgBottom = 100; }),
                    Click(() => Win, "btnAudit"), LoginTo("btnAudit", "AuditWin"), Rows(1),
                    Click(() => Audit, "btnFiPreview"), preview, () => Open("PrintPreviewDialog") == null,
                    // the copy is named by the second
                    () => DateTime.Now - shown > TimeSpan.FromSeconds(1.2),
                    Click(() => Audit, "btnFiPreview"), preview, () => Open("PrintPreviewDialog") == null,
                    Do(() => Win.Close()));
                // Each preview adds a Print audit row and a PDF. The 1.2 s gap keeps the second
                // copy's name distinct from the first.
                Assert.Equal(2, AuditWin.arCurrent.Count(a => a.operate == Operate.Print));
                Assert.Equal(2, Directory.GetFiles(Path.Combine(Dir, "Document"), "*.pdf").Length);
                // For example, a paper 850 wide gives PRT.WIDTH 850 − 150 − 50 = 650.
                PaperSize paper = ((PrintDocument)F(AppUtils.Rpt, "prvDocu")).DefaultPageSettings.PaperSize;
                Assert.Equal(paper.Width - 150 - 50, PRT.WIDTH);
                Assert.Equal(paper.Height - 200 - 100, PRT.HEIGHT);
            });
        }

        /// <summary>
        /// The page images of the last print, read from the report object.
        /// </summary>
        static Image[] Printed { get { return (Image[])F(AppUtils.Rpt, "imgs_print"); } }
        // the PDF copy an audit Print row names (without MONO_IOMAP the '\' stays in the file name)
        static string Pdf(AuditRow ar) { return Directory.GetFiles(Path.Combine(Dir, "Document"), "*.pdf").Single(p => Path.GetFileName(p).TrimStart('\\') == ar.data + ".pdf"); }
        /// <summary>
        /// Opens the PDF in import mode only to count its pages, then closes it.
        /// </summary>
        static int PdfPages(string file) { using (PdfSharp.Pdf.PdfDocument d = PdfSharp.Pdf.IO.PdfReader.Open(file, PdfSharp.Pdf.IO.PdfDocumentOpenMode.Import)) return d.PageCount; }

        [Fact]
        public void AuditPreviewAndPrint_PdfCopyLogged_PdfViewOpensIt_DemoWatermarkOnEveryPage()
        {
            OnUi(() =>
            {
                Fresh();
                Assert.True(new PrinterSettings().IsValid, "printing needs a CUPS printer (see .ci/run)");
                // a desktop opener stand-in that notes the file it is given, and a green logo
                string bin = Path.Combine(Path.GetTempPath(), "rptview" + Guid.NewGuid().ToString("N")), opened = Path.Combine(bin, "opened.txt");
                Directory.CreateDirectory(bin);
                File.WriteAllText(Path.Combine(bin, "xdg-open"), "#!/bin/sh\nprintf '%s' \"$1\" > '" + opened + "'\n");
                // The script has to be executable for PATH lookup to run it.
                System.Diagnostics.Process.Start("chmod", "+x '" + Path.Combine(bin, "xdg-open") + "'").WaitForExit();
                string logo = Path.Combine(bin, "logo.jpg");
                using (Bitmap b = new Bitmap(60, 20)) { using (Graphics g = Graphics.FromImage(b)) g.Clear(Color.Lime); b.Save(logo, System.Drawing.Imaging.ImageFormat.Jpeg); }
                string path = Environment.GetEnvironmentVariable("PATH");
                // The PATH change lasts until the finally block puts it back.
                Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
                PreviewPageInfo[] pages = null;
                string pdf = null;
                try
                {
                    // The logo is set before printing, and 100 extra rows make the audit list run
                    // to at least two pages.
                    Start(Shown(), Do(() => AppUtils.rptStyle.pattern = logo),
                        Click(() => Win, "btnAudit"), LoginTo("btnAudit", "AuditWin"), Rows(1),
                        Do(() => { for (int i = 0; i < 100; i++) Audit.AddAudit(Operate.Config, "Admin", Target.System, "entry " + i); }),
                        Rows(101), Click(() => Audit, "btnFiPreview"),
                        () =>
                        {
                            PrintPreviewControl pc = ((PrintPreviewDialog)F(AppUtils.Rpt, "dlgPreview")).PrintPreviewControl;
                            // The preview control's page array is taken from its first field of
                            // type PreviewPageInfo[], whatever that field is named.
                            pages = (PreviewPageInfo[])typeof(PrintPreviewControl).GetFields(All).First(x => x.FieldType == typeof(PreviewPageInfo[])).GetValue(pc);
                            return pages != null && pages.Length > 0;
                        },
                        Do(() =>
                        {
                            // the preview keeps its PDF copy and audit row too
                            Assert.True(pages.Length >= 2);
                            Assert.Equal(Operate.Print, AuditWin.arCurrent.Last().operate);
                            // The preview already logs a Print row whose data names the PDF, and
                            // that PDF has as many pages as the preview.
                            Assert.Equal(pages.Length, PdfPages(Pdf(AuditWin.arCurrent.Last())));
                            ((Form)F(AppUtils.Rpt, "dlgPreview")).Close();
                        }),
                        () => Open("PrintPreviewDialog") == null,
                        Click(() => Audit, "btnFiPrint"),
                        () =>
                        {
                            // The print dialog is a visible modal DialogForm, and its accept
                            // button confirms the print.
                            Form d = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.Modal && f.GetType().Name == "DialogForm");
                            if (d != null) d.AcceptButton.PerformClick();
                            return d != null;
                        },
                        () => AuditWin.arCurrent.Count(a => a.operate == Operate.Print) == 2,
                        Do(() =>
                        {
                            // The second Print row names the printed PDF. After it the grid holds
                            // 103 rows: the 101 shown before plus the two Print rows.
                            pdf = Pdf(AuditWin.arCurrent.Last());
                            Assert.Equal(pages.Length, Printed.Length);
                            // without a key (the stand-in reports none, and nothing sets the module around the
                            // check) every page carries the demo word in each third of its height
                            Assert.False(global::HardCtrl.g.HasModule);
                            foreach (Bitmap p in Printed)
                                for (int band = 0; band < 3; band++)
                                {
                                    // Each page's area is split into three bands from the top
                                    // margin, and each band must contain more than 100 sampled
                                    // cyan pixels. For example, with mgTop 80 and HEIGHT 900 the
                                    // bands start at 80, 380 and 680.
                                    int y0 = AppUtils.rptStyle.mgTop + band * PRT.HEIGHT / 3;
                                    Assert.True(Cyan(p, y0, y0 + PRT.HEIGHT / 3) > 100, "band " + band);
                                }
                            Assert.Equal(pages.Length, PdfPages(pdf));
                            // the logo stands in the header of the page
                            Bitmap p0 = (Bitmap)Printed[0];
                            int green = 0;
                            // The top quarter of the first page is scanned pixel by pixel for lime
                            // pixels from the logo, and more than 500 must be found.
                            for (int y = 0; y < p0.Height / 4; y++)
                                for (int x = 0; x < p0.Width; x++) { Color c = p0.GetPixel(x, y); if (c.G > 200 && c.R < 80 && c.B < 80) green++; }
                            Assert.True(green > 500, "logo pixels: " + green);
                        }),
                        Rows(103),
                        Do(() => { Grid.ClearSelection(); Grid.Rows[0].Selected = true; }),
                        Click(() => Audit, "btnPdfView"),
                        () => File.Exists(opened) && File.ReadAllText(opened).Trim().EndsWith(".pdf"),
                        Do(() => Assert.Equal(Path.GetFileName(pdf).TrimStart('\\'), Path.GetFileName(File.ReadAllText(opened).Trim()).TrimStart('\\'))),
                        Do(() => Win.Close()));
                }
                finally
                {
                    // PATH and the logo are restored and the folder removed even when a step
                    // fails.
                    Environment.SetEnvironmentVariable("PATH", path);
                    AppUtils.rptStyle.pattern = "";
                    Directory.Delete(bin, true);
                }
            });
        }
    }
}
