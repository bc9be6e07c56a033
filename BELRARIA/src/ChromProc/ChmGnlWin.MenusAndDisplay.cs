/*
 * Handles the chromatogram window's menu, toolbar, key and display events: opening, closing,
 * saving and exporting chromatograms and spectra, printing, help, undoing and redoing integration
 * edits, zooming and graph labels. Each click handler compares the sender with a paired menu item
 * and toolbar button and runs one branch. Most branches finish with WinRefresh so the panels
 * redraw from shared state such as chms, CurChrom, DisScan and pnlGraph.dis. Reprocessing goes
 * through ProcCurArchive with a callback (ApplyCP, ItgConfirm_End, ProcCurArchive_End), and the
 * audit trail entries for apply-CP and integration confirm are written in those callbacks only
 * after processing succeeds.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.IO;

using HardCtrl;
using GeneralCtrls;
using OS = System.OperatingSystem;
using Exception = System.Exception;
using StringBuilder = System.Text.StringBuilder;
using Environment = System.Environment;

using SysIO = System.IO;
using SysDraw = System.Drawing;
using SysForm = System.Windows.Forms;

using SysVI;

using Chrom = BELRARIA.Data.Chrom;

using BELRARIA.Audit;
using BELRARIA.Report;
using BELRARIA.Display;
using BELRARIA.Common;

using BELRARIA.Data;

namespace BELRARIA.ChromProc
{
	public partial class ChmGnlWin : System.Windows.Forms.Form
	{
		#region File

		/// <summary>
		/// The browser and overlay toggles are plain ifs, so they fall through to the else-if
		/// chain. The exit check at the end is also separate from that chain.
		/// </summary>
		private void miFile_Click(object sender, System.EventArgs e)
		{
			string s;

			if (
				sender == miFiFileBrowser ||
				sender == btnFiFileBrowser)
			{
				// Both controls are set from the menu item's inverted state, so the pair stays in
				// step whichever one was clicked.
				this.btnFiFileBrowser.Checked = miFiFileBrowser.Checked = !miFiFileBrowser.Checked;
				this.split.Panel1Collapsed    = ! miFiFileBrowser.Checked;
			}

			if (
				sender == miFiOverlayMode ||
				sender == btnFiOverlayMode)
			{
				// Overlay mode decides whether later opens add to the loaded chromatograms and
				// spectra or replace them.
				this.btnFiOverlayMode.Checked = miFiOverlayMode.Checked = !miFiOverlayMode.Checked;
			}

			if (
				sender == miFiOpen ||
				sender == btnFiOpen)//选择文件并读入；
			{
				// A new dialog is built on every open. The folder is carried between opens in
				// ini_directory instead.
				ofdChrom = new MyOfdChrom();
				ofdChrom.OpenDialog.Title = Strs.Common.Open + Strs.ChmGnlWin.Title; 
				ofdChrom.OpenDialog.Filter = g.Filter(".cdf") 
					+ "|" + g.Filter("N2000",".dat")
					+ "|" + g.Filter("Signal", ".TXT");
				
				ofdChrom.OpenDialog.InitialDirectory = this.ini_directory;
				ofdChrom.OpenDialog.Multiselect = true;

				// Cancelling leaves the loaded chromatograms untouched, because clearing only
				// happens after OK.
				if (DialogResult.OK != ofdChrom.ShowDialog(this)) return;
				s = ofdChrom.OpenDialog.FileName;
				this.ini_directory = Path.GetDirectoryName(s);

				// Without overlay, every loaded chromatogram's processing is cancelled before the
				// list is emptied, so no running job keeps working on an object that has been
				// removed.
				if (!miFiOverlayMode.Checked)
				{
					for (int i=0;i<chms.Count;i++)
						(chms[i] as Chrom).CancelProcess();

					chms.Clear();
					CurChrom = null;
				}
				
				string[] ss = ofdChrom.OpenDialog.FileNames;
				// alFiles holds the selected paths as a queue. Only the first is opened here and
				// taken out, so selecting three files opens one and leaves two in alFiles.
				this.alFiles.Clear();

				for (int i=0;i<ss.Length;i++)
					alFiles.Add(ss[i]);

				if (alFiles.Count!=0)
				{
					s = alFiles[0] as string;
					alFiles.RemoveAt(0);
					OpenFile(s, new EventHandler(open_file));
				}
			}
			else
			if (
				sender == miFiClose ||
				sender == btnFiClose)
			{
				// Close acts only on the current chromatogram.
				if (CurChrom == null) return;

				// 物理删除应在杀掉线程以后, 否则当前 curChrom 总处于前面被杀掉的 对象上.
				CurChrom.CancelProcess();

				chms.Remove(CurChrom);

				int count = chms.Count;
				if (count!=0)
				{
					// The display's current index picks the next chromatogram, falling back to the
					// last one when it points past the end. For example, closing index 2 of three
					// leaves a count of 2, so chms[1] is chosen.
					int i = pnlGraph.dis.current;					

					if (i >= count)
						CurChrom = chms[count -1] as Chrom;
					else
						CurChrom = chms[i] as Chrom;
				}
				else
					CurChrom = null;

				WinRefresh();
			}
			else
			if (sender == miFiCloseAll) 
			{
				for (int i=0;i<chms.Count;i++)
					(chms[i] as Chrom).CancelProcess();

				chms.Clear();
				CurChrom = null;
				WinRefresh();
			}
			else
			if (sender == miFiSaveas)
			{
				// The dialog is created once and reused, so its InitialDirectory is kept and moves
				// to the folder of the last save.
				if (null == sfdChrom)
				{
					sfdChrom = new SysForm.SaveFileDialog();
					sfdChrom.Filter = g.Filter("Clarify ", ".cdf");
					sfdChrom.InitialDirectory = G.diData.FullName;
				}

				// Nothing is saved while the current chromatogram is still processing.
				if (null == CurChrom || CurChrom.IsProcessing)
					return;

				// 文件另存为 功能.
				if (CurChrom != null && UserCanRW(this.User.name, CurChrom, false) && 
					DialogResult.OK == sfdChrom.ShowDialog())
				{
					s = sfdChrom.FileName;
					sfdChrom.InitialDirectory = Path.GetDirectoryName(s);
					// The name is taken before the dialog, so the audit entry pairs it with
					// CurChrom.fullName as read after the dialog returns.
					string oldName = Path.GetFileName(CurChrom.fullName);

					if (null == dlgSaveChm) dlgSaveChm = new SaveChmDlg();
					DialogResult dr = dlgSaveChm.ShowDialog(CurChrom, this.User.name, s);
					if (dr == DialogResult.OK)
					{
						AddAudit(Operate.SaveFile, oldName + " -> " + CurChrom.fullName);
						WinRefresh();
					}
				}
			}
			else
			if (sender == miFiSave || sender == btnFiSave)
			{
				if (null == CurChrom || CurChrom.IsProcessing) return;

				// Only chromatograms with IsMy set are saved in place. For any other, the file
				// name replaces "$" in the message text and nothing is saved.
				if (!CurChrom.IsMy)
				{				
					string sChmName = Path.GetFileName(CurChrom.fullName);
					MessageBox.Show(
						Strs.ChmGnlWin.NoSaveImport.Replace("$", sChmName),
						"Clarify " + Strs.Common.Save, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

					return;
				}

				if (!UserCanRW(this.User.name, CurChrom, false))
					return;

				if (null == dlgSaveChm) dlgSaveChm = new SaveChmDlg();
				if (DialogResult.OK == dlgSaveChm.ShowDialog(CurChrom, this.User.name, CurChrom.fullName))
				{
					AddAudit(Operate.SaveFile, CurChrom.fullName);
					WinRefresh();
				}
			}
			else
			if (sender == miFiOpenSpec || sender == btnFiOpenSpec)
			{
				// The spectrum dialog is built once, allows several files and keeps its folder
				// between uses.
				if (null == ofdSpec)
				{
					ofdSpec = new SysForm.OpenFileDialog();
					ofdSpec.Filter = g.Filter("Spectrum", ".wv");
					ofdSpec.InitialDirectory = G.diData.FullName;
					ofdSpec.Multiselect = true;
				}

				if (DialogResult.OK != ofdSpec.ShowDialog())
					return;

				if (!miFiOverlayMode.Checked)
					DisScan.ClearSpectrums(true);
			
				// The count before loading is compared afterwards to see whether anything was
				// added.
				int num = DisScan.Num;

				string[] fileNames = ofdSpec.FileNames;

				for (int i=0;i<fileNames.Length;i++)
				{
					// Paths already held by DisScan are skipped, so opening the same spectrum
					// again does not add a copy.
					if (DisScan.Contains(fileNames[i]))
						continue;

					Spectrum spectrum = new Spectrum();
					spectrum.fullName = fileNames[i];
					// BaseClamp.Load is given spectrum.Load and the path. Only when it returns
					// true is the spectrum named and added.
					if (BaseClamp.Load(spectrum.Load, fileNames[i]))
					{
						spectrum.name = Path.GetFileNameWithoutExtension(fileNames[i]);
						DisScan.AddSpectrum(spectrum);
					}
				}

				// The view switches to the spectrum tab only if at least one spectrum was added.
				// If every file was skipped or failed to load, Num is unchanged and nothing moves.
				if (num != DisScan.Num)
				{
					DisScan.FirstClickShow();						

					WinRefresh();
					TpChmWin = tpSpectrum;					
				}
			}
			else
			if (sender == miFiCloseSpec || sender == btnFiCloseSpec)
			{
				if (DisScan.Num!=0)
				{
					TpChmWin = tpSpectrum;
					DisScan.RemoveCurspectrum();						
	
					WinRefresh();
				}		
			}
			else
			if (sender == miFiCloseAllSpec)
			{
				TpChmWin = tpSpectrum;
				DisScan.ClearSpectrums(true);

				// Clearing all spectra only invalidates the spectrum control and does not call
				// WinRefresh.
				scp.Invalidate();
			}
			else
				if (sender == miFiCDF)
			{
				// 获取待存储的结果文件。

				s = Path.GetFileNameWithoutExtension(curChrom.fullName);
				// The export folder's FullName and the file name are joined with no separator
				// added, so a chromatogram named run1 gives FullName + "run1.cdf".
				s = G.diExport.FullName + s + ".cdf";
				G.cdf.TrySave(CurChrom, s);
			}
			else
			if (sender == miFiSingalText)
			{
				s = Path.GetFileNameWithoutExtension(curChrom.fullName);
				// Writes a header line, then one line per point: time with four decimals padded to
				// 10 characters, a tab, then signal with three decimals padded to 8. For example,
				// 1.5 min and 12.3456 give "    1.5000\t  12.346".
				s = G.diExport.FullName + s + ".TXT";

				StreamWriter output = new StreamWriter(s);
	
				try
				{
					string t;
					string x, y;

					t = "Time[min]\tSignal[" + curChrom.signal.sigUnit + "]";
					output.WriteLine(t);

					for (int i=0;i<curChrom.signal.DotsNum;i++)
					{
						x = curChrom.signal.RetX(i).ToString("F04").PadLeft(10,' ');
						y = curChrom.signal.RetY(i).ToString("F03").PadLeft(8,' ');

						output.WriteLine(x + "\t" + y);
					}
				}
				catch(Exception ex)
				{
					MessageBox.Show(ex.Message, Strs.ChmGnlWin.SingalText, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				finally
				{
					// Closing the writer in finally releases the file even when a write throws and
					// the error message is shown.
					output.Close();
				}
			}
			else
				if (sender == miFiFinger)
			{
				s = Path.GetFileNameWithoutExtension(curChrom.fullName);
				s = G.diExport.FullName + s + ".TXT";

				// The fingerprint export uses the same .TXT path pattern but writes with the
				// system default encoding.
				StreamWriter output = new StreamWriter(s, false, System.Text.Encoding.Default);
	
				try
				{
					output.WriteLine("指纹图谱采样信号数据"); 
					s = Strs.General.Time + "[min]   " + Strs.General.Signal + "[" + curChrom.signal.sigUnit + "]";
					output.WriteLine(s); 

					for (int i=0;i<curChrom.signal.DotsNum;i++)
					{
						// Each sample line is the time field with no leading tab, followed by the
						// signal field with a leading tab, both built by finger.
						string t0 = this.finger(false, curChrom.signal.RetX(i), 0);
						string t1 = this.finger(true, curChrom.signal.RetY(i), 0);
						
						output.WriteLine(t0 + t1);
					}
					
					output.WriteLine("指纹图谱积分数据");
					s = "峰序     保留时间[min]       峰高      峰面积"; 
					output.WriteLine(s); 

					// A NaN value with width 12 gives a tab followed by fourteen spaces, which is
					// used as a blank separator column between peak fields.
					string _tab = finger(true, Single.NaN, 12);
					for (int i=0;i<curChrom.signal.PeaksNum;i++)
					{
						SysVI.Peak peak = curChrom.signal.RetPeak(i);	

						// Peak rows hold a 1-based peak number, retention time, height and area.
						// All but the area are padded to 12 characters.
						s = finger(false, i+1, 	12) 
							+ _tab 
							+ finger(false, peak.pkRT, 12) 
							+ _tab 
							+ finger(false, peak.height, 12) 
							+ _tab 
							+ finger(false, peak.area , 0);

						output.WriteLine(s);
					}
				}
				catch(Exception ex)
				{
					MessageBox.Show(ex.Message, Strs.ChmGnlWin.SingalText, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				finally
				{
					output.Close();
				}
			}
			else
			if (sender == miFiAutoProc)
			{
				//自动处理参数 
				if (this.dlgAutoProc == null) this.dlgAutoProc = new ChromProcDlg();
				this.dlgAutoProc.ShowDialog(this.curChrom);
			}
			else
			if (sender == miFiGraph)
			{
				try
				{					
					SignalDis disChrom = pnlGraph.dis;

					// The bitmap is sized from the display's dskRC, and its device context is the
					// reference for the metafile.
					Bitmap bitmap = new Bitmap(Convert.ToInt32(disChrom.dskRC.Width), Convert.ToInt32(disChrom.dskRC.Height));
                    Graphics g = Graphics.FromImage(bitmap);
					
					s = G.diExport.FullName + "Graph.wmf";
					// The metafile always goes to Graph.wmf in the export folder, so each copy
					// replaces the previous file.
					Metafile metafile = new Metafile(s, g.GetHdc());
					g.ReleaseHdc();	// Mono: an HDC left out makes the Graphics finalizer end the program

					Graphics m = Graphics.FromImage(metafile);
					// The metafile graphics and the metafile are both disposed before the file is
					// read back.
					disChrom.Draw(m);					
					
                    m.Save();
					m.Dispose();              
                    metafile.Dispose();
					
                    Clipboard.Clear();
					Image image;
					try { image = new Bitmap(s); }	//metafile与image冲突.
					catch (ArgumentException) { disChrom.Draw(g); image = bitmap; }	// Mono: libgdiplus records no metafile, the clipboard gets the drawing
					Clipboard.SetImage(image);
					// An image read from the file is disposed once it has been placed on the
					// clipboard.
					if (image != bitmap) image.Dispose();
                }
                catch
                {
                    // Any failure in the whole drawing and clipboard sequence shows this single
                    // message.
                    MessageBox.Show("文件存储出错!");
                }
			}
			else
				if (sender == miFiApplyCP)
			{
				// The .cp dialog is created once and starts in the export folder.
				if (null == ofdCP)
				{
					ofdCP = new SysForm.OpenFileDialog();
					ofdCP.Filter = g.Filter(".cp");
					ofdCP.InitialDirectory = G.diExport.FullName;
				}

				if (DialogResult.OK != ofdCP.ShowDialog())
					return;

				s = ofdCP.FileName;
				ChmProc cp = new ChmProc();

				// Must first open.
				if (!BaseClamp.Load(cp.Load, s, Strs.General.Apply + Strs.ChmGnlWin.CpFile))
					return;

				// The folder is remembered only after the parameter file has loaded.
				ofdCP.InitialDirectory = Path.GetDirectoryName(s);

				// The loaded parameters replace the current chromatogram's tpProc settings before
				// reprocessing. The path s reaches ApplyCP as paras[0] for the trail text.
				CurChrom.tpProc.LoadFrom(cp);
				CurChrom.ProcCurArchive(true, new Chrom.ProcEndHandler(ApplyCP), s);
			}
			else
				if (sender == btnFiPreview || sender == btnFiPrint)
			{
				// Report titles fall back to built-in strings when the report style leaves them
				// null or empty.
				s = G.rptStyle.combRltTitle;
				if (string.IsNullOrEmpty(s)) s = Strs.ChmGnlWin.CombRlt + Strs.ChmGnlWin.PeakRlt;

				string p = G.rptStyle.summaryTitle;
				if (string.IsNullOrEmpty(p)) p = Strs.ChmGnlWin.Summary;

				string q = G.rptStyle.sstTitle;
				if (string.IsNullOrEmpty(q)) q = Strs.ChmGnlWin.SST;

				bool preview = (sender == btnFiPreview);

				// The active tab picks the page callbacks. The final else prints every loaded
				// chromatogram.
				if (TpChmWin == tpCombRlt)
					PrintOrPreview(preview, s, new DocuBegin(cr_DocuBegin), new DocuPage(cr_DocuPage));
				else
				if (TpChmWin == tpSummary)
					PrintOrPreview(preview, p, new DocuBegin(smy_DocuBegin), new DocuPage(smy_DocuPage));
				else
				if (TpChmWin == tpSST)
					PrintOrPreview(preview, q, new DocuBegin(sst_DocuBegin), new DocuPage(sst_DocuPage));
				else
				if (TpChmWin == tpSpectrum)
				{
					if (DisScan.Num == 0) return;

					// The items to print are kept in the specs and prtChroms fields, which are set
					// just before the report starts.
					specs = DisScan.ToSpecs;

					s = "";
					// Names are joined with ", ". Two chromatograms r1 and r2 give " r1, r2" in
					// the chromatogram branch, while the spectrum branch starts from an empty
					// string.
					for (int i=0;i<specs.Length;i++)
						s = s + (i==0?"":", ") + Path.GetFileNameWithoutExtension(specs[i].fullName);
					
					PrintOrPreview(preview, "{" + Strs.ChmGnlWin.Spectrum + "}" + s, 
						new DocuBegin(
							spec_DocuBegin),						
						new DocuPage(spec_DocuPage));
				}
				else
				{
					if (chms.Count == 0) return;

					prtChroms = (Chrom[])chms.ToArray(typeof(Chrom));

					s = " ";
					for (int i=0;i<prtChroms.Length;i++)
						s = s + (i==0?"":", ") + Path.GetFileNameWithoutExtension(prtChroms[i].fullName);
					
					PrintOrPreview(preview, "{" + Strs.ChmGnlWin.Title + "}" + s, 
						new DocuBegin(
							chm_DocuBegin), 
						new DocuPage(chm_DocuPage));
				}
			}
			
			if (sender == miFiExit)
				this.Close();
		}

		/// <summary>
		/// Preview and print receive identical arguments: the user's signature graph and name,
		/// Target.Chrom, -1 and both callbacks.
		/// </summary>
		private void PrintOrPreview(bool preview, string title, DocuBegin onDocuBegin, DocuPage onDocuPage)
		{
			if (preview)
				G.Rpt.Preview(this.User.signGraph, title, this.User.name, Target.Chrom, -1, onDocuBegin, onDocuPage);
			else
				G.Rpt.Print(this.User.signGraph, title, this.User.name, Target.Chrom, -1, onDocuBegin, onDocuPage);
		}

		/// <summary>
		/// Runs after processing ends. On failure nothing happens; on success the window refreshes
		/// and a trail entry names the applied file.
		/// </summary>
		private void ApplyCP(Chrom chrom, bool success, params object[] paras)
		{
			if (!success) return;

			this.WinRefresh();

			chrom.Append(this.User.name, TrailStyle.Singal, 
					Strs.General.Apply + Strs.ChmGnlWin.CpFile + ": " + paras[0], "");
		}

		/// <summary>
		/// Builds one field: an optional tab, a sign column holding "-" or a space, the unsigned
		/// text padded to w when w &gt; 0, and a trailing space. For example, -2.5 with w 12 gives
		/// "-2.5" followed by nine spaces, and NaN gives a blank field.
		/// </summary>
		private string finger(bool tab, Single value, int w)
		{
			string s = (tab?"\t":"");
			string v = " ";
			if (!Single.IsNaN(value))
				v = value.ToString();
			
			string sig = v.StartsWith("-") ? "-" : " ";
			if (v.StartsWith("-")) 
				v = v.Remove(0, 1);

			if (w > 0)
				v = v.PadRight(w,' ');

			return (s + sig + v + " ");
		}

		/// <summary>
		/// Prints a single chromatogram straight through Print2, replacing prtChroms with that one
		/// item.
		/// </summary>
		public void PrintChrom(Chrom chrom)
		{
			prtChroms = new Chrom[] { chrom };

			string title = "{" + Strs.ChmGnlWin.Title + "}" + Path.GetFileNameWithoutExtension(chrom.fullName);

			G.Rpt.Print2(this.User.signGraph, title, this.User.name, Target.Chrom, -1,
					new DocuBegin(
						chm_DocuBegin), 
					new DocuPage(chm_DocuPage));
		}
		#endregion File

		#region View
		private void miView_Click(object sender, System.EventArgs e)
		{
			if (sender == miVwTopMost)
			{
				this.miVwTopMost.Checked = !miVwTopMost.Checked;
				this.TopMost = miVwTopMost.Checked;
			}

			if (
				sender == miVwDisOption ||
				sender == btnVwDisOption)	//设置显示参数
			{
				// The display option dialog gets WinRefresh as its apply callback.
				G.DlgDisOption.ShowDialog(User.Opt, new ApplyOption(this.WinRefresh));
			}
		}
		#endregion View
        
		#region Help
		/// <summary>
		/// On the graph tab the help topic follows the result sub-tab. When no tab matches, no help
		/// is shown.
		/// </summary>
		private void miHelp_Click(object sender, System.EventArgs e)
		{
			if (TpChmWin == tpGraph)
			{
				if (TpResult == tpAudit) G.ShowHelp(Strs.Help.Audit);
				else
				if (TpResult == tpInteg) G.ShowHelp(Strs.Help.Manual);
				else
				if (TpResult == tpPeakRlt) G.ShowHelp(Strs.Help.Result);
				else
				if (TpResult == tpPerform) G.ShowHelp(Strs.Help.Performance);
			}

			if (TpChmWin == tpCombRlt) G.ShowHelp(Strs.Help.CombResult);
			if (TpChmWin == tpSummary) G.ShowHelp(Strs.Help.Summary);
			if (TpChmWin == tpSST) G.ShowHelp(Strs.Help.SST);
		}
		#endregion Help

        #region dsgner

		/// <summary>
		/// F1 calls the help handler with a null sender, which it does not use. Undo and redo need
		/// a current chromatogram and the graph tab.
		/// </summary>
		private void ChmGnlWin_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.F1)
				miHelp_Click(null, null);

			if (null == CurChrom || TpChmWin != tpGraph)
				return;

			bool chgd = false;
			string sEvent = "Ctrl + Z";
            // Shift+Ctrl+Z must be tested first, because the plain Ctrl+Z condition would also
            // match it.
            if (e.Shift && e.Control && e.KeyCode == Keys.Z)
			{
				sEvent = "Shift + " + sEvent;
				chgd = CurChrom.itgChain.Next();
			}
			else
			if (e.Control && e.KeyCode == Keys.Z)
				chgd = CurChrom.itgChain.Previous();	//Ctrl + Z
			
			// When the chain has no step in that direction, nothing is reloaded or logged.
			if (!chgd)
				return;

			// 从链表中即此恢复
			CurChrom.tpProc.itgSnap.LoadFrom(CurChrom.itgChain.GetPtr());
			// The grid is refreshed from the restored snapshot before reprocessing starts. The
			// trail entry records which key combination was used.
			GvItgRefresh(this.gvInteg, CurChrom, true, false);
			CurChrom.ProcCurArchive(false, new Chrom.ProcEndHandler(ProcCurArchive_End));

			Trail(TrailStyle.Integ, Strs.ChmGnlWin.atOperate + sEvent);
		}
		#endregion

		#region DIS event
		private void tbFromTo_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
				this.tbFromTo_DoubleClick(null, null);
		}

		private void tbFromTo_DoubleClick(object sender, EventArgs e)
		{
			try
			{
				DisLg lg = new DisLg();
								
				// All four boxes are parsed before Append. Any parse error shows its message and
				// leaves the chain unchanged.
				lg.xFrom = Single.Parse(this.tbTimeFrom.Text); 
				lg.xTo = Single.Parse(this.tbTimeTo.Text); 
				lg.yFrom = Single.Parse(this.tbSignalFrom.Text); 
				lg.yTo = Single.Parse(this.tbSignalTo.Text);

				// 此刻需登录.
				DisChain dc = pnlGraph.dis.disChain;
				dc.Append(lg);
				this.WinRefresh();
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// The integration state is reset even when the index is out of range and no chromatogram
		/// is selected.
		/// </summary>
		private void dis_OnMsChooseChm(int current)
		{
			// ms切换
			this.ResetIntegState();
			if (current >= chms.Count) return;
			this.CurChrom = chms[current] as Chrom;
			this.WinRefresh();
		}

		private void dis_OnMsChoosePeak(SysVI.Peak peak)
		{
			this.WinRefresh();
		}

		private void pnlGraph_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// After a mouse gesture on the graph, the Previous and Next buttons follow the zoom
			// chain's state.
			btnPrevious.Enabled	= pnlGraph.dis.disChain.HasPrev;
			btnNext.Enabled		= pnlGraph.dis.disChain.HasNext;
		}

		private AuxStyle AuxStyle
		{
			get { return au; }
			set { au = value; }
		}

		private void tsGraph_Click(object sender, EventArgs e)
		{
			if (sender == btnPrevious)
				pnlGraph.dis.disChain.No--;

			if (sender == btnNext)
				pnlGraph.dis.disChain.No ++;

			if (sender == lbAuxStyle)
			{
				// Each click cycles through the styles: 0, Pressure, ThermostatTemp, ProgTemp,
				// then back to 0 through the default case.
				switch (AuxStyle)
				{
					case 0:						{ AuxStyle = AuxStyle.Pressure;  }	break;
					case AuxStyle.Pressure:		{ AuxStyle = AuxStyle.ThermostatTemp;    }	break;
					case AuxStyle.ThermostatTemp:	{ AuxStyle = AuxStyle.ProgTemp;  }	break;
					default:					{ AuxStyle = 0;  }	break;
				}

				// The label text is updated before the display takes the new style.
				this.lbAuxStyleText();
				
				this.pnlGraph.dis.AuxStyle = this.AuxStyle;
			}

			if (sender == lbInteg)
			{
				this.splitGraph.Panel2Collapsed = !splitGraph.Panel2Collapsed;
				this.lbInteg.Text = splitGraph.Panel2Collapsed ? Strs.ChmGnlWin.Show : Strs.ChmGnlWin.Hide;
			}

			this.WinRefresh();
		}

		/// <summary>
		/// Any style outside the four cases leaves the label text as it was.
		/// </summary>
		private void lbAuxStyleText()
		{
			switch (this.AuxStyle)
			{
				case 0:						lbAuxStyle.Text = "<   >";
					break;
				case AuxStyle.Pressure:		lbAuxStyle.Text = "<" + Strs.InstruWin.Pressure + ">";
					break;
				case AuxStyle.ThermostatTemp:	lbAuxStyle.Text = "<" + Strs.InstruWin.ThermTemp  + ">";
					break;
				case AuxStyle.ProgTemp:		lbAuxStyle.Text = "<" + Strs.InstruWin.ProgTemp  + ">";
					break;
			}
		}

		private void dis_OnGraphLabelEnd(GraphLabel graphLabel)
		{
			CurChrom.tpProc.AddGraphLabel(graphLabel);
			WinRefresh();
		}

		private void miRemoveLabel_DropDownOpening(object sender, EventArgs e)
		{
			ToolStripMenuItem mi = sender as ToolStripMenuItem;
			
			// The drop-down is rebuilt on every opening. Everything after the first item is
			// removed, then one entry is added per label, numbered from 1.
			while (mi.DropDownItems.Count > 1) 
				mi.DropDownItems.RemoveAt(1);

			if (null == CurChrom) return;

			if (sender == miRlText)
			{
				for (int i=0;i<CurChrom.tpProc.lbTexts.Length;i++)
				{
					LbText lbtext = CurChrom.tpProc.lbTexts[i];

					string s = (i+1).ToString() + ". ";
					s += lbtext.text;

					// Tag holds the label object. miwpLabel_Click's final branch passes it to
					// tpProc.Remove.
					LabelMenuItem x = new LabelMenuItem(s, lbtext, new EventHandler(miwpLabel_Click));
					x.Tag = lbtext;
					mi.DropDownItems.Add(x);
				}
			}

			if (sender == miRlLine)
			{
				for (int i=0;i<CurChrom.tpProc.lbLines.Length;i++)
				{
					LbLine lbLine = CurChrom.tpProc.lbLines[i];

					string s = (i+1).ToString() + ".";

					LabelMenuItem x = new LabelMenuItem(s,lbLine, new EventHandler(miwpLabel_Click));
					
					x.Tag = lbLine;

					mi.DropDownItems.Add(x);
				}
			}
		}

		private void miwpLabel_Click(object sender, EventArgs e)
		{
			if (null == CurChrom) return;

			if ( sender == miClText )
			{				
				if (this.dlgLbText == null) this.dlgLbText = new LbTextDlg();
				// The dialog result is stored as the display's pending label. A non-null result
				// switches to the cross cursor for placing it on the graph.
				this.pnlGraph.dis.glTL = this.dlgLbText.ShowDialog();
				if (pnlGraph.dis.glTL != null) this.pnlGraph.Cursor = Cursors.Cross;
			}
			else
			if ( sender == miClLine )	//插入直线形注释
			{
				
				if (this.dlgLbLine == null) this.dlgLbLine = new LbLineDlg();
				this.pnlGraph.dis.glTL = this.dlgLbLine.ShowDialog();
				if (pnlGraph.dis.glTL != null) this.pnlGraph.Cursor = Cursors.Cross;
			}
			else
			if (sender == miRlTextAll)	//消字形注释
			{
				 CurChrom.tpProc.ClearTexts();				
			}
			else
			if (sender == miRlLineAll)
			{
				CurChrom.tpProc.ClearLines();
			}
			else
			if (sender == miRlCurChrom)	//清除此chrom上全部图元
			{
				this.CurChrom.tpProc.ClearLabels();
			}
			else
			if (sender == miRlAllChrom)	//清除全部chrom上全部图元
			{
				for (int i=0;i<this.chms.Count;i++)
					(chms[i] as Chrom).tpProc.ClearLabels();
			}
			else
			{
				// Any other sender is a per-label item built in miRemoveLabel_DropDownOpening.
				ToolStripMenuItem toolButton = sender as ToolStripMenuItem;
				CurChrom.tpProc.Remove(toolButton.Tag);
			}

			this.WinRefresh();
		}
		#endregion

		#region Integ
		private void gvInteg_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
		{
			// For rows whose TimeA cell is read-only, columns 0 to 2 are painted without a right
			// border so they look like one cell. Setting Handled skips the default painting.
			if (
				e.RowIndex >= 0 
				&& gvInteg.Rows[e.RowIndex].Cells[clmitgTimeA.Index].ReadOnly
				&& 0 <= e.ColumnIndex && e.ColumnIndex <= 2)
			{
				e.AdvancedBorderStyle.Right = DataGridViewAdvancedCellBorderStyle.None;
				bool cellSelected = (e.State & DataGridViewElementStates.Selected) != 0;

				e.PaintBackground(e.ClipBounds, cellSelected);
				e.PaintContent(e.ClipBounds);
				e.Handled = true;
			}
		}

		public void SetDisState(int state)
		{
			pnlGraph.dis.ManuState = state;
		}

		/// <summary>
		/// OK adds the row to the snapshot and reprocesses, passing the row and the event text for
		/// the trail. No returns the display to manual state 1. Cancel resets and redraws.
		/// </summary>
		private void ItgConfirm(DialogResult dr)
		{
			if (null == CurChrom) return;

			if (DialogResult.OK == dr)
			{
				ItgRow itgRow = this.dlgItgConfirm.itgRow;			
				string   sEvent  = CurChrom.tpProc.itgSnap.AddRow(itgRow);

				GvItgRefresh(gvInteg, CurChrom, true, true);	
				CurChrom.ProcCurArchive(true, new Chrom.ProcEndHandler(ItgConfirm_End), itgRow, sEvent);
				ResetIntegState();
			}

			if (DialogResult.No == dr)
				SetDisState(1);

			if (DialogResult.Cancel == dr)
			{
				ResetIntegState();
				WinRefresh();
			}

			// These last two lines run for every result: Sensor is set, and the integration panel
			// is disabled, only after No.
			Sensor = DialogResult.No == dr;
			splitGraph.Panel2.Enabled = !(DialogResult.No == dr);
		}

		/// <summary>
		/// On success the trail text is the event text plus the row rendered in the signal unit.
		/// The refresh runs either way.
		/// </summary>
		private void ItgConfirm_End(Chrom chrom, bool success, params object[] paras)
		{
			if (success) 
			{
				ItgRow itgRow = paras[0] as ItgRow;
				string sEvent = paras[1] as string;
				sEvent += itgRow.ToStr(chrom.signal.sigUnit);

				chrom.Append(User.name, TrailStyle.Integ, sEvent, "");
			}
			

			WinRefresh();
		}

		/// <summary>
		/// Returns false unless the active manual button is the peak-separate button. Otherwise it
		/// builds a row from that button's operate tag and the point's X, and sends the confirm
		/// dialog's result to ItgConfirm.
		/// </summary>
		private bool OnDisIntegEnd1(PointF lg)
		{
			if (btnManuInteg != btnPkSeperate)
				return false;

			ItgRow itgRow		= new ItgRow();
			
			itgRow.operate		= (btnManuInteg.Tag as ItgBtnTag).operate;
			itgRow.value		= lg.X;

			HardCtrl.SignalUnit unit = CurChrom.signal.sigUnit;
			ItgConfirm(dlgItgConfirm.ShowDialog(this, btnManuInteg.Text, ref itgRow, unit));
			
			return true;
		}
		#endregion
	}
}
