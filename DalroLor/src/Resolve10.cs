/*
 * Holds a debugging helper and a fixed-length frame splitter for a serial protocol. DataTest reads
 * a log file and turns the hex byte runs in matching lines back into byte arrays.
 * ResolvePle10.dataReceived collects bytes from a 0x28 start byte until ten are held. resolve then
 * hands the frame to the first in-use controller that uses this resolver, and logs the result when
 * resLog is set.
 */
using System;
using System.Reflection;
using log4net;
using System.Windows.Forms;
using System.Collections.Generic;

using GeneralCtrls;

namespace DalroLor
{
    /// <summary>
    /// 调试方法
    /// </summary>
    public class DataTest 
    {
        private static ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// 修改过的
        /// </summary>
        /// <returns></returns>
        public Queue<byte[]> GetDataFromFile()
        {
            Queue<byte[]> res = new Queue<byte[]>();
            // The path is fixed and opened with FileMode.Open, so a missing file throws
            // FileNotFoundException.
            System.IO.FileStream fs = new System.IO.FileStream(@"\log-20131209.txt", System.IO.FileMode.Open);
            System.IO.StreamReader sr = new System.IO.StreamReader(fs);
            log.Debug(sr.CurrentEncoding);
            while (!sr.EndOfStream)
            {
                string line = sr.ReadLine();
                // Only lines that contain " <" after index 0 are parsed. The hex run starts at the
                // fixed marker and ends at the next " <"; a line without the marker makes start
                // -1, and Substring then throws.
                if (line.IndexOf(" <", 0) > 0)
                {
                    int start = line.IndexOf("47 43 4B 43", 0);
                    int end = line.IndexOf(" <", start);
                    string val = line.Substring(start, end - start).Trim();
                    log.Debug(val);
                    string[] ints = val.Split(' ');
                    byte[] bytes = new byte[ints.Length];
                    // Each space-separated token is parsed as base 16 into one byte; a token that
                    // is not hex throws FormatException.
                    for (int i = 0; i < ints.Length; i++)
                        bytes[i] = Convert.ToByte(ints[i], 16);
                    res.Enqueue(bytes);
                }
            }
            return res;
        }
    }



    public class ResolvePle10 : Resolve 
    {

        private static ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// The frame state and buffer persist across calls, so a frame split over several reads is
        /// joined.
        /// </summary>
        private bool isStart = false;
        private bool isEnd = false;
        private List<byte> validBytes = new List<byte>();//存储有效数据
        private CtrlP resoCtrl = null;//解析所产生的Ctrl

        public ResolvePle10() { 
        
        }
        /// <summary>
        /// 全的构造函数
        /// </summary>
        /// <param name="ctrlPs">控制器控件数组</param>
        public ResolvePle10(CtrlP[]ctrlPs):base(ctrlPs){}//调用基类的构造函数


        public override bool dataReceived(Cmd cmd)
        {
            try
            {
                byte[] cp = cmd.cmd;
                for (int i = 0; i < cp.Length; i++)
                {
                    byte b = cp[i];
                    // A 0x28 only sets isStart, so a 0x28 inside a frame already being collected
                    // is stored as data, not treated as a new start.
                    if (b == 0x28)//开始
                    {
                        isStart = true;
                    }
                    // Bytes seen before a start byte are dropped.
                    if(isStart)
                    {
                        validBytes.Add(b);
                    }
                    // A frame is exactly ten bytes counted from the start byte; there is no end
                    // marker, so the tenth byte completes it.
                    if (validBytes.Count >= 10)
                    {
                         isEnd = true;
                    }
                    if (isEnd)
                    {
                       resolve(validBytes.ToArray());
                       validBytes.Clear();
                       isStart = isEnd = false;
                    }


                }
             
                    
                return true;
            }
            catch (Exception ex)
            {
				log.Error(ex.Message);
				log.Error(ex.StackTrace);
            }
            return false;
        }

        private void resolve(byte[] validBytes)
        {
            string strLog = "";
            try
            {
                // The matching controller is found once and cached in resoCtrl, and later frames
                // reuse it without scanning again.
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
                // If nothing matched, the lookup runs again on the next frame; frames are skipped
                // while the cached controller is not in use.
                if (resoCtrl == null || !resoCtrl.IsInsUsing)
                    return;

                strLog = resoCtrl.resolveData(validBytes);
            
                //不能调用resoCtrl的log方法，不然调用的就是resoCtrl的log的方法
                if (resLog)
                    log.Debug("解析数据：[" + resoCtrl.hwc.ToString("X2") + "]【解析】: " + CommUtil.getBytesToX2Str(validBytes, true) + strLog);
            }
            catch (Exception ex)
            {
				log.Error(ex.Message);
				log.Error(ex.StackTrace);
            }
                    
        }


    }
}
