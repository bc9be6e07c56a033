using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

namespace SysVI
{
	//读写二进制流的回调
	public delegate void ReadB(BinaryReader br);
	public delegate void WriteB(BinaryWriter bw);

	/// <summary>
	/// 文件与数组的公用函数。Load/Save hand a binary stream of the whole file to the caller's
	/// reader/writer; the file holds exactly what the writer wrote (the audit log, N2000 .dat and
	/// other raw files are read through Load as well).
	/// </summary>
	public static class BaseClamp
	{
		/// <summary>
		/// Reads file through rb. Anything the reader throws (missing or short file, bad content)
		/// refuses the file: false is returned, and when captions are given the error is shown in
		/// a message box titled captions[0], with captions[1..] as the first lines of the text.
		/// </summary>
		public static bool Load(ReadB rb, string file, params string[] captions)
		{
			try
			{
				using (FileStream fs = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.Read))
				using (BinaryReader br = new BinaryReader(fs))
					rb(br);
				return true;
			}
			catch (Exception e)
			{
				if (captions != null && captions.Length > 0)
				{
					string text = "";
					for (int i = 1; i < captions.Length; i++) text += captions[i] + "\n";
					MessageBox.Show(text + file + "\n" + e.Message, captions[0], MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				return false;
			}
		}

		/// <summary>
		/// Writes file through wb. The content is built in memory first, so a writer that throws
		/// leaves an existing file untouched; the error is shown and false returned.
		/// </summary>
		public static bool Save(WriteB wb, string file)
		{
			try
			{
				using (MemoryStream ms = new MemoryStream())
				{
					BinaryWriter bw = new BinaryWriter(ms);
					wb(bw);
					bw.Flush();
					File.WriteAllBytes(file, ms.ToArray());
				}
				return true;
			}
			catch (Exception e)
			{
				MessageBox.Show(file + "\n" + e.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
		}

		//追加；unique 时已有的元素不再加入
		public static void Append<T>(ref T[] array, T[] items, bool unique)
		{
			if (array == null) array = new T[0];
			if (items == null) return;
			foreach (T item in items)
			{
				if (unique && Array.IndexOf(array, item) >= 0) continue;
				Array.Resize(ref array, array.Length + 1);
				array[array.Length - 1] = item;
			}
		}

		//删除第一个相等的元素
		public static void Remove<T>(ref T[] array, T item)
		{
			int i = Array.IndexOf(array, item);
			if (i < 0) return;
			for (int j = i; j < array.Length - 1; j++) array[j] = array[j + 1];
			Array.Resize(ref array, array.Length - 1);
		}

		/// <summary>
		/// Element count read from a stream; a negative count, or one larger than the bytes left,
		/// means a damaged file and throws instead of allocating.
		/// </summary>
		internal static int ReadCount(BinaryReader br)
		{
			int count = br.ReadInt32();
			Stream s = br.BaseStream;
			if (count < 0 || (s.CanSeek && count > s.Length - s.Position))
				throw new InvalidDataException();
			return count;
		}

		[DllImport("user32.dll")]
		private static extern IntPtr PostMessage(IntPtr hwnd, int wMsg, IntPtr wParam, IntPtr lParam);

		/// <summary>
		/// Posts msg to the window hwnd. user32 is missing under Mono; there the message is handed
		/// to the control's WndProc on its own thread (the Mono way).
		/// </summary>
		internal static void Post(IntPtr hwnd, int msg)
		{
			if (hwnd == IntPtr.Zero) return;
			try { PostMessage(hwnd, msg, IntPtr.Zero, IntPtr.Zero); return; }
			catch (DllNotFoundException) { }
			catch (EntryPointNotFoundException) { }
			Control c = Control.FromHandle(hwnd);
			if (c == null || c.IsDisposed) return;
			MethodInfo wp = typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic);
			c.BeginInvoke(new MethodInvoker(delegate
			{
				Message m = Message.Create(hwnd, msg, IntPtr.Zero, IntPtr.Zero);
				wp.Invoke(c, new object[] { m });
			}));
		}
	}

	public static class md5
	{
		/// <summary>
		/// MD5 digest of data as hex text, upper case when upper is set (the audit log stores it
		/// after each block and compares it on reading).
		/// </summary>
		public static string Encrypt(byte[] data, bool upper)
		{
			using (MD5 h = MD5.Create())
			{
				StringBuilder sb = new StringBuilder();
				foreach (byte b in h.ComputeHash(data)) sb.Append(b.ToString(upper ? "X2" : "x2"));
				return sb.ToString();
			}
		}
	}

	//后台处理结束时发给窗口的消息
	public enum MyMessage { ProcessComplete = 0x8000, ProcessCancel = 0x8001 }

	/// <summary>
	/// Texts the library shows. The program fills them in its language (Str_Sys.cs); the English
	/// defaults stand until then.
	/// </summary>
	public static class strs
	{
		public static string ChooseIndependentRange = "Please Choose Independent Range!";
		public static string Integ = "Integration";
		public static string System = "System";
		public static string KeyOutDate = "Lock out of date!\nCalculate exception!";
		public static string KeyVersion = "Lock version:";
		public static string Total = "Total";
		public static string CusCalcu = "Custom Calcu.";
		public static string GblDtecDelay = "Detector Delay";
		public static string GblPeakWidth = "Global Min. Peak Width";
		public static string GblThreshold = "Global Min. Threshold";
		public static string PkDtecNeg = "Detect Neg.";
		public static string BlTgntAreaF = "Tangent Area F";
		public static string BlTgntSlopeF = "Tangent Slope F";
		public static string PkAddPositive = "Add Positive";
		public static string PkAddNegtive = "Add Negative";
		public static string PkSeperate = "Seperate Peak";
		public static string PkCut = "Delete Peak";
		public static string PkWidth = "Min Peak Width";
		public static string PkThreshold = "Min Peak Threshold";
		public static string PkHalfWidth = "Min Half Width";
		public static string PkArea = "Min Area";
		public static string PkVale = "Move Vale";
		public static string PkSolventPeak = "Solvent Peak";
		public static string PkFlowMarker = "Flow Marker";
		public static string PkGroupAdd = "Add Group";
		public static string BlValley = "Valley";
		public static string BlTogether = "Together";
		public static string BlForwHorz = "Forw. Horz.";
		public static string BlBackHorz = "Back. Horz.";
		public static string BlFrontTgnt = "Front Tangent";
		public static string BlTailTgnt = "Tail Tangent";
		public static string EvlNoise = "Noise";
		public static string EvlDrift = "Drift";
		public static string Modify = "Modify - ";
		public static string Add = "Add - ";
		public static string IsProcessing = "Is processing, please wait...";
	}
}
