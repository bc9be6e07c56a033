/*
 * Adds a two-click point selection to a signal display. ManuState 0 is idle, 1 waits for the first
 * left click and 2 waits for the second. The first click stores lg1 from the clicked wave and the
 * current signal's value there. In state 2, mouse moves update lg2 the same way, and draw shows
 * dashed red vertical lines at the cursor and at lg1 plus a line from lg1 to lg2. The second click
 * returns to 0 and raises OnDisIntegEnd with both points, and a right click cancels.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

using BELRARIA.Data;

namespace BELRARIA.Display
{
    public class ManuItgDis : SignalDis
    {
        private PointF lg1, lg2;
        private Point pt;

        public event ManuIntegEnd OnDisIntegEnd;
        public event ManuIntegEnd1 OnDisIntegEnd1;

        public event ManuIntegCancel OnDisIntegCancel;

        private int manuState;
        public int ManuState
        {
            get { return manuState; }
            set { manuState = value; }
        }

        private const int edge = 5;
        protected override void draw()
        {
            base.draw();

            if (ManuState != 0)
            {
                pen.DashStyle = DashStyle.Dash;
                pen.Color = Color.Red;

                drawLineV(ptMsMove);

                if (ManuState == 2)
                {
                    PointF ptF = lgToScr(lg1, true);
                    pt.X = Convert.ToInt32(ptF.X); 
                    // Only lg1's X matters here, so Y is set to the frame's middle, which keeps
                    // the point inside frmRC for the test in drawLineV.
                    pt.Y = (frmRC.Top + frmRC.Bottom) / 2;
                    drawLineV(pt);

                    if (!float.IsNaN(lg1.Y) && !float.IsNaN(lg2.Y))
                    {
                        PointF ptF1 = lgToScr(lg2, true);
                        g.DrawLine(pen, ptF, ptF1);                            
                    }
                }
            }
        }

        private void drawLineV(Point pt)
        {
            // Lines outside the plot frame are skipped. Drawn lines are inset by edge pixels from
            // the frame's top and bottom.
            if (!frmRC.Contains(pt)) return;

            g.DrawLine(pen, pt.X, frmRC.Top + edge, pt.X, frmRC.Bottom - edge);
        }

        protected override void MouseMove(object sender, MouseEventArgs e)
        {
            base.MouseMove(sender, e);

            if(e.Button == MouseButtons.None)
            if (ManuState != 0)
            {           
                if (ManuState == 2)
                {                                   
                    lg2.X = scrToLg(e.Location, true).X;
                    lg2.Y = CurSignal.RetY(lg2.X);
                }

                ctrl.Invalidate();
            }
        }

        protected override void MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && !scaling)
                if (CurSignal != null)
                {
                    if (ManuState == 1)
                    {
                        lg1.X = scrToLg(e.Location, true).X; 
                        lg1.Y = CurSignal.RetY(lg1.X);

                        // If OnDisIntegEnd1 returns true, handling ends here and ManuState stays
                        // at 1.
                        if (OnDisIntegEnd1 != null)
                            if(OnDisIntegEnd1(lg1))
                            { 
                                base.MouseUp(sender, e);
                                return;
                            }

                        ManuState++;

                        // Moves the cursor 10 pixels to the right once the first point is taken.
                        Point ptCur = Cursor.Position;
                        Cursor.Position = new Point(ptCur.X + 10, ptCur.Y);                 
                    }
                    else if (ManuState == 2)
                    {
                        ManuState = 0;
                        ctrl.Invalidate();

                        if (OnDisIntegEnd != null) OnDisIntegEnd(lg1, lg2);
                    }
                }

            if (e.Button == MouseButtons.Right && !moving)
            {
                // OnDisIntegCancel fires only if a selection was in progress.
                bool b = ManuState != 0;
                ManuState = 0;
                ctrl.Invalidate();

                if(b && OnDisIntegCancel != null) OnDisIntegCancel(); 
            }

            base.MouseUp(sender, e);
        }
    }
}
