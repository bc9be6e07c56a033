/*
 * Draws a column of channel rows, each with a status lamp, an optional name, the run time and the
 * latest signal value, and joins this panel to the previous one with pipes. A 500 ms timer turns
 * each Channel's activity counter into a blinking lamp state. OnSizeChanged rebuilds the geometry
 * and brushes that OnPaint uses, and OnPaint reads per-channel values through Catch.
 */
using System;
using HardCtrl;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace CyraNex {
	/// <summary>
	/// 通道面板控件
	/// </summary>
	public class ChnlPanel : CtrlPanel {
		public ChnlPanel(CtrlPage owner) : base(owner) {
			chnlTmr = new Timer();
			chnlTmr.Interval = 500;
			chnlTmr.Tick+=new EventHandler(chnlTmr_Tick);
			chnlTmr.Enabled = true;
		}
		private Timer chnlTmr;
		private void chnlTmr_Tick(object sender,EventArgs e) {
			// The lamp array is sized from ctrls on the first tick only. A channel whose counter
			// rose since the last tick flips its lamp and has its counter cleared. An idle channel
			// turns its lamp off, so steady activity shows as a 1 Hz blink.
			if(light == null)	light = new bool[ctrls.Length];
			for(int i = 0; i < ctrls.Length; i++) {
				Channel chnl = ctrls[i] as Channel;
				if(chnl==null) {
				} else {
					if(chnl.counter == 0) light[i] = false;
					if (chnl.counter > 0) {
						light[i] = !light[i];
						chnl.counter = 0;
					}
				}
			}
		}
		public override void Refresh(bool read) {
			base.Refresh(read);
			OnSizeChanged(null);
		}
		LinearGradientBrush lgbH,lgbV,lgbN;
		RectangleF rcc,rcs;
		/// <summary>
		/// rcc is a 100×40 row box centred horizontally, and rcs is a 24×24 lamp square (40 × 0.6).
		/// The brushes run from the origin to half the lamp size and tile mirrored.
		/// </summary>
		protected override void OnSizeChanged(EventArgs e) {
			base.OnSizeChanged(e);
			rcc.Width = 100;
			rcc.Height = 40;
			rcc.X = (Width - rcc.Width)/2;
			rcs.Width = rcs.Height = rcc.Height*0.6f;
			PointF pt1 = new PointF(0,0);
			PointF pt2 = new PointF(rcs.Width/2,rcs.Height/2);
			lgbH = new LinearGradientBrush(pt1,pt2,Color.WhiteSmoke,Color.Green);
			lgbV = new LinearGradientBrush(pt1,pt2,Color.WhiteSmoke,Color.Blue);
			lgbN = new LinearGradientBrush(pt1,pt2,Color.WhiteSmoke,Color.Gray);
			lgbN.WrapMode = lgbV.WrapMode = lgbH.WrapMode = WrapMode.TileFlipXY;
		}
		int switc = 0;
		protected string txtStr;		//提示信息(开关等级、性能指标等)
		protected bool[] light;
		protected override void OnPaint(PaintEventArgs e) {
			try {
				Graphics g = e.Graphics;
				g.SmoothingMode = SmoothingMode.AntiAlias;
				ChnlData data = base.data as ChnlData;
				DrawTxt(g,data.str,5,5,StringAlignment.Near,data.color);
				float _margin = rcc.Height*0.2f;
				// Rows start at 30 + 8 and step by 40 + 8, giving tops at 38, 86, 134 and so on.
				float y1 = 30 + _margin;
				for(int i = 0; i < ctrls.Length; i++) {
					rcc.Y = y1;
					rcs.Location = rcc.Location;
					bool HardLinking = ctrls[i].Hard.Linking;
					string CHNL_NAME = ctrls[i].Name;
					float value = 123.4f;
					string Unit = "?";
					bool sampling = false;
					TimeSpan timeslong = new TimeSpan(0);
					Catch(i,ref value,ref Unit,ref sampling,ref timeslong);
					g.DrawEllipse(Pens.DimGray,rcs);
					RectangleF rcInner = rcs;
					rcInner.Inflate(-2,-2);
					g.DrawEllipse(Pens.DimGray,rcInner);
					LinearGradientBrush lgb = lgbN;
					// A lit lamp is green when the hardware is linking and blue otherwise. It
					// stays gray when unlit or before the first tick.
					if (light!=null && light[i]) lgb = HardLinking? lgbH : lgbV;
					g.FillEllipse(lgb,rcInner);
					int length = timeslong.ToString().IndexOf(":");
					int length2 = timeslong.ToString().LastIndexOf(".");
					// Drops the fractional seconds, so "00:01:05.1234567" becomes "00:01:05". A
					// span with no '.' keeps its whole text.
					string runTime = length < length2 ? timeslong.ToString().Substring(0,length2) : timeslong.ToString();
					string sigTime = "";
					if (data.shChnlName) {
						sigTime = data.shChnlName? CHNL_NAME + ":" : "";
					}
					sigTime = sigTime + " " + runTime;
					if (data.shChnlSignal) sigTime = sigTime + (sigTime!=""?"\n":"") + value.ToString("0.000 ") + Unit;
					DrawTxt(g,sigTime + "\n" + txtStr,rcs.Right+2,rcs.Top,StringAlignment.Near,Color.Black);
					y1 = rcc.Bottom+_margin;
				}
				float[] ys1 = previous!=null?previous.rtYs : new float[0];
				// Each pipe runs from the previous panel's level at the left edge to this panel's
				// level at the right edge, for as many levels as both panels have.
				for(int j = 0; j < rtYs.Length && j < ys1.Length; j++) {
					PointF pt1 = new PointF(0,Height*ys1[j]);
					PointF pt2 = new PointF(Width,Height*rtYs[j]);
					DrawPipe(g,BackColor,pt1,pt2);
				}
			} catch(Exception exc) {
				System.Diagnostics.Debug.WriteLine(exc.Message);
				System.Diagnostics.Debug.WriteLine(exc.StackTrace);
			}
		}
		/// <summary>
		/// 捕捉输出值及指标
		/// </summary>
		protected void Catch(int index,ref float value,ref string unit,ref bool sampling,ref TimeSpan sampleTime) {
			//采集信号
			Channel chnl = ctrls[index] as Channel;
			// Non-Channel controls keep the caller's placeholder values. The elapsed time is also
			// stored back on the channel, so every repaint updates RunTime.
			if (chnl==null) return;
			value = chnl.lst_mV;
			unit = chnl.SigUnit.ToString();
			sampleTime = DateTime.Now - chnl.dtBegin;
			chnl.RunTime = sampleTime;
		}
	}
}
