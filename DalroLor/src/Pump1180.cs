/*
 * Drives a pump over the 1180 protocol. The setters validate their input, skip values equal to the
 * cached ones, and send one command through Send1180. ParsePumpStatus copies a device status
 * report into status, flowRate and press; outside test mode the cached flow depends on those
 * reports.
 */
using System;
using HardCtrl;
using GeneralCtrls;
using System.Windows.Forms;

namespace DalroLor
{
    public class Pump1180 : Pump
    {
        Send1180 send;
        public Pump1180(Hard hard, string name, byte hwc, Com com, Resolve resolve)
            : base(hard, name, hwc, com, resolve)
        {
            send = new Send1180(this);
            unit = 1;
        }
        public override void PressLimit(float minPress, float maxPress)
        {
            float minKpa = 0;
            float maxKpa = 0;
            validatePress(minPress, maxPress);
            // Converted with the same unit pair that validatePress uses, then multiplied by 1000
            // for the command, so a converted 20 becomes 20000.
            minKpa = Util.convertPressUnit(minPress, 0, 1).Value * 1000f;     //kpa
            maxKpa = Util.convertPressUnit(maxPress, 0, 1).Value * 1000f;     //kpa
            // The comparison uses the unconverted arguments, so the cached minPress and maxPress
            // stay in the caller's unit and are updated only after the command is sent.
            if (this.minPress == minPress && this.maxPress == maxPress) return;
            send.SendCmd((resolve as Protocol1180).SetPumpPressLimitFlow(hwc, 3, minKpa, maxKpa, 0),  "设置压力上下限("+minKpa+"kpa,"+maxKpa+"kpa)");
            this.minPress = minPress;
            this.maxPress = maxPress;
        }
        public override void Flow(float flow)
        {
            validateFlow(flow);
            if (flow == flowRate) return;
            send.SendCmd((resolve as Protocol1180).SetPumpPressLimitFlow(hwc, 1, 0, 0, flow), "设置流量" + flow + "ml/min ");
            // Outside test mode flowRate is left for ParsePumpStatus to update, so repeating a
            // value before the device reports it sends the command again.
            if(test) flowRate = float.Parse(flow.ToString("0.000"));
        }
        public override void Run(bool start)
        {
            if (start) send.SendCmd((resolve as Protocol1180).PumpActivity(hwc, 4), "启动泵");
            else send.SendCmd((resolve as Protocol1180).PumpActivity(hwc, 0), "停止泵");
        }
        public override void Wash(float flow, float min)
        {
            // The log text shows flow in µl/min, so 0.5 appears as 500.
            send.SendCmd((resolve as Protocol1180).PumpActivity(hwc, 3, flow), "系统清洗 流速" + flow * 1000 + "ul/min 时间" + min + "min");
            washFlow = flow; washTime = min;
            if (test) status = 2;
        }
        public void ParsePumpStatus(PumpStatus pumpStatus)
        {
            // Device codes 1 and 2, and any unlisted code, leave status unchanged, while flow and
            // pressure are always taken from the report.
            switch (pumpStatus.status)
            {
                case 0: status = 0; break;//模块启动, 显示模块初始化状态
                case 3: status = 1; break;//读状态, 设置流量，设置压力上下限，溶剂切换状态
                case 1: break;//读pump is in configuration 状态
                case 2: break;//配置状态
                case 4: status = 2; break;//启动泵 
                case 0x80: status = 3; break;//空闲状态
                case 0x81: status = 4; break;//错误状态
            }
            flowRate = pumpStatus.flow;
            press = pumpStatus.press;
        }
        public override void validatePress(float minPress, float maxPress)
        {
            minPress = Util.convertPressUnit(minPress, 0, 1).Value; //0->转Mpa
            maxPress = Util.convertPressUnit(maxPress, 0, 1).Value;
            // The limits apply after conversion: both values must be 0-45, with min not above max.
            if (minPress < 0 || minPress > 45 || minPress > maxPress) throw new Exception("最小压力必须为0-45Mpa");
            if (maxPress < 0 || maxPress > 45 || minPress > maxPress) throw new Exception("最大压力必须为0-45Mpa");
        }

        public override void validateFlow(float flow)
        {
            if (flow < 0 || flow > 9.999) throw new Exception("流量为" + flow + ",请确认必须为0-9.999ml/min");
        }

        private static log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    }
}
