/*
 * Controls an autosampler that speaks protocol 1180. Each read or write method builds commands
 * through the resolve object cast to Protocol1180 and sends them in a fixed order through a
 * Send1180 bound to this instance. Replies come back through the Parse methods, which store the
 * values and push them to the AutoSamplerPage. When the inherited test flag is set, writes are
 * also kept locally and reads refresh the page from that local state. Analy records
 * currentAnalyNo, which ParseAnalyEvent uses to file replies. Sequence stores currSampleEvent,
 * which StartProgram reads when it writes its log line.
 */
using System;

using GeneralCtrls;
using log4net;
using System.Reflection;

namespace DalroLor
{
    /// <summary>
    /// Every command-building call uses resolve cast with as to Protocol1180. The Resolve passed to
    /// the constructor must therefore be a Protocol1180; otherwise the cast yields null and the
    /// call throws NullReferenceException.
    /// </summary>
    public class AutoSampler1180 : AutoSampler
    {
        /// <summary>
        /// Created with this instance in the constructor; every read, write and reset goes through
        /// it, in call order.
        /// </summary>
        private Send1180 send;

        public AutoSampler1180(HardCtrl.Hard hard, string name, byte hwc, GeneralCtrls.Com com, Resolve resolve)
            : base(hard, name, hwc, com, resolve)
        {
            this.send = new Send1180(this);
            // Numbers the analysis slots from 1, so the event numbered n lives at index n-1; Analy
            // and ParseAnalyEvent both rely on this mapping.
            for (int i = 0; i < this.analyEvents.Length; i++)
            {
                this.analyEvents[i] = new AnalyEvent();
                this.analyEvents[i].no = i + 1;
            }

        }

        #region 读写相关

        public override void Syring(SyringEvent syringEvent, bool read)
        {
            // A read sends only the query; the value arrives later through ParseSyringSpec. In
            // test mode the page is refreshed at once from the stored syringEvent.
            if (read)
            {
                this.send.SendCmd((this.resolve as Protocol1180).QueryASmplSyringSpe(), "获得注射器规格");
                if (this.test)
                    (this.CtrlPage as AutoSamplerPage).updateSystemSyringEvent(null, this.syringEvent);
            }
            else
            {
                // Outside test mode syringEvent is not updated here; it changes only when
                // ParseSyringSpec handles a reply.
                this.send.SendCmd((this.resolve as Protocol1180).SetASmplSyringSpec(syringEvent.specification), "注射器规格" + syringEvent.specification + " ul");
                if (this.test)
                    this.syringEvent = syringEvent;
            }
        }

        public override void System(SystemEvent systemEvent, bool read)
        {
            if (read)
            {
                // Queries indices 2–15 and 17–20 one at a time in this order; 16 is not queried.
                // Values come back through ParseSystemEvent.
                this.send.SendCmd((this.resolve as Protocol1180).QueryASmplSystem(2), "读取小瓶传感器深度(1)");
                this.send.SendCmd((this.resolve as Protocol1180).QueryASmplSystem(3), "读取小瓶传感器深度(2)");
                this.send.SendCmd((this.resolve as Protocol1180).QueryASmplSystem(4), "读取空气段");
                this.send.SendCmd((this.resolve as Protocol1180).QueryASmplSystem(5), "读取液体等待时间");
                this.send.SendCmd((this.resolve as Protocol1180).QueryASmplSystem(6), "读取转换段");
                this.send.SendCmd((this.resolve as Protocol1180).QueryASmplSystem(7), "读取额外体积");
                this.send.SendCmd((this.resolve as Protocol1180).QueryASmplSystem(8), "读取脉冲宽度");
                this.send.SendCmd((this.resolve as Protocol1180).QueryASmplSystem(9), "读取进样环体积");
                this.send.SendCmd((this.resolve as Protocol1180).QueryASmplSystem(10), "读取使用小瓶传感器");
                this.send.SendCmd((this.resolve as Protocol1180).QueryASmplSystem(11), "读取注射器规格");
                this.send.SendCmd((this.resolve as Protocol1180).QueryASmplSystem(12), "读取IP进样针深度(1)");
                this.send.SendCmd((this.resolve as Protocol1180).QueryASmplSystem(13), "读取IP进样针深度(2)");
                this.send.SendCmd((this.resolve as Protocol1180).QueryASmplSystem(14), "读取IP空气针深度(1)");
                this.send.SendCmd((this.resolve as Protocol1180).QueryASmplSystem(15), "读取IP空气针深度(2)");
                this.send.SendCmd((this.resolve as Protocol1180).QueryASmplSystem(17), "读取WP进样针深度(1)");
                this.send.SendCmd((this.resolve as Protocol1180).QueryASmplSystem(18), "读取WP进样针深度(2)");
                this.send.SendCmd((this.resolve as Protocol1180).QueryASmplSystem(19), "读取WP空气针深度(1)");
                this.send.SendCmd((this.resolve as Protocol1180).QueryASmplSystem(20), "读取WP空气针深度(2)");
                if (this.test)
                    (this.CtrlPage as AutoSamplerPage).updateSystemSyringEvent(this.systemEvent, null);
            }
            else
            {
                // Each setting that owns two indices (2/3, 12/13, 14/15, 17/18, 19/20) is written
                // with the same value to both.
                this.send.SendCmd((this.resolve as Protocol1180).SetASmplSystem(2, systemEvent.vialSensorDepth), "保存小瓶传感器深度(1):" + systemEvent.vialSensorDepth);
                this.send.SendCmd((this.resolve as Protocol1180).SetASmplSystem(3, systemEvent.vialSensorDepth), "保存小瓶传感器深度(2):" + systemEvent.vialSensorDepth);
                this.send.SendCmd((this.resolve as Protocol1180).SetASmplSystem(4, systemEvent.airSegment), "保存空气段:" + systemEvent.airSegment);
                this.send.SendCmd((this.resolve as Protocol1180).SetASmplSystem(5, systemEvent.liquidWaitTime), "保存液体等待时间:" + systemEvent.liquidWaitTime);
                this.send.SendCmd((this.resolve as Protocol1180).SetASmplSystem(6, systemEvent.transferSegment), "保存转换段:" + systemEvent.transferSegment);
                this.send.SendCmd((this.resolve as Protocol1180).SetASmplSystem(7, systemEvent.extraVolume), "保存额外体积:" + systemEvent.extraVolume);
                this.send.SendCmd((this.resolve as Protocol1180).SetASmplSystem(8, systemEvent.impulseLength), "保存脉冲宽度:" + systemEvent.impulseLength);
                this.send.SendCmd((this.resolve as Protocol1180).SetASmplSystem(9, systemEvent.sampleLoopVolume), "保存进样环体积:" + systemEvent.sampleLoopVolume);
                // The boolean goes out as 1 or 0.
                this.send.SendCmd((this.resolve as Protocol1180).SetASmplSystem(10, systemEvent.useVialSensor == true ? 1 : 0), "保存使用小瓶传感器:" + systemEvent.useVialSensor);
                this.send.SendCmd((this.resolve as Protocol1180).SetASmplSystem(11, systemEvent.syringType), "保存注射器规格:" + systemEvent.syringType);
                this.send.SendCmd((this.resolve as Protocol1180).SetASmplSystem(12, systemEvent.ipIN), "保存IP进样针深度(1)" + systemEvent.ipIN);
                this.send.SendCmd((this.resolve as Protocol1180).SetASmplSystem(13, systemEvent.ipIN), "保存IP进样针深度(2)" + systemEvent.ipIN);
                this.send.SendCmd((this.resolve as Protocol1180).SetASmplSystem(14, systemEvent.ipAN), "保存IP空气针深度(1)" + systemEvent.ipAN);
                this.send.SendCmd((this.resolve as Protocol1180).SetASmplSystem(15, systemEvent.ipAN), "保存IP空气针深度(2)" + systemEvent.ipAN);
                this.send.SendCmd((this.resolve as Protocol1180).SetASmplSystem(17, systemEvent.wpIN), "保存WP进样针深度(1)" + systemEvent.wpIN);
                this.send.SendCmd((this.resolve as Protocol1180).SetASmplSystem(18, systemEvent.wpIN), "保存WP进样针深度(2)" + systemEvent.wpIN);
                this.send.SendCmd((this.resolve as Protocol1180).SetASmplSystem(19, systemEvent.wpAN), "保存WP空气针深度(1)" + systemEvent.wpAN);
                this.send.SendCmd((this.resolve as Protocol1180).SetASmplSystem(20, systemEvent.wpAN), "保存WP空气针深度(2)" + systemEvent.wpAN);
                if (this.test)
                    this.systemEvent = systemEvent;
            }
        }

        public override void Analy(AnalyEvent analy, bool read)
        {
            // A null event or a number below 1 sends nothing. The number must also not exceed
            // analyEvents.Length, because the test-mode paths index the array with no-1.
            if (analy == null || analy.no < 1)
                return;
            // Set before any command is sent, so that ParseAnalyEvent files the reply under this
            // number.
            this.currentAnalyNo = analy.no;
            if (read)
            {
                // The load command is given no+1, e.g. event 3 loads 4; the field queries 34–43
                // follow the load.
                this.send.SendCmd((this.resolve as Protocol1180).LoadASmplAnalyNo(analy.no + 1), "加载分析方法编号" + (analy.no + 1));
                this.send.SendCmd((this.resolve as Protocol1180).QueryASmplAnaly(34), "读取进样针深度(1)");
                this.send.SendCmd((this.resolve as Protocol1180).QueryASmplAnaly(35), "读取进样针深度(2)");
                this.send.SendCmd((this.resolve as Protocol1180).QueryASmplAnaly(36), "读取空气针深度(1)");
                this.send.SendCmd((this.resolve as Protocol1180).QueryASmplAnaly(37), "读取空气针深度(2)");
                this.send.SendCmd((this.resolve as Protocol1180).QueryASmplAnaly(38), "读取进样等待时间");
                this.send.SendCmd((this.resolve as Protocol1180).QueryASmplAnaly(40), "读取进样量");
                this.send.SendCmd((this.resolve as Protocol1180).QueryASmplAnaly(39), "读取进样分析时间");
                this.send.SendCmd((this.resolve as Protocol1180).QueryASmplAnaly(42), "读取是否清洗");
                this.send.SendCmd((this.resolve as Protocol1180).QueryASmplAnaly(41), "读取进样速度");
                this.send.SendCmd((this.resolve as Protocol1180).QueryASmplAnaly(43), "读取清洗速度");
                if (this.test)
                {
                    (this.CtrlPage as AutoSamplerPage).updateAnalyEvent(this.analyEvents[analy.no - 1]);
                }
            }
            else
            {
                this.send.SendCmd((this.resolve as Protocol1180).SetASmplAnaly(32, analy.no), "保存方法编号(1)" + (analy.no + 1));
                this.send.SendCmd((this.resolve as Protocol1180).SetASmplAnaly(33, analy.no), "保存方法编号(2)" + (analy.no + 1));
                this.send.SendCmd((this.resolve as Protocol1180).SetASmplAnaly(34, analy.smplIN), "保存进样针深度(1)" + analy.smplIN);
                this.send.SendCmd((this.resolve as Protocol1180).SetASmplAnaly(35, analy.smplIN), "保存进样针深度(2)" + analy.smplIN);
                this.send.SendCmd((this.resolve as Protocol1180).SetASmplAnaly(36, analy.smplAN), "保存空气针深度(1)" + analy.smplAN);
                this.send.SendCmd((this.resolve as Protocol1180).SetASmplAnaly(37, analy.smplAN), "保存空气针深度(2)" + analy.smplAN);
                this.send.SendCmd((this.resolve as Protocol1180).SetASmplAnaly(38, analy.smplWaitTime), "保存进样等待时间" + analy.smplWaitTime);
                this.send.SendCmd((this.resolve as Protocol1180).SetASmplAnaly(40, analy.smplVolume), "保存进样量" + analy.smplVolume);
                this.send.SendCmd((this.resolve as Protocol1180).SetASmplAnaly(39, analy.smplAnalyTime), "保存进样分析时间" + analy.smplAnalyTime);
                // Packs the four wash flags into decimal digits, afterWP, beforeWP, afterIP,
                // beforeIP from left to right. For example 1, 0, 1, 1 gives 1011. Each flag keeps
                // its own digit only while it stays between 0 and 9.
                this.send.SendCmd((this.resolve as Protocol1180).SetASmplAnaly(42, analy.washAfterWP * 1000 + analy.washBeforeWP * 100 + analy.washAfterIP * 10 + analy.washBeforeIP), "保存是否清洗,(aw,bw,ai,bi)" + (analy.washAfterWP * 1000 + analy.washBeforeWP * 100 + analy.washAfterIP * 10 + analy.washBeforeIP));
                this.send.SendCmd((this.resolve as Protocol1180).SetASmplAnaly(41, analy.smplSpeed), "保存进样速度" + analy.smplSpeed);
                this.send.SendCmd((this.resolve as Protocol1180).SetASmplAnaly(43, analy.washSpeed), "保存清洗速度" + analy.washSpeed);
                // Sent after every field command; moving it earlier would send it before some
                // fields are set.
                this.send.SendCmd((this.resolve as Protocol1180).SetASmplAnalyUpdate(), "保存方法");
                if (this.test)
                {
                    // Stores the caller's object itself, not a copy, so later changes to it also
                    // show in analyEvents.
                    this.analyEvents[analy.no - 1] = analy;
                }
            }
        }

        public override void Sequence(SampleEvent samplerEvent, bool read)
        {
            if (read)
            {
                // A read ignores samplerEvent, so it may be null here.
                this.send.SendCmd((this.resolve as Protocol1180).QueryASmplSeqInjection(), "读取seq_Injections");
            }
            else
            {
                // A null event or a vial number below 1 stops the write before any command is
                // sent.
                if (samplerEvent == null || samplerEvent.no < 1)
                    return;
                // Start and end vial both receive samplerEvent.no, so one write covers a single
                // vial; indices 3–6 all receive the analysis number.
                this.send.SendCmd((this.resolve as Protocol1180).SetASmplSequence(0, samplerEvent.no), "保存进样顺序（开始瓶号）:" + samplerEvent.no);
                this.send.SendCmd((this.resolve as Protocol1180).SetASmplSequence(1, samplerEvent.no), "保存进样顺序（结束瓶号）" + samplerEvent.no);
                this.send.SendCmd((this.resolve as Protocol1180).SetASmplSequence(2, samplerEvent.count), "保存进样顺序（进样次数）:" + samplerEvent.count);
                this.send.SendCmd((this.resolve as Protocol1180).SetASmplSequence(3, samplerEvent.analy.no), "保存进样顺序（方法编号）(1):" + (samplerEvent.analy.no + 1));
                this.send.SendCmd((this.resolve as Protocol1180).SetASmplSequence(4, samplerEvent.analy.no), "保存进样顺序（方法编号）(2):" + (samplerEvent.analy.no + 1));
                this.send.SendCmd((this.resolve as Protocol1180).SetASmplSequence(5, samplerEvent.analy.no), "进样顺序（方法编号）(1):" + (samplerEvent.analy.no + 1));
                this.send.SendCmd((this.resolve as Protocol1180).SetASmplSequence(6, samplerEvent.analy.no), "进样顺序（方法编号）(2):" + (samplerEvent.analy.no + 1));
                // StartProgram builds its log line from this field, so a completed write must come
                // before StartProgram(true).
                this.currSampleEvent = samplerEvent;
                if (this.test)
                {
                    // Test mode seeds a fresh status: the vial from the event, status 0, injection
                    // 1 of count, and both total times from the analysis method.
                    this.programStatus = new ProgramStatus();
                    this.programStatus.currentVial = samplerEvent.no;
                    this.programStatus.currentStatus = 0;
                    AnalyEvent ae = samplerEvent.analy;
                    this.programStatus.analysisTotalT = ae.smplAnalyTime;
                    this.programStatus.waitTotalT = ae.smplWaitTime;
                    this.programStatus.currentStatus = 0;
                    this.programStatus.injections = samplerEvent.count;
                    this.programStatus.currentInjection = 1;
                }
            }

        }

        public override void StartProgram(bool start)
        {
            if (start)
            {
                this.send.SendCmd((this.resolve as Protocol1180).StartASmplProgram(), "开始自动进样");
                // Needs currSampleEvent and its analy to be set; the line records the vial, name,
                // sample volume and count.
                this.logList.Add(strs.LogSampleStart + " " + strs.AutoSmpl_VialNo + ":" + this.currSampleEvent.no + ","+
                                 strs.AutoSmpl_Name + ":" +  
                                   this.currSampleEvent.name +"," +
                                 strs.AutoSmpl_SmplVolume + ":" + this.currSampleEvent.analy.smplVolume + "," +
                                  strs.AutoSmpl_Count + ":" + this.currSampleEvent.count);
            }
            else
            {
                this.send.SendCmd((this.resolve as Protocol1180).StopASmplProgram(), "结束自动进样");
                this.logList.Add(strs.LogSampleEnd);
            }

            // In test mode starting runs ParseStartInject directly, just as ParseProgramStatus
            // does when the status text turns to INJECT.
            if (this.test)
            {
                if (start)
                    this.ParseStartInject();
            }

        }

        public override void ProgamStatus(bool show)
        {
            if (show)
            {
                // A fresh array replaces any previous set of status queries rather than adding to
                // it.
                this.send.sendTmrCmds = new Cmd[] { 
                    new Cmd(null, (this.resolve as Protocol1180).QueryASmplProgamStatus(65), "【实时】获得当前瓶号"),
                    new Cmd(null, (this.resolve as Protocol1180).QueryASmplProgamStatus(66), "【实时】获得当前进样次数"), 
                    new Cmd(null, (this.resolve as Protocol1180).QueryASmplProgamStatus(67), "【实时】获得已清洗次数"),
                    new Cmd(null, (this.resolve as Protocol1180).QueryASmplProgamStatus(68), "【实时】获得当前分析时间"),
                    new Cmd(null, (this.resolve as Protocol1180).QueryASmplProgamStatus(70), "【实时】获得总分析时间"),
                    new Cmd(null, (this.resolve as Protocol1180).QueryASmplProgamStatus(69), "【实时】获得进样体积"),
                    new Cmd(null, (this.resolve as Protocol1180).QueryASmplProgamStatus(71), "【实时】获得出错瓶号"),
                    new Cmd(null, (this.resolve as Protocol1180).QueryASmplProgamStatus(73), "【实时】获得当前状态")
                };
            }
            else
            {
                // An empty array, not null, clears the set.
                this.send.sendTmrCmds = new Cmd[0];
            }
        }

        public override void Reset()
        {
            // Resets are sent in the order 0, 1, 2.
            this.send.SendCmd((this.resolve as Protocol1180).ResetASmpl((byte)0), "初始inj needle");
            this.send.SendCmd((this.resolve as Protocol1180).ResetASmpl((byte)1), "初始air needle");
            this.send.SendCmd((this.resolve as Protocol1180).ResetASmpl((byte)2), "初始xy");
        }
        #endregion

        #region 解析相关
        /// <summary>
        /// Turns a raw status string into display text. The first keyword found in this chain wins,
        /// so a string containing both INJECT and RDY yields the INJECT text. A string that matches
        /// no keyword is passed through unchanged.
        /// </summary>
        public void ParseProgramStatus(ProgramStatus programStatus)
        {
            String cs= programStatus.status;
            string msg = "";
            if (cs.IndexOf("INJECT") >= 0)
            {
                msg = strs.AutoSmplStatus_INJECT;
            }
            else if (cs.IndexOf("VERROR") >= 0)
            {
                // The fixed offsets assume the keyword starts the string. Characters 6–9 hold the
                // vial number, which is trimmed; input shorter than 10 characters throws.
                String vialNo = cs.Substring(6, 4);
                msg = vialNo.Trim() + strs.AutoSmplStatus_VERROR;
            }
            else if (cs.IndexOf("START") >= 0)
            {
                msg = strs.AutoSmplStatus_START;
            }
            else if (cs.IndexOf("NTV") >= 0)
            {
                msg = strs.AutoSmplStatus_NTV;
            }
            else if (cs.IndexOf("NU") >= 0)
            {
                msg = strs.AutoSmplStatus_NU;
            }
            else if (cs.IndexOf("NTIP") >= 0)
            {
                msg = strs.AutoSmplStatus_NTIP;
            }
            else if (cs.IndexOf("NTWP") >= 0)
            {
                msg = strs.AutoSmplStatus_NTWP;
            }
            else if (cs.IndexOf("IJS") >= 0)
            {
                msg = strs.AutoSmplStatus_IJS;
            }
            else if (cs.IndexOf("TSA") >= 0)
            {
                msg = strs.AutoSmplStatus_TSA;
            }
            else if (cs.IndexOf("CVS") >= 0)
            {
                msg = strs.AutoSmplStatus_CVS;
            }
            else if (cs.IndexOf("TAA") >= 0)
            {
                msg = strs.AutoSmplStatus_TAA;
            }
            else if (cs.IndexOf("STS") >= 0)
            {
                msg = strs.AutoSmplStatus_STS;
            }
            else if (cs.IndexOf("GTV") >= 0)
            {
                msg = strs.AutoSmplStatus_TGV;
            }
            else if (cs.IndexOf("MTIP") >= 0)
            {
                msg = strs.AutoSmplStatus_MTIP;
            }
            else if (cs.IndexOf("MTWP") >= 0)
            {
                msg = strs.AutoSmplStatus_MTWP;
            }
            else if (cs.IndexOf("WAIP") >= 0)
            {
                // Two three-digit fields follow the four-letter keyword. For example, WAIP120045
                // gives total 120 and current 45, shown as 120/45. Non-digit text makes int.Parse
                // throw FormatException, and input shorter than 10 characters makes Substring
                // throw.
                String totalTime = cs.Substring(4, 3);
                String currTime = cs.Substring(7, 3);
                msg = strs.AutoSmplStatus_WAIP + int.Parse(totalTime) + "/" + int.Parse(currTime);
            }
            else if (cs.IndexOf("WAWP") >= 0)
            {
                String totalTime = cs.Substring(4, 3);
                String currTime = cs.Substring(7, 3);
                msg = strs.AutoSmplStatus_WAWP + int.Parse(totalTime) + "/" + int.Parse(currTime);
            }
            else if (cs.IndexOf("WBIP") >= 0)
            {
                String totalTime = cs.Substring(4, 3);
                String currTime = cs.Substring(7, 3);
                msg = strs.AutoSmplStatus_WBIP + int.Parse(totalTime) + "/" + int.Parse(currTime);
            }
            else if (cs.IndexOf("WBWP") >= 0)
            {
                String totalTime = cs.Substring(4, 3);
                String currTime = cs.Substring(7, 3);
                msg = strs.AutoSmplStatus_WBWP + int.Parse(totalTime) + "/" + int.Parse(currTime);
            }
            else if (cs.IndexOf("IAA") >= 0)
            {
                msg = strs.AutoSmplStatus_IAA;
            }
            else if (cs.IndexOf("RDY") >= 0)
            {
                msg = strs.AutoSmplStatus_RDY;
            }
            else
                msg = cs;

            // The stored status holds the previous translated text (set below). A log line is
            // written, and the INJECT hook runs, only when the text changes, not on each repeated
            // report.
            if (this.programStatus.status == null || !this.programStatus.status.Equals(msg))
            {
                    this.logList.Add(DateTime.Now + ":" + msg);

                if (msg.Equals(strs.AutoSmplStatus_INJECT))//进样开始
                {
                    ParseStartInject();
                }
            }
            // The incoming object's raw status is replaced by the text before it becomes current,
            // which keeps the comparison above text against text.
            programStatus.status = msg;
            this.programStatus = programStatus;
            
        }

        public void ParseSyringSpec(int specification)
        {
            // Requires syringEvent to exist already; only its specification is replaced before the
            // page is refreshed.
            this.syringEvent.specification = specification;
            (this.CtrlPage as AutoSamplerPage).updateSystemSyringEvent(null, this.syringEvent);
        }

        /// <summary>
        /// Hands the reported settings straight to the page without storing them in systemEvent.
        /// </summary>
        public void ParseSystemEvent(SystemEvent systemEvent)
        {
            (this.CtrlPage as AutoSamplerPage).updateSystemSyringEvent(systemEvent, null);
        }

        public void ParseAnalyEvent(AnalyEvent analyEvent)
        {
            // Uses currentAnalyNo from the latest Analy call, so a reply that arrives after a
            // newer Analy call lands in the newer slot.
            this.analyEvents[currentAnalyNo - 1] = analyEvent;
            (this.CtrlPage as AutoSamplerPage).updateAnalyEvent(this.analyEvents[currentAnalyNo - 1]);
        }
        #endregion

        #region 属性 相关
        private static ILog log = LogManager.GetLogger(global::System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        #endregion
    }
}
