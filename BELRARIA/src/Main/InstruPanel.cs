/*
 * Shows one instrument on the main window as a bordered panel: its name on top, an image filling
 * the middle and a login button at the bottom. Clicking the image or the button logs a user in for
 * the Instru held in Tag. It creates that instrument's window on first use, shows it and swaps to
 * the open image. Close swaps back to the closed image. Whenever the image makes the panel change
 * size, the adjust callback is invoked so the main window can re-arrange its panels.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BELRARIA.Account;
using BELRARIA.Common;
using BELRARIA.Instrument;
using HardCtrl;

namespace BELRARIA.Main
{
    /// <summary>
    /// 主窗口上的仪器面板：仪器名、仪器图片（关闭/打开）和登录按钮。Tag 是对应的 Instru。
    /// </summary>
    public class InstruPanel : UserControl
    {
        /// <summary>
        /// The minimum panel size; show never makes the panel smaller than this.
        /// </summary>
        static readonly Size dftSize = new Size(200, 150);
        /// <summary>
        /// Called only when an image change resizes the panel and relayout is requested.
        /// </summary>
        General_Proc adjust;
        Label lbName = new Label();
        PictureBox pbInstru = new PictureBox();
        Button btnLogin = new Button();
        Image imgClose, imgOpen;

        public InstruPanel(MainWin mainWin, General_Proc adjustWH)
        {
            adjust = adjustWH;
            Size = dftSize;
            BorderStyle = BorderStyle.FixedSingle;

            lbName.Dock = DockStyle.Top;
            lbName.Height = 22;
            lbName.TextAlign = ContentAlignment.MiddleCenter;
            lbName.Font = new Font("Tahoma", 10F, FontStyle.Bold);
            pbInstru.Dock = DockStyle.Fill;
            pbInstru.SizeMode = PictureBoxSizeMode.CenterImage;
            pbInstru.Cursor = Cursors.Hand;
            pbInstru.Click += new EventHandler(btnLogin_Click);
            btnLogin.Dock = DockStyle.Bottom;
            btnLogin.Height = 26;
            btnLogin.Text = ResourceStrings.AccountDlg.Login;
            btnLogin.Click += new EventHandler(btnLogin_Click);
            // The Fill control is added first, so the top and bottom docked controls claim their
            // edges before it fills the rest.
            Controls.AddRange(new Control[] { pbInstru, btnLogin, lbName });

            // The panel adds itself to the main window.
            mainWin.Controls.Add(this);
        }

        public void SetInstruName(string name)
        {
            lbName.Text = name;
        }

        public void SetImage(Image closed, Image opened)
        {
            imgClose = closed;
            imgOpen = opened;
            // The initial image is shown without a relayout.
            show(imgClose, false);
        }

        /// <summary>
        /// 换图片；面板随图片变大时，relayout 让主窗口重新排列
        /// </summary>
        void show(Image img, bool relayout)
        {
            pbInstru.Image = img;
            // The extra height covers the 22-pixel label and the 26-pixel button plus a small
            // margin. A 300×200 image gives 304×252; a 100×80 image keeps the 200×150 default.
            Size size = img == null ? dftSize : new Size(Math.Max(dftSize.Width, img.Width + 4), Math.Max(dftSize.Height, img.Height + 52));
            // If the size is unchanged, the main window is not asked to relayout.
            if (size == Size) return;
            Size = size;
            if (relayout) adjust();
        }

        /// <summary>
        /// 以该仪器号登录，打开（或前置）仪器窗口
        /// </summary>
        public void btnLogin_Click(object sender, EventArgs e)
        {
            Instru instru = Tag as Instru;
            if (instru == null) return;
            // A window that is already visible is only brought to the front, with no new login.
            if (instru.win != null && instru.win.Visible) { MainWin.Bring(instru.win); return; }

            User user = AppUtils.DlgLogin.ShowDialog(instru.No);
            // A null user means the login was cancelled, so nothing changes.
            if (user == null) return;
            instru.User = user;
            // The window is reused across logins. It is created and refreshed only the first time;
            // later logins just show it again.
            if (instru.win == null)
            {
                instru.win = new InstruWin(instru);
                instru.win.RefreshOnce();
            }
            instru.win.Show();
            show(imgOpen, true);
        }

        /// <summary>
        /// 仪器窗口关闭后恢复关闭的图片
        /// </summary>
        public void Close()
        {
            // The relayout lets the main window close up the gap when the panel shrinks back.
            show(imgClose, true);
        }
    }
}
