/*
 * A grid that shows only its column header row, with a TreeView child laid over the rest of the
 * control, so the tree appears under column headers. The drawing, image, node and expand/collapse
 * members forward to that inner tree. Header columns are unsortable and fixed, and their widths
 * are set as fractions of the control width. Double-clicking a node does not expand or collapse
 * it: the mouse-down click count is recorded, the before-expand and before-collapse handlers check
 * it, and the double-click is passed on through this control's own event.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace BELRARIA.Common
{
	public class MyTreeView : DataGridView
	{
		
		#region 共有プロパティ

		/// <summary>
		/// TreeViewのDrawModeです。
		/// </summary>
		public TreeViewDrawMode DrawMode {
			get {
				return tv.DrawMode;
			}
			set {
				tv.DrawMode = value;
			}
		}

		/// <summary>
		/// TreeViewのImageListです。
		/// </summary>
		public ImageList ImageList {
			get {
				return tv.ImageList;
			}
			set {
				tv.ImageList = value;
			}
		}

		/// <summary>
		/// TreeViewのNodesです。
		/// </summary>
		public TreeNodeCollection Nodes {
			get {
				return tv.Nodes;
			}
		}

		/// <summary>
		/// TreeViewのSelectedNodeです。
		/// </summary>
		public TreeNode SelectedNode {
			get {
				return tv.SelectedNode;
			}
		}

		/// <summary>
		/// 0列目の幅
		/// </summary>
		public int Width0 {
			get {
				return Columns[0].Width;
			}
		}

		/// <summary>
		/// 1列目の幅
		/// </summary>
		public int Width1 {
			get {
				return Columns[1].Width;
			}
		}

		/// <summary>
		/// 2列目の幅
		/// </summary>
		public int Width2 {
			get{
				return Columns[2].Width;
			}
		}

		#endregion

		#region 共有メソッド

		/// <summary>
		/// Headerの文字列を繰り返し指定できます。
		/// </summary>
		/// <param name="headers"></param>
		public void SetHeaderTexts(params string[] headers)
		{
			// Adds unnamed columns until there are at least as many as headers; any columns beyond
			// the headers keep their old header text.
			while (ColumnCount < headers.Length)
				Columns.Add("", "");
			for (int i = 0; i < headers.Length; i++)
			{
				Columns[i].HeaderText = headers[i];
				Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
			}
		}

		/// <summary>
		/// Headerの幅を繰り返し指定できます。
		/// </summary>
		/// <param name="widths"></param>
		public void SetHeaderWidths(params float[] widths) {
			int sum = 0;
			// Each fraction of the control width sizes one column except the last; fractions
			// beyond ColumnCount - 1 are ignored.
			for (int i = 0; i < widths.Length && i < this.ColumnCount - 1; i++) {
				Columns[i].Width = Convert.ToInt32((this.Width * widths[i]));
				sum += Columns[i].Width;
			}
			// The last column takes what is left, less 2 pixels. Example: Width 400, three columns
			// and widths 0.5 and 0.3 give 200, 120 and 400 - 320 - 2 = 78.
			Columns[this.ColumnCount - 1].Width = (this.Width - sum - 2);
		}

		/// <summary>
		/// すべてのノードを展開します。
		/// </summary>
		public void Expand() {
			tv.ExpandAll();
		}

		/// <summary>
		/// すべてのノードを折りたたみます。
		/// </summary>
		public void Collapse() {
			tv.CollapseAll();
		}

		#endregion

		#region プライベートメンバ

		/// <summary>
		/// 本体のTreeView
		/// </summary>
		private TreeView tv = new TreeView();

		/// <summary>
		/// Click count of the last mouse-down on the tree; a value above 1 makes the next expand or
		/// collapse get cancelled.
		/// </summary>
		private int mouse_clicks = 0;

		private Pen penFocus = new Pen(Color.Azure);

		#endregion

		#region コンストラクタ

		/// <summary>
		/// MyTreeViewクラスの新しいインスタンスを初期化します。
		/// </summary>
		public MyTreeView() {
			// Scrolling, resizing and row headers are turned off because only the grid's header
			// row is meant to be seen above the tree.
			ScrollBars = ScrollBars.None;
			AllowUserToResizeColumns = false;
			ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			BorderStyle = BorderStyle.None;
			RowHeadersVisible = false;

			// As a child control, the tree paints over the grid's cell area; OnResize keeps it
			// placed under the headers.
			Controls.Add(tv);
			tv.Anchor |= AnchorStyles.Bottom | AnchorStyles.Right;
			tv.MouseDown += new MouseEventHandler(tv_MouseDown);
			tv.DrawNode += new DrawTreeNodeEventHandler(tv_DrawNode);
			tv.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(tv_NodeMouseDoubleClick);
			tv.BeforeExpand += new TreeViewCancelEventHandler(tv_BeforeExpand);
			tv.BeforeCollapse += new TreeViewCancelEventHandler(tv_BeforeCollapse);
		}

		#endregion

		#region イベント処理

		/// <summary>
		/// The tree starts 2 pixels above the header bottom and is 2 pixels taller to make up for
		/// it, so its bottom meets the control's. Example: Height 300 and header height 23 give top
		/// 21 and height 279.
		/// </summary>
		protected override void OnResize(EventArgs e) {
			base.OnResize(e);

			// TreeViewの位置を合わせます。
			tv.Location = new Point(0, ColumnHeadersHeight - 2);
			tv.Width = Width;
			tv.Height = Height - ColumnHeadersHeight + 2;
		}

		private void tv_BeforeExpand(object sender, TreeViewCancelEventArgs e) {
			// Cancels the toggle that a double-click would cause and resets the count, so the next
			// single-click expand or collapse still goes through.
			if (mouse_clicks > 1) { e.Cancel = true; mouse_clicks = 0; }
		}

		private void tv_BeforeCollapse(object sender, TreeViewCancelEventArgs e) {
			if (mouse_clicks > 1) { e.Cancel = true; mouse_clicks = 0; }
		}

		private void tv_MouseDown(object sender, MouseEventArgs e) {
			// Selects the node under the pointer for any mouse button; any exception from the
			// selection change is swallowed.
			mouse_clicks = e.Clicks;
			try {
				tv.SelectedNode = tv.GetNodeAt(e.X, e.Y);
			}
			catch { }
		}

		public event TreeNodeMouseClickEventHandler NodeMouseDoubleClick;

		private void tv_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e) {
			// Resets the count so a later expand or collapse is not cancelled, then raises this
			// control's event with the inner tree as sender.
			mouse_clicks = 0;
			if (NodeMouseDoubleClick != null)
				NodeMouseDoubleClick(sender, e);
		}

		public event DrawTreeNodeEventHandler DrawNode;

		/// <summary>
		/// Runs only when DrawMode is an owner-draw mode. It paints the node background and text
		/// using this control's Font, then lets DrawNode subscribers draw on top.
		/// </summary>
		private void tv_DrawNode(object sender, DrawTreeNodeEventArgs e) {
			Rectangle r = e.Bounds;
			// The text box is shifted 1 pixel right and 2 down and widened by 10, so the text is
			// not clipped at the node's own bounds.
			r.Offset(1, 2);
			r.Width += 10;
			r.Height -= 1;
			if ((e.State & TreeNodeStates.Selected) != 0) {
				e.Graphics.FillRectangle(Brushes.DodgerBlue, e.Bounds);
				e.Graphics.DrawString(e.Node.Text, Font, Brushes.White, r);
			}
			else {
				e.Graphics.FillRectangle(Brushes.White, e.Bounds);
				e.Graphics.DrawString(e.Node.Text, Font, Brushes.Black, r);
			}
			if (DrawNode != null)
				DrawNode(sender, e);
		}

		#endregion
	}
}
