/*
 * Builds and paints a square valve widget with four inlet pipes and one outlet, scaled from its
 * Left, Top, Width and Height. set must supply the owning panel, the control and the pump data.
 * OnSizeChanged must run whenever the bounds change, since it fills the paths, rectangles, brushes
 * and connection points that OnPaint reads. OnPaint refreshes the inlet percentages from the
 * control and draws the frame, the four corner blades and the pipe lines; when the pump data asks
 * for it, it also labels each corner with its percentage. INs and OUT expose the pipe end points
 * so outside code can connect to them.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using HardCtrl;

namespace DalroLor
{
    public class ValvePB
    {
        /// <summary>
        /// Inlet end points, pushed 3 px outside the widget edge, and null until OnSizeChanged has
        /// run. Index 0 is top-right (pointing up), 1 is top-left and 2 is bottom-left (pointing
        /// left), and 3 is bottom-right (pointing down).
        /// </summary>
        public PointF[] INs = null;
        /// <summary>
        /// Outlet end point, 3 px right of the widget's right edge at its vertical middle.
        /// </summary>
        public PointF OUT;

        CtrlPanel parent;
        PumpData pd;
        protected HardCtrl.Ctrl ctrl;
        /// <summary>
        /// Per-inlet percentages read from the control on each paint; OnPaint labels at most four
        /// of them.
        /// </summary>
        protected float[] percents;

        /// <summary>
        /// Pipe end points on the widget border, before the 3 px outward shift that INs gets.
        /// </summary>
        PointF[] ptIns = new PointF[4];
        PointF ptOut;
        protected RectangleF rect;
        /// <summary>
        /// gp0 to gp3 each hold one corner blade, made of a long quadrilateral plus a small corner
        /// piece.
        /// </summary>
        GraphicsPath gp0 = new GraphicsPath();
        GraphicsPath gp1 = new GraphicsPath();
        GraphicsPath gp2 = new GraphicsPath();
        GraphicsPath gp3 = new GraphicsPath();
        /// <summary>
        /// Segments along the long sides of all four blades, each kept as its own figure.
        /// </summary>
        GraphicsPath gp4 = new GraphicsPath();
        /// <summary>
        /// Pipe lines from each corner circle to the border, plus one from the centre to the right
        /// edge.
        /// </summary>
        GraphicsPath gp5 = new GraphicsPath();
        Pen pen2 = new Pen(Color.Gray, 2f);
        Pen pen3 = new Pen(Color.LightGray, 3);
        LinearGradientBrush lgb0, lgb1;
        RectangleF rcBE0, rcBE1; // BallEvalve
        /// <summary>
        /// Small circles near the corners, in the order top-left, top-right, bottom-right,
        /// bottom-left; rc4 is the same size and sits at the centre.
        /// </summary>
        RectangleF rc0, rc1, rc2, rc3;
        RectangleF rc4;

        int left;
        int top;
        int width;
        int height;
        public int Left { get { return left; } set { left = value; } }
        public int Top { get { return top; } set { top = value; } }
        public int Width { get { return width; } set { width = value; } }
        public int Height { get { return height; } set { height = value; } }

        /// <summary>
        /// Must be called before the first OnPaint, which calls parent.PipeLine and reads percents
        /// through ctrl.
        /// </summary>
        public void set(CtrlPanel parent, HardCtrl.Ctrl ctrl, PumpData pumpData)
        {
            this.parent = parent;
            this.ctrl = ctrl;
            pd = pumpData;
        }

        /// <summary>
        /// ctrl must be a Valve; otherwise the as-cast gives null and reading percents throws.
        /// </summary>
        protected void updateInfo()
        {
            percents = (ctrl as Valve).percents;
        }

        /// <summary>
        /// Every size is scaled from Width, while Height only places the bottom-side points, so
        /// non-square bounds move the lower shapes without resizing them.
        /// </summary>
        public void OnSizeChanged()
        {
            // Worked example at Width 100: w is 15, h is 36, w1 is 21, d is 10, dx is 2.5 and dx1
            // is 12.5. With Left and Top at 0 and Height 100, the 5% inset makes rect (5, 5, 90,
            // 90).
            float w = Width * 0.15f, h = Width * 0.36f;
            float w1 = h - w, d = Width * 0.1f;
            float dx = (w - d) / 2, dx1 = (w + d) / 2;
            rect = new RectangleF(Left, Top, Width, Height);
            float _offset = rect.Width * 0.05f;
            rect.Inflate(-_offset, -_offset);
            PointF[] pts = new PointF[4];

            #region //左上
            pts[0] = new PointF(rect.Left + w, rect.Top);
            pts[1] = new PointF(rect.Left + h, rect.Top + w1);
            pts[2] = new PointF(rect.Left + w1, rect.Top + h);
            pts[3] = new PointF(rect.Left, rect.Top + w);
            lgb0 = new LinearGradientBrush(pts[0], pts[3], Color.LightGray, Color.DimGray);
            // Reset happens only here, clearing the previous layout's segments; the later regions
            // append to gp4.
            gp4.Reset();
            gp4.AddLine(pts[0], pts[3]);
            // CloseFigure between lines stops DrawPath from joining one segment's end to the next
            // one's start.
            gp4.CloseFigure();
            gp4.AddLine(pts[1], pts[2]);
            gp0.Reset();
            gp0.AddPolygon(pts);
            gp0.CloseFigure();
            // The second polygon in the same path is a small quadrilateral in the very corner,
            // filled together with the blade.
            pts[0] = new PointF(rect.Left + dx1, rect.Top + dx);
            pts[1] = new PointF(rect.Left + d, rect.Top);
            pts[2] = new PointF(rect.Left, rect.Top + d);
            pts[3] = new PointF(rect.Left + dx, rect.Top + dx1);
            gp0.AddPolygon(pts);
            #endregion

            #region //右上
            pts[0] = new PointF(rect.Right - w, rect.Top);
            pts[1] = new PointF(rect.Right, rect.Top + w);
            pts[2] = new PointF(rect.Right - w1, rect.Top + h);
            pts[3] = new PointF(rect.Right - h, rect.Top + w1);
            lgb1 = new LinearGradientBrush(pts[1], pts[0], Color.LightGray, Color.DimGray);
            gp4.CloseFigure();
            gp4.AddLine(pts[0], pts[1]);
            gp4.CloseFigure();
            gp4.AddLine(pts[2], pts[3]);
            gp1.Reset();
            gp1.AddPolygon(pts);
            gp1.CloseFigure();
            pts[0] = new PointF(rect.Right - d, rect.Top);
            pts[1] = new PointF(rect.Right, rect.Top + d);
            pts[2] = new PointF(rect.Right - dx, rect.Top + dx1);
            pts[3] = new PointF(rect.Right - dx1, rect.Top + dx);
            gp1.AddPolygon(pts);
            #endregion

            #region //右下
            pts[0] = new PointF(rect.Right, rect.Bottom - w);
            pts[1] = new PointF(rect.Right - w, rect.Bottom);
            pts[2] = new PointF(rect.Right - h, rect.Bottom - w1);
            pts[3] = new PointF(rect.Right - w1, rect.Bottom - h);
            gp4.CloseFigure();
            gp4.AddLine(pts[0], pts[1]);
            gp4.CloseFigure();
            gp4.AddLine(pts[2], pts[3]);

            gp2.Reset();
            gp2.AddPolygon(pts);
            gp2.CloseFigure();
            pts[0] = new PointF(rect.Right - dx, rect.Bottom - dx1);
            pts[1] = new PointF(rect.Right, rect.Bottom - d);
            pts[2] = new PointF(rect.Right - d, rect.Bottom);
            pts[3] = new PointF(rect.Right - dx1, rect.Bottom - dx);
            gp2.AddPolygon(pts);
            #endregion

            #region //左下
            pts[0] = new PointF(rect.Left, rect.Bottom - w);
            pts[1] = new PointF(rect.Left + w1, rect.Bottom - h);
            pts[2] = new PointF(rect.Left + h, rect.Bottom - w1);
            pts[3] = new PointF(rect.Left + w, rect.Bottom);
            gp4.CloseFigure();
            gp4.AddLine(pts[0], pts[3]);
            gp4.CloseFigure();
            gp4.AddLine(pts[1], pts[2]);

            gp3.Reset();
            gp3.AddPolygon(pts);
            gp3.CloseFigure();
            pts[0] = new PointF(rect.Left, rect.Bottom - d);
            pts[1] = new PointF(rect.Left + dx, rect.Bottom - dx1);
            pts[2] = new PointF(rect.Left + dx1, rect.Bottom - dx);
            pts[3] = new PointF(rect.Left + d, rect.Bottom);
            gp3.AddPolygon(pts);
            #endregion

            #region  //蝶阀球芯
            // Inner square and circle, inset by 10% and 18% of the rect width. At a rect width of
            // 90 they become (14, 14, 72, 72) and (21.2, 21.2, 55.6, 55.6).
            rcBE0 = rcBE1 = rect;
            _offset = rect.Width * 0.1f;
            rcBE0.Inflate(-_offset, -_offset);
            _offset = rect.Width * 0.18f;
            rcBE1.Inflate(-_offset, -_offset);
            #endregion

            #region //选择圆圈
            float _dw, _dw2;

            // _dw is the inset from rect to each corner circle and _dw2 is the circle diameter. At
            // Width 100 these are 25.5 and 10.5, which puts rc0 at (30.5, 30.5) and rc1 at x 59.
            _dw = (w + h) / 2;//中间宽度
            _dw2 = h - _dw;
            rc0.X = rc3.X = rect.Left + _dw;
            rc1.X = rc2.X = rect.Right - _dw - _dw2;

            rc0.Y = rc1.Y = rect.Top + _dw;
            rc2.Y = rc3.Y = rect.Bottom - _dw - _dw2;

            rc0.Width = rc1.Width = rc2.Width = rc3.Width = rc4.Width =
                rc0.Height = rc1.Height = rc2.Height = rc3.Height = rc4.Height = _dw2;

            // Adding half the diameter moves each circle's top-left corner to its centre; in the
            // example rc1's centre is (64.25, 35.75).
            float _dw3 = _dw2 / 2;
            pts = new PointF[4];
            pts[0] = rc1.Location;
            pts[1] = rc0.Location;
            pts[2] = rc3.Location;
            pts[3] = rc2.Location;
            for (int i = 0; i < pts.Length; i++) { pts[i].X += _dw3; pts[i].Y += _dw3; }

            // The clone keeps the circle centres in pts while one coordinate of each copy snaps to
            // the border: 0 goes up to Top, 1 and 2 go left to Left, and 3 goes down to the
            // bottom.
            ptIns = (PointF[])pts.Clone();
            ptIns[0].Y = Top;
            ptIns[1].X = Left;
            ptIns[2].X = Left;
            ptIns[3].Y = Top + Height;
            //管道路径
            gp5.Reset();
            // Each pipe gets its own figure so the lines are not joined to one another.
            for (int i = 0; i < pts.Length; i++)
            {
                gp5.CloseFigure();
                gp5.AddLine(pts[i], ptIns[i]);
            }

            //出口
            PointF ptCentre = new PointF();
            PointF ptOut_p2 = new PointF();

            // The outlet runs from the widget centre to its right edge, and rc4 is centred on that
            // middle point.
            ptOut_p2.X = ptOut.X = Left + Width;
            ptCentre.X = Left + Width * 0.5f;
            ptOut.Y = ptOut_p2.Y = ptCentre.Y = Top + Height * 0.5f;
            rc4.X = ptCentre.X - _dw3;
            rc4.Y = ptCentre.Y - _dw3;

            gp5.CloseFigure();
            gp5.AddLine(ptCentre, ptOut_p2);
            #endregion

            //储存入口出口坐标
            INs = (PointF[])ptIns.Clone();
            // Shifts each connection point 3 px outward along its pipe, for example moving INs[0]
            // from y 0 to y -3.
            float x = 3;
            INs[0].Y -= x;
            INs[1].X -= x;
            INs[2].X -= x;
            INs[3].Y += x;
            OUT.X = ptOut.X + x;
            OUT.Y = ptOut.Y;
        }

        /// <summary>
        /// Relies on OnSizeChanged having run; before that the paths are empty and the rectangles
        /// have zero size.
        /// </summary>
        public void OnPaint(PaintEventArgs e)
        {
            updateInfo();

            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;

            // Circles and the inner square are drawn first, so the blades filled next paint over
            // any overlap, and the blade edges and pipes are drawn on top of both.
            g.DrawEllipse(Pens.Gray, rc0);
            g.DrawEllipse(Pens.Gray, rc1);
            g.DrawEllipse(Pens.Gray, rc2);
            g.DrawEllipse(Pens.Gray, rc3);
            g.DrawEllipse(Pens.LightGray, rc4);
            RectangleF rcA = rcBE0;
            g.DrawRectangles(pen2, new RectangleF[] { rcA });
            g.DrawEllipse(Pens.Gray, rcBE1);

            {
                #region //显示 阀门旋转
                g.FillPath(lgb0, gp0);
                g.FillPath(lgb1, gp1);
                // Opposite corners share a brush: gp0 and gp2 use lgb0, and gp1 and gp3 use lgb1.
                g.FillPath(lgb0, gp2);
                g.FillPath(lgb1, gp3);
                #endregion
            }
            g.DrawPath(Pens.Gray, gp4);
            // Pipe drawing is handed to the owning panel.
            parent.PipeLine(g, true, gp5);

            // Without percentages or pump data the drawing is shown and the labels are skipped.
            if (percents == null || pd == null)
                return;

            if (pd.shValve)
            {
                for (int i = 0; i < percents.Length && i < 4; i++)
                {
                    float px = 0, py = 0;
                    StringAlignment align = StringAlignment.Near;

                    // Right-hand corners (0 top-right, 3 bottom-right) place far-aligned text at
                    // rect.Right, with index 0 moved 5 px further right; left-hand corners start 5
                    // px left of rect.
                    if (i == 0 || i == 3)
                    {
                        px = rect.Right;
                        if (i == 0) px += 5;
                        align = StringAlignment.Far;
                    }
                    else
                        px = rect.Left - 5;

                    // Top labels start at rect.Top, and bottom labels start 15 px above
                    // rect.Bottom.
                    if (i == 0 || i == 1)
                        py = rect.Top;
                    else
                        py = rect.Bottom - 15;

                    CtrlPanel.DrawTxt(g, percents[i].ToString() + "%", px, py, align, Color.Black);
                }
            }
        }

        /// <summary>
        /// Empty hooks with no base behaviour; OnPaint does not call either of them.
        /// </summary>
        protected virtual void PipeLine(Graphics g, bool back, GraphicsPath gp)
        {
        }

        protected virtual void DrawText(Graphics g)
        {
        }
    }
}
