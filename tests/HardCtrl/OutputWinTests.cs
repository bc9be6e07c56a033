/*
 * Checks the output window that g keeps: debug lines show only for styles listed in g.opStyles,
 * and frames sent to a USB box appear under its own style. Each test swaps g.opStyles, runs its
 * body on an STA thread through FilterTests.RunUi, and restores the styles afterwards.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using HardCtrl;
using Xunit;

namespace Tests.HardCtrl {
	[Collection("WinForms")]
	public class OutputWinTests {
		[Fact]
		public void OutputWindow_ShowsListedStylesOnly() {
			OutputStyle[] saved = g.opStyles;
			FilterTests.RunUi(() => {
				// a window left by another test belongs to that test's UI thread: start with a new one
				typeof(g).GetField("winOutput", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
				g.opStyles = new OutputStyle[0];
				g.Append(ref g.opStyles, OutputStyle.Hard_Pump, true);     // as -hard:pump does
				g.ShowOutputWin();
				g.DebugLine(OutputStyle.Hard_Pump, true, "PUMP> 01 02");
				// DebugText is expected to join its text onto the pump line above it.
				g.DebugText(OutputStyle.Hard_Pump, false, " +AB");
				// Hard_Dtcr is not listed, so this line must not appear.
				g.DebugLine(OutputStyle.Hard_Dtcr, false, "DTCR< 03");
				g.DebugLine(OutputStyle.Hard_Pump, false, "PUMP< 04");
				Application.DoEvents();

				Form win = Application.OpenForms.OfType<OutputWin>().Last();
				string[] lines = win.Controls.OfType<RichTextBox>().Single().Lines;
				// Only the two pump lines appear; each starts with a prefix, so only their ends
				// are compared.
				Assert.Equal(2, lines.Length);
				Assert.EndsWith(" PUMP> 01 02 +AB", lines[0]);
				Assert.EndsWith(" PUMP< 04", lines[1]);
				win.Close();                    // closing only hides it
				Assert.False(win.IsDisposed);
			});
			g.opStyles = saved;
		}

		[Fact]
		public void OutputWindow_ShowsTheUsbBoxFrames() {
			OutputStyle[] saved = g.opStyles;
			string file = Path.GetTempFileName();
			// A small signal file with a header and three samples, named through SIUSBXP_SIGNAL.
			File.WriteAllText(file, "Time[sec]\tSignal[mV]\n0\t1\n0.1\t2\n0.2\t3\n");
			Environment.SetEnvironmentVariable("SIUSBXP_SIGNAL", file);     // the box plugged in
			FilterTests.RunUi(() => {
				typeof(g).GetField("winOutput", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
				g.opStyles = new OutputStyle[0];
				g.Append(ref g.opStyles, OutputStyle.Hard_UsbLink1, true);     // as -hard:usblink1 does
				g.ShowOutputWin();
				RichTextBox rtb = Application.OpenForms.OfType<OutputWin>().Last().Controls.OfType<RichTextBox>().Single();
				var hard = new global::CyraNex.CyraNexHard(0);
				try {
					hard.product = "CNX-0001";      // linked, as in its setup dialog: range and frequency go out
					// Pumps messages for up to 20 s, until a frame starting with A5 shows.
					for (DateTime end = DateTime.Now.AddSeconds(20); !rtb.Text.Contains("[VI2010] A5 ") && DateTime.Now < end; System.Threading.Thread.Sleep(20))
						Application.DoEvents();
					// The first line must hold the frame sent as soon as the product is set.
					Assert.Contains("[VI2010] 53 C4 09 1E 00 00 00 00 00 00 ", rtb.Lines[0]);
					Assert.Contains("[VI2010] A5 1E ", rtb.Text);
				}
				finally { hard.product = ""; }
			});
			// Clears the variable and deletes the file only after the UI thread has finished.
			Environment.SetEnvironmentVariable("SIUSBXP_SIGNAL", null);
			File.Delete(file);
			g.opStyles = saved;
		}
	}
}
