/*
 * Holds workstation acquisition settings, of which only the frequency is persisted and copied
 * beyond the base control data. DefaultData, LoadFrom, Save and Load each call the base first and
 * then handle freq, so the binary record is the base data followed by one Int32. Print emits a
 * header line and the frequency in hertz, stopping with false if a line cannot be drawn. freqList,
 * timesOfSamples and the control-box flags are neither saved nor copied by these methods.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;

using log4net;

using HardCtrl;

namespace DalroLor
{
    public class WorkSiteData : CtrlData
    {
        private static readonly ILog log =
        LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        static DalroLorStrs strs = new DalroLorStrs();

        public int freq;
        public int[] freqList;
        public bool shFreq;
        public int timesOfSamples; // 采样次数：0显示“-”，-1显示“x”
        public bool shCtrlParam = false; // 控制框可调节显示
        public bool shCtrlFreqSet = false; // 控制框可频率扫描显示
        public bool shCtrlZero = false; // 控制框可归零显示

        #region ICtrlData 成员

        public override void DefaultData()
        {
            try
            {
                // Runs first, so freq and shFreq set below override any base defaults; freqList is
                // left untouched.
                base.DefaultData();
                freq = 25;
                shFreq = true;
            }
            catch (Exception ex)
            {
                log.Error(ex.Message);
                log.Error(ex.StackTrace);
                throw ex;
            }
        }

        public override bool LoadFrom(object obj)
        {
            try
            {
                // If the base rejects obj, false is returned and freq keeps its current value.
                if (!base.LoadFrom(obj)) return false;
                WorkSiteData wdata = obj as WorkSiteData;
                freq = wdata.freq;
                return true;
            }
            catch (Exception ex)
            {
                log.Error(ex.Message);
                log.Error(ex.StackTrace);
                throw ex;
            }
        }

        public override void Save(BinaryWriter bw)
        {
            try
            {
                // The base record comes first, so Load must call base.Load before reading freq.
                base.Save(bw);
                bw.Write(this.freq);
            }
            catch (Exception ex)
            {
                log.Error(ex.Message);
                log.Error(ex.StackTrace);
                throw ex;
            }
        }

        public override void Load(BinaryReader br)
        {
            try
            {
                base.Load(br);
                this.freq = br.ReadInt32();
            }
            catch (Exception ex)
            {
                log.Error(ex.Message);
                log.Error(ex.StackTrace);
                throw ex;
            }
        }

        public override bool Print(Graphics g, bool vMode, int HEIGHT, Font ftItem, Font ftValue, Color clrItem, Color clrValue, ref float CurY)
        {
            #region	信息
            for (I = 0; I < 2; I++)
                switch (I)
                {
                    case 0://工作站
                        if (!Prt.StrLine(g, vMode, HEIGHT,
                            "<" + strs.WorkSite + ">", "", ftItem, ftValue, clrItem, clrValue, Prt.Indent, ref CurY)) return false;
                        break;
                    case 1:
                        // freq is followed by "Hz", so the default 25 prints as "25Hz".
                        if (!Prt.StrLine(g, vMode, HEIGHT,
                            strs.Freq + ":", freq + "Hz", ftItem, ftValue, clrItem, clrValue,
                            Prt.ItmVal, ref CurY)) return false;
                        break;
                }

            #endregion
            return true;
        }
        #endregion
    }
}
