using System;
using System.Text;
using System.Windows.Forms;

namespace HardCtrl {
	/// <summary>
	/// 格式参数菜单: the placeholders of sample-id and file-name formats (e.g. "%u %i", "%N %3n%T").
	/// Clicking an item inserts its placeholder into the text box the menu was shown on; FmtStr fills them in.
	/// A digit after % gives the width of a number, padded with zeros ("%3n" → 007).
	/// </summary>
	public class Cms_ParasFMT : ContextMenuStrip {
		static readonly string[] codes = { "%N", "%I", "%u", "%i", "%n", "%D", "%t", "%T" };
		static readonly string[] descs = {
			SS.ps("仪器名称\0Instrument name"), SS.ps("仪器编号\0Instrument number"), SS.ps("用户名\0User name"),
			SS.ps("进样次数\0Injection number"), SS.ps("样品序号\0Sample number"), SS.ps("日期 yyyyMMdd\0Date yyyyMMdd"),
			SS.ps("时间 HHmmss\0Time HHmmss"), SS.ps("日期时间 yyyyMMddHHmmss\0Date time yyyyMMddHHmmss")
		};

		public Cms_ParasFMT() {
			for (int i = 0; i < codes.Length; i++) {
				ToolStripItem item = Items.Add(codes[i] + "  " + descs[i]);
				item.Tag = codes[i];
			}
		}

		protected override void OnItemClicked(ToolStripItemClickedEventArgs e) {
			base.OnItemClicked(e);
			TextBox tb = SourceControl as TextBox;
			if (tb != null && e.ClickedItem.Tag is string) tb.SelectedText = (string)e.ClickedItem.Tag;
		}

		/// <summary>
		/// Fills the placeholders: %N insName, %I insNo + 1, %u userName, %i injNum, %n sampleNum,
		/// %D date, %t time, %T date and time, %% a percent sign; anything else stays as written.
		/// </summary>
		public string FmtStr(string fmt, int injNum, int sampleNum, int insNo, string insName, string userName) {
			if (string.IsNullOrEmpty(fmt)) return fmt;
			DateTime now = DateTime.Now;
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < fmt.Length; i++) {
				if (fmt[i] != '%') { sb.Append(fmt[i]); continue; }
				int j = i + 1, width = 0;
				while (j < fmt.Length && char.IsDigit(fmt[j])) width = width * 10 + (fmt[j++] - '0');
				if (j >= fmt.Length) { sb.Append(fmt, i, j - i); break; }
				string num = "D" + width;
				switch (fmt[j]) {
					case 'N': sb.Append(insName); break;
					case 'I': sb.Append((insNo + 1).ToString(num)); break;
					case 'u': sb.Append(userName); break;
					case 'i': sb.Append(injNum.ToString(num)); break;
					case 'n': sb.Append(sampleNum.ToString(num)); break;
					case 'D': sb.Append(now.ToString("yyyyMMdd")); break;
					case 't': sb.Append(now.ToString("HHmmss")); break;
					case 'T': sb.Append(now.ToString("yyyyMMddHHmmss")); break;
					case '%': sb.Append('%'); break;
					default: sb.Append(fmt, i, j - i + 1); break;
				}
				i = j;
			}
			return sb.ToString();
		}
	}
}
