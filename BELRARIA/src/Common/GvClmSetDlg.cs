using System;
using System.Windows.Forms;
using System.Drawing;
using HardCtrl;

namespace BELRARIA.Common
{
    public partial class GvClmSetDlg : Form
    {
        /// <summary>
        /// Runs after the designer setup so the localized title, header texts, button texts and
        /// images replace the designer's placeholder values.
        /// </summary>
        public GvClmSetDlg()
        {
            InitializeComponent();
            AppUtils.Form_Apply0(this, false);

            // Title
            Text = ResourceStrings.GvClmSetDlg.Title;
            // GridView
            gvClmSet.BorderStyle = BorderStyle.FixedSingle;
            clmVisible.HeaderText = ResourceStrings.General.Visible;
            clmName.HeaderText = ResourceStrings.General.clmName;
            clmFormat.HeaderText = ResourceStrings.General.Format;
            // Buttons
            btnOK.Text = ResourceStrings.Common.OK;
            btnCancel.Text = ResourceStrings.Common.Cancel;
            btnDefault.Text = ResourceStrings.General.Default;
            btnTop.Image = Images.General.Top;
            btnUp.Image = Images.General.Up;
            btnDown.Image = Images.General.Down;
            btnBottom.Image = Images.General.Bottom;
        }

        /// <summary>
        /// Snapshots each grid row's visible flag, format and tag in row order; the Name column is
        /// not captured, because the tag alone identifies the source column.
        /// </summary>
        private RowValues[] ToRowValues()
        {
            RowValues[] rows = new RowValues[gvClmSet.RowCount];
            for (int i = 0; i < rows.Length; i++)
            {
                rows[i] = new RowValues();
                rows[i].visible = (bool)gvClmSet.Rows[i].Cells[clmVisible.Index].Value;
                rows[i].format = (string)gvClmSet.Rows[i].Cells[clmFormat.Index].Value;
                rows[i].tag = (string)gvClmSet.Rows[i].Tag;
            }
            return rows;
        }

        /// <summary>
        /// Resizes the grid to the snapshot's length and restores visible, format and tag per row,
        /// so the following write method applies them as if the user had edited the grid; Name
        /// cells are not restored.
        /// </summary>
        private void FromRowValues(RowValues[] rows)
        {
            gvClmSet.RowCount = rows.Length;
            for (int i = 0; i < rows.Length; i++)
            {
                gvClmSet.Rows[i].Cells[clmVisible.Index].Value = rows[i].visible;
                gvClmSet.Rows[i].Cells[clmFormat.Index].Value = rows[i].format;
                gvClmSet.Rows[i].Tag = rows[i].tag;
            }
        }

        #region Renmeria DataGridView

        /// <summary>
        /// Reads gv into the grid and returns its state without showing the dialog; the tags hold
        /// column indices, so the result only fits a grid with the same columns.
        /// </summary>
        public RowValues[] SstRead(DataGridView gv)
        {
            sstRead(gv);
            return ToRowValues();
        }
        /// <summary>
        /// Loads a snapshot into the grid and applies it to gv without showing the dialog; every
        /// tag must be a valid column index of gv.
        /// </summary>
        public void SstWrite(DataGridView gv, RowValues[] rowValues)
        {
            FromRowValues(rowValues);
            sstWrite(gv);
        }

        /// <summary>
        /// Lists every column whose name does not start with "clmfst". EndEdit first commits any
        /// pending cell edit in the source grid. Rows are added one at a time because skipped
        /// columns get no row.
        /// </summary>
        private void sstRead(DataGridView gv)
        {
            const string fstPrefix = "clmfst";
            gv.EndEdit();
            DataGridViewColumnCollection gvcc = gv.Columns;
            gvClmSet.RowCount = 0;
            for (int i = 0; i < gvcc.Count; i++)
            {
                // find returns the column whose DisplayIndex equals i, so rows follow the
                // on-screen order rather than the collection order.
                DataGridViewColumn clm = find(gvcc, i);
                string name = clm.Name;
                if (name.StartsWith(fstPrefix))
                    continue;
                gvClmSet.RowCount++;
                DataGridViewRow row = gvClmSet.Rows[gvClmSet.RowCount - 1];
                row.Cells[clmVisible.Name].Value = clm.Visible;
                string headerText = clm.HeaderText;
                // An empty header would give a blank row, so the column name is shown in brackets
                // instead; a column named clmX with no header appears as [clmX].
                if (headerText == "")
                    headerText = "[" + name + "]";
                row.Cells[clmName.Name].Value = headerText;
                row.Cells[clmFormat.Name].Value = clm.DefaultCellStyle.Format;
                // The Index, not the display position, is stored so that the write method can
                // still locate the column after the user reorders rows.
                row.Tag = clm.Index.ToString();
            }
        }

        private void sstWrite(DataGridView gv)
        {
            DataGridViewColumnCollection gvcc = gv.Columns;
            for (int j = 0; j < gvClmSet.RowCount; j++)
            {
                DataGridViewRow row = gvClmSet.Rows[j];
                // The tag recovers the column wherever its row was moved, and the row's position j
                // decides the column's new display position.
                DataGridViewColumn clm = gvcc[int.Parse((string)row.Tag)];
                clm.Visible = (bool)row.Cells[clmVisible.Name].Value;
                // Listed columns are placed from display position 2 onward: the first row goes to
                // 2, the second to 3, and so on.
                clm.DisplayIndex = 2 + j;
                clm.DefaultCellStyle.Format = (string)row.Cells[clmFormat.Name].Value;
            }
        }

        /// <summary>
        /// A non-null title is prefixed to the localized dialog title. The source grid is changed
        /// only on OK, and Cancel leaves it as it was.
        /// </summary>
        public DialogResult SstDialog(string title, DataGridView gv, int[] dfts)
        {
            if (title != null)
                Text = title + " " + ResourceStrings.GvClmSetDlg.Title;
            sstRead(gv);
            DialogResult res = ShowDialog(dfts);
            if (res == DialogResult.OK)
                sstWrite(gv);
            return res;
        }

        #endregion


        #region Renmeria DataGridView, Common Version

        /// <summary>
        /// Same snapshot pattern as SstRead, but only the columns that smyComRead lists are
        /// included.
        /// </summary>
        public RowValues[] SmyComRead(DataGridView gv)
        {
            smyComRead(gv);
            return ToRowValues();
        }
        public void SmyComWrite(DataGridView gv, RowValues[] rowValues)
        {
            FromRowValues(rowValues);
            smyComWrite(gv);
        }

        /// <summary>
        /// Lists only columns whose names start with "clmsc" and contain no null character, in
        /// display order.
        /// </summary>
        private void smyComRead(DataGridView gv)
        {
            const string comPrefix = "clmsc";
            gv.EndEdit();
            DataGridViewColumnCollection gvcc = gv.Columns;
            gvClmSet.RowCount = 0;
            for (int i = 0; i < gvcc.Count; i++)
            {
                DataGridViewColumn clm = find(gvcc, i);
                string name = clm.Name;
                if (name.Contains("\0") || !name.StartsWith(comPrefix))
                    continue;
                gvClmSet.RowCount++;
                DataGridViewRow row = gvClmSet.Rows[gvClmSet.RowCount - 1];
                row.Cells[clmVisible.Name].Value = clm.Visible;
                string headerText = clm.HeaderText;
                if (headerText == "")
                    headerText = "[" + name + "]";
                row.Cells[clmName.Name].Value = headerText;
                row.Cells[clmFormat.Name].Value = clm.DefaultCellStyle.Format;
                row.Tag = clm.Index.ToString();
            }
        }

        private void smyComWrite(DataGridView gv)
        {
            DataGridViewColumnCollection gvcc = gv.Columns;
            for (int j = 0; j < gvClmSet.RowCount; j++)
            {
                DataGridViewRow row = gvClmSet.Rows[j];
                DataGridViewColumn clm = gvcc[int.Parse((string)row.Tag)];
                clm.Visible = (bool)row.Cells[clmVisible.Name].Value;
                // Unlike sstWrite, positions start at 0, so the listed columns take display
                // positions 0, 1, 2 and so on in row order.
                clm.DisplayIndex = j;
                clm.DefaultCellStyle.Format = (string)row.Cells[clmFormat.Name].Value;
            }
        }

        public DialogResult SmyComDialog(string title, DataGridView gv, int[] dfts)
        {
            if (title != null)
                Text = title + " " + ResourceStrings.GvClmSetDlg.Title;
            smyComRead(gv);
            DialogResult res = ShowDialog(dfts);
            if (res == DialogResult.OK)
                smyComWrite(gv);
            return res;
        }

        #endregion

        #region Renmeria DataGridView, Para Version

        /// <summary>
        /// Visibility here comes from paras, not from the columns' Visible property, so paras must
        /// be non-null.
        /// </summary>
        public RowValues[] SmyParaRead(DataGridView gv, string[] paras)
        {
            smyParaRead(gv, paras);
            return ToRowValues();
        }
        public void SmyParaWrite(DataGridView gv, ref string[] paras, RowValues[] rowValues)
        {
            FromRowValues(rowValues);
            smyParaWrite(gv, ref paras);
        }

        /// <summary>
        /// Lists columns that neither start with "clmsc" nor contain a null character, and checks a
        /// row when its column name appears in paras. The original name is kept in the Name cell's
        /// Tag, because the displayed header may differ. The ordering pass and the Default button
        /// match on that Tag.
        /// </summary>
        private void smyParaRead(DataGridView gv, string[] paras)
        {
            const string comPrefix = "clmsc";
            gv.EndEdit();
            DataGridViewColumnCollection gvcc = gv.Columns;
            gvClmSet.RowCount = 0;
            for (int i = 0; i < gvcc.Count; i++)
            {
                DataGridViewColumn clm = find(gvcc, i);
                string name = clm.Name;
                if (name.Contains("\0") || name.StartsWith(comPrefix))
                    continue;
                gvClmSet.RowCount++;
                DataGridViewRow row = gvClmSet.Rows[gvClmSet.RowCount - 1];
                int k = Array.IndexOf(paras, name);
                bool visible = k >= 0;
                row.Cells[clmVisible.Name].Value = visible;
                string headerText = clm.HeaderText;
                if (headerText == "")
                    headerText = "[" + name + "]";
                // clmname value can be modified, so clmname tag record the original value
                row.Cells[clmName.Name].Value = headerText;
                row.Cells[clmName.Name].Tag = name;
                // clmformat value can be modified
                row.Cells[clmFormat.Name].Value = clm.DefaultCellStyle.Format;
                row.Tag = clm.Index.ToString();
            }
            // Second pass: the row for paras[i] is moved to position i, so checked rows come first
            // in paras order. For example, paras {"b","a"} over rows a, b, c moves b up to 0,
            // giving b, a, c.
            for (int i = 0; i < paras.Length; i++)
            {
                for (int j = 0; j < gvClmSet.RowCount; j++)
                {
                    if ((string)gvClmSet.Rows[j].Cells[clmName.Name].Tag == paras[i])
                    {
                        DataGridViewRow row = gvClmSet.Rows[j];
                        // Each move changes row.Index, and these loops repeat until the row sits
                        // exactly at position i.
                        for (; row.Index > i; AppUtils.MoveRows(gvClmSet, GvRowsUpDown.Up, row.Index)) ;
                        for (; row.Index < i; AppUtils.MoveRows(gvClmSet, GvRowsUpDown.Down, row.Index)) ;
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds paras from scratch. It is first emptied, then each checked row's column name is
        /// added in row order. Column visibility and display order are left alone, and only the
        /// format is written back to gv.
        /// </summary>
        private void smyParaWrite(DataGridView gv, ref string[] paras)
        {
            DataGridViewColumnCollection gvcc = gv.Columns;
            Array.Resize(ref paras, 0);
            for (int j = 0; j < gvClmSet.RowCount; j++)
            {
                DataGridViewRow row = gvClmSet.Rows[j];
                DataGridViewColumn clm = gvcc[int.Parse((string)row.Tag)];
                if ((bool)row.Cells[clmVisible.Name].Value)
                    HardCtrl.HardGlobals.Append(ref paras, clm.Name);
                clm.DefaultCellStyle.Format = (string)row.Cells[clmFormat.Name].Value;
            }
        }

        /// <summary>
        /// Defaults here are column names, so the Default button's Tag receives a string[] and the
        /// form is shown with the base ShowDialog instead of the int[] overload. paras is replaced
        /// only on OK.
        /// </summary>
        public DialogResult SmyParaDialog(string title, DataGridView gv, ref string[] paras, string[] dfts)
        {
            if (title != null)
                Text = title + " " + ResourceStrings.GvClmSetDlg.Title;
            // Shows
            smyParaRead(gv, paras);
            btnDefault.Enabled = dfts != null;
            btnDefault.Tag = dfts;
            DialogResult res = base.ShowDialog();
            // Writes
            if (res == DialogResult.OK)
                smyParaWrite(gv, ref paras);
            return res;
        }

        #endregion


        #region Calibration DataGridView

        /// <summary>
        /// Snapshot variant of CalibDialog; merged rows keep their comma-separated tags in
        /// RowValues.tag.
        /// </summary>
        public RowValues[] CalibRead(DataGridView gv)
        {
            calibRead(gv);
            return ToRowValues();
        }
        public void CalibWrite(DataGridView gv, RowValues[] rowValues)
        {
            FromRowValues(rowValues);
            calibWrite(gv);
        }

        /// <summary>
        /// Merges a column into an existing row that has the same base name. That row is shown as
        /// {name}, its format is cleared and the column index is appended to its tag. Returns false
        /// when no row matches, so the caller adds a new row.
        /// </summary>
        private bool chkRowsContain(DataGridViewRowCollection rows, string name, int index)
        {
            for (int i = 0; i < rows.Count; i++)
            {
                if ((string)rows[i].Cells[clmName.Name].Tag == name)
                {
                    rows[i].Cells[clmName.Name].Value = "{" + name + "}";
                    rows[i].Cells[clmFormat.Name].Value = "";
                    rows[i].Tag += "," + index.ToString();
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Columns whose names contain a null character are grouped by the part before it. For
        /// example, two columns named Gain plus a null character plus a suffix, with indices 4 and
        /// 5, give one row showing {Gain} and tagged "4,5".
        /// </summary>
        private void calibRead(DataGridView gv)
        {
            gv.EndEdit();
            DataGridViewColumnCollection gvcc = gv.Columns;
            DataGridViewColumn[] clmOfR = new DataGridViewColumn[0];
            gvClmSet.RowCount = 0;
            for (int i = 0; i < gvcc.Count; i++)
            {
                DataGridViewColumn clm = find(gvcc, i);
                string name = clm.Name;
                if (name.Contains("\0"))
                {
                    // Only the part before the first null character is kept as the row's name.
                    name = name.Split(new char[] { '\0' })[0];
                    int k = clmOfR.Length;
                    Array.Resize(ref clmOfR, k + 1);
                    clmOfR[k] = clm;
                }
                if (chkRowsContain(gvClmSet.Rows, name, clm.Index))
                    continue;
                gvClmSet.RowCount++;
                DataGridViewRow row = gvClmSet.Rows[gvClmSet.RowCount - 1];
                row.Cells[clmVisible.Name].Value = clm.Visible;
                string headerText = clm.HeaderText;
                if (headerText == "")
                    headerText = "[" + name + "]";
                row.Cells[clmName.Name].Value = headerText;
                row.Cells[clmName.Name].Tag = name;
                row.Cells[clmFormat.Name].Value = clm.DefaultCellStyle.Format;
                row.Tag = clm.Index.ToString();
            }
        }

        /// <summary>
        /// visibleIndex hands out display positions in row order. A plain tag parses as one index.
        /// A merged tag such as "4,5" fails TryParse and takes the group branch, where every member
        /// column follows the row's check box and no format is written.
        /// </summary>
        private void calibWrite(DataGridView gv)
        {
            DataGridViewColumnCollection gvcc = gv.Columns;
            int visibleIndex = 0; int index;
            for (int j = 0; j < gvClmSet.RowCount; j++)
            {
                DataGridViewRow row = gvClmSet.Rows[j];
                DataGridViewColumn clm = int.TryParse((string)row.Tag, out index) ? gvcc[index] : null;
                if (clm == null)
                {
                    string[] strIndexes = ((string)row.Tag).Split(new char[]{ ',' });
                    for (int i = 0; i < strIndexes.Length; i++)
                    {
                        clm = gvcc[int.Parse(strIndexes[i])];
                        // In a group only visible members take a display position, and hidden ones
                        // keep theirs. Example: rows "0" checked, "4,5" checked and "2" unchecked
                        // give columns 0, 4, 5 and 2 the positions 0, 1, 2 and 3.
                        if ((bool)row.Cells[clmVisible.Name].Value)
                        {
                            clm.Visible = true;
                            clm.DisplayIndex = visibleIndex++;
                        }
                        else
                            clm.Visible = false;
                    }
                    continue;
                }
                clm.Visible = (bool)row.Cells[clmVisible.Name].Value;
                // A single-column row takes a display position even when it is unchecked.
                clm.DisplayIndex = visibleIndex++;
                clm.DefaultCellStyle.Format = (string)row.Cells[clmFormat.Name].Value;
            }
        }

        public DialogResult CalibDialog(string title, DataGridView gv, int[] dfts)
        {
            if (title != null)
                Text = title + " " + ResourceStrings.GvClmSetDlg.Title;
            calibRead(gv);
            DialogResult res = ShowDialog(dfts);
            if (res == DialogResult.OK)
                calibWrite(gv);
            return res;
        }

        #endregion


        /// <summary>
        /// Plain variant: every column is listed, and display positions are rewritten from 0.
        /// </summary>
        public RowValues[] Read(DataGridView gv)
        {
            read(gv);
            return ToRowValues();
        }
        public void Write(DataGridView gv, RowValues[] rowValues)
        {
            FromRowValues(rowValues);
            write(gv);
        }

        /// <summary>
        /// No column is skipped, so RowCount is set once up front and row i holds the column at
        /// display position i.
        /// </summary>
        private void read(DataGridView gv)
        {
            gv.EndEdit();
            DataGridViewColumnCollection gvcc = gv.Columns;
            gvClmSet.RowCount = gvcc.Count;
            for (int i = 0; i < gvcc.Count; i++)
            {
                DataGridViewRow row = gvClmSet.Rows[i];
                DataGridViewColumn clm = find(gvcc, i);
                row.Cells[clmVisible.Name].Value = clm.Visible;
                string headerText = clm.HeaderText;
                if (headerText == "")
                    headerText = "[" + clm.Name + "]";
                row.Cells[clmName.Name].Value = headerText;
                row.Cells[clmFormat.Name].Value = clm.DefaultCellStyle.Format;
                row.Tag = clm.Index.ToString();
            }
        }

        private void write(DataGridView gv)
        {
            DataGridViewColumnCollection gvcc = gv.Columns;
            for (int j = 0; j < gvClmSet.RowCount; j++)
            {
                DataGridViewRow row = gvClmSet.Rows[j];
                DataGridViewColumn clm = gvcc[int.Parse((string)row.Tag)];
                clm.Visible = (bool)row.Cells[clmVisible.Name].Value;
                clm.DisplayIndex = j;
                clm.DefaultCellStyle.Format = (string)row.Cells[clmFormat.Name].Value;
            }
        }

        /// <summary>
        /// Same read, show and write-on-OK sequence as the other *Dialog methods, using the
        /// unfiltered read and write.
        /// </summary>
        public DialogResult ShowDialog(string title, DataGridView gv, int[] dfts)
        {
            if (title != null)
                Text = title + " " + ResourceStrings.GvClmSetDlg.Title;
            read(gv);
            DialogResult res = ShowDialog(dfts);
            if (res == DialogResult.OK)
                write(gv);
            return res;
        }

        /// <summary>
        /// Enables Default only when defaults are given and stores them in its Tag for
        /// btnDefault_Click. The parameterless call resolves to Form.ShowDialog.
        /// </summary>
        private DialogResult ShowDialog(int[] dfts)
        {
            btnDefault.Enabled = dfts != null;
            btnDefault.Tag = dfts;
            return ShowDialog();
        }

        /// <summary>
        /// Linear search for the column at a display position; returns null when no column has it.
        /// </summary>
        public static DataGridViewColumn find(DataGridViewColumnCollection gvcc, int displayIndex)
        {
            for (int i = 0; i < gvcc.Count; i++)
                if (gvcc[i].DisplayIndex == displayIndex)
                    return gvcc[i];
            return null;
        }

        /// <summary>
        /// With an int[] of column indices, rows go back to ascending source-column Index order,
        /// with a merged row sorting by its first index. A row is checked only if that index is in
        /// the defaults.
        /// </summary>
        private void btnDefault_Click(object sender, EventArgs e) // Set to default state
        {
            if (btnDefault.Tag is int[])
            {
                int[] dfts = (int[])btnDefault.Tag;
                int[] dftsSorted = new int[0];
                for (int j = 0; j < gvClmSet.RowCount; j++)
                {
                    string tagStr = (string)gvClmSet.Rows[j].Tag;
                    int index = tagStr.Contains(",") ? int.Parse(tagStr.Split(new char[] { ',' })[0]) : int.Parse(tagStr);
                    HardGlobals.Append(ref dftsSorted, index);
                }
                Array.Sort(dftsSorted);
                for (int j = 0; j < gvClmSet.RowCount; j++)
                {
                    DataGridViewRow row = gvClmSet.Rows[j];
                    string tagStr = (string)row.Tag;
                    int index = tagStr.Contains(",") ? int.Parse(tagStr.Split(new char[] { ',' })[0]) : int.Parse(tagStr);
                    // i is the row's target position, equal to the rank of its index among all
                    // rows. Example: tags "2","0","1" sort to {0,1,2}, so the row tagged "2"
                    // belongs at position 2.
                    int i = Array.IndexOf(dftsSorted, index);
                    row.Cells[clmVisible.Index].Value = Array.IndexOf(dfts, index) >= 0;
                    // When the row moves, another row lands at position j, so j is decremented to
                    // process that position again.
                    if (row.Index != i) j--; // chk again due to row changed
                    for (; row.Index > i; AppUtils.MoveRows(gvClmSet, GvRowsUpDown.Up, row.Index)) ;
                    for (; row.Index < i; AppUtils.MoveRows(gvClmSet, GvRowsUpDown.Down, row.Index)) ;
                }
            }
            // With a string[] of column names, every row is unchecked first. Then the row for
            // dfts[i] is moved to position i and checked, matching on the original name kept in
            // the Name cell's Tag.
            if (btnDefault.Tag is string[])
            {
                string[] dfts = (string[])btnDefault.Tag;
                for (int j = 0; j < gvClmSet.RowCount; j++) // hide all
                    gvClmSet.Rows[j].Cells[clmVisible.Index].Value = false;
                for (int i = 0; i < dfts.Length; i++)
                {
                    for (int j = 0; j < gvClmSet.RowCount; j++)
                    {
                        if ((string)gvClmSet.Rows[j].Cells[clmName.Name].Tag == dfts[i])
                        {
                            DataGridViewRow row = gvClmSet.Rows[j];
                            for (; row.Index > i; AppUtils.MoveRows(gvClmSet, GvRowsUpDown.Up, row.Index)) ;
                            for (; row.Index < i; AppUtils.MoveRows(gvClmSet, GvRowsUpDown.Down, row.Index)) ;
                            row.Cells[clmVisible.Index].Value = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shared handler of the four move buttons; the sender picks the direction in which the
        /// selected rows of gvClmSet are moved.
        /// </summary>
        private void btns_Click(object sender, EventArgs e)
        {
            if (sender == btnTop)
                AppUtils.MoveSelRows(gvClmSet, GvRowsUpDown.Top);
            if (sender == btnUp)
                AppUtils.MoveSelRows(gvClmSet, GvRowsUpDown.Up);
            if (sender == btnDown)
                AppUtils.MoveSelRows(gvClmSet, GvRowsUpDown.Down);
            if (sender == btnBottom)
                AppUtils.MoveSelRows(gvClmSet, GvRowsUpDown.Bottom);
        }

    }

    /// <summary>
    /// Persistent state of one dialog row: the visible flag, the format string and the source
    /// column tag. The tag holds one index, or comma-separated indices for a merged Calib row.
    /// format is "0.000" until it is set.
    /// </summary>
    public class RowValues
    {
        public bool visible;
        public string format = "0.000";
        public string tag;

        /// <summary>
        /// Writes the fields in a fixed order that Load reads back. format and tag must be
        /// non-null, because BinaryWriter.Write(string) rejects null.
        /// </summary>
        public void Save(System.IO.BinaryWriter bw)
        {
            bw.Write(visible);
            bw.Write(format);
            bw.Write(tag);
        }

        /// <summary>
        /// Must read in the same order Save wrote: the bool, then format, then tag.
        /// </summary>
        public void Load(System.IO.BinaryReader br)
        {
            visible = br.ReadBoolean();
            format = br.ReadString();
            tag = br.ReadString();
        }
    }
}
