/*
 * Builds ASCII text commands that end in a decimal checksum, and queues them on the serial port. A
 * timer tick cycles through comma-separated entries, one per tick, wrapping at the end. Each entry
 * goes through the three-argument SendCmd overload, which fixes the ai part to "0".
 */
using System;
using System.Windows.Forms;
using System.Text;
using log4net;
using GeneralCtrls;

namespace DalroLor
{
    /// <summary>
    /// 通讯
    /// </summary>
    public class SendBJ0 : Send
    {
        public string[] sendTmrCmds;
        private int times = 0;
        public SendBJ0(CtrlP ctrlP) : base(ctrlP)
        {
        }

        protected override void sendTmr_Tick(object sender, EventArgs e)
        {
            if (!sendCtrl.IsInsUsing || sendTmrCmds == null || sendTmrCmds.Length == 0 || !sendCtrl.com.IsOpen) return;
            if (sendTmrCmds[times] != null)
            {
                string value = sendTmrCmds[times].Split(',')[0];
                string info = sendTmrCmds[times].Split(',')[1];
                string fun = sendTmrCmds[times].Split(',')[2];
                // The fields map in order to the func, value and info parameters of the
                // three-argument overload, whatever the local names say.
                SendCmd(value, info, fun);
            }
            times++;
            if (times >= sendTmrCmds.Length) times = 0;
        }

        public void SendCmd(string func, string value, string info)
        {
            SendCmd(func, "0", value, info);
        }

        /// <summary>
        /// 向某个功能模块发送指令
        /// </summary>
        /// <param name="func"></param>
        /// <param name="info"></param>
        public void SendCmd(string func, string ai, string value, string info)
        {
            if (!sendCtrl.IsInsUsing || !sendCtrl.com.IsOpen) return;
            // The frame is "!", then the two-digit hex address, then ai, func and value; the
            // checksum and a newline are added after it.
            string res = "!" + sendCtrl.hwc.ToString("X2") + ai + func + value;
            byte[] buffByte = Encoding.ASCII.GetBytes(res);
            int sum = 0;            
            for (int i = 0; i < buffByte.Length; i++)
                sum += buffByte[i];
            // The checksum is the sum of the frame's ASCII bytes, keeping the low 8 bits, written
            // in decimal; a sum of 300 gives 44.
            string sumsum = (sum & 0xff).ToString();
            char[] zero = "000".ToCharArray();
            // Right-aligns the digits into "000", so 44 becomes "044"; the value never exceeds
            // 255, so three places always suffice.
            for (int i = sumsum.Length; i > 0; i--)
            {
                zero[2 - sumsum.Length + i] = sumsum[i - 1];
            }
            res = res + (new string(zero)) + "\n";
            byte[] cByte = Encoding.ASCII.GetBytes(res);
            string str = "[" + sendCtrl.hwc.ToString("X2") + "][" + sendCtrl.com.Name + "]【CMD】:" + info;

            Cmd cmd = new Cmd();
            cmd.cmd = cByte;
            cmd.info = str;
            // Escaped copy for the log, so the trailing newline shows as the two characters \n.
            cmd.cmdInfo = res.Replace("\n","\\n");
            sendCtrl.com.sendQueue.Enqueue(cmd);
        }

    }
}
