/*
 * Holds the shared state and mode logic of a detector on a serial port: subclasses override the
 * empty command methods to send frames, and incoming readings go through ParseMau, ParseScanWave,
 * ParseProgBlank or ParseProgWave depending on the byte status. Each start method sets status and
 * resets its counter, and stopping returns status to Mau; ParseProgBlank and ParseProgWave also
 * return it to Mau when their work runs out. DoOnGetScan passes scan points to the onGetScan
 * delegate and marks each one first, middle or last by comparing currScanNum with scanNum. Both
 * ParseScanWave overloads share that counter. Program readings take a blank value from progBlanks
 * by elapsed minutes and hand it to every channel before Channel.Parse.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

using GeneralCtrls;
using HardCtrl;
using log4net;
using System.Threading;
using System.Windows.Forms;

namespace DalroLor
{
    /// <summary>
    /// 检测器协议类
    /// </summary>
    [Serializable]
    public class Detector : CtrlP, IDetector
    {
        private static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Each member is cast to byte and kept in status. The scan and program Parse methods act
        /// only while status holds their matching member, and every start method falls back to Mau
        /// when called with start false.
        /// </summary>
        public enum StatusType
        {
            Mau,
            ProgBlank,
            Prog,
            ScanBlank,
            ScanLight,
            ScanPower,
        }

        public Channel[] channels;
        /// <summary>
        /// Nullable slots for start-drift zeroing, used by ParseMau. The base class never allocates
        /// them; Detector1180.Zero creates four. ParseMau sets the field back to null once the
        /// average is taken.
        /// </summary>
        protected float?[] zero;
        public DateTime progStartTime;

        GetScan onGetScan;
        //波长扫描波长值
        public float[] scanWave;

        /// <summary>
        /// Read through Status. It changes only in the start methods and in the Parse methods that
        /// finish a blank or program.
        /// </summary>
        private byte status = (byte)StatusType.Mau;
        public byte Status
        {
            get { return status; }
        }

        /// <summary>
        /// The starting value of -1 never equals a valid setting, so the duplicate checks in the
        /// subclass Wave and RistTime overrides never skip the first command.
        /// </summary>
        public float wave = -1;
        //时间开始波长
        public float wave1 = -1;
        public float ristTime = -1;
        public byte lampType = 0;
        public bool lampOpen = true;
        /// <summary>
        /// Number of random readings each channel gets per test-timer tick. SetFreq also passes it
        /// to the channels, and subclasses choose the default.
        /// </summary>
        public int freq = -1;

        //程序时间空白数据
        public ProgWaveRow[] progBlanks = new ProgWaveRow[] { };
        public int currProgNum = 0;
        //波长扫描开始波长
        public float scanStartWave;
        public float scanEndWave;
        //波长扫描空白值
        public ProgWaveRow[] scanBlanks = new ProgWaveRow[] { };
        /// <summary>
        /// currScanNum is the index of the next scan point and scanNum is the expected point count.
        /// DoOnGetScan uses the pair to tag the first, middle and last points.
        /// </summary>
        public int currScanNum = 0;
        public int scanNum = 0;


        private string waveFile;
        public string WaveFile
        {
            get { return waveFile; }
            set { waveFile = value; }
        }

        public Detector(Hard hard, string name, byte hwc, Com com, Resolve resolve)
            : base(hard, name, hwc, com, resolve)
        {
            // The file sits in the Data folder under the application start path and is named after
            // the detector.
            WaveFile = Application.StartupPath + "\\Data\\" + name + ".wv";
        }

        /// <summary>
        /// Sample and Analy forward to the control page. If CtrlPage is not a DtcrPage, the as cast
        /// yields null and the call throws NullReferenceException.
        /// </summary>
        public override void Sample(bool start)
        {
            (CtrlPage as DtcrPage).Sample(start);
        }

        public override void Analy(bool start)
        {
            (CtrlPage as DtcrPage).Analy(start);
        }

        public System.Windows.Forms.Timer mauTestTmr;
        /// <summary>
        /// Runs only in test mode. It starts a one-second Windows Forms timer, so each tick runs on
        /// the UI thread.
        /// </summary>
        public void StartMauTest()
        {
            if (test)
            {
                mauTestTmr = new System.Windows.Forms.Timer();
                mauTestTmr.Interval = 1000;
                mauTestTmr.Tick += new EventHandler(mauTestTmr_Tick);
                mauTestTmr.Enabled = true;
            }
        }
        private void mauTestTmr_Tick(object sender, EventArgs e)
        {
            // Ticks do nothing until channels are assigned, the port is open and the instrument is
            // in use.
            if (channels == null
                || !com.IsOpen)
                return;
            if (!IsInsUsing) return;
            log.Debug("===========test:==============");
            for (int i = 0; i < channels.Length; i++)
            {
                // Each tick feeds freq random values between 0 and 10 into every channel, sleeping
                // 1 ms between values. With freq 50 and one channel, the tick holds the UI thread
                // for at least about 50 ms.
                for (int j = 0; j < freq; j++)
                {
                    float value = (float)((new Random()).NextDouble() * 10);
                    ParseMau(channels[i], value);
                    Thread.Sleep(1);
                }
            }
        }

        /// <summary>
        /// 设置检测器采样频率
        /// </summary>
        /// <param name="freq"></param>
        public virtual void SetFreq(int freq)
        {
            // Requires channels to be assigned, because the loop dereferences it.
            this.freq = freq;
            foreach (Channel channel in channels)
            {
                channel.SetFreq(freq);
            }
        }

        #region virtual operator method
        /// <summary>
        /// 选择灯
        /// </summary>
        /// <param name="lampType">0.氘灯开</param>
        public virtual void ChooseLamp(byte lampType) { }
        /// <summary>
        /// 响应时间
        /// </summary>
        /// <param name="ristTime"></param>
        public virtual void RistTime(float ristTime) { }
        /// <summary>
        /// 设置波长
        /// </summary>
        /// <param name="read"></param>
        /// <param name="wave"></param>
        public virtual void Wave(bool read, float wave) { }
        /// <summary>
        /// UVVIS设置波长
        /// </summary>
        /// <param name="read"></param>
        /// <param name="wave"></param>
        /// <param name="wave1"></param>
        public virtual void Wave(bool read, float wave, float wave1) { }
        /// <summary>
        /// 检测器灯开关
        /// </summary>
        /// <param name="cmd"></param>
        public virtual void LightSet(byte cmd) { }
        /// <summary>
        /// 特殊波长
        /// </summary>
        public virtual void SpecialWave() { }
        /// <summary>
        /// 设置检测器零点
        /// </summary>
        public virtual void Zero() { }
        /// <summary>
        /// 开始时间程序空白
        /// </summary>
        /// <param name="start"></param>
        /// <param name="pwr"></param>
        public virtual void ProgBlank(bool start, ProgWaveRow[] pwr)
        {
            // The base version only switches status and resets currProgNum. Storing the rows and
            // sending commands is left to overrides, which call this first.
            if (start)
            {
                status = (byte)StatusType.ProgBlank;
                currProgNum = 0;
            }
            else
            {
                status = (byte)StatusType.Mau;
            }
        }
        /// <summary>
        /// 开始时间程序
        /// </summary>
        /// <param name="start"></param>
        /// <param name="pwr"></param>
        public virtual void ProgWave(bool start, ProgWaveRow[] pwr)
        {
            if (start)
            {
                status = (byte)StatusType.Prog;
                currProgNum = 0;
                // Calls Restart on every channel before any program readings arrive.
                for (int i = 0; i < channels.Length; i++)
                {
                    channels[i].Restart();
                }
            }
            else
            {
                status = (byte)StatusType.Mau;
            }
        }
        /// <summary>
        /// 开始波长扫描空白
        /// </summary>
        /// <param name="start"></param>
        public virtual void ScanBlank(bool start, float begin, float end, float step)
        {
            // begin and end are stored even when stopping.
            scanStartWave = begin;
            scanEndWave = end;
            if (start)
            {
                status = (byte)StatusType.ScanBlank;
                currScanNum = 0;
                // Abs makes the count the same for scans going either way. For example, 400 to 200
                // with step 2 gives 200/2 + 1 = 101 points.
                scanNum = (int)(Math.Abs(end - begin) / step) + 1;
            }
            else
            {
                status = (byte)StatusType.Mau;
            }
        }
        /// <summary>
        /// 开始波长扫描
        /// </summary>
        /// <param name="begin"></param>
        /// <param name="end"></param>
        /// <param name="step"></param>
        public virtual void ScanWave(bool light,bool start, float begin, float end, float step)
        {
            scanStartWave = begin;
            scanEndWave = end;
            if (start)
            {
                // light chooses ScanLight, where readings have the blank subtracted and unit mAu.
                // Otherwise it chooses ScanPower, where raw values go out with an empty unit.
                status = light?(byte)StatusType.ScanLight:(byte)StatusType.ScanPower;
                currScanNum = 0;
                scanNum = (int)(Math.Abs(end - begin) / step) + 1;
            }
            else
            {
                status = (byte)StatusType.Mau;
            }
        }
        #endregion
        #region IDetector 成员

        public void ParseMau(Channel channel, float value)
        {
            // Each reading fills the first null slot. The average is taken only on the reading
            // after the last slot is filled, because the filling pass breaks before j reaches the
            // length. With four slots, readings 1, 2, 3 and 4 fill them, and the fifth reading
            // sets zero_mAu to 2.5; that fifth value is not part of the average.
            if (zero != null && zero.Length > 0)//1180 始漂归零
            {
                int j = 0;
                for (j = 0; j < zero.Length; j++)
                {
                    if (zero[j] == null)
                    {
                        zero[j] = value;
                        break;
                    }
                }
                if (j >= zero.Length)
                {
                    float zerovalue = 0;
                    for (j = 0; j < zero.Length; j++)
                        zerovalue += (float)zero[j];
                    zerovalue /= zero.Length;
                    channel.zero_mAu = zerovalue;
                    zero = null;
                }
            }
            // Every reading is still parsed in mAu, whether or not zeroing is in progress.
            channel.chnlUnit = "mAu";
            channel.Parse(value);
        }

        /// <summary>
        /// Used by devices that report the wavelength with each reading. Which branch runs depends
        /// on status.
        /// </summary>
        public void ParseScanWave(float wave, float value)
        {
            if (status == (byte)StatusType.ScanPower)
            {
                for (int i = 0; i < channels.Length; i++)
                {
                    DoOnGetScan(channels[i].N, wave, value, "", false);
                }
            }
            else if (status == (byte)StatusType.ScanBlank)//扫描空白
            {
                // Once scanNum points are stored, further readings are dropped unless they arrive
                // at the start wavelength. With scanNum 101, the 102nd point is ignored.
                if (wave != scanStartWave && scanBlanks.Length + 1 > scanNum) return;
                // A reading at the start wavelength discards the old baseline and resets
                // currScanNum, so DoOnGetScan tags it as the first point.
                if (wave == scanStartWave)
                {
                    scanBlanks = new ProgWaveRow[] { };
                    currScanNum = 0;
                }
                Array.Resize(ref scanBlanks, scanBlanks.Length + 1);
                scanBlanks[scanBlanks.Length - 1] = new ProgWaveRow();
                scanBlanks[scanBlanks.Length - 1].wave = wave;
                scanBlanks[scanBlanks.Length - 1].value = value;
                (CtrlPage as DtcrPage).updateScanBlank(scanBlanks);
                //发送信号：val:value unit:mAu
                for (int i = 0; i < channels.Length; i++)
                {
                    DoOnGetScan(channels[i].N, wave, value, "mAu", true);
                }
            }
            else if (status == (byte)StatusType.ScanLight)//扫描样品
            {
                //发送扫描信号,对基线的扫描
                float blank = 0;
                // An exact wavelength match takes that stored value. Otherwise the code
                // interpolates linearly between the two neighbours that bracket the wavelength, in
                // either ascending or descending order. For blanks (200, 10) and (210, 20), wave
                // 204 gives 4·10/10 + 10 = 14. Outside the stored range, or with an empty
                // baseline, blank stays 0.
                for (int i = 0; i < scanBlanks.Length; i++)
                {
                    if (wave == scanBlanks[i].wave)
                        blank = scanBlanks[i].value;
                    else if (scanBlanks[0].wave <= scanBlanks[scanBlanks.Length - 1].wave && i < scanBlanks.Length - 1 && scanBlanks[i].wave < wave && wave < scanBlanks[i + 1].wave)
                        blank = (wave - scanBlanks[i].wave) * (scanBlanks[i + 1].value - scanBlanks[i].value) / (scanBlanks[i + 1].wave - scanBlanks[i].wave) + scanBlanks[i].value;
                    else if(scanBlanks[0].wave >= scanBlanks[scanBlanks.Length-1].wave && i < scanBlanks.Length-1 && scanBlanks[i].wave>wave && wave>scanBlanks[i+1].wave)
                         blank = (wave - scanBlanks[i].wave) * (scanBlanks[i + 1].value - scanBlanks[i].value) / (scanBlanks[i + 1].wave - scanBlanks[i].wave) + scanBlanks[i].value;
                }
                // Every channel receives the same reading with the blank removed.
                for (int i = 0; i < channels.Length; i++)
                {
                    DoOnGetScan(channels[i].N, wave, value - blank, "mAu", false);
                }
                log.Debug("波长扫描:波长=" + wave + ",吸光度=" + value + ",空白值=" + blank+",扫描值="+(value-blank));
            }
        }

        /// <summary>
        /// 1180 不传波长使用
        /// </summary>
        /// <param name="value"></param>
        public void ParseScanWave(float value)
        {
            if (status == (byte)StatusType.ScanPower)
            {
                for (int i = 0; i < channels.Length; i++)
                {
                    DoOnGetScan(channels[i].N, scanWave[currScanNum], value, "", false);
                }
            }
            else if (status == (byte)StatusType.ScanBlank)//扫描空白
            {
                // Writes into an existing row, so scanBlanks must be preallocated with scanNum
                // rows before a blank scan starts.
                scanBlanks[currScanNum].value = value;
                (CtrlPage as DtcrPage).updateScanBlank(scanBlanks);
                for (int i = 0; i < channels.Length; i++)
                {
                    DoOnGetScan(channels[i].N, wave, value, "mAu", true);
                }
            }
            else if (status == (byte)StatusType.ScanLight)//扫描样品
            {
                float blank = 0;
                // Past the end of the recorded baseline, blank stays 0.
                if (currScanNum < scanBlanks.Length)
                    blank = scanBlanks[currScanNum].value;

                for (int i = 0; i < channels.Length; i++)
                {
                    DoOnGetScan(channels[i].N, scanWave[currScanNum], value - blank, "mAu", false);
                }
            }
        }

        /// <summary>
        /// A row counts as unfilled while its value is NaN, which Equals can detect because
        /// float.Equals, unlike ==, returns true for two NaNs. Each reading fills the first
        /// unfilled row with a matching wave, so repeated readings at one wave fill later rows that
        /// share it.
        /// </summary>
        public void ParseProgBlank(float wave, float value)
        {
            if (status == (byte)StatusType.ProgBlank)
            {
                for (int i = 0; i < progBlanks.Length; i++)
                {
                    if (progBlanks[i].wave == wave
                        && progBlanks[i].value.Equals(float.NaN))
                    {
                        progBlanks[i].value = value;
                        currProgNum++;
                        (CtrlPage as DtcrPage).updateProgBlank(progBlanks[i]);
                        break;
                    }
                }
                // When every row is filled, the page is told and status returns to Mau. With an
                // empty progBlanks this happens on the first reading.
                if (currProgNum == progBlanks.Length)
                {
                    (CtrlPage as DtcrPage).updateBlankOrProgButton(true);
                    status = (byte)StatusType.Mau;
                }
            }
        }

        /// <summary>
        /// Each row's time is a duration. Row i covers the interval (sum of earlier times, sum
        /// through row i]. With times 5 and 10, passMin 3 selects row 0 and passMin 12 selects row
        /// 1.
        /// </summary>
        public void ParseProgWave(double passMin, float value)
        {
            if (status == (byte)StatusType.Prog)
            {
                float blank = 0;
                int i = 0;
                float preSumTime = 0;//上一段时间的总和(程序)
                float sumTime = 0;//这一段时间的总和(程序)
                for (i = 0; i < progBlanks.Length; i++)
                {
                    if (i > 0) preSumTime += progBlanks[i - 1].time;
                    sumTime += progBlanks[i].time;
                    if (preSumTime < passMin && passMin <= sumTime)
                    {
                        blank = progBlanks[i].value;
                        break;
                    }
                }
                log.Debug(passMin + " preSumTime=" + preSumTime + " sumTime=" + sumTime + " blank=" + blank);
                // When no row matches, the program ends. This happens at passMin 0 because 0 < 0
                // fails, and beyond the total time, such as 16 in the example above. The current
                // reading is still parsed below with blank 0.
                if (i == progBlanks.Length)
                {
                    (CtrlPage as DtcrPage).updateBlankOrProgButton(false);
                    status = (byte)StatusType.Mau;
                }
                for (int j = 0; j < channels.Length; j++)
                {
                    // The blank is stored on each channel before Parse, which receives the raw
                    // value.
                    channels[j].chnlUnit = "mAu";
                    channels[j].blank_mAu = blank;
                    channels[j].Parse(value);
                }
            }
        }

        #endregion

        #region virtual 验证
        /// <summary>
        /// The default validators accept every value. The default check methods below return false.
        /// </summary>
        public virtual void validateWave(float wave)
        {

        }
        public virtual void validateWaveScan(float begin, float end, float step)
        {
        }
        public virtual void validateTime(float time)
        {

        }
        public virtual bool checkScanBlank(float begin, float end, float step)
        {
            return false;
        }
        public virtual bool checkProgBlank(ProgWaveRow[] rows)
        {
            return false;
        }
        #endregion

        #region 实现IDetector接口
        /// <summary>
        /// 获取扫描数据事件
        /// </summary>
        public event GetScan OnGetScan
        {
            // Synchronized on an instance accessor locks the object itself, so concurrent add and
            // remove calls cannot lose a handler.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.onGetScan = (GetScan)Delegate.Combine(this.onGetScan, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.onGetScan = (GetScan)Delegate.Remove(this.onGetScan, value);
            }
        }
        /// <summary>
        /// Assigns the delegate instead of combining it, so any handlers added through the event
        /// are dropped.
        /// </summary>
        public void Set(int insCtrlN, GetScan onGetScan)
        {
            N = insCtrlN;
            this.onGetScan = onGetScan;
        }
        /// <summary>
        /// Values are rounded to five decimals by formatting and parsing in the current culture.
        /// The byte flag is 0 then 1 for the first point, 1 for middle points and 2 for the last.
        /// With scanNum 101, index 0 gets 0 and 1, indices 1 to 99 get 1, and index 100 gets 2.
        /// With scanNum 1, the single point gets all three flags.
        /// </summary>
        public void DoOnGetScan(int insCtrlN, float wave, float value, string unit, bool blank)
        {
            if (this.onGetScan != null)
            {
                //限制小数位数是5
                value = float.Parse(value.ToString("0.00000"));
                if (currScanNum == 0)//第一个点
                {
                    this.onGetScan(insCtrlN, wave, value, (byte)0, unit);
                    this.onGetScan(insCtrlN, wave, value, (byte)1, unit);
                }
                if (currScanNum > 0 && currScanNum < scanNum - 1)//中间的点
                {
                    this.onGetScan(insCtrlN, wave, value, (byte)1, unit);
                }
                if (currScanNum == scanNum - 1)//最后一个点
                {
                    this.onGetScan(insCtrlN, wave, value, (byte)2, unit);
                    (CtrlPage as DtcrPage).updateBlankOrScanButton(blank);
                }
            }
            // Advances once per reading, on the last channel's call, so every channel sees the
            // same point.
            if (channels == null || channels.Length == 0 || insCtrlN == channels[channels.Length - 1].N)
                currScanNum++;
        }
        public void ProgWave(float wave)
        {
        }
        public void WaveScan(bool start, float begin, float end, float step)
        {
        }
        #endregion
    }
}
