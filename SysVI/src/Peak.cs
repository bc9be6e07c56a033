using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using HardCtrl;

namespace SysVI
{
	//坐标变换（显示框）
	public delegate float LgToScrX(float x);
	public delegate PointF LgToScr2(PointF pt);

	//峰的起点/终点：信号点序号 N 及该点的基线值 Y
	public class Vale
	{
		public int N;
		public float Y;
		public Vale(int n, float y) { N = n; Y = y; }
	}

	/// <summary>
	/// One peak. Times in minutes (pkRT, startT, endT, width = base width, WO5 = width at half
	/// height); area in signal·s; height in signal units; percentages as fractions. The baseline
	/// runs straight from LfV to RtV; extraArea is the part under a tangent-skimmed rider that
	/// belongs to this (parent) peak.
	/// </summary>
	public class Peak
	{
		public string name = "", grpName = "";
		public Compound compound;
		public bool positive = true, selected, solvent, Istd;
		public bool IsSingle, IsExtend, IsOverlap, IsShoulder;
		protected bool isSummary;

		public int pkN;
		public float pkRT, startT, endT, width, WO5, area, height, sqArea;
		public float areaPer, heightPer, sqAreaPer, amount = float.NaN, amountPer = float.NaN;
		public float acAreaPer, acHeightPer, acSqAreaPer, acAmountPer;
		public float s_n = float.NaN, custom1 = float.NaN, custom2 = float.NaN;

		//柱效
		public float Asymmetry = float.NaN, SymmTail = float.NaN, Capacity = float.NaN;
		public float Efficiency_EP = float.NaN, Efficiency_USP = float.NaN, Efficiency_JP = float.NaN;
		public float Eff_Column_EP = float.NaN, Eff_Column_USP = float.NaN, Eff_Column_JP = float.NaN;
		public float HETP_EP = float.NaN, HETP_USP = float.NaN, HETP_JP = float.NaN;
		public float Resolution_EP = float.NaN, Resolution_USP = float.NaN, Resolution_JP = float.NaN;
		public float WTan = float.NaN;		//切线峰宽 [min]

		public Vale LfV, RtV;
		public float[] bsYs = new float[0];	//基线值，从 LfV.N 到 RtV.N
		internal float extraArea;
		internal bool forced;
		internal signal sig;

		//绘图
		public PointF[] play = new PointF[0];	//填充多边形
		public PointF[] play2 = new PointF[0];	//基线
		public PointF lfBsV, rtBsV;

		public bool IsGroup { get { return this is Group; } }
		public bool IsSummary { get { return isSummary; } }

		//信号值
		public float Y(int n) { return sig == null ? float.NaN : sig.RetY(n); }

		//基线值
		internal float Bl(float n)
		{
			if (RtV.N == LfV.N) return LfV.Y;
			return LfV.Y + (RtV.Y - LfV.Y) * (n - LfV.N) / (RtV.N - LfV.N);
		}

		public static Peak Summary()
		{
			Peak p = new Peak();
			p.isSummary = true;
			p.name = strs.Total;
			p.pkRT = p.startT = p.endT = float.NaN;
			p.amount = p.amountPer = p.custom1 = p.custom2 = 0;
			return p;
		}

		public bool IsShown(DisLg dl)
		{
			return LfV != null && startT < dl.xTo && endT > dl.xFrom;
		}

		/// <summary>
		/// Screen geometry: play is the area between curve and baseline (one point per screen
		/// column), play2 the baseline, lfBsV/rtBsV its ends.
		/// </summary>
		public void WritePlay(Rectangle frmRC, DisLg dl, LgToScrX lgToScrX, LgToScr2 lgToScr2)
		{
			if (sig == null || LfV == null) { play = play2 = new PointF[0]; return; }
			List<PointF> pts = new List<PointF>();
			float lastX = float.NaN;
			for (int n = LfV.N; n <= RtV.N; n++)
			{
				float t = sig.RetX(n);
				if (t < dl.xFrom && n != RtV.N) continue;
				if (t > dl.xTo && n != LfV.N) break;
				float x = lgToScrX(t);
				if ((int)x == (int)lastX && n != RtV.N) continue;
				lastX = x;
				pts.Add(lgToScr2(new PointF(t, sig.RetY(n))));
			}
			PointF a = lgToScr2(new PointF(sig.RetX(LfV.N), LfV.Y));
			PointF b = lgToScr2(new PointF(sig.RetX(RtV.N), RtV.Y));
			lfBsV = a;
			rtBsV = b;
			play2 = new PointF[] { a, b };
			pts.Add(b);
			pts.Add(a);
			play = pts.Count >= 3 ? pts.ToArray() : new PointF[0];
		}

		internal Peak Copy()
		{
			Peak p = (Peak)MemberwiseClone();
			p.LfV = LfV == null ? null : new Vale(LfV.N, LfV.Y);
			p.RtV = RtV == null ? null : new Vale(RtV.N, RtV.Y);
			return p;
		}
	}

	/// <summary>
	/// A named group of peaks (event pkGroupAdd). Make sums the linked peaks' values; with multi
	/// the shares over several chromatograms (ac…Per) are summed as well.
	/// </summary>
	public class Group : Peak
	{
		public Peak[] pkLinks = new Peak[0];

		public Group(string name) { this.name = name; }

		public string PkStr
		{
			get
			{
				string s = "";
				foreach (Peak p in pkLinks) s += (s == "" ? "" : ",") + (p.name != "" ? p.name : p.pkRT.ToString("0.000"));
				return "(" + s + ")";
			}
		}

		public void Make(bool multi)
		{
			area = height = sqArea = areaPer = heightPer = sqAreaPer = 0;
			acAreaPer = acHeightPer = acSqAreaPer = acAmountPer = 0;
			amount = amountPer = custom1 = custom2 = 0;
			startT = float.MaxValue; endT = float.MinValue;
			foreach (Peak p in pkLinks)
			{
				area += p.area; height += p.height; sqArea += p.sqArea;
				areaPer += p.areaPer; heightPer += p.heightPer; sqAreaPer += p.sqAreaPer;
				amount += v(p.amount); amountPer += v(p.amountPer);
				custom1 += v(p.custom1); custom2 += v(p.custom2);
				if (multi)
				{
					acAreaPer += p.acAreaPer; acHeightPer += p.acHeightPer;
					acSqAreaPer += p.acSqAreaPer; acAmountPer += p.acAmountPer;
				}
				startT = Math.Min(startT, p.startT);
				endT = Math.Max(endT, p.endT);
			}
			if (pkLinks.Length == 0) startT = endT = float.NaN;
			pkRT = float.NaN;
		}

		static float v(float f) { return float.IsNaN(f) ? 0 : f; }
	}

	//手工指定的组分名
	public struct ManuName : IEquatable<ManuName>
	{
		public float cmpdRT;
		public string name;

		public ManuName(float cmpdRT, string name) { this.cmpdRT = cmpdRT; this.name = name; }

		public bool Equals(ManuName o) { return cmpdRT == o.cmpdRT && name == o.name; }

		public void Save(BinaryWriter bw) { bw.Write(cmpdRT); bw.Write(name ?? ""); }
		public void Load(BinaryReader br) { cmpdRT = br.ReadSingle(); name = br.ReadString(); }

		//有该保留时间的手工名时改写 name
		public static bool Name(ManuName[] manuNames, float pkRT, ref string name)
		{
			if (manuNames == null) return false;
			for (int i = 0; i < manuNames.Length; i++)
				if (manuNames[i].cmpdRT == pkRT) { name = manuNames[i].name; return true; }
			return false;
		}
	}

	//手工指定的含量（内标量）
	public struct ManuAmount : IEquatable<ManuAmount>
	{
		public float cmpdRT;
		public float amount;

		public ManuAmount(float cmpdRT, float amount) { this.cmpdRT = cmpdRT; this.amount = amount; }

		public bool Equals(ManuAmount o) { return cmpdRT == o.cmpdRT && amount.Equals(o.amount); }

		public void Save(BinaryWriter bw) { bw.Write(cmpdRT); bw.Write(amount); }
		public void Load(BinaryReader br) { cmpdRT = br.ReadSingle(); amount = br.ReadSingle(); }

		internal static float Amount(ManuAmount[] mas, float pkRT)
		{
			if (mas != null)
				for (int i = 0; i < mas.Length; i++)
					if (mas[i].cmpdRT == pkRT) return mas[i].amount;
			return float.NaN;
		}
	}

	//噪音/漂移的包络：上线 UL-UR，下线 DL-DR（逻辑坐标）
	public class Parallel
	{
		public PointF UL, UR, DL, DR;
	}

	/// <summary>
	/// An auxiliary trace (pressure 1..3: no 0..2, thermostat temperature: 3, program
	/// temperature: 4, as in the display options). dots are (time [min], value); play is filled
	/// with screen points by the display.
	/// </summary>
	public class RealInfo
	{
		public AuxStyle style;
		public int no;
		public List<PointF> dots = new List<PointF>();
		public float zMax;
		public Color color = Color.Black;
		public ArrayList play = new ArrayList();

		public RealInfo(AuxStyle style, int no) { this.style = style; this.no = no; }

		public void AddDot(float t, float v)
		{
			dots.Add(new PointF(t, v));
			if (v > zMax) zMax = v;
		}
	}
}
