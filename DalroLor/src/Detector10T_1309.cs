/*
 * Drives a detector over a binary command protocol. Each operation packs its parameters into
 * big-endian bytes and hands a command code, a payload, a number and a log text to a Send10T_1309
 * bound to this instance. resolveData later routes incoming frames by their first byte to parsers
 * that update the wavelength, signal and scan state inherited from Detector. Wave and LightSet
 * skip sending when the cached wave or lamp state already matches, so those cached fields must
 * track the device. The scan methods call the base implementation first and then send; in test
 * mode they feed random values straight into ParseScanWave.
 */
using System;
using System.Text;
using GeneralCtrls;
using log4net;
using System.Reflection;

namespace DalroLor
{
    /// <summary>
    /// 10T_1309检测器
    /// </summary>
    public class Detector10T_1309 : Detector
    {
        /// <summary>
        /// Command sender, created in the constructor with this detector as its owner; every
        /// outgoing command in this class goes through it.
        /// </summary>
        private Send10T_1309 send;

        public Detector10T_1309(HardCtrl.Hard hard, string name, byte hwc, Com com, Resolve resolve)
            : base(hard, name, hwc, com, resolve)
        {
            send = new Send10T_1309(this);
            this.freq = 20;
        }

        /// <summary>
        /// With read true, asks the device for its wavelength with 0xF2, and the answer arrives
        /// through resolveWave. With read false, it validates and sets the wavelength instead.
        /// </summary>
        public override void Wave(bool read, float wave)
        {
            if (read)
                send.SendCmd(0xF2, new byte[0], 2, "查看波长");
            else
            {
                // Out-of-range values throw before anything is sent, so the cached wave stays
                // unchanged.
                if (DtcrData.minWave > wave || wave > DtcrData.maxWave)
                    throw new Exception(strs.OutWave);
                //波长一致直接返回
                if (this.wave == wave) return;
                // BitConverter gives the float's four bytes in machine order. On a little-endian
                // host, reversing them gives the big-endian order the payload uses. The resize to
                // 4 leaves a float's four bytes as they are.
                byte[] waveBytes = BitConverter.GetBytes(wave);
                Array.Resize<byte>(ref waveBytes, 4);
                Array.Reverse(waveBytes, 0, waveBytes.Length);
                send.SendCmd(0xF4, waveBytes, 10, "设置波长" + wave + "nm");
                // Cached as soon as the send call returns. resolveWave also overwrites it when the
                // device reports its wavelength, and the early return above compares against
                // whichever came last.
                this.wave = wave;
            }
        }

        public override void LightSet(byte cmd)
        {
            // cmd 0 maps to the lamp-change label, 1 to lamp on, and anything else to lamp off;
            // only cmd 1 counts as on in the lines below.
            string str = cmd == 0 ? "更换氘灯" : cmd == 1 ? "氘灯开" : "氘灯关";
            // Returns without sending when the requested on/off state equals lampOpen, so cmd 0
            // and cmd 2 both return early while the lamp is already off.
            if (lampOpen == (cmd == 1)) return;
            // The payload is two four-byte big-endian integers: a lamp selector (1 when lampType
            // is 0, otherwise 2), then 1 for on or 0 for off. For example, lampType 0 with cmd 1
            // gives 00 00 00 01 00 00 00 01.
            byte[] lampTypes = new byte[] { 0x00, 0x00, 0x00, (byte)(lampType == 0 ? 1 : 2) };
            byte[] openClose = new byte[] { 0x00, 0x00, 0x00, (byte)(cmd == 1 ? 1 : 0) };
            byte[] datas = CommUtil.append(lampTypes, openClose);
            send.SendCmd(0xF6, datas, 10, str);
            // working and lampOpen follow the command that was sent, not a device reply.
            this.working = cmd == 1;
            lampOpen = cmd == 1;
        }

        public override void Zero()
        {
            send.SendCmd(0xF5, new byte[0], 1, "调零");
        }

        /// <summary>
        /// The payload is 13 bytes: an order byte (0 to start, 1 to stop), then begin, end and step
        /// as big-endian floats. It is sent with command 0xF8 in both cases.
        /// </summary>
        public override void ScanBlank(bool start, float begin, float end, float step)
        {
            base.ScanBlank(start, begin, end, step);
            byte order = start ? (byte)0x00 : (byte)0x01;
            byte[] beginByte = BitConverter.GetBytes(begin);
            Array.Resize<byte>(ref beginByte, 4);
            Array.Reverse(beginByte, 0, beginByte.Length);
            byte[] endByte = BitConverter.GetBytes(end);
            Array.Resize<byte>(ref endByte, 4);
            Array.Reverse(endByte, 0, endByte.Length);
            byte[] stepByte = BitConverter.GetBytes(step);
            Array.Resize<byte>(ref stepByte, 4);
            Array.Reverse(stepByte, 0, stepByte.Length);
            byte[] waveAbsPars = CommUtil.append(new byte[] { order }, beginByte);
            waveAbsPars = CommUtil.append(waveAbsPars, endByte);
            waveAbsPars = CommUtil.append(waveAbsPars, stepByte);
            if (!start)
                send.SendCmd(0xF8,
                    waveAbsPars,
                    14,
                    "停止吸光度空白扫描:begin=" + begin + ",end=" + end + ",step=" + step);
            else
            {
                // Starting clears the previously collected blank points, so the new scan fills
                // from empty.
                scanBlanks = new ProgWaveRow[0];
                send.SendCmd(0xF8,
                    waveAbsPars,
                    14,
                    "开始吸光度空白扫描:begin=" + begin + ",end=" + end + ",step=" + step);
            }
            // Test mode simulates scanNum points at begin + i*step, with values from 400 up to
            // 410. For example, begin 200 and step 2 give wavelengths 200, 202, 204 and so on.
            if (test && start)
            {
                for (int i = 0; i < scanNum; i++)
                {
                    float val = (float)(new Random().NextDouble() * 10 + 400);
                    ParseScanWave(begin + (i * step), val);
                    log.Debug("test:空白扫描值" + val);
                }
            }
        }

        /// <summary>
        /// light selects the absorbance scan (0xF8) or the power scan (0xF0). Both use the same
        /// 13-byte payload as ScanBlank, and unlike ScanBlank this method does not reset
        /// scanBlanks.
        /// </summary>
        public override void ScanWave(bool light, bool start, float begin, float end, float step)
        {
            base.ScanWave(light, start, begin, end, step);
            byte order = start ? (byte)0x00 : (byte)0x01;
            byte[] beginByte = BitConverter.GetBytes(begin);
            Array.Resize<byte>(ref beginByte, 4);
            Array.Reverse(beginByte, 0, beginByte.Length);
            byte[] endByte = BitConverter.GetBytes(end);
            Array.Resize<byte>(ref endByte, 4);
            Array.Reverse(endByte, 0, endByte.Length);
            byte[] stepByte = BitConverter.GetBytes(step);
            Array.Resize<byte>(ref stepByte, 4);
            Array.Reverse(stepByte, 0, stepByte.Length);
            byte[] waveAbsPars = CommUtil.append(new byte[] { order }, beginByte);
            waveAbsPars = CommUtil.append(waveAbsPars, endByte);
            waveAbsPars = CommUtil.append(waveAbsPars, stepByte);
            if (light)
                send.SendCmd(0xF8, 
                    waveAbsPars,
                    14,
                    (start?"开始":"结束") + "波长扫描(AU):begin=" + begin + ",end=" + end + ",step=" + step);
            else
                send.SendCmd(0xF0, 
                    waveAbsPars,
                    14,
                    (start ? "开始" : "结束") + "波长扫描(POWER):begin=" + begin + ",end=" + end + ",step=" + step);

            if (test && start)
            {
                for (int i = 0; i < scanNum; i++)
                {
                    float val = (float)(new Random().NextDouble() * 10 + 400);
                    ParseScanWave(begin + (i * step), val);
                    log.Debug("test:波长扫描值" + val);
                }
            }
        }

        public override void validateWave(float wave)
        {
            // Throws for any wavelength outside DtcrData.minWave to DtcrData.maxWave; values in
            // range return silently.
            if (wave < DtcrData.minWave || wave > DtcrData.maxWave)
                throw new Exception(strs.Error_CheckDtcrWave + "190nm-700nm");
        }

        public override void validateTime(float time)
        {
            // Times from 0 to 600 inclusive pass.
            if (time < 0 || time > 600)
                throw new Exception(strs.Error_CheckTime + "<= 600min");
        }

        public override void validateWaveScan(float begin, float end, float step)
        {
            // Accepts begin and end from 190 to 720 with begin not above end; a negative step is
            // rejected.
            if (begin < 190 || end < 190 || begin > 720 || end > 720 || step < 0 || begin > end)
                throw new Exception(strs.Error_DataNotReasonable);
        }

        /// <summary>
        /// Returns true only when the stored blank points match the requested scan. The first point
        /// must equal begin, the last must lie within one step below end, and the count must equal
        /// (end-begin)/step+1. For example, begin 200, end 210 and step 2 need 6 points, from 200
        /// to 210.
        /// </summary>
        public override bool checkScanBlank(float begin, float end, float step)
        {
            validateWaveScan(begin, end, step);
            if (scanBlanks != null && scanBlanks.Length > 0)
            {
                if (scanBlanks[0].wave != begin)
                    return false;
                else if (scanBlanks[scanBlanks.Length - 1].wave + step <= end ||
                    scanBlanks[scanBlanks.Length - 1].wave > end)
                    return false;
                else if ((int)((end - begin) / step) + 1 != scanBlanks.Length)
                    return false;
                else return true;
            }
            else
            {
                // With no blank points yet, fills scanBlanks with placeholder rows of value 0
                // spaced by step, then returns false.
                scanBlanks = new ProgWaveRow[(int)((end - begin) / 2)];
                for (int v = 0; v < scanBlanks.Length; v++)
                {
                    scanBlanks[v] = new ProgWaveRow(begin + v * step, 0);
                }
                return false;
            }
        }

        public override string resolveData(byte[] datas)
        {
            // Any exception from a parser, such as one from a frame too short to index, is logged
            // and its message returned as the result text instead of propagating.
            try
            {
                Byte classByte = datas[0];
                switch (classByte)
                {
                    case 0xC0:
                    case 0xE0:
                        // Signal frames are dropped while channel 0 is not in use.
                        if (!channels[0].IsInsUsing)//通道未设置，直接返回
                            return "通道未配置，不解析采集数据";
                        return resolveMau(datas);
                    case 0xF2:
                        return resolveWave(datas);
                    case 0xF0:
                    case 0xF8://波长扫描
                        return resolveWaveScan(datas);
                    default:
                        return "无法解析";
                }
            }
            catch (Exception ex)
            {
                log.Error(ex.Message);
                log.Error(ex.StackTrace);
                return ex.Message;
            }
        }

        private string resolveMau(byte[] datas)
        {
            Byte classByte = datas[0];

            // An 0xE0 frame is queued on channel 0's keyQueue unless it is exactly four bytes of
            // 0xE0; it is then parsed as a signal like 0xC0.
            if (classByte == 0xE0 &&
                    !(datas.Length == 4 && datas[1] == 0xE0 &&
                    datas[2] == 0xE0 && datas[3] == 0xE0))
                channels[0].keyQueue.Enqueue(classByte);
            // Bytes 1 to 3 hold a 23-bit magnitude, with the sign in the top bit of byte 1, scaled
            // by 1000. For example, 0x80 0x03 0xE8 gives -1000/1000 = -1.0.
            int isnegative = 1;
            if ((datas[1] & 0x80) > 0)//信号是负数
            {
                isnegative = -1;
            }
            float rtn = (((datas[1] & 0x7f) * 65536) + datas[2] * 256 + datas[3]);
            rtn = rtn / 1000;//电信号乘了1000,所以需要除回来
            float val = rtn * isnegative;
            ParseMau(channels[0], val);
            // The displayed figure subtracts the channel's zero and blank offsets from the raw
            // value.
            return "通道[" + channels[0].Name + "] 采集信号:" + val + " 零点:" + channels[0].zero_mAu
                + " 空白:" + channels[0].blank_mAu + " 显示:" + (val - channels[0].zero_mAu - channels[0].blank_mAu);
        }

        private string resolveWave(byte[] datas)
        {
            
            // Bytes 1 to 4 are a big-endian float, reversed for BitConverter on a little-endian
            // host. The result overwrites the cached wave that Wave compares against.
            byte[] rtnbyte = CommUtil.sub(datas, 1, 4);
            Array.Reverse(rtnbyte, 0, rtnbyte.Length);
            float rtn = BitConverter.ToSingle(rtnbyte, 0);
            this.wave = rtn;
            return "解析到波长"+rtn;
        }

        private string resolveWaveScan(byte[] datas)
        {
            // Scan frames carry two big-endian floats: the wavelength in bytes 1 to 4 and the
            // value in bytes 5 to 8. Both are passed on to ParseScanWave.
            byte[] rtnbyte = CommUtil.sub(datas, 1, 4);
            byte[] valbyte = CommUtil.sub(datas, 5, 4);
            Array.Reverse(rtnbyte, 0, rtnbyte.Length);
            Array.Reverse(valbyte, 0, valbyte.Length);
            float rtn = BitConverter.ToSingle(rtnbyte, 0);
            float val = BitConverter.ToSingle(valbyte, 0);
            ParseScanWave(rtn, val);
            return "波长扫描：波长=" + rtn + " 值=" + val;
        }

        private static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
