/*
 * Adds to SysVI.signal the state needed for display and acquisition. Make builds the rows of the
 * peak result list plus a Total summary. WritePlay turns the visible data range into screen
 * points, thinning dense data to a minimum/maximum pair per pixel column, and also rebuilds the
 * screen points of the auxiliary curves. Each WritePlay call replaces play, begN and endN.
 */
using System;
using System.Collections;
using System.Drawing;

using HardCtrl;
using SysVI;
using BELRARIA.Display;

namespace BELRARIA.Data
{
	//2009年11月
	//谱图的信号：SysVI.signal（数据点、积分、定量）加上显示与采样所需的部分。
	public class Signal : SysVI.signal
	{
		public Chrom chrom;				//所属谱图（采样中的信号为null）
		public string name = "";
		public Color color = Color.Blue;
		/// <summary>WritePlay写出的屏幕点（PointF）；begN..endN为画出的数据点序号。</summary>
		public ArrayList play = new ArrayList();
		/// <summary>
		/// endN starts at -1, so the range begN..endN is empty until WritePlay runs.
		/// </summary>
		public int begN, endN = -1;

		// 采样（Instru）
		public bool sampling;
		public Ctrl channel;			//采集通道
		public ChmProc proc;			//通道的.cp处理方法（无则null）
		public string show_cpFile = "";	//显示用的.cp文件名

		public Signal(SignalUnit sigUnit)
			: base(sigUnit)
		{
		}

		/// <summary>
		/// 按结果设置挑出要列出的峰（所有检测峰/已命名峰/已校正峰，可隐藏内标峰），
		/// 其后接各组；summary为所列独立峰（非溶剂峰）的合计。
		/// </summary>
		public void Make(RltSet rltSet, out Peak[] pkGrp, Peak summary)
		{
			ArrayList al = new ArrayList();
			// The summary is reset on every call. The custom fields are set to NaN because they
			// are not totalled.
			summary.area = summary.height = summary.sqArea = summary.amount = 0;
			summary.areaPer = summary.heightPer = summary.sqAreaPer = summary.amountPer = 0;
			summary.custom1 = summary.custom2 = float.NaN;
			summary.name = strs.Total;
			for (int i = 0; i < PeaksNum; i++)
			{
				Peak pk = RetPeak(i);
				// rsShowPeak 1 keeps only named peaks and 2 keeps only peaks with a compound; any
				// other value keeps every peak.
				if (rltSet.rsHideInternal && pk.Istd) continue;
				if (rltSet.rsShowPeak == 1 && string.IsNullOrEmpty(pk.name)) continue;
				if (rltSet.rsShowPeak == 2 && pk.compound == null) continue;
				al.Add(pk);
				// Solvent peaks are listed but left out of the totals.
				if (pk.solvent) continue;
				summary.area += pk.area;
				summary.height += pk.height;
				summary.sqArea += pk.sqArea;
				summary.areaPer += pk.areaPer;
				summary.heightPer += pk.heightPer;
				summary.sqAreaPer += pk.sqAreaPer;
				// NaN amounts are skipped, so one unquantified peak does not turn the total into
				// NaN.
				if (!float.IsNaN(pk.amount)) summary.amount += pk.amount;
				if (!float.IsNaN(pk.amountPer)) summary.amountPer += pk.amountPer;
			}
			for (int i = 0; i < groups.Length; i++)
			{
				// Groups are rebuilt and appended after the peaks, and they are not added to the
				// summary.
				groups[i].Make(false);
				al.Add(groups[i]);
			}
			pkGrp = (Peak[])al.ToArray(typeof(Peak));
		}

		/// <summary>
		/// 按显示器当前的逻辑范围求出屏幕点（限在frmRC内）：点数多于像素列数的4倍时，每列只取最小与最大两点。
		/// 辅助曲线（CurRIs）按Z轴写屏幕点。
		/// </summary>
		public void WritePlay(SignalDis dis)
		{
			play.Clear();
			int n = DotsNum;
			DisLg lg = dis.disChain.Current;
			// One extra point is taken on each side so the line reaches the window edges, then the
			// range is clamped to the data.
			begN = Math.Max(0, RetX(lg.xFrom) - 1);
			endN = Math.Min(n - 1, RetX(lg.xTo) + 1);
			int w = Math.Max(1, dis.frmRC.Width);
			// Example: with a width of 500, 1500 points are all drawn. 3000 points give per = 6,
			// so column c covers points begN+6c to begN+6c+5.
			if (endN - begN + 1 <= 4 * w)
			{
				for (int i = begN; i <= endN; i++)
					play.Add(dis.lgToScr2(new PointF(RetX(i), RetY(i)), true));
			}
			else
			{
				float per = (endN - begN + 1) / (float)w;
				for (int c = 0; c < w; c++)
				{
					int i0 = begN + (int)(c * per), i1 = Math.Min(endN, begN + (int)((c + 1) * per) - 1);
					int iMin = i0, iMax = i0;
					for (int i = i0; i <= i1; i++)
					{
						float y = RetY(i);
						if (y < RetY(iMin)) iMin = i;
						if (y > RetY(iMax)) iMax = i;
					}
					// Minimum and maximum are added in index order so the polyline keeps running
					// left to right.
					int a = Math.Min(iMin, iMax), b = Math.Max(iMin, iMax);
					play.Add(dis.lgToScr2(new PointF(RetX(a), RetY(a)), true));
					if (b != a) play.Add(dis.lgToScr2(new PointF(RetX(b), RetY(b)), true));
				}
			}

			// Auxiliary curves are skipped when CurRIs is null.
			if (CurRIs == null) return;
			for (int k = 0; k < CurRIs.Length; k++)
			{
				RealInfo ri = CurRIs[k];
				ri.play.Clear();
				for (int i = 0; i < ri.dots.Count; i++)
					ri.play.Add(dis.lgToScr2(ri.dots[i], false));
			}
		}
	}
}
