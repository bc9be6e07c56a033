/*
 * Drives an autosampler over a serial protocol and keeps the sample channels and other controllers
 * in step with its injections. The constructor makes the sender poll the sampler's status.
 * StartSampleSeq sends the setup commands and sets how long each analysis lasts. The Parse methods
 * take decoded events: an injection starts analysis and arms analyTmr, whose handler stops every
 * channel and the active controllers. In test mode a second timer stands in for the instrument and
 * plays out the injections and the end of the sequence.
 */
using System;
using System.Timers;
using System.Collections.Generic;
using System.Drawing;

using HardCtrl;
using GeneralCtrls;
using System.Reflection;

namespace DalroLor
{
    using log4net;


    public class AutoSamplerAISer : SamplerP
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        
        
        private SendAISer send;
        /// <summary>
        /// analyTmr measures one analysis period; testTmr is created only when test is set and
        /// fakes sampler events.
        /// </summary>
        private System.Timers.Timer analyTmr, testTmr;
        private int[] testSnumInum;
        private int testInjNum;

        public SmplStatusBean statusBean;
        public int[] sampleNumAndInjNum;
        public String fileStr;

        #region 属性
        #endregion

        #region 构造
        public AutoSamplerAISer(Hard hard, String name, byte hwc, Com com, Resolve resolve)
            :
            base(hard, name, hwc, com, resolve)
        {
            send = new SendAISer(this);
            // The status request is the only entry in the command list given to the sender's
            // timer, which runs at 1000 ms.
            send.sendTmr.Interval = 1000;
            List<String[]> pollCmds = new List<string[]>();
            pollCmds.Add(new String[] { (resolve as ProtocolAISer).SmplCurrentStatus(), "Request current status" });
            send.sendTmrCmds = pollCmds;
            analyTmr = new System.Timers.Timer();
            analyTmr.Elapsed += new ElapsedEventHandler(analyTmr_Elapsed);

            //这个是用纯计算机模拟数据的一个分支，如果正式的时候， test = false
            if (test)
            {
                testTmr = new System.Timers.Timer();
                testTmr.Elapsed += new ElapsedEventHandler(testTmr_Elapsed);
            }
        }
        #endregion 构造

        public override void set_strs(byte i, Color color, params string[] strs)
        {
            // Only index 0 is used: each string is followed by a newline, so {"a","b"} gives
            // "a\nb\n". Other indexes leave fileStr unchanged.
            if (i == 0)
            {
                fileStr = "";
                for (int i2 = 0; i2 < strs.Length; i2++)
                    fileStr += strs[i2] + "\n";
            }
        }
        #region 计时器事件

        

        private void analyTmr_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Disabled first so the timer fires once per analysis and does not repeat while
            // channels are being stopped.
            analyTmr.Enabled = false;
            log.Debug("分析结束");
            analying = false;
            (CtrlPage as AutoSamplerPageAISer).EnumTrig = AutoSamplerPageAISer.Trig.EndAnalyse;
            foreach (Channel chnl in channels)
            {
                chnl.ChnlSample(false);
                log.Debug("OnAnalyseStop chnlN=" + chnl.N);
                (CtrlPage as AutoSamplerPageAISer).AnalyStop(new int[] { chnl.N });
            }
            foreach (Ctrl c in base.Hard.ctrls)
            {
                // Only controllers in use whose port is open are told to stop analysing.
                if (c.IsInsUsing && (c as CtrlP).com != null && (c as CtrlP).com.IsOpen)
                {
                    (c as CtrlP).Analy(false);
                }
            }
            // In test mode, re-arm the simulator so the next fake injection follows the end of
            // this analysis.
            if (test) testTmr.Enabled = true;
        }

        private void testTmr_Elapsed(object sender, ElapsedEventArgs e)
        {
            testTmr.Enabled = false;
            // The counter is incremented before use. With injNum 3, injections 1, 2 and 3 are
            // simulated; on the next tick 3 < 3 fails and the sequence ends.
            if (testInjNum < testSnumInum[1]) ParseInject(new int[] { testSnumInum[0], ++testInjNum });
            else ParseEndSeq();
        }
        #endregion 计时器事件

        public override void AnalyseStop(params int[] chnlNs)
        {
            base.AnalyseStop(chnlNs);
        }

        /// <summary>
        /// 开始或停止进样
        /// </summary>
        public void StartSample(Boolean start)
        {
            if (start)//开始进样
            {
                // Starting is refused unless no status has been received yet or the sampler
                // reports Pause. OK and inject(0) are sent before the exception is thrown.
                if (statusBean != null && statusBean.status != ProtocolAISer.SmplStatus.Pause)
                {
                    send.SendCmd((resolve as ProtocolAISer).SmplOk(), "开始进样前发送OK");
                    send.SendCmd((resolve as ProtocolAISer).SmplInject(0), "开始进样前停止进样");
                    throw new Exception(strs.Error_WaitToPause);
                }
                sampling = true;
                analying = false;
            }
            else//结束进样
            {
                // Stopped before the stop command so a running analysis period is not ended later
                // by the timer.
                analyTmr.Enabled = false;
                send.SendCmd((resolve as ProtocolAISer).SmplInject(0), "停止进样");
                sampling = false;
            }
        }

        public void PauseSample()
        {
            send.SendCmd((resolve as ProtocolAISer).SmplInject(2), "暂停进样");
        }

        public void StartSampleSeq(InjectionAISer inj)
        {
            send.SendCmd((resolve as ProtocolAISer).SmplOk(), "开始进样前发送OK");
            send.SendCmd((resolve as ProtocolAISer).SmplSet(inj.washNum, (int)inj.volumn, inj.time, inj.injNum), "抽样设定:清洗次数=" + inj.washNum + ",体积=" + (int)inj.volumn + ",分析时间=" + inj.time + ",进样次数=" + inj.injNum);
            //开始进样
            send.SendCmd((resolve as ProtocolAISer).SmplInjectStart(inj.injNo), "个别抽样开始,瓶号:" + inj.injNo);

            // inj.time is in minutes; 5 gives 300000 ms.
            analyTmr.Interval = inj.time * 60000;

            log.Debug("StartSeq");
            (CtrlPage as AutoSamplerPageAISer).EnumTrig = AutoSamplerPageAISer.Trig.StartSeq;
            if (test)//演试
            {
                // Test mode replaces this with a 10 s analysis, and the first fake injection comes
                // after 2 s.
                analyTmr.Interval = 10000;
                testSnumInum = new int[] { inj.injNo, inj.injNum };
                testInjNum = 0;
                testTmr.Interval = 2000;
                testTmr.Enabled = true;
                log.Debug("开始进样 testTmr start");
            }
        }


        public void ParseStatus(SmplStatusBean bean)
        {
            // A null status is ignored, and the last known status is kept.
            if (bean == null) return;
            statusBean = bean;
        }

        public void ParseInject(int[] sampleNumInjNum)
        {
            // Injections reported while not sampling are ignored.
            if (sampling)
            {
                log.Debug("分析开始");
                sampleNumAndInjNum = sampleNumInjNum;
                (CtrlPage as AutoSamplerPageAISer).EnumTrig = AutoSamplerPageAISer.Trig.Analyse;

                // The analysis ends when analyTmr elapses after the interval set in
                // StartSampleSeq.
                analyTmr.Enabled = true;
                analying = true;
            }
        }

        public void ParseEndSeq()
        {
            if (sampling)
            {
                // An analysis still running is ended at once by calling the timer handler
                // directly, so channels stop before EndSeq is signalled.
                if (analying)
                {
                    analyTmr_Elapsed(null, null);
                }
                log.Debug("进样结束");
                (CtrlPage as AutoSamplerPageAISer).EnumTrig = AutoSamplerPageAISer.Trig.EndSeq;
            }
        }

        public void ParseNoVial()
        {
            // Ignored unless sampling, like the other events.
            if (sampling)
            {
                log.Debug("检测到无瓶");
                (CtrlPage as AutoSamplerPageAISer).EnumTrig = AutoSamplerPageAISer.Trig.NoVial;
            }
        }
    }
}
