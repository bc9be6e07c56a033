/*
 * Checks core HardCtrl pieces without hardware: how a Hard opens and closes as its controls do and
 * round-trips them through Save and Load, placeholder filling in Cms_ParasFMT, and the coordinate
 * mapping of frameDis.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using HardCtrl;
using Xunit;

namespace Tests.HardCtrl {
	public class FrameworkTests {
		class TestHard : Hard {
			public List<bool> opened = new List<bool>();
			/// <summary>
			/// Two controls and an InstruWin override that only records calls, so the test sees
			/// when the Hard itself opens and closes.
			/// </summary>
			public TestHard() { ctrls = new Ctrl[] { new Ctrl(this, "P1"), new Ctrl(this, "D1") }; }
			public override void InstruWin(bool open) { opened.Add(open); }
		}

		[Fact]
		public void Hard_OpensWithFirstControlInUse_ClosesWithLast_SavesAndLoads() {
			var h = new TestHard();
			Assert.Same(h.ctrls, h.nctrls);
			h.ctrls[0].InstruWin(true); h.ctrls[1].InstruWin(true); h.ctrls[1].InstruWin(true);
			h.ctrls[0].InstruWin(false);
			// Opening a second control or reopening one does not reopen the Hard, and closing the
			// first leaves it open while the second is in use.
			Assert.Equal(new[] { true }, h.opened);
			Assert.True(h.ctrls[1].IsInsUsing);
			// A single close of the second control closes the Hard, although it was opened twice.
			h.ctrls[1].InstruWin(false);
			Assert.Equal(new[] { true, false }, h.opened);

			h.ctrls[1].Name = "DAD"; h.ctrls[1].insNo = 2;
			var ms = new MemoryStream();
			h.Save(new BinaryWriter(ms));
			var h2 = new TestHard();
			ms.Position = 0; h2.Load(new BinaryReader(ms));
			Assert.Equal("DAD", h2.ctrls[1].Name);
			Assert.Equal(2, h2.ctrls[1].insNo);
			// The control left unchanged before saving is expected to load with insNo −1.
			Assert.Equal(-1, h2.ctrls[0].insNo);
		}

		[Fact]
		public void FmtStr_FillsPlaceholders() {
			var cms = new Cms_ParasFMT();
			// The unknown %x passes through unchanged and %% gives a single %.
			Assert.Equal("LC1 007 u:ann i2 #3 %x 50%", cms.FmtStr("%N %3n u:%u i%i #%I %x 50%%", 2, 7, 2, "LC1", "ann"));
			Assert.Matches(@"^S\d{14}$", cms.FmtStr("S%T", 1, 1, 0, "", ""));
		}

		[Fact]
		public void FrameDis_MapsLogicalToScreenAndBack() {
			var dis = new frameDis { disLg = new DisLg { xFrom = 0, xTo = 10, yFrom = -5, yTo = 5, zFrom = 0, zTo = 100 }, frmRC = new Rectangle(10, 20, 200, 100) };
			// Scale factors in pixels per logical unit; the expected points work out to 20 px per
			// x unit and 10 px per y unit.
			dis.fX = dis.frmRC.Width / dis.disLg.X; dis.fY = dis.frmRC.Height / dis.disLg.Y; dis.fZ = dis.frmRC.Height / dis.disLg.Z;
			// x 2.5 maps to 10 + 2.5 × 20 = 60, and y 0 maps to 20 + (5 − 0) × 10 = 70, with y
			// measured down from yTo.
			Assert.Equal(new PointF(60, 70), dis.lgToScr(new PointF(2.5f, 0)));
			Assert.Equal(new PointF(210, 20), dis.lgToScr(new PointF(10, 100), false));
			Assert.Equal(new PointF(210, 120), dis.lgToScr2(new PointF(20, -50)));
			Assert.Equal(new PointF(2.5f, 0), dis.scrToLg(new Point(60, 70)));
		}
	}
}
