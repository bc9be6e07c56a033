/*
 * Tests the Smooth and Hamming data filters and their settings dialogs. The filters are fed one
 * block through GetData and their output is collected from OnDataProced. The dialog test runs on
 * its own STA thread, with a timer that acts on each modal dialog once it appears and then closes
 * it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using HardCtrl;
using Xunit;

namespace Tests.HardCtrl {
	[Collection("WinForms")]
	public class FilterTests {
		[Fact]
		public void Smooth_PassesHalfWindowRaw_ThenMovingAverage_InBlocksOfTen() {
			var smooth = new Smooth();               // window 19
			var blocks = new List<float[]>();
			smooth.OnDataProced += d => blocks.Add(d);
			// x = i² mod 7 repeats 0, 1, 4, 2, 2, 4, 1, a non-constant signal, so a wrong window
			// shows in the averages.
			float[] x = Enumerable.Range(0, 60).Select(i => (float)(i * i % 7)).ToArray();
			smooth.GetData(x);

			Assert.All(blocks, b => Assert.Equal(10, b.Length));
			float[] y = blocks.SelectMany(b => b).ToArray();
			// 9 raw samples, samples 10..19 give nothing, then one mean of the last 19 per sample
			Assert.Equal(x.Take(9), y.Take(9));
			// For k from 20 to 40, output 9 + k − 20 must equal the mean of x[k−19] through
			// x[k−1], to three decimals.
			for (int k = 20; k <= 40; k++)
				Assert.Equal(x.Skip(k - 19).Take(19).Average(), y[9 + k - 20], 3);
		}

		[Fact]
		public void Hamming_KeepsLowFrequency_RemovesHighFrequency() {
			var hm = new Hamming();                  // wa 0.001, wb 0.05 → M 136
			Assert.Equal(136, hm.M);
			var y = new List<float>();
			hm.OnDataProced += d => y.AddRange(d);
			// a constant plus an alternating component at the Nyquist frequency
			float[] x = Enumerable.Range(0, hm.M * 4).Select(i => 5f + (i % 2 == 0 ? 1f : -1f)).ToArray();
			hm.GetData(x);

			Assert.Equal(hm.M * 3, y.Count);          // the first block only primes the filter
			// Every value stays within 0.1 of the constant 5: the alternating ±1 is removed and
			// the mean kept.
			Assert.All(y, v => Assert.InRange(v, 4.9f, 5.1f));
		}

		[Fact]
		public void FilterDialogs_OpenAndApply() {
			// The admin flag is set inside for the dialogs and restored afterwards.
			bool admin = g.UsrAdmin;
			RunUi(() => {
				g.UsrAdmin = true;
				var smooth = new Smooth();
				// The Smooth dialog is expected to return Cancel even though Apply stored the new
				// width of 7.
				DialogResult r = WithDialog("SmoothDlg", dlg => {
					var nud = (NumericUpDown)dlg.Controls.Find("nudWinWidth", true)[0];
					Assert.Equal(19, (int)nud.Value);
					nud.Value = 7;
					((Button)dlg.Controls.Find("btnApply", true)[0]).PerformClick();
				}, () => Smooth.ShowDialog(smooth));
				Assert.Equal(DialogResult.Cancel, r);
				Assert.Equal(7, smooth.WinWidth);

				var hm = new Hamming();
				WithDialog("HammingDlg", dlg => {
					((TextBox)dlg.Controls.Find("tbWb", true)[0]).Text = "0.1";
					// Setting wb to 0.1 shows a window width of 68, half the 136 reached at 0.05.
					Assert.Equal("68", dlg.Controls.Find("lbWinWidthV", true)[0].Text);
					((Button)dlg.Controls.Find("btnApply", true)[0]).PerformClick();
				}, () => Hamming.ShowDialog(hm));
				Assert.Equal(0.1f, hm.Wb);
				Assert.Equal(68, hm.M);
			});
			g.UsrAdmin = admin;
		}

		/// <summary>Shows a modal dialog, acts on it once it is up, then closes it.</summary>
		static DialogResult WithDialog(string name, Action<Form> act, Func<DialogResult> show) {
			Exception error = null;
			// This WinForms timer ticks inside the modal loop that show starts, so act runs while
			// the dialog is up.
			var tmr = new Timer { Interval = 100 };
			tmr.Tick += delegate {
				Form dlg = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Name == name && f.Visible);
				if (dlg == null) return;
				tmr.Stop();
				// An exception from act is held and rethrown after show returns, wrapped with the
				// dialog name; the dialog is closed either way.
				try { act(dlg); } catch (Exception e) { error = e; }
				dlg.Close();
			};
			tmr.Start();
			DialogResult r = show();
			tmr.Dispose();
			if (error != null) throw new Exception(name, error);
			return r;
		}

		internal static void RunUi(Action body) {
			Exception error = null;
			var t = new System.Threading.Thread(() => { try { body(); } catch (Exception e) { error = e; } });
			// STA thread so the dialogs and their modal loops run apart from the test runner's
			// thread; the caller waits up to 60 s and rethrows any exception wrapped as UI.
			t.SetApartmentState(System.Threading.ApartmentState.STA);
			t.Start();
			Assert.True(t.Join(60000), "UI test timed out");
			if (error != null) throw new Exception("UI", error);
		}
	}
}
