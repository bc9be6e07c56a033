/*
 * Declares the callback types that chromatogram displays raise for mouse picks, label placement
 * and manual integration. Also defines ManuItgPanel, a double-buffered panel that hands painting
 * to its ManuItgDis.
 */
using System.Drawing;
using System.Windows.Forms;

namespace BELRARIA.Display
{
	/// <summary>鼠标点选了第n道谱图（SignalDis的谱图名区）。</summary>
	public delegate void MsChooseChm(int current);
	/// <summary>鼠标点选了一个峰。</summary>
	public delegate void MsChoosePeak(SysVI.Peak peak);
	/// <summary>图元（文本/箭头）放置完成。</summary>
	public delegate void GraphLabelEnd(BELRARIA.Data.GraphLabel graphLabel);
	/// <summary>手动积分：选定了起止两点（逻辑坐标）。</summary>
	public delegate void ManuIntegEnd(PointF lg1, PointF lg2);
	/// <summary>手动积分：选定了第一点；返回true表示已处理完毕（单点操作）。</summary>
	public delegate bool ManuIntegEnd1(PointF lg);
	/// <summary>手动积分被右键取消。</summary>
	public delegate void ManuIntegCancel();

	/// <summary>
	/// 谱图处理窗口的图形面板：双缓冲，由ManuItgDis绘制并接收鼠标。
	/// </summary>
	public class ManuItgPanel : Panel
	{
		public ManuItgDis dis = new ManuItgDis();

		public ManuItgPanel()
		{
			this.DoubleBuffered = true;
			this.ResizeRedraw = true;
			// The display is bound to this panel in the constructor, before any paint can call
			// Draw.
			dis.SetControl(this);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			dis.Draw(e.Graphics);
		}
	}
}
