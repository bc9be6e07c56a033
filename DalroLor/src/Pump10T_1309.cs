/*
 * Controls a pump through SendPle10, sending a command byte, a zero byte and a four-byte payload
 * on each call. The setters compare against the cached flowRate, minPress, maxPress and unit and
 * send only on a change; they then update the cache without reading back from the device. Pressure
 * limits are held in bar and sent in psi. Wash sets the flow, starts the pump and arms a WinForms
 * timer that stops it.
 */
using System;
using System.Text;
using GeneralCtrls;
using System.Windows.Forms;
using log4net;
using System.Reflection;

namespace DalroLor
{
    /// <summary>
    /// P10T_1309泵
    /// </summary>
    public class Pump10T_1309 : Pump
    {
        private SendPle10 send;

        private System.Windows.Forms.Timer washTmr;

        public Pump10T_1309(HardCtrl.Hard hard, string name, byte hwc, Com com, Resolve resolve)
            : base(hard, name, hwc, com, resolve)
        {
            // The default limits are 0 to 40 MPa, expressed in bar.
            defaultMinPress = Util.convertPressUnit(0, Util.PRESS_MPA, Util.PRESS_BAR).Value;
            defaultMaxPress = Util.convertPressUnit(40, Util.PRESS_MPA, Util.PRESS_BAR).Value;
            send = new SendPle10(this);
        }

        /// <summary>
        /// status is set to 1 or 0 right after sending, and Flow reads it to decide whether to
        /// resend the run command.
        /// </summary>
        public override void Run(bool start) 
        {
            if (start)
                send.SendCmd(0x20, 0, new byte[] { 0x01, 0x00, 0x00, 0x00 }, "泵运行");
            else
            {
                send.SendCmd(0x20, 0, new byte[] { 0x00, 0x00, 0x00, 0x00 }, "泵停止");
                // Stopping also disarms a pending wash timer, so that timer cannot fire a second
                // stop.
                if (washTmr != null && washTmr.Enabled) washTmr.Enabled = false;
            }
            this.status = start ? (byte)1 : (byte)0;
        }

        public override void PressLimit(float minPress, float maxPress)
        {
            validatePress(minPress, maxPress);
            float minPressValue = Util.convertPressUnit(minPress, Util.PRESS_BAR, Util.PRESS_PSI).Value;
            float maxPressValue = Util.convertPressUnit(maxPress, Util.PRESS_BAR, Util.PRESS_PSI).Value;
             if (this.maxPress != maxPress)
            {
                ushort hex = Convert.ToUInt16(maxPressValue);
                // The psi value is rounded by Convert.ToUInt16 and sent low byte first. For
                // example, 1000 psi (0x03E8) gives E8 03 00 00; a value above 65535 throws
                // OverflowException before sending.
                byte[] datas = new byte[] { (byte)hex, (byte)(hex >> 8), 0x00, 0x00 };
                send.SendCmd(0x32, 0x00, datas, "设置最大压力值" + maxPressValue + "psi");
            }
            if (this.minPress != minPress)
            {
                ushort hex = Convert.ToUInt16(minPressValue);
                byte[] datas = new byte[] { (byte)hex, (byte)(hex >> 8), 0x00, 0x00 };
                send.SendCmd(0x33, 0x00, datas, "设置最小压力值" + minPressValue + "psi");
            }
            this.minPress = minPress;
            this.maxPress = maxPress;
        }

        public override void Flow(float flow)
        {
            validateFlow(flow);
            if (this.flowRate != flow)
            {
                float flowValue = flow;//DLL返回给UI的流量
                byte[] hex = BitConverter.GetBytes(flow);
                // Flow is sent as the float's bytes in reverse BitConverter order, which is
                // big-endian on a little-endian host.
                byte[] datas = new byte[] { hex[3], hex[2], hex[1], hex[0] };//发给泵的流量
                send.SendCmd(0x21, 0x00, datas, "设置流量" + flowValue + "ml/min");
                if (this.status == 1)
                {
                    //重新发一次控制命令，否则流量不会生效
                    send.SendCmd(0x20, 0x00, new byte[] { 0x01, 0x00, 0x00, 0x00 }, "泵运行");
                }
                this.flowRate = flow;
            }
        }

        public override void PressUnit(byte unit)
        {
            // Maps MPa to 0, bar to 2, psi to 3 and any other unit to 1.
            byte val = unit == Util.PRESS_MPA ? (byte)0x00
                : unit == Util.PRESS_BAR ? (byte)0x02
                : unit == Util.PRESS_PSI ? (byte)0x03
                : (byte)0x01;
            if (unit == this.unit) return;
            send.SendCmd(0x35, 0x00, new byte[] { val, 0x00, 0x00, 0x00 },
               "压力单位" + Util.getPressUnitStr(unit));
            this.unit = unit;
        }

        public override void Wash(float flow, float min)
        {
            Flow(flow);
            Run(true);
            if (washTmr != null) washTmr.Dispose();
            washTmr = new System.Windows.Forms.Timer();
            // Converts minutes to milliseconds, so 0.5 gives 30000. The single Tick handler then
            // stops the pump.
            washTmr.Interval = (int)(min * 60000);
            washTmr.Tick += new EventHandler(washTmr_Tick);
            washTmr.Enabled = true;
            // Set after Run, which had set 1, so the wash state 2 is what remains.
            this.status = 2;
        }

        public override void validatePress(float minPress, float maxPress)
        {
            // The input is in bar and is checked in MPa: each limit must be from 0 to 40, with min
            // not above max.
            minPress = Util.convertPressUnit(minPress, Util.PRESS_BAR, Util.PRESS_MPA).Value;
            maxPress = Util.convertPressUnit(maxPress, Util.PRESS_BAR, Util.PRESS_MPA).Value;
            if (minPress < 0 || minPress > 40 || minPress > maxPress)
                throw new Exception(strs.Error_PressMin + "0-40Mpa");
            if (maxPress < 0 || maxPress > 40 || minPress > maxPress)
                throw new Exception(strs.Error_PressMax + "0-40Mpa");
        }

        public override void validateFlow(float flow)
        {
            // Accepts 0 to 9.999 inclusive.
            if (flow < 0 || flow > 9.999f)
                throw new Exception(strs.Error_Flow + "0-9.999ml/min");
        }

        private void washTmr_Tick(object sender, EventArgs e)
        {
            Run(false);
            washTmr.Enabled = false;
        }

        /// <summary>
        /// Scales by 10^dot and rounds up, then left-pads the decimal digits to two per byte and
        /// parses each pair as hex. For example, 1.5 with dot 2 and bytelen 2 gives "0150", which
        /// becomes bytes 0x01 and 0x50.
        /// </summary>
        private byte[] ConvertFloatToBytes(float data, int bytelen, int dot)
        {
            byte[] datas = new byte[bytelen];
            int iData = (int)Math.Ceiling(data * Math.Pow(10, dot));
            string hexData = iData.ToString().PadLeft(bytelen * 2, '0');
            for (int i = 0; i < bytelen; i++)
                datas[i] = Convert.ToByte(hexData.Substring(2 * i, 2), 16);
            return datas;
        }

        private static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
