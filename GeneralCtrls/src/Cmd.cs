using System;

namespace GeneralCtrls
{
    /// <summary>
    /// 一条通讯命令(发送)或一段收到的数据(接收).
    /// </summary>
    public class Cmd
    {
        /// <summary>
        /// 命令字节
        /// </summary>
        public byte[] cmd;
        /// <summary>
        /// Marks the command whose answer is awaited; Com copies it into the Cmd received.
        /// </summary>
        public string flag;
        /// <summary>
        /// 日志文字
        /// </summary>
        public string info;
        /// <summary>
        /// 命令的可读文字
        /// </summary>
        public string cmdInfo;
        /// <summary>
        /// 发送后的等待[ms]; 0 uses the link's sendSleepMil.
        /// </summary>
        public int sendInterval;

        public Cmd() { }

        public Cmd(string flag, byte[] cmd, string info)
        {
            this.flag = flag;
            this.cmd = cmd;
            this.info = info;
        }
    }
}
