/*
 * Splits a byte stream into frames that begin with 0xC0 or 0xC1 and passes each finished frame to
 * a controller. A frame is closed only when the next start byte arrives. dataReceived then runs
 * the buffered bytes through checkS and resolve, which finds and caches the first in-use
 * controller using this resolver. The buffer and byte counter persist across calls, so a frame may
 * span several reads.
 */
using System;
using System.Reflection;
using log4net;
using System.Windows.Forms;

using GeneralCtrls;

namespace DalroLor
{
    /// <summary>
    /// 老的，可能被取代
    /// </summary>
    class ResolveN2000 : Resolve
    {

        private static ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        private bool isStart = false;
        private int receivedNum = 0;//传指来的byte[]的长度
        private byte[] validDatas = new byte[4];
        private CtrlP resoCtrl = null;//解析所产生的Ctrl
        private long count = 0;
        private int sec = System.DateTime.Now.Second;//记录时间
        private int dd = 0;//通过比较时间与总数，来检查串口接受到数据是否有误

        public ResolveN2000()
        {
            
        }
        /// <summary>
        /// 全的构造函数
        /// </summary>
        /// <param name="ctrlPs">控制器控件数组</param>
        public ResolveN2000(CtrlP[] ctrlPs) : base(ctrlPs) { }

        /// <summary>
        /// 双向
        /// </summary>
        /// <param name="cmd"></param>
        /// <returns></returns>
        public override bool dataReceived(Cmd cmd)
        {
            try
            {
                byte[] cp = cmd.cmd;
                for (int i = 0; i < cp.Length; i++)
                {
                    byte b = cp[i];
                    receivedNum++;
                    if (b == 0xC0 || b == 0xC1)//开始
                    {
                        // A start byte flushes whatever was counted since the last start. Bytes
                        // received before the first start byte also count, so they cause an
                        // all-zero four-byte buffer to be flushed, which resolve does not pass on.
                        if (receivedNum > 1)//两种情况，外挂控制器可能多次收到此标记
                        {
                            if (checkS(validDatas))
                            {
                                resolve(validDatas);
                            }
                            else
                                log.Error("无效数据，校验码不正确:" + Util.getBytesToX2Str(cp, true));
                            isStart = false;
                        }
                            // A new four-byte buffer is begun, and the start byte becomes byte 1
                            // of it.
                            validDatas = new byte[4];
                            receivedNum = 1;
                        isStart = true;
                       
                    }
                    if (isStart)
                    {
                        // The fifth byte grows the buffer to eight, and Array.Resize keeps the
                        // bytes already stored. A ninth byte indexes past the end and throws
                        // IndexOutOfRangeException, which is caught below and abandons the rest of
                        // that read. Shorter frames keep zero bytes in their unused slots.
                        if (receivedNum > 4)
                            Array.Resize<byte>(ref validDatas, 8);
                        validDatas[receivedNum - 1] = b;
                        
                    }


                }
            }
            catch (Exception ex)
            {
				log.Error(ex.Message);
				log.Error(ex.StackTrace);
            }
            // Returns true in every case, including after an exception.
            return true;
        }

        private void resolve(byte[] datas)
        {
            string strLog = "";
            try
            {
                if (resoCtrl == null)
                {
                    for (int i = 0; i < ctrlPs.Length; i++)
                    {
                        if (ctrlPs[i].IsInsUsing && ctrlPs[i].resolve == this)
                        {
                            resoCtrl = ctrlPs[i];
                            break;
                        }
                    }
                }
                if (resoCtrl == null || !resoCtrl.IsInsUsing) 
                    return;

                // Only frames whose first byte is 0xC0 or 0xC1 reach resolveData; other frames are
                // only logged.
                switch (datas[0])
                {
                    case 0xc0:
                    case 0xc1:
                        strLog = resoCtrl.resolveData(datas);
                        break;
                    default:
                       
                        break;
                }
                if(resLog)
                log.Debug("解析数据：[" + resoCtrl.hwc.ToString("X2") + "][" + resoCtrl.com.Name +"]【解析】:" + Util.getBytesToX2Str(datas, true) + " " + strLog);
            }
            catch (Exception ex)
            {

				log.Error(ex.Message);
				log.Error(ex.StackTrace);
            }
        
        }

        /// <summary>
        /// 检验数据是否对
        /// </summary>
        /// <param name="datas"></param>
        /// <returns></returns>
        private bool checkS(byte[] datas)
        {
            // Returns true for any input, so every flushed frame goes on to resolve.
            return true;
        }

    }
}
