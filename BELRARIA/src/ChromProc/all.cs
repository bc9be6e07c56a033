/*
 * Provides three Windows Forms dialogs: an export dialog that saves a chromatogram's processing
 * data to a ".cp" file, a login dialog that checks a password and access rights, and a splash
 * screen with an animated banner. The export dialog fills its file name from the chromatogram and
 * writes the file only when OK is chosen. The login dialog's user list must be filled with
 * RefreshUserList before ShowDialog, which stores the object being accessed so the OK handler can
 * check the matching right. The splash form redraws its banner on every timer tick.
 */
namespace BELRARIA.ChromProc
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using SysVI;
    using BELRARIA.Common;
    using BELRARIA.Data;

    /// <summary>
    /// Export dialog whose three option boxes are created checked and disabled, so every export
    /// carries all three and the user can only change the file name.
    /// </summary>
    public class ChromProcDlg : Form
    {
        private IContainer components = null;
        private Button btnOK;
        private Button btnCancel;
        private CheckBox cbManuInteg;
        private CheckBox cbPeakRlt;
        private CheckBox cbPerform;
        private Label lbFile;
        private TextBox tbFile;
        private Label label2;

        public ChromProcDlg()
        {
            this.InitializeComponent();
            AppUtils.Form_Apply0(this, false);
            this.Text = ResourceStrings.ChmGnlWin.Export + ResourceStrings.General.Set;
            this.lbFile.Text = ResourceStrings.Common.File + ":";
            // Shows the extension in upper case (".CP"), while the saved file gets the lower-case
            // ".cp".
            this.label2.Text = ".cp".ToUpper();
            this.cbManuInteg.Text = ResourceStrings.ChmGnlWin.Integ;
            this.cbPeakRlt.Text = ResourceStrings.ChmGnlWin.PeakRlt;
            this.cbPerform.Text = ResourceStrings.ChmGnlWin.Perform;
            this.btnOK.Text = ResourceStrings.Common.OK;
            this.btnCancel.Text = ResourceStrings.Common.Cancel;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.cbManuInteg = new CheckBox();
            this.cbPeakRlt = new CheckBox();
            this.cbPerform = new CheckBox();
            this.lbFile = new Label();
            this.tbFile = new TextBox();
            this.label2 = new Label();
            base.SuspendLayout();
            this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(0x31, 0x6f);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(80, 0x18);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(0xa7, 0x6f);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(80, 0x18);
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.cbManuInteg.AutoSize = true;
            this.cbManuInteg.Checked = true;
            this.cbManuInteg.CheckState = CheckState.Checked;
            this.cbManuInteg.Enabled = false;
            this.cbManuInteg.Location = new Point(10, 0x2a);
            this.cbManuInteg.Name = "cbManuInteg";
            this.cbManuInteg.Size = new Size(0x55, 0x12);
            this.cbManuInteg.TabIndex = 1;
            this.cbManuInteg.Text = "ManuInteg";
            this.cbManuInteg.UseVisualStyleBackColor = true;
            this.cbPeakRlt.AutoSize = true;
            this.cbPeakRlt.Checked = true;
            this.cbPeakRlt.CheckState = CheckState.Checked;
            this.cbPeakRlt.Enabled = false;
            this.cbPeakRlt.Location = new Point(10, 0x3d);
            this.cbPeakRlt.Name = "cbPeakRlt";
            this.cbPeakRlt.Size = new Size(0x42, 0x12);
            this.cbPeakRlt.TabIndex = 1;
            this.cbPeakRlt.Text = "PeakRlt";
            this.cbPeakRlt.UseVisualStyleBackColor = true;
            this.cbPerform.AutoSize = true;
            this.cbPerform.Checked = true;
            this.cbPerform.CheckState = CheckState.Checked;
            this.cbPerform.Enabled = false;
            this.cbPerform.Location = new Point(10, 80);
            this.cbPerform.Name = "cbPerform";
            this.cbPerform.Size = new Size(0x45, 0x12);
            this.cbPerform.TabIndex = 1;
            this.cbPerform.Text = "Perform";
            this.cbPerform.UseVisualStyleBackColor = true;
            this.lbFile.AutoSize = true;
            this.lbFile.Location = new Point(10, 12);
            this.lbFile.Name = "lbFile";
            this.lbFile.Size = new Size(0x18, 14);
            this.lbFile.TabIndex = 3;
            this.lbFile.Text = "File";
            this.tbFile.Location = new Point(0x31, 7);
            this.tbFile.Name = "tbFile";
            this.tbFile.Size = new Size(0xcc, 0x16);
            this.tbFile.TabIndex = 4;
            this.label2.AutoSize = true;
            this.label2.Location = new Point(0xfc, 11);
            this.label2.Name = "label2";
            this.label2.Size = new Size(0x18, 14);
            this.label2.TabIndex = 5;
            this.label2.Text = ".cp";
            base.AutoScaleDimensions = new SizeF(7f, 14f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0x126, 0x90);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.tbFile);
            base.Controls.Add(this.lbFile);
            base.Controls.Add(this.cbPerform);
            base.Controls.Add(this.cbPeakRlt);
            base.Controls.Add(this.cbManuInteg);
            base.Controls.Add(this.btnCancel);
            base.Controls.Add(this.btnOK);
            base.Font = new Font("Tahoma", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.Name = "ChromProcDlg";
            this.Text = "ChromProcDlg";
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// Pre-fills the name box with the chromatogram's file name minus its extension; after OK,
        /// the processing data is written through a WriteB delegate bound to chrom.tpProc.Save.
        /// </summary>
        public DialogResult ShowDialog(Chrom chrom)
        {
            this.tbFile.Text = Path.GetFileNameWithoutExtension(chrom.fullName);
            DialogResult dialogResult = base.ShowDialog();
            if (dialogResult == DialogResult.OK)
            {
                // The name is taken as typed, so "run1" becomes "run1.cp" directly inside the
                // AppUtils.diExport folder.
                BaseClamp.Save(new WriteB(chrom.tpProc.Save), AppUtils.diExport.FullName + "/" + this.tbFile.Text + ".cp");
            }
            return dialogResult;
        }
    }
}


namespace BELRARIA.Account
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using BELRARIA.Audit;
    using BELRARIA.Calib;
    using BELRARIA.ChromProc;
    using BELRARIA.Common;
    using BELRARIA.Config;

    /// <summary>
    /// Login dialog. RefreshUserList must run before ShowDialog so the combo box holds User
    /// objects.
    /// </summary>
    public class LoginDlg : Form
    {
        /// <summary>
        /// Holds the target being opened. It is either a window or dialog instance checked by type,
        /// or an int index into the user's access array.
        /// </summary>
        private object access;
        private IContainer components;
        private Label lbUser;
        private ComboBox cbUser;
        private Label lbPasskey;
        private TextBox tbPasskey;
        private Button btnOK;
        private Button btnCancel;

        public LoginDlg()
        {
            this.InitializeComponent();
            AppUtils.Form_Apply0(this, false);
            this.Text = ResourceStrings.AccountDlg.Login;
            this.lbUser.Text = ResourceStrings.AccountDlg.UiName;
            this.lbPasskey.Text = ResourceStrings.AccountDlg.Pass;
            this.btnOK.Text = ResourceStrings.Common.OK;
            this.btnCancel.Text = ResourceStrings.Common.Cancel;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            User selectedItem = this.cbUser.SelectedItem as User;
            if (selectedItem == null)
            {
                MessageBox.Show(ResourceStrings.AccountDlg.NoUser, base.Text);
            }
            else if (selectedItem.PassOK(this.tbPasskey.Text))
            {
                bool denied = false;
                // Each clause passes unless access is that type and the user lacks the matching
                // flag. For example, a ConfigDlg target with arConfig false makes permitted false.
                bool permitted = (!(this.access is AccountDlg) || selectedItem.arAccount)
                    && (!(this.access is ConfigDlg) || selectedItem.arConfig)
                    && (!(this.access is AuditWin) || selectedItem.arAudit)
                    && (!(this.access is CalGnlWin) || selectedItem.arCalib)
                    && (!(this.access is ChmGnlWin) || selectedItem.arChrom);
                if (!permitted)
                {
                    denied = true;
                }
                // An int target is used as an index into selectedItem.access, so it must be within
                // that array's bounds.
                if ((this.access is int) && !selectedItem.access[(int)this.access])
                {
                    denied = true;
                }
                if (!denied)
                {
                    // btnOK has no DialogResult of its own, so the dialog closes only here. After
                    // a wrong password or missing right, it stays open.
                    base.DialogResult = DialogResult.OK;
                    selectedItem.dtLastLogin = DateTime.Now;
                }
                else
                {
                    MessageBox.Show(ResourceStrings.AccountDlg.NoRight, base.Text);
                }
            }
            else
            {
                MessageBox.Show(ResourceStrings.AccountDlg.PassWrong, base.Text);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lbUser = new Label();
            this.cbUser = new ComboBox();
            this.lbPasskey = new Label();
            this.tbPasskey = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            base.SuspendLayout();
            this.lbUser.AutoSize = true;
            this.lbUser.Location = new Point(13, 12);
            this.lbUser.Name = "lbUser";
            this.lbUser.Size = new Size(0x1f, 14);
            this.lbUser.TabIndex = 0;
            this.lbUser.Text = "User";
            this.cbUser.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbUser.FormattingEnabled = true;
            this.cbUser.Location = new Point(0x45, 8);
            this.cbUser.Name = "cbUser";
            this.cbUser.Size = new Size(0x80, 0x16);
            this.cbUser.TabIndex = 1;
            this.lbPasskey.AutoSize = true;
            this.lbPasskey.Location = new Point(13, 0x25);
            this.lbPasskey.Name = "lbPasskey";
            this.lbPasskey.Size = new Size(0x31, 14);
            this.lbPasskey.TabIndex = 2;
            this.lbPasskey.Text = "Passkey";
            this.tbPasskey.Location = new Point(0x45, 0x21);
            this.tbPasskey.Name = "tbPasskey";
            this.tbPasskey.PasswordChar = '*';
            this.tbPasskey.Size = new Size(0x80, 0x16);
            this.tbPasskey.TabIndex = 3;
            this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOK.Location = new Point(0x10, 0x3d);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(80, 0x18);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(0x75, 0x3d);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(80, 0x18);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            base.AutoScaleDimensions = new SizeF(7f, 14f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0xd4, 0x5b);
            base.Controls.Add(this.btnCancel);
            base.Controls.Add(this.btnOK);
            base.Controls.Add(this.tbPasskey);
            base.Controls.Add(this.lbPasskey);
            base.Controls.Add(this.cbUser);
            base.Controls.Add(this.lbUser);
            base.Font = new Font("Tahoma", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.Name = "LoginDlg";
            this.Text = "LoginDlg";
            base.Load += new EventHandler(this.LoginDlg_Load);
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        private void LoginDlg_Load(object sender, EventArgs e)
        {
            // Clears any passkey left in the box before the form is shown.
            this.tbPasskey.Text = "";
        }

        /// <summary>
        /// Returns the logged-in user after loading it with LoadWi, or null on Cancel or close.
        /// </summary>
        public User ShowDialog(object access)
        {
            this.access = access;
            if (base.ShowDialog() == DialogResult.OK)
            {
                User selectedItem = this.cbUser.SelectedItem as User;
                selectedItem.LoadWi();
                return selectedItem;
            }
            return null;
        }

        public void RefreshUserList()
        {
            this.cbUser.Items.Clear();
            for (int i = 0; i < AccountDlg.users.Length; i++)
            {
                this.cbUser.Items.Add(AccountDlg.users[i]);
            }
            // Needs at least one entry in AccountDlg.users. With an empty list, setting index 0
            // throws.
            this.cbUser.SelectedIndex = 0;
        }
    }
}


namespace BELRARIA.Main
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using BELRARIA.Common;

    /// <summary>
    /// Borderless, centred splash screen. Its size follows the loaded background image, and it
    /// falls back to the designer size when the image is null.
    /// </summary>
    public class SplashForm : Form
    {
        public string BannerText = "*** RST *** ";
        private IContainer components = null;
        private System.Windows.Forms.Timer tmr;

        public SplashForm()
        {
            this.InitializeComponent();
            base.BackgroundImage = Imgs.LoadImage("SysApply/splash", false);
            if (base.BackgroundImage != null)
            {
                base.ClientSize = base.BackgroundImage.Size;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// This hides Form.Hide rather than overriding it. Only calls made through a SplashForm
        /// reference stop the timer.
        /// </summary>
        public void Hide()
        {
            this.tmr.Stop();
            base.Hide();
        }

        /// <summary>
        /// The timer is enabled here, so ticks begin at construction, before Show is called.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.tmr = new System.Windows.Forms.Timer(this.components);
            base.SuspendLayout();
            this.tmr.Enabled = true;
            this.tmr.Tick += new EventHandler(this.tmr_Tick);
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0x11c, 0x106);
            base.FormBorderStyle = FormBorderStyle.None;
            this.Name = "SplashForm";
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "SplashForm";
            base.Paint += new PaintEventHandler(this.SplashForm_Paint);
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Like Hide, this hides Form.Show. It starts the timer after the form becomes visible.
        /// </summary>
        public void Show()
        {
            base.Show();
            this.tmr.Start();
        }

        private void SplashForm_Paint(object sender, PaintEventArgs e)
        {
            Graphics graphics = e.Graphics;
            graphics.DrawString(this.BannerText, this.Font, Brushes.Blue, 10f, 10f);
        }

        private void tmr_Tick(object sender, EventArgs e)
        {
            // Each tick appends " !" and forces a repaint, so the drawn banner grows by one mark
            // per tick for as long as the timer runs.
            this.BannerText = this.BannerText + " !";
            base.Invalidate();
        }
    }
}
