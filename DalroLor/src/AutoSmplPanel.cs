/*
 * Draws an animated autosampler valve, its syringe, the sample loop, connecting pipes and a status
 * text. OnSizeChanged builds all the geometry from the panel size: the rotor rings, six port
 * points, loop curves, pipes, syringe rectangles and handle polygon. OnPaint depends on the gp4
 * and clr4 arrays that OnSizeChanged creates. Begin starts an injection, and each later paint
 * moves the animation one step through its fill, forward-turn, countdown and turn-back phases,
 * which are held in state, angle and shotF. AutoSmplPanelAISer swaps in a status text built from a
 * different device's status record.
 */
using System;
using System.Drawing;
using HardCtrl;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace DalroLor
{
    /// <summary>
    /// 自动进样器的用于显示的Panel
    /// </summary>
    public class AutoSmplPanel : SmplPPanel
    {
        #region 字段
        /// <summary>
        /// File text copied from the controller on every refresh and drawn at the top left.
        /// </summary>
        protected string fileStr = "";

        /// <summary>
        /// Multi-line status text that updateInfo rebuilds and OnPaint draws right-aligned in red.
        /// </summary>
        protected string str = "";
        /// <summary>
        /// 记载vialerror信息
        /// </summary>
        public string vestr = "";

        /// <summary>
        /// Animation phase: 0 idle, 1 syringe emptying, 2 rotor turning forward, 3 a single step
        /// that starts the countdown, 4 rotor turning back, and 5 to 17 a countdown that restores
        /// the loop colours.
        /// </summary>
        int state = 0;

        /// <summary>
        /// Rotor rotation in degrees, kept between 0 and 60; the arcs and the handle are drawn
        /// turned by it.
        /// </summary>
        float angle = 0;

        /// <summary>
        /// Six ports on rc2's circle at 0°, 60° … 300°. Because screen y grows downward these run
        /// clockwise: index 0 is rightmost, 1 bottom-right, 3 leftmost and 5 top-right.
        /// </summary>
        PointF[] pts = new PointF[6];

        /// <summary>
        /// Lower ends of the pipes from ports 2 and 1; OnPaint attaches the inlet and outlet pipes
        /// there.
        /// </summary>
        PointF ptIn;

        PointF ptOut;

        /// <summary>
        /// Bounding box of the valve drawing, with X fixed at 0 and its bottom 20 px above the
        /// first rtYs height.
        /// </summary>
        RectangleF rect;

        /// <summary>
        /// Four open figures: ports 2 and 1 running down to rect's bottom, port 4 rising and then
        /// running left to X 0, and port 5 as a short stub under the syringe.
        /// </summary>
        GraphicsPath gp0 = new GraphicsPath();//管道

        PointF ptA;

        PointF ptB;

        /// <summary>
        /// Syringe barrel, which ends 5 px above the port 5 stub; rcShotB is the piece between them
        /// and rcShotT is the cap.
        /// </summary>
        RectangleF rcShot;

        RectangleF rcShotB;

        RectangleF rcShotT;

        /// <summary>
        /// Grows by 0.1 each paint in state 1 and is the fraction of the barrel shown emptied;
        /// state 0 resets it to 0.
        /// </summary>
        float shotF = 0;//注射过程,状态为1时有意义

        Pen p4 = new Pen(Color.DimGray, 2f);

        LinearGradientBrush lgb;

        /// <summary>
        /// Outer valve ring; rc2 and rc3 are each 4 px smaller on every side than the ring before.
        /// </summary>
        RectangleF rc1;

        RectangleF rc2;

        RectangleF rc3;

        /// <summary>
        /// Loop from port 0 through the centre to port 3, split into four Bézier segments so each
        /// can take its own colour from clr4 and the sample appears to travel.
        /// </summary>
        GraphicsPath[] gp4;

        Color[] clr4;

        Pen penSolvent = new Pen(Color.Blue, 2);

        Pen penSample = new Pen(Color.DarkViolet, 2);

        Pen pen3 = new Pen(Color.Black, 2);

        Pen pen4 = new Pen(Color.Black, 2);

        /// <summary>
        /// Handle polygon built around the origin; it is drawn translated to the rotor centre and
        /// rotated by angle.
        /// </summary>
        LinearGradientBrush lgbShank;

        GraphicsPath gpShank = new GraphicsPath();

        /// <summary>
        /// 记录上一个记录的VialError数值（发生改变后记录）
        /// </summary>
        public int preVialError = 0;
        #endregion

        #region 构造函数
        public AutoSmplPanel(CtrlPage owner)
            : base(owner)
        {
            this.Width = 200;
        }
        #endregion

        #region 方法
        /// <summary>
        /// 刷新信息,只刷新一次
        /// </summary>
        protected virtual void updateInfo()
        {
            AutoSampler ctrl = ctrls[0] as AutoSampler;
            ProgramStatus sta = ctrl.programStatus;
            AutoSmplData data = this.data as AutoSmplData;
            DalroLorStrs strs = new DalroLorStrs();

            this.fileStr = ctrl.fileStr;
            this.str = "";
            // Each section is appended as a newline plus text only when its show flag in data is
            // set.
            if (data.shProgramStatus)
            {
                string s = "?";
                // Status codes 0 to 3 map to idle, busy, wait and error, and any other code shows
                // as its number. For example, code 2 gives "<status> <raw text>[<Wait>]".
                int i = sta.currentStatus;
                string ss = sta.status;
                if (i == 1) s = strs.Busy;
                else if (i == 0) s = strs.Idle;
                else if (i == 2) s = strs.Wait;
                else if (i == 3) s = strs.Error;
                else s = i.ToString();

                this.str += "\n" + strs.Status + " " + ss + "[" + s + "]";
            }
            if (data.shVial)
                this.str += "\n" + strs.AutoSmpl_VialNo + " " + sta.currentVial;
            if (data.shInjectionVolume)
                this.str += "\n" + strs.AutoSmpl_SmplVolume + " " + sta.injectionVolume + " ul";
            if (data.shInjections)
                this.str += "\n" + strs.AutoSmpl_Count + " " + sta.currentInjection + "/" + sta.injections;
            if (data.shWashCycle)
                this.str += "\n" + strs.AutoSmpl_Wash + " " + sta.washCycle;
            // Elapsed wait time has two decimals against the total, e.g. 1.5 of 10 shows "1.50/10
            // min".
            if (data.shWaitT)
                this.str += "\n" + strs.AutoSmpl_WaitTime + " " + sta.waitT.ToString("0.00") + "/" + sta.waitTotalT + " min";
            if (data.shAnalysisT)
                this.str += "\n" + strs.AutoSmpl_AnalyTime + " " + sta.analysisT.ToString("0.00") + "/" + sta.analysisTotalT + " min";
            if (data.shVialError)
            {
                int ve = sta.vialError;
                // A code is appended only when it is non-zero and differs from the last recorded
                // code. A 0 reading leaves preVialError unchanged, so readings 5, 0, 5, 3, 5
                // produce "5 3 5 ".
                if (preVialError != ve && ve > 0)
                {
                    vestr += ve + " ";
                    preVialError = ve;
                }

                this.str += "\n" + strs.AutoSmpl_VialError + " " + vestr;
            }
            // Drops the newline in front of the first section.
            if (this.str.IndexOf("\n") == 0)
                this.str = this.str.Substring(1);
        }

        /// <summary>
        /// 开始注射
        /// </summary>
        public void Begin()
        {
            // Only sets the phase; the animation moves only as OnPaint runs, so the panel must
            // keep being repainted.
            state = 1;
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            // Width 200 gives ww 120 and a capped rect of 80×120. Width 40 gives 24, raised to 30,
            // so a rect of 30×45.
            int ww = Convert.ToInt32(Math.Max(30, this.Width * 0.6f));
            rect.Width = Math.Min(ww, 80);
            rect.Height = Convert.ToInt32(rect.Width * 1.5f);
            rect.X = 0;
            rect.Y = Convert.ToInt32(this.Height * rtYs[0] - rect.Height - 20);

            // With rect width 80, rc1 is 40×40, centred, with its top 40% down rect; rc2 is then
            // 32 and rc3 24.
            rc1.Width = rc1.Height = rect.Width * 0.5f;
            rc1.X = rect.Left + (rect.Width - rc1.Width) / 2;
            rc1.Y = rect.Top + rect.Height * 0.4f;

            int s = -4;
            rc2 = rc1;
            rc2.Inflate(s, s);
            rc3 = rc2;
            rc3.Inflate(s, s);

            double cx = (rc2.Left + rc2.Right) * 0.5d;
            double cy = (rc2.Top + rc2.Bottom) * 0.5d;
            float r = rc2.Width * 0.5f;
            Int32 a = 0;
            // Places the ports every 60° on rc2's circle; with rc2 at 32 the radius r is 16.
            for (int i = 0; i < pts.Length; i++)
            {
                double angle = a * Math.PI / 180;
                pts[i].X = Convert.ToSingle(cx + r * Math.Cos(angle));
                pts[i].Y = Convert.ToSingle(cy + r * Math.Sin(angle));
                a += 60;
            }

            // The paths and colour slots are created once and reset on every resize, so new curves
            // replace the old ones instead of piling up.
            if (gp4 == null)
            {
                gp4 = new GraphicsPath[4];
                clr4 = new Color[4];

                for (int i = 0; i < gp4.Length; i++)
                    gp4[i] = new GraphicsPath();
            }

            for (int i = 0; i < gp4.Length; i++)
                gp4[i].Reset();
            PointF p = new PointF(Convert.ToSingle(cx), Convert.ToSingle(cy));

            float a1 = r * 1;
            float b1 = r * 1;

            // ptA lies r right of and r below port 0, and ptB r left of and r above port 3, so the
            // loop forms an S through the centre.
            ptA = pts[0];
            ptA.X += a1;
            ptA.Y += b1;

            ptB = pts[3];
            ptB.X -= a1;
            ptB.Y -= b1;

            a1 = r * 1;
            b1 = r * 0.3f;
            PointF ptC = pts[0];
            ptC.X += a1;
            PointF ptD = ptA;
            ptD.X += a1;
            ptD.Y -= b1;
            gp4[0].AddBezier(pts[0], ptC, ptD, ptA);

            ptC = ptA;
            ptC.X -= b1;
            ptD = p;
            gp4[1].AddBezier(ptA, ptC, ptD, p);

            ptC = p;
            ptD = ptB;
            ptD.X += b1;
            gp4[2].AddBezier(p, ptC, ptD, ptB);

            ptC = ptB;
            ptC.X -= a1;
            ptC.Y += b1;
            ptD = pts[3];
            ptD.X -= a1;
            gp4[3].AddBezier(ptB, ptC, ptD, pts[3]);

            // Each pipe leaves its port diagonally by half the radius in x and y before turning
            // vertical.
            r /= 2;
            gp0.Reset();
            PointF pt = pts[2];
            pt.X -= r;
            pt.Y += r;
            ptIn = pt;
            ptIn.Y = rect.Bottom;
            gp0.AddLines(new PointF[3] { pts[2], pt, ptIn });

            gp0.StartFigure();
            pt = pts[1];
            pt.X += r;
            pt.Y += r;
            ptOut = pt;
            ptOut.Y = rect.Bottom;
            gp0.AddLines(new PointF[3] { pts[1], pt, ptOut });

            pt = pts[4];
            pt.X -= r;
            pt.Y -= r;
            PointF ptT = pt;
            // Port 4's pipe rises to 5 px under rect's top and then runs to the panel's left edge.
            ptT.Y = rect.Top + 5;
            PointF pt3 = ptT;
            pt3.X = 0;
            gp0.StartFigure();
            gp0.AddLines(new PointF[4] { pts[4], pt, ptT, pt3 });

            pt = pts[5];
            pt.X += r;
            pt.Y -= r;
            gp0.StartFigure();
            gp0.AddLine(pts[5], pt);

            // The barrel is 8% of rect's width (6.4 for 80) and spans from rect.Top + 5 to 5 px
            // above the stub end pt.
            rcShot.Width = rect.Width * 0.08f;
            rcShot.Height = pt.Y - rect.Top - 10;
            rcShot.X = pt.X - rcShot.Width / 2;
            rcShot.Y = rect.Top + 5;

            rcShotB.Width = rcShot.Width * 0.5f;
            rcShotB.Height = pt.Y - rcShot.Bottom - 2;
            rcShotB.X = pt.X - rcShotB.Width / 2;
            rcShotB.Y = rcShot.Bottom + 1;

            rcShotT.Width = rcShot.Width * 1.4f;
            rcShotT.Height = 2;
            rcShotT.X = pt.X - rcShotT.Width / 2;
            rcShotT.Y = rect.Top + 1;

            // The gradient is tied to rcShot's current bounds, so it is rebuilt on each resize.
            lgb = new LinearGradientBrush(rcShot, Color.LightGray,
                penSample.Color, LinearGradientMode.ForwardDiagonal);

            // Handle quadrilateral: inner corners at radius 0.6 × rc1 width (24 for 40) and outer
            // corners at 1.5 times that (36), between −46° and −33°, up and to the right of
            // centre.
            float w1 = rc1.Width * 0.6f;

            PointF[] pfs = new PointF[4];
            gpShank.Reset();

            set(ref pfs[0], w1, -46);
            set(ref pfs[1], w1, -33);

            w1 = w1 * 1.5f;

            set(ref pfs[3], w1, -43);
            set(ref pfs[2], w1, -36);
            gpShank.AddPolygon(pfs);
            lgbShank = new LinearGradientBrush(pfs[0], pfs[2], Color.LightGray, Color.DimGray);
        }

        /// <summary>
        /// Converts polar to Cartesian around the origin, with the angle in degrees.
        /// </summary>
        private void set(ref PointF pt, float r, float angle)
        {
            double a = angle * Math.PI / 180;
            pt.X = Convert.ToSingle(r * Math.Cos(a));
            pt.Y = Convert.ToSingle(r * Math.Sin(a));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // The status text is rebuilt on every paint, so it follows the controller as often as
            // the panel repaints.
            this.updateInfo();


            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.DrawEllipse(p4, rc1);
            g.DrawEllipse(Pens.Gray, rc3);

            g.DrawRectangles(Pens.Gray, new RectangleF[] { rcShotB });

            //容器
            switch (state)
            {
                case 0:
                    // Idle: the whole loop and the third arc show solvent colour.
                    clr4[0] = clr4[1] = clr4[2] = clr4[3] = penSolvent.Color;
                    pen3.Color = penSolvent.Color;
                    shotF = 0;
                    break;
                case 1:
                    // The barrel is drawn full with the gradient, and light grey then covers its
                    // top shotF share. After about ten paints shotF reaches 1 and the rotor starts
                    // turning.
                    g.FillRectangle(lgb, rcShot);
                    g.DrawRectangles(Pens.Gray, new RectangleF[] { rcShot, rcShotT });

                    shotF += 0.1f;
                    RectangleF rc = rcShot;
                    rc.Height *= shotF;
                    g.FillRectangle(Brushes.LightGray, rc);

                    pen3.Color = penSample.Color;
                    // The loop segments change to sample colour in order as shotF passes 0.25,
                    // 0.5, 0.75 and 0.95.
                    clr4[0] = shotF < 0.25f ? penSolvent.Color : penSample.Color;
                    clr4[1] = shotF < 0.5f ? penSolvent.Color : penSample.Color;
                    clr4[2] = shotF < 0.75f ? penSolvent.Color : penSample.Color;
                    clr4[3] = shotF < 0.95f ? penSolvent.Color : penSample.Color;

                    if (shotF >= 1)
                        state = 2;

                    break;
                case 2:
                    g.DrawRectangles(Pens.Gray, new RectangleF[] { rcShot, rcShotT });
                    g.FillRectangle(Brushes.LightGray, rcShot);

                    // Turns 5° per paint, so it reaches 60° in 12 paints.
                    angle += 5;
                    if (angle >= 60)
                        state = 3;

                    break;
                case 3:
                    g.DrawRectangles(Pens.Gray, new RectangleF[] { rcShot, rcShotT });
                    g.FillRectangle(Brushes.LightGray, rcShot);
                    penSolvent.Color = penSolvent.Color;

                    // Jumps to 17 so that the default branch counts down.
                    state = 20 - 3;
                    break;
                case 4:
                    g.DrawRectangles(Pens.Gray, new RectangleF[] { rcShot, rcShotT });
                    g.FillRectangle(Brushes.LightGray, rcShot);
                    // Turns back 5° per paint; at 0 the one assignment resets both angle and state
                    // to idle.
                    angle -= 5;
                    if (angle <= 0)
                        angle = state = 0;
                    break;
                default:
                    g.DrawRectangles(Pens.Gray, new RectangleF[] { rcShot, rcShotT });
                    g.FillRectangle(Brushes.LightGray, rcShot);
                    // The countdown runs 17 → 16 and on down. Segment 3 reverts to solvent at 15,
                    // then 2 at 13, 1 at 11, 0 at 9 and the third arc at 7. Once it reaches 4, the
                    // next paint takes the turn-back branch.
                    state--;

                    clr4[3] = state > 15 ? penSample.Color : penSolvent.Color;
                    clr4[2] = state > 13 ? penSample.Color : penSolvent.Color;
                    clr4[1] = state > 11 ? penSample.Color : penSolvent.Color;
                    clr4[0] = state > 9 ? penSample.Color : penSolvent.Color;
                    pen3.Color = state > 7 ? penSample.Color : penSolvent.Color;

                    break;
            }

            // Three 60° arcs 120° apart; at angle 0 they cover 60–120°, 180–240° and 300–360°, and
            // they follow the rotor as angle changes.
            g.DrawArc(penSolvent, rc2, angle + 60, 60);
            g.DrawArc(penSample, rc2, angle + 180, 60);
            g.DrawArc(pen3, rc2, angle + 300, 60);

            float x = (rc2.Left + rc2.Right) * 0.5f;
            float y = (rc2.Top + rc2.Bottom) * 0.5f;
            // The transform is saved before the translate and rotate and restored afterwards, so
            // the pipes and text are drawn unrotated.
            Matrix mat = g.Transform.Clone();
            g.TranslateTransform(x, y);
            g.RotateTransform(angle);
            g.FillPath(lgbShank, gpShank);
            g.DrawPath(Pens.DimGray, gpShank);
            g.ResetTransform();
            g.Transform = mat;

            for (int i = 0; i < gp4.Length; i++)
            {
                pen4.Color = clr4[i];
                g.DrawPath(pen4, gp4[i]);
            }

            PipeLine(g, true, gp0);

            // Inlet pipes start at the previous panel's outlet heights, or at 95% of the height if
            // there is none, so pipes meet across adjacent panels.
            float[] fys = new float[1] { 0.95f };
            if (previous != null)
                fys = previous.rtYs;
            PointF ptFrom = new PointF(rect.Left + ptIn.X, rect.Bottom + 2);
            PointF rtTo = new PointF(rect.Left + ptOut.X, rect.Bottom + 2);
            for (int i = 0; i < fys.Length; i++)
            {
                PointF ptF = new PointF(0, this.Height * fys[i]);
                PointF ptT = ptF;
                ptT.X = ptFrom.X;
                DrawPipe(g, this.BackColor, ptF, ptT, ptFrom);
            }

            // Outlet pipes run to the right edge at this panel's own rtYs heights.
            for (int i = 0; i < rtYs.Length; i++)
            {
                PointF ptF = new PointF(this.Width, this.Height * rtYs[i]);
                PointF ptT = ptF;
                ptT.X = rtTo.X;
                DrawPipe(g, this.BackColor, rtTo, ptT, ptF);
            }

            CtrlPanel.DrawTxt(g, fileStr, 5, 5, StringAlignment.Near, Color.Black);
            SizeF ss = g.MeasureString(str, CtrlPanel.font);
            // The status text is measured with the same font so it ends at the right edge; its top
            // sits at a fifth of rect's bottom.
            CtrlPanel.DrawTxt(g, str, this.Width - ss.Width, rect.Bottom / 5, StringAlignment.Near, Color.Red);
        }
        #endregion
    }

    /// <summary>
    /// Panel类型
    /// </summary>
    public class AutoSmplPanelAISer : AutoSmplPanel
    {
        #region 构造函数
        public AutoSmplPanelAISer(CtrlPage owner)
            : base(owner)
        {
            this.Width = 200;
        }
        #endregion

        #region 方法
        /// <summary>
        /// Builds four fixed lines, each ending in a newline, from statusBean, or an empty text
        /// when statusBean is null. A status outside the listed cases leaves the label after the
        /// colon empty.
        /// </summary>
        protected override void updateInfo()
        {
            AutoSamplerAISer ctrl = ctrls[0] as AutoSamplerAISer;
            this.fileStr = ctrl.fileStr;
            string str = "";
            if (ctrl.statusBean != null)
            {
                string s = "";
                switch (ctrl.statusBean.status)
                {
                    case ProtocolAISer.SmplStatus.ErrorGenerate:
                        s = strs.ErrorGenerate;
                        break;
                    case ProtocolAISer.SmplStatus.Pause:
                        s = strs.Pause;
                        break;
                    case ProtocolAISer.SmplStatus.ReturnStartPoint:
                        s = strs.ReturnStartPoint;
                        break;
                    case ProtocolAISer.SmplStatus.RunSeq:
                        s = strs.RunSeq;
                        break;
                    case ProtocolAISer.SmplStatus.Waiting:
                        s = strs.Waiting;
                        break;
                    case ProtocolAISer.SmplStatus.WashCycle:
                        s = strs.WashCycle;
                        break;
                }
                str = strs.Status + ":" + s + "\n";
                str = str + strs.AutoSmpl_VialNo + ":" + ctrl.statusBean.sampleNum + "\n";
                str = str + strs.AutoSmpl_Count + ":" + ctrl.statusBean.injNum + "\n";
                str = str + strs.AutoSmpl_RemainTime + ":" + ctrl.statusBean.remainIntervalTime + " min\n";
            }
            this.str = str;
        }

        #endregion

        #region 属性

        /// <summary>
        /// One string table shared by all instances of this class.
        /// </summary>
        protected static DalroLorStrs strs = new DalroLorStrs();

        #endregion
    }
}
