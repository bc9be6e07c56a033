/*
 * Tests calibration, quantitation and file storage end to end. Synthetic runs from Chroms are
 * integrated, and their peaks become the calibration levels of Compound objects held in a caliGnl.
 * CalculateFunc fits the curves, and signal.Calculate then gives names and amounts to the peaks of
 * new runs. Other tests check curve shapes on exact data and write a snapshot and a compound into
 * one file through BaseClamp, reading them back in the same order. ProcessMessageTests checks that
 * processing posts its completion message to a window handle.
 */
using System;
using System.IO;
using System.Text;
using SysVI;
using Xunit;

namespace Tests.SysVI
{
	public class CalibFileTests
	{
		// Compound A at 3 min (height 10 per unit amount), ISTD B at 5 min (4 units, height 30).
		static signal Run(float amountA, float volume, int seed, float extra = 0)
		{
			return Chroms.Make(8, 5, 0.1f, 0.02f, seed, new float[] { 3, 0.05f, 10 * amountA * volume },
				new float[] { 5, 0.05f, 30 * volume }, new float[] { 7, 0.05f, extra });
		}

		/// <summary>
		/// Returns the first peak whose retention time is within 0.05 min of rt, or null if no peak
		/// is that close.
		/// </summary>
		static Peak At(signal s, float rt)
		{
			for (int i = 0; i < s.PeaksNum; i++) if (Math.Abs(s.RetPeak(i).pkRT - rt) < 0.05f) return s.RetPeak(i);
			return null;
		}

		[Fact]
		public void Calibration_FromStandards_GivesBackKnownAmounts()
		{
			caliGnl cal = new caliGnl();
			Compound a = new Compound(cal), b = new Compound(cal);
			a.info.name = "A"; b.info.name = "B";
			// B becomes A's internal standard; B's level amount is fixed at 4 below, matching its
			// constant height of 30 per unit volume in Run.
			a.info.istd = b;
			cal.cmpds = new Compound[] { a, b };
			float[] amounts = { 1, 2, 5, 10 };
			for (int L = 1; L <= 4; L++)
			{
				// Level L uses amount 1, 2, 5 or 10 of A, so A's height runs 10, 20, 50, 100 while
				// B stays at 30; seeds 11 to 14 give each level its own noise.
				signal s = Run(amounts[L - 1], 1, 10 + L);
				Chroms.Process(s, Chroms.Snap(3, 1));
				foreach (Compound c in cal.cmpds)
				{
					Peak p = At(s, c == a ? 3 : 5);
					c.Add_LvDot(L, p.pkRT, p.area, p.height, p.sqArea, RecaliMode.RESET, RecaliMode.Off, "mV.s", "mV", "");
					c.Level(L).amount = c == a ? amounts[L - 1] : 4;
				}
			}
			cal.CalculateFunc();
			Assert.True(a.eR > 0.9999 && a.iR > 0.9999);
			Assert.InRange(a.info.pkRT, 2.995f, 3.005f);
			// A's retention time is near 3.0 min, so 3.1 min still finds A while 3.3 min finds
			// nothing.
			Assert.Same(a, cal.FindCompound(3.1f));
			Assert.Null(cal.FindCompound(3.3f));

			// ESTD: 3.7 units, plus an unknown peak at 7 min quantified by factor 0.5 on its area
			signal x = Run(3.7f, 1, 21, 20);
			Chroms.Process(x, Chroms.Snap(3, 1));
			// The 0.5 argument is the factor for the uncalibrated 7 min peak, whose amount must
			// equal area × 0.5, and the formula string fills custom1 with A's area over B's area.
			x.Calculate(cal, Calcu.Estd, RespStyle.Area, 0.5f, 1, float.NaN, "area/[B].area", "", new ManuName[0], new ManuAmount[0]);
			Peak pa = At(x, 3), pb = At(x, 5), pu = At(x, 7);
			Assert.Equal("A", pa.name);
			Assert.Same(a, pa.compound);
			Assert.True(pb.Istd);
			Assert.InRange(pa.amount, 3.7f * 0.98f, 3.7f * 1.02f);
			Assert.InRange(pu.amount, pu.area * 0.5f * 0.9999f, pu.area * 0.5f * 1.0001f);
			Assert.InRange(pa.custom1, pa.area / pb.area * 0.9999f, pa.area / pb.area * 1.0001f);
			// The area percentages of the three peaks are fractions that together sum to 1.
			Assert.InRange(pa.areaPer + pb.areaPer + pu.areaPer, 0.9999f, 1.0001f);

			// ISTD: 80 % injected; ESTD falls by 20 %, ISTD with the added 4 units does not
			signal y = Run(3.7f, 0.8f, 22);
			Chroms.Process(y, Chroms.Snap(3, 1));
			// B's measured retention time is paired with 4 units, the amount the ISTD calculation
			// below relies on.
			ManuAmount[] istd = { new ManuAmount(At(y, 5).pkRT, 4) };
			y.Calculate(cal, Calcu.Estd, RespStyle.Area, 1, 1, float.NaN, "", "", new ManuName[0], istd);
			// ESTD ignores the injected volume, so the result is 3.7 × 0.8 = 2.96.
			Assert.InRange(At(y, 3).amount, 2.96f * 0.98f, 2.96f * 1.02f);
			// Both heights scale by 0.8, so the ratio of A's area to B's area, and with it the
			// amount 3.7, stays the same.
			y.Calculate(cal, Calcu.Istd, RespStyle.Area, 1, 1, float.NaN, "", "", new ManuName[0], istd);
			Assert.InRange(At(y, 3).amount, 3.7f * 0.98f, 3.7f * 1.02f);
			Assert.Equal(4, At(y, 5).amount);
			// a manual name takes precedence over the retention window
			y.Calculate(cal, Calcu.Estd, RespStyle.Area, 1, 1, float.NaN, "", "", new ManuName[] { new ManuName(At(y, 3).pkRT, "X") }, istd);
			Assert.Equal("X", At(y, 3).name);
			// The manually named peak is no longer linked to compound A.
			Assert.Null(At(y, 3).compound);
		}

		[Fact]
		public void Curves_QuadraticAndThroughOrigin()
		{
			Compound c = new Compound(new caliGnl());
			for (int L = 1; L <= 4; L++)
			{
				c.Add_LvDot(L, 1, L, 0, 0, RecaliMode.Off, RecaliMode.Off, "", "", "");
				// Amounts 2.5, 6, 10.5 and 16 for areas 1 to 4 lie exactly on amount = 2·area +
				// 0.5·area², so the quadratic fit is exact and AmountE(5) gives 10 + 12.5 = 22.5.
				c.Level(L).amount = 2 * L + 0.5f * L * L;
			}
			c.curve = CurveStyle.Quadratic;
			c.CalculateFunc();
			Assert.InRange(c.AmountE(5), 22.49f, 22.51f);
			Assert.InRange(c.eRemnant, 0, 1e-4f);
			c.curve = CurveStyle.Linear;
			// A straight line forced through the origin on this curved data leaves a zero constant
			// term and a poorer fit.
			c.origin = OriginStyle.Pass;
			c.CalculateFunc();
			Assert.Equal(0, c.eCoef[0]);
			Assert.True(c.eR < 0.9999);
			// averaging the response of a level run twice
			c.Add_LvDot(1, 1, 3, 0, 0, RecaliMode.Off, RecaliMode.Average, "", "", "");
			Assert.Equal(2, c.Level(1).respArea);
		}

		[Fact]
		public void File_SavedByBaseClamp_LoadsBackEqual_AndDamagedFileIsRefused()
		{
			ItgSnap snap = Chroms.Snap(4, 2);
			snap.DtecDelay = 0.25f;
			// These two rows follow the snapshot's default rows, so the group row ends up second
			// to last, which the check after loading depends on.
			snap.AddRow(Chroms.Row(ItgOperate.pkGroupAdd, 1, 2, "G"));
			snap.AddRow(Chroms.Row(ItgOperate.blTailTgnt, 3, 4));
			caliGnl cal = new caliGnl();
			Compound c = new Compound(cal);
			cal.cmpds = new Compound[] { c };
			c.info.name = "Caffeine";
			c.Add_LvDot(1, 3.1f, 100, 10, 10, RecaliMode.RESET, RecaliMode.Off, "mV.s", "mV", "");
			c.Add_LvDot(2, 3.1f, 210, 21, 14.5f, RecaliMode.RESET, RecaliMode.Off, "mV.s", "mV", "");
			c.Level(1).amount = 1; c.Level(2).amount = 2;
			c.CalculateFunc();

			string file = Path.Combine(Path.GetTempPath(), "sysvi_" + Guid.NewGuid().ToString("N") + ".bin");
			try
			{
				// Snapshot and compound share one stream, so they must be read back in this same
				// order.
				Assert.True(BaseClamp.Save(bw => { snap.Save(bw); c.SaveToFile(bw); }, file));
				ItgSnap snap2 = new ItgSnap();
				Compound c2 = new Compound(cal);
				Assert.True(BaseClamp.Load(br => { snap2.Load(br); c2.LoadFromFile(br); }, file, new string[0]));
				Assert.True(snap2.Equals(snap));
				Assert.Equal(0.25f, snap2.DtecDelay);
				Assert.Equal("G", snap2.itgRows[snap2.Count - 2].value);
				Assert.Equal("Caffeine", c2.info.name);
				Assert.Equal(3.1f, c2.info.pkRT);
				// c2 refits from its loaded levels before both curves are compared at a response
				// of 150.
				c2.CalculateFunc();
				Assert.Equal(c.AmountE(150), c2.AmountE(150));

				// cut short, or a count no file of this size can hold: refused
				byte[] all = File.ReadAllBytes(file);
				// Only the first half of the bytes is written back, which truncates the file.
				byte[] half = new byte[all.Length / 2];
				Array.Copy(all, half, half.Length);
				File.WriteAllBytes(file, half);
				Assert.False(BaseClamp.Load(br => { snap2.Load(br); c2.LoadFromFile(br); }, file, new string[0]));
				// Read as a little-endian Int32, these four bytes give 2147483647, a count no file
				// of this size can hold; the failed load must leave snap2 still equal to snap.
				all[0] = 0xFF; all[1] = 0xFF; all[2] = 0xFF; all[3] = 0x7F;
				File.WriteAllBytes(file, all);
				Assert.False(BaseClamp.Load(br => snap2.Load(br), file, new string[0]));
				Assert.True(snap2.Equals(snap));
			}
			finally { File.Delete(file); }
			// The finally block has already deleted the file, so loading the missing path returns
			// false.
			Assert.False(BaseClamp.Load(br => snap.Load(br), file, new string[0]));
			// the audit log's check sum
			Assert.Equal("900150983CD24FB0D6963F7D28E17F72", md5.Encrypt(Encoding.ASCII.GetBytes("abc"), true));
		}
	}
}

namespace Tests.SysVI
{
	public class ProcessMessageTests
	{
		/// <summary>
		/// Hidden control whose handle receives the posted message; it keeps the last completion or
		/// cancel message it sees.
		/// </summary>
		class Receiver : System.Windows.Forms.Control
		{
			public int msg;
			protected override void WndProc(ref System.Windows.Forms.Message m)
			{
				base.WndProc(ref m);
				if (m.Msg == (int)MyMessage.ProcessComplete || m.Msg == (int)MyMessage.ProcessCancel) msg = m.Msg;
			}
		}

		[Fact]
		public void Process_PostsTheCompletionMessageToTheWindow()
		{
			using (Receiver r = new Receiver())
			{
				signal s = Chroms.Make(3, 0, 0, 0.01f, 5, new float[] { 1, 0.05f, 10 });
				// Reading r.Handle creates the window on this thread. The loop then pumps messages
				// every 5 ms for up to 60 s until WndProc sets msg.
				s.Process(Chroms.Snap(3, 1), r.Handle);
				DateTime end = DateTime.Now.AddSeconds(60);
				while (r.msg == 0 && DateTime.Now < end) { System.Windows.Forms.Application.DoEvents(); System.Threading.Thread.Sleep(5); }
				Assert.Equal((int)MyMessage.ProcessComplete, r.msg);
				Assert.Equal(1, s.PeaksNum);
			}
		}
	}
}
