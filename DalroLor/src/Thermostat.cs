/*
 * Base thermostat controller. It holds the last known temperature and a status byte. SetTemp and
 * Run are empty virtual methods that protocol-specific subclasses override.
 */
using System;
using GeneralCtrls;
using log4net;
using System.Reflection;

namespace DalroLor
{
   public  class Thermostat:CtrlP
    {
       #region 属性相关
       /// <summary>
       /// Stays at -1 until a subclass records a temperature.
       /// </summary>
       public float temp = -1;

       public enum StatusType { Stop = 0, Run = 1 };                
       #endregion

       #region 构造函数
        public Thermostat(HardCtrl.Hard hard, String name, byte hwc, Com com,  Resolve resolve)
            :base(hard,name,hwc,com,resolve)
        {

        }
        #endregion

        #region 工作参数相关 属性相关

        public virtual void SetTemp(float temp)
        {
        }


        public virtual void Run(bool start)
        {
        }
        #endregion

        #region 与上层CTRLP接口
        /// <summary>
        /// Only subclasses write this; other code reads it through Status, where 0 and 1 match
        /// StatusType.
        /// </summary>
        protected byte status = 0;
        public byte Status
        {
            get { return status; }
        }
        private event HardCtrl.GetRI OnGetRI;
        public void Set(int insCtrlN, HardCtrl.GetRI onGetRI)
        {
        }

        public void set_strs(byte i, String str)
        {
        }

        private static ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        #endregion
    }
}
