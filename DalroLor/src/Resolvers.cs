/*
 * Splits byte streams from four kinds of instrument link into frames and hands each frame to a
 * device. ResolveUtil.Find picks the first in-use device bound to the resolver. Each resolver
 * keeps its buffer across dataReceived calls, so a frame split over several reads is joined. A
 * parse error is logged and reported by returning false. ResolveWeb checks length and CRC8,
 * ResolveTJ0 cuts frames at '/', ProtocolVI2010 decodes fixed 10-byte sample frames itself, and
 * ProtocolGC08 collects the bytes between ESC and LF.
 */
using System;
using System.Collections.Generic;
using System.Text;
using GeneralCtrls;
using HardCtrl;
using log4net;

namespace DalroLor
{
    /// <summary>
    /// 解析器的公共部分：找出使用本解析器且在用的器件
    /// </summary>
    static class ResolveUtil
    {
        /// <summary>
        /// Returns the first match in ctrlPs order, or null. A null match accepts any device;
        /// devices bound to another resolver or not in use are skipped.
        /// </summary>
        public static CtrlP Find(Resolve r, Func<CtrlP, bool> match)
        {
            if (r.ctrlPs == null) return null;
            foreach (CtrlP c in r.ctrlPs)
                if (c != null && c.resolve == r && c.IsInsUsing && (match == null || match(c))) return c;
            return null;
        }
    }

    /// <summary>
    /// 网络工作站(LC-Net)帧："GCKC" + 长度(2,大端) + 中心码(16) + 序号(2) + 命令 + 数据 + CRC8(自第6字节起)。
    /// 校验正确的帧把“命令+数据”交给WorkSiteWeb.resolveData。
    /// </summary>
    public class ResolveWeb : Resolve
    {
        private static ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        private static readonly byte[] head = Encoding.ASCII.GetBytes("GCKC");
        private List<byte> buf = new List<byte>();

        public ResolveWeb() { }
        public ResolveWeb(CtrlP[] ctrlPs) : base(ctrlPs) { }

        public override bool dataReceived(Cmd cmd)
        {
            try
            {
                buf.AddRange(cmd.cmd);
                while (true)
                {
                    int s = IndexOfHead();
                    // With no head found, the last three bytes are kept, since they may be the
                    // start of a head split across reads.
                    if (s < 0) { if (buf.Count > 3) buf.RemoveRange(0, buf.Count - 3); break; }
                    if (s > 0) buf.RemoveRange(0, s);
                    if (buf.Count < 6) break;
                    // The length is big-endian in bytes 4 and 5 and counts the bytes from offset 6
                    // up to the CRC, so a full frame is 6 + len + 1 bytes.
                    int len = (buf[4] << 8) | buf[5];
                    if (buf.Count < 6 + len + 1) break;
                    byte[] frame = buf.GetRange(0, 6 + len + 1).ToArray();
                    buf.RemoveRange(0, frame.Length);
                    // A bad CRC drops the whole frame, and scanning continues at the next head.
                    if (Util.GetQuickCRC8(frame, 6, len) != frame[6 + len])
                    {
                        if (filterrLog) log.Debug("CRC错误，丢弃：" + Util.getBytesToX2Str(frame, true));
                        continue;
                    }
                    CtrlP c = ResolveUtil.Find(this, null);
                    // len must cover the 16-byte center code, the 2-byte sequence and a command
                    // byte. Offset 24 skips head, length, code and sequence, leaving len - 18
                    // bytes; len 21 passes bytes 24 to 26.
                    if (c == null || len < 19) continue;
                    string info = c.resolveData(CommUtil.sub(frame, 24, len - 18));
                    if (resLog) log.Debug("解析数据：[" + c.hwc.ToString("X2") + "][" + c.com.Name + "]【解析】:" + Util.getBytesToX2Str(frame, true) + " " + info);
                }
                return true;
            }
            catch (Exception e)
            {
                log.Error(e.Message);
                log.Error(e.StackTrace);
                // A failed parse discards everything buffered.
                buf.Clear();
                return false;
            }
        }
        private int IndexOfHead()
        {
            // The loop bound keeps i + 3 inside the buffer.
            for (int i = 0; i + head.Length <= buf.Count; i++)
                if (buf[i] == head[0] && buf[i + 1] == head[1] && buf[i + 2] == head[2] && buf[i + 3] == head[3]) return i;
            return -1;
        }
    }

    /// <summary>
    /// TJ0(Laballiance)泵的ASCII回复，以'/'结尾：命令头(2) + "OK/"、"Er/" 或数值。整帧交给PumpTJ0.resolveData。
    /// </summary>
    public class ResolveTJ0 : Resolve
    {
        private static ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        private List<byte> buf = new List<byte>();

        public ResolveTJ0() { }
        public ResolveTJ0(CtrlP[] ctrlPs) : base(ctrlPs) { }

        public override bool dataReceived(Cmd cmd)
        {
            try
            {
                foreach (byte b in cmd.cmd)
                {
                    // CR and LF are never kept, so replies may arrive with or without line ends.
                    if (b == '\r' || b == '\n') continue;
                    buf.Add(b);
                    if (b != '/') continue;
                    byte[] frame = buf.ToArray();
                    buf.Clear();
                    // Frames under five bytes are dropped. "OK/" alone is too short, while a
                    // two-character command head plus "OK/" just fits.
                    if (frame.Length < 5) continue;
                    CtrlP c = ResolveUtil.Find(this, null);
                    if (c == null) continue;
                    string info = c.resolveData(frame);
                    if (resLog) log.Debug("解析数据：[" + c.hwc.ToString("X2") + "][" + c.com.Name + "]【解析】:" + Encoding.ASCII.GetString(frame) + " " + info);
                }
                return true;
            }
            catch (Exception e)
            {
                log.Error(e.Message);
                log.Error(e.StackTrace);
                return false;
            }
        }
    }

    /// <summary>
    /// VI2010（USB）数据帧，与CyraNex采集盒相同的10字节格式：
    /// [0]=0xA5，[1]=频率(Hz)，[2..4]/[5..7]=通道1/2的有符号24位小端值（±8388607对应±2500 mAu），
    /// [8]=外触发位（bit0通道1，bit1通道2），[9]=0。
    /// </summary>
    public class ProtocolVI2010 : Resolve
    {
        private static ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        public const int FrameLen = 10;
        public const float FullScale = 2500f;
        private List<byte> buf = new List<byte>();

        public ProtocolVI2010() { }
        public ProtocolVI2010(CtrlP[] ctrlPs) : base(ctrlPs) { }

        public override bool dataReceived(Cmd cmd)
        {
            try
            {
                buf.AddRange(cmd.cmd);
                while (buf.Count >= FrameLen)
                {
                    // Resynchronises by discarding one byte at a time until the buffer starts with
                    // 0xA5.
                    if (buf[0] != 0xA5) { buf.RemoveAt(0); continue; }
                    byte[] f = buf.GetRange(0, FrameLen).ToArray();
                    // The frame is consumed even when no workstation takes it.
                    buf.RemoveRange(0, FrameLen);
                    WorkSiteVI2010 ws = ResolveUtil.Find(this, c => c is WorkSiteVI2010) as WorkSiteVI2010;
                    if (ws == null) continue;
                    for (byte ch = 0; ch < 2; ch++)
                    {
                        int raw = f[2 + ch * 3] | (f[3 + ch * 3] << 8) | (f[4 + ch * 3] << 16);
                        // Sign-extends the 24-bit value: FFFFFF becomes -1 and 800000 becomes
                        // -8388608.
                        if ((raw & 0x800000) != 0) raw -= 0x1000000;
                        // Scales so that 8388607 maps to 2500 mAu; 400000 hex gives about 1250.
                        ws.ParseMau(ch, raw * FullScale / 8388607f);
                        // The trigger is reported after that channel's sample.
                        if ((f[8] & (1 << ch)) != 0) ws.ParseExtCtrl(ch);
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                log.Error(e.Message);
                log.Error(e.StackTrace);
                return false;
            }
        }
    }

    /// <summary>
    /// GC-9860：按 ESC(0x1B) … LF(0x0A) 分帧，帧文本交给GC08.resolveData
    /// </summary>
    public class ProtocolGC08 : DalroLor.Protocol.ProtocolGC9890
    {
        private static ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        private List<byte> buf = new List<byte>();
        /// <summary>
        /// True between an ESC and the next LF. It is kept across calls, so a frame may span reads.
        /// </summary>
        private bool inFrame = false;

        public ProtocolGC08() { }
        public ProtocolGC08(CtrlP[] ctrlPs) : base(ctrlPs) { }

        public override bool dataReceived(Cmd cmd)
        {
            try
            {
                foreach (byte b in cmd.cmd)
                {
                    // ESC always restarts the frame and discards any unfinished one.
                    if (b == 0x1B) { buf.Clear(); inFrame = true; continue; }
                    // Bytes outside a frame are ignored.
                    if (!inFrame) continue;
                    if (b != 0x0A) { buf.Add(b); continue; }
                    inFrame = false;
                    CtrlP c = ResolveUtil.Find(this, null);
                    if (c == null) continue;
                    // The text between ESC and LF, without either byte, goes to the device. buf
                    // keeps it until the next ESC clears it.
                    string info = c.resolveData(buf.ToArray());
                    if (resLog) log.Debug("解析数据：[" + c.hwc.ToString("X2") + "]【解析】:" + info);
                }
                return true;
            }
            catch (Exception e)
            {
                log.Error(e.Message);
                log.Error(e.StackTrace);
                return false;
            }
        }
    }
}
