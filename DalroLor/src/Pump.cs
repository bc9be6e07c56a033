/*
 * Holds a pump's state (flow, pressure, pressure limits, wash settings, a status code) and its
 * default operating values, and declares the pump commands as virtual methods with empty bodies
 * that subclasses override to talk to real hardware. Analy and Sample pass the start or stop
 * request to the control page, which must be a PumpPage. Set stores the instrument control number
 * and a callback for later use.
 */
using System;
using GeneralCtrls;
using HardCtrl;

namespace DalroLor
{
    public class Pump : CtrlP, IPump
    {
        /// <summary>
        /// These values are kept as a byte in status, so code comparing Status casts the enum to
        /// byte, as PumpAISer does.
        /// </summary>
        public enum StatusType { Stop = 0, Run = 1, Wash = 2, Over = 3, Under = 4 }
        public byte Status { get { return status; } }
        public float FlowRate { get { return flowRate; } }
        public float Press { get { return press; } }
        public float Total { get; set; }

        // 液流状态
        public float flowRate = -1; // 流速（ml/min）
        // 压力状态（恒流）
        public float press = -1; // 压力(bar)
        public float minPress = -1; // 泵开始限时设置的最小压力(bar)
        public float maxPress = -1; // 泵开始限时设置的最大压力(bar)
        // 设置状态
        public byte unit = 0; // 压力单位(MPa,bar)，默认0
        public float washFlow = 4; // 冲洗流速(ml/min)
        public float washTime = 5; // 冲洗时间(min)

        /// <summary>
        /// Starts as Stop; subclasses change it, as PumpAISer sets Wash in test mode.
        /// </summary>
        protected byte status = (byte)StatusType.Stop; // 泵的运行状态值

        /// <summary>
        /// Base defaults; subclass constructors overwrite them, as PumpAISer raises the maximum to
        /// 250 bar.
        /// </summary>
        public float defaultFlow = 1; // 泵默认流速（ml/min）
        public float defaultMinPress = 0; // 泵默认启动工作最小压力(bar)
        public float defaultMaxPress = 100; // 泵默认启动工作最大压力(bar)

        public Pump(Hard hard, String name, byte hwc, Com com, Resolve resolve)
            : base(hard, name, hwc, com, resolve)
        {
        }

        /// <summary>
        /// With as, a page that is not a PumpPage gives null and this call throws a
        /// NullReferenceException, so CtrlPage must be a PumpPage before Analy or Sample runs.
        /// </summary>
        public override void Analy(bool start)
        {
            (CtrlPage as PumpPage).Analy(start);
        }

        public override void Sample(bool start)
        {
            (CtrlPage as PumpPage).Sample(start);
        }

        // 设置压力限（run）
        public virtual void PressLimit(float minPress, float maxPress) { }

        // 设置恒流流速（run）
        public virtual void Flow(float flow) { }

        // 泵P运行/停止（run）
        public virtual void Run(bool start) { }

        // 泵P冲洗（run）
        public virtual void Wash(float flow, float min) { }

        // 设置压力单位（run）
        public virtual void PressUnit(byte unit) { }

        // 设置校正参数（run）
        public virtual void CorrectParam(bool read, float value) { }

        // 验证压力限（run）
        public virtual void validatePress(float minPress, float maxPress) { }

        // 验证恒流（run）
        public virtual void validateFlow(float flow) { }

        private event GetRI OnGetRI;
        /// <summary>
        /// N is inherited from CtrlP; the callback goes into the private OnGetRI event, which
        /// replaces any earlier handler.
        /// </summary>
        public void Set(int insCtrlN, GetRI onGetRI)
        {
            N = insCtrlN;
            OnGetRI = onGetRI;
        }
        public void OnShowInstruWin() { }

        // 自动启动/自动停泵
        public void StartStop(byte status) { }

        #region 日志

        // 声明一个日志记录器 
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        #endregion	
    }
}
