/*
 * Builds repeatable synthetic chromatograms sampled at 10 Hz, made of a linear baseline, Gaussian
 * peaks and seeded Gaussian noise, along with the snapshots and event rows the tests apply to
 * them. Process runs integration in the background without a window and blocks until it finishes.
 */
using System;
using System.Threading;
using HardCtrl;
using SysVI;

namespace Tests.SysVI
{
	//测试用的谱图：基线 + 高斯峰 + 噪音
	static class Chroms
	{
		public const float Freq = 10;			//Hz

		//peaks: {RT [min], sigma [min], height}，负高度为负峰
		public static signal Make(float minutes, float bl0, float blSlope, float noise, int seed, params float[][] peaks)
		{
			Random rnd = new Random(seed);
			// The point count is minutes × 600 at 10 Hz, so 8 minutes give 4800 points.
			int n = (int)(minutes * 60 * Freq);
			float[] v = new float[n];
			for (int i = 0; i < n; i++)
			{
				double t = i / Freq / 60, y = bl0 + blSlope * t;
				foreach (float[] p in peaks) y += p[2] * Math.Exp(-0.5 * Math.Pow((t - p[0]) / p[1], 2));
				// Box–Muller standard normal value; 1 − NextDouble lies in (0, 1], so the
				// logarithm never receives zero.
				double g = Math.Sqrt(-2 * Math.Log(1 - rnd.NextDouble())) * Math.Cos(2 * Math.PI * rnd.NextDouble());
				v[i] = (float)(y + noise * g);
			}
			signal s = new signal(SignalUnit.mV);
			s.SetFreq(Freq);
			s.AddDot(v);
			return s;
		}

		//高斯峰面积 [信号·s]
		public static float Area(float sigmaMin, float height) { return (float)(height * sigmaMin * 60 * Math.Sqrt(2 * Math.PI)); }

		public static ItgSnap Snap(float width, float threshold)
		{
			ItgSnap snap = new ItgSnap();
			// Rows 0 and 1 of a new snapshot hold the width and threshold values.
			snap.itgRows[0].value = width;
			snap.itgRows[1].value = threshold;
			return snap;
		}

		public static ItgRow Row(ItgOperate op, float a, float b, object value = null)
		{
			ItgRow r = new ItgRow(op);
			r.timeA = a; r.timeB = b; r.value = value;
			return r;
		}

		//后台处理并等待结束
		public static void Process(signal s, ItgSnap snap)
		{
			// Polls IsProcessing every 10 ms and throws TimeoutException after 60 s instead of
			// returning while processing is still running.
			s.Process(snap, IntPtr.Zero);
			DateTime end = DateTime.Now.AddSeconds(60);
			while (s.IsProcessing && DateTime.Now < end) Thread.Sleep(10);
			if (s.IsProcessing) throw new TimeoutException();
		}
	}
}
