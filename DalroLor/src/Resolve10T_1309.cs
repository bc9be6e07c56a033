/*
 * Splits a byte stream from the device into fixed-length frames and hands each one to the
 * controller that uses this parser. dataReceived keeps its queue and flags between calls, so a
 * frame may span several Cmd objects, and the header byte sets the frame length. resolve finds and
 * caches the controller, passes it the frame and writes a hex debug log.
 */
using System;
using System.Collections.Generic;
using GeneralCtrls;
using HardCtrl;
using ZedGraph;
using System.Collections;
using System.Windows.Forms;
using System.Drawing.Imaging;

namespace DalroLor
{
    #region 视光光度计命令解析
    /// <summary>
    /// 视光光度计 命令解析库 2010
    /// </summary>
    public class Resolve10T_1309 : Resolve
    {
        static log4net.ILog log = log4net.LogManager.GetLogger(
                                System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Holds the frame being collected; isStart is set by a header byte and isEnd once dataLen
        /// bytes are held.
        /// </summary>
        private Queue<byte> queue = new Queue<byte>();
        bool isStart = false, isEnd = false;
        int dataLen = 0;

        /// <summary>
        /// Controller cache, indexed by the slot resolve picks and filled on the first match.
        /// </summary>
        CtrlP[] resCtrls = new CtrlP[2];

        public Resolve10T_1309(CtrlP[] ctrlPs) : base(ctrlPs) { }

        public Resolve10T_1309() { }

        public override bool dataReceived(Cmd cmd)
        {

            try
            {
                byte[] b = cmd.cmd;
                foreach (byte v in b)
                {
                    // A header counts only when no frame is in progress. 0xC0 or 0xE0 starts a
                    // 4-byte frame, 0xF0 or 0xF8 a 9-byte one and 0xF2 a 10-byte one, header
                    // included. Bytes before any header are dropped.
                    if (queue.Count == 0)
                    {
                        if (v == 0xC0 || v == 0xE0)
                        {
                            dataLen = 4;
                            isStart = true;
                        }
                        else if (v == 0xF0 || v == 0xF8)
                        {
                            dataLen = 9;
                            isStart = true;
                        }
                        else if (v == 0xF2)
                        {
                            dataLen = 10;
                            isStart = true;
                        }
                    }
                    if (isStart)
                    {
                        if (queue.Count < dataLen) queue.Enqueue(v);

                        if (queue.Count >= dataLen)
                        {
                            isEnd = true;
                        }
                    }
                    // A full frame is resolved and the state reset, so the next byte must again be
                    // a header; later bytes in the same Cmd start the next frame.
                    if (isEnd)
                    {
                        resolve(queue.ToArray());

                        queue.Clear();

                        isStart = false;
                        isEnd = false;
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                // On an exception the error is logged and false returned; the queue keeps what it
                // held.
                log.Error(e.Message);
                log.Error(e.StackTrace);
                return false;
            }
        }

        private void resolve(byte[] buff)
        {
            bool showLog = true;
            string info = "";
            try
            {
                int cs = 0;     // 远程控制与光度计板相连，光度计上无远程控制板
                // Every header the framer accepts selects slot 1; 0xC0 frames are also kept out of
                // the log when filterrLog is set.
                switch (buff[0])
                {
                    case 0xC0:
                        showLog = !filterrLog;
                        cs = 1;
                        break;
                    case 0xE0: 
                        cs = 1;
                        break;
                    case 0xF0:
                        cs = 1;
                        break;
                    case 0xF8:
                        cs = 1;
                        break;
                    case 0xF2:
                        cs = 1;
                        break;
                    default:
                        cs = 0;
                        break;
                }

                // Caches the first controller that is in use and has this object as its resolve;
                // the search repeats on later frames until one is found.
                if (resCtrls[cs] == null)
                {
                    for (int i = 0; i < ctrlPs.Length; i++)
                    {
                        if (ctrlPs[i].IsInsUsing
                            && ctrlPs[i].resolve == this) // 找到 光度计控制器
                        {
                            resCtrls[cs] = ctrlPs[i];
                            break;
                        }
                    }
                }


                // Frames are dropped when no controller matches or the cached one is no longer in
                // use.
                if (resCtrls[cs] == null || !resCtrls[cs].IsInsUsing)
                    return;

                info = resCtrls[cs].resolveData(buff);

                // Replies whose info contains 采集信号 are not logged. Others are logged when resLog
                // is on, with the hwc in hex, port name, frame bytes and info.
                if (info.IndexOf("采集信号") >= 0) showLog = false;
                if (resLog && showLog) log.Debug(
                    "解析数据：["
                    + resCtrls[cs].hwc.ToString("X2") + "]["
                    + resCtrls[cs].com.Name
                    + "]【解析】:"
                    + Util.getBytesToX2Str(buff, true) + " " + info);



            }
            catch (Exception e)
            {
                log.Error(e.Message);
                log.Error(e.StackTrace);
            }
        }
        #endregion
    }
}
