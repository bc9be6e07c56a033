/*
 * Holds thirteen numeric and flag settings, gives them fixed defaults, serializes them as a flat
 * binary record and can copy them into a new instance. Save and Load handle only these fields, not
 * base-class data, and must keep the same order because the record carries no tags.
 */
using System.IO;

namespace DalroLor
{
    public class SystemEvent : HardCtrl.CtrlData
    {
        public float vialSensorDepth;
        public float airSegment;
        public int liquidWaitTime;
        public float transferSegment;
        public float extraVolume;
        public int impulseLength;
        public int sampleLoopVolume;
        public int syringType;
        public bool useVialSensor;

        public float wpIN, wpAN;
        public float ipIN, ipAN;

        public override void DefaultData()
        {
            vialSensorDepth = 20.0f;
            airSegment = 3.0f;
            liquidWaitTime = 2;
            transferSegment = 5.0f;
            extraVolume = 40.0f;
            impulseLength = 1;
            sampleLoopVolume = 20;
            syringType = 0;
            useVialSensor = true; //使用液位探测
            wpIN = 20.0f; wpAN = 0.0f;
            ipIN = 30.0f; ipAN = 0.0f;
        }

        /// <summary>
        /// Eight floats and four ints take 4 bytes each and the bool takes 1, so the record is 49
        /// bytes.
        /// </summary>
        public override void Save(BinaryWriter bw)
        {
            bw.Write(vialSensorDepth);
            bw.Write(airSegment);
            bw.Write(liquidWaitTime);
            bw.Write(transferSegment);
            bw.Write(extraVolume);
            bw.Write(impulseLength);
            bw.Write(sampleLoopVolume);
            bw.Write(syringType);
            bw.Write(useVialSensor);
            bw.Write(wpIN);
            bw.Write(wpAN);
            bw.Write(ipIN);
            bw.Write(ipAN);
        }

        /// <summary>
        /// Each Read call must match the type Save wrote at that position, since a mismatch
        /// silently yields a wrong value or misaligns every later field.
        /// </summary>
        public override void Load(BinaryReader br)
        {
            vialSensorDepth = br.ReadSingle();
            airSegment = br.ReadSingle();
            liquidWaitTime = br.ReadInt32();
            transferSegment = br.ReadSingle();
            extraVolume = br.ReadSingle();
            impulseLength = br.ReadInt32();
            sampleLoopVolume = br.ReadInt32();
            syringType = br.ReadInt32();
            useVialSensor = br.ReadBoolean();
            wpIN = br.ReadSingle();
            wpAN = br.ReadSingle();
            ipIN = br.ReadSingle();
            ipAN = br.ReadSingle();
        }

        /// <summary>
        /// Builds a copy by setting all thirteen fields, which are value types, so changes to the
        /// copy never reach this object. Base-class fields come only from the constructor and are
        /// not copied.
        /// </summary>
        public SystemEvent Clone()
        {
            return new SystemEvent
            { 
                vialSensorDepth = vialSensorDepth, airSegment = airSegment, liquidWaitTime = liquidWaitTime, transferSegment = transferSegment,
                extraVolume = extraVolume, impulseLength = impulseLength, sampleLoopVolume = sampleLoopVolume, syringType = syringType, 
                useVialSensor = useVialSensor, wpIN = wpIN, wpAN = wpAN, ipIN = ipIN, ipAN = ipAN
            };
        }
    }

}
