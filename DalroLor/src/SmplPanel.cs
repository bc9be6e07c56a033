/*
 * Draws an animated sampler: a rotary valve made of circles, three 60° arcs and a rotating handle,
 * four curved tube segments, straight pipes and a sample tube. OnSizeChanged derives all geometry
 * from the panel size, and it must run before OnPaint, which relies on gp4 and clr4. Begin sets
 * state 1. Each later paint then advances a state machine one step: the tube fills, the valve
 * turns to 60°, the segments count back to solvent color, and the valve turns back to state 0.
 * Pipes on the left line up with the previous panel's rtYs, and pipes on the right with this
 * panel's rtYs.
 */
using System;
using HardCtrl;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;


namespace DalroLor
{
    public class SmplPanel : SmplPPanel
    {
        #region init　初始化
        public SmplPanel(CtrlPage owner) : base(owner) { this.Width = 160; }

        RectangleF rect;
        PointF ptA, ptB;//左右边点

        RectangleF rcShot, rcShotB, rcShotT;
        LinearGradientBrush lgb;

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            // For example, a panel width of 160 gives 96, which is capped at 80. That makes rect
            // 80 wide and 120 high.
            int width = Convert.ToInt32(Math.Max(30f, this.Width * 0.6f));

            rect.Width = Math.Min(width, 80);
            rect.Height = Convert.ToInt32(rect.Width * 1.5f);
            // rect's bottom sits 20 pixels above the height fraction given by rtYs[0].
            rect.X = 0; rect.Y = Convert.ToInt32(this.Height * rtYs[0] - rect.Height-20);

            // The valve is half of rect's width, for example 40, centred horizontally and starting
            // 40% of the way down.
            rc1.Width = rc1.Height = rect.Width * 0.5f;
            rc1.X = rect.Left + (rect.Width - rc1.Width) / 2;
            rc1.Y = rect.Top + rect.Height * 0.4f;

            int d = -4;
            // A negative Inflate shrinks each side by 4, so from 40 the circles go to 32 and then
            // 24.
            rc2 = rc1; rc2.Inflate(d, d);
            rc3 = rc2; rc3.Inflate(d, d);

            double x0 = (rc2.Left + rc2.Right) * 0.5, y0 = (rc2.Top + rc2.Bottom) * 0.5;
            float radio = rc2.Width * 0.5f;
            int angle = 0;
            // Six points at 0, 60, ... 300 degrees on rc2. Because screen y grows downward, pts[1]
            // and pts[2] lie below the centre and pts[4] and pts[5] lie above it.
            for(int i=0;i<pts.Length;i++)
            {
                double a = angle * Math.PI / 180;
                pts[i].X = (float)(x0 + radio * Math.Cos(a));
                pts[i].Y = (float)(y0 + radio * Math.Sin(a));
                angle += 60;
            }

            #region 画三个弯
            // The paths are created once and only reset on later resizes.
            if (gp4 == null)
            {
                gp4 = new GraphicsPath[4];
                clr4 = new Color[gp4.Length];
                for (int i = 0; i < gp4.Length; i++) gp4[i] = new GraphicsPath();
            }
            for (int i = 0; i < gp4.Length; i++) gp4[i].Reset();

            PointF ptC = new PointF((float)x0, (float)y0);
            float w1 = radio * 1f, w2 = radio * 1f;

            // ptA lies one radius right of and below pts[0], and ptB one radius left of and above
            // pts[3]. The four curves then chain pts[0], ptA, the centre, ptB and pts[3].
            ptA = pts[0];
            ptA.X += w1; ptA.Y += w2;

            ptB = pts[3];
            ptB.X -= w1; ptB.Y -= w2;

            w2 = radio * 0.3f;
            gp4[0].AddBezier(pts[0], new PointF(pts[0].X + w1, pts[0].Y), new PointF(ptA.X+w1, ptA.Y-w2), ptA);
            gp4[1].AddBezier(ptA, new PointF(ptA.X - w2, ptA.Y),  ptC,  ptC);
            gp4[2].AddBezier(ptC, ptC,  new PointF(ptB.X+w2, ptB.Y),  ptB);
            gp4[3].AddBezier(ptB, new PointF(ptB.X-w1, ptB.Y+w2), new PointF(pts[3].X-w1, pts[3].Y),  pts[3]);
            #endregion

            #region 管道以下
            radio = radio/2;
            gp0.Reset();
            //两侧到进出液口的线 2016-12-7
            PointF p1 = pts[2]; p1.X -= radio; p1.Y += radio;
            // rect.X is 0, so adding rect.Left in OnPaint leaves these points in place.
            ptIn = p1; ptIn.Y = rect.Bottom;
            gp0.AddLines(new PointF[] { pts[2], p1, ptIn });

            // StartFigure keeps each pipe a separate line, so the pipes are not joined end to end.
            gp0.StartFigure();
            PointF p2 = pts[1]; p2.X += radio; p2.Y += radio;
            ptOut = p2; ptOut.Y = rect.Bottom;
            gp0.AddLines(new PointF[] { pts[1], p2, ptOut });

            //左右管线 2016-12-18
            PointF p3 = pts[4]; p3.X -= radio; p3.Y -= radio;
            // The left pipe rises to rect.Top + 5 and then runs across to the panel's left edge.
            PointF ptLeft = p3; ptLeft.Y = rect.Top+5; PointF ptLeftM = ptLeft; ptLeftM.X = 0;
            gp0.StartFigure();
            gp0.AddLines(new PointF[] { pts[4], p3, ptLeft, ptLeftM });

            PointF p4 = pts[5]; p4.X += radio; p4.Y -= radio;
            gp0.StartFigure();
            gp0.AddLine(pts[5], p4);

            //样品释放管，重定义到这里 2016-12-19
            rcShot.Width = rect.Width * 0.08f;
            // The tube spans from rect.Top + 5 down to 5 pixels above p4. rcShotB then fills most
            // of the gap to p4, and rcShotT is a 2-pixel cap 1.4 times wider.
            rcShot.Height = p4.Y - rect.Top - 10;
            rcShot.X = p4.X - rcShot.Width / 2;
            
            
            rcShot.Y=rect.Top+5;

            rcShotB.Width = rcShot.Width * 0.5f;
            rcShotB.Height = p4.Y-rcShot.Bottom-2;
            rcShotB.X = p4.X - rcShotB.Width / 2;
            rcShotB.Y = rcShot.Bottom+1;

            rcShotT.Width = rcShot.Width * 1.4f;
            rcShotT.Height = 2;
            rcShotT.X = p4.X - rcShotT.Width / 2;
            rcShotT.Y = rect.Top+1;

            lgb = new LinearGradientBrush(rcShot, Color.LightGray, penSample.Color, LinearGradientMode.ForwardDiagonal);
            #endregion

            #region 转盘手柄
            // The handle corners are polar points around the origin, at angles -46 and -33 with a
            // radius of 0.6 × rc1.Width, then -43 and -36 at 1.5 times that. OnPaint moves them to
            // the valve centre and rotates them.
            radio = rc1.Width * 0.6f;
            PointF[] ptsShank = new PointF[4];
            gpShank.Reset();
            set(ref ptsShank[0], radio, -46);
            set(ref ptsShank[1], radio, -33);
            radio *= 1.5f;
            set(ref ptsShank[3], radio, -43);
            set(ref ptsShank[2], radio, -36);
            gpShank.AddPolygon(ptsShank);
            lgbShank = new LinearGradientBrush(ptsShank[0], ptsShank[2], Color.LightGray, Color.DimGray);
            #endregion
        }
        #endregion

        #region I/O变量
        /// <summary>
        /// 进口
        /// </summary>
        PointF ptIn;
        /// <summary>
        /// 出口
        /// </summary>
        PointF ptOut;
        #endregion

        #region 旋转动画
        /// <summary>
        /// 0 is rest, 1 is filling, 2 is turning out, 3 starts the wash, 4 is turning back, and 5
        /// to 17 are wash countdown steps.
        /// </summary>
        int state = 0;
        /// <summary>
        /// Valve rotation in degrees, added to the arcs and the handle.
        /// </summary>
        float angle = 0;

        PointF[] pts = new PointF[6];

        /// <summary>
        /// 三个弯管道
        /// </summary>
        GraphicsPath[] gp4;

        Pen p4 = new Pen(Color.DimGray, 2);

        Color[] clr4;

        /// <summary>
        /// 靠近进/排液口直线
        /// </summary>
        GraphicsPath gp0 = new GraphicsPath();

        RectangleF rc1, rc2, rc3;//转盘范围

        /// <summary>
        /// Fill fraction of the sample tube in state 1, from 0 up to about 1.
        /// </summary>
        float shotF = 0;
        #endregion

        #region 绘图
        Pen penSolvent = new Pen(Color.Blue, 2);
        Pen penSample = new Pen(Color.DarkViolet, 2);

        Pen pen3 = new Pen(Color.Black, 2);
        Pen pen4 = new Pen(Color.Black, 2);


        GraphicsPath gpShank = new GraphicsPath();
        LinearGradientBrush lgbShank;
        #endregion

        /// <summary>
        /// 开始动作
        /// </summary>
        public void Begin()
        {
            // Only sets the state. The animation advances one step on each later paint.
            state = 1;
        }

        #region 动作计算
        /// <summary>
        /// Converts a radius and an angle in degrees to coordinates relative to the origin.
        /// </summary>
        void set(ref PointF pt, float r, float angle)
        {
            double a = angle * Math.PI / 180;
            pt.X = (float)(r * Math.Cos(a));
            pt.Y = (float)(r * Math.Sin(a));
        }
        #endregion

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;

            g.DrawEllipse(p4, rc1);
            g.DrawEllipse(Pens.Gray, rc3);
            g.DrawRectangles(Pens.Gray, new RectangleF[] { rcShotB });

            #region 转盘到位图形
            switch (state)
            {
                case 0://复归至 样品=溶剂 复归点
                    // At rest, every segment takes the solvent color.
                    pen3.Color = clr4[1] = clr4[2] = clr4[3] = clr4[0]=penSolvent.Color;
                    shotF = 0;
                    break;
                case 1://旋转按钮到 固定点:准备放样状态
                    g.FillRectangle(lgb, rcShot);
                    g.DrawRectangles(Pens.Gray,new RectangleF[]{rcShot,rcShotT});
                    
                    //由上至下,依次渐变样品
                    shotF += 0.1f;
                    // The gray part grows in steps of 0.1, so state 2 comes after about ten
                    // paints. The four segments turn to sample color as shotF passes 0.25, 0.5,
                    // 0.75 and 0.95.
                    RectangleF rc=rcShot;rc.Height*=shotF;
                    g.FillRectangle(Brushes.LightGray, rc);

                    pen3.Color = penSample.Color;
                    clr4[0] = shotF < 0.25f ? penSolvent.Color : penSample.Color;
                    clr4[1] = shotF < 0.5f ? penSolvent.Color : penSample.Color;
                    clr4[2] = shotF < 0.75f ? penSolvent.Color : penSample.Color;
                    clr4[3] = shotF < 0.95f ? penSolvent.Color : penSample.Color;
                    if(shotF>=1) state=2;
                    break;
                case 2://准备放样后旋转 至 摇匀位置
                    g.DrawRectangles(Pens.Gray, new RectangleF[] { rcShot, rcShotT });
                    g.FillRectangle(Brushes.LightGray, rcShot);
                    // Five degrees per paint, so reaching 60 takes 12 paints.
                    angle += 5;
                    if (angle >= 60) state = 3;
                    break;
                case 3://摇匀到位后
                    g.DrawRectangles(Pens.Gray, new RectangleF[] { rcShot, rcShotT });
                    g.FillRectangle(Brushes.LightGray, rcShot);
                    penSolvent.Color = penSolvent.Color;
                    // The jump to 17 puts the wash into the default branch, which counts down.
                    state=17;
                    break;
                case 4://整体复归
                    g.DrawRectangles(Pens.Gray, new RectangleF[] { rcShot, rcShotT });
                    g.FillRectangle(Brushes.LightGray, rcShot);
                    angle -= 5;
                    if (angle <= 0)
                    {
                        angle = state = 0;
                    }
                    break;
                default://洗涤3～0
                    g.DrawRectangles(Pens.Gray, new RectangleF[] { rcShot, rcShotT });
                    g.FillRectangle(Brushes.LightGray, rcShot);
                    
                    // From 17, segment 3 turns back to solvent first, then 2, 1, 0 and pen3. When
                    // state falls to 4, the next paint enters the turn-back case.
                    state--;

                    clr4[3] = state>15 ? penSample.Color : penSolvent.Color;
                    clr4[2] = state>13 ? penSample.Color : penSolvent.Color;
                    clr4[1] = state > 11 ? penSample.Color : penSolvent.Color;
                    clr4[0] = state > 9 ? penSample.Color : penSolvent.Color;
                    pen3.Color = state>7 ? penSample.Color : penSolvent.Color;
                    break;
            }
            // Three 60° arcs at 60, 180 and 300 degrees plus the rotation, with 60° gaps between
            // them.
            g.DrawArc(penSolvent, rc2,  angle + 60, 60);
            g.DrawArc(penSample, rc2,   angle + 180, 60);
            g.DrawArc(pen3, rc2,        angle + 300, 60);

            float x0 = (rc2.Left + rc2.Right) * 0.5f, y0 = (rc2.Top + rc2.Bottom) * 0.5f;

            // The transform is saved first, so the handle's translate and rotate do not affect the
            // drawing that follows.
            Matrix origin = g.Transform.Clone();
            g.TranslateTransform(x0, y0);
            g.RotateTransform(angle);
            g.FillPath(lgbShank, gpShank);
            g.DrawPath(Pens.DimGray, gpShank);
            g.ResetTransform();
            g.Transform = origin;

            // clr4 and gp4 share their indexes, so each segment gets its own color.
            for (int i = 0; i < gp4.Length; i++)
            {
                pen4.Color = clr4[i];
                g.DrawPath(pen4, gp4[i]);
            }
            #endregion

            #region 蠕动泵 (贯通管道,先画外框) 
            PipeLine(g, true, gp0);
            #endregion

            // Without a previous panel there is one inlet pipe, at 95% of the height. Otherwise
            // there is one pipe per previous.rtYs entry.
            float[] ys = new float[]{0.95f};//锁死在管道位置
            if(previous!=null) ys=previous.rtYs;//贯入状态
            PointF ptInL = new PointF(rect.Left + ptIn.X, rect.Bottom + 2), ptOutL = new PointF(rect.Left + ptOut.X, rect.Bottom + 2);
            for (int i = 0; i < ys.Length; i++)
            {
                PointF ptL0 = new PointF(0, Height * ys[i]);
                PointF ptL1 = ptL0; ptL1.X = ptInL.X;
                DrawPipe(g, BackColor, new PointF[] { ptL0, ptL1, ptInL });
            }
            for (int i = 0; i < rtYs.Length; i++)
            {
                PointF ptR0 = new PointF(Width, Height * rtYs[i]);
                PointF ptR1 = ptR0; ptR1.X = ptOutL.X;
                DrawPipe(g, BackColor, new PointF[] { ptOutL, ptR1, ptR0 });
            }

            // data must be a SmplData and ctrls[0] a Sampler, or these casts throw.
            SmplData data = (SmplData)this.data;

            DrawTxt(g, data.str0s, 5, 5, StringAlignment.Near, data.color0);

            // The text is measured so it can be right-aligned 5 pixels inside the panel and placed
            // 5 pixels above rect's bottom.
            SizeF sz = g.MeasureString(((Sampler)ctrls[0]).Name + ":\n" +data.str1s, font);

            DrawTxt(g, ((Sampler)ctrls[0]).Name+":\n"+data.str1s, 
                this.Width - sz.Width - 5, rect.Bottom-sz.Height-5, StringAlignment.Near, data.color1);
        }

    }
}
