/*
 * A WinForms control that holds one loaded chromatogram and drives its processing, quantitation
 * and printing. Parse copies data in from, or out to, the shared CDF object in AppUtils, building
 * the signal, injection, instrument, info and a working copy of the latest processing state.
 * ProcCurArchive starts processing of the signal and hands over this control's window handle. A
 * completion or cancel message reaching WndProc then records the snapshot, runs Calculate and
 * Performance, and calls the stored callback. The print methods keep item, stage and row counters
 * on the instance, so docuPage can stop when a page fills and resume on the next call.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;

using GeneralCtrls;
using SysVI;
using HardCtrl;
using BELRARIA.Common;
using BELRARIA.Display;
using BELRARIA.Account;
using BELRARIA.Report;
using BELRARIA.ChromProc;

namespace BELRARIA.Data
{	//2009年11月4日
	//色谱数据文件类
	public class Chrom : Control
	{
		public string fullName = "";
		
		public Peak summary;	//所有独立峰的summary
		public Peak[] pkGrp = new Peak[0];
		/// <summary>
		/// Audit entries gathered through Append; SaveFinish empties this buffer, and it is
		/// separate from info.trails.
		/// </summary>
		public AuditTrail[] tpTrails = new AuditTrail[0];

		public Bitmap bmpInsConfig;
		/// <summary>
		/// Working processing state; Parse sets it to a clone of the last trail's process, so
		/// changes here leave the trail's own object untouched.
		/// </summary>
		public ChmProc tpProc;
		public ItgSnapChain itgChain = new ItgSnapChain();

		public Injection injection;		//进样信息
		public InsConfig insConfig;		//仪器状态
		public Signal signal;			//各种谱图数据
		public ChmInfo info;			//附加信息

		private DateTime dtBeginProc;

		public bool IsProcessing
		{ get { return signal.IsProcessing; } }

		//记录动作
		public void Append(string user, TrailStyle style, string action, string note)
		{
			AuditTrail trail = new AuditTrail(user, style, action);
			trail.note = note;
			HardGlobals.Append<AuditTrail>(ref tpTrails, trail);
		}

		bool bl;
		public bool IsMy
		{
			get { return bl; }
			private set { bl = value; }
		}

		string bm;
		public string TxtCdf
		{
			get { return bm; }
			set { bm = value; }
		}

		/// <summary>
		/// These three are stored by ProcCurArchive and used in WndProc when the run ends; a second
		/// call before that replaces them, so only the latest callback is invoked.
		/// </summary>
		private bool ptr_end;
		private ProcEndHandler process_end;
		private object[] paras;

		protected override void WndProc(ref Message m)
		{
			// Ordinary control messages are handled by the base first; the custom ones are checked
			// afterwards.
			base.WndProc(ref m);
			if (m.Msg == (int)MyMessage.ProcessComplete)
			{
				// The order matters: the snapshot goes into the chain, Calculate then quantifies
				// and rebuilds pkGrp through Make, Performance reads that new pkGrp, and the
				// callback runs last with success true.
				itgChain.Append(tpProc.itgSnap, ptr_end);
				Calculate();

				Performance();

				if (process_end != null)
					process_end(this, true, paras);
			}
			else if (m.Msg == (int)MyMessage.ProcessCancel)
			{
				// Cancel only reports false; pkGrp stays empty and summary stays fresh, as
				// ProcCurArchive left them.
				if (process_end != null)
					process_end(this, false, paras);
			}
		}

		//当参数变更后，处理数据
		public void ProcCurArchive(bool ptr_end, ProcEndHandler process_end,
			params object[] paras)
		{
			// Results are cleared first, so until completion pkGrp is empty and summary is a new
			// Peak.Summary().
			Array.Resize<Peak>(ref pkGrp, 0);
			summary = Peak.Summary();

			dtBeginProc = DateTime.Now;

			if (tpProc == null) tpProc = new ChmProc();
			this.ptr_end = ptr_end;
			this.process_end = process_end;
			this.paras = paras;
			// The window handle is passed so the end of the run comes back as a message to
			// WndProc, on the thread that owns this control.
			signal.Process(tpProc.itgSnap, this.Handle);
		}

		public void CancelProcess()
		{	signal.Abort();	}

		public string NoiseDrift()
		{
			SignalUnit sUnit = signal.sigUnit;
			ItgSnap sItg = tpProc.itgSnap;
			// Noise and drift are each optional; e.g. only noise gives the noise text plus four
			// spaces, and neither gives "" instead of the bare separator.
			string n = sItg.Noise != null ? sItg.Noise.ToStr(sUnit) : "";
			string d = sItg.Drift != null ? sItg.Drift.ToStr(sUnit) : "";
			string s = n + "    " + d;
			if (s.Trim() == "") s = "";
			return s;
		}

		CaliGnl bn;
		public CaliGnl CaliGnl
		{
			get { return bn; }
			private set { bn = value; }
		}

		/// <summary>
		/// Resets each peak's results, loads the calibration set named in rltSet when it can,
		/// passes all settings to signal.Calculate, and then rebuilds the peak groups through Make.
		/// </summary>
		public void Calculate()
		{
			for (int i = 0; i < signal.PeaksNum; i++)
			{
				Peak peak = signal.RetPeak(i);
				// Resetting to NaN stops values from an earlier run from surviving on peaks that
				// this run leaves unset.
				peak.amount = peak.amountPer = peak.custom1 = peak.custom2 = float.NaN;
				peak.compound = null;
			}

			// CaliGnl stays null when no file is set, the file is missing, its name does not end
			// with ".cal" (case-sensitive) or BaseClamp.Load reports failure.
			CaliGnl = null;
			RltSet rltSet = tpProc.rltSet;
			string cbFile = rltSet.calibFile;
			if (!string.IsNullOrEmpty(cbFile))
			{
				try
				{
					FileInfo fi = new FileInfo(cbFile);
					if (fi.Exists)	//confirm the file is existed.
						if (cbFile.EndsWith(".cal"))	//完整校准数据集
						{
							CaliGnl = new CaliGnl();
							if (BaseClamp.Load(CaliGnl.LoadFromFile,
									cbFile, new string[] { ResourceStrings.CalGnlWin.Title }))
								CaliGnl.fullName = cbFile;
							else CaliGnl = null;
						}
				}
				catch (Exception e)
				{
					// Errors while checking or loading the file are shown in a message box, and
					// the calculation below still runs.
					MessageBox.Show(e.Message);
				}
			}

			// The scale factor falls back to 1 unless it is enabled and positive; e.g. useScaleF
			// with sfScaleF 0 gives 1, and with 2.5 gives 2.5.
			float sf = (rltSet.useScaleF && rltSet.sfScaleF > 0) ? rltSet.sfScaleF : 1;
			// A missing noise row is passed as NaN.
			ItgRow noise = tpProc.itgSnap.Noise;
			this.signal.Calculate((SysVI.caliGnl)this.CaliGnl, rltSet.calcu, rltSet.upRespStyle, rltSet.upFactor, sf,
				noise != null ? (float)noise.value : float.NaN,
				rltSet.cusCalcu1.formula, rltSet.cusCalcu2.formula,
				rltSet.manuNames, rltSet.manuAmounts);

			Make();
		}

		public void Make()
		{
			// The summary is created on demand when no run has set it yet.
			if (summary == null) summary = Peak.Summary();
			// signal.Make replaces pkGrp through the out parameter.
			signal.Make(tpProc.rltSet, out pkGrp, summary);
		}

		public void Performance()
		{
			RltSet rltSet = tpProc.rltSet;
			for (int i = 0; i < pkGrp.Length; i++)
			{
				Peak pk = pkGrp[i];
				// Group entries are skipped; only single peaks get column performance values.
				if (pk.IsGroup) continue;
				
				// Capacity factor (tR - t0) / t0; e.g. a retention of 6 with clmUT 2 gives 2.
				pk.Capacity = (pk.pkRT - rltSet.clmUT) / rltSet.clmUT;
				// For each of the EP, USP and JP plate counts N and column length L: N * 1000 / L
				// and L / N; e.g. N 10000 with L 250 gives 40000 and 0.025.
				pk.Eff_Column_EP = pk.Efficiency_EP * 1000f / rltSet.clmLength;
				pk.HETP_EP = rltSet.clmLength / pk.Efficiency_EP;
				pk.Eff_Column_USP = pk.Efficiency_USP * 1000f / rltSet.clmLength;
				pk.HETP_USP = rltSet.clmLength / pk.Efficiency_USP;
				pk.Eff_Column_JP = pk.Efficiency_JP * 1000f / rltSet.clmLength;
				pk.HETP_JP = rltSet.clmLength / pk.Efficiency_JP;
			}
		}

		/// <summary>
		/// With read true this chromatogram is built from AppUtils.CdfData, which must already hold
		/// the data; with read false its parts are written back into that object.
		/// </summary>
		public void Parse(bool read)
		{
			CDF cdf = AppUtils.CdfData;
			if (read)	//read from AppUtils.CdfData
			{
				TxtCdf = AppUtils.RwAia.TxtCdf;
				// When IsMy is false, injection, instrument and info fields are filled from the
				// generic CDF attributes; when it is true, the objects carried by the CDF are used
				// as they are.
				IsMy = cdf.IsMy;
				injection = cdf.injection;
				if (injection == null) injection = new Injection();
				if (!IsMy)
				{
					injection.amount = cdf.sample_amount;
					injection.volumn = cdf.sample_injection_volume;
					injection.icFile = cdf.detection_method_name;
					injection.SampleId = cdf.sample_id_comments;
					injection.InjVolumn = injection.volumn.ToString();
					injection.InjDateTime = cdf.injection_date_time_stamp;
				}

				insConfig = cdf.insConfig;
				if (insConfig == null) insConfig = new InsConfig();
				if (!IsMy)
				{
					insConfig.detector = cdf.detector_name + " [" + cdf.detector_unit + "]";
					insConfig.comment = cdf.detection_method_comments;
				}

				// Units are compared after trimming and lower-casing: "au" keeps mAu but scales
				// values by 1000, "mau" and "mv" map directly, any other non-empty unit throws,
				// and an empty unit defaults to mAu.
				SignalUnit sUnit = SignalUnit.mAu;
				float sUnitRadio = 1;

				string symbol = cdf.detector_unit;
				if (!string.IsNullOrEmpty(symbol))
				{
					symbol = symbol.Trim().ToLower();
					if (symbol == "au") { sUnitRadio = 1000; sUnit = SignalUnit.mAu; }
					else if (symbol == "mau") sUnit = SignalUnit.mAu;
					else if (symbol == "mv") sUnit = SignalUnit.mV;
					else throw new Exception(ResourceStrings.ChmGnlWin.NoSupportUnit + symbol);
				}

				// Retention is taken as minutes unless its unit starts with "sec".
				bool minuteUnit = true;
				if (!string.IsNullOrEmpty(symbol = cdf.retention_unit))
				{
					symbol = symbol.Trim().ToLower();
					if (symbol.StartsWith("sec")) minuteUnit = false;
				}
				
				// Fallback interval is run length divided by point count; e.g. 10 minutes over
				// 6000 points gives about 0.00167, which becomes 0.1 s below and SetFreq(10).
				float interval = cdf.actual_sampling_interval;
				if (interval <= 0) interval = cdf.actual_run_time_length
					/ cdf.ordinate_values.Length;
				if (interval <= 0)
					throw new Exception(ResourceStrings.ChmGnlWin.CanntConfirmInterval);
				// The interval is turned into seconds, so SetFreq gets samples per second.
				if (minuteUnit) interval *= 60;

				signal = new Signal(sUnit);
				signal.chrom = this;
				
				if (IsMy) signal.ris_LinkClone((SysVI.signal)cdf.signal);
				signal.SetFreq(1 / interval);
				// Points are scaled only for AU data, where the ratio is 1000.
				if (sUnitRadio == 1) signal.AddDot(cdf.ordinate_values);
				else signal.AddDot(cdf.ordinate_values, sUnitRadio);

				info = cdf.chmInfo;
				if (info == null) info = new ChmInfo();
				if (!IsMy)
				{
					info.instru = cdf.separation_experiment_type;
					info.analyst = cdf.operator_name;
				}
				
				ChmProc proc = info.LstProc;
				tpProc = (proc != null) ? proc.Clone() : new ChmProc();

				if (!IsMy)
				{
					// The delay is kept in minutes, so a value in seconds is divided by 60; zero
					// leaves the snapshot's existing delay untouched.
					float delay = cdf.actual_delay_time;
					if (!minuteUnit) delay /= 60;
					if (delay != 0) tpProc.itgSnap.DtecDelay = delay;

					tpProc.rltSet.sfUnit = cdf.peak_amount_unit;
				}
			}
			else	//save to AppUtils.CdfData
			{
				// The CDF gets references to this object's parts, not copies.
				cdf.IsMy = IsMy;
				cdf.injection = injection;
				cdf.insConfig = insConfig;
				cdf.signal = signal;
				cdf.chmInfo = info;
			}
		}

		public Peak RetPeak(string name)
		{
			// Returns the first peak whose name matches exactly, or null.
			for (int i = 0; i < pkGrp.Length; i++)
				if (pkGrp[i].name == name)
					return pkGrp[i];
			return null;
		}

		public void SaveFinish()
		{
			// After a save, IsMy is set and tpTrails is emptied, so the next Append starts a new
			// batch.
			IsMy = true;
			Array.Resize<AuditTrail>(ref tpTrails, 0);
		}

		public delegate void ProcEndHandler(Chrom chrom, bool success, params object[] paras);

		//打印相关

		FrameDis icDis = new FrameDis();
		public int pgNum;
		/// <summary>
		/// item indexes the section list, PrintStage the line within a section, and part and
		/// PrintRow the position within a grid; they persist between docuPage calls, so a section
		/// cut by a page break resumes where it stopped.
		/// </summary>
		public int item;
		public int PrintStage;
		public int part;
		public int PrintRow;
		public int IcAuxPage;
		/// <summary>
		/// File caption: printed once as its own heading when not combined, otherwise appended to
		/// each section title.
		/// </summary>
		string strEx;

		public BELRARIA.Display.SignalDis dis;
		public void InitPrintDisplay(Option option, DisLg current)
		{
			// dis must already exist; docuBegin creates it when it is null.
			dis.opt = option;

			DisLg dlg = null;
			switch (AppUtils.rptStyle.chmDisLogic)	//0:local graph 1:global graph 2:current dis
			{
				case 0: dlg = dis.RetDisLg(signal, true); break;
				case 1: dlg = dis.RetDisLg(signal, false); break;
				case 2: dlg = current.Clone(); break;
			}
			dis.disChain.Append(dlg);
		}

		bool ic_graph1;
		public void docuBegin(bool comb, bool group, AuxStyle aux, System.Drawing.Printing.PrintEventArgs e)
		{
			// Counters restart for each print run. Combined group printing uses only the file name
			// with a leading space, to follow section titles; otherwise the full path is shown
			// after a label.
			item = PrintStage = part = PrintRow = 0;
			if (comb && group) strEx = " " + Path.GetFileName(fullName);
			else strEx = ResourceStrings.Common.File + ": " + fullName;

			if (this.insConfig != null)
			{
				for (int i = 0; i < this.insConfig.datas.Length; i++)
					this.insConfig.datas[i].I = 0;
			}

			if (this.dis == null)
			{
				this.dis = new BELRARIA.Display.SignalDis();
				this.dis.AddSignal(this.signal);
			}
			// The graph area is sized from the current report style on each run.
			this.dis.dskRC = new Rectangle(0, 0, AppUtils.rptStyle.gsWidth, AppUtils.rptStyle.gsHeight);
			this.dis.AuxStyle = aux;
			IcAuxPage = 1;
			ic_graph1 = true;
		}

		/// <summary>
		/// Returns false when the page is full; the caller starts a new page and calls again, and
		/// the saved item and PrintStage continue at the line that did not fit. Returns true once
		/// every section is printed.
		/// </summary>
		public bool docuPage(bool comb_group, string[] iis, Graphics g)
		{
			if (!comb_group && strEx != null)
			{
				if (!PRT._Str(strEx, 1, StringAlignment.Near)) return false;
				// Clearing strEx after a successful print keeps a retry after a page break from
				// repeating the heading.
				strEx = null;
			}

			string str = "";
			while (item < iis.Length)
			{
				switch (iis[item])
				{
					case "cbInjInfo":
						// Without injection data this section prints nothing.
						if (injection == null) break;
						// PrintStage advances only after its line fits, so returning false leaves
						// it at the unprinted line.
						for (; PrintStage < 4; PrintStage++)
						{
							switch (PrintStage)
							{
								case 0:
									str = "{" + ResourceStrings.InstruWin.Inject + ResourceStrings.InstruWin.Info + "}";
									if (comb_group) str += strEx;
									if (!PRT._Str(str, 1, StringAlignment.Near))
										return false;
									break;
								case 1:
									str = ResourceStrings.MyText.SampleID + "{" + injection.SampleId + "} " +
										ResourceStrings.MyText.Volumn + "[µL]{" + injection.InjVolumn + "} " +
										ResourceStrings.MyText.Amount + "{" + injection.amount + "} ";
									if (!PRT._Str(ResourceStrings.InstruWin.Inject, str))
										return false;
									break;
								case 2:
									if (!PRT._Str(ResourceStrings.ChmGnlWin.InjDT,
										injection.InjDateTime)) return false;
									break;
								case 3:
									string file = injection.icFile;
									str = file;
									// The config file line is skipped when the name is empty.
									if (!string.IsNullOrEmpty(file) && !PRT._Str(ResourceStrings.MyText.InsConfigFile, str)) return false;
									break;
							}
						}
						break;
					case "cbChmInfo":
						// Stage 3 has no case here, so the section ends after the analyst line.
						for (; PrintStage < 4; PrintStage++)
						{
							switch (PrintStage)
							{
								case 0:
									str = "{" + ResourceStrings.ChmGnlWin.Title + ResourceStrings.InstruWin.Info + "}";
									if (comb_group) str += strEx;
									if (!PRT._Str(str, 1, StringAlignment.Near)) return false;
									break;
								case 1:
									if (!PRT._Str(ResourceStrings.General.Ins, info.instru))
										return false;
									break;
								case 2:
									if (!PRT._Str(ResourceStrings.ChmGnlWin.Analyst, info.analyst))
										return false;
									break;
							}
						}
						break;
					case "cbChmIcInfo":
					case "cbChmIcParas":
					case "cbChmIcGraph":
						// These sections hand paging to Spectrum.IcPrint, which shares PrintStage,
						// ic_graph1 and IcAuxPage by reference.
						bool b = Spectrum.IcPrint(iis[item], this.insConfig, g, comb_group, strEx,
							ref PrintStage, dis, icDis, ref ic_graph1, ref IcAuxPage);
						if (!b) return false;
						break;
					case "cbAccRight":
						for (; PrintStage < 3; PrintStage++)
						{
							switch (PrintStage)
							{
								case 0:
									str = "{" + ResourceStrings.RptStyleDlg.AccRight + "}";
									if (comb_group) str += strEx;
									if (!PRT._Str(str, 1, StringAlignment.Near)) return false;
									break;
								case 1:
									if (!PRT._Str(ResourceStrings.RptStyleDlg.CanReadUsers,
										ChmInfo.CanUsers(info.canReadUsers))) return false;
									break;
								case 2:
									if (!PRT._Str(ResourceStrings.RptStyleDlg.CanWriteUsers,
										ChmInfo.CanUsers(info.canWriteUsers))) return false;
									break;
							}
						}
						break;
					case "cbChmGraph":
						// The signal is drawn in black for print, and its color is restored before
						// the fit is checked, so a retry starts from the same state.
						Color clr = this.signal.color;
						this.signal.color = Color.Black;
						bool ok = PRT._Graph(this.dis);
						this.signal.color = clr;
						if (!ok) return false;
						break;
					case "cbInteg":
						for (; PrintStage < 2; PrintStage++)
						{
							if (PrintStage == 0)
							{
								str = "{" + ResourceStrings.ChmGnlWin.Integ + "}";
								if (comb_group) str += strEx;
								if (!PRT._Str(str, 1, StringAlignment.Near)) return false;
							}
							else if (!PRT._Gv(ChmGnlWin.gh_integ, ref part, ref PrintRow))
								return false;
						}
						break;
					case "cbPeakRlt":
						for (; PrintStage < 4; PrintStage++)
						{
							if (PrintStage == 0)
							{
								str = "{" + ResourceStrings.ChmGnlWin.PeakRlt + "}";
								if (comb_group) str += strEx;
								if (!PRT._Str(str, 1, StringAlignment.Near)) return false;
							}
							else if (PrintStage == 1)
							{
								RltSet rs = tpProc.rltSet;
								str = "";
								// The calibration line appears only when a file is set.
								if (!string.IsNullOrEmpty(rs.calibFile))
								{
									string s = "";
									switch (rs.calcu)
									{
										case Calcu.Estd: s = ResourceStrings.ChmGnlWin.Estd; break;
										case Calcu.Istd: s = ResourceStrings.ChmGnlWin.Istd; break;
									}
									str = "(" + s + ") " + rs.calibFile;

									if (!PRT._Str(ResourceStrings.General.Set, str))
										return false;
								}
							}
							else if (PrintStage == 2)
							{
								RltSet rs = tpProc.rltSet;
								// The "Set" key is used here only when stage 1 printed no
								// calibration line, so the label appears once.
								string key = string.IsNullOrEmpty(rs.calibFile) ? ResourceStrings.General.Set : "";
								str = (rs.rsHideInternal ? ResourceStrings.ChmGnlWin.HideInternal + ",  " : "") + "";
								switch (rs.rsShowPeak)
								{
									case 0: str += ResourceStrings.ChmGnlWin.DtecPeak; break;
									case 1: str += ResourceStrings.ChmGnlWin.IdentPeak; break;
									case 2: str += ResourceStrings.ChmGnlWin.CalibPeak; break;
								}
								if (rs.useScaleF)
								{
									string unit = (string.IsNullOrEmpty(rs.sfUnit)) ? " " : rs.sfUnit;
									// The separator is added only after earlier text.
									str += ((str != "") ? ",  " : "") +
										ResourceStrings.ChmGnlWin.UseScaleF + ": " + rs.sfScaleF + "[" + unit + "]";
								}
								str += ",  " + ResourceStrings.ChmGnlWin.UnidentPeak
									+ ResourceStrings.ChmGnlWin.upRespStyle + ": " + rs.upFactor + "[";
								switch (rs.upRespStyle)
								{
									case RespStyle.Area: str += ResourceStrings.Result.area; break;
									case RespStyle.Height: str += ResourceStrings.Result.height; break;
									case RespStyle.SqArea: str += ResourceStrings.Result.sqArea; break;
								}
								str += "]";
								string noiseDrift = NoiseDrift();
								// Noise and drift go on a new line, and only when at least one
								// exists.
								if (!string.IsNullOrEmpty(noiseDrift))
									str += "\n" + noiseDrift;

								if (!PRT._Str(key, str))
									return false;
							}
							else if (!PRT._Gv(ChmGnlWin.gh_rlt, ref part, ref PrintRow))
								return false;
						}
						break;
					case "cbPerform":
						for (; PrintStage < 3; PrintStage++)
						{
							if (PrintStage == 0)
							{
								str = "{" + ResourceStrings.ChmGnlWin.Perform + "}";
								if (comb_group) str += strEx;
								if (!PRT._Str(str, 1, StringAlignment.Near)) return false;
							}
							else if (PrintStage == 1)
							{
								RltSet rs = tpProc.rltSet;
								str = ResourceStrings.ChmGnlWin.ClmUT + ": " + rs.clmUT + ",  " +
										ResourceStrings.ChmGnlWin.ClmLength + ": " + rs.clmLength;
								string value = "";
								switch (rs.clmCalcu)
								{
									case 0: value = ResourceStrings.ChmGnlWin.Statistical; break;
									case 1: value = ResourceStrings.ChmGnlWin.From50per; break;
								}
								str += ",  " + ResourceStrings.ChmGnlWin.ClmCalcu + ": " + value;

								if (!PRT._Str(ResourceStrings.General.Set, str))
									return false;
							}
							else if (!PRT._Gv(ChmGnlWin.gh_pfm, ref part, ref PrintRow))
								return false;
						}
						break;
					case "cbAuditTrail":
						for (; PrintStage < 2; PrintStage++)
						{
							if (PrintStage == 0)
							{
								str = "{" + ResourceStrings.ChmGnlWin.Audit + "}";
								if (comb_group) str += strEx;
								if (!PRT._Str(str, 1, StringAlignment.Near)) return false;
							}
							else if (!PRT._Gv(ChmGnlWin.gh_audit, ref part, ref PrintRow))
								return false;
						}
						break;
				}
				// Stage is reset so the next section starts from its title.
				PrintStage = 0;
				item++;
			}

			// In combined group mode item goes back to 0, so the next call starts at the first
			// section again; otherwise it stays past the end.
			if (comb_group) item = 0;
			return true;
		}
	}
}
