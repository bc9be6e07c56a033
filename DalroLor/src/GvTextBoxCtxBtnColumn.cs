/*
 * A DataGridView column whose cells carry a small image button at the right edge. When a cell is
 * selected, the image is painted in a strip on its right, and the editing box is narrowed so the
 * strip stays uncovered. A mouse-up inside that strip acts on the column's Tag. A Cms_ParasFMT tag
 * is shown as a menu beside the editing TextBox. An OpenFileDialog tag is shown, the chosen file
 * is stored in the cell, and the full path goes to the column's DialogOK callbacks through
 * DialogOkProc.
 */
using System.Windows.Forms;
using System.Drawing;
using HardCtrl;


namespace DalroLor
{
    public class GvTextBoxCtxBtnColumn : DataGridViewColumn
    {
        ///<summary>
        //定义委托  
        //</summary> 
        public delegate void DialogOK(string value);

        /// <summary>
        /// Holds every registered callback. The event adds to or removes from it, while Set
        /// replaces it outright.
        /// </summary>
        DialogOK bl;
        /// <summary>
        /// 启动对话框
        /// </summary>
        public event DialogOK OnDialogOK
        {
            add { bl += value; }
            remove { bl -= value; }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public GvTextBoxCtxBtnColumn()
        {
            this.CellTemplate = new GvTextBoxCtxBtnCell();
        }

        /// <summary>
        /// 设置自定义按钮事件
        /// </summary>
        public void Set(DialogOK onDialogOK)
        {
            // Plain assignment, so any handlers added earlier through OnDialogOK are dropped.
            bl = onDialogOK;
        }


        /// <summary>
        /// 定义一个按钮点击事件处理程序
        /// </summary>
        public void DialogOkProc(string value)
        {
            if (bl != null)   //判断是否关联个事件到Proc
            {
                bl(value);
            }
        }
    }

    public class GvTextBoxCtxBtnCell : DataGridViewTextBoxCell
    {
        #region 覆写
        /// <summary>
        /// Shared by all cells. Its width and height size the button strip in Paint,
        /// PositionEditingPanel and OnMouseUp alike.
        /// </summary>
        static Bitmap bmp = Properties.Resources.按钮;// 按钮图片
        const int ext = 2;//图标位置比单元格小2

        //通过cell的大小  图片的大小 确定自定义按钮位置
        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, 
            int rowIndex,DataGridViewElementStates cellState, object value,
            object formattedValue, string errorText, DataGridViewCellStyle cellStyle, 
            DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText,
                cellStyle, advancedBorderStyle, paintParts);

            Rectangle pos = cellBounds;
            bool selected = (cellState & DataGridViewElementStates.Selected) != 0;

            if (selected)
            {
                // Only selected cells show the button. For example, with a cell 100 wide and an
                // image 16 wide, the width drops to 82 and the image is drawn starting 83 pixels
                // from the cell's left edge.
                pos.Width -= (bmp.Width + ext);
                graphics.DrawImage(bmp, pos.Right + 1, pos.Top);
            }
        }

        // 确定编辑框大小
        public override Rectangle PositionEditingPanel(Rectangle cellBounds, Rectangle cellClip,
            DataGridViewCellStyle cellStyle, bool singleVerticalBorderAdded, 
            bool singleHorizontalBorderAdded, bool isFirstDisplayedColumn, bool isFirstDisplayedRow)
        {
            // Takes the same width off the editor so the editing TextBox stops short of the button
            // strip.
            cellBounds.Width -= (bmp.Width + ext);
            return base.PositionEditingPanel(cellBounds, cellClip, cellStyle, singleVerticalBorderAdded,
                singleHorizontalBorderAdded, isFirstDisplayedColumn, isFirstDisplayedRow);
        }

        // 鼠标抬起
        protected override void OnMouseUp(DataGridViewCellMouseEventArgs e)
        {
            Rectangle cellRectangle;
            //不能点击按钮时直接退出

            try
            {
                // e.Location is relative to the cell, so the rectangle is built at the origin.
                // With a width of 100 and an image of 16, it is shifted to start at x 82, which
                // leaves only the button strip inside the cell.
                cellRectangle = new Rectangle(0, 0, this.Size.Width, this.Size.Height);
                cellRectangle.Offset(cellRectangle.Width - bmp.Width - ext, 0);
                if (!cellRectangle.Contains(e.Location) || base.DataGridView.CurrentCell == null)
                {
                    return;
                }
            }
            catch
            {
                // Any exception while testing the click position, for example when the cell is not
                // attached to a grid, just ends the handler.
                return;
            }

            //不让灰色区域进入编辑状态
            var obj = base.DataGridView.Columns[this.ColumnIndex].Tag;//找到原GvTextBoxCtxBtnColumn
            // Cells whose current style has gray text are treated as disabled, and no button
            // action runs.
            if(base.DataGridView.CurrentCell.Style.ForeColor == Color.Gray) return;

            if (obj is Cms_ParasFMT)//需要更新列样式到tag    
            {
                base.DataGridView.BeginEdit(false);//必须要:不然赋值不了

                Cms_ParasFMT fmt = obj as Cms_ParasFMT;

                TextBox tbx = base.DataGridView.EditingControl as TextBox;
                // EditingControl is only a TextBox while this text cell is in edit mode. Otherwise
                // nothing is shown.
                if(tbx != null)
                    fmt.Show(tbx, tbx.Width + bmp.Width / 2, bmp.Height / 2);
            }

            if (obj is OpenFileDialog)
            {
                OpenFileDialog openfile = obj as OpenFileDialog;
                // The cell's Tag keeps the full path of the last chosen file, so the dialog can
                // reopen in that folder.
                if(this.Tag!=null)
                {
                    string fileName = (string)this.Tag;
                    if (fileName != "")
                        openfile.InitialDirectory = System.IO.Path.GetDirectoryName(fileName);
                }

                if (openfile.ShowDialog() != DialogResult.OK) return;

                // The full path stays in Tag, while the grid shows only the file name without its
                // extension.
                this.Tag = openfile.FileName;
                this.Value = System.IO.Path.GetFileNameWithoutExtension(openfile.FileName);

                (this.DataGridView.Columns[this.ColumnIndex] as GvTextBoxCtxBtnColumn).DialogOkProc(openfile.FileName);
            }
        }
        #endregion
    }
}
