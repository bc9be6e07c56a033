using System;

namespace HardCtrl {
	/// <summary>
	/// 双语字符串: every text is "中文\0English"; ps picks the half of the current language
	/// (g.Lang 0 Chinese, 1 English). A text without \0 is the same in both languages.
	/// </summary>
	public class SS {
		public static string ps(string s) {
			string[] ss = s.Split('\0');
			return ss[Math.Min((int)g.Lang, ss.Length - 1)];
		}
		/// <summary>One text per edition (g.Edition), the last serving the higher editions, then ps.</summary>
		protected static string pps(string[] strs) {
			return ps(strs[(int)Math.Min(g.Edition, (uint)(strs.Length - 1))]);
		}
	}

	/// <summary>
	/// 公用文本 of the hardware framework (filters, dialogs); MyText adds the plug-ins' texts.
	/// </summary>
	public class Text : SS {
		public string OK = ps("确定\0OK");
		public string Cancel = ps("取消\0Cancel");
		public string Apply = ps("应用\0Apply");
		public string Close = ps("关闭\0Close");
		public string Clear = ps("清除\0Clear");
		public string Output = ps("输出\0Output");

		public string Filter = ps("滤波\0Filter");
		public string None = ps("无\0None");
		public string Smooth = ps("平滑\0Smooth");
		public string Hamming = ps("海明窗\0Hamming");
		public string Wa = ps("通带截止频率 \0Pass band edge ");
		public string Wb = ps("阻带起始频率 \0Stop band edge ");
		public string WinWidth = ps("窗口宽度\0Window width");
		public string AmResp = ps("幅度响应\0Amplitude response");
		public string NormalFreq = ps("归一化频率\0Normalized frequency");
		public string HamExp = ps("海明窗低通滤波: 频率为相对频率(0, 1), 1 对应采样频率的一半。Wa 以下的信号通过, Wb 以上的信号被滤除, 要求 Wa < Wb; Wb - Wa 越小, 窗口越宽, 滤波越陡, 延迟也越长。\0Hamming-window low-pass filter: frequencies are relative (0, 1), 1 being half the sampling frequency. Signals below Wa pass, signals above Wb are removed; Wa < Wb. The closer Wa and Wb, the wider the window, the steeper the filter and the longer its delay.");
	}
}
