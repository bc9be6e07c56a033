/*
 * Turns the empty Pump commands into real ones by sending them through resolve, cast to
 * ProtocolAISer and addressed by this pump's hwc. Each override first calls the Pump base method,
 * which does nothing, then sends its command. Wash sets the purge flow and starts a Windows Forms
 * timer that stops the pump once the wash time has passed. The constructor raises the default
 * maximum pressure to 250 bar.
 */
using System;
using GeneralCtrls;
using HardCtrl;
using System.Windows.Forms;

namespace DalroLor
{
    public class PumpAISer : Pump
    {
        SendAISer send;
        public PumpAISer(Hard hard, String name, byte hwc, Com com, Resolve resolve)
            : base(hard, name, hwc, com, resolve)
        {
            send = new SendAISer(this);

            defaultFlow = 1; // 泵默认流速（ml/min）
            defaultMinPress = 0; // 泵默认启动工作最小压力(bar)
            defaultMaxPress = 250; // 泵默认启动工作最大压力(bar)
        }

        // =====以下命令都要发送==============================

        // 发送恒流流速值(设置恒流)
        public override void Flow(float flow)
        {
            // The flow value only reaches the empty base method; the command sent is the
            // constant-flow run for this hwc.
            base.Flow(flow);
            (resolve as ProtocolAISer).PumpRunConstFlow(hwc, true);
        }

        // 发送压力限(设置压力限)
        public override void PressLimit(float minPress, float maxPress)
        {
            base.PressLimit(minPress, maxPress);
            (resolve as ProtocolAISer).PumpSetPressLimit(hwc, minPress, maxPress);
        }

        // ========马达命令========
        public override void Run(bool start) // 流速运行
        {
            base.Run(start);
            (resolve as ProtocolAISer).PumpRunCommands(hwc, ProtocolAISer.PumpFlowMode.Constant, start);
        }

        // 泵P冲洗
        public override void Wash(float flow, float min)
        {
            base.Wash(flow, min);
            (resolve as ProtocolAISer).PumpSetPurgeFlow(hwc, flow);

            // Disposing the old timer means a second Wash restarts the countdown instead of
            // leaving two timers that would each stop the pump.
            if (washTmr != null) washTmr.Dispose();
            washTmr = new Timer();
            // Minutes to milliseconds: the default washTime of 5 gives 300000 ms. Forms timers
            // reject an Interval below 1, so a min of 0 throws here.
            washTmr.Interval = (int)(min * 60000); // 以分钟为单位的时间，定时执行泵顺序操作；
            washTmr.Tick += new EventHandler(washTmr_Tick);
            washTmr.Enabled = true;
            // Outside test mode, status is left unchanged here.
            if (test) status = (byte)StatusType.Wash;
        }
        Timer washTmr;

        /// <summary>
        /// Runs on the UI thread after the interval. Disabling the timer makes it fire only once;
        /// it is disposed on the next Wash.
        /// </summary>
        void washTmr_Tick(object sender, EventArgs e)
        {
            Run(false);
            washTmr.Enabled = false;
        }

        // 验证恒流(验证设置)
        public override void validateFlow(float flow) { base.validateFlow(flow); }

        // 验证压力限(验证设置)
        public override void validatePress(float minPress, float maxPress) { base.validatePress(minPress, maxPress); }

        #region 日志

        // 声明一个日志记录器 
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        #endregion	
    }
}
