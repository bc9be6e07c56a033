/*
 * Sends commands over the serial port. On each timer tick it takes the next entry from a list of
 * timed commands, wrapping back to the first, and queues it as an ASCII Cmd on the port's send
 * queue. SendCmd can also be called directly with the same checks.
 */
using System;
using System.Net.Sockets;
using System.Windows.Forms;
using System.Text;

using HardCtrl;
using GeneralCtrls;
using log4net;

namespace DalroLor
{
    public class SendTJ0 : Send
    {
        /// <summary>
        /// Each entry has the form "command,value,flag". A null entry sends nothing but still uses
        /// up a tick.
        /// </summary>
        public string[] sendTmrCmds;
        int times = 0;
        public SendTJ0(CtrlP ctrlP)
            : base(ctrlP)
        {
            // The timer runs from construction, but a tick does nothing until sendTmrCmds holds
            // entries and the port is open.
            sendTmr.Enabled = true;
        }


        /// <summary>
        /// 计时发送流通池空运行试剂消息
        /// </summary>
        protected override void sendTmr_Tick(object sender, EventArgs e)
        {
            if (!sendCtrl.IsInsUsing || sendTmrCmds == null || sendTmrCmds.Length == 0 || !sendCtrl.com.IsOpen)
                return;
            if (sendTmrCmds[times] != null)
            {
                // For "A,12,Pump", command is "A", value is "12" and flag is "Pump".
                string command = sendTmrCmds[times].Split(',')[0];
                string value = sendTmrCmds[times].Split(',')[1];
                string flag = sendTmrCmds[times].Split(',')[2];
                SendCmd(command, value, flag);
            }
            // After the last entry, the next tick starts again at index 0.
            if (++times == sendTmrCmds.Length)
                times = 0;
        }

        //该命令集，从串口往塞瓦发送命令
        public void SendCmd(string command, string value, string info)
        {
            if (!sendCtrl.IsInsUsing || !sendCtrl.com.IsOpen)
                return;
            if (value == null)
                value = "";
            // The bytes are the command followed by the value with no separator, so "A" and "12"
            // give "A12".
            byte[] cmd = new ASCIIEncoding().GetBytes(command + value);
            // The log prefix shows hwc as two hex digits, for example 10 becomes "[0A]".
            string info1 = "[" + sendCtrl.hwc.ToString("X2") + "][" + sendCtrl.com.Name + "]" + "【CMD】:" + info;
            Cmd newCmd = new Cmd();
            newCmd.cmd = cmd;
            newCmd.info = info1;
            newCmd.flag = command;
            newCmd.cmdInfo = Encoding.ASCII.GetString(cmd);
            // Queued for the port to send later, not written immediately.
            sendCtrl.com.sendQueue.Enqueue(newCmd);
        }
    }
}
