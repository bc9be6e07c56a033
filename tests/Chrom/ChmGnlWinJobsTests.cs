/*
 * Drives ChmGnlWin the way a user would, reaching its private controls and handlers by reflection.
 * The constructor starts a 100 ms WinForms timer. On each tick it closes any visible message box
 * and records its string fields in msgs, and it hands every other visible form to the first queued
 * answer that accepts it. Each test queues its answers before the click that opens the dialog,
 * then calls Wait, which pumps events until the bgwOF worker is idle and no chromatogram is
 * processing. Graph clicks are given in logical time and signal and mapped to pixels through
 * ManuItgDis.lgToScr. Done stops the timer, disposes the window and asserts that every queued
 * answer was used.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

using BELRARIA.Account;
using BELRARIA.ChromProc;
using BELRARIA.Common;
using BELRARIA.Data;
using BELRARIA.Display;

namespace Tests.Chrom
{
	// ChmGnlWin's jobs as a user does them: toolbar buttons, clicks on the graph, menu items and the
	// dialogs they open (answered by a timer, as the user would).
	public class ChmGnlWinJobsTests
	{
		/// <summary>
		/// Set by Open; every helper below reads fields from it, so each test must call Open first.
		/// </summary>
		ChmGnlWin win;
		/// <summary>
		/// Each entry returns true once it has handled a form and is then removed, so one entry
		/// answers exactly one dialog; entries that decline leave the form for later entries.
		/// </summary>
		readonly List<Func<Form, bool>> answers = new List<Func<Form, bool>>();
		/// <summary>
		/// Tests assert this is empty to show that no message box appeared during the job.
		/// </summary>
		readonly List<string> msgs = new List<string>();
		readonly Timer timer = new Timer();
		/// <summary>
		/// Guards against re-entry: an answer that pumps events itself (the print preview answer
		/// calls Pump) lets the timer tick again inside its own handler.
		/// </summary>
		bool busy;

		public ChmGnlWinJobsTests()
		{
			// Reading Dir runs ChromTests' static constructor, which points the G folders at a
			// temporary directory before any window is built.
			Assert.NotNull(ChromTests.Dir);	// the folders ChromTests sets up
			if (G.Rpt == null) G.Rpt = new BELRARIA.Report.Rpt();
			timer.Interval = 100;
			timer.Tick += delegate
			{
				if (busy) return;
				busy = true;
				// The visible forms are copied with ToArray because closing a form or pressing a
				// button changes Application.OpenForms while the loop runs.
				foreach (Form f in Application.OpenForms.Cast<Form>().Where(x => x.Visible).ToArray())
				{
					if (f.GetType().Name == "MessageBoxForm")
					{
						// The box's texts come from its non-public string fields, joined with '|'.
						msgs.Add(string.Join("|", f.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Where(x => x.FieldType == typeof(string)).Select(x => x.GetValue(f))));
						f.Close();
					}
					else for (int i = 0; i < answers.Count; i++) if (answers[i](f)) { answers.RemoveAt(i); break; }
				}
				busy = false;
			};
			timer.Start();
		}

		/// <summary>
		/// Walks up the base types, since a private field declared in a base class is not returned
		/// for the derived type; a wrong name throws MissingFieldException instead of yielding
		/// null.
		/// </summary>
		static object F(object o, string name)
		{
			for (Type t = o.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo fi = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
				if (fi != null) return fi.GetValue(o);
			}
			throw new MissingFieldException(name);
		}
		static object Call(object o, string name, params object[] a)
		{
			// Picks the first non-public instance method with that name and argument count, so
			// overloads with the same count resolve to whichever reflection lists first.
			return o.GetType().GetMethods(BindingFlags.NonPublic | BindingFlags.Instance).First(m => m.Name == name && m.GetParameters().Length == a.Length).Invoke(o, a);
		}

		// a dialog of that type gets this answer once
		void Answer(string type, Action<Form> a) { answers.Add(f => { if (f.GetType().Name != type) return false; a(f); return true; }); }
		/// <summary>
		/// Presses the Button held in the dialog's field of that name.
		/// </summary>
		void Ok(string type, string button) { Answer(type, f => ((Button)F(f, button)).PerformClick()); }
		// Mono's file dialog: the name typed into its file name box, then Open/Save
		void File(string file)
		{
			// Forms without an Open or Save button are declined, so other dialogs stay for other
			// answers; the name goes into the first ComboBox whose exact type is ComboBox with a
			// DropDown style.
			answers.Add(f =>
			{
				Button b = All(f).OfType<Button>().FirstOrDefault(x => x.Text == "Open" || x.Text == "Save");
				if (b == null) return false;
				All(f).OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
				b.PerformClick();
				return true;
			});
		}
		/// <summary>
		/// Depth-first over every nested control, each parent before its children.
		/// </summary>
		static IEnumerable<Control> All(Control c) { foreach (Control x in c.Controls) { yield return x; foreach (Control y in All(x)) yield return y; } }

		/// <summary>
		/// Runs the message loop for s seconds of wall-clock time, sleeping 10 ms between passes;
		/// the answering timer only ticks inside such pumping.
		/// </summary>
		void Pump(double s) { DateTime end = DateTime.Now.AddSeconds(s); while (DateTime.Now < end) { Application.DoEvents(); System.Threading.Thread.Sleep(10); } }
		// until nothing is opening or processing
		void Wait()
		{
			// Gives up after 60 s without failing, leaving the following assertions to catch
			// unfinished work; each call pumps at least 0.4 s, and the last 0.2 s handles events
			// queued by work that has just finished.
			DateTime end = DateTime.Now.AddSeconds(60);
			do Pump(0.2);
			while (DateTime.Now < end && (Busy || Chms.Cast<BELRARIA.Data.Chrom>().Any(c => c.IsProcessing)));
			Pump(0.2);
		}
		/// <summary>
		/// A null bgwOF counts as idle.
		/// </summary>
		bool Busy { get { var b = (System.ComponentModel.BackgroundWorker)F(win, "bgwOF"); return b != null && b.IsBusy; } }
		ArrayList Chms { get { return (ArrayList)F(win, "chms"); } }
		BELRARIA.Data.Chrom Cur { get { return (BELRARIA.Data.Chrom)F(win, "curChrom"); } }
		/// <summary>
		/// The field must be a ToolStripItem or a Button; any other type throws
		/// InvalidCastException.
		/// </summary>
		void Click(string item) { object o = F(win, item); if (o is ToolStripItem) ((ToolStripItem)o).PerformClick(); else ((Button)o).PerformClick(); Wait(); }
		void Tab(string tabs, string page) { ((TabControl)F(win, tabs)).SelectedTab = (TabPage)F(win, page); Wait(); }

		/// <summary>
		/// Switches to overlay mode before any file is opened; the tests that open two files expect
		/// both in chms.
		/// </summary>
		ChmGnlWin Open(params string[] files)
		{
			win = new ChmGnlWin();
			win.Show(new User("admin"));
			Click("btnFiOverlayMode");
			// Files are opened one at a time, each followed by Wait, with open_file wrapped as the
			// EventHandler that OpenFile receives.
			foreach (string f in files) { Call(win, "OpenFile", f, new EventHandler((s, e) => Call(win, "open_file", s, e))); Wait(); }
			return win;
		}

		// the mouse on the graph, at logical time/signal
		Control Pnl { get { return (Control)F(win, "pnlGraph"); } }
		/// <summary>
		/// The panel's display object; its lgToScr maps (minutes, mV) to panel pixels.
		/// </summary>
		ManuItgDis Dis { get { return (ManuItgDis)F(Pnl, "dis"); } }
		void Mouse(string what, MouseButtons b, float t, float y) { Mouse(what, b, Dis.lgToScr(new PointF(t, y))); }
		void Mouse(string what, MouseButtons b, PointF p)
		{
			// The protected OnMouseDown/Move/Up of Control is invoked directly, so the panel's own
			// handlers run without real input; pixel coordinates are truncated to int and the
			// click count is 1.
			typeof(Control).GetMethod("OnMouse" + what, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Pnl, new object[] { new MouseEventArgs(b, 1, (int)p.X, (int)p.Y, 0) });
			Application.DoEvents();
		}
		void Drag(MouseButtons b, float t1, float y1, float t2, float y2)
		{
			PointF p = Dis.lgToScr(new PointF(t1, y1)), q = Dis.lgToScr(new PointF(t2, y2));
			Mouse("Down", b, p);
			// Four intermediate moves end exactly on q, for example from X 100 to 200 through 125,
			// 150, 175 and 200.
			for (int i = 1; i <= 4; i++) Mouse("Move", b, new PointF(p.X + (q.X - p.X) * i / 4, p.Y + (q.Y - p.Y) * i / 4));
			Mouse("Up", b, q);
			Wait();
		}
		// an integration button, then one or two clicks on the graph, confirmed with OK
		void Event(string button, float t1, float t2)
		{
			// Queued before the click, so the timer confirms ItgConfirmDlg as soon as it opens
			// during the graph clicks.
			Ok("ItgConfirmDlg", "btnOK");
			Click(button);
			Mouse("Move", MouseButtons.None, t1, 10); Mouse("Up", MouseButtons.Left, t1, 10);
			// A second point at t2 is given only when ManuState reads 2 after the first click;
			// both clicks are at 10 mV.
			if (Dis.ManuState == 2) { Mouse("Move", MouseButtons.None, t2, 10); Mouse("Up", MouseButtons.Left, t2, 10); }
			Wait();
		}
		/// <summary>
		/// Keys go straight to the window's KeyDown handler, with win as sender.
		/// </summary>
		void Key(Keys k) { Call(win, "ChmGnlWin_KeyDown", win, new KeyEventArgs(k)); Wait(); }
		/// <summary>
		/// Retention times of the current chromatogram's peaks, with group entries left out.
		/// </summary>
		float[] RTs { get { return Cur.pkGrp.Where(p => !p.IsGroup).Select(p => p.pkRT).ToArray(); } }

		/// <summary>
		/// A leftover answer means that its dialog never opened, which fails the test here.
		/// </summary>
		void Done() { timer.Stop(); win.Dispose(); Assert.Empty(answers); }

		[Fact]
		public void ManualEventFromGraph_UndoRedo()
		{
			// MakeTxt puts peaks at 2, 4 and 6 min.
			Open(ChromTests.MakeTxt("manual.txt", 1));
			// Cutting from 3.5 to 4.5 min removes the 4-min peak, leaving two; the last
			// integration row and a trail record the cut.
			Event("btnPkCut", 3.5f, 4.5f);
			Assert.Equal(2, RTs.Length);
			Assert.Equal(global::SysVI.ItgOperate.pkCut, Cur.tpProc.itgSnap.itgRows.Last().operate);
			Assert.Contains(Cur.tpTrails, t => t.style == TrailStyle.Integ);
			// Ctrl+Z restores the three peaks; Ctrl+Shift+Z applies the cut again.
			Key(Keys.Control | Keys.Z);
			Assert.Equal(3, RTs.Length);
			Key(Keys.Shift | Keys.Control | Keys.Z);
			Assert.Equal(2, RTs.Length);
			Done();
		}

		[Fact]
		public void View_ZoomPanFullHistoryTypedRange()
		{
			Open(ChromTests.MakeTxt("view.txt", 1));
			// A left drag from upper left to lower right zooms to that box: 1.5 to 2.5 min, 105 to
			// -2 mV.
			Drag(MouseButtons.Left, 1.5f, 105, 2.5f, -2);
			Assert.InRange(Dis.disChain.Current.xFrom, 1.45f, 1.55f);
			Assert.InRange(Dis.disChain.Current.xTo, 2.45f, 2.55f);
			// A right drag from 2 to 1.5 min pans the view by +0.5 min, so its start moves from
			// about 1.5 to about 2.
			Drag(MouseButtons.Right, 2, 50, 1.5f, 50);
			Assert.InRange(Dis.disChain.Current.xFrom, 1.95f, 2.05f);
			Drag(MouseButtons.Left, 2.5f, 90, 2f, 10);	// right to left: full view
			Assert.Equal(11, Dis.disChain.Current.xTo, 1);
			// btnPrevious steps back through disChain to the panned view.
			Click("btnPrevious");
			Assert.InRange(Dis.disChain.Current.xFrom, 1.95f, 2.05f);
			((ToolStripTextBox)F(win, "tbTimeFrom")).Text = "3";
			((ToolStripTextBox)F(win, "tbTimeTo")).Text = "7";
			((ToolStripTextBox)F(win, "tbSignalFrom")).Text = "-10";
			((ToolStripTextBox)F(win, "tbSignalTo")).Text = "90";
			// Return in the range boxes applies all four typed limits at once; the sender is null.
			Call(win, "tbFromTo_KeyDown", null, new KeyEventArgs(Keys.Return));
			Wait();
			Assert.Equal(3, Dis.disChain.Current.xFrom);
			Assert.Equal(90, Dis.disChain.Current.yTo);
			// One click on lbAuxStyle is expected to switch the auxiliary style to Pressure.
			Click("lbAuxStyle");
			Assert.Equal(global::SysVI.AuxStyle.Pressure, Dis.AuxStyle);
			Done();
		}

		[Fact]
		public void Zoom_BelowThePeaksKeepsTheSignalInsideTheFrame()
		{
			Open(ChromTests.MakeTxt("frame.txt", 1));
			Drag(MouseButtons.Left, 1, 57, 7, 6);	// the 100 and 80 mV peaks run above the view
			// The top of the view comes from the 57 mV end of the drag, hence 50 to 60.
			Assert.InRange(Dis.disChain.Current.yTo, 50, 60);
			Rectangle rc = Dis.frmRC;
			// Every plotted point, in screen coordinates, must lie inside frmRC, so peaks above
			// yTo are kept to the frame instead of being drawn past it.
			Assert.All(Dis.CurSignal.play.Cast<PointF>(), p => Assert.True(p.Y >= rc.Top && p.Y <= rc.Bottom && p.X >= rc.Left && p.X <= rc.Right, p + " outside " + rc));
			Done();
		}

		[Fact]
		public void Labels_TextAndArrowAfterZoom()
		{
			Open(ChromTests.MakeTxt("labels.txt", 1));
			Drag(MouseButtons.Left, 1, 105, 7, -2);
			// The text dialog opens on the graph click after miClText; its first TextBox receives
			// the label.
			Answer("LbTextDlg", f => { All(f).OfType<TextBox>().First().Text = "note"; f.AcceptButton.PerformClick(); });
			Click("miClText");
			// The label is placed by a press and release at 4.5 min, 60 mV.
			Mouse("Down", MouseButtons.Left, 4.5f, 60); Mouse("Up", MouseButtons.Left, 4.5f, 60); Wait();
			Answer("LbLineDlg", f => f.AcceptButton.PerformClick());
			Click("miClLine");
			// The arrow runs from (5 min, 70 mV) to (5.8 min, 40 mV); its second point is checked
			// to within 0.1 min.
			Drag(MouseButtons.Left, 5, 70, 5.8f, 40);
			Assert.Equal("note", Cur.tpProc.lbTexts.Single().text);
			Assert.InRange(Cur.tpProc.lbLines.Single().pos2.X, 5.7f, 5.9f);
			// miRlCurChrom is expected to clear the current chromatogram's lines.
			Click("miRlCurChrom");
			Assert.Empty(Cur.tpProc.lbLines);
			Done();
		}

		[Fact]
		public void N2kDat_TakesTheTypedFrequency()
		{
			// Each of the 3000 records is two ints, the signal and then 0; t = i / 5 / 60 min
			// spaces the points 0.2 s apart, with a gaussian peak at 5 min.
			string dat = Path.Combine(G.diData.FullName, "n2k.dat");
			using (BinaryWriter bw = new BinaryWriter(System.IO.File.Create(dat)))
				for (int i = 0; i < 3000; i++) { double t = i / 5.0 / 60; bw.Write((int)(100000 * Math.Exp(-(t - 5) * (t - 5) / 0.005))); bw.Write(0); }
			// The typed 5 Hz matches that spacing, so the single peak lands at 5 min.
			Answer("N2kImportDlg", f => { ((TextBox)F(f, "tbFreq")).Text = "5"; ((Button)F(f, "btnOK")).PerformClick(); });
			Open(dat);
			Assert.Equal(3000, Cur.signal.DotsNum);
			Assert.Equal(5, Cur.signal.freq, 3);
			Assert.InRange(RTs.Single(), 4.99f, 5.01f);
			Assert.Equal(100, Cur.signal.MaxV, 1);
			Done();
		}

		[Fact]
		public void Exports_SignalTextFingerprintCdfGraph()
		{
			Open(ChromTests.MakeTxt("exp.txt", 1));
			// G.diExport's name ends with a separator, so the exported name can be appended
			// directly.
			string txt = G.diExport.FullName + "exp.TXT";
			Click("miFiSingalText");
			string[] lines = System.IO.File.ReadAllLines(txt);
			Assert.Equal("Time[min]\tSignal[mV]", lines[0]);
			// 6002 lines: the header plus the 6001 samples MakeTxt writes.
			Assert.Equal(6002, lines.Length);
			// The fingerprint goes to the same file name, read in the system default encoding;
			// three lines, one per peak, follow the peak table heading.
			Click("miFiFinger");
			lines = System.IO.File.ReadAllLines(txt, System.Text.Encoding.Default);
			Assert.Equal(3, lines.Length - 1 - Array.FindIndex(lines, l => l.StartsWith("峰序")));
			Click("miFiCDF");
			// An exported cdf loads with IsMy false, unlike a file saved through SaveChmDlg.
			BELRARIA.Data.Chrom c = G.cdf.Load("admin", G.diExport.FullName + "exp.cdf", true);
			Assert.False(c.IsMy);
			Assert.Equal(6001, c.signal.DotsNum);
			Click("miFiGraph");
			GC.Collect();
			GC.WaitForPendingFinalizers();
			Pump(0.5);
			Assert.Empty(msgs);
			Assert.True(System.IO.File.Exists(G.diExport.FullName + "Graph.wmf"));
			Done();
		}

		[Fact]
		public void CombinedAndSummary_MeanSdRsd()
		{
			// The second file is scaled by 1.1, so the areas of matching peaks differ by 10%.
			Open(ChromTests.MakeTxt("sum1.txt", 1), ChromTests.MakeTxt("sum2.txt", 1.1f));
			foreach (BELRARIA.Data.Chrom c in Chms)
			{
				// The first peak of each file is named "A" by its RT, and Calculate produces the
				// named results the summary reads.
				c.tpProc.rltSet.manuNames = new global::SysVI.ManuName[] { new global::SysVI.ManuName(c.pkGrp[0].pkRT, "A") };
				c.Calculate();
			}
			Tab("tcChromWin", "tpCombRlt");
			Assert.Equal(7, ((DataGridView)F(win, "gvCombRlt")).RowCount);
			Tab("tcChromWin", "tpSummary");
			DataGridView gv = (DataGridView)F(win, "gvSummary");
			float a1 = ((BELRARIA.Data.Chrom)Chms[0]).pkGrp[0].area, a2 = ((BELRARIA.Data.Chrom)Chms[1]).pkGrp[0].area;
			// Reads the "A\0Area" cell of the summary row tagged MEAN, SD or PRSD.
			Func<string, float> stat = tag => (float)gv.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Tag == tag).Cells["A\0Area"].Value;
			Assert.Equal((a1 + a2) / 2, stat("MEAN"), 2);
			// For two values the sample SD is |a1 - a2| / √2; areas of 100 and 110 give a mean of
			// 105, an SD of 7.07 and a PRSD of 6.73 %.
			Assert.Equal(Math.Abs(a1 - a2) / Math.Sqrt(2), stat("SD"), 2);
			Assert.Equal(100 * stat("SD") / stat("MEAN"), stat("PRSD"), 3);
			Done();
		}

		[Fact]
		public void CustomCalculation_FromDialog()
		{
			Open(ChromTests.MakeTxt("cus.txt", 1));
			Tab("tcResult", "tpPeakRlt");
			Answer("CusCalcuDlg", f => { TextBox[] t = All(f).OfType<TextBox>().ToArray(); t[0].Text = "twice"; t[1].Text = "area*2"; f.AcceptButton.PerformClick(); });
			DataGridView gv = (DataGridView)F(win, "gvRlt");
			// A double click on the CusCalcu1 header (row -1) opens CusCalcuDlg, which the queued
			// answer fills with a name and a formula.
			Call(win, "gvRlt_ColumnHeaderMouseDoubleClick", gv, new DataGridViewCellMouseEventArgs(gv.Columns["CusCalcu1"].Index, -1, 0, 0, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0)));
			Wait();
			Assert.Equal("twice", gv.Columns["CusCalcu1"].HeaderText);
			// The formula area*2 is checked on the second peak.
			Assert.Equal(2 * Cur.pkGrp[1].area, Cur.pkGrp[1].custom1, 2);
			Done();
		}

		[Fact]
		public void ProcessingMethod_ExportedAndApplied()
		{
			Open(ChromTests.MakeTxt("cp1.txt", 1), ChromTests.MakeTxt("cp2.txt", 1));
			// The cut goes into the current chromatogram, which is then exported as cp2.cp through
			// miFiAutoProc once ChromProcDlg is confirmed.
			Event("btnPkCut", 3.5f, 4.5f);
			Ok("ChromProcDlg", "btnOK");
			Click("miFiAutoProc");
			string cp = G.diExport.FullName + "/cp2.cp";
			Assert.True(System.IO.File.Exists(cp));
			// Selecting chromatogram 0 brings up the other file, which still has three peaks;
			// applying cp2.cp through the file dialog cuts it to two and adds a trail that names
			// the file.
			Call(win, "dis_OnMsChooseChm", 0);
			Wait();
			Assert.Equal(3, RTs.Length);
			File(cp);
			Click("miFiApplyCP");
			Assert.Equal(2, RTs.Length);
			Assert.Contains("cp2.cp", Cur.tpTrails.Last().action);
			Done();
		}

		[Fact]
		public void Sst_SavedNewAndOpened()
		{
			Open(ChromTests.MakeTxt("sst.txt", 1));
			Tab("tcChromWin", "tpSST");
			SST sst = (SST)F(win, "sst");
			SSTCmpd a = new SSTCmpd();
			a.name = "A";
			a.RT = 2;
			sst.sstCmpds = new SSTCmpd[] { a };
			// The lower Area limit of 700 is read back after saving and reopening.
			a.SetLowerLimit("Area", 700);
			string file = Path.Combine(G.diData.FullName, "t.sst");
			sst.fullName = file;
			// Saves to the fullName set above; no file dialog answer is queued for the save.
			Click("miStSave");
			Assert.True(System.IO.File.Exists(file));
			// New empties the compound grid; Open then reloads the name and the limit, which are
			// read from the row's Tag.
			Click("miStNew");
			Assert.Equal(0, ((DataGridView)F(win, "gvSstCmpds")).RowCount);
			File(file);
			Click("miStOpen");
			DataGridView gv = (DataGridView)F(win, "gvSstCmpds");
			Assert.Equal("A", gv.Rows[0].Cells["clmscCmpdName"].Value);
			Assert.Equal(700, ((SSTCmpd)gv.Rows[0].Tag).RetItem("Area", false).lowerLimit);
			Done();
		}

		[Fact]
		public void Spectrum_WvOpens()
		{
			Spectrum sp = new Spectrum();
			sp.name = sp.analyst = sp.SampleId = sp.CreateDT = sp.icFile = "s";
			// 211 points from 190 to 400, a gaussian with height 50 centred at 254.
			for (int i = 190; i <= 400; i++) sp.AddDot(i, (float)(50 * Math.Exp(-(i - 254) * (i - 254) / 200.0)));
			string wv = Path.Combine(G.diData.FullName, "s.wv");
			// BaseClamp.Save is given the spectrum's Save method and the target path.
			Assert.True(global::SysVI.BaseClamp.Save(sp.Save, wv));
			// With no files, Open only shows the window in overlay mode.
			Open();
			File(wv);
			Click("btnFiOpenSpec");
			Assert.Equal(1, ((BELRARIA.Instrument.ScanPanel)F(win, "scp")).dis.Num);
			Assert.Same(F(win, "tpSpectrum"), ((TabControl)F(win, "tcChromWin")).SelectedTab);
			Done();
			// two separate peaks of the same height are both marked
			Spectrum two = new Spectrum();
			// Two equal gaussians 100 points apart, at 230 and 330.
			for (int i = 190; i <= 400; i++) two.AddDot(i, (float)(50 * Math.Exp(-(i - 230) * (i - 230) / 200.0) + 50 * Math.Exp(-(i - 330) * (i - 330) / 200.0)));
			two.GetPks();
			Assert.Equal(2, two.pkus.Length);
		}

		[Fact]
		public void FileBrowser_ListsWatchesAndOpens()
		{
			// A subfolder of the data folder for the browser to watch.
			string sub = Directory.CreateDirectory(Path.Combine(G.diData.FullName, "fb")).FullName;
			Open(ChromTests.MakeTxt("fb.txt", 1));
			Assert.True(SaveChmDlg.Save(Cur, "admin", Path.Combine(sub, "a.cdf"), "", ""));
			Click("btnFiFileBrowser");
			FolderBrowser fb = (FolderBrowser)F(win, "fbChrom");
			Assert.NotEmpty(fb.Nodes);
			TreeNode n = fb.Nodes[0];
			// The root node's text is cut from the path and the rest is split on both separators;
			// nodes without children are filled with AddDirs before descending by name.
			foreach (string part in sub.Substring(n.Text.Length).Split(new char[] { '/', '\\' }, StringSplitOptions.RemoveEmptyEntries))
			{
				if (n.Nodes.Count == 0) fb.AddDirs(n);
				n = n.Nodes.Cast<TreeNode>().First(x => x.Text == part);
			}
			fb.SelectedNode = n;
			Wait();
			DataGridView gv = (DataGridView)F(win, "gvFiles");
			Assert.Equal(1, gv.RowCount);
			// A copy appears in the watched folder, and the grid is polled for up to 20 s until it
			// shows the second row.
			System.IO.File.Copy(Path.Combine(sub, "a.cdf"), Path.Combine(sub, "b.cdf"));
			DateTime end = DateTime.Now.AddSeconds(20);
			while (gv.RowCount < 2 && DateTime.Now < end) Pump(0.1);
			Assert.Equal(2, gv.RowCount);
			// After closing everything, a double click on the first file row should open exactly
			// one chromatogram.
			Click("miFiCloseAll");
			Call(win, "gvFiles_CellDoubleClick", gv, new DataGridViewCellEventArgs(0, 0));
			Wait();
			Assert.Single(Chms);
			Done();
		}

		[Fact]
		public void PrintPreview_OfTheTabs()
		{
			Open(ChromTests.MakeTxt("prv1.txt", 1), ChromTests.MakeTxt("prv2.txt", 1));
			foreach (string tab in new[] { "tpGraph", "tpCombRlt", "tpSummary" })
			{
				Tab("tcChromWin", tab);
				int pages = -1;
				// The answer pumps 0.3 s so that the preview builds its pages, then counts them
				// through the control's private page_infos array; pages stays -1 if the preview
				// never opened.
				Answer("PrintPreviewDialog", f => { Pump(0.3); pages = ((Array)F(((PrintPreviewDialog)f).PrintPreviewControl, "page_infos")).Length; f.Close(); });
				Click("btnFiPreview");
				Assert.True(pages > 0, tab);
			}
			Assert.Empty(msgs);
			Done();
		}
	}
}
