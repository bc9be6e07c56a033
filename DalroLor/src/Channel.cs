/*
 * Turns single detector readings into blocks of corrected values for the rest of the program, and
 * reacts to external trigger signals. Parse subtracts the zero and blank offsets from each reading
 * and routes it by FilterNo. With no filter, values are collected until their count reaches freq
 * and are then sent as one block through OnGetData. The Smooth and Hamming objects get one value
 * at a time and send their own output back through OnDataProced. Set must run first to wire the
 * callbacks, and Load and Save keep the filter settings in one fixed order.
 */
using System;
using System.IO;
using System.Drawing;
using System.Reflection;
using System.Collections;
using System.Collections.Generic;
using log4net;
using log4net.Config;
using log4net.Appender;
using GeneralCtrls;
using HardCtrl;

namespace DalroLor
{
    public class Channel : CtrlP,IChannel
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// These values match the extStyle branches in extControl: 0 only injects, 1 ends the
        /// current sample and then injects, and any other value switches between inject and end
        /// depending on sampler.Sampling.
        /// </summary>
        public const int ExtStart = 0, ExtJudge = 1, ExtEnd = 2;//外触发：仅启动、启动-启动、启动-停止
        public enum ModelValueType { HPLC = 0, ScanLight = 1, Prog = 2 }
        public bool extUse = false;
        public int extStyle = 0;
        /// <summary>
        /// Last reading after offset correction, set by Parse whether or not a callback is wired.
        /// </summary>
        public float lst_mAu = 0.0f;
        public string chnlUnit = "mAu";
        /// <summary>
        /// zero_mAu and blank_mAu are both subtracted from every raw reading in Parse.
        /// </summary>
        public float zero_mAu = 0.00000f;
        public float blank_mAu = 0.00000f;
        public float r = -1.0f;
        public float s = -1.0f;
        /// <summary>
        /// Environment.TickCount of the last external trigger that was accepted, used by extControl
        /// to drop repeats.
        /// </summary>
        private int lastTick = 0;
        /// <summary>
        /// Number of raw values collected before a block is sent when FilterNo is 0. Because the
        /// test is Count &gt;= freq, a value of 2.5 sends a block after three readings.
        /// </summary>
        public float freq = 1.0f;
        public int counter = 0;
        public DateTime? dtBegin = null;
        public SamplerP sampler;
        /// <summary>
        /// Holds boxed floats; ToArray(typeof(float)) needs every element to be a float.
        /// </summary>
        private ArrayList values = new ArrayList();
        public Queue<byte> keyQueue = new Queue<byte>();//堆操作队列
        /// <summary>
        /// Text trail of raw readings with their zero offset, emptied whenever a raw block is sent.
        /// </summary>
        private string datas = "";
        private int ifilterNo;
        private Smooth smo;
        private Hamming ham;
        private string cpFile;
        /// <summary>
        /// Both filters report to the same OnDataProced handler, and the channel starts in raw mode
        /// (FilterNo 0).
        /// </summary>
        public Channel(Hard hard, string name, byte hwc)
            : base(hard, name, hwc, null, null)
        {
            FilterNo = 0;
            this.Smoo = new Smooth();
            Smoo.OnDataProced += new DataProced(OnDataProced);
            this.Hamm = new Hamming();
            Hamm.OnDataProced += new DataProced(OnDataProced);
        }

        #region Control Native Method
        public int FilterNo//0:Original,1:Smooth,2:Hamming
        {
            get { return ifilterNo; }
            set { ifilterNo = value; }
        }
        public Smooth Smoo
        {
            get { return smo; }
            set { smo = value; }
        }
        public Hamming Hamm
        {
            get { return ham; }
            set { ham = value; }
        }
        public string CpFile
        {
            get { return cpFile; }
            set { cpFile = value; }
        }
        public TimeSpan RunTime
        {
            // Gives a zero span while dtBegin is null, and the setter ignores any value assigned
            // to it.
            get { return dtBegin == null ? new TimeSpan() : (DateTime.Now - (DateTime)dtBegin); }
            set { }
        }
        #endregion
        #region Control IChannel
        private event ChgFreq OnChgFreq;
        private event GetData OnGetData;
        private event AnalyseInject OnBegSample;//AnalyseSIP
        private event AnalyseStop OnEndSample;//AnalyseStop
        private event CtrlsEnabled OnInjectEnabled;//InjectReady
        private event AnalyseStop OnRestart;
        public SignalUnit SigUnit
        {
            get { return SignalUnit.mAu; }
        }
        /// <summary>
        /// Until this runs, Parse only computes lst_mAu and delivers nothing. The buffers are
        /// cleared at the end so data collected under the old callbacks is not mixed in.
        /// </summary>
        public void Set(int insCtrlN, ChgFreq onChgFreq, GetData onGetData, AnalyseInject onBegSample, AnalyseStop onEndSample, CtrlsEnabled onInjectEnabled, AnalyseStop onRestart)
        {
            this.N = insCtrlN;
            this.OnChgFreq = onChgFreq;
            this.OnGetData = onGetData;
            this.OnBegSample = onBegSample;
            this.OnEndSample = onEndSample;
            this.OnInjectEnabled = onInjectEnabled;
            this.OnRestart = onRestart;
            ClearBuffer();
        }
        /// <summary>
        /// Resets the raw list and both filters' state together, so a restart or a change of filter
        /// begins from empty.
        /// </summary>
        public void ClearBuffer()
        {
            this.values.Clear();
            Smoo.Reset();
            Hamm.ResetZ();
        }
        /// <summary>
        /// Does nothing unless a frequency callback is wired. OnRestart is then called without a
        /// null check, so Set must have supplied it.
        /// </summary>
        public void SetFreq(float freq)
        {
            if (OnChgFreq != null)
            {
                log.Debug("通道采集频率=" + freq);
                OnChgFreq(this.N, freq);
                this.freq = freq;
                OnRestart();
                dtBegin = null;
            }
        }
        public void Restart()
        {
            OnRestart();
            dtBegin = null;
        }
        /// <summary>
        /// Example: data 12.5, zero_mAu 2.0 and blank_mAu 0.5 give lst_mAu 10.0. counter counts
        /// every call, and exceptions are logged without being rethrown.
        /// </summary>
        public void Parse( float data)
        {
            try
            {
                this.lst_mAu = data-this.zero_mAu-this.blank_mAu;
                if (OnGetData != null)
                {
                    switch (FilterNo)
                    {
                        case 0:
                            this.values.Add(this.lst_mAu);
                            this.datas += data + "(" + this.zero_mAu + "),";
                            if (this.values.Count >= this.freq)
                            {
                                datas = "";
                                // ClearBuffer also resets both filters, even though they are not
                                // used in this mode.
                                OnGetData(this.N, (float[])this.values.ToArray(typeof(float)));
                                this.ClearBuffer();
                            }
                            break;
                        case 1://Smooth
                            // The filter decides when to send output, which arrives through
                            // OnDataProced.
                            Smoo.GetData(new float[] { lst_mAu });
                            break;
                        case 2://Hamming
                            Hamm.GetData(new float[] { lst_mAu });
                            break;
                    }
                }
                counter++;
            }
            catch (Exception ex)
            {
                log.Error(ex.Message);
                log.Error(ex.StackTrace);
            }
        }
        #region External Control
        /// <summary>
        /// Ignored when extUse is false or when less than 1500 ms have passed since the last
        /// accepted trigger. For example, triggers at 10000 and 11000 ms keep only the first, while
        /// a third at 11600 is accepted.
        /// </summary>
        public void extControl()
        {
            try
            {
                log.Debug("extControl "+ this.N);
                if (!this.extUse)
                    return;
                int tick = Environment.TickCount;
                if (Math.Abs(tick - this.lastTick) < 1500)
                    return;
                this.lastTick = tick;
                float[] datas = new float[0];
                // Flushes whatever the active mode has buffered so far, which may be an empty
                // array, before any sample control.
                switch (FilterNo)
                {
                    case 0:
                        datas = (float[])values.ToArray(typeof(float));
                        break;
                    case 1://Smooth
                        datas = Smoo.Buffer;
                        break;
                    case 2://Hamming
                        datas = Hamm.Buffer;
                        break;
                }
                // Called without a null check, so Set must have supplied OnGetData.
                OnGetData(this.N, datas);
                this.ClearBuffer();
                //Control Sample Analyse
                if (this.extStyle == 0)
                {
                    // A successful inject disables the inject control and clears dtBegin through
                    // ChnlSample.
                    if (this.sampler.AnalyseInject())
                    {
                        this.OnInjectEnabled(false);
                        this.ChnlSample(true);
                    }
                }
                else if (this.extStyle == 1)
                {
                    this.OnEndSample();
                    if (this.sampler.AnalyseInject())
                    {
                        this.OnInjectEnabled(false);
                        this.ChnlSample(true);
                    }
                }
                else
                {
                    // When not sampling, a trigger injects. When sampling, it re-enables injecting
                    // and ends the sample.
                    if (!this.sampler.Sampling)
                    {
                        if (this.sampler.AnalyseInject())
                            this.OnInjectEnabled(false);
                    }
                    else
                    {
                        this.OnInjectEnabled(true);//SampleStart
                        this.OnEndSample();
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error(ex.Message);
                log.Error(ex.StackTrace);
            }
        }
        #endregion
        /// <summary>
        /// The start flag is not used; the call only clears dtBegin, so RunTime reads zero.
        /// </summary>
        public void ChnlSample(bool start)
        {
            dtBegin = null;
        }
        /// <summary>
        /// Expects CtrlPage to be a ChnlPage; the as-cast gives null otherwise.
        /// </summary>
        public override void Sample(bool start)
        {
            (this.CtrlPage as ChnlPage).Sample(start);
        }
        public override void Analy(bool start)
        {
            (this.CtrlPage as ChnlPage).Analy(start);
        }
        #endregion
        #region Filter
        /// <summary>
        /// Shared sink for both filters, forwarding their output with this channel's index.
        /// </summary>
        private void OnDataProced(float[] dots)
        {
            OnGetData(this.N, dots);
        }
        #endregion
        #region SaveStr
        /// <summary>
        /// Each string is followed by a newline, so ("a","b") gives "a\nb\n". The text is stored
        /// only when both the page and its data have the channel types.
        /// </summary>
        public void set_strs(Color color, params String[] strs)
        {
            String sRes = "";
            for (int i = 0; i < strs.Length; i++)
                sRes += strs[i] + "\n";
            if (this.CtrlPage is ChnlPage && this.CtrlPage.data is ChnlData)
            {
                ChnlData cd = this.CtrlPage.data as ChnlData;
                cd.color = color;
                cd.str = sRes;
            }
        }
        #endregion

        /// <summary>
        /// Copies the filter settings after the base state; ctrl must be a Channel.
        /// </summary>
        public override void LoadFrom(Ctrl ctrl)
        {
            base.LoadFrom(ctrl);
            Channel c = ctrl as Channel;
            this.FilterNo = c.FilterNo;
            this.Smoo.WinWidth = c.Smoo.WinWidth;
            this.Hamm.SetWinWidth(c.Hamm.Wa, c.Hamm.Wb);
        }
        /// <summary>
        /// Reads in the same order Save writes: FilterNo, smoothing width, then the two Hamming
        /// widths, all after the base data.
        /// </summary>
        public override void Load(BinaryReader br)
        {
            base.Load(br);
            this.FilterNo = br.ReadInt32();
            this.Smoo.WinWidth = br.ReadInt32();
            float wa = br.ReadSingle();
            float wb = br.ReadSingle();
            this.Hamm.SetWinWidth(wa, wb);
        }
        public override void Save(BinaryWriter bw)
        {
            base.Save(bw);
            bw.Write(this.FilterNo);
            bw.Write(this.Smoo.WinWidth);
            bw.Write(this.Hamm.Wa);
            bw.Write(this.Hamm.Wb);
        }
    }
}
