using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace HardCtrl {
	/// <summary>
	/// 控件页: the settings page of one or more controls in the instrument window. The plug-ins
	/// keep one template page per kind (Ctrl.CtrlPageStyle); the window shows a Clone of it.
	/// tabControl1 with tpHardParas and tpShows is built here; the subclass designers fill them.
	/// </summary>
	public class CtrlPage : UserControl {
		public CtrlData data;
		public Ctrl[] ctrls = new Ctrl[0];
		/// <summary>Schematic strip of this page in the instrument window.</summary>
		public CtrlPanel InsPanel;
		/// <summary>One page serves every control whose template has the same type.</summary>
		public bool Shared = false;

		protected TabControl tabControl1;
		protected TabPage tpHardParas;
		protected TabPage tpShows;

		public CtrlPage() {
			tabControl1 = new TabControl();
			tpHardParas = new TabPage();
			tpShows = new TabPage();
			tabControl1.SuspendLayout();
			SuspendLayout();
			tpHardParas.Name = "tpHardParas";
			tpHardParas.Text = SS.ps("硬件参数\0Hard paras");
			tpHardParas.UseVisualStyleBackColor = true;
			tpShows.Name = "tpShows";
			tpShows.Text = SS.ps("显示\0Shows");
			tpShows.UseVisualStyleBackColor = true;
			tabControl1.Controls.Add(tpHardParas);
			tabControl1.Controls.Add(tpShows);
			tabControl1.Name = "tabControl1";
			tabControl1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			tabControl1.SelectedIndex = 0;
			Controls.Add(tabControl1);
			Font = new Font("Tahoma", 9F);
			tabControl1.ResumeLayout(false);
			ResumeLayout(false);
		}

		/// <summary> 数据刷新: read true = data to screen, false = screen to data. </summary>
		protected virtual void ref_data(bool read) {
			if (InsPanel != null) InsPanel.Refresh(read);
		}
		public void RefData(bool read) {
			ref_data(read);
		}

		/// <summary>
		/// Sends (set) or queries the settings of the page's controls. An empty result means done;
		/// otherwise the message tells why nothing was sent (here: a control's hardware is not linked).
		/// </summary>
		public virtual string BatchCommand(bool set) {
			for (int i = 0; i < ctrls.Length; i++)
				if (!ctrls[i].Hard.Linking) return ctrls[i].Name + ": " + SS.ps("设备未连接\0not linked");
			return "";
		}

		/// <summary>Told when the instrument starts (true) or stops sampling; for the subclasses.</summary>
		public virtual void CtrlsEnabledChanged(bool enabled) { }
		/// <summary>Starts or stops the page's devices; for the subclasses.</summary>
		public virtual void Control(bool start) { }
		/// <summary>A function key F1..F12 (n = 1..12) pressed in the instrument window; for the subclasses.</summary>
		public virtual void OnPressF(int n) { }

		/// <summary>
		/// A new page of the same type (its constructor builds its own data and panel) carrying the
		/// template's data.
		/// </summary>
		public CtrlPage Clone() {
			CtrlPage page = (CtrlPage)Activator.CreateInstance(GetType(), true);
			page.Shared = Shared;
			if (page.data != null && data != null) page.data.LoadFrom(data);
			return page;
		}

		/// <summary>Adds a control to the page once.</summary>
		public void Append(Ctrl ctrl) {
			g.Append(ref ctrls, ctrl, true);
		}
	}

	/// <summary>
	/// 插入面板: the live schematic strip of a page, docked left in the instrument window next to
	/// the strips of the other pages; pipes run from previous.rtYs to this.rtYs.
	/// </summary>
	public class CtrlPanel : Panel {
		public static Font font = new Font("Tahoma", 8);
		/// <summary>液体颜色</summary>
		public static Color LqColor = Color.LightSkyBlue;
		private static Pen penWall = new Pen(Color.DimGray, 6);
		private static Pen penLq = new Pen(Color.LightSkyBlue, 3);
		private static SolidBrush sbTxt = new SolidBrush(Color.Black);
		private static StringFormat sfTxt = new StringFormat();

		protected CtrlPage owner;
		/// <summary>The panel to the left, whose outlets feed this one.</summary>
		public CtrlPanel previous;
		/// <summary>Outlet heights as fractions of the panel height.</summary>
		public float[] rtYs = new float[] { 0.95f };

		public CtrlPanel(CtrlPage owner) {
			this.owner = owner;
			DoubleBuffered = true;
			Dock = DockStyle.Left;
			Width = 200;
			BackColor = Color.White;
		}
		public CtrlData data { get { return owner.data; } }
		public Ctrl[] ctrls { get { return owner.ctrls; } }

		/// <summary>read: the width comes from data.insWinWidth; otherwise it is stored there. Then redrawn.</summary>
		public virtual void Refresh(bool read) {
			if (data != null) {
				if (read) Width = data.insWinWidth;
				else data.insWinWidth = Width;
			}
			Invalidate();
		}

		/// <summary>A pipe through the points: wall, then the inside in the given colour.</summary>
		public void DrawPipe(Graphics g, Color back, params PointF[] pts) {
			using (GraphicsPath gp = new GraphicsPath()) {
				gp.AddLines(pts);
				PipeLine(g, true, gp);
				using (Pen pen = new Pen(back, penLq.Width)) {
					pen.LineJoin = LineJoin.Round;
					g.DrawPath(pen, gp);
				}
			}
		}
		/// <summary>back: the pipe wall; otherwise the liquid inside (LqColor).</summary>
		public void PipeLine(Graphics g, bool back, GraphicsPath gp) {
			Pen pen = back ? penWall : penLq;
			if (!back) pen.Color = LqColor;
			pen.LineJoin = LineJoin.Round;
			g.DrawPath(pen, gp);
		}

		/// <summary>Text at (x, y); align is the horizontal alignment about x.</summary>
		public static void DrawTxt(Graphics g, string str, float x, float y, StringAlignment align, Color color) {
			lock (sfTxt) {
				sfTxt.Alignment = align;
				sfTxt.LineAlignment = StringAlignment.Near;
				sbTxt.Color = color;
				g.DrawString(str, font, sbTxt, x, y, sfTxt);
			}
		}
		/// <summary>Text centred in the rectangle.</summary>
		public static void DrawTxt(Graphics g, string str, RectangleF rc, Color color) {
			lock (sfTxt) {
				sfTxt.Alignment = sfTxt.LineAlignment = StringAlignment.Center;
				sbTxt.Color = color;
				g.DrawString(str, font, sbTxt, rc, sfTxt);
			}
		}
	}
}
