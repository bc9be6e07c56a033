/*
 * Draws one work-site panel: pipes linking the previous panel's row positions to this one's, plus
 * an animated picture box that can show the sampling frequency. The picture box is built on the
 * first paint and reused on later paints. Each animation frame change calls back into the panel,
 * which invalidates itself and repaints.
 */
using HardCtrl;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DalroLor
{
    public class WorkSitePanel : CtrlPanel
    {
        private WorkSitePB workSitePB;

        protected string str="";
        private DalroLorStrs strs = new DalroLorStrs();
        public WorkSitePanel(CtrlPage owner) : base(owner) { }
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
            WorkSiteData data = base.data as WorkSiteData;
            Graphics graphics = e.Graphics;
            // With no previous panel the array is empty and no pipes are drawn.
            float[] preY = previous != null ? previous.rtYs : new float[0];
            // Only pairs present on both sides are linked; three previous rows and two here draw
            // two pipes.
            for (int i = 0; (i < rtYs.Length) && (i < preY.Length); i++)
            {
                // rtYs holds fractions of the height; 0.5 with Height 200 places the point at y
                // 100.
                PointF pointF1 = new PointF(0, Height * preY[i]),pointF2 = new PointF(Width, Height * rtYs[i]);
                DrawPipe(graphics, BackColor,new PointF[] { pointF1,pointF2});
            }
            // Zero shows "-", -1 shows "x", and any other count is shown as its digits, such as
            // "5".
            if (data.timesOfSamples == 0)
                str = "-";
            else if (data.timesOfSamples == -1)
                str = "x";
            else str = data.timesOfSamples.ToString();
            Bitmap image = workSitePB != null ? (Bitmap)workSitePB.BackgroundImage : new Bitmap(Application.StartupPath + "\\SysApply\\Images\\Ctrls\\worksite.gif");
            // The bitmap is loaded once, with the picture box; later paints reuse it.
            if(workSitePB==null)
            workSitePB=new WorkSitePB(image, new WorkSitePB.FrameChanged(OnFrameChanged));
            // The aspect ratio uses integer division: a 200x50 image gives 4, so Width 300 gives
            // height 75, capped at half the panel height.
            int height = Width / (image.Width / image.Height);
            if (height > Height/2)
                height = Height /2;
            workSitePB.Size = new Size(Width,height);
            workSitePB.Location = new Point(0,Height/3);
            // A negative frequency is shown as "?".
            workSitePB.freq =(ctrls[0] as WorkSite).freq<0? "?": (ctrls[0] as WorkSite).freq.ToString();
            workSitePB.shFreq = data.shFreq;
            // Checking first keeps a single copy in the panel's Controls across repaints.
            if (!Controls.Contains(workSitePB))
                Controls.Add(workSitePB);
        }
        private void OnFrameChanged(object o, EventArgs e)
        {
            Invalidate();
        }
        private class WorkSitePB : PictureBox
        {
            public FrameChanged onFrameChanged;
            private Bitmap image;
            private DalroLorStrs strs = new DalroLorStrs();
            public bool shFreq = false;
            public string freq = "?";
            private string printStr = "";
            public WorkSitePB(Bitmap image, FrameChanged onFrameChanged)
            {
                this.image = image;
                this.onFrameChanged = onFrameChanged;

                BackgroundImageLayout = ImageLayout.Stretch;
                this.BackColor = Color.Transparent;
                // ImageAnimator invokes the callback on each frame change, which reaches
                // OnFrameChanged.
                ImageAnimator.Animate(image, new EventHandler(this.onFrameChanged));
                BackgroundImage = image;
            }
            protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
            {
                Graphics g = e.Graphics;
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                // Advances the animated image to its current frame before this paint.
                ImageAnimator.UpdateFrames();
                printStr = strs.SampleFreq + ":" + freq+" Hz";
                SizeF sizeF1 = g.MeasureString(printStr, font);
                // The text is drawn only when shFreq is set, 10 pixels down, ending at the right
                // edge.
                if(shFreq)DrawTxt(g, printStr, Width - sizeF1.Width, 10, StringAlignment.Near, Color.Black);
            }
            public delegate void FrameChanged(object o, EventArgs e);
        }

    }
}
