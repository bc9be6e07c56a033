/*
 * Two-channel work station that, after a zero request, averages each channel's first readings into
 * its zero offset and forwards every reading to the channel.
 */
using GeneralCtrls;
using HardCtrl;

namespace DalroLor
{
    #region 视光度计 2010
    /// <summary>
    /// 视光度计 2010 ，含双通道
    /// </summary>
    public class WorkSiteVI2010 : WorkSite
    {
        static log4net.ILog log = log4net.LogManager.GetLogger(
                        System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// device作业站构造
        /// </summary>
        public WorkSiteVI2010(Hard hard, string name, byte hwc, Com com, Resolve resolve)
            : base(hard, name, hwc, com, resolve)
        {
            freq = 90;
        }

        public override void Zero()
        {
            // Zeroing collects 4 readings for each of the 2 channels.
            zeroNum = new int[] { 4, 4 };
            zeromAu = new float[2, 4];
        }

        public void ParseMau(byte chnlN, float mAu)
        {
            // While a channel still awaits zero samples, each reading fills the slot at the
            // remaining count minus one. At 0 the four are averaged, e.g. 1, 2, 3 and 4 give 2.5.
            // Before Zero runs, zeroNum is null and no zeroing happens; Parse gets every reading.
            if (zeroNum != null && zeroNum[chnlN] > 0)
            {
                if (zeroNum[chnlN] > 0)
                {
                    zeromAu[chnlN, zeroNum[chnlN] - 1] = mAu;
                    zeroNum[chnlN]--;
                }

                if (zeroNum[chnlN] == 0)
                {
                    float mu = 0;
                    for (int i = 0; i < zeromAu.GetLength(1); i++)
                    {
                        mu += zeromAu[chnlN, i];
                    }
                    mu /= zeromAu.GetLength(1);
                    channels[chnlN].zero_mAu = mu;
                }
            }

            channels[chnlN].Parse(mAu);
        }

        public void ParseExtCtrl(byte chnlN)
        {
            channels[chnlN].keyQueue.Enqueue(chnlN);
        }
    }
    #endregion
}
