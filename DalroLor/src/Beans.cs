/*
 * Holds the plain data types for the sampler, detector, trigger and GC pages. AnalyEvent and
 * SampleEvent are the method and sequence-row records that the auto-sampler page edits through
 * reflection. The CtrlData subclasses extend the base Save, Load and LoadFrom. Each writes its own
 * fields after the base data and must read them back in exactly the same order. LoadFrom copies
 * fields from another instance of the same type after the base copy succeeds.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using HardCtrl;

namespace DalroLor
{
    /// <summary>
    /// 1180自动进样器的分析方法（20个，编号1-20）
    /// </summary>
    public class AnalyEvent
    {
        public int no;                  // 方法编号
        public float smplIN = 30;       // 进样针深度(mm)
        public float smplAN = 0;        // 空气针深度(mm)
        public float smplWaitTime = 0;  // 进样等待时间(min)
        public float smplAnalyTime = 10;// 分析时间(min)
        public float smplVolume = 10;   // 进样量(ul)
        public int smplSpeed = 1;       // 进样速度
        public int washBeforeIP, washBeforeWP, washAfterIP, washAfterWP;// 进样前后清洗（IP/WP）
        public int washSpeed = 1;       // 清洗速度

        /// <summary>
        /// Copies every field, including the method number.
        /// </summary>
        public void LoadFrom(AnalyEvent a)
        {
            no = a.no; smplIN = a.smplIN; smplAN = a.smplAN; smplWaitTime = a.smplWaitTime;
            smplAnalyTime = a.smplAnalyTime; smplVolume = a.smplVolume; smplSpeed = a.smplSpeed;
            washBeforeIP = a.washBeforeIP; washBeforeWP = a.washBeforeWP; washAfterIP = a.washAfterIP; washAfterWP = a.washAfterWP;
            washSpeed = a.washSpeed;
        }
    }

    /// <summary>
    /// 进样序列的一行：瓶号、进样次数、样品名、所用方法
    /// </summary>
    public class SampleEvent
    {
        public int no = 1;          // 瓶号
        public int count = 1;       // 进样次数
        public string name = "";    // 样品名
        /// <summary>
        /// Refers to one of the sampler's method objects. Only its number is shown in the grid and
        /// saved to file.
        /// </summary>
        public AnalyEvent analy;    // 方法
    }

    /// <summary>
    /// 1180自动进样器程序运行状态（由Protocol1180的轮询回复填写）
    /// </summary>
    public class ProgramStatus
    {
        public string status;           // 状态文字
        public int currentStatus;       // 0空闲 1忙碌 2等待 3错误
        public int currentVial;
        public int currentInjection;
        public int injections;
        public int washCycle;
        public int vialError;
        public float analysisT, analysisTotalT;
        public float waitT, waitTotalT;
        public float injectionVolume;
    }

    /// <summary>
    /// 进样器页面数据：进样序列及面板文字
    /// </summary>
    public class SmplData : CtrlData
    {
        /// <summary>
        /// Sequence rows; DefaultData leaves exactly one empty row.
        /// </summary>
        public Injection[] injs = new Injection[0];
        public int counter = 1;

        public Color color0 = Color.Blue;
        public Color color1 = Color.Blue;
        public string str0s = "?";
        public string str1s = "?";

        public bool useCtrlAutoSample = false;  // 显示“自动进样”选项
        public bool useCtrlF = true;            // 显示文件名格式
        public bool autoSample = false;         // 自动进样：一针结束后自动进下一行

        public override void DefaultData()
        {
            base.DefaultData();
            insWinWidth = 160;
            Array.Resize(ref injs, 1);
            injs[0] = new Injection();
        }

        public override bool LoadFrom(object obj)
        {
            if (!base.LoadFrom(obj)) return false;
            SmplData data = obj as SmplData;
            // The array is resized to the source length. Existing entries are reused, missing ones
            // are created, and each is filled by Injection.LoadFrom. Colors and panel strings are
            // not copied here.
            Array.Resize(ref injs, data.injs.Length);
            for (int i = 0; i < injs.Length; i++)
            {
                if (injs[i] == null) injs[i] = new Injection();
                injs[i].LoadFrom(data.injs[i]);
            }
            counter = data.counter;
            autoSample = data.autoSample;
            return true;
        }

        public override void Save(BinaryWriter bw)
        {
            base.Save(bw);
            // Layout after the base data: row count, each row, counter, then autoSample only when
            // useCtrlAutoSample is set. Load must run with the same flag value, or the stream is
            // read out of step.
            bw.Write(injs.Length);
            for (int i = 0; i < injs.Length; i++) injs[i].sl_Save(bw);
            bw.Write(counter);
            if (useCtrlAutoSample) bw.Write(autoSample);
        }

        public override void Load(BinaryReader br)
        {
            base.Load(br);
            Array.Resize(ref injs, br.ReadInt32());
            for (int i = 0; i < injs.Length; i++)
            {
                if (injs[i] == null) injs[i] = new Injection();
                injs[i].sl_Load(br);
            }
            counter = br.ReadInt32();
            // Reads the flag only under the same condition as Save.
            if (useCtrlAutoSample) autoSample = br.ReadBoolean();
        }
    }

    /// <summary>
    /// AS-11序列进样器数据：行为InjectionAISer
    /// </summary>
    public class AutoSmplDataAISer : SmplData
    {
        public override void DefaultData()
        {
            base.DefaultData();
            // Replaces the default row so the first row is the AS-11 row type.
            injs[0] = new InjectionAISer();
        }
        public override void Load(BinaryReader br)
        {
            base.Load(br);
            // After the base load, rows may be plain Injection objects, so each one is copied into
            // a new InjectionAISer and replaced.
            for (int i = 0; i < injs.Length; i++)
            {
                InjectionAISer inj = new InjectionAISer();
                inj.LoadFrom(injs[i]);
                injs[i] = inj;
            }
        }
    }

    /// <summary>
    /// 1180自动进样器页面数据：面板显示项、20个方法和进样序列
    /// </summary>
    public class AutoSmplData : CtrlData
    {
        public bool shProgramStatus = true, shVial = true, shInjectionVolume = true, shInjections = true;
        public bool shWashCycle = true, shWaitT = true, shAnalysisT = true, shVialError = true;
        public List<SampleEvent> seqs = new List<SampleEvent>();

        public override void DefaultData()
        {
            base.DefaultData();
            insWinWidth = 200;
            seqs.Clear();
        }
        public override void Save(BinaryWriter bw)
        {
            base.Save(bw);
            // Eight display flags in a fixed order; Load reads them back in the same order.
            bool[] shs = new bool[] { shProgramStatus, shVial, shInjectionVolume, shInjections, shWashCycle, shWaitT, shAnalysisT, shVialError };
            foreach (bool b in shs) bw.Write(b);
            bw.Write(seqs.Count);
            // Per row: vial number, count, name (null written as ""), then the method number,
            // written as 1 when no method is set. None of the method's other settings are stored.
            foreach (SampleEvent s in seqs) { bw.Write(s.no); bw.Write(s.count); bw.Write(s.name ?? ""); bw.Write(s.analy == null ? 1 : s.analy.no); }
        }
        public override void Load(BinaryReader br)
        {
            base.Load(br);
            shProgramStatus = br.ReadBoolean(); shVial = br.ReadBoolean(); shInjectionVolume = br.ReadBoolean(); shInjections = br.ReadBoolean();
            shWashCycle = br.ReadBoolean(); shWaitT = br.ReadBoolean(); shAnalysisT = br.ReadBoolean(); shVialError = br.ReadBoolean();
            seqs.Clear();
            int n = br.ReadInt32();
            for (int i = 0; i < n; i++)
            {
                SampleEvent s = new SampleEvent();
                s.no = br.ReadInt32(); s.count = br.ReadInt32(); s.name = br.ReadString();
                // The loaded method is a new AnalyEvent that carries only its number, with
                // defaults for every other setting. The page resolves the number against the
                // sampler's methods when the grid is read back.
                s.analy = new AnalyEvent(); s.analy.no = br.ReadInt32();
                seqs.Add(s);
            }
        }
        public override bool LoadFrom(object obj)
        {
            if (!base.LoadFrom(obj)) return false;
            AutoSmplData d = obj as AutoSmplData;
            shProgramStatus = d.shProgramStatus; shVial = d.shVial; shInjectionVolume = d.shInjectionVolume; shInjections = d.shInjections;
            shWashCycle = d.shWashCycle; shWaitT = d.shWaitT; shAnalysisT = d.shAnalysisT; shVialError = d.shVialError;
            // Makes a new list, but the SampleEvent objects themselves are shared with the source.
            seqs = new List<SampleEvent>(d.seqs);
            return true;
        }
    }

    /// <summary>
    /// Ourlab(BJ0)检测器数据：双波长
    /// </summary>
    public class DtcrDataBJ0 : DtcrData
    {
        public DtcrDataBJ0()
        {
            // Turns on the second wavelength, the zero button and the lamp controls for this
            // detector.
            shCtrlWaveLength1 = true;
            shCtrlBtnZero = true;
            shCtrlLamp = true;
        }
    }

    /// <summary>
    /// 10Tv2.11触发器数据：延迟时间(min)
    /// </summary>
    public class TriggerData : CtrlData
    {
        public float time = 0;
        public override bool LoadFrom(object obj)
        {
            if (!base.LoadFrom(obj)) return false;
            time = (obj as TriggerData).time;
            return true;
        }
        /// <summary>
        /// The delay time is written as a float after the base data; Load reads it back in the same
        /// order.
        /// </summary>
        public override void Save(BinaryWriter bw) { base.Save(bw); bw.Write(time); }
        public override void Load(BinaryReader br) { base.Load(br); time = br.ReadSingle(); }
    }

    /// <summary>
    /// GC柱温程序：初始保持时间及各阶
    /// </summary>
    public class TempProgInfo
    {
        public float initHoldTime;
        public List<TempProg> tempProgs = new List<TempProg>();
    }

    /// <summary>
    /// GC仪器状态（UpdComm中的运行信息）
    /// </summary>
    public enum InsStatus { Idle = 0, Ready = 1, Run = 2, Error = 3 }
}
