/*
 * Holds autosampler state (a cached sample event, syringe, system and program status objects,
 * twenty analysis events and an injection log) and offers no-op virtual hooks for device-specific
 * subclasses to override. The Parse methods raise flags on the control page and add a log line,
 * and set_strs keeps the text of display slot 0 in fileStr.
 */
using System.Collections.Generic;
using HardCtrl;
using GeneralCtrls;
using System.Drawing;
using System.Windows.Forms;

namespace DalroLor
{
    public class AutoSampler : SamplerP, ISampler 
    {
        public int currentAnalyNo;//正在分析的完成
        public bool isAnalying;//是否分始分析
        protected SampleEvent currSampleEvent;//缓存sampleEvent
        public SyringEvent syringEvent = new SyringEvent();
        public string fileStr;//组合各事件产生的字符
        public AnalyEvent[] analyEvents = new AnalyEvent[20]; 
        public SystemEvent systemEvent = new SystemEvent();
        public ProgramStatus programStatus = new ProgramStatus();
        public List<string> logList = new List<string>();
        public AutoSampler(Hard hard, string name, byte hwc, Com com, Resolve resolve)
            : base(hard, name, hwc, com, resolve)
        {
            // Every slot gets an instance before use, numbered 1 to 20, so no entry is null.
            for (int i = 0; i < analyEvents.Length; i++) { analyEvents[i] = new AnalyEvent(); analyEvents[i].no = i + 1; }
        }

        public override void set_strs(byte i, Color color, params string[] strs)
        {
            // Only slot 0 is kept: its strings are joined with a newline after each one, so
            // ("a","b") gives "a\nb\n"; the color and all other slots are ignored.
            if(i==0)
            {
                fileStr = "";
                for (int j = 0; j < strs.Length; j++) fileStr += strs[j] + "\n";
            }
        }
        public virtual void Syring(SyringEvent syringEvent, bool read) { }
        public virtual void System(SystemEvent systemEvent, bool read) { }
        public virtual void Analy(AnalyEvent analy, bool read) { }
        public virtual void Sequence(SampleEvent samplerEvent, bool read) { }
        public virtual void StartProgram(bool start) { }
        public virtual void ProgamStatus(bool show) { }
        public virtual void Reset() { }
        /// <summary>
        /// CtrlPage must be an AutoSamplerPage, otherwise the cast gives null and setting the flag
        /// throws; the same holds for the two methods below.
        /// </summary>
        public void ParseStartInject()
        {
            (CtrlPage as AutoSamplerPage).startSample = true;
            log.Debug("解析到开始分析进样");
            logList.Add(strs.LogInjectStart);
        }
        public void ParseNextInject()
        {
            (CtrlPage as AutoSamplerPage).nextSample = true;
            log.Debug("解析到开始下一针进样");
            logList.Add(strs.LogInjectEnd);
        }
        public void ParseNextInjectRow()
        {
            (CtrlPage as AutoSamplerPage).nextSampleRow = true;
            log.Debug("解析到开始下一行进样");
            logList.Add(strs.LogInjectRowEnd);
        }
        public override void AnalyseStop(params int[] chnlNs)
        {
            // Without an AutoSamplerPage nothing happens; with one, the user only sees an
            // unsupported-trigger message and no channel is stopped.
            if ((CtrlPage as AutoSamplerPage) == null) return;
            MessageBox.Show(strs.Error_UnsupportTrigger);
         }

        private static log4net.ILog log = log4net.LogManager.GetLogger(global::System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    }
}
