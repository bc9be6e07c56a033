/*
 * MainWin is the main form. The constructor applies localized text, icons and version-specific
 * branding, creates a first instrument panel and registers three callbacks with BaseHC. On Load,
 * account and configuration data are read and Apply_Config builds one InstruPanel per configured
 * instrument, laying them out side by side with AdjustWH. The left toolbar buttons all route
 * through btnLeftBtns_Click; the account and configuration dialogs open only after allInsClosed
 * passes and a login. Closing is refused while any instrument is sampling; otherwise instrument
 * windows are closed, configuration is saved and a close entry is written to the audit log.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using BELRARIA.Instrument;
using BELRARIA.Config;
using BELRARIA.Account;

using BELRARIA.Audit;
using BELRARIA.Calib;
using BELRARIA.Common;
using BELRARIA.ChromProc;
using BELRARIA.Report;
using HardCtrl;

namespace BELRARIA.Main
{
    public partial class MainWin : Form
    {
        /// <summary>
        /// Holds one panel per configured instrument. It starts with length 1 and is resized by
        /// Apply_Config; AdjustWH reads every element, so each slot must be non-null before it
        /// runs.
        /// </summary>
        InstruPanel[] iPanels=new InstruPanel[1];
        public AboutWin winAbout = new AboutWin();
        /// <summary>
        /// Static and shared, so addAudit and allInsClosed always see the same audit window.
        /// </summary>
        public static AuditWin winAudit=new AuditWin();

        /// <summary>
        /// Width of the window's border and caption frame (outer width minus client width). It is
        /// measured once and added back in AdjustWH so the panels fill the client area exactly.
        /// </summary>
        int edgeWidth;
        AccountDlg dlgAccount;
        ConfigDlg dlgConfig;
        RptStyleDlg dlgRptStyle;

        public MainWin()
        {
            InitializeComponent();
            
            AppUtils.Form_Apply0(this, true);

            Icon = Images.RetIcon(Images.MainWin.Icon);
            Text = AppUtils.Title;

            // Values outside 0 to 4 leave the status strip as the designer set it.
            switch (AppUtils.version)
            {
                case 0:
                    tsslbIcon.Visible = true;
                    tsslbExplain.Text = ResourceStrings.MainWin.Company;
                    break;
                case 1:
                    Color c;
                    statusStrip1.BackColor = toolStrip2.BackColor =
                        toolStrip1.BackColor = c = Color.LightYellow;
                    tsslbIcon.Visible = false;
                    tsslbExplain.Text = "Northwind Analytics Co.";
                    break;
                case 2:
                    // Version 2 reuses the image of the hidden picture box pb1 as the status label
                    // icon.
                    tsslbIcon.Image = pb1.Image;
                    tsslbExplain.Visible = false;
                    break;
                case 3:
                case 4:
                    tsslbIcon.Visible = false;
                    tsslbExplain.Text = "";
                    break;
            }
            btnCaliGnl.Text = ResourceStrings.MainWin.CaliGnl;
            btnChmGnlProc.Text = ResourceStrings.MainWin.ChmGnlProc;
            btnAccount.Text = ResourceStrings.AccountDlg.Title;
            btnConfig.Text = ResourceStrings.ConfigDlg.Title;
            btnAudit.Text = ResourceStrings.AuditWin.Title;
            btnRptStyle.Text = ResourceStrings.RptStyleDlg.Title;
            btnAbout.Text = ResourceStrings.Common.About;
            btnOutput.Text = ResourceStrings.MyText.Output;

            btnCaliGnl.Image = Images.MainWin.CaliGnl;
            btnChmGnlProc.Image = Images.MainWin.ChromGnl;
            btnAccount.Image = Images.AccountDlg.Icon;
            btnConfig.Image = Images.ConfigDlg.Icon;
            btnAudit.Image = Images.AuditWin.Icon;
            btnRptStyle.Image = Images.General.RptStyle;
            btnAbout.Image = Images.MainWin.About;

            // Creates panel 0 now so iPanels[0] is never null if AdjustWH is called before
            // Apply_Config fills the array.
            InstruPanel iPanel0 = iPanels[0] = new InstruPanel(this, AdjustWH);

            // Read after InitializeComponent, so it reflects the designer's form size and border
            // style.
            edgeWidth = (this.Width - this.ClientRectangle.Width);

            // Lets BaseHC pull the hardware list, and reach the configuration dialog's tree and
            // images while that dialog is open.
            BaseHC.Set(GetSysHards, GetDlgTNC, RefDlgTNC_Image);

            StartPosition = FormStartPosition.CenterScreen;
        }

        Hard[] GetSysHards()
        {
            return ConfigDlg.hards;
        }
        TreeNodeCollection GetDlgTNC()
        {
            // Returns null whenever the dialog was never created or is hidden, so callers must
            // handle null.
            return dlgConfig != null && dlgConfig.Visible ? dlgConfig.tvConfig.Nodes : null;
        }
        void RefDlgTNC_Image()
        {
            if (dlgConfig != null && dlgConfig.Visible) dlgConfig.RefreshHardImage();
        }

        private void MainWin_Load(object sender, EventArgs e)
        {
            // Runs before BaseHC.MainWin_Load, so the hardware and instrument lists are already
            // filled when BaseHC starts.
            Load_Config();
           
            BaseHC.MainWin_Load(this.Handle);

            addAudit(Operate.wOpen, ResourceStrings.AuditWin.OpenSystem);
        }

        private void MainWin_FormClosing(object sender, FormClosingEventArgs e)
        {
            // First pass: a single sampling instrument cancels the whole close before anything is
            // saved or closed.
            for (int i = 0; i < ConfigDlg.instrus.Length; i++)
            {
                if (ConfigDlg.instrus[i].Sampling)
                { 
                    MessageBox.Show(ResourceStrings.InstruWin.InsSampling, this.Text,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    e.Cancel = true;
                    return;
                }
            }
            // Second pass: only visible instrument windows get FmClosing, called with null sender
            // and arguments.
            for (int i = 0; i < ConfigDlg.instrus.Length; i++)
            {
                if (ConfigDlg.instrus[i].win!=null&&ConfigDlg.instrus[i].win.Visible)
                { 
                    ConfigDlg.instrus[i].win.FmClosing(null,null);
                }
            }

            Save_Config();

            BaseHC.MainWin_Closing();

            // The close entry is added before SaveToLog so that it is included in the saved log.
            addAudit(Operate.wClose, ResourceStrings.AuditWin.CloseSystem);
            winAudit.SaveToLog();
            MessageBoxManager.Unregister();
        }

        void addAudit(Operate operate, string descript)
        {
            // Main-window audit entries use Target.System, -1 and empty strings for the other
            // fields.
            winAudit.AddAudit(operate, "", Target.System, -1, descript, "");
        }

        private void MainWin_Shown(object sender, EventArgs e)
        {
            Program.splashForm.Hide();

            HardCtrl.HardGlobals.CHECK();
        }

        protected override void WndProc(ref Message m)
        {
            // BaseHC sees every window message before the base form handles it.
            BaseHC.MainWin_WndProc(ref m);

            base.WndProc(ref m);
        }

        public static void Bring(Form form)
        {
            // Restoring the state first means a minimized window also becomes visible when brought
            // forward.
            form.WindowState = FormWindowState.Normal;
            form.BringToFront();
        }

        #region 系统设置

        void Load_Config()
        {
            // Accounts are loaded before the login dialog refreshes its user list, and
            // configuration is loaded before it is applied.
            AccountDlg.sysLoad();
            AppUtils.DlgLogin.RefreshUserList();

            ConfigDlg.sysLoad();
            Apply_Config();
        }
        void Save_Config()
        {
            AccountDlg.sysSave();
            // Each user's SaveWi runs after the whole account set has been saved.
            for (int i = 0; i < AccountDlg.users.Length; i++) AccountDlg.users[i].SaveWi();
            ConfigDlg.sysSave();
        }
        void Apply_Config()
        {
            int i;
            // Hides every InstruPanel on the form first, so panels left over from a larger
            // previous configuration stay hidden after the array shrinks.
            for (i = 0; i < this.Controls.Count; i++)
            {
                if (this.Controls[i] is InstruPanel) (this.Controls[i] as InstruPanel).Visible = false;
            }
            int n = ConfigDlg.instrus.Length;
            // Resize keeps existing panels and pads with nulls. For example, going from 1 to 3
            // instruments gives [p0, null, null], and two new panels are created below.
            Array.Resize(ref iPanels, n);
            for (i = 0; i < iPanels.Length; i++)
            {
                if (iPanels[i] == null) iPanels[i] = new InstruPanel(this, AdjustWH);
                InstruPanel iPanel = iPanels[i];
                iPanel.Visible = true;
                Instru instru = ConfigDlg.instrus[i];
                iPanel.Tag = instru;
                iPanel.SetInstruName(instru.Name);
                iPanel.SetImage(Imgs.ImgFile(instru.imgClose),
                        Imgs.ImgFile(instru.imgOpen));
                // Links both ways: the panel's Tag holds the instrument, and instru.panel holds
                // the panel.
                instru.panel = iPanel;
            }
            AdjustWH();

            for (i = 0; i < ConfigDlg.instrus.Length; i++) ConfigDlg.instrus[i].RefreshCtrls();

            if (winAudit != null) winAudit.Apply_Config(n);
        }

        void AdjustWH()
        {
            // Panels are placed left to right after the left toolbar, below the top toolbar. With
            // a 24-pixel toolbar and two 200-pixel panels, wmin ends at 424 and the width becomes
            // 424 + edgeWidth. The height is the top strip plus the tallest panel (at least 10),
            // the status strip and the frame height.
            int wmin = toolStrip2.Width, hmin = 10;
            for (int i = 0; i < iPanels.Length; i++)
            {
                InstruPanel iPanel = iPanels[i];
                iPanel.Location = new Point(wmin, toolStrip1.Height);
                wmin += iPanel.Width;
                hmin = Math.Max(hmin, iPanel.Height);
            }
            this.Width = wmin + edgeWidth;
            this.Height = toolStrip1.Height + hmin + statusStrip1.Height +
                (this.Height - this.ClientRectangle.Height);
        }

        /// <summary>
        /// Each button is tested separately. user stays null on the way into LEFT, which starts its
        /// own login for case 0 only.
        /// </summary>
        void btnLeftBtns_Click(object sender, EventArgs e)
        {
            User user = null;

            if (sender == btnAccount)
            {
                // The account dialog opens only when no tool, audit or instrument window is
                // visible. The user returned by login is passed straight to the dialog.
                if (allInsClosed(ResourceStrings.AccountDlg.Title))
                {
                    if (dlgAccount == null) dlgAccount = new AccountDlg();
                    user = AppUtils.DlgLogin.ShowDialog(dlgAccount);
                    if (dlgAccount.ShowDialog(user) == DialogResult.OK)
                        AppUtils.DlgLogin.RefreshUserList();
                }
            }
            if (sender == btnConfig)
            {
                if (allInsClosed(ResourceStrings.ConfigDlg.Title))
                {
                    if (dlgConfig == null) dlgConfig = new ConfigDlg();
                    user = AppUtils.DlgLogin.ShowDialog(dlgConfig);
                    // Confirming the configuration rebuilds the panels and layout through
                    // Apply_Config.
                    if (dlgConfig.ShowDialog(user) == DialogResult.OK)
                        Apply_Config();
                }
            }
            if (sender == btnAudit)
            {
                LEFT(0, user);
            }
            if (sender == btnRptStyle)
            {
                LEFT(1, user);
            }
            if (sender == btnAbout)
            {
                LEFT(2, user); 
            }
            if (sender == btnOutput)
            {
                 HardGlobals.ShowOutputWin();
            }
        }
        #endregion

        /// <summary>
        /// style 0 is the audit window, 1 the report style dialog and 2 the About box; any other
        /// value does nothing.
        /// </summary>
        public void LEFT(int style, User user)
        {
            switch (style)
            {
                case 0:
                    if (winAudit.Visible) winAudit.BringToFront();
                    else
                    {
                        // The audit window is shown only if the login returns a user.
                        user = AppUtils.DlgLogin.ShowDialog(winAudit);
                        if (user == null) return;
                        winAudit.Show(user);
                    }
                    break;
                case 1:
                    if (dlgRptStyle == null) dlgRptStyle = new RptStyleDlg();
                    dlgRptStyle.ShowDialog(AppUtils.rptStyle);
                    break;
                case 2:
                    winAbout.ShowDialog();
                    break;
            }
        }

        bool allInsClosed(string title)
        {
            bool allClosed = true;
            // A visible audit window also blocks the account and configuration dialogs.
            if ((winCaliGnl != null && winCaliGnl.Visible) ||
                (winChrom != null && winChrom.Visible) || (winAudit != null && winAudit.Visible)) allClosed = false;
            for (int i = 0; i < ConfigDlg.instrus.Length; i++)
            {
                if (ConfigDlg.instrus[i].win != null && ConfigDlg.instrus[i].win.Visible) allClosed = false;
            }
            // One message is shown, no matter how many windows are open.
            if (!allClosed) MessageBox.Show(ResourceStrings.MainWin.ChkAllInsClosed, title);
            return allClosed;
        }

        CalGnlWin winCaliGnl;
        public ChmGnlWin winChrom;

        /// <summary>
        /// Reuses a single window instance. If it is visible it is brought forward; otherwise a
        /// login is required first.
        /// </summary>
        public void btnCaliGnl_Click(object sender, EventArgs e)
        {
            if (winCaliGnl == null) winCaliGnl = new CalGnlWin();
            if (winCaliGnl.Visible) Bring(winCaliGnl);
            else { 
                User user = AppUtils.DlgLogin.ShowDialog(winCaliGnl);
                if(user==null)return;
                winCaliGnl.Show(user);
            }
        }

        public void btnChmGnlProc_Click(object sender, EventArgs e)
        {
            if (winChrom == null) winChrom = new ChmGnlWin();
            if (winChrom.Visible) Bring(winChrom);
            else {
                User user = AppUtils.DlgLogin.ShowDialog(winChrom);
                if (user == null) return;
                winChrom.Show( user);
            }
        }

        public void btnInstru_Click(object sender, EventArgs e)
        {
            ToolStripButton btnInstru= sender as ToolStripButton;
            // The button's Tag must hold an int panel index. Indexes past the panel count are
            // ignored, and the click is forwarded to that panel's login handler.
            int id = (int)btnInstru.Tag;
            if (id >= iPanels.Length) return;
            iPanels[id].btnLogin_Click(null,null);
        }

        private void MainWin_Paint(object sender, PaintEventArgs e)
        {  }
    }
}
