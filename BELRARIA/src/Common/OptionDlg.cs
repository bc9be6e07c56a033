/*
 * Shows a two-tab options dialog for graph display settings, bound to a caller's option object.
 * ShowDialog stores the option and an apply callback, fills the controls from the option through
 * RefreshCtrls in read mode, then blocks until the form closes. Each Apply press writes the
 * controls back into that same object through RefreshCtrls in write mode, then invokes the
 * callback. The option is only changed on Apply, so closing without it leaves the object as it
 * was.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using HardCtrl;

namespace BELRARIA.Common
{
    public partial class OptionDlg : Form
    {
        public OptionDlg()
        {
            InitializeComponent();
            AppUtils.Form_Apply0(this, false);

            this.Text = ResourceStrings.OptionDlg.Title;

            tpGraph.Text = ResourceStrings.OptionDlg.Graph;
            tpItem.Text = ResourceStrings.OptionDlg.Item;

            cbWpLabel.Text = ResourceStrings.OptionDlg.WpLabel;
            cbGrid.Text = ResourceStrings.OptionDlg.Grid;
            gbBaseline.Text = ResourceStrings.OptionDlg.Baseline + "(" + ResourceStrings.OptionDlg.AllChroms + ")";
            cbblShow.Text = ResourceStrings.OptionDlg.Show;
            cbblMark.Text = ResourceStrings.OptionDlg.Mark;

            gbPeak.Text = ResourceStrings.OptionDlg.Peak + "(" + ResourceStrings.OptionDlg.CurChrom + ")";
            cbpkRT.Text = ResourceStrings.OptionDlg.RT;
            cbpkArea.Text = ResourceStrings.OptionDlg.Area;
            cbpkHeight.Text = ResourceStrings.OptionDlg.Height;
            cbpkName.Text = ResourceStrings.OptionDlg.Name;
            cbpkNo.Text = ResourceStrings.OptionDlg.No;
            cbpkGroup.Text = ResourceStrings.OptionDlg.Group;
            cbpkColorByCali.Text = ResourceStrings.OptionDlg.ColorByCali;
            lbBackColor.Text = ResourceStrings.OptionDlg.BackColor;
            fbFont.Text = ResourceStrings.OptionDlg.Font;
            // Overrides the designer's IsColor = true for this dialog.
            fbFont.IsColor = false;

            gbAux.Text = ResourceStrings.OptionDlg.Aux;
            rbaxCurrent.Text = ResourceStrings.OptionDlg.CurChrom;
            rbaxAll.Text = ResourceStrings.OptionDlg.AllChroms;
            // Captions count from 1 while the control names and stored indices count from 0, so
            // cbaxPress0 reads "Pressure1".
            cbaxPress0.Text = ResourceStrings.InstruWin.Pressure + "1";
            cbaxPress1.Text = ResourceStrings.InstruWin.Pressure + "2";
            cbaxPress2.Text = ResourceStrings.InstruWin.Pressure + "3";
            cbaxThermTemp.Text = ResourceStrings.InstruWin.ThermTemp;
            cbaxProgTemp.Text = ResourceStrings.InstruWin.ProgTemp;
            // The order of this array defines the numbers kept in opt.auxNs: 0 to 2 are the
            // pressures, 3 is ThermTemp and 4 is ProgTemp. Reordering it changes what saved
            // selections mean.
            cbRIs = new CheckBox[5] { cbaxPress0, cbaxPress1, cbaxPress2, cbaxThermTemp, cbaxProgTemp };

            // The twelve rows map one-to-one to opt.colors[0..11] in both directions, so
            // opt.colors needs at least twelve entries or RefreshCtrls throws.
            gvColor.RowCount = 12;
            clmColor.HeaderText = ResourceStrings.OptionDlg.Color;
            btnHelp.Text = ResourceStrings.Common.HelpF1;
            btnApply.Text = ResourceStrings.General.Apply;
            btnClose.Text = ResourceStrings.Common.Close;

            lsbblStyle.AddItems();
        }

        private void OptionDlg_KeyDown(object sender, KeyEventArgs e)
        {
            // This fires even when a child control has focus, because KeyPreview is set on the
            // form.
            if (e.KeyCode == Keys.F1)
                btnHelp_Click(null, null);
        }

        BELRARIA.Account.Option option;
        CheckBox[] cbRIs;

        /// <summary>
        /// Replaces any earlier callback with applyOption. Returns only after the dialog closes.
        /// </summary>
        public void ShowDialog(BELRARIA.Account.Option option,
            ApplyOption applyOption)
        {
            this.option = option;
            RefreshCtrls(option, true);
            af = applyOption;
            base.ShowDialog();
        }

        private void RefreshCtrls(BELRARIA.Account.Option opt, bool read)
        {
            if (read)
            {
                cbWpLabel.Checked = opt.wpLabel;
                cbGrid.Checked = opt.grid;
                pbBackColor.BackColor = opt.backColor;
                fbFont.Font = opt.font;
                cbblShow.Checked = opt.blShow;
                // The list position is cast directly to and from DashStyle. Entry n must therefore
                // show DashStyle value n (Solid = 0, Dash = 1, and so on).
                lsbblStyle.SelectedIndex = (int)opt.blStyle;
                cbblMark.Checked = opt.blMark;

                cbpkRT.Checked = opt.pkRT;
                cbpkArea.Checked = opt.pkArea;
                cbpkHeight.Checked = opt.pkHeight;
                cbpkName.Checked = opt.pkName;
                cbpkNo.Checked = opt.pkNo;
                cbpkGroup.Checked = opt.pkGroup;
                cbpkColorByCali.Checked = opt.pkColorByCali;

                rbaxCurrent.Checked = opt.auxCurrent;
                // Setting both buttons explicitly leaves exactly one checked for either value of
                // auxCurrent.
                rbaxAll.Checked = !opt.auxCurrent;
                int i;
                // All boxes are cleared first, so only the listed indices end up checked. An index
                // outside 0 to 4 throws.
                for (i = 0; i < cbRIs.Length; i++) cbRIs[i].Checked = false;
                for (i = 0; i < opt.auxNs.Length; i++) cbRIs[opt.auxNs[i]].Checked = true;

                for (i = 0; i < gvColor.RowCount; i++)
                {
                    DataGridViewCellStyle style = gvColor.Rows[i].Cells[clmColor.Index].Style;
                    // SelectionBackColor is set too, so a selected cell keeps showing its own
                    // color instead of the highlight.
                    style.BackColor = style.SelectionBackColor = opt.colors[i];
                }
            }
            else
            {
                opt.wpLabel = cbWpLabel.Checked;
                opt.grid = cbGrid.Checked;
                opt.backColor = pbBackColor.BackColor;
                opt.font = fbFont.Font;
                opt.blShow = cbblShow.Checked;
                opt.blStyle = (System.Drawing.Drawing2D.DashStyle)lsbblStyle.SelectedIndex;
                opt.blMark = cbblMark.Checked;

                opt.pkRT = cbpkRT.Checked;
                opt.pkArea = cbpkArea.Checked;
                opt.pkHeight = cbpkHeight.Checked;
                opt.pkName = cbpkName.Checked;
                opt.pkNo = cbpkNo.Checked;
                opt.pkGroup = cbpkGroup.Checked;
                opt.pkColorByCali = cbpkColorByCali.Checked;

                opt.auxCurrent = rbaxCurrent.Checked;
                // The list is rebuilt from empty in checkbox order, so the indices come out
                // ascending with no duplicates.
                Array.Resize<int>(ref opt.auxNs, 0);
                for (int i = 0; i < cbRIs.Length; i++) if (cbRIs[i].Checked) HardGlobals.Append<int>(ref opt.auxNs, i);

                for (int i = 0; i < gvColor.RowCount; i++)
                {
                    DataGridViewCellStyle style = gvColor.Rows[i].Cells[clmColor.Index].Style;
                    // Only BackColor is read back, since it holds the color shown for that row.
                    opt.colors[i] = style.BackColor;
                }
            }
        }

        private void pbBackColor_Click(object sender, EventArgs e)
        {
            HardGlobals.dlgColor.Color = pbBackColor.BackColor;
            // On Cancel the swatch keeps its previous color.
            if (HardGlobals.dlgColor.ShowDialog() == DialogResult.OK) pbBackColor.BackColor = HardGlobals.dlgColor.Color;
        }

        private void gvColor_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Passes 0 because clmColor is the grid's only column.
            HardGlobals.gvColorColumn_CellMouseDoubleClick(sender, 0, e);
        }

        /// <summary>
        /// Holds the callback stored by ShowDialog. It runs after each Apply.
        /// </summary>
        private ApplyOption af;
        private event ApplyOption OnApplyOption
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { af += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { af -= value; }
        }
        private void btnApply_Click(object sender, EventArgs e)
        {
            // Writes straight into the caller's object, so the changes exist even if no callback
            // is set.
            RefreshCtrls(option, false);
            if (af != null) af.Invoke();
        }
        private void btnHelp_Click(object sender, EventArgs e)
        {
            AppUtils.ShowHelp(ResourceStrings.Help.Option);
        }
    }
}
