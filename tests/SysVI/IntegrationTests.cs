using System;
using SysVI;
using Xunit;

namespace Tests.SysVI
{
	public class IntegrationTests
	{
		// Three Gaussians on a rising baseline (5 mV + 0.2 mV/min) with 0.05 mV noise.
		static readonly float[][] Three = {
			new float[] { 2.0f, 0.05f, 50 }, new float[] { 4.0f, 0.06f, 100 }, new float[] { 6.5f, 0.04f, 30 } };

		[Fact]
		public void Integrate_FindsPeaksWithRtAreaAndBaseline()
		{
			signal s = Chroms.Make(9, 5, 0.2f, 0.05f, 1, Three);
			Chroms.Process(s, Chroms.Snap(3, 1));

			Assert.Equal(3, s.PeaksNum);
			for (int i = 0; i < 3; i++)
			{
				Peak p = s.RetPeak(i);
				float[] g = Three[i];
				Assert.InRange(p.pkRT, g[0] - 0.003f, g[0] + 0.003f);
				// area within 1.5 %, height within 2 %, half width within 3 % of 2.3548 sigma
				float a = Chroms.Area(g[1], g[2]);
				Assert.InRange(p.area, a * 0.985f, a * 1.015f);
				Assert.InRange(p.height, g[2] * 0.98f, g[2] * 1.02f);
				Assert.InRange(p.WO5, 2.3548f * g[1] * 0.97f, 2.3548f * g[1] * 1.03f);
				Assert.True(p.IsSingle && p.positive);
				// baseline ends lie on the true baseline (within 0.1 mV)
				Assert.InRange(p.LfV.Y, 5 + 0.2f * p.startT - 0.1f, 5 + 0.2f * p.startT + 0.1f);
				Assert.InRange(p.RtV.Y, 5 + 0.2f * p.endT - 0.1f, 5 + 0.2f * p.endT + 0.1f);
				// plates EP = 5.54 (tR/W0.5)^2 = tR^2/sigma^2 for a Gaussian; USP (tangent) the same
				float nTheory = (g[0] / g[1]) * (g[0] / g[1]);
				Assert.InRange(p.Efficiency_EP, nTheory * 0.94f, nTheory * 1.06f);
				Assert.InRange(p.Efficiency_USP, nTheory * 0.9f, nTheory * 1.1f);
				Assert.InRange(p.Asymmetry, 0.95f, 1.05f);
				Assert.InRange(p.SymmTail, 0.95f, 1.05f);
			}
			// resolution EP between peaks 1 and 2: 1.18 * 2 / (2.3548 * (0.05 + 0.06))
			Assert.InRange(s.RetPeak(1).Resolution_EP, 9.1f * 0.97f, 9.1f * 1.03f);
			Assert.Equal(6, s.ValesNum);
		}

		[Fact]
		public void BaselineEvents_ChangeTheBaselineOfPeaksInRange()
		{
			// A fused pair (valley well above the baseline) and a small rider on a large peak's tail.
			float[][] pk = {
				new float[] { 2.0f, 0.05f, 60 }, new float[] { 2.25f, 0.05f, 40 },
				new float[] { 5.0f, 0.05f, 200 }, new float[] { 5.16f, 0.03f, 15 } };
			signal s = Chroms.Make(8, 5, 0.2f, 0.02f, 2, pk);
			ItgSnap snap = Chroms.Snap(3, 1);
			Chroms.Process(s, snap);
			Assert.Equal(4, s.PeaksNum);
			Peak a = s.RetPeak(0), b = s.RetPeak(1);
			// default: common baseline with a drop line at the valley
			Assert.True(a.IsOverlap && b.IsOverlap);
			Assert.Equal(a.RtV.N, b.LfV.N);
			float valley = s.RetY(a.RtV.N);
			Assert.True(valley - a.RtV.Y > 3);
			float rider0 = s.RetPeak(3).area, parent0 = s.RetPeak(2).area;

			snap.AddRow(Chroms.Row(ItgOperate.blValley, 1.9f, 2.3f));
			snap.AddRow(Chroms.Row(ItgOperate.blTailTgnt, 4.9f, 5.4f));
			snap.AddRow(Chroms.Row(ItgOperate.blForwHorz, 6.5f, 7f));
			Chroms.Process(s, snap);
			a = s.RetPeak(0); b = s.RetPeak(1);
			// valley to valley: the baseline passes through the valley point
			Assert.InRange(a.RtV.Y, valley - 0.05f, valley + 0.05f);
			Assert.True(b.LfV.Y == a.RtV.Y);
			// tail tangent: the rider is skimmed, the part under it goes to the parent
			Peak parent = s.RetPeak(2), rider = s.RetPeak(3);
			Assert.True(rider.IsShoulder);
			Assert.True(rider.area < rider0 * 0.8f);
			Assert.InRange(parent.area + rider.area, (parent0 + rider0) * 0.999f, (parent0 + rider0) * 1.001f);
			// an event that finds no peak is flagged
			Assert.False(snap.itgRows[snap.Count - 1].result);
			Assert.True(snap.itgRows[snap.Count - 2].result);
		}

		[Fact]
		public void ManualEvents_ChangeTheResult()
		{
			// Peaks at 2 and 4 min, a bump of 0.5 mV at 6 min (below the 1 mV threshold) and a
			// negative peak at 7.5 min.
			signal s = Chroms.Make(9, 5, 0, 0.02f, 3, new float[] { 2, 0.05f, 50 }, new float[] { 4, 0.1f, 40 },
				new float[] { 6, 0.05f, 0.5f }, new float[] { 7.5f, 0.05f, -20 });
			ItgSnap snap = Chroms.Snap(3, 1);
			Chroms.Process(s, snap);
			Assert.Equal(2, s.PeaksNum);
			float area4 = s.RetPeak(1).area;

			snap.AddRow(Chroms.Row(ItgOperate.pkCut, 1.9f, 2.1f));
			snap.AddRow(Chroms.Row(ItgOperate.pkSeperate, 0, 0, 4.0f));
			snap.AddRow(Chroms.Row(ItgOperate.pkAddPositive, 5.8f, 6.2f));
			snap.AddRow(Chroms.Row(ItgOperate.pkDtecNeg, 7f, 8f));
			snap.AddRow(Chroms.Row(ItgOperate.pkGroupAdd, 3.5f, 4.5f, "G1"));
			snap.AddRow(Chroms.Row(ItgOperate.pkSolventPeak, 5.9f, 6.1f));
			Chroms.Process(s, snap);

			Assert.Equal(4, s.PeaksNum);
			Peak l = s.RetPeak(0), r = s.RetPeak(1), f = s.RetPeak(2), neg = s.RetPeak(3);
			Assert.Equal(l.RtV.N, r.LfV.N);
			Assert.InRange(l.area + r.area, area4 * 0.99f, area4 * 1.01f);
			Assert.InRange(l.area, r.area * 0.95f, r.area * 1.05f);
			Assert.InRange(f.pkRT, 5.99f, 6.01f);
			Assert.True(f.IsExtend && f.solvent);
			Assert.False(neg.positive);
			Assert.InRange(neg.pkRT, 7.49f, 7.51f);
			Assert.InRange(neg.area, Chroms.Area(0.05f, 20) * 0.98f, Chroms.Area(0.05f, 20) * 1.02f);
			// the group holds both halves
			Assert.Single(s.groups);
			Assert.Equal(2, s.groups[0].pkLinks.Length);
			Assert.Equal("G1", l.grpName);
		}

		[Fact]
		public void NoiseAndDrift_OfAKnownSignal()
		{
			// 2 mV + 0.5 mV/min with ±0.01 mV alternating from point to point: peak to peak 0.02 mV,
			// drift 30 mV/h.
			int n = (int)(10 * 60 * Chroms.Freq);
			float[] v = new float[n];
			for (int i = 0; i < n; i++)
			{
				double t = i / Chroms.Freq;
				v[i] = (float)(2 + 0.5 * t / 60 + (i % 2 == 0 ? 0.01 : -0.01));
			}
			signal s = new signal(global::HardCtrl.SignalUnit.mV);
			s.SetFreq(Chroms.Freq);
			s.AddDot(v);
			ItgSnap snap = Chroms.Snap(3, 1);
			snap.DtecDelay = 0.5f;
			snap.AddRow(Chroms.Row(ItgOperate.evlNoise, 1.5f, 4.5f));
			snap.AddRow(Chroms.Row(ItgOperate.evlDrift, 1.5f, 9.5f));
			Chroms.Process(s, snap);

			Assert.Equal(0, s.PeaksNum);
			Assert.InRange((float)snap.Noise.value, 0.0196f, 0.0204f);
			Assert.InRange((float)snap.Drift.value, 29.7f, 30.3f);
			Assert.Equal(6, s.parallelENs.Length);
			Assert.InRange(s.parallelED.UR.Y - s.parallelED.DR.Y, 0.0195f, 0.0205f);
			// the detector delay shifts the time axis
			Assert.Equal(0.5f, s.RetX(0));
			Assert.Equal(snap.Noise.oText() + ": 1.500~4.500min 0.0200mV", snap.Noise.ToStr(global::HardCtrl.SignalUnit.mV));
		}
	}
}
