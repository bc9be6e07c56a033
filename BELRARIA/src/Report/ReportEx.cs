/*
 * Adds the row header width to the widths of all visible columns, giving the horizontal space a
 * grid's displayed columns need.
 */
using System.Windows.Forms;

namespace BELRARIA.Report
{
    class ReportEx
    {
        public static int DisColumnWidth(System.Windows.Forms.DataGridView gv)
        {
            int width = gv.RowHeadersWidth;
            for (int i = 0; i < gv.ColumnCount; i++)
            {
                if (gv.Columns[i].Visible)
                    width += gv.Columns[i].Width;
            }
            return width;
        }
    }
}
