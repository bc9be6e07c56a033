/*
 * Control panel, 160 pixels wide, for the trigger page. It paints pipe segments from the previous
 * panel's vertical positions across to its own.
 */
using System.IO.Ports;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;

using HardCtrl;
using GeneralCtrls;

namespace DalroLor.Page.Trigger
{
    public class TriggerPanel : CtrlPanel
    {
        PictureBox pb = new PictureBox();
        static DalroLorStrs strs = new DalroLorStrs();
        public TriggerPanel(CtrlPage owner)
            : base(owner)
        {
            Width = 160;
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            // With no previous panel the array is empty, so the loop below draws nothing.
            float[] preYs = previous != null ? previous.rtYs : new float[0];
            // Pairs entries only up to the shorter array. Each rtYs value is a fraction of Height,
            // so 0.5 on a 200-pixel panel gives y = 100.
            for (int i = 0; i < rtYs.Length && i < preYs.Length; i++)
            {
                PointF p0 = new PointF(0, Height * preYs[i]);
                PointF p1 = new PointF(Width, Height * rtYs[i]);
                DrawPipe(g, BackColor, new PointF[] { p0, p1 });
            }

        }
    }
}
