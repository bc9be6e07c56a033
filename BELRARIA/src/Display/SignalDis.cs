/*
 * Draws one or more chromatogram signals in a shared frame and handles the mouse on it. A list of
 * up to 12 signals is kept with an index of the current one. The current signal sets the frame
 * color, Y unit, peak labels, custom labels and noise/drift lines, while every signal gets its
 * trace, valley marks and selected-peak fills. aux_disLg_z gathers the auxiliary instrument curves
 * and sets the Z axis before draw() paints them dotted. The mouse handlers share ptMsDown and the
 * moving/scaling/gl_moving flags: a left drag zooms or shows everything, a right drag pans, a
 * click picks a peak or a signal name, and a cross-cursor drag places a line label, previewed
 * through a native device context held in hdc until the next drag releases it.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Collections;
using SysVI;
using HardCtrl;
namespace BELRARIA.Display
{
	public class SignalDis:FrameDis
	{
		/// <summary>
		/// Read only while the cursor is the cross: MouseUp writes its logical position (and for a
		/// line, its end point) from the press and last move points, then passes it to
		/// OnGraphLabelEnd.
		/// </summary>
		public BELRARIA.Data.GraphLabel glTL;//双击左键添加的图元，双击左键按住移动右键直到放松结束。

        /// <summary>
        /// When true, the zoom rectangle is painted by invalidating and repainting in draw()
        /// instead of with the native pen, and no line-label preview is started.
        /// </summary>
        public bool real_refresh = false;//track在实时状态时，track本身在动，不能返回整个trackPanel，只能直接更新trackDis
        /// <summary>
        /// Checked in MouseUp; while true, a left click does not call pos_peak, so no peak gets
        /// selected.
        /// </summary>
        protected bool shield_click_peak = false;//采样过程中，为了防止峰属性改变，不允许右键弹出峰计算属性窗口。

        /// <summary>
        /// -1 means no signal; the constructor and ClearSignals set it, AddSignal moves it to 0 on
        /// the first add, and clicking a name row sets it to that row.
        /// </summary>
        public int current
        { get { return _current; } protected set { _current = value; } }
		/// <summary>
		/// Any out-of-range index yields null, so callers test the result for null rather than
		/// checking current themselves.
		/// </summary>
		public BELRARIA.Data.Signal CurSignal
		{get
		 {
             if (signals.Count == 0 || current < 0 || current >= signals.Count)
                 return null;
			 else
				 return signals[current] as BELRARIA.Data.Signal;
		 }}//当前信号，当鼠标在图表中左键点击时，返回所对应道的信号。

        /// <summary>
        /// Rebuilds the list from each chrom's signal in order, giving it the option color of the
        /// same index and making the one whose chrom is curChrom current. If curChrom is absent,
        /// current stays 0 from AddSignal, or -1 when chroms is empty; from the 13th chrom on
        /// nothing is added or colored.
        /// </summary>
        public void RefSignals(ArrayList chroms, BELRARIA.Data.Chrom curChrom)
        {
            ClearSignals();

            for(int i=0; i<chroms.Count; i++)
            {
                BELRARIA.Data.Chrom chrom = chroms[i] as BELRARIA.Data.Chrom;
                BELRARIA.Data.Signal signal = chrom.signal;
                if (!AddSignal(signal)) //超过12个不能添加了
                    return;
                signal.color = opt.colors[i];
                if (chrom == curChrom)
                    current = i;
            }
        }

        /// <summary>
        /// Refuses and leaves the list unchanged once 12 signals are held; a signal added while
        /// current is -1 becomes current.
        /// </summary>
        public bool AddSignal(BELRARIA.Data.Signal signal)
        {
            if (signals.Count >= 12)
                return false;

            signals.Add(signal);
            if (current == -1)
                current = 0;

            return true;
        }

		public void ClearSignals()
		{
            signals.Clear();
            current = -1;
		}

        /// <summary>
        /// Puts a background signal in slot 1 behind the one in slot 0: with one signal it is
        /// appended, with two the old slot 1 is replaced, any other count throws. The signal's own
        /// color is then overwritten with dim gray; current is not touched.
        /// </summary>
        public void SetBkSignal(BELRARIA.Data.Signal signal)
        {
            if (signals.Count == 0)
                throw new Exception("SignalDis.SetBkSignal");
            else if (signals.Count == 1)
                AddSignal(signal);
            else if (signals.Count == 2)
            {
                signals.RemoveAt(1);
                AddSignal(signal);
            }
            else
                throw new Exception("SignalDis.SetBkSignal");

            signal.color = Color.DimGray;
        }

        /// <summary>
        /// Keeps only slot 0 and makes it current, dropping what SetBkSignal added.
        /// </summary>
        public void ResetBkSignal()
        {
            this.signals.RemoveRange(1, this.signals.Count - 1);
            this.current = 0;
        }
        #region 成员变量
        /// <summary>
        /// Drag state, cleared on every MouseDown: moving is a right-drag pan, scaling a left-drag
        /// zoom, gl_moving a line-label drag whose preview has started.
        /// </summary>
        protected bool moving;
		protected bool scaling;
        protected bool gl_moving;
        int _current;
        /// <summary>
        /// Elements are Data.Signal; their index is also the index of their color, name row and hit
        /// rectangle.
        /// </summary>
        private ArrayList signals = new ArrayList();

        /// <summary>
        /// One hit rectangle per name row, rebuilt at the end of each draw(), so MouseDown,
        /// MouseMove and DoubleClick test the rows of the last paint.
        /// </summary>
        private Rectangle[] rcNames = new Rectangle[0];
        /// <summary>
        /// Fill for selected peaks; draw() creates a new one only when the needed foreground or
        /// background color differs.
        /// </summary>
        private HatchBrush hb = new HatchBrush(HatchStyle.Percent20, Color.Red, Color.White);
        private Pen penScaling = new Pen(Color.Red);
        private Pen lbPen = new Pen(Color.Black);
        private Point ptMsDown;//记录右键点击位置。
        /// <summary>
        /// End of the last previewed label line; X equal to int.MinValue means none was drawn yet,
        /// so draw_line skips the erase.
        /// </summary>
        private Point ptTemp;
        /// <summary>
        /// View at the start of a right drag; every move offsets a fresh clone of it, so the shift
        /// is measured from the drag start and does not add up across moves.
        /// </summary>
        private DisLg dlMovingBegin;
        /// <summary>
        /// Zoom rectangle in screen coordinates, kept with positive width and height whichever way
        /// the mouse goes from ptMsDown.
        /// </summary>
        private Rectangle rcMsScaling;

        #endregion 成员变量

        #region 构造函数
		public SignalDis()
		{
            penScaling.DashStyle = DashStyle.Dot;

            txtY = BELRARIA.Common.Strs.General.Signal;
            current = -1;
		}
		#endregion 构造函数

        #region 坐标计算

        /// <summary>
        /// With no signals the frame is black and the base preparation runs after that; otherwise
        /// the base runs first and then the frame color and Y unit follow the current signal.
        /// </summary>
        protected override bool drawEvrmPrep()
        {
            if (signals.Count == 0)
            {
                frmColor = Color.Black;
                return base.drawEvrmPrep();
            }
            else
            {
                bool rt = base.drawEvrmPrep();
                frmColor = CurSignal.color;
                // Any unit other than mAu is labelled mV.
                unitY = CurSignal.sigUnit == SignalUnit.mAu ? "[mAu]" : "[mV]";
                return rt;
            }
        }

        /// <summary>
        /// Auxiliary curves drawn dotted by draw(); reset to empty on each call so stale curves
        /// vanish when nothing is to be shown.
        /// </summary>
        SysVI.RealInfo[] showRIs;
        protected override void aux_disLg_z()
        {
            base.aux_disLg_z();

            showRIs = new SysVI.RealInfo[] { };

            int i;
            // Clearing CurRIs on every signal happens before the early returns, so no signal keeps
            // curves from an earlier layout.
            for (i = 0; i < signals.Count; i++)
                (signals[i] as Data.Signal).CurRIs = null;

            if (InsConfigAuxDis != null)//以上代码已经为调整仪器参数准备了CurRI。如果不是显示仪器参数，屏蔽下面代码。
                return;

            if (CurSignal == null)
                return;
            if (AuxStyle == SysVI.AuxStyle.None)
                return;

            // With auxCurrent only the current signal's curves are shown; otherwise every signal's
            // curves are appended into one array, each tinted with its signal's color.
            if (opt.auxCurrent)
            {
                showRIs = CurSignal.RetStyle(AuxStyle, opt.auxNs);
                set_color(showRIs,CurSignal.color);
            }
            else
            {
                Data.Signal signal;
                SysVI.RealInfo[] ris;
                for (i = 0; i < signals.Count; i++)
                {
                    signal = signals[i] as Data.Signal;
                    ris = signal.RetStyle(AuxStyle, opt.auxNs);
                    set_color(ris, signal.color);
                    BaseClamp.Append(ref showRIs, ris, true);
                }
            }

            // Z runs from zero to 10% above the largest zMax; e.g. a peak pressure of 200 gives a
            // top of 220, and with no curves the top stays 0.
            disLg.zFrom = 0;
            float z = 0;
            for (i = 0; i < showRIs.Length; i++)
                z = Math.Max(z, showRIs[i].zMax);
            disLg.zTo = z * 1.1f;
            // Only pressure and the two temperature styles set the Z unit and title; any other
            // style keeps what was set before.
            switch (AuxStyle)
            {
                case SysVI.AuxStyle.Pressure:
                    unitZ = "[psi]";
                    txtZ = Common.Strs.InstruWin.Pressure;
                    break;
                case SysVI.AuxStyle.ThermostatTemp:
                case SysVI.AuxStyle.ProgTemp:
                    unitZ = "[℃]";
                    txtZ = Common.Strs.InstruWin.Temp;
                    break;
            }
        }

        /// <summary>
        /// Overwrites each curve's color in place.
        /// </summary>
        private void set_color(SysVI.RealInfo[] ris, Color color)
        {
            for (int i = 0; i < ris.Length; i++)
                ris[i].color = color;
        }

        #endregion 坐标计算

        #region 作图
        /// <summary>
        /// Paints in layers, later ones on top: base frame, selected-peak fills, grid, peak
        /// baselines, labels of the current signal and its custom labels, signal traces with valley
        /// marks, auxiliary curves, name rows, noise and drift lines, and the zoom rectangle in
        /// repaint mode.
        /// </summary>
        protected override void draw()
        {
            base.draw();

            int i;
            // WritePlay is called on every signal before any trace is drawn from signal.play
            // further down.
            for (i = 0; i < signals.Count; i++)
            {
                BELRARIA.Data.Signal signal = signals[i] as BELRARIA.Data.Signal;
				signal.WritePlay(this);
			}

			for (i = 0; i < signals.Count; i++)
			{
                BELRARIA.Data.Signal signal = signals[i] as BELRARIA.Data.Signal;
                pen.Color = Color.Red;
                pen.DashStyle = DashStyle.Solid;
				// Every peak inside the view gets WritePlay; only selected peaks with a non-empty
				// polygon are filled and marked with crosses at both baseline ends.
				for(int n=0; n<signal.PeaksNum; n++)
				{
					Peak peak = signal.RetPeak(n);
                    if (!peak.IsShown(disLg))
                        continue;
                    peak.WritePlay(frmRC, disChain.Current, lgToScrX, lgToScr2);
                    if (peak.selected && peak.play.Length != 0)
                    {
                        Color color = signal.color;
                        // With pkColorByCali the compound's color replaces the signal's, unless
                        // the compound is missing or its color is Transparent.
                        if (opt.pkColorByCali && peak.compound != null && peak.compound.info.color != Color.Transparent)
                            color = peak.compound.info.color;
                        if (hb.ForegroundColor != color || hb.BackgroundColor != opt.backColor)
                            hb = new HatchBrush(HatchStyle.Percent20, color, opt.backColor);
                        g.FillPolygon(hb, peak.play);
                        drawMarkBV(peak.lfBsV);
                        drawMarkBV(peak.rtBsV);
                    }
				}
			}

            int gridW, gridH;float stepYScr, stepXScr,a;
            if (opt.grid)
            {
                gridH = Math.Max(2, frmRC.Height / 100);
                gridW = Math.Max(2, frmRC.Width / 200);
                stepYScr = (float)frmRC.Height / (float)gridH;
                stepXScr = (float)frmRC.Width / (float)gridW;
                pen.Color = Color.Gray;
                pen.DashStyle = DashStyle.Dash;
                for (i = 1; i < gridH; i++)
                {
                    a = frmRC.Top + i*stepYScr;
                    g.DrawLine(pen, frmRC.Left, a, frmRC.Right, a);
                }
                for (i = 1; i < gridW; i++)
                {
                    a = frmRC.Left + i*stepXScr;
                    g.DrawLine(pen, a, frmRC.Top, a, frmRC.Bottom);
                }

            }

            // Baselines of every visible peak of every signal, in the signal's color and the
            // configured dash style; peaks with empty play2 are skipped.
            if (opt.blShow)
            {
                pen.DashStyle = opt.blStyle;
                for (i = 0; i < signals.Count; i++)
                {
                    BELRARIA.Data.Signal signal = signals[i] as BELRARIA.Data.Signal;
                    pen.Color = signal.color;
                    for (int n = 0; n < signal.PeaksNum; n++)
                    {
                        Peak peak = signal.RetPeak(n);
                        if (!peak.IsShown(disLg) || peak.play2.Length == 0)
                            continue;
                        DrawLines(g, pen, peak.play2);
                    }
                }
            }
            // Resets the dash style left by the grid or baseline passes.
            pen.DashStyle = DashStyle.Solid;
            #region 峰标及峰积分结果
            if (CurSignal != null)
            {
                sb.Color = pen.Color = CurSignal.color;
                for (int n = 0; n < CurSignal.PeaksNum; n++)
                {
                    Peak peak = CurSignal.RetPeak(n);
                    // Only peaks whose retention time lies strictly inside the visible X range get
                    // a mark and labels.
                    if (disLg.xFrom < peak.pkRT && peak.pkRT < disLg.xTo)
                    {
                        PointF pt = new PointF(peak.pkRT, CurSignal.RetY(peak.pkN));
                        PointF ptScr = lgToScr2(pt);

                        // drawMarkV shifts ptScr 3 px off the curve and each drawStr below shifts
                        // it one text height further, so the chosen labels stack outward from the
                        // peak top, upward for positive peaks and downward for negative ones.
                        drawMarkV(peak.positive, ref ptScr);

                        if (opt.pkNo)
                            drawStr(peak.positive, (n + 1).ToString(), ref ptScr);
                        if (opt.pkRT)
                            drawStr(peak.positive, peak.pkRT.ToString("0.000"), ref ptScr);
                        if (opt.pkHeight)
                            drawStr(peak.positive, str_area_height(peak.height), ref ptScr);
                        if (opt.pkArea)
                            drawStr(peak.positive, str_area_height(peak.area), ref ptScr);
                        if (opt.pkName)
                        {
                            if (peak.name != "")
                                drawStr(peak.positive, peak.name, ref ptScr);
                            if (peak.solvent)
                                drawStr(peak.positive, BELRARIA.Common.Strs.General.Solvent, ref ptScr);
                        }
                        if (opt.pkGroup && peak.grpName != "")
                            drawStr(peak.positive, peak.grpName, ref ptScr);
                    }
                }
                #region 自定义的图元
                // User labels stored on the current signal's chrom: texts centered on their
                // logical position, lines drawn with their own color, style and width.
                if (CurSignal.chrom != null && CurSignal.chrom.tpProc != null)
                {
                    Data.LbText[] lbs;
                    Data.LbLine[] lls;
                    lbs = CurSignal.chrom.tpProc.lbTexts;
                    lls = CurSignal.chrom.tpProc.lbLines;

                    for (i = 0; i < lbs.Length; i++)
                    {
                        Data.LbText lb = lbs[i];
                        SizeF size = g.MeasureString(lb.text, lb.font);
                        PointF pt = lgToScr(lb.pos);
                        PointF ptScr = new PointF(pt.X - size.Width / 2, pt.Y - size.Height / 2);
                        sb.Color = lb.color;
                        g.DrawString(lb.text, lb.font, sb, ptScr);
                    }
                    for (i = 0; i < lls.Length; i++)
                    {
                        Data.LbLine lb = lls[i];
                        PointF pt1 = lgToScr(lb.pos);
                        PointF pt2 = lgToScr(lb.pos2);
                        lbPen.Color = lb.color;
                        lbPen.DashStyle = lb.style;
                        lbPen.Width = lb.par1;
                        // The line runs from pos to pos2, so the arrow head sits at pos2.
                        lbPen.EndCap = LineCap.ArrowAnchor;
                        g.DrawLine(lbPen, pt1, pt2);
                    }
                }
                #endregion 自定义的图元

            }
            #endregion 峰标及峰积分结果

            // Traces of signals with fewer than two points are skipped; each drawn trace then gets
            // a tick at every valley.
            for (i = 0; i < signals.Count; i++)
            {
                BELRARIA.Data.Signal signal = signals[i] as BELRARIA.Data.Signal;
                if (signal.play.Count <= 1)
                    continue;

                pen.Color = signal.color;
                DrawLines(g, pen, signal.play.ToArray(typeof(PointF)) as PointF[]);

                PointF ptLg, ptScr;
                int n, yn;
                for (n = 0; n < signal.ValesNum; n++)
                {
                    yn = signal.RetValeN(n);
                    // Valleys whose index falls outside the signal's begN..endN range are skipped.
                    if (yn < signal.begN || yn > signal.endN)
                        continue;
                    ptLg = new PointF(signal.RetX(yn),signal.RetY(yn));
                    ptScr = lgToScr2(ptLg);
                    drawMarkV(true, ref ptScr);
                }
            }
            // Auxiliary curves from aux_disLg_z, dotted, each in its signal's color.
            pen.DashStyle = DashStyle.Dot;
            for (i = 0; i < showRIs.Length; i++)
            {
                if (showRIs[i].play.Count <= 1)
                    continue;
                pen.Color = showRIs[i].color;
                DrawLines(g, pen, showRIs[i].play.ToArray(typeof(PointF)) as PointF[]);
            }

            // Name rows fill the right quarter of the frame, one txtHeight per row from the top,
            // after a column as wide as a check mark that holds the √ of the current signal.
            Array.Resize(ref rcNames, signals.Count);
            int w = Common.G.Width(g, "√", opt.font);
            int left = Convert.ToInt32(frmRC.Left + frmRC.Width * 0.75f);
            Color offColor = Common.G.OffColor(opt.backColor, -10);
            for (i = 0; i < signals.Count; i++)
            {
                BELRARIA.Data.Signal signal = signals[i] as BELRARIA.Data.Signal;
                rcNames[i].X = left + w;
                rcNames[i].Y = frmRC.Top + i * txtHeight + 1;
                rcNames[i].Width = Convert.ToInt32(frmRC.Width * 0.25f) - w;
                rcNames[i].Height = txtHeight - 1;
                // Half-transparent background one shade off the back color.
                sb.Color = Color.FromArgb(128, offColor);
                if (ctrl != null) //ctrl == null 代表只为生成计算结果文件，不涉及到画图。
                    g.FillRectangle(sb, rcNames[i]);
                sb.Color = signal.color;
                string str = signal.name;
                // A signal that is sampling is prefixed with ⊙.
                if (signal.sampling)
                    str = "⊙ " + str;
                g.DrawString(str, opt.font, sb, rcNames[i]);
                if (i == current)
                    g.DrawString("√", opt.font, sb, left, rcNames[i].Y);
            }
            SysVI.Parallel[] parallels;
            // Noise and drift lines of the current signal are drawn only when the matching global
            // flags are set; they take the pen color left from the last trace.
            if (CurSignal != null && BELRARIA.Common.G.dis_noise)
            {
                parallels = CurSignal.parallelENs;
                if (parallels != null)
                    for (i = 0; i < parallels.Length; i++)
                        drawParallel(parallels[i]);
            }
            if (CurSignal != null && BELRARIA.Common.G.dis_drift)
                drawParallel(CurSignal.parallelED);


            // With a native DC held, the rectangle is instead drawn from the mouse handlers by
            // drawScalingRect.
            if (CurSignal != null && (real_refresh || hdc == IntPtr.Zero) && scaling)//在正常画图过程中，不应该有这个（实时里特殊，所以放这里）
            {
                this.penScaling.Color = CurSignal.color;
                g.DrawRectangle(penScaling, rcMsScaling);
            }
        }

        /// <summary>
        /// Moves btmCenter one text height outward (up for positive, down for negative) and draws
        /// the text between the old and new position, centered on X. The text is dropped if the
        /// moved point has left frmRC, so labels pushed past the frame edge vanish.
        /// </summary>
        private void drawStr(bool positive, string str, ref PointF btmCenter)
        {
            SizeF sizeF = g.MeasureString(str, opt.font);
            if (positive)
                btmCenter.Y -= sizeF.Height - 2f;
            PointF dot = btmCenter;
            dot.X -= sizeF.Width / 2;
            if (!positive)
                btmCenter.Y += sizeF.Height - 2f;
            if(frmRC.Contains(Convert.ToInt32(btmCenter.X),Convert.ToInt32(btmCenter.Y)))//一些标识及结果去除！
                g.DrawString(str, opt.font, sb, dot);
        }
        /// <summary>
        /// Draws a 6 px tick on the curve and leaves pt at its outer end, 3 px away, so label
        /// stacking starts there; pt is moved even when blMark hides the tick.
        /// </summary>
        private void drawMarkV(bool positive, ref PointF pt)
        {
            PointF ptAnother = pt;
            if (positive)
            {
                pt.Y -= 3;
                ptAnother.Y += 3;
            }
            else
            {
                pt.Y += 3;
                ptAnother.Y -= 3;
            }
            if(opt.blMark)
                g.DrawLine(pen, pt, ptAnother);
        }
        /// <summary>
        /// Draws an 8×8 px cross centered on the point, skipped when its X lies outside the frame.
        /// </summary>
        private void drawMarkBV(PointF ptCenter)
        {
            if (ptCenter.X < frmRC.Left || ptCenter.X > frmRC.Right)
                return;
            PointF pt = ptCenter;
            pt.X -= 4;
            pt.Y -= 4;
            PointF another = ptCenter;
            another.X += 4;
            another.Y += 4;
            if (opt.blMark)
                g.DrawLine(pen, pt, another );
            pt = ptCenter;
            pt.X -= 4;
            pt.Y += 4;
            another = ptCenter;
            another.X += 4;
            another.Y -= 4;
            if(opt.blMark )
                g.DrawLine(pen, pt, another );
        }
        /// <summary>
        /// Picks fewer decimals for larger values: 0.5 gives "0.500", 5.25 gives "5.25", 42.37
        /// gives "42.4", 1234.6 gives "1235"; negative values take the first branch.
        /// </summary>
        private string str_area_height(float value)
        {
            string strFormat = "0";
            if (value < 1)//类似，即使有标准值，也不能固定小数位数，不然1会显示为1.0000
                strFormat = "0.000";
            else if (value < 10)
                strFormat = "0.00";
            else if (value < 100)
                strFormat = "0.0";
            else
                strFormat = "0";
            return value.ToString(strFormat);
        }
        /// <summary>
        /// Draws only the upper and lower edges of the band, UL–UR and DL–DR, in the current pen
        /// color; null is ignored and the pen is left in DashDotDot.
        /// </summary>
        private void drawParallel(Parallel parallel)
        {
            if (parallel == null)
                return;

            PointF pt1 = lgToScr(parallel.UL);
            PointF pt2 = lgToScr(parallel.UR);
            PointF pt3 = lgToScr(parallel.DL);
            PointF pt4 = lgToScr(parallel.DR);

            pen.DashStyle = DashStyle.DashDotDot;

            g.DrawLine(pen, pt1, pt2);
            g.DrawLine(pen, pt3, pt4);
        }
        #endregion 作图

        #region 输出时间和响应值----坐标，上默认输出实时点的时间和响应值。
		/// <summary>
		/// Each time the base reports that it drew the mouse value, the integer CurSignal.RetX
		/// gives for the mouse's logical X is written on the control's own graphics in a 100 px box
		/// above the frame, 50 px right of its left edge.
		/// </summary>
		protected override bool DrawMsLgValue()
		{
			bool rt = base.DrawMsLgValue();
			if(rt && CurSignal != null)
			{
				PointF pt = scrToLg(ptMsMove);
				int n = CurSignal.RetX(pt.X);

                string strN = n.ToString();

                Rectangle rcText = new Rectangle(0, 0, 100, frmRC.Top - 1);
                rcText.Location = new Point(frmRC.Left+50, frmRC.Top - txtHeight);
                sb.Color = opt.backColor;
                // The box is first cleared with the back color so the previous number does not
                // show through.
                gCtrl.FillRectangle(sb, rcText);
                sb.Color = Color.Black;
                gCtrl.DrawString(strN, opt.font, sb, rcText);
            }
			return rt;
		}
		#endregion 坐标

		#region 事件 
        public event MsChooseChm OnMsChooseChm;
        public event MsChoosePeak OnMsChoosePeak;
        public event MsRightToLeft OnMsRightToLeft;
        public event GraphLabelEnd OnGraphLabelEnd;
		/// <summary>
		/// Records the press point and clears all drag flags; a press on a name row makes that
		/// signal current and either raises OnMsChooseChm or repaints.
		/// </summary>
		protected override void MouseDown(object sender, MouseEventArgs e) 
		{
            base.MouseDown(sender, e);

            ptMsDown = e.Location;
            moving = scaling = gl_moving = false;

			for(int i=0; i<rcNames.Length; i++)
				if(rcNames[i].Contains(e.Location))
				{
					// Peaks of the signal that was current are deselected before switching.
					for (int n = 0; n < CurSignal.PeaksNum; n++)
						CurSignal.RetPeak(n).selected = false;
					current = i;
                    if (OnMsChooseChm != null)//如果点击修改峰属性窗口中的颜色按钮，dlSimpChn为null
                        OnMsChooseChm(current);
                    else//如果右键出来的菜单选，项不用这个
                        ctrl.Invalidate();
					return ;
				}
        }

        protected override void MouseMove(object sender, MouseEventArgs m)
        {
            base.MouseMove(sender, m);
            if (ctrl.Cursor == Cursors.Default)
            {
                // A left drag counts only once the mouse is at least 10 px away on both axes, so a
                // purely horizontal or vertical drag never starts a zoom.
                if (m.Button == MouseButtons.Left && Math.Abs(m.X - ptMsDown.X) >= 10 && Math.Abs(m.Y - ptMsDown.Y) >= 10)
                {
                    if (!scaling)
                    {
                        // Any DC from the previous drag is released and a fresh one with a pen in
                        // the frame color and the SetROP2 raster mode is taken, so drawScalingRect
                        // can draw straight onto the window.
                        if (!real_refresh)
                        {
                            try
                            {
                            releaseDC();
                            hdc = GetDC(ctrl.Handle);
                            hpen = CreatePen(2, 1, ColorTranslator.ToWin32(frmColor));
                            SetROP2(hdc, 10);
                            hpenOld = SelectObject(hdc, hpen);
                            }
                            // Mono: no user32/gdi32, the rectangle is painted in draw() (no DC) as in real-time mode.
                            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException) { hdc = IntPtr.Zero; }
                        }
                        // scaling is set on the first qualifying move even if no DC was obtained;
                        // the rectangle first appears on the next move.
                        scaling = true;
                    }
                    else
                    {
                        // Drawing the previous rectangle again removes it under the XOR preview
                        // before the new one is drawn.
                        if (!real_refresh)
                            drawScalingRect();
                        rcMsScaling.X = Math.Min(ptMsDown.X, m.X);
                        rcMsScaling.Y = Math.Min(ptMsDown.Y, m.Y);
                        rcMsScaling.Width = Math.Abs(ptMsDown.X - m.X);
                        rcMsScaling.Height = Math.Abs(ptMsDown.Y - m.Y);
                        if (real_refresh || hdc == IntPtr.Zero)
                            ctrl.Invalidate();
                        else
                            drawScalingRect();
                    }
                }
                // Right drag pans the view.
                if (m.Button == MouseButtons.Right)
                {
                    if (!moving)
                    {
                        // The first move appends a copy of the current view, so later moves only
                        // Replace that new entry and the view before the drag stays one entry back
                        // in disChain.
                        dlMovingBegin = disChain.Current.Clone();
                        disChain.Append(dlMovingBegin.Clone(), true);//原记录进记录链
                        moving = true;
                    }
                    else
                    {
                        // Screen Y grows downward and logical Y upward, so X is start minus mouse
                        // and Y is mouse minus start; e.g. dragging 20 px right gives a negative X
                        // offset, moving the view toward smaller X so the data follow the mouse.
                        SizeF size = scrToLg(new Size(ptMsDown.X - m.X, m.Y - ptMsDown.Y));
                        DisLg dl = dlMovingBegin.Clone();
                        dl.Offset(size.Width, size.Height);
                        disChain.Replace(dl, true);//替换记录值。
                        ctrl.Invalidate();
                    }
                }
            }
            if (ctrl.Cursor == Cursors.Cross)
            {
                if (glTL is Data.LbLine)
                    if (!real_refresh && m.Button == MouseButtons.Left 
                        && Math.Abs(m.X - ptMsDown.X) >= 10 && Math.Abs(m.Y - ptMsDown.Y) >= 10)
                    {
                        // The preview pen takes the label's own style, width and color.
                        if (!gl_moving)
                        {
                            try
                            {
                            releaseDC();
                            hdc = GetDC(ctrl.Handle);
                            Data.LbLine L = glTL as Data.LbLine;
                            hpen = CreatePen(
                                (int)L.style,L.par1,ColorTranslator.ToWin32(L.color));
                            SetROP2(hdc, 10);
                            hpenOld = SelectObject(hdc, hpen);
                            }
                            // Mono: no user32/gdi32, the arrow is placed without the XOR preview.
                            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException) { hdc = IntPtr.Zero; }
                            gl_moving = true;
                            ptTemp.X = int.MinValue;
                        }
                        else
                        {
                            // Draws the previous line again to erase it, then draws to the current
                            // mouse point and remembers that point.
                            draw_line(ptMsDown, ptTemp);
                            draw_line(ptMsDown, ptTemp = ptMsMove);
                        }
                    }
                if(glTL is Data.LbText)
                {

                }
            }
            else
            {
                // Outside label placement the cursor becomes a hand over a name row and default
                // elsewhere.
                ctrl.Cursor = Cursors.Default;
                for (int i = 0; i < rcNames.Length; i++)
                    if (rcNames[i].Contains(m.Location))
                    {
                        ctrl.Cursor = Cursors.Hand;
                        return;
                    }
            }
        }

        protected override void MouseUp(object sender, MouseEventArgs m)
        {
            base.MouseUp(sender, m);

            if (scaling)
            {
                // Draws the last rectangle once more to take it off the window.
                drawScalingRect();
                // Releasing left of the start fits the current signal fully and raises
                // OnMsRightToLeft; releasing right of it zooms to the rectangle; releasing at the
                // same X does neither.
                if (m.X < ptMsDown.X)
                {
                    FullShow();
                    if (OnMsRightToLeft != null) OnMsRightToLeft();
                }
                if (m.X > ptMsDown.X)
                {
                    PointF ptFrom, ptTo;
                    DisLg dl;
                    ptFrom = scrToLg(rcMsScaling.Location);
                    ptTo = scrToLg(new Point(rcMsScaling.Right, rcMsScaling.Bottom));
                    dl = disChain.Current.Clone();
                    dl.xFrom = ptFrom.X;
                    dl.xTo = ptTo.X;
                    // yFrom takes the bottom edge and yTo the top because screen Y is inverted.
                    dl.yFrom = ptTo.Y;
                    dl.yTo = ptFrom.Y;
                    disChain.Append(dl);
                }
                rcMsScaling.Width = rcMsScaling.Height = -1;//为了保证零 移动到零 放手的时候不划抖码
                ctrl.Invalidate();
            }
            // A left click with no zoom or pan, pressed inside the frame, selects the peak under
            // the press point.
            if (!shield_click_peak && !scaling && !moving && m.Button == MouseButtons.Left
                && CurSignal != null && frmRC.Contains(ptMsDown))
            {
                pos_peak(ptMsDown, true);
            }
            // A right click with no pan on a ChnlPanel opens its context menu at the mouse.
            if (!scaling&&!moving&&m.Button == MouseButtons.Right && ctrl is Instrument.ChnlPanel)
                (ctrl as Instrument.ChnlPanel).cms.Show(ctrl, m.Location);

            if (ctrl.Cursor == Cursors.Cross)
            {
                if (m.Button == MouseButtons.Left)
                {
                    glTL.pos = scrToLg(ptMsDown);
                    if(glTL is Data.LbLine)
                    {
                        Data.LbLine lb = glTL as Data.LbLine;
                        lb.pos2 = scrToLg(ptMsMove);
                    }
                    if (glTL is Data.LbText)
                    {
                    }
                    // A line label is reported only if its drag actually started; a text label is
                    // reported on any left release.
                    if (OnGraphLabelEnd != null)
                        if ((glTL is Data.LbLine && gl_moving) || glTL is Data.LbText)
                            OnGraphLabelEnd(glTL);
                }
                // Any release in label mode ends it by restoring the default cursor.
                ctrl.Cursor = Cursors.Default;
            }
        }
        /// <summary>
        /// Deselects every peak, then hit-tests the press point against the current signal's
        /// visible peaks: its data index must lie strictly between the left and right valley
        /// indexes and its logical Y between baseline and curve there, in the other order for
        /// negative peaks. A miss returns null with nothing selected. With peak false, a hit on a
        /// grouped peak selects all of that group and returns the group without raising
        /// OnMsChoosePeak.
        /// </summary>
        protected SysVI.Peak pos_peak(Point point, bool peak)
        {
            if (CurSignal == null)
                return null;
            PointF ptLg = scrToLg(point);
            int n = CurSignal.RetX(ptLg.X);

            for (int i = 0; i < CurSignal.PeaksNum; i++)
                CurSignal.RetPeak(i).selected = false;

            for (int i = 0; i < CurSignal.PeaksNum; i++)
            {
                SysVI.Peak pkSeled = CurSignal.RetPeak(i);
                if (!pkSeled.IsShown(disLg))
                    continue;

                if (pkSeled.LfV.N < n && n < pkSeled.RtV.N)
                {
                    float y1 = pkSeled.Y(n);
                    // bsYs starts at the left valley, so index n maps to n - LfV.N; e.g. with
                    // LfV.N 100 and n 130 the baseline value is bsYs[30].
                    float y2 = pkSeled.bsYs[n - pkSeled.LfV.N];
                    if ((pkSeled.positive && y2 < ptLg.Y && ptLg.Y < y1)
                        || (!pkSeled.positive && y1 < ptLg.Y && ptLg.Y < y2))
                    {
                        pkSeled.selected = true;
                        if (!peak)
                            for (int g = 0; g < CurSignal.groups.Length; g++)
                            {
                                Group gSeled = CurSignal.groups[g];//这里一定要像for循环一样判断!
                                if (Array.IndexOf(gSeled.pkLinks, pkSeled) < 0)
                                    continue;

                                for (int k = 0; k < gSeled.pkLinks.Length; k++)
                                    gSeled.pkLinks[k].selected = true;
                                return gSeled;
                            }
                        if (OnMsChoosePeak != null)
                            OnMsChoosePeak(pkSeled);
                        return pkSeled;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// On a name row, appends a view fitted to the current signal using Height2th as top;
        /// anywhere else the base handles it.
        /// </summary>
        protected override void DoubleClick(object sender, EventArgs e)//双击修改Y最大最小值
        {
            if (CurSignal == null)
                return;
            for (int i = 0; i < rcNames.Length; i++)
                if (rcNames[i].Contains(ptMsDown))
                {
                    DisLg dl = RetDisLg(CurSignal,false);
                    disChain.Append(dl);
                    ctrl.Invalidate();
                    return;
                }
            base.DoubleClick(sender, e);
        }

        /// <summary>
        /// X spans delay to delay + 1.1×Time; Y spans MinV less 5% of the range to max plus 10%,
        /// where max is MaxV if full else Height2th. E.g. MinV 0 and max 100 give -5 to 110. An
        /// axis of zero size or with an infinite end is reset instead.
        /// </summary>
        public DisLg RetDisLg(BELRARIA.Data.Signal signal,bool full)
        {
            DisLg dl = disChain.Current.Clone();
            dl.xFrom = signal.delay;
            dl.xTo = signal.Time * 1.1f + signal.delay;
            if (dl.X == 0 || float.IsInfinity(dl.xFrom) || float.IsInfinity(dl.xTo))
                dl.ResetX();

            float max = full ? signal.MaxV : signal.Height2th;
            float range = max - signal.MinV;
            dl.yFrom = signal.MinV - range * 0.05f;
            dl.yTo = max + range * 0.1f;
            if (dl.Y == 0 || float.IsInfinity(dl.yFrom) || float.IsInfinity(dl.yTo))
                dl.ResetY();

            return dl;
        }
        /// <summary>
        /// Appends a view showing the whole current signal; does nothing without one.
        /// </summary>
        private void FullShow()
        {
            if (signals.Count == 0 || current == -1)
                return;

            disChain.Append(RetDisLg(CurSignal,true));
        }

		#endregion 事件 

        #region 鼠标双击打开图元属性表
        /// <summary>
        /// Native calls used only for the drag previews.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("USER32.DLL")]
        public static extern IntPtr GetDC(IntPtr hwnd);
        [System.Runtime.InteropServices.DllImport("USER32.DLL")]
        public static extern IntPtr ReleaseDC(IntPtr hwnd, IntPtr hdc);
        [System.Runtime.InteropServices.DllImport("GDI32.DLL")]
        public static extern IntPtr SetROP2(IntPtr hdc, int rop);
        [System.Runtime.InteropServices.DllImport("GDI32.DLL")]
        public static extern IntPtr MoveToEx(IntPtr hdc, int x, int y, IntPtr lpPoint);
        [System.Runtime.InteropServices.DllImport("GDI32.DLL")]
        public static extern IntPtr LineTo(IntPtr hdc, int x, int y);
        /// <summary>
        /// Window DC kept between drags; IntPtr.Zero means none, which makes drawScalingRect and
        /// draw_line do nothing and makes the zoom rectangle repaint-drawn.
        /// </summary>
        IntPtr hdc = IntPtr.Zero;

        [System.Runtime.InteropServices.DllImport("Gdi32.dll")]
        static extern IntPtr CreatePen(int fnPenStyle, int width, int color);
        [System.Runtime.InteropServices.DllImport("Gdi32.dll")]
        static extern IntPtr SelectObject(IntPtr hdc, IntPtr obj);
        [System.Runtime.InteropServices.DllImport("Gdi32.dll")]
        static extern bool DeleteObject(IntPtr obj);
        /// <summary>
        /// Pen created for the preview and the pen it displaced in the DC, restored by releaseDC.
        /// </summary>
        IntPtr hpen = IntPtr.Zero, hpenOld = IntPtr.Zero;

        /// <summary>释放上次拖动的DC和画笔</summary>
        void releaseDC()
        {
            // Restores the old pen before deleting the created one, then releases the DC; hdc
            // itself is not cleared here, and both callers assign it right after.
            if (hdc == IntPtr.Zero) return;
            SelectObject(hdc, hpenOld);
            DeleteObject(hpen);
            ReleaseDC(this.ctrl.Handle, hdc);
        }

        /// <summary>
        /// Traces the rectangle's outline clockwise from its top-left corner; skipped for an empty
        /// rectangle or when no DC is held.
        /// </summary>
        protected override void drawScalingRect()
        {
            if (rcMsScaling.Width <= 0 || rcMsScaling.Height <= 0 || hdc == IntPtr.Zero)
                return;
            MoveToEx(hdc, rcMsScaling.X, rcMsScaling.Y, IntPtr.Zero);
            LineTo(hdc, rcMsScaling.Right, rcMsScaling.Top);
            LineTo(hdc, rcMsScaling.Right, rcMsScaling.Bottom);
            LineTo(hdc, rcMsScaling.X, rcMsScaling.Bottom);
            LineTo(hdc, rcMsScaling.X, rcMsScaling.Y);
        }

        /// <summary>
        /// Skipped until a first end point exists or when no DC is held.
        /// </summary>
        private void draw_line(Point pt1, Point pt2)
        {
            if (pt2.X == int.MinValue || hdc == IntPtr.Zero)
                return;
            MoveToEx(hdc, pt1.X, pt1.Y, IntPtr.Zero);
            LineTo(hdc, pt2.X, pt2.Y);
        }

        #endregion 鼠标双击打开图元属性表
    }
}
