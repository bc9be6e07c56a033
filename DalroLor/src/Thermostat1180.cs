/*
 * Thermostat that sends protocol 1180 commands through its own Send1180; resolve must be a
 * Protocol1180 for the casts to work.
 */
using System;
using GeneralCtrls;
using log4net;
using System.Reflection;

namespace DalroLor
{
    public class Thermostat1180 : Thermostat
    {
        private Send1180 send;
        public Thermostat1180(HardCtrl.Hard hard, String name, byte hwc, Com com, Resolve resolve)
            :base(hard,name,hwc,com,resolve)
        {
            this.send = new Send1180(this);
        }

        #region 工作参数相关 属性相关

        public override void SetTemp(float temp)
        {
            // The range is inclusive: 0 and 450 are accepted, while 450.5 throws before anything
            // is sent.
            if (temp > 450 || temp < 0)
                throw new Exception("温度必须在0-450度之间");
            // Skips sending when the value equals the cached temp, which changes only in test mode
            // or through ParseThermStatus.
            if (this.temp == temp)
                return ;
            send.SendCmd((resolve as Protocol1180).SetThermTemp(temp), "柱温箱温度" + temp);
            if (this.test) this.temp = temp;
        }

        public override void Run(bool start)
        {
            if (start)
            {
                send.SendCmd((resolve as Protocol1180).ThermActivity((byte)9, new byte[0]), "开启柱温箱");
                // Status is set as soon as the command is sent, not from a device reply.
                this.status = (byte)StatusType.Run;
            }
            else
            {
                send.SendCmd((resolve as Protocol1180).ThermActivity((byte)0, new byte[0]), "关闭柱温箱");
                this.status = (byte)StatusType.Stop;

            }
        }
        #endregion

        #region 与上层CTRLP接口
        public void ParseThermStatus(ThermStatus thermStatus)
        {
            this.temp = thermStatus.temp;
        }
        private event HardCtrl.GetRI OnGetRI;
        /// <summary>
        /// Hides rather than overrides the base Set, so a call through a Thermostat reference runs
        /// the base version.
        /// </summary>
        public new void Set(int insCtrlN, HardCtrl.GetRI onGetRI)
        {
        }

        public new void set_strs(byte i, String str)
        {
        }

        private static ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        #endregion
    }
}
