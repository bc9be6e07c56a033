/*
 * Declares callback types for injection, stop, frequency change, enable state and data, and the
 * IChannel contract: display text, callback wiring, signal settings and buffer clearing.
 */
using System;
using System.Drawing;

namespace HardCtrl {
	public delegate bool AnalyseInject(params int[] chnlNs);
	public delegate void AnalyseStop(params int[] chnlNs);
	public delegate void ChgFreq(int insCtrlN, float freq);
	public delegate void CtrlsEnabled(bool enabled);
	public delegate void GetData(int insCtrlN, float[] values);

	public interface IChannel {
		void set_strs(Color color, params string[] strs);
		void Set(int insCtrlN, ChgFreq onChgFreq, GetData onGetData, AnalyseInject onAnalyseInject, AnalyseStop onAnalyseStop, CtrlsEnabled onInjectEnabled, AnalyseStop onRestart);

		SignalUnit SigUnit { get; }
		int FilterNo { get; set; }
		string CpFile { get; set; }
		TimeSpan RunTime { get; set; }

		Smooth Smoo { get; set; }
		Hamming Hamm { get; set; }
		void ClearBuffer();
	}
}
