/*
 * Sends detector-frequency and network-parameter commands through a SendWeb bound to this
 * instance, and decodes reply frames chosen by their first byte. Concentration frames are split
 * into per-detector blocks, and their samples go to the channel registered for that detector type.
 * After Zero, the next four samples of each channel are averaged into its zero offset. Network
 * replies are shown as dotted addresses, pushed to the WorkSitePage, and their seventh address is
 * kept for SetIps, so a query reply must arrive before SetIps. Start/stop replies are queued on
 * the matching channel, using the type-to-channel map built by earlier concentration frames.
 */
using HardCtrl;
using GeneralCtrls;
using log4net;
using System;
using System.Collections.Generic;

namespace DalroLor
{
    public class WorkSiteWeb : WorkSite
    {
        // 发送命令码
        private const byte CmdDtcrQuery = 13;
        private const byte CmdDtcrSet = 14;
        private const byte CmdWebParamQuery = 48;
        private const byte CmdWebParamSet = 49;

        private SendWeb sendWeb;
        /// <summary>
        /// One detector block of a concentration frame, decoded in place from the front of a shared
        /// byte buffer.
        /// </summary>
        private class DtcrInfo
        {
            public byte type;
            public bool polarity;
            public byte range;
            public byte freq;
            public float[] vs;
            public DtcrInfo()
            {

            }
            /// <summary>
            /// Reads four header bytes and then freq*10 four-byte samples, so freq 20 takes 4 +
            /// 200*4 = 804 bytes; too short a buffer throws IndexOutOfRangeException.
            /// </summary>
            public void set(ref byte[] datas)
            {
                int i = 0;

                // 检测器类型
                type = datas[i++];

                // 检测器电压极性
                polarity = (datas[i++] == 0) ? true : false;

                // 量程
                range = datas[i++];

                // 采样频率
                freq = datas[i++];

                double[] fs = null;

                // 采样点数= 采样频*10
                int n = freq * 10;

                // 依次转化为浮点数
                System.Array.Resize(ref fs, n);
                for (int j = 0; j < n; j++)
                {
                    byte b_high = datas[i++];
                    byte mid_high = datas[i++];
                    byte mid_low = datas[i++];
                    byte b_low = datas[i++];

                    // Each sample is sign-magnitude decimal: bit 4 of the first byte is the sign,
                    // its low 3 bits the integer part, then six nibbles are decimal digits; 0x12
                    // 0x34 0x56 0x78 gives -2.345678.
                    bool negative = GetBit(b_high, 4);

                    byte integer = (byte)(b_high & 0x07);
                    byte point_first = (byte)((mid_high & 0xf0) >> 4);
                    byte point_second = (byte)(mid_high & 0x0f);
                    byte point_three = (byte)((mid_low & 0xf0) >> 4);
                    byte point_fourt = (byte)(mid_low & 0x0f);
                    byte point_five = (byte)((b_low & 0xf0) >> 4);
                    byte point_six = (byte)(b_low & 0x0f);
                    fs[j] = integer + point_first * 0.1f + point_second * 0.01f
                        + point_three * 0.001f + point_fourt * 0.0001f
                        + point_five * 0.00001f + point_six * 0.000001f;
                    if (negative)
                        fs[j] = -fs[j];
                }
                // Values are scaled by 1000, so the sample above is stored as -2345.678.
                System.Array.Resize(ref vs, fs.Length);
                for (int j = 0; j < vs.Length; j++)
                    vs[j] = Convert.ToSingle(fs[j] * 1000);

                // The caller's buffer is replaced by the unread rest, so the next call on the same
                // buffer starts at the next detector block.
                datas = CommUtil.sub(datas, i, datas.Length - i);

            }
            private bool GetBit(byte b, int index)
            {
                return (b & (1 << index)) > 0;
            }
        }
        /// <summary>
        /// Seventh address from the last network reply; SetIps sends it back unchanged, and it
        /// stays null until such a reply has arrived.
        /// </summary>
        private string unKnownIP;
        public WorkSiteWeb(Hard hard, string name, byte hwc, GeneralCtrls.Com com, Resolve resolve) :
            base(hard, name, hwc, com,resolve)
        {
            sendWeb = new SendWeb(this);
            // Default of 20, which SetFreq would send as 2.
            freq = 20;
        }

        public override void SetFreq(int freq)
        {
            this.freq = freq;
            // Frequency goes out in tens, so 20 becomes 2 and 25 becomes 2 as well; it fills two
            // slots of the payload.
            byte fq = (byte)(freq / 10);

            // 设置检测器代码
            sendWeb.SendCmd(CmdDtcrSet, new byte[]
            {0x02,0x40,0x00,(byte)9, fq, 0x50,0x00, 0x00,fq},
                "检测器参数设置,频率=" + freq);
            foreach (Channel channel in channels)
                channel.SetFreq(freq);
        }

        public override void ViewIps(int? level)
        {
            sendWeb.SendCmd(CmdWebParamQuery, new byte[0], "查询网络参数");
            sendWeb.SendCmd(CmdDtcrQuery, new byte[0], "查询检测器参数设置");
        }

        public override void SetIps(List<string> ips)
        {
            // Exactly six addresses are required; the stored seventh is then appended to the
            // caller's list, so passing the same list again fails this check.
            if (ips.Count != 6)
                throw new Exception("必须设置6个参数");

            ips.Add(this.unKnownIP);
            byte[] cmdDatas = new byte[0];
            string strIps = "";
            for (int j = 0; j < ips.Count; j++)
            {
                strIps += ips[j] + " ";
                byte[] bs = new byte[4];
                string[] s = ips[j].Split('.');
                for (int i = 0; i < s.Length; i++)
                {
                    // Each dot-separated part is parsed as a decimal byte; missing octets stay 0,
                    // more than four parts or values over 255 throw.
                    bs[i] = Convert.ToByte(s[i], 10);
                }
                cmdDatas = CommUtil.append(cmdDatas, bs);
            }
            
            sendWeb.SendCmd(CmdWebParamSet, cmdDatas,
                "设置网络参数（本机IP、掩码、网关、本地处理、主管、上级、未知）" + strIps);
        }

        // 归零处理
        public override void Zero()
        {
            // Arms zeroing: the next four samples of each of the two channels are collected, then
            // averaged into that channel's zero_mAu.
            zeroNum = new int[] { 4, 4 };
            zeromAu = new float[2, 4];
        }

        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Maps channel index to detector type; 0 marks a free slot, and slots fill in the order
        /// types first appear.
        /// </summary>
        private byte[] dctrChnlNos = new byte[2];
        /// <summary>
        /// Running sample count over all frames, appended to each channel's log text.
        /// </summary>
        private long count = 0;

        public override string resolveData(byte[] datas)
        {
            string msg = "";

            try
            {
                // Concentration and network replies are passed on without their command byte,
                // while start/stop replies keep it.
                switch (datas[0])
                {
                    case (byte)CmdDefs.CyfxDataReq:
                        log.Debug(GeneralCtrls.CommUtil.
                            getBytesToX2Str(datas, true));
                        break;
                    case (byte)CmdDefs.CyfxDataReq1:
                        log.Debug(GeneralCtrls.CommUtil.
                            getBytesToX2Str(datas, true));
                        break;
                    case (byte)CmdDefs.CyfxDataReq2: // 粉尘浓度数据
                        msg = resolveMau(CommUtil.sub(datas, 1, datas.Length - 1));
                        break;
                    case (byte)CmdDefs.WebParamQuery:
                        msg = resolveWebParam(CommUtil.sub(datas, 1, datas.Length - 1));
                        break;
                    case (byte)CmdDefs.WebParamSet:
                        msg = resolveWebParam(CommUtil.sub(datas, 1, datas.Length - 1));
                        break;
                    case (byte)CmdDefs.StartChnl:
                        msg = resolveExtCtrl(datas);
                        break;
                    case (byte)CmdDefs.StopChnl:
                        msg = resolveExtCtrl(datas);
                        break;
                }
            }
            catch (Exception ex)
            {
                // Any parse failure is logged, and an empty message is returned.
                log.Error(ex.Message);
                log.Error(ex.StackTrace);
            }
            return msg;
        }
        // 解析浓度数据
        private string resolveMau(byte[] datas)
        {
            // 光源器工作电压
            byte lightVoltage = datas[12];

            // 光电流
            byte opticalCurrent = datas[13];

            // 光路切换时间
            byte lightChange = datas[14];

            // 拉曼采样频率
            byte lamanFreq = datas[15];

            // 测量频率
            byte msussFreq = datas[16];

            byte byte17 = datas[17];

            // 检测器个数
            byte dtcrNum = datas[18];
            DtcrInfo[] dtcrs = new DtcrInfo[dtcrNum];
            string msg = "";
            // Detector blocks start at offset 19 and are consumed one after another by
            // DtcrInfo.set.
            byte[] ds = CommUtil.sub(datas, 19, datas.Length - 19);

            msg += "<" + dtcrs.Length + ">";
            for (int i = 0; i < dtcrs.Length; i++)
            {
                dtcrs[i] = new DtcrInfo();
                dtcrs[i].set(ref ds);

                float v = 0;
                for (int j = 0; j < dctrChnlNos.Length; j++)
                {
                    // 检测器类型不在检测器缓存中时登记到空位
                    if (Array.IndexOf(dctrChnlNos, dtcrs[i].type) < 0 && dctrChnlNos[j] == 0)
                    {
                        dctrChnlNos[j] = dtcrs[i].type;
                        log.Debug("通道" + j + " " + dctrChnlNos[j]);
                    }
                    // Only the first channel mapped to this type that is in use receives the
                    // samples; the break stops the search there.
                    if (dctrChnlNos[j] == dtcrs[i].type && channels[j].IsInsUsing)
                    {
                        msg += " 通道" + j + " 检测器类型:" + dtcrs[i].type + " ";
                        float[] fs = dtcrs[i].vs;
                        for (int k = 0; k < fs.Length; k++)
                        {
                             channels[j].Parse(fs[k]);
                            msg += fs[k] + ",";
                            v = fs[k];
                            count++;
                            // zeroNum is null until Zero is called, so no zeroing happens before
                            // then.
                            if (zeroNum != null && zeroNum[j] > 0)
                            {
                                if (zeroNum[j] > 0)
                                {
                                    // Samples fill the slots from index 3 down to 0 as the counter
                                    // counts down.
                                    zeromAu[j, zeroNum[j] - 1] = fs[k];
                                    zeroNum[j]--;
                                }
                                if (zeroNum[j] == 0)
                                {
                                    float ave =0;
                                    for (int kk = 0; kk < zeromAu.GetLength(1); kk++)
                                    {
                                        ave += zeromAu[j, kk];
                                    }
                                    // With samples 10, 12, 14 and 16 the offset is 52 / 4 = 13.
                                    ave = ave / zeromAu.GetLength(1);
                                    channels[j].zero_mAu = ave;
                                }
                            }
                        }
                        msg = msg + "(" + count + ")";
                        break;
                    }
                }
            }
            return msg;
        }
        private string resolveWebParam(byte[] datas)
        {
            string msg = "网络参数（本机IP、掩码、网关、本地处理、主管、上级、未知） ";
            string ips = "";
            for (int j = 0; j < datas.Length; j++)
            {
                // Every fourth byte closes an address with '|', so 28 bytes give seven addresses
                // plus a trailing empty element after the split.
                if ((j + 1) % 4 == 0)
                {
                    msg +=  datas[j] + "|";
                    ips += datas[j] + "|";
                }
                else
                {
                    msg += datas[j] + ".";
                    ips += datas[j] + ".";
                }
            }
            string[] ss=ips.Split('|');
            // Index 6 is the seventh address; it is kept only when the reply held more than six
            // groups.
            if(ss.Length>6) unKnownIP=ss[6];
            (CtrlPage as WorkSitePage).updateIps(ss);
            return msg;
        }

        

        // 检测机控制应答
        private string resolveExtCtrl(byte[] datas)
        {
            string msg = "";
            byte cmd = datas[0];
            // 0x96 marks a start reply; any other code is treated as a stop reply.
            if (datas[0] == 0x96)
                msg = "启动指定通道分析应答 检测器通道号:";
            else
                msg = "指定通道分析停止应答 检测器通道号:";
            for (int j = 0; j < dctrChnlNos.Length; j++)
            {
                // datas[1] is compared against detector types, so the command byte is queued only
                // on an in-use channel already registered by a concentration frame.
                if (dctrChnlNos[j] == datas[1] && channels[j].IsInsUsing)
                    channels[j].keyQueue.Enqueue(cmd);
            }

            return msg + datas[1];
        }
    }
}
