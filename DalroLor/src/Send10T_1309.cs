/*
 * Builds fixed-length binary commands for a serial device and queues them for sending. A timer
 * tick walks the command list one entry per tick and wraps back to the start. Each entry becomes a
 * function byte plus payload, sized to the given length, on the port's send queue.
 */
using System;
using System.Windows.Forms;
using log4net;
using GeneralCtrls;

namespace DalroLor
{
    /// <summary>
    /// 通讯
    /// </summary>
    public class Send10T_1309 : Send
    {
        /// <summary>
        /// Each entry is "hex function byte,hex total length,log text"; a null entry is skipped but
        /// still uses up a tick.
        /// </summary>
        public string[] sendTmrCmds;
        private int times = 0;

        public Send10T_1309(CtrlP ctrlP) : base(ctrlP)
        {
        }

        protected override void sendTmr_Tick(object sender, EventArgs e)
        {
            if (!sendCtrl.IsInsUsing || sendTmrCmds == null || sendTmrCmds.Length == 0 || !sendCtrl.com.IsOpen) return;
            if (sendTmrCmds[times] != null)
            {
                byte func = Convert.ToByte(sendTmrCmds[times].Split(',')[0], 16);
                // For example, the entry "03,08,read" gives function 0x03 and an 8-byte frame.
                int rCount = Convert.ToByte(sendTmrCmds[times].Split(',')[1], 16);
                string info = sendTmrCmds[times].Split(',')[2];
                if (sendCtrl.IsInsUsing) SendCmd(func, new byte[] { }, rCount, info);
                else sendTmr.Enabled = false;
            }
            times++;
            if (times >= sendTmrCmds.Length) times = 0;
        }

        /// <summary>
        /// 向某个功能模块发送指令
        /// </summary>
        /// <param name="command"></param>
        /// <param name="info"></param>
        public void SendCmd(byte command, byte[] value, int W_SIZE, string info)
        {
            if (!sendCtrl.IsInsUsing || !sendCtrl.com.IsOpen) return;
            byte[] cByte = new byte[1] { command };
            cByte = CommUtil.append(cByte, value);
            // Zero-pads or truncates the frame to W_SIZE, so the example above becomes 03 00 00 00
            // 00 00 00 00.
            Array.Resize(ref cByte, W_SIZE);
            string str = "[" + sendCtrl.hwc.ToString("X2") + "][" + sendCtrl.com.Name + "]【CMD】:" + info;

            Cmd cmd = new Cmd();
            cmd.cmd = cByte;
            cmd.info = str;
            sendCtrl.com.sendQueue.Enqueue(cmd);
        }
    }
}
