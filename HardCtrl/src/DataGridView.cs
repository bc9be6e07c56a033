/*
 * Provides a DataGridView subclass with fixed styling that numbers its rows in the row headers,
 * paints row headers and grouped column headers itself, converts typed full-width digits and
 * reports data errors in a message box. Grouped headers depend on column names containing a NUL
 * character and on a GvCombineColumnInfo in the grid's Tag, which sets the caption band height,
 * the text format and how the caption is found.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace HardCtrl {
	public class MyGridView : DataGridView {
		protected StringFormat sf0 = new StringFormat();
		public MyGridView() {
			// Adding and deleting rows start off; an owner that wants them must turn them back on
			// after construction.
			AllowUserToAddRows = AllowUserToDeleteRows = false;
			ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
			RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
			RowHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
			BackgroundColor = Color.AliceBlue;
			BorderStyle = BorderStyle.None;
			SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			ShowCellToolTips = false;
			Margin = new Padding(0);
			AllowUserToResizeRows = false;
			RowTemplate.Height = 18;
			DefaultCellStyle.SelectionBackColor = Color.PaleTurquoise;
			DefaultCellStyle.SelectionForeColor = Color.Black;
		}
		protected override void OnRowsAdded(DataGridViewRowsAddedEventArgs e) {
			base.OnRowsAdded(e);
			// Renumbering after each add or remove keeps the headers contiguous: removing row 2 of
			// 4 relabels the rest 1, 2, 3.
			Gv_InitRowIndex(this);
		}
		protected override void OnRowsRemoved(DataGridViewRowsRemovedEventArgs e) {
			base.OnRowsRemoved(e);
			Gv_InitRowIndex(this);
		}
		public static void Gv_InitRowIndex(params DataGridView[] gv) {
			for (int i = 0; i < gv.Length; i++) {
				for (int j = 0; j < gv[i].RowCount; j++) gv[i].Rows[j].HeaderCell.Value = (j + 1).ToString();	// Mono: the row header holds a string
			}
		}
		protected override void OnDataError(bool displayErrorDialogIfNoHandler, DataGridViewDataErrorEventArgs e) {
			// Replaces the default error handling with a message box; base is not called.
			MessageBox.Show(e.Exception.Message);
		}
		protected override void OnCellPainting(DataGridViewCellPaintingEventArgs e) {
			base.OnCellPainting(e);
			int columnIndex = e.ColumnIndex;
			if (columnIndex >= 0 && Columns[columnIndex] is DataGridViewImageColumn) {	//为了不在重画图片转换为Bitmap后破坏图像的(只不过此时不再需要重画)
				// Image cells are painted and marked handled here, so the default painter does not
				// draw them again.
				bool selected = (e.State & DataGridViewElementStates.Selected) != 0;
				e.PaintBackground(e.ClipBounds, selected);
				if (e.Value != null) e.PaintContent(e.ClipBounds);
				e.Handled = true;
			}
			Graphics g = e.Graphics;
			// A header whose column name contains a NUL belongs to a group: the part before the
			// NUL is the group caption, and adjacent columns with the same prefix share it.
			// Example: columns named A, NUL, x and A, NUL, y side by side draw one caption A
			// across both widths, each with its own header text below.
			if (columnIndex >= 0 && e.RowIndex == -1 && Columns[columnIndex].Name.Contains("\0")) {
				e.AdvancedBorderStyle.Right = DataGridViewAdvancedCellBorderStyle.None;
				e.PaintBackground(e.ClipBounds, false);
				// Grouped headers require the grid's Tag to hold a GvCombineColumnInfo.
				GvCombineColumnInfo comb = Tag as GvCombineColumnInfo;
				string left = Columns[columnIndex].Name.Split('\0')[0];
				int X0 = e.CellBounds.Left;
				// Walks left, then right, over neighbours with the same prefix, widening X0 and X1
				// to the whole group span.
				for (columnIndex--; columnIndex >= 0; columnIndex--) {
					if (Columns[columnIndex].Name.Contains("\0") == false || Columns[columnIndex].Name.Split('\0')[0] != left) break;
					X0 -= Columns[columnIndex].Width;
				}
				int X1 = e.CellBounds.Right;
				for (columnIndex = e.ColumnIndex + 1; columnIndex < ColumnCount; columnIndex++) {
					if (Columns[columnIndex].Name.Contains("\0") == false || Columns[columnIndex].Name.Split('\0')[0] != left) break;
					X1 += Columns[columnIndex].Width;
				}
				Rectangle r = e.CellBounds;
				r.X = X0; r.Width = X1 - X0; r.Height = comb.combH;
				g.DrawLine(Pens.Gray, r.Left, r.Top, r.Left, e.CellBounds.Bottom);
				string str = left + comb.str;
				// With useHideHeader the caption is the header text of the column named prefix
				// plus comb.str, not that name itself.
				if (comb.useHideHeader) str = Columns[str].HeaderText;
				r.Y += 1;
				g.DrawString(str, Font, Brushes.Black, r, comb.sfComb);
				r = e.CellBounds;
				// The part below the caption band shows this column's own header value, set off by
				// a line.
				r.Y = comb.combH + 1; r.Height -= comb.combH;
				g.DrawLine(Pens.Gray, r.Left, r.Top, r.Right, r.Top);
				g.DrawString(e.Value.ToString(), Font, Brushes.Black, r, comb.sfComb);
				e.Handled = true;
			}
			// Row headers: the cell style alignment is mapped onto sf0, and the header value is
			// drawn with it, or ? when the value is null.
			if (columnIndex == -1 && e.RowIndex >= 0) {
				//overwrite the alignment setting
				switch (e.CellStyle.Alignment) {
					case DataGridViewContentAlignment.TopLeft: sf0.Alignment = StringAlignment.Near; sf0.LineAlignment = StringAlignment.Near; break;
					case DataGridViewContentAlignment.TopCenter: sf0.Alignment = StringAlignment.Center; sf0.LineAlignment = StringAlignment.Near; break;
					case DataGridViewContentAlignment.TopRight: sf0.Alignment = StringAlignment.Far; sf0.LineAlignment = StringAlignment.Near; break;
					case DataGridViewContentAlignment.MiddleLeft: sf0.Alignment = StringAlignment.Near; sf0.LineAlignment = StringAlignment.Center; break;
					case DataGridViewContentAlignment.MiddleCenter: sf0.Alignment = StringAlignment.Center; sf0.LineAlignment = StringAlignment.Center; break;
					case DataGridViewContentAlignment.MiddleRight: sf0.Alignment = StringAlignment.Far; sf0.LineAlignment = StringAlignment.Center; break;
					case DataGridViewContentAlignment.BottomLeft: sf0.Alignment = StringAlignment.Near; sf0.LineAlignment = StringAlignment.Far; break;
					case DataGridViewContentAlignment.BottomCenter: sf0.Alignment = StringAlignment.Center; sf0.LineAlignment = StringAlignment.Far; break;
					case DataGridViewContentAlignment.BottomRight: sf0.Alignment = StringAlignment.Far; sf0.LineAlignment = StringAlignment.Far; break;
				}
				bool selected = (e.State & DataGridViewElementStates.Selected) != 0;
				e.PaintBackground(e.ClipBounds, selected);
				string content = e.Value != null ? e.Value.ToString() : "?";
				e.Graphics.DrawString(content, Font, Brushes.Black, e.CellBounds, sf0);
				e.Handled = true;
			}
		}
		protected override void OnEditingControlShowing(DataGridViewEditingControlShowingEventArgs e) {
			base.OnEditingControlShowing(e);
			TextBox tb = e.Control as TextBox;
			// Hooks the key filter onto the editing text box each time an editor is shown.
			tb.KeyPress += new KeyPressEventHandler(tb_KeyPress);
		}
		/// <summary>
		/// Example: the full-width digit ０ is 65296; minus 65248 gives 48, the ordinary 0. Other
		/// characters pass through unchanged.
		/// </summary>
		static void tb_KeyPress(object sender, KeyPressEventArgs e) {
			if (e.KeyChar >= 65296 && e.KeyChar <= 65305) {	//全角数字
				e.KeyChar -= Convert.ToChar(65248);					//全角与半角数字相差65248！
			}
		}
		public void VirtualDeleteKey() {
			try {
			// Posts a Delete key press to the grid's own handle, so it acts as if the user pressed
			// Delete; if posting throws, the key events are raised on the UI thread through
			// BeginInvoke instead.
			g.PostMessage(Handle, 0x0100, (IntPtr)Keys.Delete, IntPtr.Zero);	//WM_KEYDOWN
			g.PostMessage(Handle, 0x0101, (IntPtr)Keys.Delete, IntPtr.Zero);	//WM_KEYUP
			} catch (Exception) {	// Mono: no user32; the key events are posted the Mono way
				BeginInvoke(new MethodInvoker(delegate { OnKeyDown(new KeyEventArgs(Keys.Delete)); OnKeyUp(new KeyEventArgs(Keys.Delete)); }));
			}
		}
		public void DelSelRows() {
			// Removes the first selected row until none remain. When the row just deselected was
			// the last selected one and the removal leaves one row selected, that selection is
			// cleared, so no row ends up selected.
			while (SelectedRows.Count > 0) {
				int idx = SelectedRows[0].Index;
				SelectedRows[0].Selected = false;
				bool firstRow = SelectedRows.Count == 0;
				Rows.RemoveAt(idx);
				if (firstRow && SelectedRows.Count == 1) SelectedRows[0].Selected = false;
			}
		}
	}

	public class GvCombineColumnInfo {
		public StringFormat sfComb = new StringFormat();
		/// <summary>
		/// Height of the caption band at the top of grouped headers; the rest of the header shows
		/// each column's own text.
		/// </summary>
		public int combH = 0;
		/// <summary>
		/// Appended to the group prefix: the result is the caption itself, or, with useHideHeader,
		/// the name of the column whose header text is shown.
		/// </summary>
		public string str = "";
		public bool useHideHeader = false;
		public GvCombineColumnInfo() {
			sfComb.LineAlignment = sfComb.Alignment = StringAlignment.Center;
		}
	}
}
