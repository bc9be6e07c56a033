/*
 * Gathers a DataGridView's visible columns in on-screen order and splits them into groups that
 * each fit a given page width. When row headers show, an empty column as wide as them is put
 * first. Get builds one full set through Get1, then split moves columns out of it page by page,
 * starting each page with a copy of that row-header column. Width1 and xFrom give a group's total
 * width and its centered left offset.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace HardCtrl {
    public class GvHeaders {
        public GvHeaders(DataGridView gv, int pgWidth, int combHeight) {
            this.gv = gv; this.pgWidth = pgWidth; this.combHeight = combHeight;
        }
        public DataGridView gv { get; private set; }
        /// <summary>
        /// Copies alColumns into a new array on every call, so each Width1 read builds it again.
        /// </summary>
        public DataGridViewColumn[] Columns { get { return (DataGridViewColumn[])alColumns.ToArray(typeof(DataGridViewColumn)); } }
        public const int Height2 = 35;
        public int pgWidth { get; private set; }
        public int combHeight { get; private set; }
        public ArrayList alColumns = new ArrayList();
        public Object[] values;
        public Color[] colors;
        public int ColumnHeadersHeight { get; set; }
        public int NoWidth { get; set; }
        public float xFrom { get { return (pgWidth - Width1) / 2; } }
        public int Width1 {
            get {
                int w = 0;
                foreach (var c1 in Columns) w += c1.Width;
                return w;
            }
        }
        /// <summary>
        /// Skips index 0 when a row-header column exists, giving the next data column still left;
        /// null once no data columns remain.
        /// </summary>
        DataGridViewColumn First {
            get {
                var i1 = NoWidth == 0 ? 0 : 1;
                if (i1 >= alColumns.Count) return null;
                return alColumns[i1] as DataGridViewColumn;
            }
        }
        public static GvHeaders[] Get(int pgWidth, DataGridView gv, params string[] excepts) {
            return Get(pgWidth, gv, 0, excepts);
        }
        public static GvHeaders[] Get(int pgWidth, DataGridView gv, int combHeight, params string[] excepts) {
            return split(Get1(pgWidth, gv, combHeight, excepts));
        }
        private static GvHeaders[] split(GvHeaders gvHeaders0) {
            var it = gvHeaders0;
            if (it == null || it.First == null) return null;
            if (it.Width1 <= it.pgWidth) return new GvHeaders[] { it };
            // Target page width spreads the data width evenly: Width1 1000, NoWidth 40, pgWidth
            // 500 gives delta 960, c0 = ceil(960 / 460) = 3 and newW = 40 + 320 = 360.
            float delta = it.Width1 - it.NoWidth;
            var c0 = (int)Math.Ceiling(delta / (it.pgWidth - it.NoWidth));
            var newW = it.NoWidth + delta / c0;
            var o = new GvHeaders[0];
            while (it.First != null) {
                var reRow = it.Columns[0];
                var newIt = new GvHeaders(it.gv, it.pgWidth, it.combHeight) { ColumnHeadersHeight = it.ColumnHeadersHeight };
                if (it.NoWidth != 0) newIt.alColumns.Add(reRow.Clone());
                // Each page takes at least one data column, even one wider than pgWidth, so the
                // outer loop always empties it.
                newIt.alColumns.Add(it.First);
                it.alColumns.Remove(it.First);
                // Filling stops once the page reaches newW, or when the next column would make it
                // pgWidth or wider.
                while (it.First != null && newIt.Width1 < newW && newIt.Width1 + it.First.Width < it.pgWidth) {
                    newIt.alColumns.Add(it.First);
                    it.alColumns.Remove(it.First);
                }
                g.Append(ref o, newIt);
            }
            return o;
        }
        public static GvHeaders Get1(int pgWidth, DataGridView gv, int combHeight, params string[] excepts) {
            // A grid with no rows yields null, which split passes on as null.
            if (gv.RowCount == 0) return null;
            var g0 = new GvHeaders(gv, pgWidth, combHeight);
            g0.ColumnHeadersHeight = gv.ColumnHeadersHeight;
            if (gv.RowHeadersVisible) {
                var c = new DataGridViewColumn();
                g0.alColumns.Add(c);
                g0.NoWidth = c.Width = gv.RowHeadersWidth;
            }
            else g0.NoWidth = 0;
            // i is used as a display index; ret finds the visible column shown there, so columns
            // are added in on-screen order and hidden ones are left out.
            for (int i = 0; i < gv.ColumnCount; i++) {
                var c1 = ret(gv, i);
                if (c1 == null) continue;
                // Columns are excluded by their Name.
                if (excepts.Length != 0 && Array.IndexOf(excepts, c1.Name) >= 0) continue;
                g0.alColumns.Add(c1);
            }
            return g0;
        }
        static DataGridViewColumn ret(DataGridView gv, int display) {
            for (int i = 0; i < gv.ColumnCount; i++) {
                var c = gv.Columns[i];
                if (c.Visible && (c.DisplayIndex == display)) return c;
            }
            return null;
        }
    }
}
