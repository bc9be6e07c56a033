/*
 * Stores a single Int32 specification with a default of 500, and saves and loads it as one Int32
 * without base-class data.
 */
using System.IO;

namespace DalroLor
{
    public class SyringEvent : HardCtrl.CtrlData
    {
        public int specification;
        public override void DefaultData()
        {
            specification = 500;
        }

        public override void Save(BinaryWriter bw)
        {
            bw.Write(specification);
        }

        public override void Load(BinaryReader br)
        {
            specification = br.ReadInt32();
        }
    }

}
