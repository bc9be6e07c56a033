/*
 * Stores calibration data and turns peak responses into amounts. Each Compound keeps its levels
 * sorted by level number, and each level keeps every run added to it. Add_LvDot records a run,
 * sets the level's responses and the compound's retention time according to the recalibration
 * modes, then refits the curves through CalculateFunc, Fit and Solve. AmountE and AmountI evaluate
 * the fitted polynomial, or interpolate the sorted points for point-to-point curves. caliGnl holds
 * the compounds and picks one by retention-time window or by name. LoadFromFile sets only istd_no
 * and leaves istd null, so no ISTD points are built until istd is set again.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace SysVI
{
	//组分信息：名称、保留时间及识别窗口 [min]、是否使用、内标
	public class CmpdInfo
	{
		public string name = "";
		/// <summary>
		/// FindCompound uses winLeft and winRight as an open window around pkRT: with the 0.2
		/// defaults and pkRT 5.0, a peak matches only strictly between 4.8 and 5.2.
		/// </summary>
		public float pkRT, winLeft = 0.2f, winRight = 0.2f;
		public bool used = true;
		public Compound istd;
		/// <summary>
		/// SaveToFile refreshes this from istd as an index into owner.cmpds; -1 means none.
		/// </summary>
		public int istd_no = -1;
		public Color color = Color.Transparent;
	}

	/// <summary>
	/// One calibration level of a compound: its amount and responses. Every run added at the
	/// level is kept in recs (RT, area, height, √area); the responses used follow the response
	/// recalibration mode: Off the first run, Average the mean, RESET the latest.
	/// </summary>
	public class LvDot
	{
		public int level;
		public float amount = float.NaN;
		public float pkRT, respArea, respHeight, respSqArea;
		public string uArea = "", uHeight = "", uSqArea = "";
		/// <summary>
		/// Each run is four floats in the order RT, area, height, √area; Apply and SaveToFile rely
		/// on this order.
		/// </summary>
		public List<float[]> recs = new List<float[]>();

		/// <summary>
		/// Any style other than Height or SqArea falls through to the area response.
		/// </summary>
		public float Resp(RespStyle s)
		{
			switch (s)
			{
				case RespStyle.Height: return respHeight;
				case RespStyle.SqArea: return respSqArea;
			}
			return respArea;
		}

		/// <summary>
		/// With no runs the stored responses are left as they are. Average adds each value divided
		/// by the run count, so areas 100 and 120 give 50 + 60 = 110. Off takes the first run and
		/// RESET the latest.
		/// </summary>
		internal void Apply(RecaliMode mode)
		{
			if (recs.Count == 0) return;
			float[] r = new float[4];
			if (mode == RecaliMode.Average)
			{
				foreach (float[] c in recs) for (int j = 0; j < 4; j++) r[j] += c[j] / recs.Count;
			}
			else r = recs[mode == RecaliMode.Off ? 0 : recs.Count - 1];
			pkRT = r[0]; respArea = r[1]; respHeight = r[2]; respSqArea = r[3];
		}
	}

	/// <summary>
	/// A calibrated compound. Its curves give the amount from the response: ESTD amount =
	/// f(resp), ISTD amount/istdAmount = f(resp/istdResp) over the levels both compounds have.
	/// Curves: Free (amount = freeFactor·resp), point to point, least-squares linear, quadratic or
	/// cubic; origin ignored, added as a point, or passed through (no constant term). r is the
	/// correlation of fitted and given amounts, remnant the residual standard deviation.
	/// </summary>
	public class Compound : IComparable
	{
		/// <summary>
		/// Used only by SaveToFile, to turn istd into an index.
		/// </summary>
		public caliGnl owner;
		public CmpdInfo info = new CmpdInfo();
		public LvDot[] dots = new LvDot[0];
		public RespStyle respStyle = RespStyle.Area;
		public CurveStyle curve = CurveStyle.Linear;
		public OriginStyle origin = OriginStyle.Ignore;
		public float freeFactor = 1;
		public RecaliMode rmResp = RecaliMode.Off;

		//拟合结果：外标 e*，内标 i*
		public double[] eCoef, iCoef;
		/// <summary>
		/// The fitted points sorted by response, with (0,0) included when origin is not Ignore;
		/// point-to-point evaluation interpolates between them.
		/// </summary>
		public PointF[] ePts = new PointF[0], iPts = new PointF[0];
		public float eR = float.NaN, iR = float.NaN, eRemnant = float.NaN, iRemnant = float.NaN;

		public Compound(caliGnl owner) { this.owner = owner; }

		/// <summary>
		/// Orders compounds by retention time; the argument must be a Compound or the cast throws.
		/// </summary>
		public int CompareTo(object obj) { return info.pkRT.CompareTo(((Compound)obj).info.pkRT); }

		/// <summary>
		/// Linear search; null when the compound has no such level.
		/// </summary>
		public LvDot Level(int level)
		{
			foreach (LvDot d in dots) if (d.level == level) return d;
			return null;
		}

		public float LevelAmount(int level)
		{
			LvDot d = Level(level);
			return d == null ? float.NaN : d.amount;
		}

		/// <summary>
		/// A new level is inserted and dots re-sorted by level, so Level and the fits see levels in
		/// order. The units are overwritten by the latest run. rmResp becomes the compound's mode
		/// but is applied only to this level. RT: RESET takes this run's RT. Average takes the mean
		/// over every run of every level, e.g. 5.0 and 5.2 at one level and 5.1 at another give
		/// 5.1. Off keeps info.pkRT. A new level's amount is NaN, so it stays out of the ESTD fit
		/// until an amount is set.
		/// </summary>
		public void Add_LvDot(int level, float pkRT, float respArea, float respHeight, float respSqArea,
			RecaliMode rmRT, RecaliMode rmResp, string uArea, string uHeight, string uSqArea)
		{
			LvDot d = Level(level);
			if (d == null)
			{
				d = new LvDot { level = level };
				Array.Resize(ref dots, dots.Length + 1);
				dots[dots.Length - 1] = d;
				Array.Sort(dots, (a, b) => a.level.CompareTo(b.level));
			}
			d.recs.Add(new float[] { pkRT, respArea, respHeight, respSqArea });
			d.uArea = uArea; d.uHeight = uHeight; d.uSqArea = uSqArea;
			this.rmResp = rmResp;
			d.Apply(rmResp);
			if (rmRT == RecaliMode.RESET) info.pkRT = pkRT;
			else if (rmRT == RecaliMode.Average)
			{
				float sum = 0; int c = 0;
				foreach (LvDot x in dots) foreach (float[] r in x.recs) { sum += r[0]; c++; }
				info.pkRT = sum / c;
			}
			CalculateFunc();
		}

		/// <summary>
		/// Re-derives every level's responses but does not refit; CalculateFunc has to run before
		/// the curves reflect them.
		/// </summary>
		public void SetRecaliMode(RecaliMode rm)
		{
			rmResp = rm;
			foreach (LvDot d in dots) d.Apply(rm);
		}

		/// <summary>
		/// Empties the levels and refits, leaving the fits with no points.
		/// </summary>
		public void ClearLevels() { dots = new LvDot[0]; CalculateFunc(); }

		public void ClearLevel(int level)
		{
			List<LvDot> l = new List<LvDot>(dots);
			l.RemoveAll(d => d.level == level);
			dots = l.ToArray();
			CalculateFunc();
		}

		/// <summary>
		/// ESTD points are (response, amount), skipping NaN. ISTD points exist only for levels that
		/// the istd compound also has; each is (response ratio, amount ratio) using this compound's
		/// respStyle for both. For example, response 200 over istd response 100, with amount 5 over
		/// istd amount 2, gives (2, 2.5). NaN or infinite ratios, e.g. from a zero istd response,
		/// are dropped.
		/// </summary>
		public void CalculateFunc()
		{
			List<PointF> e = new List<PointF>(), i = new List<PointF>();
			foreach (LvDot d in dots)
			{
				float x = d.Resp(respStyle);
				if (!float.IsNaN(d.amount) && !float.IsNaN(x)) e.Add(new PointF(x, d.amount));
				LvDot s = info.istd == null ? null : info.istd.Level(d.level);
				if (s != null)
				{
					PointF p = new PointF(x / s.Resp(respStyle), d.amount / s.amount);
					if (!float.IsNaN(p.X) && !float.IsNaN(p.Y) && !float.IsInfinity(p.X) && !float.IsInfinity(p.Y)) i.Add(p);
				}
			}
			Fit(e, out eCoef, out ePts, out eR, out eRemnant);
			Fit(i, out iCoef, out iPts, out iR, out iRemnant);
		}

		/// <summary>
		/// Sorts pts in place and returns them. Free gives coef {0, freeFactor} with r NaN. PtToPt
		/// gives no coefficients and r = 1 when there are points. The other curves are fitted by
		/// least squares through the normal equations.
		/// </summary>
		void Fit(List<PointF> pts, out double[] coef, out PointF[] sorted, out float r, out float remnant)
		{
			coef = null; r = remnant = float.NaN;
			// With and Pass both add the origin as a data point; Pass also drops the constant term
			// below.
			if (origin != OriginStyle.Ignore) pts.Add(new PointF(0, 0));
			pts.Sort((u, w) => u.X.CompareTo(w.X));
			sorted = pts.ToArray();
			if (curve == CurveStyle.Free) { coef = new double[] { 0, freeFactor }; return; }
			if (curve == CurveStyle.PtToPt) { if (pts.Count > 0) r = 1; return; }
			// c0 is true when the fit has a constant term.
			bool c0 = origin != OriginStyle.Pass;
			int deg = curve == CurveStyle.Linear ? 1 : curve == CurveStyle.Quadratic ? 2 : 3;
			int nx = 0;	//不同响应值的个数（如内标各校正点浓度、响应相同）
			// Counts distinct responses; pts is sorted, so equal X values are adjacent.
			for (int j = 0; j < pts.Count; j++) if (j == 0 || pts[j].X != pts[j - 1].X) nx++;
			// The degree is capped so the unknowns never outnumber the distinct responses. For
			// example, Cubic with Ignore and three distinct responses becomes quadratic (3 − 1 =
			// 2).
			if (c0) deg = Math.Min(deg, nx - 1);
			else deg = Math.Min(deg, nx);
			// A fit that collapses to degree 0 falls back to a line through the origin when there
			// is one nonzero distinct response. For example, a single level at response 100,
			// amount 2, gives coef {0, 0.02}. Otherwise coef stays null.
			if (deg < 1) { if (nx == 1 && pts[0].X != 0) coef = new double[] { 0, pts[0].Y / pts[0].X }; return; }
			int m = c0 ? deg + 1 : deg;
			double[,] a = new double[m, m + 1];
			foreach (PointF p in pts)
			{
				double[] row = new double[m];
				// Design row: X^0..X^deg with a constant term, X^1..X^deg without one.
				for (int j = 0; j < m; j++) row[j] = Math.Pow(p.X, c0 ? j : j + 1);
				for (int j = 0; j < m; j++)
				{
					// Accumulates AᵀA in the first m columns and AᵀY in column m, the augmented
					// system for Solve.
					for (int k = 0; k < m; k++) a[j, k] += row[j] * row[k];
					a[j, m] += row[j] * p.Y;
				}
			}
			double[] sol = Solve(a, m);
			if (sol == null) return;
			coef = new double[deg + 1];
			// Without a constant term solution j is the coefficient of X^(j+1), so coef[0] stays
			// 0.
			for (int j = 0; j < m; j++) coef[c0 ? j : j + 1] = sol[j];
			double sy = 0, sf = 0, syy = 0, sff = 0, syf = 0, ss = 0;
			foreach (PointF p in pts)
			{
				double f = Poly(coef, p.X);
				sy += p.Y; sf += f; syy += p.Y * p.Y; sff += f * f; syf += p.Y * f; ss += (p.Y - f) * (p.Y - f);
			}
			int nn = pts.Count;
			double cov = syf - sy * sf / nn, vy = syy - sy * sy / nn, vf = sff - sf * sf / nn;
			// r is the Pearson correlation of given and fitted amounts. If either variance is
			// zero, r is 1 for an exact fit and NaN otherwise.
			r = (float)(vy <= 0 || vf <= 0 ? (ss < 1e-12 ? 1 : double.NaN) : cov / Math.Sqrt(vy * vf));
			// Residual standard deviation over n − m degrees of freedom, with the divisor kept at
			// least 1.
			remnant = (float)Math.Sqrt(ss / Math.Max(1, nn - m));
		}

		/// <summary>
		/// Gauss–Jordan elimination with partial pivoting on the m×(m+1) augmented matrix, done in
		/// place. Returns null when a pivot is effectively zero (singular system).
		/// </summary>
		static double[] Solve(double[,] a, int m)
		{
			for (int c = 0; c < m; c++)
			{
				int p = c;
				for (int r = c + 1; r < m; r++) if (Math.Abs(a[r, c]) > Math.Abs(a[p, c])) p = r;
				if (Math.Abs(a[p, c]) < 1e-300) return null;
				for (int k = 0; k <= m; k++) { double t = a[c, k]; a[c, k] = a[p, k]; a[p, k] = t; }
				for (int r = 0; r < m; r++)
				{
					if (r == c) continue;
					double f = a[r, c] / a[c, c];
					for (int k = c; k <= m; k++) a[r, k] -= f * a[c, k];
				}
			}
			double[] x = new double[m];
			// After elimination only the diagonal remains, so each unknown is its right-hand side
			// over its pivot.
			for (int c = 0; c < m; c++) x[c] = a[c, m] / a[c, c];
			return x;
		}

		/// <summary>
		/// Horner's scheme with c[j] the coefficient of x^j: {1, 2, 3} at x = 2 gives (3·2 + 2)·2 +
		/// 1 = 17.
		/// </summary>
		static double Poly(double[] c, double x)
		{
			double v = 0;
			for (int j = c.Length - 1; j >= 0; j--) v = v * x + c[j];
			return v;
		}

		float Eval(double[] coef, PointF[] pts, float x)
		{
			if (curve == CurveStyle.PtToPt)
			{
				if (pts.Length == 0 || float.IsNaN(x)) return float.NaN;
				// One point gives a line through the origin and that point.
				if (pts.Length == 1) return pts[0].X == 0 ? float.NaN : x * pts[0].Y / pts[0].X;
				int i = 1;
				while (i < pts.Length - 1 && x > pts[i].X) i++;
				PointF a = pts[i - 1], b = pts[i];
				return b.X == a.X ? a.Y : a.Y + (b.Y - a.Y) * (x - a.X) / (b.X - a.X);
			}
			return coef == null ? float.NaN : (float)Poly(coef, x);
		}

		public float AmountE(float resp) { return Eval(eCoef, ePts, resp); }
		/// <summary>
		/// Takes the response ratio to the internal standard and returns the amount ratio.
		/// </summary>
		public float AmountI(float ratio) { return Eval(iCoef, iPts, ratio); }

		/// <summary>
		/// The write order here must match LoadFromFile field for field. Only the raw runs are
		/// stored; the derived responses are rebuilt on load.
		/// </summary>
		public void SaveToFile(BinaryWriter bw)
		{
			// IndexOf gives -1 when istd is not in owner.cmpds, which is read back the same as no
			// internal standard.
			info.istd_no = info.istd == null || owner == null ? -1 : Array.IndexOf(owner.cmpds, info.istd);
			bw.Write(info.name);
			bw.Write(info.pkRT); bw.Write(info.winLeft); bw.Write(info.winRight);
			bw.Write(info.used);
			bw.Write(info.istd_no);
			bw.Write(info.color.ToArgb());
			bw.Write((byte)respStyle); bw.Write((byte)curve); bw.Write((byte)origin); bw.Write((byte)rmResp);
			bw.Write(freeFactor);
			bw.Write(dots.Length);
			foreach (LvDot d in dots)
			{
				bw.Write(d.level); bw.Write(d.amount);
				bw.Write(d.uArea); bw.Write(d.uHeight); bw.Write(d.uSqArea);
				bw.Write(d.recs.Count);
				foreach (float[] r in d.recs) foreach (float f in r) bw.Write(f);
			}
		}

		public void LoadFromFile(BinaryReader br)
		{
			info.name = br.ReadString();
			info.pkRT = br.ReadSingle(); info.winLeft = br.ReadSingle(); info.winRight = br.ReadSingle();
			info.used = br.ReadBoolean();
			info.istd_no = br.ReadInt32();
			info.color = Color.FromArgb(br.ReadInt32());
			respStyle = (RespStyle)br.ReadByte(); curve = (CurveStyle)br.ReadByte();
			origin = (OriginStyle)br.ReadByte(); rmResp = (RecaliMode)br.ReadByte();
			// Rejects enum values beyond the declared members before any level is read.
			if ((int)respStyle > 2 || (int)curve > 4 || (int)origin > 2 || (int)rmResp > 2) throw new InvalidDataException();
			freeFactor = br.ReadSingle();
			LvDot[] ds = new LvDot[BaseClamp.ReadCount(br)];
			for (int i = 0; i < ds.Length; i++)
			{
				LvDot d = ds[i] = new LvDot();
				d.level = br.ReadInt32(); d.amount = br.ReadSingle();
				d.uArea = br.ReadString(); d.uHeight = br.ReadString(); d.uSqArea = br.ReadString();
				int c = BaseClamp.ReadCount(br);
				for (int j = 0; j < c; j++) d.recs.Add(new float[] { br.ReadSingle(), br.ReadSingle(), br.ReadSingle(), br.ReadSingle() });
				// Responses come back from the stored runs under the loaded mode; the curves are
				// not refitted here.
				d.Apply(rmResp);
			}
			dots = ds;
			info.istd = null;
		}
	}

	/// <summary>
	/// A calibration set: its compounds, sorted by retention time.
	/// </summary>
	public class caliGnl
	{
		public Compound[] cmpds = new Compound[0];

		/// <summary>
		/// Refits every compound. ISTD fits read the levels of their istd compound as they
		/// currently are.
		/// </summary>
		public void CalculateFunc()
		{
			foreach (Compound c in cmpds) c.CalculateFunc();
		}

		//保留时间落在窗口内的已用组分中最近的一个
		public Compound FindCompound(float pkRT)
		{
			Compound best = null;
			foreach (Compound c in cmpds)
			{
				if (!c.info.used || !(c.info.pkRT - c.info.winLeft < pkRT && pkRT < c.info.pkRT + c.info.winRight)) continue;
				if (best == null || Math.Abs(c.info.pkRT - pkRT) < Math.Abs(best.info.pkRT - pkRT)) best = c;
			}
			return best;
		}

		internal Compound ByName(string name)
		{
			// Returns the first used compound with an exactly equal name; an empty name never
			// matches.
			foreach (Compound c in cmpds) if (c.info.used && c.info.name == name && name != "") return c;
			return null;
		}
	}
}
