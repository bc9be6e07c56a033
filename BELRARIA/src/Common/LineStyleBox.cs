/*
 * Shows each dash style as a drawn sample line in a drop-down list. AddItems fills Solid through
 * DashDotDot in enum order, and OnDrawItem turns the item index back into a DashStyle. Item order
 * must therefore match the enum values, and nothing is listed until AddItems is called.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace BELRARIA.Common
{
    /// <summary>
    /// 线型选择框：第 i 项画出 (DashStyle)i 的线，SelectedIndex 即 DashStyle
    /// </summary>
    public class LineStyleBox : ComboBox
    {
        public LineStyleBox()
        {
            DrawMode = DrawMode.OwnerDrawFixed;
            DropDownStyle = ComboBoxStyle.DropDownList;
        }

        public void AddItems()
        {
            Items.Clear();
            for (DashStyle ds = DashStyle.Solid; ds <= DashStyle.DashDotDot; ds++) Items.Add(ds);
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            // Index is -1 when there is no item to draw, so only the background and focus
            // rectangle are painted.
            if (e.Index >= 0)
            {
                using (Pen pen = new Pen(e.ForeColor, 2))
                {
                    pen.DashStyle = (DashStyle)e.Index;
                    int y = e.Bounds.Top + e.Bounds.Height / 2;
                    e.Graphics.DrawLine(pen, e.Bounds.Left + 4, y, e.Bounds.Right - 4, y);
                }
            }
            e.DrawFocusRectangle();
            base.OnDrawItem(e);
        }
    }
}
