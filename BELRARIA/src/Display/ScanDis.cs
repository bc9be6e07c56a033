/*
 * Displays up to 12 spectra on a framed plot, labels their maxima in red and their minima in blue,
 * and lists their names in a legend on the right, where a click selects the current spectrum. The
 * visible range comes from the disChain history: a left drag to the right zooms into the dragged
 * rectangle and appends it, and a left drag to the left restores the full range and raises
 * OnMsRightToLeft. A right drag pans by replacing a newly appended entry, and a right click
 * without dragging opens the panel's context menu. When real_refresh is off, the drag rectangle is
 * drawn straight onto a device context that is kept across mouse events; otherwise it is drawn by
 * repaint.
 */
using System;
using Ctrls = System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Xml.Serialization;

using System.Security;
using System.Drawing;
using System.Drawing.Imaging;

using HardCtrl;
using BELRARIA.Data;
using BELRARIA.Common;
using BELRARIA.Instrument;

#pragma warning disable 219

namespace BELRARIA.Display
    {
    /// <summary>
    /// Signature of OnMsRightToLeft, which is raised after a leftward zoom drag has restored the
    /// full view.
    /// </summary>
    public delegate void MsRightToLeft();

    /// <summary>采谱显示器</summary>
    public class ScanDis : FrameDis
        {
        #region　Imports
        /// <summary>Retrieve video display access by handle</summary>
        [DllImport("USER32.DLL")]
        public static extern IntPtr   GetDC(IntPtr hwnd);
        
        /// <summary>Release video display access by handle</summary>
        [DllImport("USER32.DLL")]
        public static extern IntPtr   ReleaseDC(IntPtr hwnd, IntPtr hdc);

        [DllImport("GDI32.DLL")]
        public static extern IntPtr   SetROP2(IntPtr hdc, int rop);

        [DllImport("GDI32.DLL")]
        public static extern IntPtr   MoveToEx(IntPtr hdc, int x,int y, IntPtr lpPoint);

        [DllImport("GDI32.DLL")]
        public static extern IntPtr   LineTo(IntPtr hdc, int x,int y);

        [DllImport("Gdi32.dll")]
        private static extern IntPtr CreatePen( 
            int fnPenStyle,	// pen style  
            int width,	// pen width  
            int color 	// pen color  
            );
        [DllImport("Gdi32.dll")]
        private static extern bool DeleteObject(IntPtr obj);
        [DllImport("Gdi32.dll")]
        private static extern IntPtr SelectObject(
            IntPtr hdc,	// handle of device context  
            IntPtr obj 	// handle of graphics object
            );
        #endregion
        //鼠标状态
        private Point ptMsDown;
        /// <summary>
        /// Set while a right drag pans the view. MouseDown clears it, and MouseUp uses it to hold
        /// back the context menu.
        /// </summary>
        protected bool moving;
        protected bool scaling;
        /// <summary>
        /// Drag rectangle in screen pixels. A width or height of -1 marks it empty, so
        /// drawScalingRect skips it.
        /// </summary>
        private Rectangle rcMsScaling;
        /// <summary>
        /// Range in force when panning started. Each move offsets a fresh clone of it, so offsets
        /// never accumulate.
        /// </summary>
        private DisLg dlMovingBegin;
        /// <summary>
        /// Holds -1 when no spectrum is listed; otherwise it is an index into spectrums.
        /// </summary>
        private int currentNo;

        //属性
        /// <summary>当前波谱</summary>
        public int current
            {
            get {return currentNo;}
            private set {currentNo=value;}
            }
        /// <summary>是否实时刷新</summary>
        public bool real_refresh=true;
        //数据
        private System.Collections.ArrayList spectrums=
            new System.Collections.ArrayList();
        /// <summary>
        /// Screen rectangles of the legend rows, rebuilt on every draw and hit-tested by the mouse
        /// handlers.
        /// </summary>
        private Rectangle[] rcNames=new Rectangle[0];

        Pen penScaling=new Pen(Color.Red);

        /// <summary>
        /// Device context for drawing the drag rectangle directly when real_refresh is off. It is
        /// taken on the first move of a drag; hpenOld keeps the pen it replaced so
        /// releaseScalingPen can put it back.
        /// </summary>
        IntPtr hdc=IntPtr.Zero;
        IntPtr hpenScaling=IntPtr.Zero;
        IntPtr hpenOld=IntPtr.Zero;

        /// <summary>释放缩放画笔</summary>
        private void releaseScalingPen()
            {
            if (hpenScaling==IntPtr.Zero) return;
            // The old pen is selected back first, because a GDI object must not be deleted while
            // it is still selected into a DC.
            if (hdc!=IntPtr.Zero) SelectObject(hdc,hpenOld);
            DeleteObject(hpenScaling);
            hpenScaling=IntPtr.Zero;
            hpenOld=IntPtr.Zero;
            }
        
        /// <summary>采谱界面的设置</summary>
        public ScanDis() 
            : base()
            {
            penScaling.DashStyle=System.Drawing.Drawing2D.DashStyle.Dot;

            txtX=Common.Strs.General.Wave;
            unitX="[nm]";
            txtY=Common.Strs.General.Signal;
            unitY="[mAu]";

            // No spectrum yet, so there is no current one.
            current=-1;
            }

        /// <summary>当前波谱</summary>
        public BELRARIA.Data.Spectrum CurSpectrum
            {
            get
                {
                if (Num!=0 && 0<=current && current<Num)
                    return spectrums[current] as BELRARIA.Data.Spectrum;
                else return null;
                }
            }
        /// <summary>波谱数</summary>
        public int Num
            {
            get {return spectrums.Count;}
            }
        /// <summary>增加波谱</summary>
        public bool AddSpectrum(BELRARIA.Data.Spectrum spectrum)
            {
            // The list is capped at 12 and false is returned when it is full. The first spectrum
            // added becomes current.
            if (Num>=12) return false;
            spectrums.Add(spectrum);
            if (current==-1) current=0;
            return true;
            }
        /// <summary>转为数组</summary>
        public BELRARIA.Data.Spectrum[] ToSpecs
            {
            get {return (BELRARIA.Data.Spectrum[])spectrums.ToArray(typeof(BELRARIA.Data.Spectrum));}
            }
        /// <summary>清空</summary>
        public void ClearSpectrums(bool all)
            {
            if (all)
                {
                spectrums.Clear();
                current=-1;
                }
            else
                {
                while (Num>1) spectrums.RemoveAt(1);
                // Keeping only the first spectrum makes it current; an empty list gives -1.
                current=Num!=0?0:-1;
                }
            }
        /// <summary>包含了对应波谱</summary>
        public bool Contains(string fullName)
            {
            for (int i=0; i!=Num; i++)
                if ((spectrums[i] as BELRARIA.Data.Spectrum).fullName==fullName)
                    return true;
            return false;
            }
        /// <summary>移除当前波谱</summary>
        public void RemoveCurspectrum()
            {
            if (CurSpectrum==null) return;
            spectrums.Remove(CurSpectrum);
            // Clamps current after the removal. For example, removing index 2 of 3 spectra leaves
            // Num 2, so current becomes 1; an emptied list yields -1.
            if (current>=Num) current=Num-1;
            }

        //事件
        /// <summary>绘制交换回调函数-在父类上实现特别方法</summary>
        protected override bool drawEvrmPrep()
            {
            // Falls back to the current history entry when no range has been set yet.
            if (disLg==null) 
                disLg=disChain.Current;

            //配置显示颜色
            if (Num==0)
                {
                frmColor=Color.Black;
                }
            else
                {
                // Colors are assigned by list position from opt.colors, so the palette needs at
                // least Num entries; the frame then takes the current spectrum's color.
                for (int i=0; i<Num; i++)
                    (spectrums[i] as BELRARIA.Data.Spectrum).color=opt.colors[i];
                frmColor=CurSpectrum.color;
                }

            //超级方法
            return base.drawEvrmPrep();
            }
        /// <summary>Display的主绘制功能,超出Frame所划部分</summary>
        protected override void draw()
            {
            //超级方法 网格和坐标轴绘制
            base.draw();

            int i=0;
            BELRARIA.Data.Spectrum spectrum=null;

            //检测是否可绘制
            for (;i<spectrums.Count;i++)
                {
                spectrum=spectrums[i] as BELRARIA.Data.Spectrum;
                // Peaks and the screen polyline (play) are recomputed for every spectrum before
                // anything is drawn.
                spectrum.GetPks();
                spectrum.WritePlay(this);
                }

            if (opt.grid)//组间设置
                {
                //参数
                int vDcount=Math.Max(2,frmRC.Height/100);
                // Extra dashed lines split the frame into one division per 100 px of height and
                // per 200 px of width, with at least 2 each. For example, a frame 450 px high
                // gives 4 divisions of 112.5 px and 3 lines.
                int hDcount=Math.Max(2,frmRC.Width/200);

                float vStep=(float)frmRC.Height/vDcount;
                float hStep=(float)frmRC.Width/hDcount;

                pen.Color=Color.Gray;
                pen.DashStyle=System.Drawing.Drawing2D.DashStyle.Dash;
                for (i=1;i<vDcount;i++)
                    {
                    float Y=frmRC.Top+i*vStep;
                    g.DrawLine(pen,frmRC.Left,Y,frmRC.Right,Y);
                    }
                for (i=1;i<hDcount;i++)
                    {
                    float X=frmRC.Left+i*hStep;
                    g.DrawLine(pen,X,frmRC.Top,X,frmRC.Bottom);
                    }
                }
            // Restores the solid style on the shared pen after the grid block changed it, before
            // the curves use it.
            pen.DashStyle=System.Drawing.Drawing2D.DashStyle.Solid;
            
            RectangleF rc;
            //函数-绘制波谱
            rc=g.ClipBounds;
            // Curves and labels are clipped to the frame, and the previous clip is restored after
            // the loop.
            g.SetClip(frmRC);
            for (i=0; i!=spectrums.Count; )
                {
                spectrum=spectrums[i] as BELRARIA.Data.Spectrum;

                // A polyline needs two points, so spectra with fewer are skipped.
                if (spectrum.play.Length<=1) { i++; continue; }

                //绘制折线
                pen.Color=spectrum.color;
                DrawLines(g,pen,spectrum.play);

                //绘制区带
                System.Drawing.StringFormat format=new System.Drawing.StringFormat();
                format.Alignment=StringAlignment.Center;

                //极大
                sb.Color=Color.Red;
                for (int j=0; j!=spectrum.pkus.Length; j++)
                    {
                    PointF pt=spectrum.pkus[j];
                    PointF pt2=lgToScr(pt,true);
                    string str=pt.Y.ToString() +"\n[" +pt.X.ToString() +"]";
                    SizeF size=g.MeasureString(str,opt.font);
                    // Each label shows the value above the bracketed X, centered horizontally on
                    // the peak and vertically around it.
                    g.DrawString(str,opt.font,sb,pt2.X,pt2.Y-size.Height/2,format);
                    }
                //极小
                sb.Color=Color.Blue;
                for (int j=0; j!=spectrum.pkds.Length; j++)
                    {
                    PointF pt=spectrum.pkds[j];
                    PointF pt2=lgToScr(pt,true);
                    string str=pt.Y.ToString() +"\n[" +pt.X.ToString() +"]";
                    SizeF size=g.MeasureString(str,opt.font);
                    g.DrawString(str,opt.font,sb,pt2.X,pt2.Y-size.Height/2,format);
                    }
                i++;
                }
            g.SetClip(rc);

            //清理波谱名数组
            Array.Resize(ref rcNames, spectrums.Count);//新增波谱后，此处会发生改变

            // Legend rows start at 75% of the frame width, one txtHeight-tall row per spectrum.
            // The rows are shifted right by the width of the check mark that flags the current
            // spectrum.
            int widthCheck = G.Width(g, "√", opt.font);
            int left = Convert.ToInt32(frmRC.Left + frmRC.Width * 0.75f);
            Color _selectColor = G.OffColor(opt.backColor, -10);

            for (i = 0; i != spectrums.Count; i++)
            {
                spectrum = spectrums[i] as BELRARIA.Data.Spectrum;
                rcNames[i].X = left + widthCheck;
                rcNames[i].Y = frmRC.Top + i * txtHeight + 1;
                rcNames[i].Width = Convert.ToInt32(frmRC.Width * 0.25f) - widthCheck;
                rcNames[i].Height = txtHeight - 1;

                // Row backgrounds use a half-transparent shade of the back color and are filled
                // only when a control is attached.
                sb.Color = Color.FromArgb(128, _selectColor);
                if (ctrl != null) g.FillRectangle(sb, rcNames[i]);
                sb.Color = spectrum.color;

                string _title = spectrum.name;
                // Outside real-time mode, every spectrum after the first also shows its time in
                // minutes.
                if (!real_refresh && i != 0) _title += "[" + spectrum.time.ToString("0.00") + "min]";
                g.DrawString(_title, opt.font, sb, rcNames[i]);

                if (i == current) g.DrawString("√", opt.font, sb, left, rcNames[i].Y);
            }
            }
        /// <summary>DisMouseDown();鼠标按下事件</summary>
        protected override void MouseDown(object sender,Ctrls.MouseEventArgs e)
            {
            //超级方法
            base.MouseDown(sender,e);

            // The press point is the origin for the drag thresholds and the pan offset, and any
            // earlier drag state is cleared.
            ptMsDown=e.Location;
            moving=scaling=false;

            //选择波谱
            for (int i=0; i<rcNames.Length; i++)
                if (rcNames[i].Contains(e.Location))
                    {
                    // A click on a legend row selects that spectrum and returns before any other
                    // handling.
                    current=i;
                    ctrl.Invalidate();
                    return;
                    }
            }
        /// <summary>DisMouseMove();鼠标移动事件</summary>
        protected override void MouseMove(object sender,Ctrls.MouseEventArgs e)
            {
            //超级方法
            base.MouseMove(sender, e);

            //光标
            if (ctrl.Cursor==Ctrls.Cursors.Default)
                {
                // The cursor tested above is the one left by the previous move, so moves over a
                // legend row (Hand cursor) start no drag. A left drag counts only after moving at
                // least 10 px in both X and Y.
                if (e.Button==Ctrls.MouseButtons.Left
                    && Math.Abs(e.X-ptMsDown.X)>=10 && Math.Abs(e.Y-ptMsDown.Y)>=10)
                    {
                    if (!scaling)
                        {
                        if (!real_refresh)
                            {
                            //新建
                            try
                                {
                            // Each drag takes a fresh DC and pen and releases any left from the
                            // last drag. Because a second draw of the same outline erases the
                            // first under the raster mode set here, moving the rectangle needs no
                            // repaint.
                            releaseScalingPen();
                            if (hdc!=IntPtr.Zero) ReleaseDC(ctrl.Handle,hdc);
                            hdc=GetDC(ctrl.Handle);
                            IntPtr hpen=CreatePen( 2, 1, ColorTranslator.ToWin32(frmColor) );
                            SetROP2(hdc, 10);
                            hpenOld=SelectObject(hdc, hpen);
                            hpenScaling=hpen;
                                }
                            // Mono: no user32/gdi32, the rectangle is painted as in real-time mode.
                            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException) { hdc=IntPtr.Zero; real_refresh=true; }
                            }
                        // The first qualifying move only arms scaling; the rectangle is sized from
                        // the next move on.
                        scaling=true;
                        }
                    else
                        {
                        // In direct mode the old outline is drawn over to erase it, and it is
                        // drawn again once the rectangle has its new size.
                        if (!real_refresh)
                            drawScalingRect();//清理原来的区域
                        // Normalizes the rectangle so that a drag in any direction gives a
                        // positive width and height.
                        rcMsScaling.X=Math.Min(ptMsDown.X,e.X);
                        rcMsScaling.Y=Math.Min(ptMsDown.Y,e.Y);
                        rcMsScaling.Width=Math.Abs(ptMsDown.X-e.X);
                        rcMsScaling.Height=Math.Abs(ptMsDown.Y-e.Y);
                        if (real_refresh) 
                            ctrl.Invalidate();//重绘Rect
                        else 
                            drawScalingRect();//增加变化
                        }
                    }
                //右键
                if (e.Button==Ctrls.MouseButtons.Right)
                    {
                    if (!moving)
                        {
                        // The first right-drag move records the starting range and appends a copy
                        // with must set, so panning gets its own history entry even before
                        // anything has changed.
                        dlMovingBegin=disChain.Current.Clone();
                        disChain.Append(dlMovingBegin.Clone(),true);
                        moving=true;
                        }
                    else
                        {
                        // The pixel offset from the press point becomes a logical offset. X is
                        // taken as press minus current and Y as current minus press, so the plot
                        // follows the mouse while screen Y grows downward.
                        SizeF szOffset=scrToLg(new Size(ptMsDown.X-e.X,e.Y-ptMsDown.Y),true);
                        DisLg disLg=dlMovingBegin.Clone();
                        disLg.Offset(szOffset.Width,szOffset.Height);
                        disChain.Replace(disLg,true);
                        ctrl.Invalidate();
                        }
                    }
                }
            //清理光标
            ctrl.Cursor=Ctrls.Cursors.Default;
            //波谱选择触控
            for (int i=0; i!=rcNames.Length; i++)
                if (rcNames[i].Contains(e.Location))
                    {
                    ctrl.Cursor=Ctrls.Cursors.Hand;
                    break;
                    }
            }
        /// <summary>DisMouseUp();鼠标抬起事件</summary>
        protected override void MouseUp(object sender,Ctrls.MouseEventArgs e)
            {
            //超级方法
            base.MouseUp(sender,e);

            //主轴缩放
            if (scaling)
                {
                #region 数据
                // In direct mode the outline is erased and its pen is released before the view
                // changes.
                if (!real_refresh)
                    drawScalingRect();//清理
                releaseScalingPen();
                //则试图右缩放,完成提前,switching wave
                if (e.X<ptMsDown.X)
                    {
                    // A drag that ends left of its start resets to the full range and notifies
                    // listeners; one that ends at the same X changes nothing.
                    FullShow();
                    if (OnMsRightToLeft!=null) OnMsRightToLeft();
                    }
                //缩放
                if (e.X>ptMsDown.X)
                    {
                    // The screen top-left maps to xFrom and yTo, and the bottom-right to xTo and
                    // yFrom, because logical Y grows upward.
                    PointF ptStart=scrToLg(rcMsScaling.Location,true);
                    PointF ptEnd=scrToLg(new Point(rcMsScaling.Right,rcMsScaling.Bottom),true);
                    DisLg disLg=disChain.Current.Clone();
                    disLg.xFrom=ptStart.X;
                    disLg.xTo=ptEnd.X;
                    disLg.yFrom=ptEnd.Y;
                    disLg.yTo=ptStart.Y;
                    disChain.Append(disLg);
                    }
                // Marks the rectangle empty so repaint draws no stale outline.
                rcMsScaling.Width=rcMsScaling.Height=-1;
                ctrl.Invalidate();
                #endregion
                }

            //菜单弹出事件
            if (!scaling && !moving && e.Button==Ctrls.MouseButtons.Right 
                && ctrl is BELRARIA.Instrument.ScanPanel
                && (ctrl as BELRARIA.Instrument.ScanPanel).cms!=null)
                    (ctrl as BELRARIA.Instrument.ScanPanel).cms.Show(
                        ctrl,e.Location);
            }
        //方法 
        /// <summary>完整RetFullDisLg();芯片 波谱</summary>
        public DisLg RetFullDisLg()
            {
            // Builds a range that covers all spectra without touching the history; FullShow is
            // what appends it.
            DisLg disLg=disChain.Current.Clone();
            float MinX=float.MaxValue;//default
            float MaxX=float.MinValue;//default
            for (int i=0; i<Num; i++)
                {
                // Each spectrum's X holds its X extent as (min, max), and spectra with a NaN bound
                // are skipped.
                PointF ptf=(spectrums[i] as BELRARIA.Data.Spectrum).X;
                if (float.IsNaN(ptf.X) || float.IsNaN(ptf.Y)) continue;
                MinX=Math.Min(MinX,ptf.X);
                MaxX=Math.Max(MaxX,ptf.Y);
                }

            float xmin,xmax;
            if (MinX!=float.MaxValue && MaxX!=float.MinValue)
                {
                // Pads the X range by 10 below and 20 above, so spectra spanning 200 to 800 give
                // 190 to 820. With no usable spectra, 0 to 1000 is used.
                xmin=MinX-10f;
                xmax=MaxX +20f;
                disLg.xFrom=xmin;
                disLg.xTo=xmax;
                }
            else//默认值
                {
                disLg.xFrom=0;
                disLg.xTo=1000;
                }

            // Y defaults to -10 to 110. When any spectrum exists, it is replaced by the MinV to
            // MaxV span padded 5% below and 10% above, so 0 to 100 gives -5 to 110.
            disLg.yFrom=-10;
            disLg.yTo=110;
            float MinV=float.MaxValue;
            float MaxV=float.MinValue;
            for (int i=0; i<Num; i++)
                {
                MinV=Math.Min(MinV,(spectrums[i] as BELRARIA.Data.Spectrum).MinV);
                MaxV=Math.Max(MaxV,(spectrums[i] as BELRARIA.Data.Spectrum).MaxV);
                }
            float ymin,ymax;
            if (MinV!=float.MaxValue && MaxV!=float.MinValue)
                {
                float height=MaxV-MinV;
                ymin=MinV-height*0.05f;
                ymax=MaxV+height*0.1f;
                disLg.yFrom=ymin;
                disLg.yTo=ymax;
                }
            return disLg;
            }
        /// <summary>波谱的最大和最小X值-start</summary>
        public void FullShow()
            {
            // Nothing happens when there are no spectra or no current one, and Append also ignores
            // a range equal to the current one.
            if (spectrums.Count==0) return;
            if (current==-1) return;
            disChain.Append(RetFullDisLg());
            }

        /// <summary>第一次过程中Panel的光谱显示操作</summary>
        public void FirstClickShow()
            {
            float MinX=float.MaxValue;
            float MaxX=float.MinValue;
            for (int i=0; i<Num; i++)
                {
                PointF ptf=(spectrums[i] as BELRARIA.Data.Spectrum).X;
                if (float.IsNaN(ptf.X) || float.IsNaN(ptf.Y)) continue;
                MinX=Math.Min(MinX,ptf.X);
                MaxX=Math.Max(MaxX,ptf.Y);
                }
            if (MinX!=float.MaxValue && MaxX!=float.MinValue)
                {
                // The view is reset only when the combined X extent lies wholly outside the
                // current range, for example data at 900 to 1100 against a 0 to 800 view.
                DisLg disLg=disChain.Current;
                if (MinX>disLg.xTo || MaxX<disLg.xFrom)
                    FullShow();
                }
            }

        //以下drawRect()系列 -- 缩放问题
        /// <summary>绘制缩放图案</summary>
        protected override void drawScalingRect()
            {
            //约束条件
            if(rcMsScaling.Width<=0 || rcMsScaling.Height<=0) return;
            //两种的区别在于模式
            #region real_refresh
            if (real_refresh)
                {
                // In real-time mode the outline is drawn onto g during repaint.
                g.DrawRectangle(Pens.Gray,rcMsScaling);
                }
            else
                {
                // Otherwise the four edges go straight to hdc with the drag pen, so the same call
                // both draws the outline and erases it.
                MoveToEx(hdc,rcMsScaling.X,rcMsScaling.Y,IntPtr.Zero);
                LineTo(hdc,rcMsScaling.Right,rcMsScaling.Top);
                LineTo(hdc,rcMsScaling.Right,rcMsScaling.Bottom);
                LineTo(hdc,rcMsScaling.X,rcMsScaling.Bottom);
                LineTo(hdc,rcMsScaling.X,rcMsScaling.Y);
                }
            #endregion
            }
        /// <summary>绘制分割线</summary>
        private void draw_line(Point pt1,Point pt2)
            {
            // An X of int.MinValue in pt2 marks a missing end point.
            if (pt2.X==int.MinValue) return; 
            MoveToEx(hdc,pt1.X,pt1.Y,IntPtr.Zero);
            LineTo(hdc,pt2.X,pt2.Y);
            }
        /// <summary>主轴的缩小事件（回调函数）</summary>
        public event MsRightToLeft OnMsRightToLeft;
        }
    }
