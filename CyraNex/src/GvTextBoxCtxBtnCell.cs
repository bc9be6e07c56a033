/*
 * A text box grid cell that keeps a strip at its right edge for a button image. Paint draws the
 * bitmap there only while the cell is selected, and PositionEditingPanel narrows the editor so it
 * leaves the strip uncovered. A mouse-up inside the strip acts on the column's Tag: a Cms_ParasFMT
 * menu is shown beside the editing text box, or an OpenFileDialog result is stored in the cell.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace CyraNex
{
    public class GvTextBoxCtxBtnCell : DataGridViewTextBoxCell
    {
        /// <summary>
        /// Gap in pixels between the text area and the button image.
        /// </summary>
        private const int ext = 2;

        static private Bitmap bmp = Properties.Resources.按钮;
        protected override void Paint(System.Drawing.Graphics graphics, System.Drawing.Rectangle clipBounds, System.Drawing.Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
            Rectangle rect = cellBounds;
            if ((cellState & DataGridViewElementStates.Selected) != 0)
            {
                // With a 100-pixel cell and a 16-pixel bitmap, the width becomes 82, so the image
                // starts one pixel past that and ends at the cell's last pixel.
                rect.Width -= bmp.Width + ext;
                graphics.DrawImage(bmp, rect.Right + 1, rect.Top);
            }
        }

        public override Rectangle PositionEditingPanel(Rectangle cellBounds, Rectangle cellClip, DataGridViewCellStyle cellStyle, bool singleVerticalBorderAdded, bool singleHorizontalBorderAdded, bool isFirstDisplayedColumn, bool isFirstDisplayedRow)
        {
            // Must use the same reserved width as Paint, or the editor would overlap the drawn
            // button.
            cellBounds.Width -= bmp.Width + ext;
            return base.PositionEditingPanel(cellBounds, cellClip, cellStyle, singleVerticalBorderAdded, singleHorizontalBorderAdded, isFirstDisplayedColumn, isFirstDisplayedRow);
        }

        protected override void OnMouseUp(DataGridViewCellMouseEventArgs e)
        {
            Rectangle rect;
            try
            {
                rect = new Rectangle(0, 0, Size.Width, Size.Height);
                // Cell-local coordinates, matching e.Location; the hit area begins where Paint
                // draws the image.
                rect.Offset(rect.Width - bmp.Width - ext, 0);
                if (!rect.Contains(e.Location) || this.DataGridView.CurrentCell == null) return;
            }
            catch
            {
                // Any exception while testing the hit, for example with no owning grid, ends the
                // handler silently.
                return ;
            }
            object dlg = this.DataGridView.Columns[ColumnIndex].Tag;
            // Gray text in the current cell disables the button.
            if (this.DataGridView.CurrentCell.Style.ForeColor == System.Drawing.Color.Gray) return;
            if (dlg is HardCtrl.Cms_ParasFMT)
            {
                // Editing starts first so EditingControl exists as the menu's anchor.
                DataGridView.BeginEdit(false);
                HardCtrl.Cms_ParasFMT cms = dlg as HardCtrl.Cms_ParasFMT;
                TextBox box = DataGridView.EditingControl as TextBox;
                if (box != null) cms.Show(box, box.Width + bmp.Width / 2, bmp.Height / 2);
            }
            if (dlg is System.Windows.Forms.OpenFileDialog)
            {
                System.Windows.Forms.OpenFileDialog ofd = dlg as System.Windows.Forms.OpenFileDialog;
                // Tag keeps the last chosen full path, which seeds the dialog's folder.
                if (Tag != null)
                {
                    string fn = (string)Tag;
                    if (fn != "") ofd.InitialDirectory = System.IO.Path.GetDirectoryName(fn);
                }
                if (ofd.ShowDialog() != DialogResult.OK) return;
                // The full path stays in Tag while the cell shows only the bare file name.
                Tag = ofd.FileName;
                Value = System.IO.Path.GetFileNameWithoutExtension(ofd.FileName);
                (DataGridView.Columns[ColumnIndex] as GvTextBoxCtxBtnColumn).DialogOkProc(ofd.FileName);
            }
        }
    }
}
