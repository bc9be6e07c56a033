/*
 * Sends a repeating command list on a timer, one entry per tick, and builds queued commands that
 * carry a log message.
 */
using System;
using System.Text;
using GeneralCtrls;
using HardCtrl;

namespace DalroLor
{
    public class Send1180 : Send
    {
        public GeneralCtrls.Cmd[] sendTmrCmds;
        int times = 0;

        public Send1180(CtrlP ctrlP)
            : base(ctrlP)
        {
            // The timer starts here, so ticks begin at construction even before sendTmrCmds is
            // set; ticks do nothing while it is null or empty.
            sendTmr.Enabled = true;
        }

        /// <summary>
        /// The index cycles through the list, one entry per tick: with three commands it sends 0,
        /// 1, 2, 0 and so on; a null entry is skipped but still takes its tick.
        /// </summary>
        protected override void sendTmr_Tick(object sender, EventArgs e)
        {
            if (sendCtrl.IsInsUsing && this.sendTmrCmds != null && this.sendTmrCmds.Length > 0 && sendCtrl.com.IsOpen)
            {
                if (this.sendTmrCmds[times] != null)
                {
                    if (sendCtrl.IsInsUsing)
                        SendCmd(sendTmrCmds[times].cmd, sendTmrCmds[times].info);
                    else
                        sendTmr.Enabled = false;
                }
                times++;
                if (!(times < this.sendTmrCmds.Length))
                    times = 0;
            }
        }

        public void SendCmd(byte[] sendBytes, string info)
        {
            if (!sendCtrl.IsInsUsing || !sendCtrl.com.IsOpen) return;

            // For hardware codes 0xA0, 0xC2 and 0xD0, offset 6 and length minus 8 go to
            // CommUtil.sub and the result is decoded as ASCII text.
            string cmdInfo = ""; if (sendCtrl.hwc == 0xA0 || sendCtrl.hwc == 0xc2 || sendCtrl.hwc == 0xd0) cmdInfo = ASCIIEncoding.ASCII.GetString(GeneralCtrls.CommUtil.sub(sendBytes, 6, sendBytes.Length - 8));
            string msg = "[" + sendCtrl.hwc.ToString("X2") + "][" + sendCtrl.com.Name + "]【CMD】:" + info;
            GeneralCtrls.Cmd cmd = new GeneralCtrls.Cmd();
            cmd.cmd = sendBytes; cmd.info = msg; cmd.cmdInfo = cmdInfo;
            // The command is only queued on the port here, not written directly.
            sendCtrl.com.sendQueue.Enqueue(cmd);
        }
    }
}
