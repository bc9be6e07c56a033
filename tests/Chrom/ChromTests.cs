/*
 * Checks ChmGnlWin's loading, integration, cdf saving and loading, and SST against tab-separated
 * signal files of known gaussians. The static constructor points the G folders at a new temporary
 * directory, which ChmGnlWinJobsTests shares through Dir. MakeTxt writes the signals, and Area
 * gives the expected peak areas in mV·s. Open calls the window's private OpenFile directly and
 * polls until every file is in chms, no longer processing and has at least one peak.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

using HardCtrl;
using BELRARIA.Account;
using BELRARIA.ChromProc;
using BELRARIA.Common;
using BELRARIA.Data;

namespace Tests.Chrom
{
	// The chromatogram window's jobs, run through its own code (files, integration, results, SST).
	public class ChromTests
	{
		static string dir;
		internal static string Dir { get { return dir; } }

		static ChromTests()
		{
			// A GUID in the name gives each run its own directory.
			dir = Path.Combine(Path.GetTempPath(), "chromtests" + Guid.NewGuid().ToString("N"));
			// the placeholder images sit beside the program
			G.DIRECTORY = Path.GetDirectoryName(typeof(G).Assembly.Location);	// the test host may run without app domains
			G.diSys = new DirectoryInfo(G.DIRECTORY + "/");
			G.diData = Directory.CreateDirectory(dir + "/Data/");
			G.diExport = Directory.CreateDirectory(dir + "/Export/");
			G.diAudit = Directory.CreateDirectory(dir + "/Audit/");
			G.diDocument = Directory.CreateDirectory(dir + "/Document/");
			G.rptStyle = new BELRARIA.Report.RptStyle();
			// Imports of .dat files read this N2kImportDlg from G.
			G.DlgN2kImport = new N2kImportDlg();
		}

		// Three gaussian peaks (RT 2, 4, 6 min; height 100, 50, 80 mV; sigma 0.05, 0.06, 0.07 min), 10 Hz, 10 min.
		internal static string MakeTxt(string name, float scale)
		{
			// 6001 samples after the header, with t = i / 600 min, which is 0.1 s apart (10 Hz);
			// scale multiplies all three heights.
			string f = Path.Combine(G.diData.FullName, name);
			using (StreamWriter w = new StreamWriter(f))
			{
				w.WriteLine("Time[min]\tSignal[mV]");
				for (int i = 0; i <= 6000; i++)
				{
					double t = i / 600.0;
					double y = scale * (100 * g(t, 2, 0.05) + 50 * g(t, 4, 0.06) + 80 * g(t, 6, 0.07));
					w.WriteLine(t.ToString("F4") + "\t" + y.ToString("F4"));
				}
			}
			return f;
		}
		static double g(double t, double rt, double s) { return Math.Exp(-(t - rt) * (t - rt) / (2 * s * s)); }
		/// <summary>
		/// The integral of a gaussian, h·s·√(2π), times 60 for minutes to seconds; h = 100 and s =
		/// 0.05 give about 752 mV·s.
		/// </summary>
		static double Area(double h, double s) { return h * s * Math.Sqrt(2 * Math.PI) * 60; }	// mV.s

		static object F(object o, string name)
		{
			// Only finds fields declared on the runtime type itself.
			return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
		}

		// Opens the files in ChmGnlWin (overlay mode) as File/Open does, and waits for processing.
		static ChmGnlWin Open(params string[] files)
		{
			ChmGnlWin win = new ChmGnlWin();
			win.Show(new User("admin"));
			((ToolStripMenuItem)F(win, "miFiOverlayMode")).Checked = true;
			ArrayList alFiles = (ArrayList)F(win, "alFiles");
			// Only the first file is passed to OpenFile; the rest go into alFiles, and the poll
			// below waits for chms to reach files.Length.
			for (int i = 1; i < files.Length; i++) alFiles.Add(files[i]);
			MethodInfo open = typeof(ChmGnlWin).GetMethod("OpenFile", BindingFlags.NonPublic | BindingFlags.Instance);
			MethodInfo done = typeof(ChmGnlWin).GetMethod("open_file", BindingFlags.NonPublic | BindingFlags.Instance);
			// open_file is bound to win as the EventHandler that OpenFile receives.
			open.Invoke(win, new object[] { files[0], Delegate.CreateDelegate(typeof(EventHandler), win, done) });
			ArrayList chms = (ArrayList)F(win, "chms");
			// After 60 s the window is returned even if it is not ready, leaving the caller's
			// assertions to fail.
			DateTime end = DateTime.Now.AddSeconds(60);
			while (DateTime.Now < end)
			{
				Application.DoEvents();
				bool ready = chms.Count == files.Length;
				// Ready also needs each chromatogram to have finished processing with at least one
				// peak.
				foreach (BELRARIA.Data.Chrom c in chms) ready &= !c.IsProcessing && c.pkGrp.Length > 0;
				if (ready) break;
				System.Threading.Thread.Sleep(20);
			}
			return win;
		}

		[Fact]
		public void TxtOpensIntegratesAndGivesResults()
		{
			string f = MakeTxt("three.txt", 1);
			ChmGnlWin win = Open(f);
			ArrayList chms = (ArrayList)F(win, "chms");
			Assert.Single(chms);
			BELRARIA.Data.Chrom c = (BELRARIA.Data.Chrom)chms[0];
			Assert.Equal(6001, c.signal.DotsNum);
			Assert.Equal(SignalUnit.mV, c.signal.sigUnit);
			Assert.Equal(3, c.pkGrp.Length);
			double[] rt = { 2, 4, 6 }, area = { Area(100, 0.05), Area(50, 0.06), Area(80, 0.07) };
			for (int i = 0; i < 3; i++)
			{
				Assert.InRange(c.pkGrp[i].pkRT, rt[i] - 0.01, rt[i] + 0.01);
				// RT within 0.01 min and area within 2% of the gaussian values.
				Assert.InRange(c.pkGrp[i].area, area[i] * 0.98, area[i] * 1.02);
			}
			Assert.InRange(c.summary.area, (area[0] + area[1] + area[2]) * 0.98, (area[0] + area[1] + area[2]) * 1.02);
			win.Dispose();
			// blank lines at the end add no sample
			File.AppendAllText(f, "\r\n\r\n");
			// The same file, now ending in two blank lines, must still give 6001 samples.
			win = Open(f);
			Assert.Equal(6001, ((BELRARIA.Data.Chrom)((ArrayList)F(win, "chms"))[0]).signal.DotsNum);
			win.Dispose();
		}

		[Fact]
		public void CdfSavedLoadsBackEqual()
		{
			string f = MakeTxt("save.txt", 1);
			ChmGnlWin win = Open(f);
			BELRARIA.Data.Chrom c = (BELRARIA.Data.Chrom)((ArrayList)F(win, "chms"))[0];
			// Injection, instrument config and a trail are set before saving, and each is checked
			// after loading.
			c.injection = new Injection();
			c.injection.SampleId = "S-17";
			c.insConfig = new InsConfig();
			c.insConfig.column = "C8";
			c.Append("admin", TrailStyle.Integ, "event", "");
			string file = Path.Combine(G.diData.FullName, "save.cdf");
			// Saved with analyst "Ann" and note "why"; the note is expected on the last trail.
			Assert.True(SaveChmDlg.Save(c, "admin", file, "Ann", "why"));

			BELRARIA.Data.Chrom d = G.cdf.Load("admin", file, true);
			Assert.NotNull(d);
			// A file saved through SaveChmDlg loads with IsMy true.
			Assert.True(d.IsMy);
			Assert.Equal(c.signal.DotsNum, d.signal.DotsNum);
			// Every sample must come back exactly equal.
			for (int i = 0; i < d.signal.DotsNum; i++) Assert.Equal(c.signal.RetY(i), d.signal.RetY(i));
			Assert.Equal(c.signal.freq, d.signal.freq, 3);
			Assert.Equal(SignalUnit.mV, d.signal.sigUnit);
			Assert.Equal("S-17", d.injection.SampleId);
			Assert.Equal("C8", d.insConfig.column);
			Assert.Equal("Ann", d.info.analyst);
			Assert.Equal(c.info.trails.Length, d.info.trails.Length);
			Assert.Equal("why", d.info.trails[d.info.trails.Length - 1].note);
			Assert.True(d.tpProc.Equals(c.tpProc));
			// a user without the read right is refused
			d.info.canReadUsers = new string[] { "admin" };
			d.info.analyst = "Ann";
			Assert.True(SaveChmDlg.Save(d, "admin", file, "Ann", ""));
			// Read rights are limited to admin, so loading as guest yields null.
			Assert.Null(G.cdf.Load("guest", file, true));
			win.Dispose();
		}

		[Fact]
		public void SstPassesAndFailsByLimits()
		{
			// Scaling the second file by 1.02 gives two areas a and 1.02a: SD 0.0141a, mean 1.01a,
			// RSD about 1.4 %, which passes a 5 % limit and fails a 0.5 % one.
			ChmGnlWin win = Open(MakeTxt("sst1.txt", 1), MakeTxt("sst2.txt", 1.02f));
			ArrayList chms = (ArrayList)F(win, "chms");
			Assert.Equal(2, chms.Count);
			foreach (BELRARIA.Data.Chrom c in chms)
			{
				c.tpProc.rltSet.manuNames = new global::SysVI.ManuName[] { new global::SysVI.ManuName(c.pkGrp[0].pkRT, "A") };
				c.Calculate();
			}
			SST sst = new SST();
			SSTCmpd a = new SSTCmpd();
			a.name = "A";
			sst.sstCmpds = new SSTCmpd[] { a };
			// 90% of about 752 mV·s, roughly 677.
			a.SetLowerLimit("Area", (float)Area(100, 0.05) * 0.9f);
			a.SetRsdPerLimit("Area", 5);
			sst.Calcu(chms, new string[] { "Area" });
			Assert.Equal(SSTResult.Success, a.sstResult);
			Assert.InRange(a.RetItem("Area", false).rsdPer, 0.5f, 2f);
			a.SetRsdPerLimit("Area", 0.5f);
			sst.Calcu(chms, new string[] { "Area" });
			Assert.Equal(SSTResult.Fail, a.sstResult);
			win.Dispose();
		}
	}
}
