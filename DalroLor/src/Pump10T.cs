/*
 * Maps pump operations onto Send10T frames. Run, stop and wash share command 0x34 with different
 * values. Flow, pressure limits and pressure unit are validated, converted into the frame's
 * integer form and queued, and the new value is then stored on the pump.
 */
using System;
using System.Reflection;

using log4net;
using HardCtrl;
using GeneralCtrls;

namespace DalroLor
{
    public class Pump10T : Pump
    {
        private static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private Send10T send10T;
        public Pump10T(Hard hard, string name, byte hwc, Com com, Resolve resolve)
            : base(hard, name, hwc, com, resolve)
        {
            this.defaultMaxPress = (float)Util.convertPressUnit(5400, 2, 0);
            this.send10T = new Send10T(this);
        }

        public override void Run(bool start)
        {
            if (start)
            {
                send10T.SendCmd(hwc, 0x34, 0x00000001, "泵运行");
                // Status is set right after queuing, without waiting for any reply from the
                // device.
                this.status = (byte)StatusType.Run;
            }
            else
            {
                send10T.SendCmd(hwc, 0x34, 0x00000000, "泵停止");
                this.status = (byte)StatusType.Stop;
            }
        }
        public override void Wash(float flow, float min)
        {
            send10T.SendCmd(hwc, 0x34, 0x00000002, "泵清洗");
            status = (byte)StatusType.Wash;
        }

        public override void PressLimit(float minPress, float maxPress)
        {
            validatePress(minPress, maxPress);
            // Both limits are converted with convertPressUnit(…, 0, 2), the unit the log text
            // calls psi. Convert.ToUInt16 rounds to the nearest integer and throws
            // OverflowException outside 0 to 65535. Each frame asks for a 400 send interval, and
            // the stored limits keep the caller's unit.
            float milliPipePress = (float)Util.convertPressUnit(minPress, 0, 2);
            float maxmilliPipePress = (float)Util.convertPressUnit(maxPress, 0, 2);

            //压力值按帕每平方美寸计算，在协议中每个值占2个字节
            //发送设置最高压力的命令
            UInt16 uint16 = System.Convert.ToUInt16(maxmilliPipePress);
            send10T.SendCmd(hwc, 50, (int)uint16, "设置最大压力值" + maxmilliPipePress + "psi", 400);
            this.maxPress = maxPress;
            //发送设置最低压力命令
            uint16 = System.Convert.ToUInt16(milliPipePress);
            send10T.SendCmd(hwc, 51, (int)uint16, "设置最小压力值" + milliPipePress + "psi", 400);
            this.minPress = minPress;
        }

        public override void Flow(float flow)
        {
            validateFlow(flow);
            // Flow goes out in thousandths, so 1.5 becomes 1500 and the 9.999 maximum becomes
            // 9999, which fits in UInt16. flowRate is stored even when nothing is sent.
            if (flow != flowRate)//去掉重复给同一条命令
            {
                //按0.001ml/min方法计算，协议中每个值占2个字节
                send10T.SendCmd(hwc, 48, (int)(System.Convert.ToUInt16(flow * 1000)), "设置流量" + flow + "ml/min");
            }
            this.flowRate = flow;
        }

        public override void PressUnit(byte unit)
        {
            // 压力单位
            byte b = (unit == 0) ? (byte)0x02 : (unit == 1) ? (byte)0x00 : (unit == 2) ? (byte)0x03 : (byte)0x01;
            if (unit == this.unit) return;
            send10T.SendCmd(hwc, 0x35, b, "压力单位" + Util.getPressUnitStr(unit));
            this.unit = unit;
        }

        public override void validatePress(float minPress, float maxPress)
        {
            // Limits are converted with convertPressUnit(…, 0, 1) before they are checked against
            // 0 to 40, the range the messages give in MPa. A minimum above the maximum fails the
            // first check, so it reports the minimum error.
            minPress = (float)Util.convertPressUnit(minPress, 0, 1);
            maxPress = (float)Util.convertPressUnit(maxPress, 0, 1);
            if (minPress < 0 || minPress > 40 || minPress > maxPress)
                throw new Exception(strs.Error_PressMin + "0-40Mpa");
            if (maxPress < 0 || maxPress > 40 || minPress > maxPress)
                throw new Exception(strs.Error_PressMax + "0-40Mpa");
        }

        public override void validateFlow(float flow)
        {
            if (flow < 0 || flow > 9.999)
                throw new Exception(strs.Error_Flow + "0-9.999ml/min");
        }
    }
}
