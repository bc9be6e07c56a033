using System;
using System.Drawing;
using System.Windows.Forms;

namespace HardCtrl {
	/// <summary>
	/// 输出窗口: shows the links' traffic (g.DebugLine/DebugText); sent text in blue, received in
	/// green. Closing only hides it, so g keeps the one window.
	/// </summary>
	public class OutputWin : Form {
		private RichTextBox rtbOutput;
		static Text strs = new Text();

		public OutputWin() {
			rtbOutput = new RichTextBox();
			rtbOutput.Dock = DockStyle.Fill;
			rtbOutput.ReadOnly = true;
			rtbOutput.BackColor = Color.White;
			rtbOutput.Font = new Font(FontFamily.GenericMonospace, 9F);
			rtbOutput.WordWrap = false;
			Controls.Add(rtbOutput);
			Text = strs.Output;
			ClientSize = new Size(600, 400);
			StartPosition = FormStartPosition.WindowsDefaultLocation;
			FormClosing += delegate(object sender, FormClosingEventArgs e) {
				if (e.CloseReason != CloseReason.UserClosing) return;
				e.Cancel = true;
				Hide();
			};
		}

		public void ShowWin() {
			Show();
			BringToFront();
		}

		/// <summary>
		/// newLine starts the text on a new line; otherwise it continues the current one.
		/// May be called from the links' threads.
		/// </summary>
		public void Append(bool send, bool newLine, string text) {
			if (InvokeRequired) {
				BeginInvoke(new Action<bool, bool, string>(Append), send, newLine, text);
				return;
			}
			if (newLine && rtbOutput.TextLength > 0) rtbOutput.AppendText("\n");
			rtbOutput.SelectionStart = rtbOutput.TextLength;
			rtbOutput.SelectionLength = 0;
			rtbOutput.SelectionColor = send ? Color.Blue : Color.DarkGreen;
			rtbOutput.AppendText(text);
			rtbOutput.ScrollToCaret();
		}
	}
}
