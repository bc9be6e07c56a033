/*
 * Draws a solvent bottle outline whose body is filled from the bottom in proportion to the
 * current-to-total solvent ratio, with optional name, volume and flow labels. set must run first
 * to supply the solvent row and display flags, since the fill and text read them. OnSizeChanged
 * then builds the outline points from Left, Top, Width and Height and forces the fill rectangle to
 * be recomputed. OnPaint draws the outline and fill, recomputing the fill only when the ratio has
 * changed, then draws the text.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using log4net;

using HardCtrl;
using GeneralCtrls;

namespace DalroLor {
    public class SolventPB {
        SolvRow sr;
        PumpData pd;
        PointF pt00 = new PointF(0, 10), pt01 = new PointF(10, 0);
        LinearGradientBrush lgb0;
        RectangleF rc0;
        public int Left { get { return left; } set { left = value; } }
        public int Top { get { return top; } set { top = value; } }
        public int Width { get { return width; } set { width = value; } }
        public int Height { get { return height; } set { height = value; } }
        /// <summary>
        /// One pixel above the horizontal centre of the bottle's top edge.
        /// </summary>
        public PointF OUT { get { return new PointF(Left + Width / 2, Top - 1); } }
        private int left, top, width, height;
        /// <summary>
        /// Last ratio used for the fill; starting at -1 makes the first unforced comparison differ.
        /// </summary>
        float solvF = -1f;
        protected PointF[] pts = new PointF[10];
        PointF[] pts2 = new PointF[10];

        public void set(SolvRow solvRow, PumpData pumpData) {
            sr = solvRow; pd = pumpData;
            lgb0 = new LinearGradientBrush(pt00, pt01, sr.color, Color.LightGray);
        }
        public void OnSizeChanged() {
            // With Width 100 and Height 100: mouth x 30..70 at y 0, neck x 38..62 from y 5 to 18,
            // body x 6..94 from y 38 to 96, before the Left/Top offset.
            float h1 = 0.58f * Height;
            float w = Width, w2 = w / 2;
            float pad = 0.2f * w;
            pts[0].X = w2 - pad; pts[0].Y = 0;
            pts[9].X = w2 + pad; pts[9].Y = 0;
            float y0 = pts[0].Y, dy = 0.05f * Height;
            float pad2 = 0.12f * w;
            pts[1].X = w2 - pad2; pts[1].Y = y0 + dy;
            pts[8].X = w2 + pad2; pts[8].Y = y0 + dy;
            y0 = pts[1].Y; dy = 0.13f * Height;
            pts[2].X = w2 - pad2; pts[2].Y = y0 + dy;
            pts[7].X = w2 + pad2; pts[7].Y = y0 + dy;
            dy = 0.33f * Height;
            float pad3 = 0.44f * w;
            pts[3].X = w2 - pad3; pts[3].Y = y0 + dy;
            float y3 = pts[3].Y;
            pts[6].X = w2 + pad3;
            pts[6].Y = y0 + dy;
            dy = h1;
            pts[4].X = w2 - pad3; pts[4].Y = y3 + dy;
            pts[5].X = w2 + pad3; pts[5].Y = y3 + dy;
            for (int k = 0; k < pts.Length; k++) {
                pts[k].X += Left;
                pts[k].Y += Top;
            }
            // Copy shifted one pixel right, and the bottom corners one pixel down, drawn in light
            // gray as a highlight edge.
            for (int k = 0; k < pts2.Length; k++) {
                pts2[k].X = pts[k].X + 1;
                pts2[k].Y = pts[k].Y;
            }
            pts2[4].Y += 1;
            pts2[5].Y += 1;
            // Geometry changed, so the rectangle is rebuilt even if the ratio is the same.
            set_solv(true);
        }
        private void set_solv(bool must) {
            float sc = sr.current / sr.total;
            if (!must && sc == solvF) return;
            // Fill area is the body inset 2 pixels on each side and at the bottom.
            rc0.X = pts[3].X + 2; rc0.Y = pts[3].Y;
            rc0.Width = pts[6].X - pts[3].X - 4;
            rc0.Height = pts[4].Y - pts[3].Y - 2;

            // Example: inner height 56 and ratio 0.75 give dh 14, so the fill is 42 tall and
            // starts 14 lower.
            float dh = (1 - sc) * rc0.Height;
            rc0.Y += dh;
            rc0.Height -= dh;

            PointF p0, p1;
            p0 = new PointF();
            p1 = new PointF();
            p0.X = rc0.Left;
            p1.X = rc0.Right + 1;
            p0.Y = p1.Y = rc0.Bottom;
            // The brush runs left to right along the fill's bottom edge and is recreated only when
            // those endpoints move.
            if (p0 != pt00 || p1 != pt01)
                lgb0 = new LinearGradientBrush(p0, p1, sr.color, Color.LightGray);
            pt00 = p0; pt01 = p1;

            solvF = sc;
        }

        public void OnPaint(PaintEventArgs e) {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.DrawLines(Pens.DimGray, pts);
            g.DrawLines(Pens.LightGray, pts2);

            set_solv(false);
            g.FillRectangle(lgb0, rc0);

            if (sr == null) return;
            String txt;

            if (pd.shSolvName || pd.shSolvVolumn) {
                txt = pd.shSolvName ? sr.name : "";
                if (pd.shSolvVolumn)
                    txt += (txt != "" ? "\n" : "") + sr.current + "/\n" + sr.total + " " + sr.uVolumn;
                float xx;
                float yy;
                xx = Left + Width / 2f;
                yy = (pts[3].Y + pts[4].Y) * 0.5f;
                CtrlPanel.DrawTxt(g, txt, xx, yy, StringAlignment.Center,
                    Color.Black);
            }
            if (pd.shSolvFlow) {
                txt = sr.flow.ToString("0.000") + "\n" + sr.uFlow;

                // Flow is right-aligned at the body's right edge, at neck height.
                CtrlPanel.DrawTxt(g, txt, pts[6].X, pts[8].Y,
                    StringAlignment.Far, Color.Black);
            }
        }
    }
}
