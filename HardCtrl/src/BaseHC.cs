using System;
using System.Drawing;
using System.Windows.Forms;

namespace HardCtrl {
	/// <summary>
	/// 主窗口与硬件模块之间的枢纽: the main window hands over its callbacks (Set) and broadcasts its
	/// load, closing and messages to the handlers the plug-ins registered (AppendUnique).
	/// </summary>
	public static class BaseHC {
		private static GetSysHards getSysHards;
		private static GetDlgTNC getDlgTNC;
		private static General_Proc refDlgTNC_Image;
		private static HardCtrl.MainWin_Load onLoad;
		private static General_Proc onClosing;
		private static HardCtrl.MainWin_WndProc onWndProc;

		public static void Set(GetSysHards getSysHards, GetDlgTNC getDlgTNC, General_Proc refDlgTNC_Image) {
			BaseHC.getSysHards = getSysHards;
			BaseHC.getDlgTNC = getDlgTNC;
			BaseHC.refDlgTNC_Image = refDlgTNC_Image;
		}
		/// <summary>The hardware of the system configuration.</summary>
		public static Hard[] SysHards { get { return getSysHards == null ? new Hard[0] : getSysHards(); } }
		/// <summary>Nodes of the open configuration dialog's hardware tree; null when it is not open.</summary>
		public static TreeNodeCollection DlgTNC { get { return getDlgTNC == null ? null : getDlgTNC(); } }
		/// <summary>Refreshes the hardware icons of the open configuration dialog.</summary>
		public static void RefDlgTNC_Image() { if (refDlgTNC_Image != null) refDlgTNC_Image(); }

		public static void AppendUnique(HardCtrl.MainWin_Load handler) {
			if (onLoad == null || Array.IndexOf(onLoad.GetInvocationList(), handler) < 0) onLoad += handler;
		}
		public static void AppendUnique(General_Proc handler) {
			if (onClosing == null || Array.IndexOf(onClosing.GetInvocationList(), handler) < 0) onClosing += handler;
		}
		public static void AppendUnique(HardCtrl.MainWin_WndProc handler) {
			if (onWndProc == null || Array.IndexOf(onWndProc.GetInvocationList(), handler) < 0) onWndProc += handler;
		}

		public static void MainWin_Load(IntPtr handle) { if (onLoad != null) onLoad(handle); }
		public static void MainWin_Closing() { if (onClosing != null) onClosing(); }
		public static void MainWin_WndProc(ref Message m) { if (onWndProc != null) onWndProc(ref m); }
	}

	/// <summary>Status line message of the instrument window.</summary>
	public class MsgStatus {
		public Color color;
		public string message;
		/// <summary>Status bar field / level the message goes to.</summary>
		public int status;
	}

	/// <summary>阀 (marker)</summary>
	public interface IValve { }
	/// <summary>气相色谱仪 (marker)</summary>
	public interface IGc { }
	/// <summary>自动进样器 (marker)</summary>
	public interface IAutoSampler { }
}
