/*
 * Holds one set of instrument settings and moves it through a binary stream. The sections are
 * temperature zones, gas paths, a temperature program, detectors, external events, a few other
 * values and network entries. Save writes the base data first, then each section as an Int32 count
 * followed by its items' fields. Load reads the same sections in the same order and rebuilds every
 * list from scratch. LoadFrom adopts another instance's sections instead of going through a
 * stream. The field order and value types in Save and Load must match exactly, or every later
 * value is read misaligned.
 */
using System;
using System.Collections.Generic;
using log4net;
using System.IO;
using System.Reflection;
using System.Drawing;
using HardCtrl;

namespace DalroLor
{
    public class DataGC08 : CtrlData
    {
        /// <summary>
        /// Logger named after the declaring type; Save and Load use it to record a failure before
        /// passing the exception on.
        /// </summary>
        private static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        
        static DalroLorStrs strs = new DalroLorStrs();    
    
        /// <summary>
        /// Each entry is stored as byte ctrl, float tempSet, float tempProtect and bool tempCtrl.
        /// The measured temp field is not persisted, so it is 0 after Load.
        /// </summary>
        public List<TempParamData> tempParamDataList = new List<TempParamData>();
        public List<EpcData> epcDataList = new List<EpcData>();
        /// <summary>
        /// An initial hold time followed by rate, end temperature and hold time steps; Save needs
        /// tempProgs to be non-null.
        /// </summary>
        public TempProgInfo tempProgInfo = new TempProgInfo();
        public List<GCDtcrInfo> gcDtcrInfoList = new List<GCDtcrInfo>();
        public List<ExtEvent> extEventList = new List<ExtEvent>();
        public ParamData paramData = new ParamData();
        public List<string> netList = new List<string>();

        public DataGC08()
        { 
        }      

        #region 基类方法
        public override void DefaultData()
        {
            base.DefaultData();

            //各个参数暂时没有默认值
        }

        public override bool LoadFrom(object obj)
        {
            if (!base.LoadFrom(obj))
                return false;

            // The lists and section objects are taken by reference, not copied, so this instance
            // and obj share them afterwards. An entry added to one list shows up in the other.
            DataGC08 obj1 = obj as DataGC08;
            tempParamDataList = obj1.tempParamDataList;
            epcDataList = obj1.epcDataList;
            tempProgInfo = obj1.tempProgInfo;
            gcDtcrInfoList = obj1.gcDtcrInfoList;
            extEventList = obj1.extEventList;
            paramData = obj1.paramData;
            netList = obj1.netList;


            return true;
        }

        public override void Save(BinaryWriter bw)
        {
            try
            {
                // Base fields come first; Load calls base.Load at the same point, which keeps both
                // streams aligned.
                base.Save(bw);

                //温度参数:柱温箱+.....
                bw.Write(tempParamDataList.Count);
                // Each zone takes 10 bytes after the 4-byte count (1 + 4 + 4 + 1), so two zones
                // occupy 4 + 20 = 24 bytes.
                for (int i = 0; i < tempParamDataList.Count; i++)
                {
                    bw.Write(tempParamDataList[i].ctrl);
                    bw.Write(tempParamDataList[i].tempSet);
                    bw.Write(tempParamDataList[i].tempProtect);
                    bw.Write(tempParamDataList[i].tempCtrl);
                }

                //电子气路
                bw.Write(epcDataList.Count);
                for (int i = 0; i < epcDataList.Count; i++)
                {
                    // BinaryWriter writes strings with a length prefix that ReadString in Load
                    // expects. A null name throws ArgumentNullException, which the catch below
                    // logs and rethrows.
                    bw.Write(epcDataList[i].nameCn);
                    bw.Write(epcDataList[i].nameEn);
                    bw.Write(epcDataList[i].ctrl);
                    bw.Write(epcDataList[i].mode);
                    // epcParam and its progs list must be non-null here; EpcData.DefaultEpcParam
                    // creates both.
                    EpcParam p = epcDataList[i].epcParam;
                    bw.Write(p.epcMode);
                    bw.Write(p.gas);
                    bw.Write(p.initMin);
                    bw.Write(p.mode);
                    bw.Write(p.value);
                    List<EpcProg> progs = p.progs;
                    bw.Write(progs.Count);
                    for (int j = 0; j < progs.Count; j++)
                    {
                        bw.Write(progs[j].rate);
                        bw.Write(progs[j].value);
                        bw.Write(progs[j].holdTime);
                    }
                }

                // The initial hold time has no count before it and is written ahead of the step
                // count.
                bw.Write(tempProgInfo.initHoldTime);
                bw.Write(tempProgInfo.tempProgs.Count);
                for (int i = 0; i < tempProgInfo.tempProgs.Count; i++)
                {
                    bw.Write(tempProgInfo.tempProgs[i].rate);
                    bw.Write(tempProgInfo.tempProgs[i].endTemp);
                    bw.Write(tempProgInfo.tempProgs[i].holdTime);
                }

                //检测器信息 
                bw.Write(gcDtcrInfoList.Count);
                for (int i = 0; i < gcDtcrInfoList.Count; i++)
                {
                    bw.Write(gcDtcrInfoList[i].tag);
                    bw.Write(gcDtcrInfoList[i].polar);
                    bw.Write(gcDtcrInfoList[i].range);
                    bw.Write(gcDtcrInfoList[i].deduct);
                    bw.Write(gcDtcrInfoList[i].freq);
                }

                //接口板信息
                bw.Write(extEventList.Count);
                for (int i = 0; i < extEventList.Count; i++)
                {
                    bw.Write(extEventList[i].time0);
                    bw.Write(extEventList[i].time1);
                    bw.Write(extEventList[i].time2);
                    bw.Write(extEventList[i].time3);
                }

                //其他参数
                bw.Write(paramData.fileNo);
                bw.Write(paramData.injTime);

                //网络连接信息
                bw.Write(netList.Count);
                for (int i = 0; i < netList.Count; i++)
                {
                    bw.Write(netList[i]);
                }

            }
            catch (Exception Error)
            {
                // The message and stack trace are logged, then the exception is rethrown so the
                // caller still sees the failure.
                log.Error(Error.Message);
                log.Error(Error.StackTrace);
                throw Error;
            }

            return;
        }

        public override void Load(BinaryReader br)
        {

            try
            {
                base.Load(br);

                //温度参数:柱温箱

                tempParamDataList = new List<TempParamData>();
                // Counts are taken from the stream as they are; a count of 0 leaves the list
                // empty. If the stream ends partway, the BinaryReader throws EndOfStreamException.
                // Sections already read stay replaced, while later ones keep their previous
                // values.
                int n = br.ReadInt32();
                for (int i = 0; i < n; i++)
                {
                    TempParamData t = new TempParamData();
                    t.ctrl = br.ReadByte();
                    t.tempSet = br.ReadSingle();
                    t.tempProtect = br.ReadSingle();
                    t.tempCtrl = br.ReadBoolean();
                    tempParamDataList.Add(t);

                }


                //电子气路Epc
                epcDataList = new List<EpcData>();
                n = br.ReadInt32();
                for (int i = 0; i < n; i++)
                {
                    EpcData epc = new EpcData();
                    epc.nameCn = br.ReadString();
                    epc.nameEn = br.ReadString();
                    epc.ctrl = br.ReadBoolean();
                    epc.mode = br.ReadByte();

                    // A fresh EpcParam and progs list are built for every entry, so loaded entries
                    // never share them.
                    epc.epcParam = new EpcParam();
                    epc.epcParam.epcMode = br.ReadByte();
                    epc.epcParam.gas = br.ReadByte();
                    epc.epcParam.initMin = br.ReadSingle();
                    epc.epcParam.mode = br.ReadByte();
                    epc.epcParam.value = br.ReadSingle();
                    // Each step is read as three singles (12 bytes), so two steps follow the count
                    // as 24 bytes.
                    int np = br.ReadInt32();
                    epc.epcParam.progs = new List<EpcProg>();
                    for (int j = 0; j < np; j++)
                    {
                        EpcProg p = new EpcProg();
                        p.rate = br.ReadSingle();
                        p.value = br.ReadSingle();
                        p.holdTime = br.ReadSingle();

                        epc.epcParam.progs.Add(p);
                    }


                    epcDataList.Add(epc);
                }

                //升温程序TempProg
                tempProgInfo = new TempProgInfo();
                tempProgInfo.initHoldTime = br.ReadSingle();
                tempProgInfo.tempProgs = new List<TempProg>();
                n = br.ReadInt32();
                for (int i = 0; i < n; i++)
                {
                    TempProg prog = new TempProg();
                    prog.rate = br.ReadSingle();
                    prog.endTemp = br.ReadSingle();
                    prog.holdTime = br.ReadSingle();

                    tempProgInfo.tempProgs.Add(prog);
                }

                //检测器信息
                gcDtcrInfoList = new List<GCDtcrInfo>();
                n = br.ReadInt32();
                for (int i = 0; i < n; i++)
                {
                    GCDtcrInfo d = new GCDtcrInfo();
                    d.tag = br.ReadByte();
                    d.polar = br.ReadByte();
                    d.range = br.ReadByte();
                    d.deduct = br.ReadByte();
                    // Every detector field is a single byte, giving 5 bytes per detector after the
                    // count.
                    d.freq = br.ReadByte();

                    gcDtcrInfoList.Add(d);
                }

                //接口板信息
                extEventList = new List<ExtEvent>();
                n = br.ReadInt32();
                for (int i = 0; i < n; i++)
                {
                    ExtEvent ext = new ExtEvent();
                    ext.time0 = br.ReadByte();
                    ext.time1 = br.ReadByte();
                    ext.time2 = br.ReadByte();
                    ext.time3 = br.ReadByte();

                    extEventList.Add(ext);
                }

                //其他参数
                paramData = new ParamData();

                // Read as a byte and then a single, in the order Save writes them.
                paramData.fileNo = br.ReadByte();
                paramData.injTime = br.ReadSingle();

                //网络连接信息
                netList = new List<string>();
                n = br.ReadInt32();
                for (int i = 0; i < n; i++)
                {
                    netList.Add(br.ReadString());
                }

            }
            catch (Exception Error)
            {
                log.Error(Error.Message);
                log.Error(Error.StackTrace);
                throw Error;
            }

            return;
        }

        public override bool Print(Graphics g, bool vMode, int HEIGHT, Font ftItem, Font ftValue, Color clrItem, Color clrValue, ref float CurY)
        {
            // Draws nothing on g, leaves CurY unchanged and reports success.
            return true;
        }

        #endregion
    } 
}
