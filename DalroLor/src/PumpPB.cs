/*
 * Draws an animated pump for one Pump controller inside a PictureBox and turns clicks on it into
 * run, wash and stop commands. OnSizeChanged builds all the geometry from the control size: the
 * paths, brushes, valve-ball corners and button boxes. OnPaint only reads that geometry, so a
 * resize must happen before the first paint. Each paint first calls updateInfo, which reads the
 * Pump and PumpData given through set to rebuild the text and the state. It then draws the
 * rotating cam, the sliding piston and the valve balls, and advances the angle while the pump runs
 * or washes. OnMouseDown maps the R, P and S buttons and the rest of the body to Command, which
 * calls Run or Wash on pumps.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Drawing;
using GeneralCtrls;
using HardCtrl;
using System.Windows.Forms;

namespace DalroLor
{
    /// <summary>
    /// 泵加载项图形显示组件
    /// </summary>
    public class PumpPB : System.Windows.Forms.PictureBox
    {
        protected static log4net.ILog log = log4net.LogManager.GetLogger(
                System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Dialog given through set; OnMouseDown initialises it before each button action and reads
        /// its CheckedPumps after OK.
        /// </summary>
        PumpOpe pumpOpe;

        #region 变量

        /// <summary>
        /// 小球绘制路径
        /// </summary>
        GraphicsPath gp = new GraphicsPath();

        /// <summary>
        /// 管道绘制路径
        /// </summary>
        GraphicsPath gp2 = new GraphicsPath();
        /// <summary>
        /// 平移动画背景绘制路径
        /// </summary>
        GraphicsPath gp3 = new GraphicsPath();
        /// <summary>
        /// 阀门状态背景绘制路径
        /// </summary>
        GraphicsPath gp4 = new GraphicsPath();
        /// <summary>
        /// 阀门状态数值绘制路径
        /// </summary>
        GraphicsPath gp4e = new GraphicsPath();

        /// <summary>
        /// RPS按钮
        /// </summary>
        protected RectangleF[] rcRPS = new RectangleF[3];


        /// <summary>
        /// 显示字符串
        /// </summary>
        protected string str = "";

        #endregion


        /// <summary>
        /// ctrl and pd come only from set; updateInfo casts ctrl to Pump and reads pd's display
        /// flags and pressure unit on every paint.
        /// </summary>
        protected Ctrl ctrl;
        protected PumpData pd;
        /// <summary>
        /// 所有绘图边界
        /// </summary>
        protected RectangleF rect;
        /// <summary>
        /// 背景
        /// </summary>
        private LinearGradientBrush lgbF;
        /// <summary>
        /// Piston gradient from the origin to (thL, 2r) in the shifted piston coordinates; rebuilt
        /// on each resize.
        /// </summary>
        private LinearGradientBrush lgb3;
        /// <summary>
        /// 运动中心装饰
        /// </summary>
        private RectangleF center;
        /// <summary>
        /// 中心坐标
        /// </summary>
        private float cx0, cy0, R, r, ee;


        /// <summary>
        /// 阀球图
        /// </summary>
        private RectangleF rcvc;
        /// <summary>
        /// 泵状态:0停止,1运行,2冲洗
        /// </summary>
        protected byte state = 0;

        /// <summary>
        /// 泵缸体运动的起始地点
        /// </summary>
        private RectangleF rcTH;
        /// <summary>
        /// thL is the length of the piston shape and chamber bar before the current offset is taken
        /// off; thM is the offset used within 10 degrees of 180.
        /// </summary>
        private float thL, thM;
        /// <summary>
        /// Cam angle in degrees; OnPaint adds to it and wraps it with % 360.
        /// </summary>
        private float angle = g.rdm.Next(360);

        /// <summary>
        /// Outlines are drawn twice, first with the wide light pen4 and then with the narrow dark
        /// pen2, leaving a light rim around dark lines.
        /// </summary>
        private Pen pen2 = new Pen(Color.DimGray, 2);
        private Pen pen4 = new Pen(Color.LightGray, 4);
        /// <summary>
        /// 红色底刷
        /// </summary>
        private SolidBrush sbL = new SolidBrush(Color.Red);
        /// <summary>
        /// 红色刷，可改变
        /// </summary>
        private SolidBrush sb = new SolidBrush(Color.Red);
        private Brush br = new SolidBrush(Color.FromArgb(128, Color.White));
        private SolidBrush fbr = new SolidBrush(Color.Black);

        private DalroLorStrs strs = new DalroLorStrs();
        /// <summary>
        /// 获取In
        /// </summary>
        /// <returns></returns>
        public PointF IN
        {
            get
            {
                // Pipe connection point in the parent's coordinates, 2 pixels below the bottom.
                // rect.Width * 0.1 is the middle of the port stubs at 0.4 and 0.6 of vw: vw is 0.2
                // of the width, so the stubs sit at 0.08 and 0.12.
                return new PointF(Left + rect.Left + rect.Width * 0.1F, Bottom + 2);
            }
        }

        /// <summary>
        /// 获取Out
        /// </summary>
        /// <returns></returns>
        public PointF OUT
        {
            get
            {
                // Same horizontal position as IN, 2 pixels above the top edge.
                return new PointF(Left + rect.Left + rect.Width * 0.1F, Top - 2);
            }
        }
        /// <summary>
        /// 箭头坐标数据
        /// </summary>
        private PointF ptUG, ptUS, ptDG, ptDS;


        /// <summary>
        /// Valve-ball radius, 0.28 of a quarter of the rect height; the ball box rcvc is 2vr
        /// square.
        /// </summary>
        private float vr;
        /// <summary>
        /// Replaced by a new PumpWashSet window for each pump washed through the settings dialog.
        /// </summary>
        PumpWashSet pws = new PumpWashSet();


        public PumpPB()
        {
            Cursor = Cursors.Hand;
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            // The drawing area is inset 2 pixels left and right and 3 top and bottom, then keeps
            // 80% of the width; the strip on the right holds the R/P/S buttons.
            rect = new RectangleF(0, 0, Width, Height);
            rect.Inflate(-2, -3);
            rect.Width *= 0.8F;

            #region 背景
            lgbF = new LinearGradientBrush(rect,
                Color.White, Color.Silver, LinearGradientMode.BackwardDiagonal);
            #endregion

            #region 绘图路径
            gp.Reset();
            // For height 100: R is 22.5 and ee is 5, so cx0 = rect.Right - 50 and the cam fits
            // beside the right edge.
            R = rect.Height * 0.225F;
            ee = rect.Height * 0.05F;
            cx0 = rect.Right - R - R - ee;  //  中心点下标向左移出绘图边界  
            cy0 = rect.Top + rect.Height * 0.5F;   //  中心点纵坐标
            RectangleF ec = new RectangleF(); //  用来绘制圆弧的外切正方形
            // The cam is built around the origin so OnPaint can rotate it about (cx0, cy0). It is
            // a 220-degree arc of radius R from 70 to 290 degrees on the left, then a 140-degree
            // arc of radius r on the right, closed into one outline.
            ec.Y = ec.X = -R;
            ec.Height = ec.Width = R + R;
            gp.AddArc(ec, 70, 220);
            // r first means R / 2 for the centre disc; it is reused below as the piston radius, so
            // center must be set before that reassignment.
            r = R / 2;
            center.X = cx0 - r;
            center.Y = cy0 - r;
            center.Height = center.Width = r + r;

            // The small arc is centred at R2x, r + ee inside the right edge; subtracting cx0 gives
            // its box in the cam's local coordinates.
            float R2x = rect.Right - r - ee,
                  ec2x = R2x - r - cx0;
            ec.X = ec2x;
            ec.Y = -r;
            ec.Height = ec.Width = r + r;
            gp.AddArc(ec, -70, 140);
            gp.CloseFigure();

            #region 泵管道
            thM = rect.Height * 0.5f - ee;
            // From here r is the piston radius, 0.07 of the height.
            r = rect.Height * 0.07F;
            gp2.Reset();
            // vw is the valve column on the left, 20% of rect, and ecl is its right edge where the
            // pipes bend. normal is where the horizontal pipes end, rect.Height + 2r left of the
            // right edge.
            float vw = rect.Width * 0.2F,
                higth = rect.Height * 0.25F;
            vr = higth * 0.28F;
            float ecl = rect.Left + vw, 
                  normal = rect.Right - rect.Height - r - r;
            PointF[] ps = new PointF[]{  // 上边弯曲段
                    new PointF(ecl, rect.Top),
                    new PointF(ecl, rect.Top + rect.Height * 0.4f),
                    new PointF(normal, rect.Top + rect.Height * 0.4f)
            };
            gp2.AddLines(ps);
            // StartFigure before each segment keeps the pieces apart, so DrawPath does not join
            // them with connecting lines.
            gp2.StartFigure();

            // Horizontal strokes across the valve column, broken by gaps, at 35% and 10% of the
            // height here and at 65% and 90% below.
            float upNo = rect.Top + rect.Height * 0.35f;
            gp2.AddLine(rect.Left, upNo,
                rect.Left + vw * 0.45F, upNo);
            gp2.StartFigure();
            gp2.AddLine(rect.Left + vw * 0.55F, upNo,
                rect.Left + vw, upNo);

            gp2.StartFigure();
            upNo = rect.Top + rect.Height * 0.1f;
            gp2.AddLine(rect.Left, upNo,
                rect.Left + vw * 0.2F, upNo);
            gp2.StartFigure();
            gp2.AddLine(rect.Left + vw * 0.3F, upNo,
                rect.Left + vw * 0.7F, upNo);
            gp2.StartFigure();
            gp2.AddLine(rect.Left + vw * 0.8F, upNo,
                rect.Left + vw, upNo);

            gp2.StartFigure();
            ps = new PointF[]{ // 下边弯曲段
                    new PointF(ecl, rect.Bottom),
                    new PointF(ecl, rect.Bottom - rect.Height * 0.4f),
                    new PointF(normal, rect.Bottom - rect.Height * 0.4f)
            };
            gp2.AddLines(ps);
            gp2.StartFigure();
            float BotMid = rect.Top + rect.Height * 0.65f;
            gp2.AddLine(rect.Left, BotMid,
                rect.Left + vw * 0.2F, BotMid);
            gp2.StartFigure();
            gp2.AddLine(rect.Left + vw * 0.3F, BotMid,
                rect.Left + vw * 0.7F, BotMid);
            gp2.StartFigure();
            gp2.AddLine(rect.Left + vw * 0.8F, BotMid,
                rect.Left + vw, BotMid);

            gp2.StartFigure();
            BotMid = rect.Top + rect.Height * 0.9f;
            gp2.AddLine(rect.Left, BotMid,
                rect.Left + vw * 0.45F, BotMid);
            gp2.StartFigure();
            gp2.AddLine(rect.Left + vw * 0.55F, BotMid,
                rect.Left + vw, BotMid);

            // Vertical stubs 3 pixels long at 0.4 and 0.6 of vw, above the top and below the
            // bottom, bound the ports that gp4e fills.
            float d = 3;

            gp2.StartFigure();
            float no = rect.Left + vw * 0.4F;
            upNo = rect.Top;
            gp2.AddLine(no, upNo, no, upNo - d);
            gp2.StartFigure();
            BotMid = rect.Bottom;
            gp2.AddLine(no, BotMid, no, BotMid + d);

            gp2.StartFigure();
            float no2 = rect.Left + vw * 0.6F;
            upNo = rect.Top;
            gp2.AddLine(no2, upNo, no2, upNo - d);
            gp2.StartFigure();
            BotMid = rect.Bottom;
            gp2.AddLine(no2, BotMid, no2, BotMid + d);

            #endregion

            #region  缸体基准及运动平移背景控件大小
            gp3.Reset();
            float th = r + r;
            thL = normal - ecl + th + ee; //  移动部件不可向左移出的位置安全宽度
            // The piston is a rod of half-height r - 1 from -thL to just left of a head disc of
            // radius r centred at (-r, 0). It lies entirely left of the origin, so shifting it by
            // the cam offset moves the head.
            gp3.AddLine(-thL, r - 1, -th - 1, r - 1);
            gp3.AddLine(-th - 1, 1 - r, -thL, 1 - r);
            gp3.CloseFigure();
            gp3.AddEllipse(-r - r, -r, r + r, r + r);

            // thM - R is the travel past the resting offset R; adding it lets the gradient and the
            // chamber bar cover the full stroke.
            thL += thM - R;
            lgb3 = new LinearGradientBrush(new PointF(0, 0),
                new PointF(thL, th),
                Color.DimGray, Color.Silver);

            #endregion

            #region 阀门状态
            // Liquid-filled outline: the full-height valve column plus the channel between 40% and
            // 60% of the height, running to normal.
            gp4.Reset();
            PointF[] vps = new PointF[]{
                new PointF(rect.Left, rect.Top), 
                new PointF(ecl, rect.Top), 
                new PointF(ecl, rect.Top + rect.Height * 0.4f), 
                new PointF(normal, rect.Top + rect.Height * 0.4f), 
                new PointF(normal, rect.Top + rect.Height * 0.6f), 
                new PointF(ecl, rect.Top + rect.Height * 0.6f), 
                new PointF(ecl, rect.Bottom), 
                new PointF(rect.Left, rect.Bottom)
            };
            gp4.AddLines(vps);

            gp4e.Reset();
            // Port fill spans from no to no2, d + 1 pixels tall and 1 pixel narrower on each side;
            // the same box is reused at rect.Bottom - 1 for the lower port.
            RectangleF recl = new RectangleF(no, rect.Top - d, no2 - no, d + 1);
            recl.Inflate(-1, 0);
            gp4e.AddRectangle(recl);

            recl.Y = rect.Bottom - 1;
            gp4e.AddRectangle(recl);

            // Liquid colour is read from CtrlPanel.LqColor here and read again on each paint for
            // the port fill.
            sbL.Color = CtrlPanel.LqColor;
            #endregion

            #region 箭头坐标
            // Each valve has a get position and another one; vcL stores the top-left corner of a
            // 2vr box, which circle uses as rcvc.Location.
            vcL(rect, vw, vr, ref ptUG, true, true);
            vcL(rect, vw, vr, ref ptUS, true, false);
            vcL(rect, vw, vr, ref ptDG, false, true);
            vcL(rect, vw, vr, ref ptDS, false, false);
            rcvc.Height = rcvc.Width = vr + vr;
            #endregion

            rcTH.X = ecl;
            // The chamber bar starts at ecl and spans 62% to 72% of the height; OnPaint changes
            // only its width.
            rcTH.Y = rect.Top + rect.Height * 0.62f;
            rcTH.Height = rect.Height * 0.1f;

            #region RPS
            // Three stacked button boxes right of rect, each 0.33 of the height tall and 0.4 wide,
            // at 0%, 34% and 68% of the control height.
            rcRPS[2].X = rcRPS[1].X = rcRPS[0].X =   rect.Right + 3;
            rcRPS[2].Height = rcRPS[1].Height = rcRPS[0].Height = rect.Height * 0.33f;
            rcRPS[2].Width = rcRPS[1].Width = rcRPS[0].Width = rect.Height * 0.4f;
            rcRPS[0].Y = 0; rcRPS[1].Y = Height * 0.34f; rcRPS[2].Y = Height * 0.68f;
            #endregion
            #endregion
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
            // updateInfo runs first so the text and state drawn below follow the Pump's current
            // status, replacing what set passed in.
            updateInfo();
            Graphics g = pe.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;

            g.FillRectangle(lgbF, rect);
            g.FillPath(sbL, gp4);

            g.DrawRectangles(pen2, new RectangleF[] { rect });
            RectangleF edgeRect = rect;
            edgeRect.Inflate(2, 2);
            g.DrawRectangles(Pens.LightGray, new RectangleF[]{edgeRect});
            float x0 = rect.Left + 1;
            g.DrawLine(Pens.LightGray, x0, rect.Top, x0, rect.Bottom);

            // The saved matrix is restored after the cam and piston, so later drawing uses control
            // coordinates again.
            Matrix m1 = g.Transform.Clone();

            g.TranslateTransform(cx0, cy0);
            // offs is how far the piston sits left of the cam centre: R at rest, up to thM near
            // 180 degrees.
            float offs = offset(R, angle);
            g.TranslateTransform(-offs, 0);

            g.FillPath(lgb3, gp3);
            g.DrawPath(Pens.Gray, gp3);
            // The piston shift is undone before rotating, so the cam turns about (cx0, cy0) and
            // not about the piston position.
            g.TranslateTransform(offs, 0);

            g.RotateTransform(angle);
            g.DrawPath(Pens.DimGray, gp);
            g.ResetTransform();
            g.Transform = m1;   //  还原变化矩阵

            g.FillEllipse(Brushes.DimGray, center);
            
            // era falls from 1 when offs is R to 0 when offs is thM. The 1 + era width only sizes
            // the gradient brush; afterwards the bar width becomes thL - offs, so the bar follows
            // the piston.
            float era = (thM - offs) / (thM - R);
            rcTH.Width = 1 + era;

            LinearGradientBrush lgb = new LinearGradientBrush(rcTH, Color.LightGray, Color.DimGray, 20);
            rcTH.Width = thL - offs;
            g.FillRectangle(lgb, rcTH);
            x0 = rcTH.Right;
            g.DrawLine(pen4, x0, rcTH.Top, x0, rcTH.Bottom + ee);
            g.DrawLine(pen2, x0, rcTH.Top, x0, rcTH.Bottom + ee);

            x0 += 3;
            g.DrawLine(pen2, x0, rcTH.Top, x0, rcTH.Bottom);

            g.DrawPath(pen4, gp2);
            g.DrawPath(pen2, gp2);

            #region 画阀门
            sb.Color = CtrlPanel.LqColor;
            g.FillPath(sb, gp4e);

            // Stopped, or outside 110–250 degrees, the balls use the upper get and lower other
            // positions. From 110 to 180, while offs grows, the upper ball moves to its other
            // position. From 180 to 250, while offs shrinks, the lower ball moves to its get
            // position. Exactly 180 takes the first range.
            if (state == 0)
            {
                circle(g, ref ptUG, ref ptDS);
            }
            else if (110 <= angle && angle <= 180)
            {
                circle(g, ref ptUS, ref ptDS);
            }
            else if (180 <= angle && angle <= 250)
            {
                circle(g, ref ptUG, ref ptDG);
            }
            else
            {
                circle(g, ref ptUG, ref ptDS);
            }
            #endregion


            #region RUN STOP WASH按钮

            // Each button shows its letter except the one for the current state (R when running, P
            // when washing, S when stopped), which gets a coloured disc instead.
            for (int i = 0; i < rcRPS.Length; i++)
            {
                string txt = "";
                switch (i)
                {
                    case 0: txt = "R"; if (state == 1) continue; break;
                    case 1: txt = "P"; if (state == 2) continue; break;
                    case 2: txt = "S"; if (state == 0) continue; break;
                }
                CtrlPanel.DrawTxt(g, txt, rcRPS[i], Color.Black);
            }

            int j = 0;
            switch (state)
            {
                // j picks the button of the current state. sb is shared with circle and the port
                // fill, so its colour is set just before each use.
                case 0: sb.Color = Color.Red; j = 2; break;
                case 1: sb.Color = Color.YellowGreen; j = 0; break;
                case 2: sb.Color = Color.Cyan; j = 1; break;
            }
            RectangleF crl = rcRPS[j];
            crl.Inflate(-1, -1);
            g.FillEllipse(sb, crl);
            crl.Inflate(-2, -2);
            g.DrawEllipse(Pens.White, crl);

            #endregion

            #region 显示详细
            // The text is drawn right-aligned at the top-right corner of rect only when it has
            // non-blank content.
            if (str != null && !str.Trim().Equals(""))
                CtrlPanel.DrawTxt(g, str, rect.Right, rect.Top, StringAlignment.Far, Color.Black);
            #endregion

            #region 运动曲线计算
            // The angle moves only when a paint happens: 11 degrees per paint while running and 32
            // while washing, so the animation speed follows the repaint rate.
            if (state != 0)
            {
                angle += state == 1 ? 11 : 32;
                angle %= 360;
            }
            #endregion
        }



        /// <summary>
        /// Piston offset for a cam angle. It is R outside 110–250 degrees and thM within 10 degrees
        /// of 180; otherwise it is R / cos(70 - |180 - angle|). With height 100 (R 22.5, thM 45),
        /// angle 140 gives cos 30° ≈ 0.866 and an offset of about 26. At 170 the formula reaches R
        /// / cos 60° = 45, equal to thM, so both parts join.
        /// </summary>
        private float offset(float R, float angle)
        {
            if (angle <= 110 || angle >= 250) return R;

            angle = Math.Abs(180 - angle);
            if (angle <= 10) return thM;

            float cos = Convert.ToSingle(Math.Cos((70 - angle) * Math.PI / 180));
            return R / cos;
        }

        /// <summary>
        /// Ball centres are at 22.5% of the height for the upper valve and 77.5% for the lower. Get
        /// positions sit vr/2 toward the middle, other positions vr/2 toward the edge. The upper
        /// get is at half of vw and the upper other at a quarter; the lower valve swaps them.
        /// Subtracting vr turns the centre into the box corner.
        /// </summary>
        private void vcL(RectangleF rect, float vw, float vr, ref PointF ptL, bool up, bool get)
        {
            float vr2 = vr * 0.5f;
            if (up)
            {
                ptL.Y = rect.Top + rect.Height * 0.225f;
                if (get) ptL.Y += vr2; else ptL.Y -= vr2;
                if (get) ptL.X = rect.Left + vw * 0.5f; else ptL.X = rect.Left + vw * 0.25f;
            }
            else
            {
                ptL.Y = rect.Top + rect.Height * 0.775f;
                if (get) ptL.Y -= vr2; else ptL.Y += vr2;
                if (get) ptL.X = rect.Left + vw * 0.25f; else ptL.X = rect.Left + vw * 0.5f;
            }
            ptL.X -= vr;
            ptL.Y -= vr;
        }
        /// <summary>
        /// Moves the shared rcvc box to each corner and draws a red ball with a light grey rim;
        /// this overwrites sb's colour.
        /// </summary>
        private void circle(Graphics g, ref PointF u, ref PointF d)
        {
            sb.Color = Color.Red;
            rcvc.Location = u;
            g.FillEllipse(sb, rcvc);
            g.DrawEllipse(Pens.LightGray, rcvc);

            rcvc.Location = d;
            g.FillEllipse(sb, rcvc);
            g.DrawEllipse(Pens.LightGray, rcvc);
        }

        /// <summary>
        ///  组织更行界面的详细信息
        /// </summary>
        protected void updateInfo()
        {
            // set must have supplied a Pump as ctrl and a PumpData, since both are read directly.
            Pump p = ctrl as Pump;
            PumpData pd = this.pd;

            string sta = strs.Unknown, 
                    flowRate = "?", 
                    press = "?", 
                    minPress = "?", 
                    maxPress = "?";

            // Status 0 to 4 map to the stop, run, wash, over and under texts; any other value
            // keeps Unknown.
            switch (p.Status)
            {
                case 1: sta = strs.Pump_Run; break;
                case 0: sta = strs.Pump_Stop; break;
                case 2: sta = strs.Wash; break;
                case 3: sta = strs.Pump_Over; break;
                case 4: sta = strs.Pump_Under; break;
            }

            // Negative readings show as ?. Flow keeps three decimals; pressure is converted from
            // unit 0 to pd's unit and keeps two.
            if (!(p.flowRate < 0)) flowRate = p.flowRate.ToString("0.000");

            if (!(p.press < 0)) 
                press = (Util.convertPressUnit(p.press, 0, pd.pressUnit)).Value.ToString("0.00");

            // A null conversion compares false with >= 0, so it leaves ? just like a negative
            // value.
            float? min = Util.convertPressUnit(p.minPress, 0, pd.pressUnit);
            float? max = Util.convertPressUnit(p.maxPress, 0, pd.pressUnit);
            if (min >= 0) minPress = ((float)min).ToString("0.0");
            if (max >= 0) maxPress = ((float)max).ToString("0.0");

            // press后单位自从菜单选择的单位获取
            maxPress += Util.getPressUnitStr(pd.pressUnit);
            // Only the fields enabled in pd are added, each after a newline. When status is hidden
            // the text would start with a newline, which is then cut off.
            str = "";
            if (pd.shPumpStatus) str += sta;
            if (pd.shPumpFlow) str += "\n" + flowRate+" ml/min";
            if (pd.shPumpPress) str += "\n" + press + Util.getPressUnitStr(pd.pressUnit);
            if (pd.shPumpMinMax) str += "\n" + minPress + "~" + maxPress;

            if (str.IndexOf("\n") == 0) str = str.Substring(1);
            // Only status 1 and 2 animate; 0, 3, 4 and any other status give state 0, so an over-
            // or under-pressure pump is drawn stopped.
            state = (p.Status != 0) ?
                ((p.Status == 1) ? (byte)1 : (p.Status == 2 ? (byte)2 : (byte)0)) : (byte)0;
        }

        /// <summary>
        /// Stores what painting and clicks need; state and str are replaced by updateInfo on the
        /// next paint.
        /// </summary>
        public void set(Ctrl ctrl, PumpData pd, byte state, string str, PumpOpe pumpOpe)
        {
            this.state = state;
            this.str = str;
            this.ctrl = ctrl;
            this.pd = pd;
            this.pumpOpe = pumpOpe;
        }

        /// <summary>
        /// 批量开关泵
        /// </summary>
        /// <param name="status"></param>
        protected void Command(byte status, List<Pump> pumps)
        {
            // Status 2 washes each pump. When the wash settings dialog is off it calls Wash(0, 0).
            // Otherwise it opens a PumpWashSet window prefilled with the pump's washFlow and
            // washTime, whose onWash calls that pump's Wash. Any other status calls Run with true
            // only for 1, so 0 stops.
            foreach (Pump p in pumps)
            {
                if (status == 2)
                {
                    if (!pd.shCtrlWashSet)
                    {
                        p.Wash(0, 0);
                    }
                    else
                    {
                        pws = new PumpWashSet();
                        pws.flow = p.washFlow;
                        pws.time = p.washTime;
                        pws.onWash = new PumpWashSet.OnWash(p.Wash);
                        pws.Show();
                    }
                }
                else
                {
                    p.Run(status == 1);
                }
            }


        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // R and S show pumpOpe modally and act on its CheckedPumps only after OK; P
            // initialises it but washes just this pump without showing it.
            if (rcRPS[0].Contains(e.Location))
            {
                pumpOpe.Init(strs.StartPump, strs.OperatePump, ctrl as Pump);
                if (pumpOpe.ShowDialog() == DialogResult.OK)
                {
                    Command(1, pumpOpe.CheckedPumps);
                }
            }
            else if (rcRPS[1].Contains(e.Location))
            {
                pumpOpe.Init(strs.PurgePump, strs.OperatePump, ctrl as Pump);
                Command(2, new List<Pump>() { ctrl as Pump });
            }
            else if (rcRPS[2].Contains(e.Location))
            {
                pumpOpe.Init(strs.StopPump, strs.OperatePump, ctrl as Pump);
                if (pumpOpe.ShowDialog() == DialogResult.OK)
                {
                    Command(0, pumpOpe.CheckedPumps);
                }
            }
            else
            {
                // A click outside the buttons toggles this pump: stop when running or washing,
                // start when stopped, unless g.MsgCancel returns true.
                if (state != 0)
                {
                    if (g.MsgCancel(strs.StopPump, strs.OperatePump)) return;
                    Command(0, new List<Pump>() { ctrl as Pump });
                }
                else
                {
                    if (g.MsgCancel(strs.StartPump, strs.OperatePump)) return;
                    Command(1, new List<Pump>() { ctrl as Pump});
                }
            }
        }

    }
}
