/*
 * Drives the 1180 detector. Overrides build frames through the Protocol1180 resolve object and
 * queue them through Send1180, and in test mode they feed random readings straight into the base
 * Parse methods. ParseSampleData converts each sample packet's two currents to absorbance and
 * dispatches on the mode value to ParseMau, the wavelength-less ParseScanWave, or ParseProgWave
 * with the minutes elapsed since progStartTime. Scans run from high to low wavelength: ScanBlank
 * preallocates scanBlanks and ScanWave fills scanWave at begin − i·step, which currScanNum then
 * walks.
 */
using System;
using System.Reflection;

using GeneralCtrls;
using HardCtrl;
using System.Xml.Serialization;
using log4net;
using System.Windows.Forms;


namespace DalroLor
{
    /// <summary>
    /// 1180型号检测器协议类
    /// </summary>
    [Serializable]
    public class Detector1180 : Detector
    {
        private static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private Send1180 send = null;
        public Detector1180(Hard hard, string name, byte hwc, Com com, Resolve resolve)
            : base(hard, name, hwc, com, resolve)
        {
            send = new Send1180(this);
            freq = 50;
        }

        /// <summary>
        /// 用于对零点，每次调零前必须已经确定参比池里是空的
        /// </summary>
        private float[] zeromAu = new float[4];

        
        /// <summary>
        /// 设置时间程序空白
        /// </summary>
        /// <param name="start"></param>
        /// <param name="pwr"></param>
        public override void ProgBlank(bool start, ProgWaveRow[] pwr)
        {
            // The base call sets status and resets the counter first. The rows are then stored by
            // reference, each is queued as its own time and wave command, and the refresh and
            // start-blank activities follow.
            base.ProgBlank(start, pwr);
            if (start)
            {
                this.progBlanks = pwr;
                for (int i = 0; i < pwr.Length; i++)
                {
                    send.SendCmd((resolve as Protocol1180).SetDtcrProgWaveTime(pwr[i].wave, pwr[i].time), "时间波长，时间" + pwr[i].time + "波长" + pwr[i].wave);
                }
                send.SendCmd((resolve as Protocol1180).DtcrActivity(2), "刷新时间程序");
                send.SendCmd((resolve as Protocol1180).DtcrActivity(3), "启动时间程序空白校正");

                // Test mode gives each row one random reading between 400 and 410. The last one
                // completes the blank and returns status to Mau.
                if (test)//测试用
                {
                    for (int i = 0; i < progBlanks.Length; i++)
                    {
                        float value = (float)((new Random()).NextDouble() * 10 + 400);
                        ParseProgBlank(progBlanks[i].wave, value);
                        log.Debug("test:时间波长，波长" + progBlanks[i].wave + " 值" + value);
                    }
                }
            }
        }
        /// <summary>
        /// 设置程序
        /// </summary>
        /// <param name="start"></param>
        /// <param name="pwr"></param>
        public override void ProgWave(bool start, ProgWaveRow[] pwr)
        {
            base.ProgWave(start, pwr);
            if (start)
            {
                for (int i = 0; i < pwr.Length; i++)
                {
                    send.SendCmd((resolve as Protocol1180).SetDtcrProgWaveTime(pwr[i].wave, pwr[i].time), "时间波长，时间" + pwr[i].time + "波长" + pwr[i].wave);
                }
                send.SendCmd((resolve as Protocol1180).DtcrActivity(2), "刷新时间程序");
                send.SendCmd((resolve as Protocol1180).DtcrActivity(0), "启动时间程序");
                // ParseSampleData measures elapsed program minutes from this moment.
                progStartTime = DateTime.Now;
                if (test)//测试用
                {
                    // Test readings use each row's time as passMin. With times 5 and 10, 5 falls
                    // in row 0 and 10 falls in row 1, since 5 < 10 ≤ 15.
                    for (int i = 0; i < pwr.Length; i++)
                    {
                        float value = (float)((new Random()).NextDouble() * 10 + 400);
                        ParseProgWave(pwr[i].time, value);
                        log.Debug("test:程序波长:经过分钟=" + pwr[i].time + ",吸光度=" + value);
                    }
                }
            }
            else
            {
                // The base call has already returned status to Mau when the stop activity is
                // queued.
                send.SendCmd((resolve as Protocol1180).DtcrActivity(1), "停止时间程序");
            }
        }

        /// <summary>
        /// 扫描前基线
        /// </summary>
        /// <param name="start"></param>
        public override void ScanBlank(bool start, float begin, float end, float step)
        {
            base.ScanBlank(start, begin, end, step);
            if (start)
            {
                // The count assumes begin ≥ end, as validateWaveScan enforces, and matches the
                // base scanNum. For 400, 200, step 2 this gives 101 rows at waves 400, 398, …,
                // 200, with their values filled later by ParseScanWave.
                int num = (int)((begin - end) / step) + 1;
                this.scanBlanks = new ProgWaveRow[num];
                for (int i = 0; i < num; i++)
                {
                    this.scanBlanks[i] = new ProgWaveRow();
                    this.scanBlanks[i].wave = begin - i * step;
                }
                send.SendCmd((resolve as Protocol1180).SetDtcrScanWave(begin, end, step), "设置波长扫描,b=" + begin + ",e=" + end + ",s=" + step);
                send.SendCmd((resolve as Protocol1180).DtcrActivity(3), "启动空白校正");
                if (test)
                {
                    // Test mode feeds scanNum readings through the wavelength-less ParseScanWave,
                    // which writes each one into the preallocated row at currScanNum.
                    for (int i = 0; i < scanNum; i++)
                    {
                        float value = (float)(new Random().NextDouble() * 10 + 400);
                        ParseScanWave(value);
                        log.Debug("test:空白扫描值" + value);
                    }
                }
            }
        }
        /// <summary>
        /// 扫描试样
        /// </summary>
        /// <param name="begin"></param>
        /// <param name="end"></param>
        /// <param name="step"></param>
        public override void ScanWave(bool light,bool start, float begin, float end, float step)
        {
            base.ScanWave(light, start, begin, end, step);
            if (start)
            {
                int num = (int)((begin - end) / step) + 1;

                // Built the same way as the blank rows, so each index of scanWave matches the same
                // index of scanBlanks.
                scanWave = new float[num];
                for (int i = 0; i < num; i++)
                {
                    scanWave[i] = begin-i*step;
                }
                send.SendCmd((resolve as Protocol1180).SetDtcrScanWave(begin, end, step), "设置波长扫描,b=" + begin + ",e=" + end + ",s=" + step);
                send.SendCmd((resolve as Protocol1180).SetDtcrWaveScanRun(), "运行波长扫描");

                //发送条形包
                send.SendCmd((resolve as Protocol1180).SetDtcrScanWave(begin, end, step), "设置波长扫描,b=" + begin + ",e=" + end + ",s=" + step);
                if (test)
                {
                    for (int i = 0; i < scanNum; i++)
                    {
                        float value = (float)(new Random().NextDouble() * 10 + 400);
                        ParseScanWave(value);
                        log.Debug("test:波长扫描值" + value);
                    }
                }
            }
        }
        //cmd=128,Dtcr_Wave,0 ,0x8C     
        //cmd=192,Dtcr_Lamp,1 ,0x9C     
        public override void Wave(bool read,float wave)
        {
            if (!read)
            {
                validateWave(wave);
                if (this.wave == wave)
                    return;
                send.SendCmd((resolve as Protocol1180).SetDtcrWave(wave), "设置波长" + wave);
                // Outside test mode the wave field is not set here; ParseDtcrStatus updates it
                // from the device's status packet.
                if (test) this.wave = wave;
            }
        }

        public override void LightSet(byte cmd)
        {
            // cmd 0 is always sent. Other commands are skipped when the lamp state already
            // matches, and lampOpen is true only after cmd 1.
            if ((cmd != 0) && lampOpen == (cmd == 1)) return;
            send.SendCmd((resolve as Protocol1180).SetDtcrLamp(cmd),
                (cmd == 0) ? "更换氘灯" : (cmd == 1) ? "开氘灯" : "关氘灯");
            lampOpen = (cmd == 1);
        }
        public override void SpecialWave()
        {
            send.SendCmd((resolve as Protocol1180).QueryDtcrSpecialWave(), "查找特征波长");
        }

        /// <summary>
        /// 保护封装盒去掉后，检测器内部的电子元器件与温度有反映，
        /// 其控制的杂散光烧灭功能也受温度影响要重调，所以只靠通用的胶封请来控制温漂，
        /// 必须现场调零(在一个气室中没有液体的情况；调过草酸钾校正盒后零点有些偏，需要重新设一下)。
        /// </summary>
        public override void Zero()
        {
            send.SendCmd((resolve as Protocol1180).DtcrActivity(4), "调零");
            // Four empty slots make ParseMau average the first four readings after this point into
            // channel 0's zero_mAu.
            zero = new float?[4];
        }

        
        /// <summary>
        /// 设置采样频率
        /// </summary>
        /// <param name="freq"></param>
        public override void SetFreq(int freq)
        {
            send.SendCmd((resolve as Protocol1180).SetDtcrFreq(freq), "设置采样频率" + freq);
            this.freq = freq;
            // Only channel 0 receives the new frequency.
            channels[0].SetFreq(freq);  
        }
        /// <summary>
        /// 1180传来的状态包更新当前波长
        /// </summary>
        /// <param name="ds"></param>
        public void ParseDtcrStatus(DtcrStatus ds)
        {
            wave = ds.wave;
        }
        /// <summary>
        /// 解析1180采样包
        /// 主要处理：
        /// 1.当前的光强和暗强
        /// 2.根据模式值运算得到AU值，滤波后显示。
        /// </summary>
        /// <param name="data"></param>
        public void ParseSampleData(float[] data)
        {
            int mod = (int)data[0];//模式值
            float val = data[1];//电流1
            float diff = data[2];//电流2
            float UV = CommUtil.getUV(val, diff);//将diff、val转为吸光度
            // A NaN absorbance drops the whole packet, including the r and s updates at the end.
            if (float.IsNaN(UV)) return;
            channels[0].chnlUnit = "mAu";
            switch (mod)
            {
                //case 0 & 2 ： 吸光度
                //case 1 ： 扫描当前波长吸光度
                case (int)Channel.ModelValueType.HPLC:
                    ParseMau(channels[0], UV);
                    break;
                case (int)Channel.ModelValueType.ScanLight:
                    // In a power scan the raw first current divided by 128 replaces the
                    // absorbance.
                    if (Status == (int)StatusType.ScanPower)//流动相留强度，最后的值要转成小数，下同
                    {
                        UV = data[1] / 128;
                    }
                    ParseScanWave(UV);
                    break;
                case (int)Channel.ModelValueType.Prog://输液程序(数传包未附带波长信息),2011-08-07
                    // Duration makes the span non-negative before it is converted to minutes.
                    TimeSpan ts = (DateTime.Now - this.progStartTime).Duration();
                    double tickMin = ts.Days * 24 + ts.Hours * 60 + ts.Minutes + ts.Seconds / 60f;
                    ParseProgWave(tickMin, UV);
                    break;
                default:
                    break;
            }
            // These are set for every mode the switch reaches, even those that parse nothing.
            channels[0].r = val / 128;
            channels[0].s = diff / 128;
        }
        /// <summary>
        /// 检波长，190nm-720nm
        /// </summary>
        /// <param name="wave"></param>
        public override void validateWave(float wave)
        {
            if (wave < 190 || wave > 720)
                throw new Exception(wave + " 波长必须介于190nm到720nm之间");
        }
        /// <summary>
        /// 检时间
        /// </summary>
        /// <param name="time"></param>
        public override void validateTime(float time)
        {
            if (time < 0 || time > 600)
                throw new Exception(time + " 时间不得大于600分钟");
        }
        /// <summary>
        /// 检扫描波长，
        /// </summary>
        /// <param name="begin"></param>
        /// <param name="end"></param>
        /// <param name="step"></param>
        public override void validateWaveScan(float begin, float end, float step)
        {
            // Both ends must lie between 190 and 720, begin must not be below end, and step must
            // not be negative.
            if (end < 190 || begin < 190
                || end > 720 || begin > 720
                || step < 0.0f || begin < end)
                throw new Exception("波长必须介于190nm到720nm之间且开始波长不得小于结束波长");
        }
        /// <summary>
        /// 检扫描空白是否与条件符合
        /// </summary>
        /// <param name="begin"></param>
        /// <param name="end"></param>
        /// <param name="step"></param>
        /// <returns></returns>
        public override bool checkScanBlank(float begin, float end, float step)
        {
            // Throws if no blank exists. Otherwise it returns true only if the first wave equals
            // begin, the last wave lies within one step above end, and the count matches. For 400,
            // 200, step 2, 101 rows ending at 200 pass because 198 < 200 and 200 ≥ 200.
            validateWaveScan(begin, end, step);
            if (scanBlanks != null && scanBlanks.Length > 0)
            {
                if (scanBlanks[0].wave != begin) return false;
                if (!(scanBlanks[scanBlanks.Length - 1].wave - step < end
                    && scanBlanks[scanBlanks.Length - 1].wave >= end)) return false;
                if ((int)((begin - end) / step) + 1 != scanBlanks.Length) return false;
                return true;
            }
            else
            {
                throw new Exception("请先空白扫描");
            }
        }
    }
}
