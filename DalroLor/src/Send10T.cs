/*
 * Builds fixed-length frames for 10T devices: the address byte, the command byte, a zero byte,
 * then the 32-bit value, padded with zeros to ten bytes. Each frame is wrapped in a Cmd with log
 * text and a send interval and placed on the port's send queue instead of being written directly.
 */
using System;
using System.Text;

using log4net;
using GeneralCtrls;
using HardCtrl;

namespace DalroLor
{
    /// <summary>
    /// 多通道参数传送
    /// 
    /// </summary>
    public class Send10T : Send
    {
        //帧长度
        private static int W_SIZE = 10;

        #region Constructor Method
        public Send10T(CtrlP ctrlP) : base(ctrlP) { }
        #endregion

        #region Common Method
        /// <summary>
        /// 发送一个帧
        /// </summary>
        /// <param name="hwc"></param>
        /// <param name="command"></param>
        /// <param name="value32"></param>
        /// <param name="info"></param>
        public void SendCmd(byte hwc,byte command, int value32, string info)
        {
            SendCmd(hwc, command, value32, info, 0);
        }
        public void SendCmd(byte hwc, byte command, int value32, string info, int sendInterval)
        {
            // The command is silently dropped when the instrument is not in use or the port is
            // closed.
            if (!sendCtrl.IsInsUsing || !sendCtrl.com.IsOpen)
                 return;
            byte m = hwc;
            byte fb = 0x00;
            // GetBytes uses machine byte order, so on a little-endian machine the value's low byte
            // sits at offset 3. The 3 + 4 = 7 bytes are then padded with three zero bytes.
            byte[] s1 = BitConverter.GetBytes(value32);
            byte[] cmd = new byte[] { m, command, fb };
            cmd = CommUtil.append(cmd, s1);
            Array.Resize(ref cmd, W_SIZE);
            // The log prefix shows the owning control's hwc, not the address byte passed in.
            string cmdInfo = "[" + sendCtrl.hwc.ToString("X2") + "][" + sendCtrl.com.Name + "]【CMD】:" + info;
            Cmd cmdObj = new Cmd();
            cmdObj.cmd = cmd;
            cmdObj.info = cmdInfo;
            cmdObj.sendInterval = sendInterval;
            sendCtrl.com.sendQueue.Enqueue(cmdObj);
        }
        #endregion
    }
}
