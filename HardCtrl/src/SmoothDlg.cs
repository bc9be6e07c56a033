/*
 * Modal dialog that edits a Smooth object's window width. ShowDialog loads the clamped width into
 * the spin box and lets only admin users edit it. It then arms the value-change handler, which
 * enables Apply only while the box differs from the stored width. Apply writes the width back and
 * disables itself; Close or Esc ends the dialog.
 */
using System;
using System.Windows.Forms;

// 平滑窗口设定对话框 (the twin of HammingDlg)

namespace HardCtrl {
    public partial class SmoothDlg : Form {
        public SmoothDlg() {
            InitializeComponent();
            // 將物件語系改為暨有語言
            Text = strs.Smooth;
            lbWinWidth.Text = strs.WinWidth;
            btnApply.Text = strs.Apply;
            btnClose.Text = strs.Close;
        }

        // 按下Esc鍵時關閉此對話方塊
        private void SmoothDlg_KeyDown(object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.Escape)
                Close();
        }

        public DialogResult ShowDialog(Smooth smooth) {
            this.smooth = null;
            // The box only holds 1 to 999, so a stored width of 1500 is shown as 999.
            nudWinWidth.Value = Math.Max(nudWinWidth.Minimum, Math.Min(nudWinWidth.Maximum, smooth.WinWidth));
            nudWinWidth.Enabled = g.UsrAdmin;
            btnApply.Enabled = false;
            // Set after the value, so its ValueChanged runs with smooth still null and Apply stays off.
            this.smooth = smooth;
            btnClose.Select();
            return base.ShowDialog();
        }

        private void nudWinWidth_ValueChanged(object sender, EventArgs e) {
            if (smooth != null)
                btnApply.Enabled = smooth.WinWidth != (int)nudWinWidth.Value;
        }

        private void btnApply_Click(object sender, EventArgs e) {
            btnApply.Enabled = false;
            smooth.WinWidth = (int)nudWinWidth.Value;
            btnClose.Select();
        }
    }
}
