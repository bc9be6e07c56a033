/*
 * Builds framed command packets and queues them on the send controller's port. This happens only
 * while the instrument is in use and the port is open. Each frame holds the ASCII head, a two-byte
 * big-endian length, the fixed central block, a two-byte serial number, the command byte, the
 * data, and a CRC8. The second overload takes the command byte from the first element of the data
 * array.
 */
using System;
using System.Text;
using GeneralCtrls;
using System.Windows.Forms;
using HardCtrl;
using ZedGraph;
using log4net;


namespace DalroLor
{
    /// <summary>
    /// 精简封装
    /// </summary>
    public class SendWeb : Send
    {
        #region 精简封装
        byte[] head = Encoding.ASCII.GetBytes("GCKC");
        byte[] central = Encoding.ASCII.GetBytes("28AC334A04000090");
        /// <summary>
        /// Static, so every SendWeb instance shares one running frame counter.
        /// </summary>
        static int serialNum = 0;
        public SendWeb(CtrlP ctrlP) : base(ctrlP) { }
        #region 发送命令
        /// <summary>
        /// 联机时发送命令
        /// </summary>
        public void SendCmd(byte c, byte[] datas, string info)
        {
            if (!sendCtrl.IsInsUsing || !sendCtrl.com.IsOpen) return;

            if (serialNum > Math.Pow(2, 16)) serialNum = 0;

            byte[] cmd = head;
            // The extra 3 covers the two serial bytes and the command byte. The head, the length
            // bytes and the CRC are not counted. For example, 4 data bytes give 4 + 16 + 3 = 23,
            // which is sent as 0x00 0x17.
            ushort lenBytes = (ushort)(datas.Length + central.Length + 3);

            cmd = CommUtil.append(cmd, new byte[] { (byte)(lenBytes >> 8), (byte)lenBytes });
            cmd = CommUtil.append(cmd, central);
            serialNum++;
            cmd = CommUtil.append(cmd, new byte[] { (byte)(serialNum >> 8), (byte)(serialNum) });
            cmd = CommUtil.append(cmd, new byte[] { c });
            cmd = CommUtil.append(cmd, datas);
            // The CRC starts at offset 6, after the 4-byte head and the 2 length bytes, and runs
            // to the end of the frame built so far.
            cmd = CommUtil.append(cmd, new byte[] { Util.GetQuickCRC8(cmd, 6, cmd.Length - 6) });

            string displayStr = "[" + sendCtrl.hwc.ToString("X2") + "]" +
                "[" + sendCtrl.com.Name + "]【CMD】:" + info;

            Cmd cmdQ = new Cmd();
            cmdQ.cmd = cmd;
            cmdQ.info = displayStr;

            sendCtrl.com.sendQueue.Enqueue(cmdQ);
        }

        /// <summary>
        /// 联机时发送命令
        /// </summary>
        public void SendCmd(byte[] datas, string info)
        {
            // datas needs at least one byte, since that byte becomes the command.
            SendCmd(datas[0], CommUtil.sub(datas, 1, datas.Length - 1), info);
        }
        #endregion
        #endregion
    }
}
