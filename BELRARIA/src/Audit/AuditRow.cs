/*
 * Holds one audit record and stores it as binary fields in a fixed order, so LoadFromFile must
 * read exactly what SaveToFile wrote; read_pass is not stored and keeps its default after loading.
 */
using System;

namespace BELRARIA.Audit
{
    public class AuditRow
    {
        public DateTime time = DateTime.Now;
        public Operate operate = Operate.wOpen;
        public String user = "";
        public Target target = Target.System;
        public int insNo;
        public String descript = "";
        public String data = "";
        public bool read_pass = true;

        public void SaveToFile(System.IO.BinaryWriter bw)
        {
            // ToBinary keeps the DateTimeKind, so FromBinary restores the same local or UTC time.
            bw.Write(time.ToBinary());
            // Operate and Target are each written as one byte, so their values must lie within
            // 0–255 to round-trip.
            bw.Write((Byte)operate);
            bw.Write(user);
            bw.Write((Byte)target);
            bw.Write(insNo);
            bw.Write(descript);
            bw.Write(data);            
        }
        public void LoadFromFile(System.IO.BinaryReader br)
        {
            time = DateTime.FromBinary(br.ReadInt64());
            operate = (Operate)br.ReadByte();
            user = br.ReadString();
            target = (Target)br.ReadByte();
            insNo = br.ReadInt32();
            descript = br.ReadString();
            data = br.ReadString();        
        }
    }
}
