/*
 * Controls a quaternary pump with per-value 1180 commands. Most setters send a set command
 * followed by an update or read-back query, and store the value locally only in test mode. Two
 * queries, for pressure and for status, are registered in send.sendTmrCmds. Wash sets the flow,
 * starts washing and arms a WinForms timer that stops the pump when the wash time ends. The Parse
 * methods write reported values into the inherited fields.
 */
using System;
using HardCtrl;
using GeneralCtrls;
using System.Windows.Forms;

namespace DalroLor
{
    public class PumpQuat : Pump
    {
        Send1180 send;
        Timer washTmr;
        public PumpQuat(Hard hard, string name, byte hwc, Com com, Resolve resolve)
            : base(hard, name, hwc, com, resolve)
        {
            send = new Send1180(this);
            unit = 0;
            //查询的指令内容
            send.sendTmrCmds = new Cmd[2]
            { 
                new Cmd(null,(resolve as Protocol1180).QueryQPumpPress(),"获得压力"),
                new Cmd(null,(resolve as Protocol1180).QueryQPumpStatus(),"获得状态"),
            };
            
        }
        public override void PressLimit(float minPress, float maxPress)
        {
            validatePress(minPress, maxPress);
            send.SendCmd((resolve as Protocol1180).SetQPumpMinPress(minPress), "四元泵压力最小值" + minPress);
            send.SendCmd((resolve as Protocol1180).QueryQPumpMinPress(), "读取四元泵压力最小值");
            send.SendCmd((resolve as Protocol1180).SetQPumpMaxPress(maxPress), "四元泵压力最大值" + maxPress);
            send.SendCmd((resolve as Protocol1180).QueryQPumpMaxPress(), "读取四元泵压力最大值");
            // Outside test mode minPress and maxPress change only through ParseMinPress and
            // ParseMaxPress.
            if (test)
            {
                this.minPress = minPress;
                this.maxPress = maxPress;
            }
        }
        public override void Flow(float flow)
        {
            // Rounded to three decimals before the range check and the unchanged test, so 1.23456
            // becomes 1.235.
            flow = float.Parse(flow.ToString("0.000"));
            if (flow < 0 || flow > 9.999) throw new Exception("流量为" + flow + ",请确认必须为0-9.999mL/min");
            if (flow == flowRate) return;

            // The log text rounds to whole ml/min, so 1.235 is shown as 1.
            send.SendCmd((resolve as Protocol1180).SetQPumpFlow(flow), "四元泵流量" + flow.ToString("0") + " ml/min");
            send.SendCmd((resolve as Protocol1180).SetQPumpFlowUpdate(), "更新四元泵流量数据");
            send.SendCmd((resolve as Protocol1180).QueryPumpFlow(), "读取四元泵流量");
            if(test) flowRate = float.Parse(flow.ToString("0.00"));
        }
        public override void Run(bool start)
        {
            // Any manual start or stop cancels a pending wash timeout, so that timeout cannot stop
            // the pump later.
            if (washTmr != null) washTmr.Enabled = false;
            if (start) send.SendCmd((resolve as Protocol1180).RunQPump(), "启动泵");
            else send.SendCmd((resolve as Protocol1180).StopQPump(), "停止泵");
            if (test) status = start ? (byte)1 : (byte)0;
        }
        public override void Wash(float flow, float min)
        {
            // Flow may throw on an out-of-range value; in that case no wash command is sent and no
            // timer is armed.
            Flow(flow);
            send.SendCmd((resolve as Protocol1180).WashQPump(), "系统清洗 flow=" + flow + "min=" + min);
            if (washTmr != null) washTmr.Dispose();
            washTmr = new Timer();
            // Minutes become milliseconds here: 2.5 min gives 150000 ms.
            washTmr.Interval = (int)(min * 60000);
            washTmr.Tick += new EventHandler(washTmr_Tick);
            washTmr.Enabled = true;
            if (test) status = 2;
        }
        void washTmr_Tick(object sender, EventArgs e)
        {
            // Run(false) disables the timer before stopping the pump, so each wash stops the pump
            // once.
            Run(false);
            washTmr.Enabled = false;
        }
        public void ParseMinPress(float press)
        {
            this.minPress = press;
        }
        public void ParseMaxPress(float press)
        {
            this.maxPress = press;
        }
        public void ParseFlow(float flow)
        {
            this.flowRate = flow;
        }
        public void ParsePress(float press)
        {
            this.press = press;
        }
        public void ParseStatus(byte s)
        {
            // Twelve device codes fold into five states, 0-4; codes above 11 leave status
            // unchanged.
            switch (s)
            {
                case 0: status = 0; break;
                case 1: status = 1; break;
                case 2: status = 1; break;
                case 3: status = 1; break;
                case 4: status = 0; break;
                case 5: status = 2; break;
                case 6: status = 1; break;
                case 7: status = 0; break;
                case 8: status = 0; break;
                case 9: status = 0; break;
                case 10: status = 3; break;
                case 11: status = 4; break;
            }
        }

        public override void validatePress(float minPress, float maxPress)
        {
            // Min must be 0-100 bar and max at most 400 bar, with min not above max.
            if (minPress < 0 || minPress > 100 || minPress > maxPress) throw new Exception(strs.Error_PressMin + "0-100 bar");
            if (minPress < 0 || maxPress > 400 || minPress > maxPress) throw new Exception(strs.Error_PressMax + "0-400 bar");
        }

        private static log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    }
}
