/*
 * Builds a framed command packet for the device at the current hardware address and queues it on
 * that port's send queue.
 */
using GeneralCtrls;

namespace DalroLor
{
    public class SendPle10:Send
    {
        public SendPle10(CtrlP ctrlP):base(ctrlP)
        {

        }
        public void SendCmd(byte c, byte wr, byte[] value, string info)
        {
            // Returns without queuing anything while the device is not in use or its port is
            // closed.
            if (!sendCtrl.IsInsUsing || !sendCtrl.com.IsOpen)
                return;
            byte[] cmd,sendCmd;
            byte crc;
            string cmdInfo;
            Cmd s;
            cmd = new byte[] { 0x28, sendCtrl.hwc, c, wr };
            cmd=CommUtil .append(cmd,value);
            crc = Util.GetCRC(cmd, 0, 7);

            sendCmd = cmd;
            // The checksum and a closing 0x29 go after the value, so the frame reads 0x28, hwc, c,
            // wr, value bytes, crc, 0x29.
            cmd = new byte[] { crc,0x29};
            cmd =CommUtil .append(sendCmd, cmd);
            cmdInfo = "[" + sendCtrl.hwc.ToString("X2") + "][" + sendCtrl.com.Name + "]【CMD】:" + info;
            s = new Cmd();
            s.cmd =cmd;
            s.info = cmdInfo;
            sendCtrl.com.sendQueue.Enqueue(s);
        }
        
    }
}
