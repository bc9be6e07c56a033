/*
 * Reassembles six-byte frames from a stream of received bytes and hands each frame that passes its
 * checksum to a matching controller for decoding. dataReceived keeps its buffer and flags across
 * calls, so one frame may be split over several Cmd chunks. Each valid frame goes to resolve,
 * which finds and caches the CtrlP with hwc 1 that uses this resolver.
 */
using System;
using System.Collections.Generic;
using GeneralCtrls;
using HardCtrl;

namespace DalroLor
{
    public class Resolve10T : Resolve
    {
        /// <summary>
        /// Bytes of the frame being built; it never holds more than six.
        /// </summary>
        private List<byte> validBytes = new List<byte>();
        private bool isStart = false;
        private bool isEnd = false;
        /// <summary>
        /// Cached on the first successful lookup in resolve; while no match is found, the search
        /// runs again for every frame.
        /// </summary>
        private CtrlP resoCtrl = null;
        public Resolve10T()
        { }
        public Resolve10T(CtrlP[] ctrlPs)
            : base(ctrlPs)
        {
        }
        public override bool dataReceived(Cmd cmd)
        {
            try
            {
                byte[] bs = cmd.cmd;
                for (int i = 0; i < bs.Length; i++)
                {
                    byte b = bs[i];
                    // A frame can only begin on 0xC0 or 0xE0 while the buffer is empty, so these
                    // values inside a frame count as ordinary data and bytes before a start byte
                    // are dropped.
                    if ((b == 192 || b == 224) && validBytes.Count == 0)
                    {
                        isStart = true;
                    }
                    if (isStart)
                    {
                        if (validBytes.Count < 6)
                        {
                            validBytes.Add(b);
                        }
                        if (validBytes.Count >= 6)
                            isEnd = true;
                    }
                    if (isEnd)
                    {
                        // The sixth byte must equal the XOR of the first five: for C0 01 02 03 04
                        // the XOR is C4, so only C0 01 02 03 04 C4 is decoded.
                        if ((validBytes[0] ^ validBytes[1] ^
                            validBytes[2] ^ validBytes[3] ^
                            validBytes[4]) == validBytes[5])
                            resolve(validBytes.ToArray());
                        // The buffer and flags are reset even when the checksum fails, so the next
                        // start byte opens a new frame.
                        validBytes.Clear();
                        isStart = false;
                        isEnd = false;
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                log.Error(ex.Message);
                log.Error(ex.StackTrace);
            }
            // Reached only when an exception was logged; any partly built frame stays buffered.
            return false;
        }
       

        private void resolve(byte[] validBytes)
        {
            string value = "";
            try
            {
                if (resoCtrl == null)
                {
                    for (int i = 0; i < ctrlPs.Length; i++)
                    {
                        if (ctrlPs[i].hwc == 1
                                        && ctrlPs[i].resolve == this)
                        {
                            resoCtrl = ctrlPs[i];
                            break;
                        }
                    }
                }
                // Frames are dropped without decoding when no controller matches or the matched
                // one is not in use.
                if (resoCtrl == null || !resoCtrl.IsInsUsing)
                    return;
                value = resoCtrl.resolveData(validBytes);
                if (resLog)
                    log.Debug("解析数据：[" + resoCtrl.hwc.ToString("X2") + "][" + resoCtrl.com.Name + "]【解析】:" + Util.getBytesToX2Str(validBytes, true) + " " + value);
            }
            catch (Exception e)
            {
                log.Error(e.Message);
                log.Error(e.StackTrace);
            }
        }

        private static log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    }

}
