/*
 * Defines a work-site controller whose Sample and Analy calls are forwarded to its owning
 * WorkSitePage, plus zero-point handling that averages signal samples into a channel's zero_mAu
 * before parsing. The N2000 variant decodes 4-byte signal frames and optional trigger frames from
 * the board and routes each to channel 0 or 1. After Zero, it collects four samples per channel to
 * set the zero point. A test timer can push random values through ParseMau and log the result.
 */
using System;
using System.Windows.Forms;
using GeneralCtrls;
using HardCtrl;
using System.Reflection;
using log4net;

namespace DalroLor
{
    public class WorkSite : CtrlP
    {
        /// <summary>
        /// Number of random test values per channel on each test tick; -1 in the base class means
        /// none, and the N2000 sets 40.
        /// </summary>
        public int freq = -1;
        public Channel[] channels;
        #region 构造器
        public WorkSite(Hard hard, string name, byte hwc, Com com, Resolve resolve)
            : base(hard, name, hwc, com, resolve)
        {
        }
        #endregion
        #region 零点相关
        protected int[] zeroNum;//采数个数
        protected float[,] zeromAu;
        /// <summary>
        /// 零点信号（零点设置回调时赋值）
        /// </summary>
        protected float?[] zero;

        /// <summary>
        /// Starts the one-second timer only when test is set; each call creates another timer.
        /// </summary>
        public void StartMauTest()
        {
            if (test)
            {
                mauTestTmr = new Timer();
                mauTestTmr.Interval = 1000;
                mauTestTmr.Tick += new EventHandler(mauTestTmr_Tick);
                mauTestTmr.Enabled = true;
            }
        }

        private void mauTestTmr_Tick(object sender, EventArgs e)
        {
            // The tick is skipped unless channels exist, the port is open and the instrument is in
            // use; test values are uniform in 0 to 10.
            if (channels == null || !com.IsOpen || !IsInsUsing) return;
            for (int i = 0; i < channels.Length; i++)
            {
                for (int j = 0; j < freq; j++) log.Debug("test:" + ParseMau(channels[i], (float)new Random().NextDouble() * 10));
            }
        }

        Timer mauTestTmr;

        public override void Sample(bool start)
        {
            (this.CtrlPage as WorkSitePage).Sample(start);
        }

        public override void Analy(bool start)
        {
            (this.CtrlPage as WorkSitePage).Analy(start);
        }

        public virtual void SetFreq(int freq) { }

        public virtual void ViewIps(int? level) { }
        public virtual void SetIps(System.Collections.Generic.List<string> ips) { }

        /// <summary>
        /// 开始校零
        /// </summary>
        public virtual void Zero() { }

        /// <summary>
        /// 检测零点
        /// </summary>
        /// <param name="value">原始值</param>
        protected string ParseMau(Channel channel, float value)
        {
            // Each call stores the signal in the first empty zero slot, and the call after all
            // slots are filled averages them. With three slots, calls 1 to 3 fill slots 0 to 2;
            // call 4 sets zero_mAu to their mean and clears zero, and its own value is parsed but
            // not averaged.
            if (zero != null && zero.Length > 0)
            {
                int i = 0;
                for (i = 0; i < zero.Length; i++)
                {
                    if (!zero[i].HasValue)
                    {
                        zero[i] = value;
                        break;
                    }
                }

                if (i >= zero.Length)
                {
                    float zeroValue = 0;
                    for (int j = 0; j < zero.Length; j++) zeroValue += zero[j].Value;
                    zeroValue /= zero.Length;
                    channel.zero_mAu = zeroValue;
                    zero = null;//恢复判定基线
                }
            }
            // Parse runs on every call, so the signal is shown whether or not zeroing is in
            // progress.
            channel.chnlUnit = "mAu";
            channel.Parse(value);
            return "通道" + channel.Name + " 采集信号:" + value + " 零点:" + channel.zero_mAu + " 显示:" + channel.lst_mAu;
        }

        private static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion

    }

    public class WorkSiteN2000 : WorkSite
    {
        #region 构造器
        public WorkSiteN2000(Hard hard, string name, byte hwc, Com com, Resolve resolve)
            : base(hard, name, hwc, com, resolve)
        {
            freq = 40;
        }
        #endregion
        #region 零点相关
        long count = 0;

        public override void Zero()
        {
            // Requests four samples for each of two channels; resolveMau counts these down.
            zeroNum = new int[] { 4, 4 };
            zeromAu = new float[2, 4];
        }
        #endregion

        #region 解析主板数据
        public override string resolveData(byte[] datas)
        {
            string info = "";

            try
            {
                // Frames are ignored while neither channel is in use.
                if (!channels[0].IsInsUsing && !channels[1].IsInsUsing)
                    return "通道未配置，不解析采集数据";

                // A 4-byte frame is a signal only, and 8 bytes is a signal followed by a trigger;
                // any other length returns an empty string.
                if (datas.Length == 4)
                {
                    info = resolveMau(datas);
                }
                else if (datas.Length == 8)
                {
                    info = resolveMau(CommUtil.sub(datas, 0, 4));
                    info += resolveExtCtrl(CommUtil.sub(datas, 4, 4));
                }
            }
            catch (Exception e)
            {
                log.Error(e.Message);
                log.Error(e.StackTrace);
            }
            return info;
        }

        private string resolveMau(byte[] datas)
        {
            string info = "";
            // The last three bytes are packed 7 bits apart into a two's-complement count; bytes c0
            // 00 00 10 give 16, i.e. 0.04544 mAu.
            long value = (datas[1] << 14) + (datas[2] << 7) + datas[3];

            // Bit 19 is the sign, and setting the upper bits makes the int cast negative: 0x80000
            // becomes -524288, about -1488.98 mAu.
            if ((value & 0x080000) > 0)
            {
                value |= 0xfff80000;
            }
            float mau = (int)value * 0.00284f;

            info = "采集信号：" + mau + "mAu";



            int i = 0;
            // Header 0xc1 selects channel 1; 0xc0 and any other header use channel 0.
            if (datas[0] == 0xc0) i = 0;
            else if (datas[0] == 0xc1) i = 1;

            if (zeroNum!=null && zeroNum[i] > 0)
            {
                if (zeroNum[i] > 0)
                {
                    // Samples fill the columns from the last one backwards. When the count reaches
                    // zero, the mean of all four becomes the channel zero, and collection stops
                    // until Zero is called again.
                    zeromAu[i, zeroNum[i] - 1] = mau;
                    zeroNum[i]--;
                }

                if (zeroNum[i] == 0)//求零点
                {
                    float zeroValue = 0;
                    for (int j = 0; j < zeromAu.GetLength(1); j++)
                    {
                        zeroValue += zeromAu[i, j];
                    }
                    zeroValue /= zeromAu.GetLength(1);
                    channels[i].zero_mAu = zeroValue;
                }
            }

            channels[i].Parse(mau);

            return info;
        }


        private string resolveExtCtrl(byte[] datas)
        {
            string info = "";
            // Trigger headers 0xe0 and 0xe1 queue the header byte for channel 0 or 1; any other
            // byte adds nothing.
            if (datas[0] == 0xe0)
            {
                channels[0].keyQueue.Enqueue(datas[0]);
                info += " 通道0触发信号";
            }
            else if (datas[0] == 0xe1)
            {
                channels[1].keyQueue.Enqueue(datas[0]);
                info += " 通道1触发信号";
            }
            return info;
        }
#endregion

        private static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
