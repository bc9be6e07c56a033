/*
 * Stores one named filter setting, made of a filter number with either a smoothing window or two
 * Hamming coefficients, writes and reads it in binary, and formats it as text.
 */
using System.Windows.Forms;
using log4net;

namespace DalroLor
{
    /// <summary>
    /// 哈密顿系数(wa与wb 一样表示为float, 但算法不一样, 需要标记)
    /// </summary>
    public struct HdSets
    {
        private static DalroLorStrs strs = new DalroLorStrs();
        
        public string name;
        public int   filterNo;

        /// <summary>
        /// 平滑滤波值
        /// </summary>
        public int smooth;

        /// <summary>
        /// 哈密顿修正系数
        /// </summary>
        public float wa;
        /// <summary>
        /// 哈密顿修正系数
        /// </summary>
        public float wb;

        /// <summary>
        /// 保存数据
        /// </summary>
        /// <param name="bw">二进制指针</param>
        public void Save(System.IO.BinaryWriter bw)
        {
            // Save and Load use the same order and types: one string, two Int32 values, then two
            // Single values.
            bw.Write(name);
            bw.Write(filterNo);
            bw.Write(smooth);
            bw.Write(wa);
            bw.Write(wb);
        }
        /// <summary>
        /// 读取数据
        /// </summary>
        /// <param name="br">二进制指针</param>
        public void Load(System.IO.BinaryReader br)
        {
            name = br.ReadString();
            filterNo = br.ReadInt32();
            smooth = br.ReadInt32();
            wa = br.ReadSingle();
            wb = br.ReadSingle();
        }

        public override string ToString()
        {
            // filterNo 1 shows the smoothing window, 2 shows wa and wb, and any other value,
            // including 0, shows the None text; filterNo 1 with smooth 5, for example, yields the
            // name, the Smooth and window-width texts, and 5.
            switch (filterNo)
            {
                case 1: return "{" + name + "." + strs.Smooth + ": " + strs.WinWidth + " " + smooth + "}";
                case 2: return "{" + name + "." + strs.Hamming + ": Wa " + wa + ", Wb " + wb + "}";
                default: return "{" + name + ": " + strs.None + "}";
            }
        }

    }
}
