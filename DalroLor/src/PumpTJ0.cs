/*
 * Controls a pump through SendTJ0 using two-letter ASCII commands, plus a polling list of three
 * queries: CS, CC and RH. resolveData routes replies by their two-letter head. CS updates the
 * limits, unit and status; CC updates pressure and flow; RH updates pumpHead. pumpHead sets the
 * flow and pressure ranges and the flow encoding, and it stays 1 until an RH reply arrives.
 * Pressures are cached in bar, converted through the unit from the last CS reply, and outside test
 * mode Run, Flow and PressLimit leave cached state to the replies.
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
    /// TJ0泵
    /// </summary>
    public class PumpTJ0 : Pump
    {
        private SendTJ0 sendTJ0;
        private System.Windows.Forms.Timer washTmr;
        
        /// <summary>
        /// 泵头类型 1:不锈钢10ml/min 2:peek10ml/min 3:不锈钢40ml/min 4:peek40ml/min
        /// </summary>
        public int pumpHead = 1;

        public PumpTJ0(HardCtrl.Hard hard, string name, byte hwc, Com com, Resolve resolve)
            : base(hard, name, hwc, com, resolve)
        {
            //创建后立即设置默认最大压力
            defaultMaxPress = Util.convertPressUnit(6000, Util.PRESS_PSI, Util.PRESS_BAR).Value;
            // This 6000 psi value, in bar, equals the highest upper limit validatePress allows.
            sendTJ0 = new SendTJ0(this);
            //定时发送查询
            sendTJ0.sendTmrCmds = new string[] { 
                "CS,,获得当前压力、上下限、运行状态等",
                "CC,,获得当前压力、流速等",
                "RH,,获得泵头类型"
            };
        }

        public override void Run(bool start)
        {
            if (start)
                sendTJ0.SendCmd("RU", null, "泵运行");
            else
            {
                sendTJ0.SendCmd("ST", null, "泵停止");
                if (washTmr != null && washTmr.Enabled) washTmr.Enabled = false;
            }
            if (test) this.status = start ? (byte)1 : (byte)0;
        }

        public override void PressLimit(float minPress, float maxPress)
        {
            validatePress(minPress, maxPress);
            //压力以psi发送
            float minPressValue = Util.convertPressUnit(minPress, Util.PRESS_BAR, Util.PRESS_PSI).Value;
            float maxPressValue = Util.convertPressUnit(maxPress, Util.PRESS_BAR, Util.PRESS_PSI).Value;
            // Compares against the cached bar values, which outside test mode come from the last
            // CS reply.
            if (this.maxPress != maxPress)
            {
                ushort hex = Convert.ToUInt16(maxPressValue);
                // The psi value is rounded and left-padded with spaces to four characters. For
                // example, 6000 psi sends "6000" and 500 psi sends " 500".
                sendTJ0.SendCmd("UP", hex.ToString().PadLeft(4), "设置最大压力值" + maxPressValue + "psi");
            }
            if (this.minPress != minPress)
            {
                ushort hex = Convert.ToUInt16(minPressValue);
                sendTJ0.SendCmd("LP", hex.ToString().PadLeft(4), "设置最小压力值" + minPressValue + "psi");
            }
            if (test)
            {
                this.minPress = minPress;
                this.maxPress = maxPress;
            }
        }

        public override void Flow(float flow)
        {
            validateFlow(flow);
            if (this.flowRate != flow)
            {
                float flowValue = flow;//DLL返回给UI的流量
                string flowStr = "";
                if (pumpHead == 1 || pumpHead == 2)
                {
                    //客户设置4.56,DLL转换为456,泵收到后除以100得到4.56 
                    flowValue = ((int)(flow * 100)) / 100.0f;
                    flowStr = ((int)(flow * 100)).ToString().PadLeft(4,'0');
                }
                else
                {
                    //客户设置40.5,DLL转换为405,泵收到后除以10得到40.5 
                    flowValue = ((int)(flow * 10)) / 10.0f;
                    flowStr = ((int)(flow * 10)).ToString().PadLeft(4, '0');
                }
                sendTJ0.SendCmd("FO", flowStr, "设置流量" + flowValue + "ml/min");
            }
            if (test) this.flowRate = flow;
        }

        public override void validatePress(float minPress, float maxPress)
        {
            minPress = Util.convertPressUnit(minPress, Util.PRESS_BAR, Util.PRESS_PSI).Value;
            maxPress = Util.convertPressUnit(maxPress, Util.PRESS_BAR, Util.PRESS_PSI).Value;
            // Checked in psi. The lower limit runs from 0 to the upper limit minus 100. The upper
            // limit may reach 6000 for heads 1 and 3 and 5000 otherwise; with an upper limit of
            // 5000, the lower limit may go up to 4900.
            if (minPress < 0 || minPress > maxPress - 100)
                throw new Exception("压力下限必须介于 0 到 压力上限-100 psi");
            int maxLimit = 5000;
            if (pumpHead == 1 || pumpHead == 3)
                maxLimit = 6000;
            if (maxPress < minPress + 100 || maxPress > maxLimit)
                throw new Exception("压力上限必须介于 压力下限+100 到 " + maxLimit + " psi");
        }

        public override void validateFlow(float flow)
        {
            // Heads 1 and 2 allow up to 10 ml/min, and any other pumpHead value allows up to 40.
            float maxFlow = 40;
            if (pumpHead == 1 || pumpHead == 2)
                maxFlow = 10;
            if (flow < 0 || flow > maxFlow)
                throw new Exception("流量必须为0-" + maxFlow + "ml/min");
        }

        /// <summary>
        /// Wash time is in minutes, so 2.5 gives 150000 ms. Flow is set before the run command.
        /// </summary>
        public override void Wash(float flow, float min)
        {
            Flow(flow);
            Run(true);
            if (washTmr != null) washTmr.Dispose();
            washTmr = new System.Windows.Forms.Timer();
            washTmr.Interval = (int)(min * 60000);
            washTmr.Tick += new EventHandler(washTmr_Tick);
            // Wash leaves status alone; resolvePressLimitAndStatus reports 2 while this timer is
            // enabled.
            washTmr.Enabled = true;
        }

        void washTmr_Tick(object sender, EventArgs e)
        {
            Run(false);
            washTmr.Enabled = false;
        }

        public override string resolveData(byte[] datas)
        {
            string str = "";
            // Exceptions are logged and an empty string is returned, and unknown heads also return
            // an empty string.
            try
            {
                string head = Encoding.ASCII.GetString(CommUtil.sub(datas, 0, 2));
                // Bytes 2 to 4 equal to "OK/" or "Er/" mark an acknowledgement. "Er/" is answered
                // with "#", and neither kind is parsed any further.
                if (Encoding.ASCII.GetString(CommUtil.sub(datas, 2, 3)).Equals("OK/"))
                    return "OK/";
                else if (Encoding.ASCII.GetString(CommUtil.sub(datas, 2, 3)).Equals("Er/"))
                {
                    sendTJ0.SendCmd("#", null, "接收到Er/,发送#清除");
                    return "Er/";
                }
                // The payload starts at offset 5, and the final byte of the frame is left out.
                string value = Encoding.ASCII.GetString(CommUtil.sub(datas, 5, datas.Length-6));
                if (head.Equals("CS"))
                    str = resolvePressLimitAndStatus(value);
                else if (head.Equals("CC"))
                    str = resolvePressAndFlow(value);
                else if (head.Equals("RH"))
                    str = resolvePumpHead(value);
            }
            catch (Exception ex)
            {
                log.Error(ex.Message);
                log.Error(ex.StackTrace);
            }
            return str;
        }

        /// <summary>
        /// 当前压力、压力上下限、压力单位、泵头、运行状态、使用键盘
        /// </summary>
        /// <param name="datas"></param>
        /// <returns></returns>
        public string resolvePressLimitAndStatus(string datas)
        {
            // Expects seven comma-separated fields: pressure, upper limit, lower limit, unit,
            // head, run state and keyboard flag, as in 120.0,6000,0,PSI,1,1,0.
            string[] items = datas.Split(',');
            if (items.Length != 7)
                return "解析当前压力、上下限、流速、运行状态等出错 value=" + datas;
            float press = float.Parse(items[0]);
            float maxPress = float.Parse(items[1]);
            float minPress = float.Parse(items[2]);
            string unitStr = items[3];
            // An unrecognised unit text leaves unit unchanged, and the limits below are then
            // converted with the previous unit.
            if (unitStr.Equals("BAR")) unit = Util.PRESS_BAR;
            else if (unitStr.Equals("MPA")) unit = Util.PRESS_MPA;
            else if (unitStr.Equals("PSI")) unit = Util.PRESS_PSI;
            else if (unitStr.Equals("KGC")) unit = Util.PRESS_KGC;
            else if (unitStr.Equals("ATM")) unit = Util.PRESS_ATM;
            // The head parsed here only goes into the returned text; the pumpHead field is set by
            // resolvePumpHead.
            int pumpHead = int.Parse(items[4]);
            int isOpen = int.Parse(items[5]);
            int isKeyboard = int.Parse(items[6]);
            //转换成BAR
            this.maxPress = Util.convertPressUnit(maxPress, unit, Util.PRESS_BAR).Value;
            this.minPress = Util.convertPressUnit(minPress, unit, Util.PRESS_BAR).Value;
            // A running wash timer overrides the reported run state with status 2.
            if(washTmr != null && washTmr.Enabled)
                this.status = 2;
            else
                this.status = (isOpen == 1) ? (byte)1 : (byte)0;
            return "解析到压力上下限" +
            minPress + "-" + maxPress +
            ",单位" + unitStr +
            ",泵头" + pumpHead +
            ",状态" + isOpen +
            ",使用键盘" + isKeyboard;
        }

        /// <summary>
        /// 当前压力、当前流速 DO,120.0,0.0
        /// </summary>
        /// <param name="datas"></param>
        /// <returns></returns>
        public string resolvePressAndFlow(string datas)
        {
            string[] items = datas.Split(',');
            if (items.Length != 2)
                return "解析到当前压力当前流量值出错 value=" + datas;
            float press = float.Parse(items[0]);
            float flow = float.Parse(items[1]);
            // Converted with unit as last set by a CS reply.
            this.press = Util.convertPressUnit(press, unit, Util.PRESS_BAR).Value; ;
            this.flowRate = flow;
            return "解析到当前压力" + press + Util.getPressUnitStr(unit) + ",当前流量" + flow + "ml/min";
        }

        /// <summary>
        /// 泵头类型 RH,1
        /// </summary>
        /// <param name="datas"></param>
        /// <returns></returns>
        public string resolvePumpHead(string datas)
        {
            // Non-numeric text throws here, and resolveData catches it. Values outside 1 to 4
            // still set the field but produce an empty label.
            this.pumpHead = int.Parse(datas);
            string str = "";
            switch(pumpHead)
            {
                case 1:
                    str = "不锈钢10ml/min";
                    break;
                case 2:
                    str = "Peek10ml/min";
                    break;
                case 3:
                    str = "不锈钢40ml/min";
                    break;
                case 4:
                    str = "Peek40ml/min";
                    break;
            }
            return "解析到泵头类型 " + str;
        }

        private static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
