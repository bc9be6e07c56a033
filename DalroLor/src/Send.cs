/*
 * Puts ASCII commands on a controller's serial send queue. Send pairs a CtrlP with a 500 ms
 * Windows Forms timer whose tick calls the overridable sendTmr_Tick, which does nothing in the
 * base class. SendAISer enables the timer when it is constructed and, on each tick, sends one
 * entry of sendTmrCmds, cycling through the list. SendCmd can also be called directly; it appends
 * CRLF and enqueues the bytes, and the port does the sending.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using GeneralCtrls;

namespace DalroLor
{
    /// <summary>
    /// 用于发送数据
    /// </summary>
    public class Send
    {
        #region 字段

        protected CtrlP sendCtrl;

        public Timer sendTmr = new Timer();
        #endregion

        #region 构造方法
        /// <summary>
        /// 初始化send
        /// </summary>
        /// <param name="ctrlP">所属的ctrlP</param>
        public Send(CtrlP ctrlP)
        {
            sendCtrl = ctrlP;
            sendTmr = new Timer();
            sendTmr.Interval = 500;
            sendTmr.Tick += new EventHandler(sendTmr_Tick);
        }
        #endregion

        #region 方法

        protected virtual void sendTmr_Tick(object sender, EventArgs e)
        {
        }

        #endregion
    }

    

    /// <summary>
    /// AI序列自动进样器发送数据
    /// </summary>
    public class SendAISer : Send
    {
        #region 字段
        /// <summary>
        /// In each entry, [0] is the command text and [1] a description for the log label; a null
        /// entry is skipped but still takes a tick.
        /// </summary>
        public List<string[]> sendTmrCmds;
        private int times =0;
        #endregion
        public SendAISer(CtrlP ctrlP)
            : base(ctrlP)
        {
            sendTmr.Enabled = true;
        }

        #region 方法
        protected override void sendTmr_Tick(object sender, EventArgs e)
        {
            // Returns without moving the index, so the cycle resumes at the same entry once
            // sending is possible.
            if (!sendCtrl.IsInsUsing || sendTmrCmds == null || sendTmrCmds.Count == 0 || !sendCtrl.com.IsOpen)
                return;
            if (sendTmrCmds[times] != null)
            {
                if (sendCtrl.IsInsUsing)
                {
                    SendCmd(sendTmrCmds[times][0], sendTmrCmds[times][1]);
                }
                else
                    sendTmr.Enabled = false;
            }
            times++;
            if (times >= sendTmrCmds.Count)
                times = 0;
        }

        public void SendCmd(string data, string info)
        {
            if (!sendCtrl.IsInsUsing||!sendCtrl.com.IsOpen)
                return;
            // The label starts with hwc as two hex digits (10 gives "[0A]"), then the port name
            // and the description.
            string s = "[" + sendCtrl.hwc.ToString("X2") + "]";
            s = s + "[" + sendCtrl.com.Name + "]";
            s = s + "【CMD】:" + info;
            GeneralCtrls.Cmd cmd = new Cmd();
            cmd.cmd = ASCIIEncoding.ASCII.GetBytes(data + "\r\n");
            cmd.info = s;
            cmd.cmdInfo = data;
            sendCtrl.com.sendQueue.Enqueue(cmd);
        }
        #endregion
    }
}
