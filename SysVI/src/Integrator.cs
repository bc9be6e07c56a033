/*
 * Turns one sampled trace into peaks, baselines, groups and noise and drift envelopes. The
 * constructor fixes the sample rate, start delay, minimum width in points (wPts), height threshold
 * (H) and the smoothed trace s. Run estimates the noise, builds segments with Detect and edits the
 * shared segs list with each peak event. It then sets baselines on the segments, converts them to
 * Peak objects, filters and annotates those, and finally Finish gathers valley indices and
 * envelopes. Sample indices are converted to times in minutes through Idx and T, and every event
 * row's result tells whether that event acted.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace SysVI
{
	/// <summary>
	/// The integration engine behind signal.Process.
	/// Detection: the trace is smoothed over a sixth of the minimum peak width (gblPeakWidth, s)
	/// and its slope compared with a threshold from the slope noise; a peak starts where the slope
	/// rises above it, passes its apex, and ends where the slope is flat again, or at a valley
	/// where it rises again (drop line). Valleys shallower than the noise are merged, and peaks
	/// lower than gblThreshold or narrower than the width are merged into a neighbour or dropped.
	/// Events then act in a fixed order: negative peaks, forced peaks, split, delete, move valley
	/// (pkV1), baselines (common baseline per cluster by default, valley-to-valley where the
	/// common one would cut the trace; blValley/blTogether/blForwHorz/blBackHorz/front and tail
	/// tangent in ranges; automatic tail/front skim by the area and slope factors), drop line
	/// moved along the baseline (pkV2), minimum width/threshold/half width/area in ranges,
	/// solvent and flow marker, groups, noise and drift.
	/// </summary>
	internal class Integrator
	{
		/// <summary>
		/// st, ap and en are sample indices of start, apex and end. L and R are baseline values at
		/// st and en. extra is area taken over from skimmed riders. shoulder, forced and horz
		/// record how the segment was made and feed the peak flags.
		/// </summary>
		class Seg
		{
			public int st, ap, en;
			public bool pos = true, forced, shoulder, horz;
			public float L, R, extra;
		}

		readonly signal sig;
		readonly ItgSnap snap;
		readonly float[] y, s;
		readonly int n;
		readonly double fs;
		readonly float delay;
		readonly Func<bool> aborted;
		readonly int wPts;
		readonly float H;
		/// <summary>
		/// Noise per point, set in Run before detection and used to merge shallow valleys.
		/// </summary>
		double sigmaY;
		List<Seg> segs = new List<Seg>();

		public Peak[] peaks;
		public int[] vales;
		public Group[] groups;
		public Parallel[] noiseEnv;
		public Parallel driftEnv;

		public Integrator(signal sig, ItgSnap snap, float[] data, Func<bool> aborted)
		{
			this.sig = sig;
			this.snap = snap;
			this.aborted = aborted;
			y = data;
			n = data.Length;
			fs = sig.freq;
			delay = sig.delay;
			// gblPeakWidth in seconds times samples per second, at least 4: 2 s at 10 Hz gives 20
			// points and a smoothing span of 20/6 = 3.
			wPts = Math.Max(4, (int)(snap.Global(ItgOperate.gblPeakWidth, ItgSnap.DftPeakWidth) * fs));
			H = snap.Global(ItgOperate.gblThreshold, ItgSnap.DftThreshold);
			// Detection, apexes, baselines and heights use the smoothed s; areas use the raw y.
			s = Smooth(y, Math.Max(1, wPts / 6));
		}

		/// <summary>
		/// Minutes to a sample index, clamped to the trace: delay 0.5, fs 10 and t = 1.0 give
		/// 0.5·60·10 = 300. T is the inverse and accepts fractional indices.
		/// </summary>
		int Idx(float t) { return Math.Max(0, Math.Min(n - 1, (int)Math.Round((t - delay) * 60 * fs))); }
		float T(double i) { return (float)(delay + i / fs / 60); }

		/// <summary>
		/// Centred moving average over 2·(m/2)+1 points kept with a running sum, truncated at the
		/// ends. For m = 3, r[0] averages a[0] and a[1] only.
		/// </summary>
		static float[] Smooth(float[] a, int m)
		{
			int h = m / 2, len = a.Length;
			float[] r = new float[len];
			double sum = 0;
			int lo = 0, hi = -1;
			for (int i = 0; i < len; i++)
			{
				int a0 = Math.Max(0, i - h), a1 = Math.Min(len - 1, i + h);
				while (hi < a1) sum += a[++hi];
				while (lo < a0) sum -= a[lo++];
				r[i] = (float)(sum / (hi - lo + 1));
			}
			return r;
		}

		/// <summary>
		/// Sorts the list in place and returns the upper middle element for even counts; an empty
		/// list gives 0.
		/// </summary>
		static double Median(List<double> l)
		{
			if (l.Count == 0) return 0;
			l.Sort();
			return l[l.Count / 2];
		}

		public bool Run()
		{
			// Every row starts as successful; events that cannot act set it false.
			foreach (ItgRow r in snap.itgRows) r.result = true;
			// With fewer than three points nothing is detected; Finish still fills empty arrays
			// and the envelopes.
			if (n < 3) { Finish(); return !aborted(); }

			List<double> dd = new List<double>(n);
			for (int i = 1; i < n; i++) dd.Add(Math.Abs(y[i] - y[i - 1]));
			// Median absolute difference of neighbouring points, scaled by 1.4826 to a standard
			// deviation and divided by √2 because a difference of two noisy points has twice the
			// variance.
			sigmaY = 1.4826 * Median(dd) / Math.Sqrt(2);

			segs = Detect(s, 0, n, true);
			if (aborted()) return false;
			foreach (ItgRow r in Rows(ItgOperate.pkDtecNeg)) DetectNeg(r);
			// Segments are kept in apex order after every event, because the later steps treat
			// neighbours in the list as neighbours in time.
			segs.Sort((a, b) => a.ap.CompareTo(b.ap));

			foreach (ItgRow r in snap.itgRows)
			{
				switch (r.operate)
				{
					case ItgOperate.pkAddPositive: Force(r, true); break;
					case ItgOperate.pkAddNegtive: Force(r, false); break;
					case ItgOperate.pkSeperate: Split(r); break;
					case ItgOperate.pkCut: r.result = segs.RemoveAll(g => In(g, r)) > 0; break;
					case ItgOperate.pkV1: MoveVale(r, false); break;
				}
				segs.Sort((a, b) => a.ap.CompareTo(b.ap));
			}
			if (aborted()) return false;

			// Baselines are set only after all peak events. pkV2 runs afterwards so it can move
			// drop lines along the finished baselines.
			Baselines();
			foreach (ItgRow r in Rows(ItgOperate.pkV2)) MoveVale(r, true);

			Peak[] ps = Measure();
			List<Peak> keep = new List<Peak>();
			foreach (Peak p in ps) keep.Add(p);
			foreach (ItgRow r in snap.itgRows)
			{
				float v = r.fValue;
				Predicate<Peak> fail = null;
				switch (r.operate)
				{
					// Widths are stored in minutes and compared in seconds. The half-width test is
					// written as !(>=) so a NaN half width also fails.
					case ItgOperate.pkWidth: fail = p => p.width * 60 < v; break;
					case ItgOperate.pkThreshold: fail = p => p.height < v; break;
					case ItgOperate.pkHalfWidth: fail = p => !(p.WO5 * 60 >= v); break;
					case ItgOperate.pkArea: fail = p => p.area < v; break;
				}
				// Filters run in row order and only on peaks whose apex time lies in the row's
				// range.
				if (fail != null) r.result = keep.RemoveAll(p => In(p.pkRT, r) && fail(p)) > 0;
			}
			foreach (Peak p in keep)
				foreach (ItgRow r in snap.itgRows)
					if ((r.operate == ItgOperate.pkSolventPeak || r.operate == ItgOperate.pkFlowMarker) && In(p.pkRT, r))
						p.solvent = true;
			peaks = keep.ToArray();
			Performance(peaks);

			List<Group> gl = new List<Group>();
			foreach (ItgRow r in Rows(ItgOperate.pkGroupAdd))
			{
				Group g = new Group(r.value as string ?? "");
				foreach (Peak p in peaks)
					if (In(p.pkRT, r)) { p.grpName = g.name; BaseClamp.Append(ref g.pkLinks, new Peak[] { p }, true); }
				r.result = g.pkLinks.Length > 0;
				g.sig = sig;
				g.Make(false);
				gl.Add(g);
			}
			groups = gl.ToArray();
			Finish();
			return !aborted();
		}

		/// <summary>
		/// Also runs on the early exit, so peaks and groups are never null. vales lists each
		/// distinct boundary index once, ascending.
		/// </summary>
		void Finish()
		{
			if (peaks == null) peaks = new Peak[0];
			if (groups == null) groups = new Group[0];
			SortedSet<int> vs = new SortedSet<int>();
			foreach (Peak p in peaks) { vs.Add(p.LfV.N); vs.Add(p.RtV.N); }
			vales = new int[vs.Count];
			vs.CopyTo(vales);
			ItgRow rn = snap.Noise, rd = snap.Drift;
			noiseEnv = rn == null ? null : Noise(rn);
			driftEnv = rd == null ? null : Drift(rd);
		}

		IEnumerable<ItgRow> Rows(ItgOperate op)
		{
			foreach (ItgRow r in snap.itgRows) if (r.operate == op) yield return r;
		}

		/// <summary>
		/// Ranges are inclusive and accept timeA and timeB in either order; segments are tested by
		/// the time of their apex.
		/// </summary>
		bool In(float t, ItgRow r) { return Math.Min(r.timeA, r.timeB) <= t && t <= Math.Max(r.timeA, r.timeB); }
		bool In(Seg g, ItgRow r) { return In(T(g.ap), r); }

		#region 检测
		/// <summary>
		/// d is the slope of the given trace over ±k points, with k = wPts/8. The threshold st is
		/// the larger of four robust deviations of |d| and 0.05·H/wPts. The scan runs over a..b-1
		/// with state 0 on baseline, 1 rising and 2 falling.
		/// </summary>
		List<Seg> Detect(float[] d0, int a, int b, bool pos)
		{
			float[] sm = d0;
			int k = Math.Max(1, wPts / 8);
			float[] d = new float[n];
			List<double> ad = new List<double>(n);
			for (int i = 0; i < n; i++)
			{
				int i0 = Math.Max(0, i - k), i1 = Math.Min(n - 1, i + k);
				d[i] = i1 > i0 ? (sm[i1] - sm[i0]) / (i1 - i0) : 0;
				ad.Add(Math.Abs(d[i]));
			}
			double st = Math.Max(4 * 1.4826 * Median(ad), 0.05 * H / wPts);
			if (st <= 0) st = 1e-12;
			int m = Math.Max(2, k);

			List<Seg> l = new List<Seg>();
			int state = 0, start = a, flat = 0;
			for (int i = a; i < b - 1; i++)
			{
				if ((i & 4095) == 0 && aborted()) break;
				// Two consecutive points above the threshold are needed, so a single-point spike
				// does not start a peak.
				bool up = d[i] > st && d[i + 1] > st;
				switch (state)
				{
					case 0:
						if (up)
						{
							start = i;
							while (start > a && d[start - 1] > st * 0.25) start--;
							state = 1;
						}
						break;
					case 1:
						if (d[i] < 0) { state = 2; flat = 0; }
						break;
					case 2:
						if (up)
						{
							// Rising again while falling: the valley is the lowest point between
							// the apex and here, and the next peak starts on it, so the two share
							// that index.
							int ap = ArgMax(sm, start, i), v = ArgMin(sm, ap, i);
							l.Add(new Seg { st = start, ap = ap, en = v, pos = pos });
							start = v;
							state = 1;
						}
						else if (Math.Abs(d[i]) < st)
						{
							// m consecutive flat points end the peak at the first of them: with m
							// = 3 and i = 50, en = 48.
							if (++flat >= m)
							{
								int en = i - m + 1;
								l.Add(new Seg { st = start, ap = ArgMax(sm, start, en), en = en, pos = pos });
								state = 0;
							}
						}
						else flat = 0;
						break;
				}
			}
			// A peak still open at the end of the range is closed at its last point.
			if (state != 0 && b - 1 > start)
				l.Add(new Seg { st = start, ap = ArgMax(sm, start, b - 1), en = b - 1, pos = pos });

			//起点、终点向外延伸到信号不再下降处（最多一个峰宽），相连的谷点不动
			for (int i = 0; i < l.Count; i++)
			{
				Seg g = l[i];
				// Boundaries move only up to the neighbouring segments and by at most wPts steps,
				// comparing with the point k samples further out; shared valleys are not moved.
				int lo = i > 0 ? l[i - 1].en : a, hi = i + 1 < l.Count ? l[i + 1].st : b - 1;
				if (i == 0 || l[i - 1].en != g.st)
					for (int j = 0; j < wPts && g.st - k >= lo && sm[g.st - k] < sm[g.st]; j++) g.st--;
				if (i + 1 == l.Count || l[i + 1].st != g.en)
					for (int j = 0; j < wPts && g.en + k <= hi && sm[g.en + k] < sm[g.en]; j++) g.en++;
			}
			//浅谷合并
			double minProm = Math.Max(4 * sigmaY, 0.02 * H);
			for (int i = 0; i + 1 < l.Count; i++)
			{
				Seg p = l[i], q = l[i + 1];
				if (p.en != q.st) continue;
				// Valley depth is measured below the lower of the two apexes.
				if (Math.Min(sm[p.ap], sm[q.ap]) - sm[p.en] < minProm)
				{
					p.en = q.en;
					if (sm[q.ap] > sm[p.ap]) p.ap = q.ap;
					l.RemoveAt(i + 1);
					i--;
				}
			}
			//最小峰高、峰宽：并入相连的邻峰，否则删除
			for (int i = 0; i < l.Count; i++)
			{
				Seg g = l[i];
				// Apex height above the chord from start to end: ends of 1 and 3 over indices
				// 0..10 and an apex of 10 at index 5 give 10 − 2 = 8.
				float hgt = sm[g.ap] - (sm[g.st] + (sm[g.en] - sm[g.st]) * (g.ap - g.st) / (float)Math.Max(1, g.en - g.st));
				if (hgt >= H && g.en - g.st >= wPts) continue;
				Seg lf = i > 0 && l[i - 1].en == g.st ? l[i - 1] : null;
				Seg rt = i + 1 < l.Count && l[i + 1].st == g.en ? l[i + 1] : null;
				// A touching left neighbour takes the span when there is no right one or the start
				// is at least as high as the end; otherwise a touching right neighbour does. With
				// neither, the segment is simply dropped.
				if (lf != null && (rt == null || sm[g.st] >= sm[g.en])) lf.en = g.en;
				else if (rt != null) rt.st = g.st;
				l.RemoveAt(i);
				// Steps back so the enlarged neighbour is tested again.
				i = Math.Max(-1, i - 2);
			}
			return l;
		}

		/// <summary>
		/// Search is inclusive of both ends and returns the first index of the maximum.
		/// </summary>
		static int ArgMax(float[] a, int i0, int i1)
		{
			int r = i0;
			for (int i = i0; i <= i1; i++) if (a[i] > a[r]) r = i;
			return r;
		}

		static int ArgMin(float[] a, int i0, int i1)
		{
			int r = i0;
			for (int i = i0; i <= i1; i++) if (a[i] < a[r]) r = i;
			return r;
		}

		//负峰：在范围内检测倒置的信号，与正峰不重叠者加入
		void DetectNeg(ItgRow r)
		{
			float[] ns = new float[n];
			for (int i = 0; i < n; i++) ns[i] = -s[i];
			int a = Idx(Math.Min(r.timeA, r.timeB)), b = Idx(Math.Max(r.timeA, r.timeB)) + 1;
			List<Seg> l = Detect(ns, a, Math.Min(n, b), false);
			int added = 0;
			foreach (Seg g in l)
			{
				// Any overlap with an existing segment discards the negative peak; its apex is
				// then the minimum of the unnegated trace.
				if (segs.Exists(p => p.st < g.en && g.st < p.en)) continue;
				g.ap = ArgMin(s, g.st, g.en);
				segs.Add(g);
				added++;
			}
			r.result = added > 0;
		}
		#endregion

		#region 峰事件
		/// <summary>
		/// Clears same-polarity segments whose apex is in the range, clips other segments at the
		/// range edges and drops those left too short or with the apex on or outside an edge. The
		/// forced peak's apex is the point farthest from the chord between the range ends, in the
		/// peak's direction.
		/// </summary>
		void Force(ItgRow r, bool pos)
		{
			int a = Idx(Math.Min(r.timeA, r.timeB)), b = Idx(Math.Max(r.timeA, r.timeB));
			if (b - a < 2) { r.result = false; return; }
			segs.RemoveAll(g => g.pos == pos && a <= g.ap && g.ap <= b);
			foreach (Seg g in segs)
			{
				if (g.st < a && a < g.en) g.en = a;
				if (g.st < b && b < g.en) g.st = b;
			}
			segs.RemoveAll(g => g.en - g.st < 2 || g.ap <= g.st || g.ap >= g.en);
			Seg f = new Seg { st = a, en = b, pos = pos, forced = true };
			float bl0 = s[a], bl1 = s[b];
			int ap = a;
			double best = double.MinValue;
			for (int i = a; i <= b; i++)
			{
				double v = (s[i] - (bl0 + (bl1 - bl0) * (i - a) / (float)(b - a))) * (pos ? 1 : -1);
				if (v > best) { best = v; ap = i; }
			}
			f.ap = ap;
			segs.Add(f);
		}

		void Split(ItgRow r)
		{
			float t = r.fValue;
			if (float.IsNaN(t)) t = r.timeA;
			int c = Idx(t);
			// The split point must lie strictly inside a segment. Both halves then share it, and
			// each apex is searched on its own side of it.
			Seg g = segs.Find(p => p.st < c && c < p.en);
			if (g == null) { r.result = false; return; }
			Seg h = new Seg { st = c, en = g.en, pos = g.pos, forced = g.forced };
			g.en = c;
			g.ap = g.pos ? ArgMax(s, g.st, c - 1) : ArgMin(s, g.st, c - 1);
			h.ap = h.pos ? ArgMax(s, c + 1, h.en) : ArgMin(s, c + 1, h.en);
			segs.Add(h);
		}

		/// <summary>
		/// Moves the peak boundary nearest to timeA to timeB (a shared valley moves for both peaks).
		/// pkV1 (before baselines) lets the baseline follow the trace; pkV2 (after) keeps the
		/// baseline and slides the drop line along it.
		/// </summary>
		void MoveVale(ItgRow r, bool keepBaseline)
		{
			// The boundary nearest timeA is moved only if it lies within max(wPts, |timeB −
			// timeA|) samples. The move is refused as a whole if any segment's apex would no
			// longer lie strictly inside it.
			int a = Idx(r.timeA), b = Idx(r.timeB), best = -1;
			foreach (Seg g in segs)
				foreach (int v in new int[] { g.st, g.en })
					if (best < 0 || Math.Abs(v - a) < Math.Abs(best - a)) best = v;
			if (best < 0 || Math.Abs(best - a) > Math.Max(wPts, Math.Abs(b - a))) { r.result = false; return; }
			foreach (Seg g in segs)
			{
				int st = g.st == best ? b : g.st, en = g.en == best ? b : g.en;
				if (!(st < g.ap && g.ap < en)) { r.result = false; return; }
			}
			foreach (Seg g in segs)
			{
				if (keepBaseline)
				{
					float L = g.L, R = g.R;
					int st = g.st, en = g.en;
					// st and en are copied before the move so the old baseline is interpolated to
					// the new index; this is how the drop line slides along it.
					Func<int, float> bl = i => en == st ? L : L + (R - L) * (i - st) / (float)(en - st);
					if (g.st == best) { g.L = bl(b); g.st = b; }
					if (g.en == best) { g.R = bl(b); g.en = b; }
				}
				else
				{
					if (g.st == best) g.st = b;
					if (g.en == best) g.en = b;
				}
			}
		}
		#endregion

		#region 基线
		/// <summary>
		/// Straight line through (i0, y0) and (i1, y1); equal ends give y0.
		/// </summary>
		float Line(int i0, float y0, int i1, float y1, int i)
		{
			return i1 == i0 ? y0 : y0 + (y1 - y0) * (i - i0) / (float)(i1 - i0);
		}

		/// <summary>
		/// One straight baseline from the trace at the first start to the trace at the last end,
		/// with each segment's L and R read off it.
		/// </summary>
		void Common(List<Seg> l, int from, int to)
		{
			int a = l[from].st, b = l[to].en;
			for (int i = from; i <= to; i++)
			{
				l[i].L = Line(a, s[a], b, s[b], l[i].st);
				l[i].R = Line(a, s[a], b, s[b], l[i].en);
			}
		}

		void Baselines()
		{
			List<Seg> l = segs;
			//默认：相连的峰共用基线，穿过信号处改为谷到谷
			int c0 = 0;
			for (int i = 0; i < l.Count; i++)
			{
				// A cluster is a run of segments that share boundaries and have the same polarity.
				if (i + 1 < l.Count && l[i].en == l[i + 1].st && l[i].pos == l[i + 1].pos) continue;
				Cluster(l, c0, i);
				c0 = i + 1;
			}
			float areaF = snap.Global(ItgOperate.blTgntAreaF, float.NaN), slopeF = snap.Global(ItgOperate.blTgntSlopeF, float.NaN);
			// Automatic skimming needs both factors set above zero; the NaN defaults fail the
			// test. The larger raw area is the parent and the other the rider. hv is the shared
			// valley above the rider's baseline and hr the rider's apex above it. Example: areaF
			// 10, areas 500 and 30 (500 ≥ 300), hv 8, hr 10 and slopeF 0.5 give 0.8 ≥ 0.5, so the
			// rider is skimmed.
			if (areaF > 0 && slopeF > 0)
				for (int i = 0; i + 1 < l.Count; i++)
				{
					Seg p = l[i], q = l[i + 1];
					if (p.en != q.st || p.pos != q.pos) continue;
					float ap = RawArea(p), aq = RawArea(q);
					bool tail = ap >= aq;
					Seg par = tail ? p : q, rid = tail ? q : p;
					float sgn = p.pos ? 1 : -1;
					float hv = (s[p.en] - (tail ? rid.L : rid.R)) * sgn, hr = (s[rid.ap] - Line(rid.st, rid.L, rid.en, rid.R, rid.ap)) * sgn;
					if (Math.Abs(par == p ? ap : aq) >= areaF * Math.Abs(tail ? aq : ap) && hr > 0 && hv / hr >= slopeF)
						Skim(par, rid);
				}
			// Range events run in row order, so a later row overrides an earlier one on the same
			// peaks. Rows of other kinds keep their result.
			foreach (ItgRow r in snap.itgRows)
			{
				List<int> ix = new List<int>();
				for (int i = 0; i < l.Count; i++) if (In(l[i], r)) ix.Add(i);
				bool any = ix.Count > 0;
				switch (r.operate)
				{
					case ItgOperate.blValley:
						foreach (int i in ix) { l[i].L = s[l[i].st]; l[i].R = s[l[i].en]; }
						break;
					case ItgOperate.blTogether:
						if (any) Common(l, ix[0], ix[ix.Count - 1]);
						break;
					case ItgOperate.blForwHorz:
					case ItgOperate.blBackHorz:
						if (!any) break;
						float h = r.operate == ItgOperate.blForwHorz ? s[l[ix[0]].st] : s[l[ix[ix.Count - 1]].en];
						foreach (int i in ix) { l[i].L = l[i].R = h; l[i].horz = true; }
						break;
					case ItgOperate.blFrontTgnt:
					case ItgOperate.blTailTgnt:
						bool tail = r.operate == ItgOperate.blTailTgnt, done = false;
						// Only neighbours that share a valley are skimmed; tail makes the left one
						// the parent and front the right one.
						for (int j = 0; j + 1 < ix.Count; j++)
						{
							Seg p = l[ix[j]], q = l[ix[j + 1]];
							if (p.en != q.st) continue;
							Skim(tail ? p : q, tail ? q : p);
							done = true;
						}
						any = done;
						break;
					default:
						continue;
				}
				r.result = any;
			}
		}

		/// <summary>
		/// Sets a common baseline, then looks for the valley the line passes most inside the peak
		/// (above the trace for positive peaks, below it for negative ones). The cluster is split
		/// after that valley and each part is treated again. The recursion stops when the line no
		/// longer crosses any inner valley, so each peak alone gets a valley-to-valley baseline.
		/// </summary>
		void Cluster(List<Seg> l, int from, int to)
		{
			if (from > to) return;
			Common(l, from, to);
			int worst = -1;
			float depth = 0;
			for (int i = from; i < to; i++)
			{
				float d = (l[i].R - s[l[i].en]) * (l[i].pos ? 1 : -1);
				if (d > depth) { depth = d; worst = i; }
			}
			if (worst < 0) return;
			Cluster(l, from, worst);
			Cluster(l, worst + 1, to);
		}

		//切线：骑峰的基线为其两端的信号点，其下方原基线以上的面积归母峰
		void Skim(Seg parent, Seg rider)
		{
			int a = rider.st, b = rider.en;
			float L0 = rider.L, R0 = rider.R, L1 = s[a], R1 = s[b];
			double ex = 0;
			for (int i = a; i < b; i++)
				ex += ((Line(a, L1, b, R1, i) - Line(a, L0, b, R0, i)) + (Line(a, L1, b, R1, i + 1) - Line(a, L0, b, R0, i + 1))) / 2;
			parent.extra += (float)(ex / fs) * (parent.pos ? 1 : -1);
			rider.L = L1;
			rider.R = R1;
			rider.shoulder = true;
		}

		/// <summary>
		/// Trapezoid area of raw y above the straight baseline, divided by fs (signal·s), with the
		/// sign flipped for negative peaks.
		/// </summary>
		float RawArea(Seg g)
		{
			double a = 0;
			for (int i = g.st; i < g.en; i++)
				a += ((y[i] - Line(g.st, g.L, g.en, g.R, i)) + (y[i + 1] - Line(g.st, g.L, g.en, g.R, i + 1))) / 2;
			return (float)(a / fs) * (g.pos ? 1 : -1);
		}
		#endregion

		#region 峰参数
		/// <summary>
		/// Segments with no width are skipped. Areas include skimmed extra, and sqArea treats
		/// negative areas as 0.
		/// </summary>
		Peak[] Measure()
		{
			List<Peak> l = new List<Peak>();
			for (int i = 0; i < segs.Count; i++)
			{
				Seg g = segs[i];
				if (g.en <= g.st) continue;
				Peak p = new Peak();
				p.sig = sig;
				p.positive = g.pos;
				p.forced = g.forced;
				p.LfV = new Vale(g.st, g.L);
				p.RtV = new Vale(g.en, g.R);
				p.bsYs = new float[g.en - g.st + 1];
				for (int j = 0; j < p.bsYs.Length; j++) p.bsYs[j] = p.Bl(g.st + j);
				p.extraArea = g.extra;
				p.area = RawArea(g) + g.extra;
				p.sqArea = (float)Math.Sqrt(Math.Max(0, p.area));
				p.pkN = g.ap;
				double off = 0;
				if (g.ap > 0 && g.ap < n - 1)
				{
					double den = s[g.ap - 1] - 2 * s[g.ap] + s[g.ap + 1];
					// Parabola vertex through the apex and its neighbours, clamped to ±0.5 sample.
					// Values 8, 10, 9 give den = −3 and off = 0.5·(8 − 9)/(−3) ≈ 0.17, shifting
					// the RT a sixth of a sample later. Height still uses the apex sample.
					if (den != 0) off = Math.Max(-0.5, Math.Min(0.5, 0.5 * (s[g.ap - 1] - s[g.ap + 1]) / den));
				}
				p.pkRT = T(g.ap + off);
				p.height = (s[g.ap] - p.Bl(g.ap)) * (g.pos ? 1 : -1);
				p.startT = T(g.st);
				p.endT = T(g.en);
				p.width = p.endT - p.startT;
				bool shared = (i > 0 && segs[i - 1].en == g.st) || (i + 1 < segs.Count && segs[i + 1].st == g.en);
				p.IsShoulder = g.shoulder;
				p.IsOverlap = shared && !g.shoulder;
				// These flags can combine: a forced or horizontal-baseline peak sharing a valley
				// is both overlapped and extended.
				p.IsExtend = g.forced || g.horz;
				p.IsSingle = !p.IsShoulder && !p.IsOverlap && !p.IsExtend;
				l.Add(p);
			}
			return l.ToArray();
		}

		//峰高 f 处左右两侧的时间（线性插值），找不到时为 NaN
		void Cross(Peak p, double f, out double tl, out double tr)
		{
			double sg = p.positive ? 1 : -1, lv = f * p.height;
			tl = tr = double.NaN;
			for (int i = p.pkN; i > p.LfV.N; i--)
			{
				double v0 = (s[i] - p.Bl(i)) * sg, v1 = (s[i - 1] - p.Bl(i - 1)) * sg;
				if (v1 <= lv && lv <= v0) { tl = T(i - 1 + (lv - v1) / Math.Max(1e-30, v0 - v1)); break; }
			}
			for (int i = p.pkN; i < p.RtV.N; i++)
			{
				double v0 = (s[i] - p.Bl(i)) * sg, v1 = (s[i + 1] - p.Bl(i + 1)) * sg;
				if (v1 <= lv && lv <= v0) { tr = T(i + (v0 - lv) / Math.Max(1e-30, v0 - v1)); break; }
			}
		}

		/// <summary>
		/// Half width WO5; plates EP 5.54·(tR/W0.5)², JP 5.55·(tR/W0.5)², USP 16·(tR/Wtan)² with
		/// the tangents at the inflection points; asymmetry b/a at 10 %; tailing (USP/EP symmetry)
		/// W0.05/2a at 5 %; resolution to the peak before: EP/JP 1.18·Δt/(W0.5₁+W0.5₂), USP
		/// 2·Δt/(Wtan₁+Wtan₂).
		/// </summary>
		void Performance(Peak[] ps)
		{
			foreach (Peak p in ps)
			{
				double l5, r5, l10, r10, l05, r05;
				Cross(p, 0.5, out l5, out r5);
				Cross(p, 0.1, out l10, out r10);
				Cross(p, 0.05, out l05, out r05);
				double tR = p.pkRT;
				p.WO5 = (float)(r5 - l5);
				// A side with no crossing leaves NaN, which carries into asymmetry, tailing and
				// plates.
				p.Asymmetry = (float)((r10 - tR) / (tR - l10));
				p.SymmTail = (float)((r05 - l05) / (2 * (tR - l05)));
				p.Efficiency_EP = (float)(5.54 * Math.Pow(tR / p.WO5, 2));
				p.Efficiency_JP = (float)(5.55 * Math.Pow(tR / p.WO5, 2));
				//拐点切线
				double sg = p.positive ? 1 : -1, ml = 0, mr = 0;
				int il = -1, ir = -1;
				// Inflection points are taken as the steepest central-difference slope on each
				// side of the apex.
				for (int i = Math.Max(p.LfV.N, 1); i < p.pkN; i++)
				{
					double d = (s[i + 1] - s[i - 1]) * sg / 2;
					if (d > ml) { ml = d; il = i; }
				}
				for (int i = p.pkN + 1; i < Math.Min(p.RtV.N, n - 1); i++)
				{
					double d = (s[i - 1] - s[i + 1]) * sg / 2;
					if (d > mr) { mr = d; ir = i; }
				}
				if (il >= 0 && ir >= 0)
				{
					// Each tangent is followed down from its inflection point to baseline height;
					// WTan is the distance between the two in minutes.
					double xl = il - (s[il] - p.Bl(il)) * sg / ml, xr = ir + (s[ir] - p.Bl(ir)) * sg / mr;
					p.WTan = (float)((xr - xl) / fs / 60);
					p.Efficiency_USP = (float)(16 * Math.Pow(tR / p.WTan, 2));
				}
			}
			// Resolution compares each peak with the previous one in the array, which is in apex
			// order; the first peak gets none.
			for (int i = 1; i < ps.Length; i++)
			{
				Peak a = ps[i - 1], b = ps[i];
				double dt = b.pkRT - a.pkRT;
				b.Resolution_EP = b.Resolution_JP = (float)(1.18 * dt / (a.WO5 + b.WO5));
				b.Resolution_USP = (float)(2 * dt / (a.WTan + b.WTan));
			}
		}
		#endregion

		#region 噪音与漂移
		//最小二乘直线 v = k·t + c（t: min），以及残差的最大、最小值
		void Fit(int a, int b, out double k, out double c, out double rmax, out double rmin)
		{
			double st = 0, sv = 0, stt = 0, stv = 0;
			int m = b - a + 1;
			for (int i = a; i <= b; i++) { double t = T(i); st += t; sv += y[i]; stt += t * t; stv += t * y[i]; }
			double den = m * stt - st * st;
			// Least squares over the times in minutes; identical times (zero denominator) give
			// slope 0.
			k = den == 0 ? 0 : (m * stv - st * sv) / den;
			c = (sv - k * st) / m;
			rmax = double.MinValue; rmin = double.MaxValue;
			for (int i = a; i <= b; i++)
			{
				double e = y[i] - (k * T(i) + c);
				rmax = Math.Max(rmax, e); rmin = Math.Min(rmin, e);
			}
		}

		/// <summary>
		/// The four corners of two lines parallel to the trend, shifted by the largest and smallest
		/// residuals.
		/// </summary>
		Parallel Env(int a, int b, double k, double c, double rmax, double rmin)
		{
			float ta = T(a), tb = T(b);
			return new Parallel
			{
				UL = new PointF(ta, (float)(k * ta + c + rmax)), UR = new PointF(tb, (float)(k * tb + c + rmax)),
				DL = new PointF(ta, (float)(k * ta + c + rmin)), DR = new PointF(tb, (float)(k * tb + c + rmin))
			};
		}

		/// <summary>
		/// Noise: the range is cut into segments of 0.5 min (at least 5 segments for shorter
		/// ranges); in each the trend line is removed and the peak-to-peak of the rest taken. The
		/// value is the mean over the segments.
		/// </summary>
		Parallel[] Noise(ItgRow r)
		{
			int a = Idx(Math.Min(r.timeA, r.timeB)), b = Idx(Math.Max(r.timeA, r.timeB));
			if (b - a < 10) { r.result = false; r.value = float.NaN; return null; }
			// Segment length is the smaller of 0.5 min and a fifth of the range, at least 2
			// points. At 10 Hz a 1000-point range gives min(300, 200) = 200, so five segments.
			// Neighbouring segments share their end point, and a remainder shorter than len is
			// left out.
			int len = (int)Math.Min(0.5 * 60 * fs, (b - a) / 5.0);
			len = Math.Max(len, 2);
			List<Parallel> l = new List<Parallel>();
			double sum = 0;
			for (int i = a; i + len <= b; i += len)
			{
				double k, c, mx, mn;
				Fit(i, i + len, out k, out c, out mx, out mn);
				sum += mx - mn;
				l.Add(Env(i, i + len, k, c, mx, mn));
			}
			r.value = (float)(sum / l.Count);
			return l.ToArray();
		}

		//漂移：范围内回归直线的斜率 [信号/h]
		Parallel Drift(ItgRow r)
		{
			int a = Idx(Math.Min(r.timeA, r.timeB)), b = Idx(Math.Max(r.timeA, r.timeB));
			if (b - a < 2) { r.result = false; r.value = float.NaN; return null; }
			double k, c, mx, mn;
			Fit(a, b, out k, out c, out mx, out mn);
			// The slope is in signal per minute; times 60 gives signal per hour.
			r.value = (float)(k * 60);
			return Env(a, b, k, c, mx, mn);
		}
		#endregion
	}
}
