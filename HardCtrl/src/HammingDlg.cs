/*
 * Dialog for editing a Hamming object's Wa and Wb: it previews the window width M while the user
 * types, and writes the values back through SetWinWidth on Apply. Open it with ShowDialog(Hamming)
 * so the hamming field is set; only admins can edit.
 */
using System;
using System.Windows.Forms;

// 20230317 Hamming窗設定對話框

namespace HardCtrl {
    public partial class HammingDlg : Form {
        public HammingDlg() {
            InitializeComponent();
            // 將物件語系改為暨有語言
            Text = strs.Hamming;
            lbWa.Text = strs.Wa + "Wa[π]";
            lbWb.Text = strs.Wb + "Wb[π]";
            lbWinWidth.Text = strs.WinWidth;
            lbAmResp.Text = strs.AmResp;
            lbNormalFreq.Text = strs.NormalFreq;
            lbHamExp.Text = strs.HamExp;
            btnApply.Text = strs.Apply;
            btnClose.Text = strs.Close;
        }

        // 按下Esc鍵時關閉此對話方塊
        private void HammingDlg_KeyDown(object sender, KeyEventArgs e) {
            if(e.KeyCode==Keys.Escape)
                Close();
        }

        public DialogResult ShowDialog(Hamming hamming) {
            tbWa.Text= hamming.Wa.ToString();
            tbWb.Text= hamming.Wb.ToString();
            tbWa.Enabled= tbWb.Enabled = g.UsrAdmin;
            // Filling the boxes fires TextChanged, which may compare against a previous object, so
            // Apply is reset afterwards.
            btnApply.Enabled=false;
            this.hamming= hamming;
            btnClose.Select();
            return base.ShowDialog();
        }

        /// <summary>
        /// Both boxes share this handler. Any parse error is swallowed, which leaves Apply disabled
        /// and the width label unchanged.
        /// </summary>
        private void tbWa_TextChanged(object sender, EventArgs e) {
            try {
                btnApply.Enabled=false;
                float wa= float.Parse(tbWa.Text);
                float wb = float.Parse(tbWb.Text);
                if(hamming!=null)
                    btnApply.Enabled= (hamming.Wa!=wa||hamming.Wb!=wb);
                // CalcuM may adjust wa and wb by ref, but those local copies are discarded.
                int M=Hamming.CalcuM(ref wa, ref wb);
                lbWinWidthV.Text = M.ToString();
            } catch { }
        }

        private void btnApply_Click(object sender, EventArgs e) {
            btnApply.Enabled=false;
            float wat, wbt;
            // If either box fails to parse, nothing is written.
            if(float.TryParse(tbWa.Text, out wat) && float.TryParse(tbWb.Text, out wbt))
                hamming.SetWinWidth(wat, wbt);
            btnClose.Select();
        }
    }
}
