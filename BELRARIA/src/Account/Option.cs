/*
 * Holds a user's display settings. Clone makes copies that share no arrays, and Save and Load
 * write and read a fixed binary sequence that User.Save and User.Load place at the end of each
 * user record.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;

namespace BELRARIA.Account
{
    /// <summary>
    /// 用户的显示选项（OptionDlg 编辑，随用户账户保存）
    /// </summary>
    public class Option
    {
        public bool wpLabel = true, grid = true;
        public bool blShow = true, blMark = true;
        public bool pkRT = true, pkArea = false, pkHeight = false, pkName = true, pkNo = false, pkGroup = false, pkColorByCali = false;
        public bool auxCurrent = true;
        public Color backColor = Color.White;
        public Font font = new Font("Tahoma", 8f);
        public DashStyle blStyle = DashStyle.Solid;
        /// <summary>
        /// 显示的辅助曲线：0~2 压力，3 柱温箱温度，4 程序升温
        /// </summary>
        public int[] auxNs = new int[0];
        /// <summary>
        /// 仪器和信号的颜色，12 种
        /// </summary>
        public Color[] colors = new Color[] { Color.Blue, Color.Red, Color.Green, Color.Magenta, Color.DarkOrange, Color.DarkCyan,
            Color.Brown, Color.Purple, Color.Olive, Color.Navy, Color.Maroon, Color.Teal };

        public Option Clone()
        {
            // MemberwiseClone copies the flags, colours and enums. Both arrays are cloned so that
            // editing a copy leaves the original alone; the Font reference is shared.
            Option opt = (Option)MemberwiseClone();
            opt.auxNs = (int[])auxNs.Clone();
            opt.colors = (Color[])colors.Clone();
            return opt;
        }

        public void Save(BinaryWriter bw)
        {
            // Twelve flags are written in this order, and Load reads them in the same sequence. A
            // new flag must go in the same position in both methods.
            bool[] bs = { wpLabel, grid, blShow, blMark, pkRT, pkArea, pkHeight, pkName, pkNo, pkGroup, pkColorByCali, auxCurrent };
            for (int i = 0; i < bs.Length; i++) bw.Write(bs[i]);
            bw.Write(backColor.ToArgb());
            // The font is stored as name, size and style, and Load rebuilds it from those three
            // values.
            bw.Write(font.Name); bw.Write(font.Size); bw.Write((int)font.Style);
            bw.Write((int)blStyle);
            // Both arrays carry a length prefix, so their sizes may vary between files.
            bw.Write(auxNs.Length);
            for (int i = 0; i < auxNs.Length; i++) bw.Write(auxNs[i]);
            bw.Write(colors.Length);
            for (int i = 0; i < colors.Length; i++) bw.Write(colors[i].ToArgb());
        }

        public void Load(BinaryReader br)
        {
            wpLabel = br.ReadBoolean(); grid = br.ReadBoolean(); blShow = br.ReadBoolean(); blMark = br.ReadBoolean();
            pkRT = br.ReadBoolean(); pkArea = br.ReadBoolean(); pkHeight = br.ReadBoolean(); pkName = br.ReadBoolean();
            pkNo = br.ReadBoolean(); pkGroup = br.ReadBoolean(); pkColorByCali = br.ReadBoolean(); auxCurrent = br.ReadBoolean();
            backColor = Color.FromArgb(br.ReadInt32());
            font = new Font(br.ReadString(), br.ReadSingle(), (FontStyle)br.ReadInt32());
            blStyle = (DashStyle)br.ReadInt32();
            auxNs = new int[br.ReadInt32()];
            for (int i = 0; i < auxNs.Length; i++) auxNs[i] = br.ReadInt32();
            // The number of colours comes from the file, so a stored palette can differ from the
            // default twelve.
            colors = new Color[br.ReadInt32()];
            for (int i = 0; i < colors.Length; i++) colors[i] = Color.FromArgb(br.ReadInt32());
        }
    }
}
