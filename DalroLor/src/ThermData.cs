/*
 * Holds a thermostat's set temperature and two display flags on top of the base control data, and
 * persists, copies and prints them. DefaultData, LoadFrom, Save and Load each call the base class
 * first. As a result, the binary record is the base data followed by temp, shClmInfo and
 * shCurTemp, and Load must read them in that sequence. Print emits a header line and the set
 * temperature, returning false as soon as a line cannot be drawn. The other methods log any
 * exception with its stack trace and rethrow it.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;

using log4net;
using HardCtrl;

namespace DalroLor
{
    public class ThermData : CtrlData
    {
         private static readonly ILog log =
        LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        static DalroLorStrs strs = new DalroLorStrs();

        public float temp;
        public bool shClmInfo;
        public bool shCurTemp;

        #region ICtrlData 成员
        public override void DefaultData()
        {
            try
            {
                // Runs first so the assignments below win over anything the base sets, including
                // insWinWidth, which ends up as 100.
                base.DefaultData();
                insWinWidth = 100;
                temp = 40.0f;
                shClmInfo = false;
                shCurTemp = true;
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
                // If the base rejects obj, false is returned before any thermostat field is
                // touched.
                if (!base.LoadFrom(obj)) return false;
                ThermData param = obj as ThermData;
                temp = param.temp;
                shClmInfo = param.shClmInfo;
                shCurTemp = param.shCurTemp;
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
                // The base record is written first, so Load must call base.Load before reading
                // temp.
                base.Save(bw);
                bw.Write(this.temp);
                bw.Write(this.shClmInfo);
                bw.Write(this.shCurTemp);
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
                this.temp = br.ReadSingle();
                this.shClmInfo = br.ReadBoolean();
                this.shCurTemp = br.ReadBoolean();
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
                    case 0://控制器
                        if (!Prt.StrLine(g, vMode, HEIGHT,
                            "<" + strs.Thermostat + ">", "", ftItem, ftValue, clrItem, clrValue, Prt.Indent, ref CurY)) return false;
                        break;
                    case 1://温度
                        if (!Prt.StrLine(g, vMode, HEIGHT,
                            strs.SetTemp + ":", temp.ToString(), ftItem, ftValue, clrItem, clrValue, Prt.ItmVal, ref CurY)) return false;
                        break;
                }
            #endregion

            return true;
        }
        #endregion
    }
}
