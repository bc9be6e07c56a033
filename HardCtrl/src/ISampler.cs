/*
 * Lists what a sampler offers the host: injection counter, display text, configuration file,
 * callback wiring, commands, sequence editing, print preview, format strings, ending a run,
 * injection and stream persistence.
 */
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace HardCtrl {
	public interface ISampler {
		int Counter { get; }
		void set_strs(byte i, Color color, params string[] strs);
		void Set_IcFile(string file);
		void StartAnimation();

		void Set(ChooseSampleRow onChooseSampleRow, AnalyseInject onAnalyseInject, AnalyseStop onAnalyseStop, CtrlsEnabled onInjectEnabled);
		void General_Proc(string command);
		bool FinishEdit();

		DataGridView PreviewPrintList { get; }
		string[] PreviewPrintExcepts { get; }
		string Fmt_STR(string fmt, int insNo, string insName, string userName);
		void EndOrAbort();
		bool AnalyseInject(params int[] chnlNs);
		void WriteMemory(BinaryWriter bw);
		void ReadStream(BinaryReader br);
	}
}
