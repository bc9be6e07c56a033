/*
 * Lays out report lines on a Graphics page, moving the caller's CurY cursor down by each line's
 * height. Each method first checks whether the line fits below HEIGHT and, if not, returns false
 * without drawing or moving CurY, so the caller can change page or column. With vMode true, only
 * CurY advances, which measures the layout without drawing. All methods share the static brush,
 * pen, rectangle and string format, setting the properties they rely on before drawing.
 */
using System;
using System.Drawing;
using SF = System.Windows.Forms;
using System.Drawing.Text;

namespace HardCtrl
{
    public class Prt
    {
        public const int vLeft = 130;//打印颜色文本的x坐标
        public const int Edge = 6;
        public const int edge = 3;
        //StrLine的down: 段落标题前的间距, 条目行的间距
        public const int Indent = Edge;
        public const int ItmVal = 0;
        private static StringFormat sf = new StringFormat();
        /// <summary>
        /// The instance constructor sets a static field, so content cells in GvLine are vertically
        /// centred once any Prt exists or a title row has been drawn.
        /// </summary>
        public Prt() { sf.LineAlignment = StringAlignment.Center; }
        private static SolidBrush sb = new SolidBrush(Color.Black);
        private static Pen pen = new Pen(Color.Black);
        private static RectangleF rc;

        #region 静态方法

        public static bool StrLine(Graphics g, bool vMode, int HEIGHT, string item, string value, Font ftItem, Font ftValue, Color clrItem, Color clrValue, int down, ref float CurY)
        {
            var si = g.MeasureString(item, ftItem);
            var sv = g.MeasureString(value, ftValue);
            var height = Math.Max(si.Height, sv.Height);
            // The fit test includes the spacing down, so a line plus its gap must fit together.
            if (CurY + down + height > HEIGHT) return false;
            CurY += down;
            if (!vMode)
            {
                sb.Color = clrItem; g.DrawString(item, ftItem, sb, 0, CurY);
                sb.Color = clrValue; g.DrawString(value, ftValue, sb, vLeft, CurY);
            }
            CurY += height;
            return true;
        }

        /// <summary>
        /// 打印一行，多种颜色的文字以及颜色，上一行是条目，文本是文字+颜色，如果文字为空则打印颜色
        /// </summary>
        /// <returns>返回true表示打印了一行，返回false表示没有打印，需要换一下纸或者换列打印</returns>
        /// <param name="CurY">当前高度</param>
        /// <param name="vMode">是否是计算模型，true表示计算模型，即不进行打印</param>
        public static bool StrLine(Graphics g, bool vMode, int HEIGHT, string item, string[] values, Font ftItem, Font ftValue, Color clrItem,
            Color clrValue, Color[] colors, int down, ref float CurY)
        {
            // Null or empty values count as printed and leave CurY unchanged.
            if (values == null || values.Length == 0) return true;
            SizeF si = g.MeasureString(item, ftItem), sv = g.MeasureString(values[0], ftValue);
            // Row height is taken from the first value only; later values are assumed to share its
            // font height.
            float height = Math.Max(si.Height, sv.Height);//行高
            if (CurY + down + height > HEIGHT) return false;
            CurY += down;
            rc.Y = CurY; rc.Width = 30; rc.Height = sv.Height;
            if (!vMode)
            {
                sb.Color = clrItem; g.DrawString(item, ftItem, sb, 0, CurY);
                float x = vLeft;
                for (int i = 0; i < values.Length; i++)
                {
                    string s = (i == 0 ? "" : ", ") + values[i];
                    sv = g.MeasureString(s, ftValue);
                    // x advances by the rounded text width, and then a 30-pixel colour swatch is
                    // drawn there; for values {"A","B"} the line reads A, swatch, ", B", swatch,
                    // so colors needs at least as many entries as values.
                    sb.Color = clrValue; g.DrawString(s, ftValue, sb, x, CurY); x += System.Convert.ToInt32(sv.Width);
                    sb.Color = colors[i]; rc.X = x; g.FillRectangle(sb, rc);
                    x += rc.Width;
                }
            }
            CurY += height;
            return true;
        }

        /// <summary>
        /// 打印网格视图的一行（标题行除外），无换行处理
        /// </summary>
        /// <param name="CurY">当前纵坐标，函数执行后CurY会加上行高</param>
        /// <param name="xLeft">左边起点</param>
        /// <param name="vMode">是否为计算模式，非打印模式</param>
        public static bool GvLine(Graphics g, bool vMode, int xLeft, int HEIGHT, GvHeaders row, Font ftItem, Font ftValue, bool title, bool last, ref float CurY)
        {
            #region 定义局部变量

            float x = 0;
            float w;
            // Content row height comes from measuring the sample "1.234" in the value font rather
            // than the cell text, so cells never wrap.
            SizeF size = g.MeasureString("1.234", ftValue);
            var cs = row.Columns;
            float dy = size.Height;//总行高
            // For example, with a row height of 18 and a header height of 25, a title row that is
            // also last needs 18 + 6 + 25 + 3 + 3 = 55.
            if (title) dy += Edge + row.ColumnHeadersHeight + 3;
            if (last) dy += 3;//下边距3像素
            if (CurY + dy >= HEIGHT) return false;
            if (vMode) { CurY += dy; return true; }

            #endregion

            if (title)
            {
                CurY += Edge;
                pen.Width = 2;//横线粗线条
                g.DrawLine(pen, xLeft, CurY, xLeft + row.Width1, CurY);
                rc.Y = CurY; rc.Height = row.ColumnHeadersHeight;
                x = xLeft;
                //打印表头列标题
                pen.Width = 1;//横表头文本粗线竖线
                sf.LineAlignment = StringAlignment.Center;
                for (int i = 0; i < row.Columns.Length; i++)
                {
                    rc.X = x; rc.Width = w = cs[i].Width; x += w;//打印行的标题列
                    sf.Alignment = StringAlignment.Center;
                    sb.Color = Color.Black; g.DrawString(cs[i].HeaderText, ftItem, sb, rc, sf);
                    // Vertical separators go between header cells, none before the first, inset 3
                    // pixels at the top and 2 at the bottom.
                    if (i != 0) g.DrawLine(pen, rc.Left, CurY + 3, rc.Left, rc.Bottom - 2);
                }
                CurY += row.ColumnHeadersHeight;//更新行坐标序号
                g.DrawLine(pen, xLeft, CurY, xLeft + row.Width1, CurY);
                CurY += 3;
            }
            rc.Y = CurY;
            rc.Height = size.Height;
            x = xLeft;
            // Columns are walked by the count of values, so Columns must have at least that many
            // entries.
            for (int i = 0; i < row.values.Length; i++)
            {
                // colors, when present, gives one colour per cell; otherwise every cell is black.
                sb.Color = row.colors == null ? Color.Black : row.colors[i];
                rc.X = x; rc.Width = w = cs[i].Width; x += w;//打印行的内容列
                sf.Alignment = StringAlignment.Center;
                // Left and right alignments map to Near and Far; any other alignment keeps Center.
                switch (cs[i].DefaultCellStyle.Alignment)
                {
                    case SF.DataGridViewContentAlignment.TopLeft:
                    case SF.DataGridViewContentAlignment.MiddleLeft:
                    case SF.DataGridViewContentAlignment.BottomLeft:
                        sf.Alignment = StringAlignment.Near; break;
                    case SF.DataGridViewContentAlignment.TopRight:
                    case SF.DataGridViewContentAlignment.MiddleRight:
                    case SF.DataGridViewContentAlignment.BottomRight:
                        sf.Alignment = StringAlignment.Far; break;
                }
                // Only string and bool cells are drawn, with true shown as a check mark; other
                // values leave the cell blank, but x still advances past it.
                if (row.values[i] is String) g.DrawString((String)row.values[i], ftValue, sb, rc, sf);
                else if (row.values[i] is Boolean) g.DrawString((Boolean)row.values[i] ? "√" : "", ftValue, sb, rc, sf);
            }
            CurY += size.Height;
            // The last row ends with a thick rule 2 pixels below it, and then the rest of Edge as
            // bottom margin.
            if (last)//最后一行画横线，下边距
            {
                int edge2 = 2;
                CurY += edge2;
                pen.Width = 2;//横线粗线条
                g.DrawLine(pen, xLeft, CurY, xLeft + row.Width1, CurY);
                CurY += Edge - edge2;
            }
            return true;
        }

        #endregion
    }
}
