/*
 * Controls a pump over an ASCII protocol through SendBJ0, whose timer sends the command strings in
 * sendTmrCmds: a status poll and a pressure request. Outgoing commands are a two-character code
 * plus a six-character, space-padded value. Replies come back through resolveData, which takes the
 * code at offset 4 and the six-character body at offset 6, then updates flowRate, status and
 * press. Outside test mode, Run, Flow and Wash leave that cached state to the replies.
 */
using System;
using System.Text;
using GeneralCtrls;
using System.Windows.Forms;
using log4net;
using System.Reflection;


namespace DalroLor
{
    public class PumpBJ0 : Pump
    {
        private SendBJ0 sendBJ0;
        private System.Windows.Forms.Timer washTmr;

        public PumpBJ0(HardCtrl.Hard hard, string name, byte hwc, Com com, Resolve resolve)
            : base(hard, name, hwc, com, resolve)
        {
            // 420 bar equals 42 MPa, the same upper bound validatePress checks.
            defaultMaxPress = 420;//BJ0泵头默认42Mpa需转换成该DLL的BAR
            sendBJ0 = new SendBJ0(this);
            // Each entry is a code, a value and a log text separated by commas. resolvePress sets
            // slot 1 to null after a pressure reply arrives.
            sendBJ0.sendTmrCmds = new string[] { 
                "04,000000,读取泵运行状态", 
                //接收到压力值后置为null
                "18,    10,读取压力并设定压力发送频率命令"
                };
            // Polling starts as soon as the pump is constructed.
            sendBJ0.sendTmr.Enabled = true;
        }

        public override void Run(bool start)
        {
            if (start)
                sendBJ0.SendCmd("15", "000000", "开启泵");
            else
            {
                sendBJ0.SendCmd("16", "000000", "关闭泵");
                if (washTmr != null && washTmr.Enabled) washTmr.Enabled = false;
            }
            // Outside test mode, status is set only from status replies in resolveStatusAndFlow.
            if(test) this.status = start ? (byte)1 : (byte)0;
        }

        /// <summary>
        /// 设置压力上下限
        /// </summary>
        /// <param name="minPress"></param>
        /// <param name="maxPress"></param>
        public override void PressLimit(float minPress, float maxPress)
        {
            validatePress(minPress, maxPress);//压力上下限验证
            // Limits arrive in bar and are sent in hundredths of MPa. For example, 200 bar is 20
            // MPa, which is sent as "  2000"; the lower limit goes first, then the upper.
            float minPressValue = Util.convertPressUnit(minPress, Util.PRESS_BAR, Util.PRESS_MPA).Value;
            float maxPressValue = Util.convertPressUnit(maxPress, Util.PRESS_BAR, Util.PRESS_MPA).Value;
            string maxHexStr = Convert.ToUInt16(maxPressValue * 100).ToString();
            string minHexStr = Convert.ToUInt16(minPressValue * 100).ToString();
            //先下限,再上限
            sendBJ0.SendCmd("14", minHexStr.PadLeft(6,' '), "设置最小压力值" + minPressValue + "MPA");
            sendBJ0.SendCmd("13", maxHexStr.PadLeft(6, ' '), "设置最大压力值" + maxPressValue + "MPA");
            // The limits are cached right after sending, without waiting for a reply, unlike
            // status and flow.
            this.maxPress = maxPress;
            this.minPress = minPress;
        }

        /// <summary>
        /// 设置流量
        /// </summary>
        /// <param name="flow"></param>
        public override void Flow(float flow)
        {
            validateFlow(flow);
            //流量乘以1000后发送
            int flow_int = (int)(flow * 1000);
            string flowStr = flow_int.ToString().PadLeft(6, ' ');
            // Sends only when the value differs from flowRate, which outside test mode holds the
            // last flow the pump reported.
            if (this.flowRate != flow)
                sendBJ0.SendCmd("10", flowStr, "设置流量" + flow + "ml/min");
            if (test) this.flowRate = flow;
        }

        public override void Wash(float flow, float min)
        {
            Flow(flow);
            Run(true);
            if (washTmr != null) washTmr.Dispose();
            washTmr = new System.Windows.Forms.Timer();
            washTmr.Interval = (int)(min * 60000);
            washTmr.Tick += new EventHandler(washTmr_Tick);
            washTmr.Enabled = true;
            // In test mode status becomes 2 directly; otherwise resolveStatusAndFlow reports
            // washing while this timer is enabled.
            if (test) this.status = 2;
        }

        /// <summary>
        /// Fires once: it stops the pump and disables the timer.
        /// </summary>
        void washTmr_Tick(object sender, EventArgs e)
        {
            Run(false);
            washTmr.Enabled = false;
        }

        public override void validatePress(float minPress, float maxPress)
        {
            minPress = Util.convertPressUnit(minPress, Util.PRESS_BAR, Util.PRESS_MPA).Value;
            maxPress = Util.convertPressUnit(maxPress, Util.PRESS_BAR, Util.PRESS_MPA).Value;
            // Bar inputs are checked in MPa against 0 to 42, with min not above max.
            if (minPress < 0 || minPress > 42 || minPress > maxPress)
                throw new Exception("最小压力必须为0-42Mpa且小于最大压力");
            if (maxPress < 0 || maxPress > 42 || minPress > maxPress)
                throw new Exception("最大压力必须为0-42Mpa且大于最小压力");
        }

        public override void validateFlow(float flow)
        {
            if (flow < 0 || flow > 9.999f)
                throw new Exception("流量必须为0-9.999ml/min");
        }

        static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public override string resolveData(byte[] datas)
        {
            string str = "";
            // Replies are ASCII. A reply shorter than 12 characters throws in Substring, which is
            // logged, and the method returns an empty string.
            string value = System.Text.ASCIIEncoding.ASCII.GetString(datas);
            try
            {
                string head = value.Substring(4, 2);
                string body = value.Substring(6, 6);
                string last = value.Substring(3, 1);

                if (head.Equals("04"))
                {
                    str = resolveStatusAndFlow(body);
                }
                else if (head.Equals("90"))
                    str = resolvePress(body);
                else if (head.Equals("93"))
                    str = resolveError(body);
                else
                    log.Error("无法解析的操作：" + head);
            }
            catch (Exception ex)
            {
                log.Error(ex.Message + "[" + value.Replace("\n","\\n") + "]");
                log.Error(ex.StackTrace);
            }
            return str;
        }

        /// <summary>
        /// 泵运行状态 XCC,XXXXXX 这里的XXXXXX是actual flow（4-ASCII or 0.000-10.000ml/min）
        /// 接收信息例：10104XX000101(泵运行)
        /// 数据部分第一位为泵运行状态（0表示停，1表示运行，2停止)；泵运行时，后5位实际输出流量
        /// （实际显示是100到9999，相当于实际显示是0.100-9.999），停止时为0，其余均为停止。
        /// </summary>
        /// <returns></returns>
        private string resolveStatusAndFlow(string value)
        {
            string str = "未知";
            // The first character is the run state and the next five are the flow in thousandths.
            // For example, "100250" means running at 0.25 ml/min. 0 and 2 are stopped; any other
            // state leaves the status unchanged.
            string isOpen = value.Substring(0, 1);
            string actualFlow = value.Substring(1, 5);
            // The five digits are divided by 1000, so 00250 gives 0.25 ml/min; flowRate is updated
            // even when the pump is stopped.
            flowRate = float.Parse(actualFlow)/1000;
            // A running wash timer takes precedence over the state the pump reports and yields
            // status 2.
            if (washTmr != null && washTmr.Enabled)
            {
                status = 2;
                str = "清洗";
            }
            else if (isOpen.Equals("0") || isOpen.Equals("2"))
            {
                status = 0;
                str = "停止";
            }
            else if (isOpen.Equals("1"))
            {
                status = 1;
                str = "运行";
            }
            return "泵运行状态:" + str + " 流量:" + flowRate + "ml/min";
        }

        /// <summary>
        /// 接受压力 0XXXXXP
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private string resolvePress(string value)
        {
            float press = 0.0f;
            try
            {
                string v = value.Trim();
                // The body is in hundredths of MPa, so "  2050" gives 20.5 MPa. A parse failure is
                // logged and the pressure stays 0.
                press = float.Parse(v) / 100;
            }
            catch (Exception e)
            {
                log.Error("读取泵压力解析出错 value=" + value + " 临时解析为0,错误信息:" + e.Message);
                log.Error(e.StackTrace);
            }
            // Stored in bar, the unit the other pressure fields use.
            this.press = Util.convertPressUnit(press,Util.PRESS_MPA, Util.PRESS_BAR).Value;
            //收到压力后不再定时读取压力
            sendBJ0.sendTmrCmds[1] = null;
            return "泵压力:" + press + "Mpa";
        }

        /// <summary>
        /// 解析泵的错误信息
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private string resolveError(string value)
        {
            return "系统错误:" + value;
        }
    }
}
