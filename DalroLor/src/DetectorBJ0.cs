/*
 * Drives a detector through a SendBJ0 command sender. The constructor starts a timer that
 * repeatedly polls the set wavelengths (code 09) and the lamp status (code 04). The setter methods
 * send two-digit command codes with six-character payloads. resolveData decodes the ASCII replies:
 * it stores the wavelengths and lamp state, and it passes absorbance samples to the two channels.
 * Outside test mode, the device's replies are what update the cached wave and lamp fields.
 */
using System;
using System.Text;
using GeneralCtrls;
using System.Windows.Forms;

namespace DalroLor
{
    /**********************************************
     * 北京分析仪器厂出品的液相检测器
     * ********************************************/
    public class DetectorBJ0 : Detector
    {
        /// <summary>
        /// Owns the polling timer and all outgoing commands; every method below sends through it.
        /// </summary>
        private SendBJ0 sendBJ0;

        public DetectorBJ0(HardCtrl.Hard hard,string name, byte hwc, Com com,Resolve resolve)
            : base(hard, name, hwc, com, resolve)
        {
            sendBJ0 = new SendBJ0(this );
            // Each entry is "code,payload,description"; these two are sent on every timer tick.
            sendBJ0.sendTmrCmds = new string[] { "09,000000,读取设定波长", "04,000000,读取检测器状态1（灯状态与当前波长）" };
            sendBJ0.sendTmr.Enabled = true;
            freq = 40;
        }

        /// <summary>
        /// Sending happens only when read is false. The payload puts wave2 before wave1, each
        /// padded to three characters. For example, wave1=254 and wave2=0 give "  0254".
        /// resolveWave reads replies in this same order.
        /// </summary>
        public override void Wave(bool read, float wave1,float wave2)
        {
            if (!read)
            {
                validateWave(wave1);
                string lamda = wave1.ToString();
                validateWave(wave2);
                string lamda_ = wave2.ToString();
                lamda = lamda.PadLeft(3, ' ');
                lamda_ = lamda_.PadLeft(3, ' ');

                // In dual-wavelength mode the total frequency is split between the channels (40
                // becomes 20 each). In single-wavelength mode each channel gets the full rate.
                if (wave1 != 0 && wave2 != 0)
                {
                    if (channels[0].freq != freq / 2)
                        channels[0].SetFreq(freq / 2);
                    if (channels[1].freq != freq / 2)
                        channels[1].SetFreq(freq / 2);
                }
                else
                {
                    if (channels[0].freq != freq)
                        channels[0].SetFreq(freq);
                    if (channels[1].freq != freq)
                        channels[1].SetFreq(freq);
                }

                // Compares the cached pair so that an unchanged setting sends nothing; wave holds
                // wave1 and this.wave1 holds wave2.
                if (wave != wave1 || this.wave1 != wave2)
                    sendBJ0.SendCmd("10", lamda_ + lamda ,
                        "波长1:" + wave1 + "波长2:" + wave2 + " 另设置通道1频率:" + channels[0].freq + ",通道2频率:" + channels[1].freq);

                // Outside test mode the cache is left alone and is refreshed by the code 09 reply.
                if (test)
                {
                    this.wave = wave1;
                    this.wave1 = wave2;
                }
            }
        }

        public override void LightSet(byte cmd)
        {
            // Sends only on a real state change; in test mode any cmd other than 1 records the
            // lamp as off.
            if (cmd == 1 && !lampOpen)
                sendBJ0.SendCmd("14", "000000", "开灯");
            if (cmd == 2 && lampOpen)
                sendBJ0.SendCmd("15", "000000", "关灯");
            if (test)
                lampOpen = cmd == 1 ? true : false;
        }

        public override void Zero()
        {
            sendBJ0.SendCmd("17", "000000", "调零");
        }

        public override void RistTime(float ristTime)
        {
            // Maps the permitted response times to device indices 0 to 8 by exact float equality.
            // Any other value falls back to index 0.
            int value=0;
            if (ristTime == 0.1f)
                value = 0;
            else if (ristTime == 0.2f)
                value = 1;
            else if (ristTime == 0.5f)
                value = 2;
            else if (ristTime == 1.0f)
                value = 3;
            else if (ristTime == 2.0f)
                value = 4;
            else if (ristTime == 3.0f)
                value = 5;
            else if (ristTime == 4.0f)
                value = 6;
            else if (ristTime == 5.0f)
                value = 7;
            else if (ristTime == 10.0f)
                value = 8;
            // The early return runs after the mapping and compares the requested seconds, not the
            // index.
            if (this.ristTime == ristTime)
                return;
            // Five spaces plus one digit make the six-character payload, for example 2.0 gives "
            // 4".
            sendBJ0.SendCmd("11", "     " + value, "响应时间" + ristTime);
            this.ristTime = ristTime;
        }

        public override void SpecialWave()
        {
            sendBJ0.SendCmd("16", "000000", "波长初始化");
        }

        public override void SetFreq(int freq)
        {
            // Splits freq evenly over all channels, for example 40 over two channels gives 20.0
            // each.
            this.freq = freq;
            foreach (Channel c in channels)
                 c.SetFreq((float)freq / (float)channels.Length);
        }

        public override string resolveData(byte[] datas)
        {
            string info = "";
            try
            {
                string str = Encoding.ASCII.GetString(datas);

                // Reply layout: character 3 is the channel key, characters 4 and 5 are the command
                // code, and characters 6 to 11 are the payload. A short reply throws, and the
                // exception is logged.
                string cmd = str.Substring(4, 2);
                string resolveBytes = str.Substring(6, 6);
                string key = str.Substring(3, 1);
                if (cmd.Equals("04"))
                    info = resolveLightWave(resolveBytes);
                else if (cmd.Equals("09"))
                    info = resolveWave(resolveBytes);
                else if (cmd.Equals("90"))
                    info = resolveAU(key, resolveBytes);
                else
                    log.Error("无法解析的操作：" + cmd);
            }
            catch (Exception er)
            {
                log.Error(er.Message);
                log.Error(er.StackTrace);
            }
            // Empty when the command is unknown or parsing failed.
            return info;
        }

        private string resolveWave(string value)
        {
            // The first three digits are the second wavelength and the last three are the first.
            string str_lamda_ = value.Substring(3, 3);
            string str_lamda = value.Substring(0, 3);
            int lamda_ = Convert.ToInt32(str_lamda_, 10);
            int lamda = Convert.ToInt32(str_lamda, 10);
            wave = lamda_;
            wave1 = lamda;
            return "波长1:" + lamda_ + " nm" + ",波长2:" + lamda + " nm";
        }

        private string resolveAU(string key, string resolveBytes)
        {
            // Samples are dropped unless at least one channel is in use.
            if (!(channels[0].IsInsUsing || channels[1].IsInsUsing))
                return "通道未配置，不解析采集数据";

            // Six hex digits are sign-extended to eight so that Convert.ToInt32 yields a negative
            // value, for example "FFFC18" becomes -1000, which is -1.000 Au.
            if (resolveBytes.StartsWith("F") && resolveBytes.Length == 6)
                resolveBytes = "FF" + resolveBytes;


            float Au = (float)Convert.ToInt32(resolveBytes, 16) / 1000.0f;
            // Keys other than 0 or 1 feed no channel but still produce the message.
            int key1 = int.Parse(key);
            if (key1 == 0)
                channels[0].Parse(Au);
            else if (key1 == 1)
                channels[1].Parse(Au);
            return "通道" + key1 + " 采样数据:" + Au + "Au";
        }

        private string resolveLightWave(string resolveBytes)
        {
            string str_lamp = resolveBytes.Substring(0, 2);
            string str_wave = resolveBytes.Substring(2, 4);
            // The first status character gives the lamp type (0 means deuterium) and the second
            // gives on or off (0 means off).
            if (str_lamp.Substring(0, 1).Equals("0"))
                lampType = 0;
            else
                lampType = 1;
            if (str_lamp.Substring(1, 1).Equals("0"))
                lampOpen = false;
            else
                lampOpen = true;
            return (lampType == 0 ? "氘灯" : "钨灯") + (lampOpen ? "开" : "关");
        }

        private static log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    }
}
