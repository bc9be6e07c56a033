/*
 * Two double-buffered panels, one for channel signals and one for wavelength scans. Each owns a
 * display object, binds it to itself in the constructor and passes painting to it. The owner
 * assigns cms.
 */
using System.Windows.Forms;
using BELRARIA.Display;

namespace BELRARIA.Instrument
{
    /// <summary>
    /// 通道信号显示面板：由SignalDis绘制，右键弹出cms
    /// </summary>
    public class ChnlPanel : Panel
    {
        public SignalDis dis = new SignalDis();
        public ContextMenuStrip cms;

        public ChnlPanel()
        {
            DoubleBuffered = true;
            dis.SetControl(this);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            dis.Draw(e.Graphics);
        }
    }

    /// <summary>
    /// 波长扫描显示面板：由ScanDis绘制，右键弹出cms
    /// </summary>
    public class ScanPanel : Panel
    {
        public ScanDis dis = new ScanDis();
        public ContextMenuStrip cms;

        public ScanPanel()
        {
            DoubleBuffered = true;
            dis.SetControl(this);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            dis.Draw(e.Graphics);
        }
    }
}
