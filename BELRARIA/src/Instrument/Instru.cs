/*
 * Holds one configured instrument: its stored identity (name, type, images) and, at run time, its
 * assigned controls, one Signal per channel control, and the first sampler and detector.
 * RefreshCtrls rebuilds these from ConfigDlg.hards, and HardCtrl(true) must come after it, with
 * win set, so each channel control gets its index in signals. Device callbacks are marshalled
 * through ui or Invoke onto the InstruWin thread, where they add data points, auxiliary readings
 * or scan points; while the window is closed they are dropped. BeginSample restarts channels, and
 * SaveSample writes the sampling channels to .cdf files.
 */
using System;
using System.IO;
using System.Windows.Forms;
using HardCtrl;
using SysVI;
using BELRARIA.Account;
using BELRARIA.Common;
using BELRARIA.Config;
using BELRARIA.Data;
using BELRARIA.Main;

namespace BELRARIA.Instrument
{
    /// <summary>
    /// 仪器：系统配置中的一台仪器（编号、名称、类型、图片），以及分配给它的控件、信号和采样。
    /// 控件的回调来自设备线程，全部转到仪器窗口的界面线程上处理。
    /// </summary>
    public class Instru
    {
        /// <summary>
        /// Matched against each control's insNo to decide which controls belong to this instrument.
        /// </summary>
        public readonly int No;
        public string Name = "";
        public InsStyle insStyle = InsStyle.LC;
        public string imgClose = "";
        public string imgOpen = "";

        public InstruPanel panel;
        public InstruWin win;
        public User User;

        public Ctrl[] ctrls = new Ctrl[0];
        public Signal[] signals = new Signal[0];    // 每个IChannel一个，下标即通道号N
        public ISampler iSampler;
        public IDetector iDetector;
        public Spectrum scaning;                    // 当前波长扫描
        public float ThermCurTemp;                  // 柱温箱当前温度
        /// <summary>
        /// Gates every callback path: ui, OnBegSample and OnEndSample all return early while it is
        /// false.
        /// </summary>
        bool hardOpen;                              // 仪器窗口打开，控件在用

        public Instru(int no)
        {
            No = no;
        }

        /// <summary>
        /// 复制配置部分（编号、名称、类型、图片），供系统配置对话框编辑
        /// </summary>
        public Instru Clone()
        {
            // Only the configuration fields are copied. The clone has no controls, signals or
            // window.
            Instru instru = new Instru(No);
            instru.Name = Name;
            instru.insStyle = insStyle;
            instru.imgClose = imgClose;
            instru.imgOpen = imgOpen;
            return instru;
        }

        public void Save(BinaryWriter bw)
        {
            // No is not stored; it is passed to the constructor. Load reads the same fields in the
            // same order.
            bw.Write(Name);
            bw.Write((byte)insStyle);
            bw.Write(imgClose);
            bw.Write(imgOpen);
        }

        public void Load(BinaryReader br)
        {
            Name = br.ReadString();
            insStyle = (InsStyle)br.ReadByte();
            imgClose = br.ReadString();
            imgOpen = br.ReadString();
        }

        /// <summary>
        /// 任一通道在采样
        /// </summary>
        public bool Sampling
        {
            get
            {
                for (int i = 0; i < signals.Length; i++)
                    if (signals[i].sampling) return true;
                return false;
            }
        }

        /// <summary>
        /// 收集分配给本仪器的控件（insNo == No），建立信号、进样器、检测器，并刷新仪器窗口
        /// </summary>
        public void RefreshCtrls()
        {
            // Everything is cleared first, so calling this again does not duplicate controls or
            // signals.
            ctrls = new Ctrl[0];
            signals = new Signal[0];
            iSampler = null; iDetector = null; scaning = null;
            // A null hardware list is treated as empty.
            Hard[] hards = ConfigDlg.hards ?? new Hard[0];
            for (int i = 0; i < hards.Length; i++)
                for (int j = 0; j < hards[i].nctrls.Length; j++)
                    if (hards[i].nctrls[j].insNo == No) g.Append(ref ctrls, hards[i].nctrls[j]);

            // Signal indexes follow the order of the channel controls in ctrls, which follows the
            // order of hards.
            for (int i = 0; i < ctrls.Length; i++)
            {
                Ctrl ctrl = ctrls[i];
                if (ctrl is IChannel)
                {
                    Signal signal = new Signal((ctrl as IChannel).SigUnit);
                    signal.channel = ctrl;
                    signal.name = ctrl.Name;
                    g.Append(ref signals, signal);
                }
                // Only the first sampler and the first detector are kept. The detector also gets a
                // Spectrum to collect wavelength scans.
                if (ctrl is ISampler && iSampler == null) iSampler = ctrl as ISampler;
                if (ctrl is IDetector && iDetector == null)
                {
                    iDetector = ctrl as IDetector;
                    scaning = new Spectrum();
                    scaning.detector = ctrl;
                }
            }
            if (win != null) win.RefreshOnce();
        }

        /// <summary>
        /// 仪器窗口打开（true）或关闭（false）：打开时先挂接各控件的回调，再让控件（及其硬件）进入使用
        /// </summary>
        public void HardCtrl(bool open)
        {
            // Set first, so that on open, callbacks raised while the controls start are accepted,
            // and on close, late callbacks are dropped.
            hardOpen = open;
            // Pumps and detectors are each numbered from 0 in the order they appear in ctrls.
            int nPump = 0, nDtcr = 0;
            for (int i = 0; i < ctrls.Length; i++)
            {
                Ctrl ctrl = ctrls[i];
                if (open)
                {
                    // The channel number passed to the control is the index of the signal whose
                    // channel is this control.
                    if (ctrl is IChannel)
                        (ctrl as IChannel).Set(Array.FindIndex(signals, s => s.channel == ctrl), OnChgFreq, OnGetData,
                            OnBegSample, OnEndSample, win.InjectEnabled11, OnRestart);
                    if (ctrl is IPump)
                    {
                        (ctrl as IPump).Set(nPump++, OnGetPress);
                        (ctrl as IPump).OnShowInstruWin();
                    }
                    // The thermostat always gets number 3 and the temperature program number 4,
                    // whatever their position in ctrls.
                    if (ctrl is IThermostat) (ctrl as IThermostat).Set(3, OnGetThermTemp);
                    if (ctrl is IProgTemp) (ctrl as IProgTemp).Set(4, OnGetProgTemp);
                    if (ctrl is IDetector) (ctrl as IDetector).Set(nDtcr++, OnGetScan);
                }
                // Called for every control on both open and close, and only after its callbacks
                // are set.
                ctrl.InstruWin(open);
            }
        }

        /// <summary>
        /// 开始（true）或结束（false）所给通道的采样，不给通道号时为全部通道。每次都从零重新采集信号；
        /// 仪器由空闲转为采样、或由采样转为空闲时通知各控件页。
        /// </summary>
        public void BeginSample(bool begin, params int[] chnlNs)
        {
            // The earlier state is kept so the pages are told only when the instrument moves
            // between idle and sampling.
            bool was = Sampling;
            if (chnlNs.Length == 0) chnlNs = all_chnls();
            for (int i = 0; i < chnlNs.Length; i++)
            {
                if (chnlNs[i] < 0 || chnlNs[i] >= signals.Length) continue;
                Signal signal = signals[chnlNs[i]];
                // Beginning a channel that is already sampling is skipped so its data is kept.
                // Ending always clears it.
                if (begin && signal.sampling) continue;
                IChannel channel = signal.channel as IChannel;
                // The buffer, points and auxiliary curves are cleared on both begin and end.
                channel.ClearBuffer();
                signal.Restart();
                signal.ris = new RealInfo[0];
                signal.sampling = begin;
                // The .cp method is reloaded only on begin. On end the previous proc stays, so
                // show_cpFile keeps its name.
                if (begin) signal.proc = load_cp(channel.CpFile);
                signal.show_cpFile = signal.proc == null ? "" : Path.GetFileNameWithoutExtension(channel.CpFile);
            }
            // Example: with channel 0 sampling, beginning channel 1 leaves Sampling true, so no
            // page is notified.
            if (was != Sampling)
            {
                CtrlPage[] pages = new CtrlPage[0];
                for (int i = 0; i < ctrls.Length; i++)
                    if (ctrls[i].CtrlPage != null) g.Append(ref pages, ctrls[i].CtrlPage, true);
                for (int i = 0; i < pages.Length; i++) pages[i].Control(begin);
            }
        }

        /// <summary>
        /// 把所给（缺省为全部）正在采样的通道存为色谱图：保存目录取仪器窗口的设定（空时为数据目录），
        /// 文件名取进样表的文件格式（多通道时加通道名），带进样信息、仪器方法和通道的处理方法
        /// </summary>
        public void SaveSample(Injection injection, params int[] chnlNs)
        {
            // Nothing is saved without an injection.
            if (injection == null) return;
            if (chnlNs.Length == 0) chnlNs = all_chnls();
            string dir = win.tbSaveDir.Text;
            if (string.IsNullOrEmpty(dir)) dir = G.diData.FullName;
            for (int i = 0; i < chnlNs.Length; i++)
            {
                if (chnlNs[i] < 0 || chnlNs[i] >= signals.Length) continue;
                Signal live = signals[chnlNs[i]];
                // Only channels still sampling are saved, so this must run before
                // BeginSample(false) clears them.
                if (!live.sampling) continue;

                Chrom chrom = new Chrom();
                chrom.injection = new Injection();
                chrom.injection.LoadFrom(injection);
                chrom.insConfig = injection.icLink as InsConfig;
                // The saved chromatogram gets a new Signal built with the live unit, frequency and
                // values.
                chrom.signal = new Signal(live.sigUnit);
                chrom.signal.SetFreq(live.freq);
                chrom.signal.AddDot(live.Values);
                chrom.signal.name = live.name;
                chrom.signal.chrom = chrom;
                // Without a channel method, a default ChmProc is used, so tpProc is never null
                // when it is cloned for the audit trail.
                chrom.tpProc = live.proc != null ? live.proc.Clone() : new ChmProc();
                chrom.info = new ChmInfo();
                chrom.info.instru = Name;
                chrom.info.analyst = User.name;
                AuditTrail trail = new AuditTrail(User.name, TrailStyle.Singal, Strs.InstruWin.DataAcq);
                trail.note = live.name;
                trail.proc = chrom.tpProc.Clone();
                chrom.info.trails = new AuditTrail[] { trail };

                // Example: vFile "S1" with two channels named A and B gives S1-A.cdf and S1-B.cdf;
                // a single channel gives S1.cdf. Characters not allowed in file names become '_'.
                string file = win.vFile + (signals.Length > 1 ? "-" + live.name : "");
                foreach (char c in Path.GetInvalidFileNameChars()) file = file.Replace(c, '_');
                chrom.fullName = Path.Combine(dir, file + ".cdf");
                // SaveFinish runs before the file is written.
                chrom.SaveFinish();
                G.cdf.TrySave(chrom, chrom.fullName);
            }
        }

        /// <summary>
        /// 波长扫描开始（0）或结束（1）时，通知各泵
        /// </summary>
        public void StartStop(byte status)
        {
            for (int i = 0; i < ctrls.Length; i++)
                if (ctrls[i] is IPump) (ctrls[i] as IPump).StartStop(status);
        }

        int[] all_chnls()
        {
            int[] ns = new int[signals.Length];
            for (int i = 0; i < ns.Length; i++) ns[i] = i;
            return ns;
        }

        /// <summary>
        /// 装入通道的色谱处理方法（.cp）；无文件或装入失败时为空
        /// </summary>
        static ChmProc load_cp(string file)
        {
            // A missing path gives null without an attempt to load. A failed load also gives null.
            if (string.IsNullOrEmpty(file) || !File.Exists(file)) return null;
            ChmProc proc = new ChmProc();
            return BaseClamp.Load(proc.Load, file, new string[] { Strs.ChmGnlWin.CpFile }) ? proc : null;
        }

        #region 控件回调（设备线程）→ 界面线程
        /// <summary>
        /// 在仪器窗口的界面线程上异步执行；窗口未打开时丢弃
        /// </summary>
        void ui(MethodInvoker m)
        {
            // win is copied to a local so the checks and the invoke use the same window.
            InstruWin w = win;
            if (!hardOpen || w == null || !w.IsHandleCreated || w.IsDisposed) return;
            // BeginInvoke does not block the device thread. On the UI thread the delegate runs at
            // once.
            if (w.InvokeRequired) w.BeginInvoke(m); else m();
        }

        void OnGetData(int n, float[] values)
        {
            ui(delegate
            {
                // The index is checked inside the delegate because signals can be rebuilt between
                // posting and running.
                if (n < 0 || n >= signals.Length) return;
                signals[n].AddDot(values);
                win.OnGetData(n);
            });
        }

        /// <summary>
        /// 频率改变：按新频率从零重新采集
        /// </summary>
        void OnChgFreq(int n, float freq)
        {
            ui(delegate
            {
                if (n < 0 || n >= signals.Length) return;
                // The points are cleared before the new frequency is set, so no old data is kept
                // at the wrong rate.
                signals[n].Restart();
                signals[n].SetFreq(freq);
            });
        }

        void OnRestart(params int[] chnlNs)
        {
            ui(delegate
            {
                for (int i = 0; i < chnlNs.Length; i++)
                    if (chnlNs[i] >= 0 && chnlNs[i] < signals.Length) signals[chnlNs[i]].Restart();
            });
        }

        /// <summary>
        /// Uses a blocking Invoke because the device needs the returned bool. A closed window
        /// returns false, so injection does not start.
        /// </summary>
        bool OnBegSample(params int[] chnlNs)
        {
            InstruWin w = win;
            if (!hardOpen || w == null || !w.IsHandleCreated) return false;
            if (w.InvokeRequired) return (bool)w.Invoke(new AnalyseInject(w.AlyInject), new object[] { chnlNs });
            return w.AlyInject(chnlNs);
        }

        void OnEndSample(params int[] chnlNs)
        {
            InstruWin w = win;
            if (!hardOpen || w == null || !w.IsHandleCreated) return;
            if (w.InvokeRequired) w.Invoke(new AnalyseStop(w.AlyStop), new object[] { chnlNs });
            else w.AlyStop(chnlNs);
        }

        /// <summary>
        /// 辅助曲线数据（压力1-3号、柱温3号、程序升温4号，与选项的auxNs一致），记入正在采样的信号
        /// </summary>
        void aux_value(AuxStyle style, int n, float value)
        {
            ui(delegate
            {
                for (int i = 0; i < signals.Length; i++)
                {
                    Signal signal = signals[i];
                    // Only sampling signals record readings. A RealInfo is created for each style
                    // and number pair on its first reading and stamped with signal.Time.
                    if (!signal.sampling) continue;
                    RealInfo ri = Array.Find(signal.ris, x => x.style == style && x.no == n);
                    if (ri == null) g.Append(ref signal.ris, ri = new RealInfo(style, n));
                    ri.AddDot(signal.Time, value);
                }
            });
        }

        void OnGetPress(int n, float value) { aux_value(AuxStyle.Pressure, n, value); }
        /// <summary>
        /// ThermCurTemp is updated on the device thread, before the reading is marshalled.
        /// </summary>
        void OnGetThermTemp(int n, float value) { ThermCurTemp = value; aux_value(AuxStyle.ThermostatTemp, n, value); }
        void OnGetProgTemp(int n, float value) { aux_value(AuxStyle.ProgTemp, n, value); }

        /// <summary>
        /// 波长扫描数据：mark 0 = 第一点（重新开始），1 = 一点，2 = 最后一点（存入检测器的波长文件）
        /// </summary>
        void OnGetScan(int n, float wave, float value, byte mark, string unit)
        {
            ui(delegate
            {
                if (scaning == null) return;
                // Mark 0 only resets the spectrum and records its header. Its own wavelength and
                // value are not added.
                if (mark == 0)
                {
                    scaning.Reset();
                    scaning.name = Name;
                    scaning.analyst = User.name;
                    scaning.CreateDT = DateTime.Now.ToString();
                    // Any unit other than these two leaves sigUnit unchanged.
                    if (unit == "mAu") scaning.sigUnit = SignalUnit.mAu;
                    if (unit == "mV") scaning.sigUnit = SignalUnit.mV;
                    return;
                }
                scaning.AddDot(wave, value);
                // The scan is written to a file only when the detector supplies a non-empty path.
                if (mark == 2 && !string.IsNullOrEmpty(iDetector.WaveFile))
                {
                    scaning.fullName = iDetector.WaveFile;
                    BaseClamp.Save(scaning.Save, scaning.fullName);
                }
            });
        }
        #endregion
    }
}

namespace BELRARIA.Instrument
{
    /// <summary>
    /// 软件版本号：HardGlobals.Edition 的取值（见 ConfigDlg.Editions）
    /// </summary>
    static class EditionNo
    {
        public const uint Vi2010 = 0;       // VI2010（无加密狗时的版本）
        public const uint Vi10Tvp = 2;      // LC-10Tvp
        public const uint All = 999;        // 测试版：全部
    }
}
