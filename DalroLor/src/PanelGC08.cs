/*
 * Draws a panel that links to the preceding panel with pipe segments and hosts an animated
 * worksite image. Each paint draws one pipe per shared index, from the previous panel's rtYs to
 * this panel's rtYs, with both scaled by the height. It then sizes and places a child picture box.
 * The picture box is created on the first paint and reused after that. Its GIF animation calls
 * OnFrameChanged, which invalidates the panel, so the panel repaints on every frame.
 */
using System;
using System.Drawing;
using Res = DalroLor.Properties.Resources;
using System.Windows.Forms;
using HardCtrl;

namespace DalroLor
{
    public class PanelGC08 : CtrlPanel
    {
        private GC08PB gc08PB;
        private DalroLorStrs strs = new DalroLorStrs();
        protected String str = "";

        public PanelGC08(CtrlPage owner)
            : base(owner)
        {
        }

        protected void updateInfo()
        {
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            updateInfo();

            Graphics g = e.Graphics;
            // With no previous panel, the empty array makes the loop below draw nothing.
            float[] stLastYs = previous == null ? new float[0] : previous.rtYs;
            // Only indices present in both arrays get a pipe: with 3 own values and 2 previous
            // ones, 2 pipes are drawn.
            for (int i = 0; i < rtYs.Length && i < stLastYs.Length; i++)
            {
                PointF pt1 = new PointF(0, this.Height * stLastYs[i]);
                PointF pt2 = new PointF(this.Width, this.Height * rtYs[i]);
                DrawPipe(g, BackColor, new PointF[] { pt1, pt2 });
            }

            Bitmap bmp = new Bitmap(Application.StartupPath + @"\SysApply\Images\Ctrls\worksite.gif");
            // The bitmap is read from disk on every paint. Only the first one is handed to the
            // picture box, and later copies are disposed once their size is read.
            bool bmpOwnedByPB = gc08PB == null;
            if (gc08PB == null)
                gc08PB = new GC08PB(bmp, new GC08PB.FrameChanged(OnFrameChanged));

            // The panel width is divided by the integer width-to-height ratio: a 400x100 image in
            // an 800-wide panel gives 800 / 4 = 200.
            int width = this.Width / (bmp.Width / bmp.Height);
            if (!bmpOwnedByPB)
                bmp.Dispose();
            // This value becomes the picture box height, capped at half the panel height.
            if (width > this.Height / 2)
                width = this.Height / 2;
            gc08PB.Size = new Size(this.Width, width);
            gc08PB.Location = new Point(0, this.Height / 3);
            if (!Controls.Contains(gc08PB))
                Controls.Add(gc08PB);
        }

        private void OnFrameChanged(object o, EventArgs e)
        {
            base.Invalidate();
        }

        private class GC08PB : System.Windows.Forms.PictureBox
        {
            public FrameChanged onFrameChanged;
            private Bitmap image;
            private String printStr = "";
            public Boolean shFreq = false;
            public String freq = "?";
            private DalroLorStrs strs = new DalroLorStrs();

            public GC08PB(Bitmap image, FrameChanged onFrameChanged)
            {
                this.image = image;
                this.onFrameChanged = onFrameChanged;

                this.BackgroundImageLayout = ImageLayout.Stretch;
                this.BackColor = Color.Transparent;
                ImageAnimator.Animate(image, new EventHandler(this.onFrameChanged.Invoke));
                this.BackgroundImage = image;
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                Graphics g = e.Graphics;
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                ImageAnimator.UpdateFrames();

                // The label is rebuilt on every paint from freq. It is drawn right-aligned near
                // the top only when shFreq is set.
                printStr = this.strs.SampleFreq + ":" + freq + " Hz";
                SizeF printSizef = g.MeasureString(printStr, CtrlPanel.font);
                if (shFreq)
                    CtrlPanel.DrawTxt(g, printStr, this.Width - printSizef.Width, 10, StringAlignment.Near, Color.Black);
            }

            public delegate void FrameChanged(object o, EventArgs e);
        }
    }
}
