/*
 * Adapts the detector base to the 10T protocol. Each setting is range-checked, skipped if it
 * equals the stored value, and otherwise queued as a Send10T frame before the new value is stored.
 * Incoming frames go to resolveData, which decodes one channel-0 reading and passes it to
 * ParseMau.
 */
using System;
using System.Reflection;

using GeneralCtrls;
using HardCtrl;
using log4net;

namespace DalroLor
{
    public class Detector10T : Detector
    {
        private static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private Send10T send10T;
        public Detector10T(Hard hard, string name, byte hwc, Com com, Resolve resolve)
            : base(hard, name, hwc, com, resolve)
        {
            send10T = new Send10T(this);
            // Twenty test readings per channel per timer tick.
            freq = 20;
        }
        public override void RistTime(float ristTime)
        {
            // The range is 1 to 9. The (int) cast truncates the value sent, so 2.5 is sent as 2
            // but stored as 2.5.
            if (ristTime < 1 || ristTime > 9)
                throw new Exception(strs.OutRistTime);
            if (this.ristTime == ristTime)
                return;
            send10T.SendCmd(hwc, 0x03, (int)ristTime, "响应时间" + ristTime);
            this.ristTime = ristTime;
        }
        public override void Wave(bool read,float wave)
        {
            if (!read)
            {
                // Only writes are handled; a call with read true does nothing.
                if (190>wave || wave>720)
                    throw new Exception(strs.OutWave);
                if (this.wave == wave)
                    return;
                send10T.SendCmd(hwc, 0x02, (int)wave, "设置波长" + wave + "nm");
                this.wave = wave;
            }
        }

        public override void LightSet(byte cmd)
        {
            byte val = 0x00;
            // Only cmd 1 turns the lamp on, and every other value sends 0. The command is skipped
            // if lampOpen already matches, and both working and lampOpen follow the result.
            if (cmd == 0x01) val = 0x01;
            else if (cmd == 0x02) val = 0x00;
            string info = (val == 0x00) ? "氘钨关" : (val == 0x01) ? "氘开" : "钨开";
            if (lampOpen == (val == 0x01)) return;
            send10T.SendCmd(hwc, 0x04, val, info);
            working = (val == 0x01);
            lampOpen = (val == 0x01);
        }

        public override void Zero()
        {
            send10T.SendCmd(hwc, 0x0F, 1, "调零");
        }

        public override void validateWave(float wave)
        {
            if (wave<190 || wave>720)
                throw new Exception(strs.Error_CheckDtcrWave + "190nm-720nm"); ;
        }
        public override void validateTime(float time)
        {
            if (time < 0 || time > 600)
                throw new Exception(strs.Error_CheckTime + "<= 600 min");
        }

        /// <summary>
        /// Nothing is parsed until channel 0 is in use.
        /// </summary>
        public override string resolveData(byte[] datas)
        {
            if (!channels[0].IsInsUsing)
                return "通道未配置，不解析采集数据";
            int i = 0;

            // Bytes 1 to 4 are reversed before BitConverter, so on a little-endian machine the
            // frame carries the float's most significant byte first. The array must hold at least
            // five bytes.
            float chnl1Value = BitConverter.ToSingle(new byte[] { datas[i + 4], datas[i + 3], datas[i + 2], datas[i + 1] }, 0);
            ParseMau(channels[0], chnl1Value);
            String info = "";
            byte b = datas[0];
            // A 6-byte frame starting with 0xE0 is also queued on channel 0's keyQueue and logged
            // as an external trigger. The returned log line shows the display value as signal
            // minus zero minus blank.
            if (b == 0xE0 && datas.Length == 6)
            {
                channels[0].keyQueue.Enqueue(b);
                info = " 外部触发";
            }
            return "通道[" + channels[0].Name + "] " + CommUtil.getBytesToX2Str(datas, true) + " 采集信号:" + chnl1Value + " 零点:" + channels[0].zero_mAu + " 空白:" + channels[0].blank_mAu
                + " 显示:" + (chnl1Value - channels[0].zero_mAu - channels[0].blank_mAu) + info;
        }
    }
}
