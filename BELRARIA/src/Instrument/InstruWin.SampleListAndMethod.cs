/*
 * Handles the instrument window's sample-list, channel display, wavelength scan, snapshot and
 * instrument-configuration controls, mostly as WinForms event handlers that relay to `instru` and
 * its sampler and detector. Sample lists and configuration files go through BaseClamp.Load and
 * BaseClamp.Save with read and write callbacks, and new, open and save actions are logged through
 * AddAudit. Channel handlers pick the display panel from the show-style button text: the single
 * chnlPanel in separate mode, otherwise the ChnlPanel on the selected tcChnl tab.
 * WriteTo_CurInsConfig gathers the configuration tabs into CurInsConfig, derives the detector
 * mode, and restarts sampling when that mode enters or leaves Program.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using HardCtrl;
using SysVI;
using BELRARIA.Audit;
using BELRARIA.Common;
using BELRARIA.Data;
using BELRARIA.Display;
using Strs = BELRARIA.Common.Strs;

namespace BELRARIA.Instrument
{
	/// <summary>
	/// instrument window
	/// </summary>
	public partial class InstruWin : System.Windows.Forms.Form
	{
		/* SampleList **********************************************************/
		/// <summary>
		/// sample list btn click
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnsls_Click (object sender, System.EventArgs e)
		{
			// The command comes from the button's Tag, so each sample-list button carries one of
			// the strings handled in the switch below; any other string is still passed to
			// General_Proc and then matches no case.
			System.Windows.Forms.ToolStripButton btn = sender as System.Windows.Forms.ToolStripButton;
			string cmd = btn.Tag as string;

			// Without a sampler there is no list to act on, so every command is ignored, including
			// preview and print.
			if (instru.iSampler == null)
				return;
			CtrlPage ctrlPage = (instru.iSampler as Ctrl).CtrlPage;

			// The sampler receives the command before the window's own handling, for every
			// command.
			instru.iSampler.General_Proc (cmd);

			string file;
			switch (cmd)
			{
				case "New":
					ShowSampleListFileName ("");
					tbSaveDir.Text = "";
					AddAudit (Operate.NewFile, Strs.Common.New 
						+ Strs.InstruWin.SampleList + Strs.Common.File);
					break;
				case "Open":
					// The dialog is created on first use and kept, so the folder it last visited
					// is remembered between openings.
					if (ofdList == null)
					{
						ofdList = new System.Windows.Forms.OpenFileDialog ();
						ofdList.Title = Strs.InstruWin.SampleList;
						ofdList.Filter = g.Filter(".ss");
						// Starts in the folder of the current list file, held in tpSampleList.Tag,
						// or in the data folder when that Tag is an empty string.
						ofdList.InitialDirectory = (string)tpSampleList.Tag != "" ? 
							Path.GetDirectoryName ((string)tpSampleList.Tag) : G.diData.FullName;
					}
					if (ofdList.ShowDialog () != System.Windows.Forms.DialogResult.OK)
						return;

					file = ofdList.FileName;
					ofdList.InitialDirectory = Path.GetDirectoryName (file);
					// SL_ReadStream runs as the load callback; the save-directory box, the page
					// and the shown file name are updated only when Load reports success.
					if (BaseClamp.Load (SL_ReadStream, file, new string[] { Strs.InstruWin.SampleList }))
					{
						AddAudit (Operate.OpenFile, file);
						// Setting this text raises tbSaveDir_TextChanged, which writes the same
						// value back into save_dir.
						tbSaveDir.Text = save_dir;
						// RefData(true) is called after loading, while RefData(false) precedes
						// every save, so the two calls move data in opposite directions between
						// page and sampler.
						ctrlPage.RefData (true);
						ShowSampleListFileName (file);
					}
					break;
				case "Save":
					// A false result from FinishEdit abandons the save before anything is written.
					if (instru.iSampler.FinishEdit () == false)
						return;
					file = (string)tpSampleList.Tag;
					// A list that has never been saved has no file name, so the request is routed
					// to btnsm_Click with btnsiSaveas as sender.
					if (string.IsNullOrEmpty(file))
						btnsm_Click (btnsiSaveas, null);
					else
					{
						ctrlPage.RefData (false);
						BaseClamp.Save (SL_WriteMemory, file);
						AddAudit (Operate.SaveFile, file);
					}
					break;
				case "Saveas":
					if (instru.iSampler.FinishEdit () == false)
						return;
					if (sfdList == null)
					{
						sfdList = new System.Windows.Forms.SaveFileDialog ();
						sfdList.Title = Strs.InstruWin.SampleList;
						sfdList.Filter = g.Filter(".ss");
						sfdList.InitialDirectory = (string)tpSampleList.Tag != "" ? 
							Path.GetDirectoryName ((string)tpSampleList.Tag) : G.diData.FullName;
					}
					if (sfdList.ShowDialog () != System.Windows.Forms.DialogResult.OK)
						return;

					file = sfdList.FileName;
					sfdList.InitialDirectory = Path.GetDirectoryName (file);
					// Same write as the Save case, but the chosen name is also shown and becomes
					// the list's file for later saves.
					ctrlPage.RefData (false);
					BaseClamp.Save (SL_WriteMemory, file);
					ShowSampleListFileName (file);
					AddAudit (Operate.SaveFile, file);
					break;
				case "Preview":
					// Preview and Print hand the same callbacks, sl_DocuBegin and sl_DocuPage, to
					// the report service together with the current user's signature graphic and
					// name.
					G.Rpt.Preview (instru.User.signGraph,
						Strs.InstruWin.SampleList, instru.User.name,
						Target.Instru, instru.No,
						new BELRARIA.Report.DocuBegin (sl_DocuBegin),
						new BELRARIA.Report.DocuPage (sl_DocuPage));
					break;
				case "Print":
					G.Rpt.Print (instru.User.signGraph,
						Strs.InstruWin.SampleList, instru.User.name,
						Target.Instru, instru.No,
						new BELRARIA.Report.DocuBegin (sl_DocuBegin),
						new BELRARIA.Report.DocuPage (sl_DocuPage));
					break;
			}
		}

		/// <summary>
		/// write sample list into stream
		/// </summary>
		/// <param name="bw"></param>
		private void SL_WriteMemory (BinaryWriter bw)
		{
			// The save directory is written first, then the sampler's data; SL_ReadStream reads in
			// the same order, so the two methods must change together.
			bw.Write (save_dir);
			instru.iSampler.WriteMemory (bw);
		}

		/// <summary>
		/// read sample list from stream
		/// </summary>
		/// <param name="br"></param>
		private void SL_ReadStream (BinaryReader br)
		{
			save_dir = br.ReadString ();
			instru.iSampler.ReadStream (br);
			// ss_over is true only when the sampler consumed the stream to its very end; any bytes
			// left after ReadStream make it false.
			ss_over = (br.BaseStream.Position == br.BaseStream.Length);
		}

		/* Injection ***********************************************************/
		/// <summary>
		/// OnChooseSampleRow
		/// </summary>
		/// <param name="injection"></param>
		public void OnChooseSampleRow (Injection injection)
		{
			// During sampling only the time of the chosen row is copied into the existing CurInj,
			// so the injection in progress is kept and no configuration is reloaded; a null row
			// leaves it untouched.
			if (instru.Sampling)
			{
				if (injection != null)
					CurInj.time = injection.time;
			}
			else
			{
				// Outside sampling the chosen row becomes the current injection, null included,
				// and its configuration file is opened with command false, so nothing is audited
				// and CurInsConfig is left null.
				CurInj = injection;
				if (CurInj != null)
					System.Diagnostics.Debug.WriteLine ("OnChooseSampleRow.CurInj.fileFmt: " + CurInj.fileFmt);
				if (CurInj != null)
					OpenInsConfigFile (CurInj.icFile, false);
			}
		}

		/// <summary>
		/// 按钮
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnSaveDir_Click (object sender, System.EventArgs e)
		{
			// The folder dialog is created once; its description joins the sample-list tab caption
			// and the save-directory label.
			if (fbdList == null)
			{
				fbdList = new FolderBrowserDialog ();
                fbdList.Description = tpSampleList.Text + lbSaveDir.Text;
            }
            // Browsing starts at the directory currently typed in the box, and a cancelled dialog
            // leaves the box unchanged.
            fbdList.SelectedPath = tbSaveDir.Text;
			if (fbdList.ShowDialog (this) != DialogResult.OK)
				return;

			tbSaveDir.Text = fbdList.SelectedPath;
		}

		/// <summary>
		/// 文本框
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void tbSaveDir_TextChanged (object sender, System.EventArgs e)
		{
			// Keeps save_dir in step with the box, whether the text was typed, chosen in the
			// folder dialog or set after loading a list.
			save_dir = tbSaveDir.Text;
		}

		/* Chnl ****************************************************************/
		/// <summary>
		/// OnGetData
		/// </summary>
		/// <param name="chnlN"></param>
		public void OnGetData (int chnlN)
		{
			//get disPanel from "Seperate" or from currently selected tabPage of tcChannel
			BELRARIA.Instrument.ChnlPanel disPanel = null;
			// In separate mode the single panel is used for any channel; in tab mode the update is
			// ignored unless the channel is the one on the selected tab.
			if (tsbtnShowStyle.Text == Strs.InstruWin.SeperateShow)
				disPanel = chnlPanel;
			else if (chnlN == tcChnl.SelectedIndex)
				disPanel = tcChnl.SelectedTab.Controls [0] as BELRARIA.Instrument.ChnlPanel;
			if (disPanel == null)
				return;
			DisChain disChain = disPanel.dis.disChain;

			// Works on a clone of the current range so the chain itself changes only through
			// Replace, and only when something moved.
			DisLg disLg = disChain.Current.Clone ();
			Signal signal = instru.signals [chnlN];
			bool relog = false;
			
			{
				// When the signal's minimum falls below the visible bottom, the bottom moves down
				// by 5% of disLg.Y; e.g. yFrom 0 with Y 100 becomes -5.
				if (signal.MinV < disLg.yFrom)
				{
					disLg.yFrom -= disLg.Y * 0.05f;
					relog = true;
				}
					
				float e;
				// A non-null Tag on the maximum-vertical item is a one-shot request: the range is
				// fitted to MinV..MaxV with a 5% margin each side and the Tag cleared; e.g. MinV
				// 10 and MaxV 110 give e 5 and a range of 5 to 115.
				if (miVwMaxVert.Tag != null)
				{
					e = (signal.MaxV - signal.MinV) * 0.05f;
					disLg.yFrom = signal.MinV - e;
					disLg.yTo = signal.MaxV + e;
					miVwMaxVert.Tag = null;
					relog = true;
				}
				// While the item stays checked, a new maximum above the top raises it by 5% of
				// disLg.Y instead of refitting.
				if (miVwMaxVert.Checked && signal.MaxV > disLg.yTo)
				{
					disLg.yTo += disLg.Y * 0.05f;
					relog = true;
				}
				// Same one-shot fit, but up to Height2th instead of MaxV; running after the
				// maximum fit, it wins when both Tags are set.
				if (miVw2ndVert.Tag != null)
				{
					e = (signal.Height2th - signal.MinV) * 0.05f;
					disLg.yFrom = signal.MinV - e;
					disLg.yTo = signal.Height2th + e;
					miVw2ndVert.Tag = null;
					relog = true;
				}
				if (miVw2ndVert.Checked && signal.Height2th > disLg.yTo)
				{
					disLg.yTo += disLg.Y * 0.05f;
					relog = true;
				}
			}
			
			{
				// When the signal time passes the right edge the step r is 10% of disLg.X, e.g. X
				// 10 gives r 1; the extend option moves only xTo, the fixed option shifts both
				// edges so xTo - xFrom is kept.
				if (signal.Time > disLg.xTo)
				{
					float r = disLg.X * 0.1f;
					if (miVwExtHorz.Checked)
					{
						disLg.xTo += r;
						relog = true;
					}
					if (miVwFixHorz.Checked)
					{
						disLg.xFrom += r;
						disLg.xTo += r;
						relog = true;
					}
					if (miVwNoChgHorz.Checked)
					{ }
				}
			}
			// All adjustments are combined and Replace is called once, and only when some
			// adjustment happened.
			if (relog)
				disChain.Replace (disLg, true);
		}

		/// <summary>
		/// 从1个通道转到另一个通道时，需要进行的处理
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void tcChnl_SelectedIndexChanged (object sender, System.EventArgs e)
		{
			// An empty tab control has no selected channel to take ranges from.
			if (tcChnl.TabCount == 0)
				return;

			ref_FromTo ();
		}

		/// <summary>
		/// 区域范围起止参量设定
		/// </summary>
		private void ref_FromTo ()
		{
			// Copies the display chain's range strings into the four range boxes and sets the unit
			// suffix of the signal labels, using the same panel choice as OnGetData.
			if (instru.signals.Length == 0)
				return;

			BELRARIA.Instrument.ChnlPanel disPanel = null;
			if (tsbtnShowStyle.Text == Strs.InstruWin.SeperateShow) 
				disPanel = chnlPanel;
			else if (tcChnl.TabPages.Count==0 || tcChnl.SelectedTab.Controls.Count == 0)
				return;
			else
				disPanel = tcChnl.SelectedTab.Controls[0] as BELRARIA.Instrument.ChnlPanel;
			if (disPanel == null)
				return;

			// In separate mode the panel's current signal supplies the unit; otherwise the signal
			// at the selected tab's index, so tab order has to match the order of instru.signals.
			Signal signal = tsbtnShowStyle.Text == Strs.InstruWin.SeperateShow ?
				chnlPanel.dis.CurSignal : instru.signals [tcChnl.SelectedIndex];
			// Any unit other than mAu is labelled mV.
			string suffix = signal.sigUnit == SignalUnit.mAu ?
				"[mAu]" : "[mV]";
			lbSignalFrom.Text = Strs.InstruWin.SignalFrom + suffix;
			lbSignalTo.Text = Strs.InstruWin.SignalTo + suffix;
			
			DisChain disChain = disPanel.dis.disChain;
			// The chain keeps its range as text, so the boxes show exactly what
			// tbFromTo_DoubleClick last stored.
			tbTimeFrom.Text = disChain.xFrom;
			tbTimeTo.Text = disChain.xTo;
			tbSignalFrom.Text = disChain.yFrom;
			tbSignalTo.Text = disChain.yTo;
		}

		private void cmsChl_Click (object sender, System.EventArgs e)
		{
			// The context menu reports the panel it was opened on, so the background commands act
			// on that panel rather than on the selected tab.
			BELRARIA.Instrument.ChnlPanel disPanel = cmsChl.SourceControl as BELRARIA.Instrument.ChnlPanel;

			if (sender == michlSetBkChm)
			{
				if (ofdBkChm == null)
				{
					ofdBkChm = new System.Windows.Forms.OpenFileDialog ();
					ofdBkChm.Filter = g.Filter(".cdf");
					ofdBkChm.InitialDirectory = G.diData.FullName;
				}
				if (ofdBkChm.ShowDialog () != System.Windows.Forms.DialogResult.OK)
					return;

				string file = ofdBkChm.FileName;
				ofdBkChm.InitialDirectory = Path.GetDirectoryName (file);

				// A null chromatogram from the loader leaves the background as it was and skips
				// the refresh.
				Chrom chrom = G.cdf.Load (instru.User.name, file, false);
				if (chrom == null)
					return;
				disPanel.dis.SetBkSignal (chrom.signal);
			}
			if (sender == michlResetBkChm)
			{
				disPanel.dis.ResetBkSignal ();
			}
			Chnl_ScanRefresh ();
		}

		private void tbFromTo_KeyDown (object sender, KeyEventArgs e)
		{
			// Enter in a range box applies the range just as a double-click does.
			if (e.KeyCode == Keys.Return)
				tbFromTo_DoubleClick (null, null);
		}

		/// <summary>
		/// 响应“区域范围起止参量设定”输入
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void tbFromTo_DoubleClick (object sender, System.EventArgs e)
		{
			if (instru.signals.Length == 0)
				return;

			// All four boxes are parsed before the chain is touched; a parse exception shows its
			// message and leaves the displayed range unchanged.
			DisLg disLg = new DisLg ();
			try
			{
				disLg.xFrom = float.Parse (tbTimeFrom.Text);
				disLg.xTo = float.Parse (tbTimeTo.Text);
				disLg.yFrom = float.Parse (tbSignalFrom.Text);
				disLg.yTo = float.Parse (tbSignalTo.Text);
				
				BELRARIA.Instrument.ChnlPanel disPanel = tsbtnShowStyle.Text == Strs.InstruWin.SeperateShow ?
					chnlPanel : tcChnl.SelectedTab.Controls [0] as BELRARIA.Instrument.ChnlPanel;
				DisChain disChain = disPanel.dis.disChain;
				// The new range is appended to the chain rather than replacing the current one,
				// and the text forms are stored so ref_FromTo can show them again later.
				disChain.Append (disLg);
				disChain.xFrom = tbTimeFrom.Text;
				disChain.xTo = tbTimeTo.Text;
				disChain.yFrom = tbSignalFrom.Text;
				disChain.yTo = tbSignalTo.Text;

                Chnl_ScanRefresh ();
			}
			catch (System.Exception exp)
			{
				MessageBox.Show (exp.Message);
				return;
			}
		}

        /// <summary>
        /// Current auxiliary trace choice, applied to the channel panels and cycled by
        /// lbAuxStyle_Click.
        /// </summary>
        private SysVI.AuxStyle AuxStyle
        {
            get { return bd; }
            set { bd = value; }
        }
        private void lbAuxStyle_Click(object sender, System.EventArgs e)
        {
            // Cycles per instrument type: LC goes None, Pressure, ThermostatTemp and back to None;
            // GC toggles between None and ProgTemp; any value not named in a case resets to None,
            // e.g. ProgTemp on an LC instrument.
            if (instru.insStyle == InsStyle.LC)
            {
                switch (AuxStyle)
                {
                    case SysVI.AuxStyle.None:
                        AuxStyle = SysVI.AuxStyle.Pressure;
                        break;
                    case SysVI.AuxStyle.Pressure:
                        AuxStyle = SysVI.AuxStyle.ThermostatTemp;
                        break;
                    default:
                        AuxStyle = SysVI.AuxStyle.None;
                        break;
                }
            }
            if (instru.insStyle == InsStyle.GC)
            {
                switch (AuxStyle)
                {
                    case SysVI.AuxStyle.None:
                        AuxStyle = SysVI.AuxStyle.ProgTemp;
                        break;
                    default:
                        AuxStyle = SysVI.AuxStyle.None;
                        break;
                }
            }

            // The label is updated first, then the new style is pushed to the single panel or to
            // the panel on every tab before one redraw.
            lbAuxStyleText();

            if (tsbtnShowStyle.Text == Strs.InstruWin.SeperateShow)
                chnlPanel.dis.AuxStyle = AuxStyle;
            else
            {
                // Each tab is expected to hold a ChnlPanel as its first control.
                for (int i = 0; i < tcChnl.TabCount; i++)
                    (tcChnl.TabPages[i].Controls[0] as BELRARIA.Instrument.ChnlPanel).dis.AuxStyle = AuxStyle;
            }
            Chnl_ScanRefresh();
        }
        private void lbAuxStyleText()
        {
            switch (AuxStyle)
            {
                case SysVI.AuxStyle.None:
                    // Styles not listed in the switch leave the label text as it was.
                    lbAuxStyle.Text = "<   >";
                    break;
                case SysVI.AuxStyle.Pressure:
                    lbAuxStyle.Text = "<" + Strs.InstruWin.Pressure + ">";
                    break;
                case SysVI.AuxStyle.ThermostatTemp:
                    lbAuxStyle.Text = "<" + Strs.InstruWin.ThermTemp + ">";
                    break;
                case SysVI.AuxStyle.ProgTemp:
                    lbAuxStyle.Text = "<" + Strs.InstruWin.ProgTemp + ">";
                    break;
            }
        }

		/* Das *****************************************************************/
		private void btnDaVis_Click (object sender, System.EventArgs e)
		{
			// Toggles the check state and makes the data-acquisition tabs follow it in one chained
			// assignment.
			tcDataAcq.Visible = btnDaVis.Checked = !btnDaVis.Checked;
		}

		/* Snap ***************************************************************/
		/// <summary>
		/// 刷新
		/// </summary>
		private void btnRefresh_Click (object sender, System.EventArgs e)
		{
			// Old rows are cleared first, so an early return below leaves the grid empty.
			gvSnapshot.Rows.Clear();
			if (instru.signals.Length == 0)
				return;

			refresh_signal = tsbtnShowStyle.Text==Strs.InstruWin.SeperateShow ?
				chnlPanel.dis.CurSignal : instru.signals [tcChnl.SelectedIndex];
            // A signal that is not sampling is not processed.
            if (!refresh_signal.sampling)
                return;

			// The signal's existing snapshot processing is reused when there is one, so the noise
			// and drift rows are added to it; otherwise a fresh one is built.
			ItgSnap proc = refresh_signal.proc == null ? 
                new ItgSnap () : refresh_signal.proc.itgSnap;

            float t0, t1;
            object o;

            // Row 0 of gvND holds the noise window and row 1 the drift window, start in column 0
            // and end in column 1; a row is added only when both cells parse as floats, e.g. "1.0"
            // with an empty end cell skips the noise evaluation.
            o = gvND.Rows[0].Cells[0].Value;
            object p = gvND.Rows[0].Cells[1].Value;
            if (o != null && p != null)
                if (float.TryParse(o.ToString(), out t0) && float.TryParse(p.ToString(), out t1))
                {
                    ItgRow row = new ItgRow(ItgOperate.evlNoise);
                    row.timeA = t0; row.timeB = t1;
                    proc.AddRow(row);
                }
            o = gvND.Rows[1].Cells[0].Value;
            p = gvND.Rows[1].Cells[1].Value;
            if (o != null && p != null)
                if (float.TryParse(o.ToString(), out t0) && float.TryParse(p.ToString(), out t1))
                {
                    ItgRow row = new ItgRow(ItgOperate.evlDrift);
                    row.timeA = t0; row.timeB = t1;
                    proc.AddRow(row);
                }

            // Processing is handed to the signal together with this window's handle.
            refresh_signal.Process(proc, Handle);
		}

		/* WaveScan ***************************************************************/
		private void btnWaveScan_Click (object sender, System.EventArgs e)
		{
			// No detector means nothing to scan or stop.
			if (instru.iDetector == null)
				return;

			if (sender == sbtnwsStart)
			{
				ushort start, end, step;
				// Start, end and step must all parse as unsigned 16-bit values, e.g. 190, 400 and
				// 2; otherwise nothing starts and both buttons keep their state.
				if (ushort.TryParse (stbwsStart.Text, out start)
					&& ushort.TryParse (stbwsEnd.Text, out end)
					&& ushort.TryParse (stbwsStep.Text, out step))
					instru.iDetector.WaveScan (true, start, end, step);
				else
					return;
                // After the detector starts scanning, the scanning flag is set and StartStop gets
                // 0; stopping mirrors this with 1, and the two buttons swap enabled states.
                IsScaning = true;
				instru.StartStop (0);
				sbtnwsStart.Enabled = false;
				sbtnwsStop.Enabled = true;
			}
			if (sender == sbtnwsStop)
			{
				instru.iDetector.WaveScan (false, 0, 0, 0);
                IsScaning = false;
				instru.StartStop (1);
				sbtnwsStart.Enabled = true;
				sbtnwsStop.Enabled = false;
			}
		}
		
		private void cmsWaveScan_Opening (object sender, System.ComponentModel.CancelEventArgs e)
		{
            // Clearing the other spectra is enabled only when more than one spectrum is shown.
            miwsClearOthers.Enabled = spWaveScan.dis.Num > 1;
		}

		private void miWaveScan_Click (object sender, System.EventArgs e)
		{
			if (sender == miwsOpenFile)
			{
				if (ofdSpectrum == null)
				{
					ofdSpectrum = new System.Windows.Forms.OpenFileDialog ();
					ofdSpectrum.Filter = g.Filter(".wv");
					ofdSpectrum.Title = Strs.InstruWin.wsOpenFile;
					ofdSpectrum.Multiselect = true;
					ofdSpectrum.InitialDirectory = G.diData.FullName;
				}
				if (ofdSpectrum.ShowDialog () != System.Windows.Forms.DialogResult.OK)
					return;

				// Files already shown are skipped, and a spectrum is added only when its Load
				// succeeds, named by its file name without extension.
				string[] files = ofdSpectrum.FileNames;
				for (int i = 0; i < files.Length; i++)
				{
                    if (spWaveScan.dis.Contains(files[i]))
                        continue;

					Spectrum spectrum = new Spectrum ();
					spectrum.fullName = files [i];
					if (BaseClamp.Load (spectrum.Load, files [i], new string[] { }))
					{
						spectrum.name = Path.GetFileNameWithoutExtension (files [i]);
                        spWaveScan.dis.AddSpectrum(spectrum);
                     }
				}
                // The full view is refreshed once after the whole selection has been processed.
                spWaveScan.dis.FullShow();
            }
			if (sender == miwsClearOthers)
			{
                spWaveScan.dis.ClearSpectrums(false);
			}
			if (sender == miwsExport)
			{
                Spectrum spectrum = spWaveScan.dis.CurSpectrum as Spectrum;
                if (spectrum == null)
                    return;

                // A spectrum without a path falls back to its name; the text file is placed in the
                // export folder, e.g. run1.wv becomes run1.TXT.
                string file = spectrum.fullName;
                if (file == "")
                    file = spectrum.name;
                string name = Path.GetFileNameWithoutExtension(file);
                file = G.diExport.FullName + name + ".TXT";

                StreamWriter sw = new StreamWriter(file);
                try
                {
                    string head = "Time[nm]\tSignal[" + spectrum.sigUnit.ToString() + "]";
                    sw.WriteLine(head);

                    // Each point is written as X with no decimals padded to 10 characters and Y
                    // with three decimals padded to 8, separated by a tab; e.g. 254 and 0.1234
                    // give "       254\t   0.123".
                    for (int i = 0; i < spectrum.DotsNum; i++)
                    {
                        string time = spectrum.RetX(i).ToString("F0").PadLeft(10, ' ');
                        string signal = spectrum.RetY(i).ToString("F03").PadLeft(8, ' ');
                        sw.WriteLine(time + "\t" + signal);
                    }
                }
                catch (System.Exception exp)
                {
                    MessageBox.Show(exp.Message, Strs.ChmGnlWin.SingalText,
                        MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                finally
                {
                    // Closing in finally releases the file even after a write error.
                    sw.Close();
                }
			}
		}

		/// <summary>
		/// 单元格点击
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void gvdm_CellClick (object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
		{
			// Header clicks have a negative row index and are ignored.
			int r = e.RowIndex;
			int c = e.ColumnIndex;

			if (r < 0)
				return;

			System.Windows.Forms.DataGridView dgv = sender as System.Windows.Forms.DataGridView;
			// A button cell clears the two cells to its left to zero durations, so button columns
			// must sit at index 2 or higher.
			if (dgv.CurrentCell is System.Windows.Forms.DataGridViewButtonCell)
			{
				System.Windows.Forms.DataGridViewRow row = dgv.Rows [r];
				row.Cells [c - 2].Value = row.Cells [c - 1].Value = TimeSpan.Zero;
			}
		}

		/* DataAcq **************************************************************/
		private void btnReset_Click (object sender, System.EventArgs e)
		{
			// Resetting only changes the displayed counter labels.
			if (sender == btnsvReset)
			{
				lbsvTimesV.Text = "0";
			}
			if (sender == btnclmReset)
			{
				TimeSpan ts = TimeSpan.Zero;
				// TimeSpan.Zero prints as 00:00:00 in both column-time labels.
				lbclmTimeWV.Text = lbclmTimeV.Text = ts.ToString ();
			}
		}

		#region InsConfig
		private void p3_Resize (object sender, System.EventArgs e)
		{
			// The configuration panel is pinned at x 310 and fills the rest of p3; e.g. a p3 width
			// of 800 gives a width of 490.
			pnlInsConfig.Left = 310;
			pnlInsConfig.Width = p3.Width - pnlInsConfig.Left;
		}

		private void pnlIcInfo_EnabledChanged (object sender, System.EventArgs e)
		{
			// The configuration panel is enabled or disabled together with the info panel.
			pnlInsConfig.Enabled = pnlIcInfo.Enabled;
		}

		/// <summary>
		/// 保存
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnInsConfigSave_Click (object sender, System.EventArgs e)
		{
			// This button takes the same path as the toolbar Save button.
			btnics_Click (btnsiSave, null);
		}

		/// <summary>
		/// InsCtrls生成指令，发送之
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnSend_Click (object sender, System.EventArgs e)
		{
			// Loops over tcInsConfig start at tab 1 and take the first control of each later tab
			// as a CtrlPage.
			for (int i = 1; i < tcInsConfig.TabPages.Count; i++)
			{
				CtrlPage ctrlPage = tcInsConfig.TabPages [i].Controls [0] as CtrlPage;
				// BatchCommand(true) builds and sends the commands; a non-empty returned text is
				// shown in red through SetStatus with 4 as its last argument.
				string cmd = ctrlPage.BatchCommand (true);
				if (!string.IsNullOrEmpty (cmd))
				{
					SetStatus (Color.Red, cmd, 4);
				}
			}
		}

		/// <summary>
		/// InsCtrls生成查询指令，发送之
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnInsConfigQuery_Click (object sender, System.EventArgs e)
		{
			for (int i = 1; i < tcInsConfig.TabPages.Count; i++)
			{
				CtrlPage ctrlPage = tcInsConfig.TabPages [i].Controls [0] as CtrlPage;
				// BatchCommand(false) is the query form; its returned text is not used here.
				ctrlPage.BatchCommand (false);
			}
		}

		/// <summary>
		/// 给CurInsConfig赋值
		/// </summary>
		public bool WriteTo_CurInsConfig ()
		{
			// CurInsConfig is cleared first, so after any failure below it stays null rather than
			// holding stale settings.
			set_lbInsConfigStatus ("");
			CurInsConfig = null;
			InsConfig icSave = new InsConfig ();
			icSave.descript = tbDescript.Text;
			icSave.column = tbColumn.Text;
			icSave.mobile = tbMobilePhase.Text;
			icSave.flowRate = tbFlowRate.Text;
			icSave.pressure = tbPressure.Text;
			icSave.detector = tbDetect.Text;
			icSave.temperatute = tbTemperature.Text;
			icSave.comment = tbComment.Text;
			// One data slot per control tab, tab 0 excluded.
			icSave.datas = new CtrlData[tcInsConfig.TabPages.Count - 1];
			for (int i = 0; i < icSave.datas.Length; i++)
			{
				CtrlPage ctrlPage = tcInsConfig.TabPages [1 + i].Controls [0] as CtrlPage;
				try
				{
					// An exception from RefData(false) aborts the gathering and its message is
					// shown on the configuration tab.
					ctrlPage.RefData (false);
				}
				catch (System.Exception e)
				{
					set_lbInsConfigStatus (Strs.InstruWin.IcWriteError + e.Message);
					return false;
				}
				icSave.datas [i] = ctrlPage.data;
			}

			//check repeat of CtrlData
			bool repeat = false;
			// Two pages whose data share a runtime type are rejected, because OpenInsConfigFile
			// matches pages to stored data by type.
			System.Type[] types = new System.Type [0];
			for (int i = 0; i < icSave.datas.Length; i++)
			{
				System.Type type = icSave.datas [i].GetType ();
				if (System.Array.IndexOf (types, type) >= 0)
				{
					repeat = true;
					break;
				}
				g.Append (ref types, type);
			}
			if (repeat == true)
			{
				set_lbInsConfigStatus (Strs.InstruWin.IcPageRepeat);
				return false;
			}
			
			CurInsConfig = icSave;
            // The previous mode is kept so a change into or out of Program can be detected.
            DtcrMode old = CurDtcrMode;
            // The detector mode defaults to Single, and the first page that implements IProgWave
            // sets the mode.
            CurDtcrMode = DtcrMode.Single;
            for (int i=0; i<icSave.datas.Length; i++)
                if (icSave.datas[i] is IProgWave)
                {
                    CurDtcrMode = (icSave.datas[i] as IProgWave).DtcrMode;
                    break;
                }
            // Sampling restarts whenever the mode enters or leaves Program. The total time stays
            // NaN when no page implements IProgWave.
            if ((old == DtcrMode.Program) || (CurDtcrMode == DtcrMode.Program))
            {
                // pwTotalTime is recalculated only inside this branch, so while neither the old
                // nor the new mode is Program it keeps its last value.
                instru.BeginSample(false);
                pwTotalTime = float.NaN;
                for (int i = 0; i < icSave.datas.Length; i++)
                    if (icSave.datas[i] is IProgWave)
                    {
                        pwTotalTime = (icSave.datas[i] as IProgWave).pwTotalTime;
                        break;
                    }
            }

			return true;
		}

        /// <summary>
        /// Settable only inside the window; WriteTo_CurInsConfig assigns it.
        /// </summary>
        public DtcrMode CurDtcrMode
        {
            get { return be; }
            private set { be = value; }
        }

        public float pwTotalTime
        { 
            get { return bg; }
            private set { bg = value; }
        }

		/// <summary>
		/// 当前显示的仪器参数配置
		/// </summary>
		public InsConfig CurInsConfig
		{
			get { return bh; }
			private set { bh = value; }
		}

		/// <summary>
		/// 打开设定文件，并显示
		/// </summary>
		/// <param name="file">设定文件名，空值时新建</param>
        /// <param name="command">记录审计，并给CurInsConfig赋值</param>
		private void OpenInsConfigFile (string file, bool command)
        {
            // Label and tab caption show the file name even if loading later fails; an empty name
            // gives a caption ending in empty brackets.
            lbInsConfigFile.Text = file;
            tpInsConfig.Text = Strs.InstruWin.InsConfig + "[" + Path.GetFileNameWithoutExtension(file) + "]";
            // Audits only when command is true: a new-file entry for an empty name, otherwise an
            // open entry with the path.
            if (command)
                if (string.IsNullOrEmpty(file))
                    AddAudit(Operate.NewFile, Strs.Common.New + Strs.InstruWin.InsConfig + Strs.Common.File);
                else
                    AddAudit(Operate.OpenFile2, file);

			CurInsConfig = null;
			InsConfig icCur = new InsConfig ();
			set_lbInsConfigStatus ("");

			// An empty name resets every page to its defaults and takes those data objects as the
			// loaded set.
			if (string.IsNullOrEmpty (file))
			{
				icCur.datas = new CtrlData[tcInsConfig.TabPages.Count - 1];
				for (int i = 1; i < tcInsConfig.TabPages.Count; i++)
				{
					TabPage tabPage = tcInsConfig.TabPages [i];
					CtrlPage ctrlPage = tabPage.Controls [0] as CtrlPage;
					ctrlPage.data.DefaultData ();
					icCur.datas [i - 1] = ctrlPage.data;
				}
			}
			else if (BaseClamp.Load (icCur.Load, file, new string[] { }) == false)
			{
				set_lbInsConfigStatus (Strs.InstruWin.IcLoadFail);
				return;
			}
			tbDescript.Text = icCur.descript;
            tbColumn.Text = icCur.column;
            tbMobilePhase.Text = icCur.mobile;
            tbFlowRate.Text = icCur.flowRate;
            tbPressure.Text = icCur.pressure;
            tbDetect.Text = icCur.detector;
            tbTemperature.Text = icCur.temperatute;
            tbComment.Text = icCur.comment;

			//strParseFail, strLack
			string strPrsF = "", strLack = "";

			// Each page is filled from stored data of the same type; a failed LoadFrom is listed
			// as a parse failure, and a type absent from the file resets the page to defaults and
			// is listed as lacking.
			for (int i = 1; i < tcInsConfig.TabPages.Count; i++)
			{
				TabPage tabPage = tcInsConfig.TabPages [i];
				CtrlPage ctrlPage = tabPage.Controls [0] as CtrlPage;
				System.Type ctrl_type = ctrlPage.data.GetType ();
				bool match = false;
				for (int j = 0; j < icCur.datas.Length; j++)
				{
					if (icCur.datas [j].GetType () == ctrl_type)
					{
						match = true;
						if (ctrlPage.data.LoadFrom (icCur.datas [j]))
							ctrlPage.RefData (true);
						else
							strPrsF += tabPage.Text + ", ";
					}
				}
				if (match == false)
				{
					strLack += tabPage.Text + ", ";
					ctrlPage.data.DefaultData();
					ctrlPage.RefData(true);
				}
			}
			if (strPrsF != "" || strLack != "")
			{
				string status = "";
				// The trailing ", " is removed, e.g. "Pump, Oven, " becomes "Pump, Oven", and both
				// lists are joined by a line break.
				if (strPrsF != "")
					status = Strs.InstruWin.IcParseFail + strPrsF.Remove (strPrsF.Length - 2);
				if (strLack != "")
					status += (status != "" ? "\n" : "") 
						+ Strs.InstruWin.IcLack + strLack.Remove (strLack.Length - 2);

				// Any reported problem leaves CurInsConfig null even for a command open; only a
				// problem-free command open fills it.
				set_lbInsConfigStatus (status);
			}
			else if (command)
				WriteTo_CurInsConfig ();
		}

		/// <summary>
		/// 显示信息，并选择显示信息所在Tab
		/// </summary>
		/// <param name="status"></param>
		private void set_lbInsConfigStatus (string status)
        {
			// A non-empty message also switches to the configuration tab so it is visible.
			lbInsConfigStatus.Text = status;
			if (string.IsNullOrEmpty (status) == false)
				tcInstruWin.SelectedTab = tpInsConfig;
		}

		/// <summary>
		/// EventHandler：btnsi...Click
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnics_Click (object sender, System.EventArgs e)
		{
			// New clears the sampler's configuration file link before the pages are reset to
			// defaults.
			if (sender == btnsiNew)		//new
			{
				tpInsConfig.Text = Strs.InstruWin.InsConfig;
				lbInsConfigFile.Text = null;
				set_cell_ic ("");
				OpenInsConfigFile ("", true);
			}
            string file;

			if (sender == btnsiOpen)	//open
			{
				if (ofdInsConfig == null)
				{
					ofdInsConfig = new System.Windows.Forms.OpenFileDialog ();
					ofdInsConfig.Title = Strs.Common.Open + tpInsConfig.Text;
					ofdInsConfig.Filter = g.Filter(".ic");
					ofdInsConfig.InitialDirectory = G.diData.FullName;
				}
                if (ofdInsConfig.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                    return;

                file = ofdInsConfig.FileName;
                ofdInsConfig.InitialDirectory = Path.GetDirectoryName(file);
                // The file is passed to the sampler through set_cell_ic before it is opened and
                // audited.
                set_cell_ic(file);

                OpenInsConfigFile(file, true);
			}
			if (sender == btnsiSave)	//save
			{
				// Save and Save As both refresh CurInsConfig first and stop if that fails; a
				// configuration without a file name goes to Save As.
				if (WriteTo_CurInsConfig() == false)
					return;
				
				file = lbInsConfigFile.Text;
                if (string.IsNullOrEmpty(file))
                    btn_siSaveas();
                else
                {
				    BaseClamp.Save(CurInsConfig.Save, file);
                    set_cell_ic(file);
                    AddAudit(Operate.SaveFile2, file);
                }
            }
			if (sender == btnsiSaveas)	//saveas
			{
				if (WriteTo_CurInsConfig() == false)
					return;

				btn_siSaveas ();
            }
            if (sender == btnsiPreview)
            {
                G.Rpt.Preview(instru.User.signGraph,
                    Strs.InstruWin.InsConfig, instru.User.name,
                    Target.Instru, instru.No,
                    new BELRARIA.Report.DocuBegin(ic_DocuBegin),
                    new BELRARIA.Report.DocuPage(ic_DocuPage));
            }
            if (sender == btnsiPrint)
            {
                G.Rpt.Print(instru.User.signGraph,
                    Strs.InstruWin.InsConfig, instru.User.name,
                    Target.Instru, instru.No,
                    new BELRARIA.Report.DocuBegin(ic_DocuBegin),
                    new BELRARIA.Report.DocuPage(ic_DocuPage));
            }
		}

        /// <summary>
        /// match corresponding sample and seq file
        /// </summary>
        /// <param name="file"></param>
        private void set_cell_ic (string file)
        {
            // Without a sampler the file link is skipped.
            if (instru.iSampler != null)
                instru.iSampler.Set_IcFile(file);
        }

		private void btn_siSaveas ()
		{
			if (sfdInsConfig == null)
			{
				sfdInsConfig = new System.Windows.Forms.SaveFileDialog ();
				sfdInsConfig.Title = Strs.Common.Saveas + tpInsConfig.Text;
				sfdInsConfig.Filter = g.Filter(".ic");
				sfdInsConfig.InitialDirectory = G.diData.FullName;
			}
			// Cancelling leaves the file name and caption unchanged; CurInsConfig has already been
			// refreshed by the caller.
			if (sfdInsConfig.ShowDialog () != System.Windows.Forms.DialogResult.OK)
				return;

			string file = sfdInsConfig.FileName;
            sfdInsConfig.InitialDirectory = Path.GetDirectoryName(file);
			lbInsConfigFile.Text = file;
            tpInsConfig.Text = Strs.InstruWin.InsConfig + "[" + Path.GetFileNameWithoutExtension(file) + "]";

			BaseClamp.Save (CurInsConfig.Save, file);
            set_cell_ic(file);
            AddAudit (Operate.SaveFile2, file);
		}
		#endregion //</InsConfig>
	}
}
