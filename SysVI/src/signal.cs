using System;
using System.Collections.Generic;
using System.Threading;
using HardCtrl;

namespace SysVI
{
	/// <summary>
	/// A chromatogram trace: equally spaced points at freq [Hz], shown from delay [min] (detector
	/// delay). Processing (Process) runs in the background and leaves peaks, valleys, groups and
	/// the noise/drift envelopes; Calculate names and quantifies the peaks.
	/// </summary>
	public class signal
	{
		public SignalUnit sigUnit;
		public float delay;						//检测器延迟 [min]
		public ItgSnap itg;						//最近一次处理的积分事件
		public Group[] groups = new Group[0];
		public Parallel[] parallelENs;			//噪音包络（每段一个）
		public Parallel parallelED;				//漂移包络
		public RealInfo[] ris = new RealInfo[0];	//辅助曲线
		public RealInfo[] CurRIs;				//RetStyle 最近返回的辅助曲线

		private float[] dots = new float[256];
		private int num;
		private float fq = 1;
		private float minV = float.NaN, maxV = float.NaN;
		private readonly object lk = new object();
		private Peak[] pks = new Peak[0];
		private int[] vales = new int[0];

		public signal(SignalUnit sigUnit) { this.sigUnit = sigUnit; }

		#region 数据点
		public float freq { get { return fq; } }

		public void SetFreq(float hz) { if (hz > 0) fq = hz; }

		public int DotsNum { get { return num; } }

		public void AddDot(float[] values) { AddDot(values, 1); }

		public void AddDot(float[] values, float ratio)
		{
			lock (lk)
			{
				if (num + values.Length > dots.Length)
					Array.Resize(ref dots, Math.Max(dots.Length * 2, num + values.Length));
				for (int i = 0; i < values.Length; i++)
				{
					float v = values[i] * ratio;
					dots[num++] = v;
					if (!(v >= minV)) minV = v;
					if (!(v <= maxV)) maxV = v;
				}
			}
		}

		//全部数据点（副本）
		public float[] Values { get { return Copy(); } }

		//清空数据点与处理结果（重新采样）
		public void Restart()
		{
			Abort();
			lock (lk)
			{
				num = 0;
				minV = maxV = float.NaN;
			}
			pks = new Peak[0];
			vales = new int[0];
			groups = new Group[0];
			parallelENs = null;
			parallelED = null;
		}

		internal float[] Copy()
		{
			lock (lk)
			{
				float[] a = new float[num];
				Array.Copy(dots, a, num);
				return a;
			}
		}

		//序号 → 时间 [min]
		public float RetX(int n) { return delay + n / fq / 60f; }

		//时间 [min] → 序号
		public int RetX(float t) { return (int)Math.Round((t - delay) * 60f * fq); }

		public float RetY(int n)
		{
			if (num == 0) return float.NaN;
			return dots[Math.Max(0, Math.Min(num - 1, n))];
		}

		//时间 [min] 处的信号值（线性插值）
		public float RetY(float t)
		{
			if (num == 0) return float.NaN;
			float x = (t - delay) * 60f * fq;
			int n = (int)Math.Floor(x);
			if (n < 0) return dots[0];
			if (n >= num - 1) return dots[num - 1];
			return dots[n] + (dots[n + 1] - dots[n]) * (x - n);
		}

		public float MinV { get { return minV; } }
		public float MaxV { get { return maxV; } }

		//运行时间 [min]
		public float Time { get { return num / fq / 60f; } }

		/// <summary>
		/// Top of the second-highest positive peak, so that one large (solvent) peak does not
		/// squeeze the display; with fewer peaks the highest one, without peaks MaxV.
		/// </summary>
		public float Height2th
		{
			get
			{
				float a = float.NaN, b = float.NaN;
				foreach (Peak p in pks)
				{
					if (!p.positive) continue;
					float y = RetY(p.pkN);
					if (!(y <= a)) { b = a; a = y; }
					else if (!(y <= b)) b = y;
				}
				if (!float.IsNaN(b)) return b;
				return float.IsNaN(a) ? maxV : a;
			}
		}
		#endregion

		#region 峰与谷
		public int PeaksNum { get { return pks.Length; } }
		public Peak RetPeak(int i) { return pks[i]; }
		public int ValesNum { get { return vales.Length; } }
		public int RetValeN(int i) { return vales[i]; }
		#endregion

		#region 辅助曲线
		public RealInfo[] RetStyle(AuxStyle style, int[] auxNs)
		{
			List<RealInfo> l = new List<RealInfo>();
			if (style != AuxStyle.None)
				foreach (RealInfo ri in ris)
					if (ri.style == style && auxNs != null && Array.IndexOf(auxNs, ri.no) >= 0) l.Add(ri);
			return CurRIs = l.ToArray();
		}

		//沿用保存的信号的辅助曲线
		public void ris_LinkClone(signal sig)
		{
			ris = sig == null ? new RealInfo[0] : (RealInfo[])sig.ris.Clone();
		}
		#endregion

		#region 后台处理
		private class Run { public volatile bool abort, superseded; }
		private Thread th;
		private Run run;
		private volatile bool processing;

		public bool IsProcessing { get { return processing; } }

		/// <summary>
		/// Integrates with the events of snap in the background. The results replace the peaks
		/// when done, snap's rows get their result flags and noise/drift values, and
		/// MyMessage.ProcessComplete (or ProcessCancel on Abort/error) is posted to hwnd. A new call
		/// supersedes a running one, which then posts nothing.
		/// </summary>
		public void Process(ItgSnap snap, IntPtr hwnd)
		{
			if (th != null && th.IsAlive) { run.superseded = run.abort = true; th.Join(); }
			itg = snap;
			Run r = run = new Run();
			processing = true;
			float[] data = Copy();
			delay = snap.DtecDelay;
			th = new Thread(delegate ()
			{
				bool ok = false;
				try
				{
					Integrator ig = new Integrator(this, snap, data, delegate { return r.abort; });
					if (ig.Run())
					{
						pks = ig.peaks;
						vales = ig.vales;
						groups = ig.groups;
						parallelENs = ig.noiseEnv;
						parallelED = ig.driftEnv;
						ok = true;
					}
				}
				catch (Exception) { ok = false; }
				processing = false;
				if (!r.superseded)
					BaseClamp.Post(hwnd, (int)(ok ? MyMessage.ProcessComplete : MyMessage.ProcessCancel));
			});
			th.IsBackground = true;
			th.Start();
		}

		public void Abort()
		{
			if (run != null) run.abort = true;
		}
		#endregion

		#region 定量计算
		static float Resp(Peak p, RespStyle s)
		{
			switch (s)
			{
				case RespStyle.Height: return p.height;
				case RespStyle.SqArea: return p.sqArea;
			}
			return p.area;
		}

		/// <summary>
		/// Names and quantifies the peaks. Identification: a used compound takes the peak nearest
		/// its RT inside its window; a manual name overrides and links the compound of that name.
		/// Amounts: ESTD curve(resp)·scale; ISTD curve(resp/istdResp)·istdAmount·scale, where the
		/// ISTD peak's amount is the manual amount at its RT (else its level 1 amount);
		/// unidentified peaks resp(upStyle)·upFactor·scale. S/N = height/noise. Percentages are
		/// shares of the non-solvent peaks; f1/f2 are the custom formulas (Formula).
		/// </summary>
		public void Calculate(caliGnl cali, Calcu calcu, RespStyle upStyle, float upFactor, float scale,
			float noise, string f1, string f2, ManuName[] manuNames, ManuAmount[] manuAmounts)
		{
			Peak[] ps = pks;
			foreach (Peak p in ps)
			{
				p.compound = null;
				p.name = "";
				p.Istd = false;
			}
			if (cali != null)
			{
				cali.CalculateFunc();
				foreach (Compound c in cali.cmpds)
				{
					if (!c.info.used) continue;
					Peak best = null;
					foreach (Peak p in ps)
					{
						if (p.compound != null || p.solvent) continue;
						if (!(c.info.pkRT - c.info.winLeft < p.pkRT && p.pkRT < c.info.pkRT + c.info.winRight)) continue;
						if (best == null || Math.Abs(p.pkRT - c.info.pkRT) < Math.Abs(best.pkRT - c.info.pkRT)) best = p;
					}
					if (best != null) { best.compound = c; best.name = c.info.name; }
				}
			}
			foreach (Peak p in ps)
			{
				string nm = null;
				if (!ManuName.Name(manuNames, p.pkRT, ref nm)) continue;
				p.name = nm ?? "";
				Compound c = cali == null ? null : cali.ByName(p.name);
				if (c != null)
					foreach (Peak q in ps)
						if (q != p && q.compound == c) { q.compound = null; q.name = ""; }
				p.compound = c;
			}
			foreach (Peak p in ps)
				if (p.compound != null)
					foreach (Compound c in cali.cmpds)
						if (c.info.used && c.info.istd == p.compound) p.Istd = true;

			//内标峰先算
			foreach (Peak p in ps)
			{
				p.amount = float.NaN;
				if (p.compound == null || !p.Istd || calcu != Calcu.Istd) continue;
				p.amount = ManuAmount.Amount(manuAmounts, p.pkRT);
				if (float.IsNaN(p.amount)) p.amount = p.compound.LevelAmount(1);
			}
			foreach (Peak p in ps)
			{
				Compound c = p.compound;
				if (c == null)
					p.amount = Resp(p, upStyle) * upFactor * scale;
				else if (calcu == Calcu.Istd && p.Istd)
					continue;
				else if (calcu == Calcu.Istd && c.info.istd != null)
				{
					Peak ip = null;
					foreach (Peak q in ps) if (q.compound == c.info.istd) ip = q;
					p.amount = ip == null ? float.NaN
						: c.AmountI(Resp(p, c.respStyle) / Resp(ip, c.respStyle)) * ip.amount * scale;
				}
				else
					p.amount = c.AmountE(Resp(p, c.respStyle)) * scale;
			}

			float ta = 0, th_ = 0, ts = 0, tm = 0;
			foreach (Peak p in ps)
			{
				p.s_n = p.height / noise;
				if (p.solvent) continue;
				ta += p.area; th_ += p.height; ts += p.sqArea; tm += float.IsNaN(p.amount) ? 0 : p.amount;
			}
			foreach (Peak p in ps)
			{
				bool s = p.solvent;
				p.areaPer = s ? float.NaN : p.area / ta;
				p.heightPer = s ? float.NaN : p.height / th_;
				p.sqAreaPer = s ? float.NaN : p.sqArea / ts;
				p.amountPer = s || float.IsNaN(p.amount) ? float.NaN : p.amount / tm;
			}
			foreach (Peak p in ps)
			{
				p.custom1 = Formula.Eval(f1, p, ps);
				p.custom2 = Formula.Eval(f2, p, ps);
			}
			foreach (Group g in groups) g.Make(false);
		}
		#endregion
	}
}
