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
				g.DebugText(OutputStyle.Hard_Pump, false, " +AB");
				g.DebugLine(OutputStyle.Hard_Dtcr, false, "DTCR< 03");
				g.DebugLine(OutputStyle.Hard_Pump, false, "PUMP< 04");
				Application.DoEvents();

				Form win = Application.OpenForms.OfType<OutputWin>().Last();
				string[] lines = win.Controls.OfType<RichTextBox>().Single().Lines;
				Assert.Equal(2, lines.Length);
				Assert.EndsWith(" PUMP> 01 02 +AB", lines[0]);
				Assert.EndsWith(" PUMP< 04", lines[1]);
				win.Close();                    // closing only hides it
				Assert.False(win.IsDisposed);
			});
			g.opStyles = saved;
		}
	}
}
