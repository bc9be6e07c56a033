/*
 * Builds the About dialog in code: a banner, the name and version labels, a readme tab and a tab
 * listing the .exe and .dll files in the application directory. OnLoad fills the labels and the
 * file list. It also decides whether the installation check can run, based on whether the .chk
 * file exists. The IQ button then rebuilds the list from that file, giving one row and a status
 * per listed file, and shows an overall green or red result.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using BELRARIA.Common;
using HardCtrl;

namespace BELRARIA.Main
{
    /// <summary>
    /// 关于：程序名、版本、版本号（Edition）、说明（ME），以及系统文件列表和按 .chk 文件做的安装验证（IQ）。
    /// .chk 文件每行为“相对路径|大小|版本”。
    /// </summary>
    public class AboutWin : Form
    {
        PictureBox pbBng = new PictureBox();
        Label lbApp = new Label(), lbVersion = new Label(), lbChkFile = new Label(), lbIq = new Label();
        TabControl tcAbout = new TabControl();
        TabPage tpReadme = new TabPage(), tpSysFiles = new TabPage();
        TextBox tbReadme = new TextBox();
        DataGridView gvFiles = new DataGridView();
        Button btnIq = new Button(), btnOK = new Button();
        /// <summary>
        /// Set in OnLoad and read by btnIq_Click. The button is enabled only if the file existed
        /// when the dialog loaded.
        /// </summary>
        string chkFile;

        public AboutWin()
        {
            pbBng.SetBounds(0, 0, 560, 90);
            pbBng.SizeMode = PictureBoxSizeMode.StretchImage;
            pbBng.Image = Images.MainWin.AboutBng;
            lbApp.SetBounds(10, 96, 540, 18);
            lbVersion.SetBounds(10, 116, 540, 18);

            tcAbout.SetBounds(8, 140, 544, 270);
            tbReadme.Multiline = tbReadme.ReadOnly = true;
            tbReadme.ScrollBars = ScrollBars.Vertical;
            tbReadme.Dock = DockStyle.Fill;
            tpReadme.Controls.Add(tbReadme);

            gvFiles.SetBounds(4, 4, 528, 200);
            gvFiles.AllowUserToAddRows = gvFiles.AllowUserToDeleteRows = false;
            gvFiles.ReadOnly = true;
            gvFiles.RowHeadersVisible = false;
            // Five columns match the five header texts and the five values added per row in OnLoad
            // and btnIq_Click.
            gvFiles.ColumnCount = 5;
            lbChkFile.SetBounds(4, 212, 400, 18);
            lbIq.SetBounds(4, 232, 400, 18);
            btnIq.SetBounds(412, 212, 120, 26);
            btnIq.Click += new EventHandler(btnIq_Click);
            tpSysFiles.Controls.AddRange(new Control[] { gvFiles, lbChkFile, lbIq, btnIq });
            tcAbout.TabPages.AddRange(new TabPage[] { tpReadme, tpSysFiles });

            btnOK.SetBounds(462, 416, 90, 26);
            btnOK.DialogResult = DialogResult.OK;
            // Both Enter and Esc trigger OK, whose DialogResult closes the dialog.
            AcceptButton = CancelButton = btnOK;

            ClientSize = new Size(560, 450);
            Controls.AddRange(new Control[] { pbBng, lbApp, lbVersion, tcAbout, btnOK });
            Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            AppUtils.Form_Apply0(this, false);

            Text = ResourceStrings.Common.About;
            tpReadme.Text = ResourceStrings.AboutDlg.Readme;
            tpSysFiles.Text = ResourceStrings.AboutDlg.SysFiles;
            // Normalizes line endings: CRLF first becomes LF, then every LF becomes CRLF. For
            // example, "a\nb\r\nc" becomes "a\r\nb\r\nc", which the multiline TextBox shows as
            // three lines.
            tbReadme.Text = ResourceStrings.AboutDlg.ME.Replace("\r\n", "\n").Replace("\n", "\r\n");
            string[] hts = { ResourceStrings.AboutDlg.Path, ResourceStrings.AboutDlg.Size, ResourceStrings.AboutDlg.Date,
                ResourceStrings.AboutDlg.Version, ResourceStrings.AboutDlg.Status };
            for (int i = 0; i < hts.Length; i++) gvFiles.Columns[i].HeaderText = hts[i];
            gvFiles.Columns[0].Width = 170;
            btnIq.Text = ResourceStrings.AboutDlg.IqTitle;
            btnOK.Text = ResourceStrings.Common.OK;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            lbApp.Text = ResourceStrings.AboutDlg.App + ": " + AppUtils.Title + "  " + AppUtils.company;
            lbVersion.Text = ResourceStrings.AboutDlg.Version + ": " + Assembly.GetExecutingAssembly().GetName().Version +
                "    " + ResourceStrings.MainWin.Edition + ": " + g.Edition;

            // The check file has the executable's base name with ".chk" and sits in
            // AppUtils.DIRECTORY. For example, X.exe gives X.chk.
            chkFile = AppUtils.DIRECTORY + "/" + Path.GetFileNameWithoutExtension(Application.ExecutablePath) + ".chk";
            lbChkFile.Text = ResourceStrings.AboutDlg.ChkFile + " " + (File.Exists(chkFile) ? Path.GetFileName(chkFile) : ResourceStrings.AboutDlg.NoChkFile);
            lbIq.Text = "";
            // Existence is checked only here. If the file disappears later, a click ends in the
            // LoadChkFail message.
            btnIq.Enabled = File.Exists(chkFile);

            // The list is cleared and rebuilt from the directory, which replaces any rows left by
            // an earlier IQ run.
            gvFiles.Rows.Clear();
            DirectoryInfo di = new DirectoryInfo(AppUtils.DIRECTORY);
            foreach (FileInfo fi in di.GetFiles())
            {
                // The extension test is case-insensitive. Other files are skipped, and the Status
                // column stays empty until IQ runs.
                if (fi.Extension.ToLower() != ".exe" && fi.Extension.ToLower() != ".dll") continue;
                gvFiles.Rows.Add(fi.Name, fi.Length, fi.LastWriteTime, version(fi.FullName), "");
            }
        }

        static string version(string file)
        {
            // Returns "" both when the file has no version resource and when reading fails, so IQ
            // compares a missing version as "".
            try { return FileVersionInfo.GetVersionInfo(file).FileVersion ?? ""; }
            catch { return ""; }
        }

        /// <summary>
        /// 安装验证：逐个核对 .chk 中文件的存在、大小和版本
        /// </summary>
        private void btnIq_Click(object sender, EventArgs e)
        {
            string[] lines;
            // If the file can't be read, a message is shown and the current list is left as it is.
            try { lines = File.ReadAllLines(chkFile); }
            catch { MessageBox.Show(ResourceStrings.AboutDlg.LoadChkFail, ResourceStrings.AboutDlg.IqTitle); return; }

            bool pass = true;
            gvFiles.Rows.Clear();
            foreach (string line in lines)
            {
                // Lines with fewer than three fields, such as blank lines, are skipped; fields
                // after the third are ignored.
                string[] ps = line.Split('|');
                if (ps.Length < 3) continue;
                FileInfo fi = new FileInfo(Path.Combine(AppUtils.DIRECTORY, ps[0].Trim()));
                string status = ResourceStrings.AboutDlg.Passed;
                // The first failing check decides the status: missing, then size, then version.
                // Size is compared as a decimal string, so an expected "1024" against an actual
                // 2048 gives Badsize whatever the version says.
                if (!fi.Exists) status = ResourceStrings.AboutDlg.Failed;
                else if (fi.Length.ToString() != ps[1].Trim()) status = ResourceStrings.AboutDlg.Badsize;
                else if (version(fi.FullName) != ps[2].Trim()) status = ResourceStrings.AboutDlg.VerUnmatch;
                // pass stays true only if every checked line passed. A file with no valid lines
                // also leaves it true.
                pass &= status == ResourceStrings.AboutDlg.Passed;
                // A missing file shows empty size and date cells and an empty version.
                gvFiles.Rows.Add(ps[0].Trim(), fi.Exists ? (object)fi.Length : null, fi.Exists ? (object)fi.LastWriteTime : null,
                    fi.Exists ? version(fi.FullName) : "", status);
            }
            lbIq.Text = ResourceStrings.AboutDlg.InstallTest + (pass ? ResourceStrings.AboutDlg.Succeed : ResourceStrings.AboutDlg.Failed);
            lbIq.ForeColor = pass ? Color.Green : Color.Red;
        }
    }
}
