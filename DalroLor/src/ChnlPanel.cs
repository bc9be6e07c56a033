/*
 * Draws a panel with one row per channel control: a round lamp, then the channel name, run time,
 * latest signal and unit, plus pipe lines joining this panel to the previous one. A half-second
 * timer flips each row's lamp flag whenever that channel's counter has gone positive since the
 * last tick. OnPaint reads those flags to pick a green, blue or gray lamp fill. OnSizeChanged
 * builds the row rectangles and gradient brushes that OnPaint reuses, and Refresh calls it so they
 * are rebuilt after the base refresh. Row values are pulled through Catch while painting.
 */
using System;
using System.Windows.Forms;
using GeneralCtrls;
using HardCtrl;
using System.Drawing;
using System.Reflection;
using log4net;
using System.Drawing.Drawing2D;

namespace DalroLor
{
    /// <summary>
    /// 通道面板
    /// </summary>
    public class ChnlPanel : CtrlPanel
    {
        /// <summary>
        /// Ticks every 500 ms for the life of the panel; it only updates light and does not repaint
        /// by itself.
        /// </summary>
        private Timer chnlTmr;                  //通道绝对吸光度正负定时器
        private LinearGradientBrush lgbH;
        private LinearGradientBrush lgbV;
        private LinearGradientBrush lgbN;       //图标
        private RectangleF rcc;//控制器区域
        private RectangleF rcs;//主信号区域

        protected string txtStr;
        
        /// <summary>
        /// One blink flag per control index, created on the first timer tick with ctrls.Length
        /// entries; until then it is null and every lamp is drawn gray.
        /// </summary>
        protected bool[] light;

        public ChnlPanel(CtrlPage owner)
            : base(owner)
        {
            chnlTmr = new System.Windows.Forms.Timer();
            chnlTmr.Interval = 500;
            chnlTmr.Tick += new EventHandler(chnlTmr_Tick);
            chnlTmr.Enabled = true;
        }

        private void chnlTmr_Tick(object sender, EventArgs e)
        {
            if (light == null) light = new bool[ctrls.Length];
            for (int i = 0; i < ctrls.Length; i++)
            {
                Channel chnl = ctrls[i] as Channel;
                if (chnl == null) continue;
                // A zero counter turns the lamp off, and a positive one flips it and clears the
                // counter, so the lamp keeps blinking only while the counter is raised again
                // between ticks; a negative counter leaves the lamp as it is.
                if (chnl.counter == 0) light[i] = false;
                else if (chnl.counter > 0)
                {
                    light[i] = !light[i];
                    chnl.counter = 0;
                }
            }
        }

        public override void Refresh(bool read)
        {
            base.Refresh(read);
            // Rebuilds the layout rectangles and brushes after the base refresh.
            OnSizeChanged(null);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            // The row box is a fixed 100 by 40, centred horizontally; its Y is set per row in
            // OnPaint.
            rcc.Width = 100; rcc.Height = 40;
            rcc.X = (Width - rcc.Width) / 2;

            // The lamp is a 24 by 24 square (0.6 of 40); the brushes run from the origin to
            // (12,12) and tile flipped, so the gradient repeats wherever the lamp is drawn.
            rcs.Width = rcs.Height = rcc.Height * 0.6f;
            PointF mid = new PointF();
            PointF ptf1 = new PointF(rcs.Width / 2, rcs.Height / 2);
            lgbH = new LinearGradientBrush(mid, ptf1, Color.WhiteSmoke, Color.Green);
            lgbV = new LinearGradientBrush(mid, ptf1, Color.WhiteSmoke, Color.Blue);
            lgbN = new LinearGradientBrush(mid, ptf1, Color.WhiteSmoke, Color.Gray);
            lgbN.WrapMode = lgbV.WrapMode = lgbH.WrapMode = WrapMode.TileFlipXY;
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            try
            {
                updateInfo();

                Graphics g = e.Graphics;
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                
                ChnlData data = this.data as ChnlData;
                CtrlPanel.DrawTxt(g, data.str, 5, 5, StringAlignment.Near, data.color);

                // Rows start at 30 + 8 = 38 and step by box height plus gap, 40 + 8 = 48, so row
                // tops are 38, 86, 134 and so on.
                float dy = rcc.Height * 0.2f;
                float ry = 30f + dy;

                for (int i = 0; i < ctrls.Length; ++i)
                {
                    rcc.Y = ry;
                    rcs.Location = rcc.Location;

                    bool linking = ctrls[i].Hard.Linking;
                    string name = ctrls[i].Name;
                    // These defaults are what a non-Channel control shows, since Catch returns
                    // without touching them.
                    float value = 123.4f;
                    string unit = "?";
                    bool sampling = false;
                    TimeSpan sampleTime = new TimeSpan(0);
                    Color color = Color.Black;

                    Catch(i, ref value, ref unit, ref sampling, ref sampleTime);

                    //圆圈
                    g.DrawEllipse(Pens.DimGray, rcs);
                    RectangleF rcs2 = rcs; rcs2.Inflate(-2, -2);
                    g.DrawEllipse(Pens.DimGray, rcs2);

                    LinearGradientBrush lgb = lgbN;//空
                    // Lit lamps are green while the hardware is linking and blue otherwise; unlit
                    // lamps, and all lamps before the first tick, are gray.
                    if(light!=null && light[i]) lgb = linking ? lgbH : lgbV;

                    g.FillEllipse(lgb, rcs2);

                    int day = sampleTime.Days;
                    int hour = sampleTime.Hours;
                    int min = sampleTime.Minutes;
                    int sec = sampleTime.Seconds;

                    // Days appear only when non-zero: 1 day 2 h 3 min 4 s gives 1.02:03:04, while
                    // 2 h 3 min 4 s gives 02:03:04.
                    string prifix = (day == 0) ? "" : "" + day + ".";

                    string timeStr = prifix + hour.ToString("00") + ":" + min.ToString("00") + ":" + sec.ToString("00");

                    string txt = "";
                    if (data.shChnlName)
                    {
                        txt = data.shChnlName ? name + ":" : "";
                    }
                    txt += " " + timeStr;

                    if (data.shChnlSignal)
                        txt += (txt != "" ? "\n" : "") + value.ToString("0.000 ") + unit;
                    
                    SamplerP sampler = (this.ctrls[i] as Channel).sampler;
                    // Row text turns red while the channel's sampler reports sampling.
                    color = (sampler != null && sampler.Sampling) ? Color.Red : Color.Black;
                    // txtStr comes from Catch and keeps its last assigned value when the current
                    // channel's r or s is negative.
                    CtrlPanel.DrawTxt(g, txt + "\n" + txtStr, rcs.Right + 2, rcs.Top, StringAlignment.Near, color);


                    ry = rcc.Bottom + dy;
                }

                // Pipes join the previous panel's stored heights at the left edge to this panel's
                // heights at the right edge, both as fractions of Height; only as many as the
                // shorter array are drawn, and none without a previous panel.
                float[] oys = this.previous != null ? this.previous.rtYs : new float[]{};
                for (int i = 0; i < rtYs.Length && i < oys.Length; ++i)
                {
                    PointF ptf1 = new PointF(0, Height * oys[i]);
                    PointF ptf2 = new PointF(Width, Height * rtYs[i]);
                    DrawPipe(g, BackColor, new PointF[] { ptf1, ptf2 });                    
                }
            }
            catch (Exception e1)
            {
                // A drawing error is logged and the rest of the frame is skipped rather than
                // propagated.
                log.Error(e1.Message);
                log.Error(e1.StackTrace);
            }
        }

        /// <summary>
        /// 捕获指定通道数据
        /// </summary>
        /// <param name="index"></param>
        /// <param name="value"></param>
        /// <param name="unit"></param>
        /// <param name="sampling"></param>
        protected void Catch(int index, ref float value, ref string unit, ref bool sampling, ref TimeSpan sampleTime)
        {
            // Copies the channel's displayed signal, unit and run time into the caller's
            // variables, leaving them unchanged for a non-Channel control; r and s are formatted
            // with no decimals.
            Ctrl ins = this.ctrls[index];
            Channel ch = ins as Channel;
            
            if (ch == null) return;
            value = ch.lst_mAu;
            unit = ch.chnlUnit;
            if (ch.r >= 0 && ch.s >= 0) txtStr = "r:" + ch.r.ToString("0") + " s:" + ch.s.ToString("0");
            
            sampleTime = ch.RunTime;
        }

        protected void updateInfo()
        {
        }

        protected static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
