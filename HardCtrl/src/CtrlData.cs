/*
 * Base data for a control: copies, saves and loads the insert-window width as one Int32, and
 * prints a red placeholder line with the object's text.
 */
using System.Drawing;
using SF = System.Windows.Forms;
using System.IO;

namespace HardCtrl
{
    public class CtrlData
    {
        //序号，仅打印缓存中使用
        public int I, r;

        public int insWinWidth = 200;//插入窗口宽度

        public virtual bool LoadFrom(object obj)
        {
            this.insWinWidth = (obj as CtrlData).insWinWidth;
            return true;
        }

        public virtual void Save(BinaryWriter bw)
        {
            bw.Write(insWinWidth);
        }

        public virtual void Load(BinaryReader br)
        {
            insWinWidth = br.ReadInt32();
        }

        public virtual void DefaultData() { }

        public virtual bool Print(Graphics g, bool vMode, int HEIGHT, Font ftItem, Font ftValue, Color clrItem, Color clrValue, ref float CurY)
        {
            if (I != 0) return true;
            var s = "{尚未实现} " + ToString();
            var size = g.MeasureString(s, ftItem);
            if (CurY + size.Height > HEIGHT) return false;
            if (!vMode) g.DrawString(s, ftItem, Brushes.Red, 0, CurY);
            CurY += size.Height;
            ++I;
            return true;
        }
    }
}
