/*
 * Reassembles frames running from '!' to '\n' out of incoming byte chunks, checks each one, and
 * hands valid frames to the matching controller for decoding. dataReceived keeps the partial frame
 * and the start and end flags between calls, under a lock on the instance, so a frame split across
 * chunks is still joined. A completed frame must pass checkS (length 16 and a decimal checksum)
 * before resolve finds its controller by the two characters after '!'. Failures are logged, and
 * the buffer is cleared either way.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Linq;

namespace DalroLor
{
    class ResolveBJ0:Resolve
    {
        static log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        bool isStart = false;//帧起始标识
        bool isEnd = false;//帧结束标识
        /// <summary>
        /// Holds the frame being built, from '!' through '\n' inclusive. It persists across calls,
        /// so a chunk boundary may fall anywhere within a frame.
        /// </summary>
        List<byte> validBytes = new List<byte>();
        public ResolveBJ0() { }
        public ResolveBJ0(CtrlP[] ctrlPs)
            : base(ctrlPs)
        {
        }

        public override bool dataReceived(GeneralCtrls.Cmd cmd)
        {
            lock (this)
            {
                try
                {
                    byte[] bytes = cmd.cmd;
                    for (int i = 0; i < bytes.Length; i++)
                    {
                        byte b = bytes[i];
                        if (b == Encoding.ASCII.GetBytes("#")[0] || b == Encoding.ASCII.GetBytes("$")[0])
                        {
                            log.Debug(Encoding.ASCII.GetString(new byte[] { b }));
                        }
                        // Bytes before the first '!' are dropped. A further '!' inside an open
                        // frame is stored as data and does not restart the frame.
                        if (b == '!')
                        {
                            isStart = true;
                        }
                        if (isStart)
                        {
                            validBytes.Add(b);
                        }
                        if (isStart && b == '\n')
                        {
                            isEnd = true;
                        }
                        if (isEnd)
                        {
                            
                            isStart = isEnd = false;
                            if (checkS(validBytes.ToArray()))//16个字节并且校验正确
                            {
                                resolve(Encoding.ASCII.GetString(validBytes.ToArray()));
                            }
                            else
                            {
                                log.Error("无效数据，长度不为16字节("+validBytes.Count+")或校验码不正确：" + Encoding.ASCII.GetString(validBytes.ToArray()).Replace("\n", "\\n"));
                            }
                            // Cleared after both valid and rejected frames, so the next '!' starts
                            // a fresh frame.
                            validBytes.Clear();
                        }
                    }
                }
                catch (Exception e)
                {
                    log.Error(e.Message);
                    log.Error(e.StackTrace);
                }
            }
            // Returns true in every case, including after a logged exception.
            return true;
        }

        private void resolve(string validBytes)
        {
            string content = "";
            try
            {
                // Characters 1 and 2, right after '!', form the address. Example: a controller
                // with hwc 10 matches only "0A", because X2 gives two uppercase hex digits.
                string addr = validBytes.Substring(1, 2);
                CtrlP cp = null;
                if (cp == null)
                {
                    for (int i = 0; i < ctrlPs.Length; i++)
                    {
                        // A controller qualifies only if it is in use, has the matching address
                        // and is bound to this same resolver instance. If none qualifies, the
                        // frame is dropped without logging.
                        if (ctrlPs[i].IsInsUsing
                            && ctrlPs[i].hwc.ToString("X2") == addr
                            && ctrlPs[i].resolve == this)
                        {
                            cp = ctrlPs[i];
                            break;
                        }
                    }
                }
                if (cp == null || !cp.IsInsUsing) return;
                content = cp.resolveData(Encoding.ASCII.GetBytes(validBytes));
                if(validBytes.Length!=16) log.Error("validBytes.Length != 16");
                if (resLog) log.Debug("解析数据：[" + addr + "][" + cp.com.Name + "]【解析】:" + Util.getBytesToX2Str(Encoding.ASCII.GetBytes(validBytes), true) + "<" + validBytes.Replace("\n", "\\n") + ">" + content);
            }
            catch (Exception e)
            {
                log.Error(e.Message);
                log.Error(e.StackTrace);
            }
        }

        /**
        * 检查'!'与'\n'之间的数据有效性
        */
        private bool checkS(byte[] validBytes)
        {

            // The frame holds '!' at byte 0, checksum text at bytes 12 to 14 and '\n' at byte 15.
            // The checksum is the sum of bytes 0 to 11 modulo 256, written in decimal. Example: a
            // sum of 700 gives 188, so bytes 12 to 14 must read "188". TryParse also accepts
            // space-padded text such as " 88".
            if (validBytes.Length != 16) return false;
            byte[] checkBytes = GeneralCtrls.CommUtil.sub(validBytes, 12, 3);
            string checkString = Encoding.ASCII.GetString(checkBytes);
            int checkNumber;
            if (!Int32.TryParse(checkString, out checkNumber)) return false;
            int totalNumber = 0;
            for (int i = 0; i < 12; i++)
            {
                totalNumber += validBytes[i];
            }
            int realCheckNumber = totalNumber % 256;
            return (realCheckNumber == checkNumber);

        }
       
    }
}
