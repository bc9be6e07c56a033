/*
 * Keeps pump settings and a gradient as one control-data record that can be copied from another
 * instance or written to and read from a binary stream. PumpData owns an array of PumpD entries
 * and a GradientData. LoadFrom copies both into this object. Save writes the base data, the pump
 * count, each pump, then the gradient, and Load must read them back in that same order. The aux
 * display members pass straight through to the gradient.
 */
using System;
using HardCtrl;
using GeneralCtrls;
using System.IO;

namespace LcCom1
{
    public class PumpData : CtrlData,IInsConfigAuxDis
    {
        public PumpD[] pds = new PumpD[0];
        public DalroLor.GradientData grdt = new DalroLor.GradientData();
        /// <summary>
        /// Returns false if the base copy fails or if the copy throws. For example, a null or
        /// non-PumpData argument leaves data null, and the exception is caught. Existing PumpD
        /// objects are reused and overwritten rather than replaced.
        /// </summary>
        public override bool LoadFrom(object obj)
        {
            if (!base.LoadFrom(obj)) return false;
            PumpData data = obj as PumpData;
            try
            {
                // Resize keeps the first entries and leaves only the added slots null. Shrinking
                // from 3 to 2 drops the last pump; growing from 2 to 3 creates one new PumpD
                // below.
                Array.Resize(ref pds, data.pds.Length);
                for (int i = 0; i < pds.Length; i++)
                {
                    if (pds[i] == null) pds[i] = new PumpD();
                    pds[i].LoadFrom(data.pds[i]);
                }
                grdt.LoadFrom(data.grdt);
                return true;
            }
            catch
            {
                return false;
            }
        }
        public override void Save(System.IO.BinaryWriter bw)
        {
            base.Save(bw);
            // The count comes first so Load can size the array before reading any entries. Two
            // pumps give the int 2 followed by two pump records.
            bw.Write(pds.Length);
            for (int i = 0; i < pds.Length; i++) pds[i].Save(bw);
            grdt.Save(bw);
        }
        public override void Load(System.IO.BinaryReader br)
        {
            base.Load(br);
            // After resizing, each slot is filled from the stream whether it was new or already
            // existed.
            Array.Resize(ref pds, br.ReadInt32());
            for (int i = 0; i < pds.Length; i++)
            {
                if (pds[i] == null) pds[i] = new PumpD();
                pds[i].Load(br);
            }
            grdt.Load(br);
        }
        #region AUX Mode
        public void AuxPrepare(frameDis dis)
        {
            grdt.AuxPrepare(dis);
        }
        public void AuxDraw(HardCtrl.frameDis dis)
        {
            grdt.AuxDraw(dis);
        }
        /// <summary>
        /// The count comes entirely from the gradient; the pumps do not add to it.
        /// </summary>
        public int Aux_MaxNum {
            get { return grdt.Aux_MaxNum; }
        }
        #endregion


    }
    public class PumpD
    {
        public string name;
        public int serialH = 0;
        public int serialL = 0;
        public string correct = "";
        public float flow = 0;
        public float pressMax = 0;
        public float pressMin = 0;
        public int pressFreq = 0;
        public string date = "";
        public int total = 0;
        public int mode = 0;

        /// <summary>
        /// The fields from here down are copied by LoadFrom, but Save and Load do not touch them,
        /// so they do not survive a save and load.
        /// </summary>
        public string id;
        public string cSerialH;
        public string cSerialL;
        public string version;
        public float cFlow = 0;
        public string cCorrect;
        public bool running = false;
        public string cPressure;
        public string cEvent;
        public string cError;

        public void LoadFrom(PumpD pumpD)
        {
            name = pumpD.name;
            serialH = pumpD.serialH;
            serialL = pumpD.serialL;
            correct = pumpD.correct;
            flow = pumpD.flow;
            pressMax = pumpD.pressMax;
            pressMin = pumpD.pressMin;
            pressFreq = pumpD.pressFreq;
            date = pumpD.date;
            total = pumpD.total;
            mode = pumpD.mode;

            id = pumpD.id;
            cSerialH = pumpD.cSerialH;
            cSerialL =pumpD.cSerialL;
            version = pumpD.version;
            cFlow = pumpD.cFlow;
            cCorrect = pumpD.cCorrect;
            running = pumpD.running;
            cPressure = pumpD.cPressure;
            cEvent = pumpD.cEvent;
            cError = pumpD.cError;
        }
        /// <summary>
        /// The write order must match Load exactly, because BinaryWriter stores no field names.
        /// Name has no default, so it must be set before saving, since BinaryWriter.Write(string)
        /// throws on null.
        /// </summary>
        public void Save(BinaryWriter bw)
        {
            bw.Write(name);
            bw.Write(serialH);
            bw.Write(serialL);
            bw.Write(correct);
            bw.Write(flow);
            bw.Write(pressMax);
            bw.Write(pressMin);
            bw.Write(pressFreq);
            bw.Write(date);
            bw.Write(total);
            bw.Write(mode);
        }
        public void Load(BinaryReader br)
        {
            name = br.ReadString();
            serialH = br.ReadInt32();
            serialL = br.ReadInt32();
            correct = br.ReadString();
            flow = br.ReadSingle();
            pressMax = br.ReadSingle();
            pressMin = br.ReadSingle();
            pressFreq = br.ReadInt32();
            date = br.ReadString();
            total = br.ReadInt32();
            mode = br.ReadInt32();
        }
    }

}
