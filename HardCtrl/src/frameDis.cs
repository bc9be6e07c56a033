using System;
using System.Drawing;

namespace HardCtrl {
	/// <summary>
	/// 逻辑显示范围: the logical ranges shown on a chart, x (time), y (signal) and z (the
	/// auxiliary axis on the right).
	/// </summary>
	public class DisLg {
		public float xFrom = 0, xTo = 10;
		public float yFrom = 0, yTo = 100;
		public float zFrom = 0, zTo = 100;

		public float X { get { return xTo - xFrom; } }
		public float Y { get { return yTo - yFrom; } }
		public float Z { get { return zTo - zFrom; } }

		public DisLg Clone() {
			return (DisLg)MemberwiseClone();
		}
		public void LoadFrom(DisLg disLg) {
			xFrom = disLg.xFrom; xTo = disLg.xTo;
			yFrom = disLg.yFrom; yTo = disLg.yTo;
			zFrom = disLg.zFrom; zTo = disLg.zTo;
		}
		/// <summary>Puts every range in order (from below to) and widens an empty x or y range by 1.</summary>
		public void Check() {
			float t;
			if (xFrom > xTo) { t = xFrom; xFrom = xTo; xTo = t; }
			if (yFrom > yTo) { t = yFrom; yFrom = yTo; yTo = t; }
			if (zFrom > zTo) { t = zFrom; zFrom = zTo; zTo = t; }
			if (xFrom == xTo) xTo = xFrom + 1;
			if (yFrom == yTo) yTo = yFrom + 1;
		}
		/// <summary>Moves the view by dx, dy logical units.</summary>
		public void Offset(float dx, float dy) {
			xFrom += dx; xTo += dx;
			yFrom += dy; yTo += dy;
		}
		public void ResetX() { xFrom = 0; xTo = 10; }
		public void ResetY() { yFrom = 0; yTo = 100; }
		/// <summary>Same ranges; xy true compares x and y only, false z as well.</summary>
		public bool Equals(DisLg disLg, bool xy) {
			if (disLg == null) return false;
			bool same = xFrom == disLg.xFrom && xTo == disLg.xTo && yFrom == disLg.yFrom && yTo == disLg.yTo;
			if (!xy) same = same && zFrom == disLg.zFrom && zTo == disLg.zTo;
			return same;
		}
	}

	/// <summary>
	/// 坐标框: maps disLg's logical ranges onto the screen rectangle frmRC. fX/fY/fZ are pixels per
	/// logical unit, set by the drawing subclass once frmRC is laid out. y and z grow upwards.
	/// </summary>
	public class frameDis {
		public Graphics g;
		public Pen pen = new Pen(Color.Black);
		public SolidBrush sb = new SolidBrush(Color.Black);
		public DisLg disLg;
		public Rectangle frmRC;
		public float fX, fY, fZ;
		public string fmtZ = "0", txtZ = "", unitZ = "";
		public int zNum = 6;
		public InsStyle insStyle;
		/// <summary>Auxiliary display of the instrument configuration: 0 none, 1 gradient, 2 flow ...</summary>
		public int InsConfigAuxStyle = 0;

		public PointF lgToScr(PointF pt) {
			return lgToScr(pt, true);
		}
		/// <summary>isXY: y against the left axis; otherwise against the z axis.</summary>
		public PointF lgToScr(PointF pt, bool isXY) {
			PointF scr = new PointF();
			scr.X = lgToScrX(pt.X);
			if (isXY) scr.Y = frmRC.Bottom - (pt.Y - disLg.yFrom) * fY;
			else scr.Y = frmRC.Bottom - (pt.Y - disLg.zFrom) * fZ;
			return scr;
		}
		public PointF lgToScr2(PointF pt) {
			return lgToScr2(pt, true);
		}
		/// <summary>As lgToScr, but kept inside frmRC, e.g. for marks and curves at the frame's edge.</summary>
		public PointF lgToScr2(PointF pt, bool isXY) {
			PointF scr = lgToScr(pt, isXY);
			scr.X = Math.Max(frmRC.Left, Math.Min(frmRC.Right, scr.X));
			scr.Y = Math.Max(frmRC.Top, Math.Min(frmRC.Bottom, scr.Y));
			return scr;
		}
		public float lgToScrX(float x) {
			return frmRC.Left + (x - disLg.xFrom) * fX;
		}
		public PointF scrToLg(Point ptScr) {
			return new PointF(disLg.xFrom + (ptScr.X - frmRC.Left) / fX, disLg.yFrom + (frmRC.Bottom - ptScr.Y) / fY);
		}
		public SizeF scrToLg(Size szScr) {
			return new SizeF(szScr.Width / fX, szScr.Height / fY);
		}

		/// <summary>Lets the auxiliary display set its ranges (z) before the frame is laid out.</summary>
		public void AuxDisLg(IInsConfigAuxDis aux) {
			if (aux == null || InsConfigAuxStyle <= 0) return;
			aux.AuxPrepare(this);
		}
		/// <summary>Lets the auxiliary display draw itself into the frame.</summary>
		public void AuxDraw(IInsConfigAuxDis aux) {
			if (aux == null || InsConfigAuxStyle <= 0) return;
			aux.AuxDraw(this);
		}
	}
}
