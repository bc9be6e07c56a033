/*
 * Holds one instrument window's saved settings and writes them to a binary stream after the base
 * class's data: window height, sample file, wavelength scan range, flow-control and
 * fraction-collection values, and maintenance times. Load reads every field in exactly the order
 * Save writes it, so the two methods must always change together. Each array is stored as an Int32
 * count followed by its elements. Each TsPair goes through the write/read helpers as two Int64
 * tick counts.
 */
using System;
using System.Drawing;
using System.IO;
using BELRARIA.Account;

namespace BELRARIA.Instrument
{
    /// <summary>
    /// 仪器窗口的用户界面信息（保存于User.userInfo.wis[No + 10]）
    /// </summary>
    public class WiInstruWin : WiBase
    {
        /// <summary>维护时间：提醒值tsW和累计值ts</summary>
        public struct TsPair { public TimeSpan tsW, ts; }
        /// <summary>泵的维护行：活塞、密封圈、单向阀</summary>
        public struct PumpRow { public TsPair piston, seal, chkValve; }

        public int insWinHgt = 150;
        public string sampleFile = "";
        // 波长扫描
        public ushort ws_start = 200, ws_end = 400, ws_step = 1;
        // 土法流速控制
        public bool totalControl;
        public float tcTotal, tcFlow, tcWarn, tcStop;
        // 土法馏分收集
        public bool fracColl;
        public PointF[] fcRows = new PointF[0];
        public float fcDtcWidth, fcConfirm_mV, fcConfirm_min;
        // 系统配置：泵、检测器、采样阀、色谱柱
        public PumpRow[] pumpRows = new PumpRow[0];
        public TsPair[] lgtTime = new TsPair[0];
        public int sampleValve;
        public TsPair column;

        public override void Save(BinaryWriter bw)
        {
            base.Save(bw);
            bw.Write(insWinHgt);
            // A null sampleFile is written as "", because BinaryWriter.Write(string) throws on
            // null; after a round trip the field is therefore never null.
            bw.Write(sampleFile ?? "");
            bw.Write(ws_start); bw.Write(ws_end); bw.Write(ws_step);
            bw.Write(totalControl);
            bw.Write(tcTotal); bw.Write(tcFlow); bw.Write(tcWarn); bw.Write(tcStop);
            bw.Write(fracColl);
            // The count prefix lets Load size the array. For example, two rows give the Int32 2
            // followed by four floats, X then Y for each row.
            bw.Write(fcRows.Length);
            for (int i = 0; i < fcRows.Length; i++) { bw.Write(fcRows[i].X); bw.Write(fcRows[i].Y); }
            bw.Write(fcDtcWidth); bw.Write(fcConfirm_mV); bw.Write(fcConfirm_min);
            // Each pump row is three TsPairs, which is six Int64 values or 48 bytes.
            bw.Write(pumpRows.Length);
            for (int i = 0; i < pumpRows.Length; i++)
            {
                write(bw, pumpRows[i].piston); write(bw, pumpRows[i].seal); write(bw, pumpRows[i].chkValve);
            }
            bw.Write(lgtTime.Length);
            for (int i = 0; i < lgtTime.Length; i++) write(bw, lgtTime[i]);
            bw.Write(sampleValve);
            write(bw, column);
        }

        public override void Load(BinaryReader br)
        {
            base.Load(br);
            insWinHgt = br.ReadInt32();
            sampleFile = br.ReadString();
            ws_start = br.ReadUInt16(); ws_end = br.ReadUInt16(); ws_step = br.ReadUInt16();
            totalControl = br.ReadBoolean();
            tcTotal = br.ReadSingle(); tcFlow = br.ReadSingle(); tcWarn = br.ReadSingle(); tcStop = br.ReadSingle();
            fracColl = br.ReadBoolean();
            // The array is replaced, not merged. A negative count from a corrupt stream makes the
            // allocation throw.
            fcRows = new PointF[br.ReadInt32()];
            // C# evaluates arguments left to right, so X is read before Y, matching Save.
            for (int i = 0; i < fcRows.Length; i++) fcRows[i] = new PointF(br.ReadSingle(), br.ReadSingle());
            fcDtcWidth = br.ReadSingle(); fcConfirm_mV = br.ReadSingle(); fcConfirm_min = br.ReadSingle();
            pumpRows = new PumpRow[br.ReadInt32()];
            for (int i = 0; i < pumpRows.Length; i++)
            {
                pumpRows[i].piston = read(br); pumpRows[i].seal = read(br); pumpRows[i].chkValve = read(br);
            }
            lgtTime = new TsPair[br.ReadInt32()];
            for (int i = 0; i < lgtTime.Length; i++) lgtTime[i] = read(br);
            sampleValve = br.ReadInt32();
            column = read(br);
        }

        /// <summary>
        /// A TimeSpan is stored as its Ticks, so it round-trips exactly with no loss of precision.
        /// </summary>
        static void write(BinaryWriter bw, TsPair p) { bw.Write(p.tsW.Ticks); bw.Write(p.ts.Ticks); }
        static TsPair read(BinaryReader br)
        {
            // Both struct fields must be assigned before the local can be returned.
            TsPair p; p.tsW = new TimeSpan(br.ReadInt64()); p.ts = new TimeSpan(br.ReadInt64()); return p;
        }
    }
}
