/*
 * Writes synthetic three-peak chromatograms as text files, opens them in ChmGnlWin, saves them as
 * standards and builds a calibration in CalGnlWin by driving its private fields and handlers
 * through reflection. The standards and the .cal file are cached in static fields, so later tests
 * reuse the ones built first. The static constructor points G's folders at a fresh temp directory
 * before any window is made. Each test then checks a different job: the .cal reloads with the same
 * curves, samples get the expected amounts, and a blank compound name is refused.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

using BELRARIA.Account;
using BELRARIA.Calib;
using BELRARIA.ChromProc;
using BELRARIA.Common;
using BELRARIA.Data;
using global::SysVI;

namespace Tests.Calib
{
	// The calibration window's jobs: standards (.txt → .cdf) → CalGnlWin → .cal → amounts in ChmGnlWin.
	public class CalibTests
	{
		/// <summary>
		/// A new Guid per process keeps each run's Data, Export, Audit and Document folders apart.
		/// </summary>
		static string dir;
		/// <summary>
		/// Null until Standards() first runs; after that the same three .cdf paths are returned.
		/// </summary>
		static string[] stands;
		/// <summary>
		/// Only SampleAmountsFromCalFileInResults fills this; CalFileFromStandardsLoadsBack builds
		/// its own .cal each time.
		/// </summary>
		static string calFile;

		static CalibTests()
		{
			dir = Path.Combine(Path.GetTempPath(), "calibtests" + Guid.NewGuid().ToString("N"));
			G.DIRECTORY = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\');
			G.diSys = new DirectoryInfo(G.DIRECTORY + "/");
			G.diData = Directory.CreateDirectory(dir + "/Data/");
			G.diExport = Directory.CreateDirectory(dir + "/Export/");
			G.diAudit = Directory.CreateDirectory(dir + "/Audit/");
			G.diDocument = Directory.CreateDirectory(dir + "/Document/");
			G.rptStyle = new BELRARIA.Report.RptStyle();
			G.DlgN2kImport = new N2kImportDlg();
		}

		// A at 2 min (100 mV per unit), ISTD B at 4 min (10 mV per unit), C at 6 min (20 mV per unit); 10 Hz, 10 min.
		static string MakeTxt(string name, float a, float b, float c, float volume)
		{
			string f = Path.Combine(G.diData.FullName, name);
			using (StreamWriter w = new StreamWriter(f))
			{
				w.WriteLine("Time[min]\tSignal[mV]");
				// 6001 points at i/600 min give 0.1 s steps (10 Hz) from 0 to 10 min, e.g. i =
				// 1200 is t = 2.0, the apex of A.
				for (int i = 0; i <= 6000; i++)
				{
					double t = i / 600.0;
					// At an apex only that peak counts, e.g. a = 3, volume = 0.8 at t = 2 gives
					// 0.8·100·3 = 240 mV; B and C lie 2 and 4 min away, far outside their widths.
					double y = volume * (100 * a * g(t, 2, 0.05) + 10 * b * g(t, 4, 0.06) + 20 * c * g(t, 6, 0.07));
					w.WriteLine(t.ToString("F4") + "\t" + y.ToString("F4"));
				}
			}
			return f;
		}
		/// <summary>
		/// Gaussian of height 1 centred at rt, with s as its width in minutes.
		/// </summary>
		static double g(double t, double rt, double s) { return Math.Exp(-(t - rt) * (t - rt) / (2 * s * s)); }

		static object F(object o, string name)
		{
			// GetField returns null for an unknown name, so a renamed field shows up here as a
			// NullReferenceException.
			return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
		}
		static void Call(object o, string name, params object[] args)
		{
			o.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args);
		}
		static void Wait(Func<bool> ready)
		{
			DateTime end = DateTime.Now.AddSeconds(60);
			// DoEvents keeps the message loop running so background integration can finish on the
			// UI thread; after 60 s the assert fails instead of hanging.
			while (!ready() && DateTime.Now < end) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
			Assert.True(ready());
		}

		// Opens a file in ChmGnlWin as File/Open does and waits for its integration.
		static BELRARIA.Data.Chrom Open(ChmGnlWin win, string file)
		{
			MethodInfo open = typeof(ChmGnlWin).GetMethod("OpenFile", BindingFlags.NonPublic | BindingFlags.Instance);
			MethodInfo done = typeof(ChmGnlWin).GetMethod("open_file", BindingFlags.NonPublic | BindingFlags.Instance);
			// open_file is bound to this window as the EventHandler that OpenFile calls when it is
			// done.
			open.Invoke(win, new object[] { file, Delegate.CreateDelegate(typeof(EventHandler), win, done) });
			ArrayList chms = (ArrayList)F(win, "chms");
			// The newest chromatogram counts as ready only once processing has stopped and it has
			// at least one peak.
			Wait(() => chms.Count > 0 && !((BELRARIA.Data.Chrom)chms[chms.Count - 1]).IsProcessing && ((BELRARIA.Data.Chrom)chms[chms.Count - 1]).pkGrp.Length > 0);
			return (BELRARIA.Data.Chrom)chms[chms.Count - 1];
		}

		// Three standards (A and C at 1, 2, 4 units, ISTD B at 5) integrated in ChmGnlWin and saved as .cdf.
		static string[] Standards()
		{
			if (stands != null) return stands;
			float[] amounts = { 1, 2, 4 };
			string[] fs = new string[3];
			for (int L = 0; L < 3; L++)
			{
				ChmGnlWin win = new ChmGnlWin();
				win.Show(new User("admin"));
				// Standard L+1 holds A and C at 1, 2 or 4 units and the ISTD B at a constant 5,
				// injected in full.
				BELRARIA.Data.Chrom c = Open(win, MakeTxt("std" + (L + 1) + ".txt", amounts[L], 5, amounts[L], 1));
				fs[L] = Path.Combine(G.diData.FullName, "std" + (L + 1) + ".cdf");
				Assert.True(SaveChmDlg.Save(c, "admin", fs[L], "Ann", ""));
				win.Dispose();
			}
			return stands = fs;
		}

		static CalGnlWin Stand(CalGnlWin win, string file)
		{
			Assert.True(win.OpenStand(file));
			BELRARIA.Data.Chrom s = (BELRARIA.Data.Chrom)F(win, "stand");
			// Waits for all three peaks, which the later row indices depend on.
			Wait(() => !s.IsProcessing && s.signal.PeaksNum == 3);
			Call(win, "refresh");
			return win;
		}

		static void Edit(DataGridView gv, int row, DataGridViewColumn clm, object value, object win, string handler)
		{
			// Setting Value does not raise CellEndEdit, so the handler is invoked by hand with the
			// same column and row.
			gv.Rows[row].Cells[clm.Index].Value = value;
			Call(win, handler, gv, new DataGridViewCellEventArgs(clm.Index, row));
			Application.DoEvents();
		}

		// Builds the .cal in CalGnlWin: add all peaks at level 1, existing peaks at 2 and 3, names,
		// ISTD, the ISTD's amounts, a quadratic curve for C, response averaging, unit; then saves it.
		static CalGnlWin MakeCal(out string file)
		{
			string[] fs = Standards();
			CalGnlWin win = new CalGnlWin();
			win.Show(new User("admin"));
			ToolStripTextBox tbLevel = (ToolStripTextBox)F(win, "tbLevel"), tbAmount = (ToolStripTextBox)F(win, "tbAmount");
			float[] amounts = { 1, 2, 4 };
			for (int L = 0; L < 3; L++)
			{
				// The first level's btnAddAll creates one compound per peak; btnAddExist then adds
				// points only to those compounds.
				Stand(win, fs[L]);
				tbLevel.Text = (L + 1).ToString();
				tbAmount.Text = amounts[L].ToString();
				((ToolStripButton)F(win, L == 0 ? "btnAddAll" : "btnAddExist")).PerformClick();
			}
			CaliGnl cal = (CaliGnl)F(win, "cali");
			Assert.Equal(3, cal.cmpds.Length);
			DataGridView gv = (DataGridView)F(win, "gv"), gvDots = (DataGridView)F(win, "gvDots");
			string[] names = { "A", "B", "C" };
			for (int i = 0; i < 3; i++) Edit(gv, i, (DataGridViewColumn)F(win, "clmName"), names[i], win, "gv_CellEndEdit");
			// A (row 0) and C (row 2) are given B as their internal standard.
			Edit(gv, 0, (DataGridViewColumn)F(win, "clmIstd"), "B", win, "gv_CellEndEdit");
			Edit(gv, 2, (DataGridViewColumn)F(win, "clmIstd"), "B", win, "gv_CellEndEdit");
			// Row 1 (B) is made current so gvDots lists B's three levels before each is set to 5
			// units.
			gv.CurrentCell = gv.Rows[1].Cells[0];
			Application.DoEvents();
			for (int L = 0; L < 3; L++) Edit(gvDots, L, (DataGridViewColumn)F(win, "clmdAmount"), "5", win, "gvDots_CellEndEdit");
			// C is made current first, so the curve choice applies to C, the compound the test
			// later checks for a quadratic.
			gv.CurrentCell = gv.Rows[2].Cells[0];
			Application.DoEvents();
			((ComboBox)F(win, "cbCurve")).SelectedIndex = (int)CurveStyle.Quadratic;
			((ComboBox)F(win, "cbAdjResp")).SelectedIndex = (int)RecaliMode.Average;
			TextBox tbUnit = (TextBox)F(win, "tbUnit");
			tbUnit.Text = "mg/L";
			// Setting Text alone is not relied on; the change handler is called to record the
			// unit.
			Call(win, "cb_Changed", tbUnit, EventArgs.Empty);
			file = Path.Combine(G.diData.FullName, "abc.cal");
			Assert.True(win.SaveCal(file));
			return win;
		}

		[Fact]
		public void CalFileFromStandardsLoadsBack()
		{
			string file;
			CalGnlWin win = MakeCal(out file);
			CaliGnl a = (CaliGnl)F(win, "cali");
			// A's response is proportional to its amount, so both correlation values come out near
			// 1.
			Assert.True(a.cmpds[0].eR > 0.9999 && a.cmpds[0].iR > 0.9999);
			Assert.Equal(CurveStyle.Quadratic, a.cmpds[2].curve);
			// A quadratic curve has three coefficients.
			Assert.Equal(3, a.cmpds[2].eCoef.Length);

			CaliGnl b = new CaliGnl();
			Assert.True(global::SysVI.BaseClamp.Load(b.LoadFromFile, file, "t"));
			// Curves are recomputed from the loaded points before the coefficients are compared.
			b.CalculateFunc();
			Assert.Equal("mg/L", b.cmpdUnit);
			Assert.Equal(RecaliMode.Average, b.rmResp);
			Assert.Equal(a.cmpds.Length, b.cmpds.Length);
			for (int i = 0; i < 3; i++)
			{
				Compound x = a.cmpds[i], y = b.cmpds[i];
				Assert.Equal(x.info.name, y.info.name);
				Assert.Equal(x.info.pkRT, y.info.pkRT);
				Assert.Equal(x.info.winLeft, y.info.winLeft);
				Assert.Equal(x.curve, y.curve);
				Assert.Equal(x.info.istd == null ? null : x.info.istd.info.name, y.info.istd == null ? null : y.info.istd.info.name);
				Assert.Equal(3, y.dots.Length);
				for (int L = 0; L < 3; L++)
				{
					Assert.Equal(x.dots[L].amount, y.dots[L].amount);
					Assert.Equal(x.dots[L].respArea, y.dots[L].respArea);
				}
				Assert.Equal(x.eCoef, y.eCoef);
			}
			// The loaded ISTD is the very same compound object as cmpds[1], not a copy with the
			// same name.
			Assert.Same(b.cmpds[1], b.cmpds[0].info.istd);
			Assert.Equal(5, b.cmpds[1].LevelAmount(2));
			win.Dispose();
		}

		[Fact]
		public void SampleAmountsFromCalFileInResults()
		{
			if (calFile == null) { CalGnlWin w = MakeCal(out calFile); w.Dispose(); }
			ChmGnlWin win = new ChmGnlWin();
			win.Show(new User("admin"));
			// 3 units of A, 2.5 of C, ISTD 5, but only 80 % injected
			BELRARIA.Data.Chrom c = Open(win, MakeTxt("sample.txt", 3, 5, 2.5f, 0.8f));
			c.tpProc.rltSet.calibFile = calFile;
			ComboBox cbCalcu = (ComboBox)F(win, "cbCalcu");
			cbCalcu.SelectedIndex = (int)Calcu.Estd;
			Call(win, "cbCalcu_SelectionChangeCommitted", null, null);
			Assert.Equal(new string[] { "A", "B", "C" }, Array.ConvertAll(c.pkGrp, p => p.name));
			Assert.InRange(c.pkGrp[0].amount, 2.4 * 0.98, 2.4 * 1.02);
			Assert.InRange(c.pkGrp[2].amount, 2.0 * 0.98, 2.0 * 1.02);
			// ISTD takes the ratio to B, which is scaled by the same 0.8, so A and C come back at
			// 3 and 2.5.
			cbCalcu.SelectedIndex = (int)Calcu.Istd;
			Call(win, "cbCalcu_SelectionChangeCommitted", null, null);
			Assert.InRange(c.pkGrp[0].amount, 3 * 0.98, 3 * 1.02);
			Assert.InRange(c.pkGrp[2].amount, 2.5 * 0.98, 2.5 * 1.02);
			// B itself reports the 5 units set for every level.
			Assert.Equal(5, c.pkGrp[1].amount);
			win.Dispose();
		}

		[Fact]
		public void EmptyCompoundNameIsRefused()
		{
			CalGnlWin win = Stand(new CalGnlWin(), Standards()[0]);
			win.Show(new User("admin"));
			((DataGridView)F(win, "gvStand")).CurrentCell = ((DataGridView)F(win, "gvStand")).Rows[1].Cells[0];
			((ToolStripButton)F(win, "btnAddPeak")).PerformClick();
			CaliGnl cal = (CaliGnl)F(win, "cali");
			Assert.Single(cal.cmpds);
			DataGridView gv = (DataGridView)F(win, "gv");
			DataGridViewColumn clmName = (DataGridViewColumn)F(win, "clmName");
			// A blank name is rejected, and both the compound and its grid cell keep the default
			// name C1.
			Edit(gv, 0, clmName, " ", win, "gv_CellEndEdit");
			Assert.Equal("C1", cal.cmpds[0].info.name);
			Assert.Equal("C1", gv.Rows[0].Cells[clmName.Index].Value);
			win.Dispose();
		}
	}
}
