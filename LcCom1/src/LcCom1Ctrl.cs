/*
 * Builds fixed 16-byte ASCII command frames for a device on an LcCom1Hard link and persists its
 * two-byte id. Every SendCmd overload ends in send_cmd, which fills a shared buffer, appends a
 * checksum and hands a copy to LcCom1Hard.SendCmd.
 */
using System;
using System.Windows.Forms;
using HardCtrl;

namespace LcCom1
{
    /// <summary>
    /// 以泵为例
    /// </summary>
    public class LcCom1Ctrl : Ctrl
    {
        #region 
        protected internal string cmd_pfc; // 控制命令的关键字, 命令写出时由 LcCom1Hard 设定
        #endregion

        #region 

        protected LcCom1Strs strs = new LcCom1Strs();

        #endregion

        /// <summary>
        /// Copied into frame bytes 1 and 2; Save and Load write and read exactly these two bytes
        /// after the base data.
        /// </summary>
        public byte[] id = new byte[2]; // ID

        public LcCom1Ctrl(Hard hard, string name)
            : base(hard, name)
        { }

        // 发送命令
        private byte[] cmd = new byte[16];
        /// <summary>
        /// pfc needs at least two chars and value at least six, else indexing throws before the
        /// try. Frame layout: '!', id, ai, pfc, value, checksum at 12-14, LF at 15.
        /// </summary>
        private void send_cmd(string pfc, byte ai, string value)
        {
            cmd[0] = (byte)'!';
            cmd[1] = this.id[0];
            cmd[2] = this.id[1];

            cmd[3] = ai;
            cmd[4] = (byte)pfc[0];
            cmd[5] = (byte)pfc[1];

            cmd[6] = (byte)value[0];
            cmd[7] = (byte)value[1];
            cmd[8] = (byte)value[2];
            cmd[9] = (byte)value[3];
            cmd[10] = (byte)value[4];
            cmd[11] = (byte)value[5];

            cmd[15] = 10;

            // Sum of bytes 0-11 (at most 3060, so it fits in a short) mod 256 as three decimal
            // digits, e.g. sum 1000 gives "232" and sum 50 gives "050".
            short cks = 0;
            for (int i = 0; i <= 11; i++) cks += cmd[i];
            cks %= 256;
            string scks = cks.ToString().PadLeft(3, '0');

            cmd[12] = (byte)scks[0];
            cmd[13] = (byte)scks[1];
            cmd[14] = (byte)scks[2];

            // A copy is passed so the next call, which rewrites the same buffer, cannot change a
            // frame already handed over; send errors only show a message box.
            try
            {
                (this.Hard as LcCom1Hard).SendCmd(this, (byte[])this.cmd.Clone());
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
        }

        // 命令为两字节
        protected void SendCmd(string pfc, string value)
        {
            this.send_cmd(pfc, (byte)'0', value);
        }
        protected void SendCmd(string pfc)
        {
            this.SendCmd(pfc, 0);
        }
        protected void SendCmd(string pfc, int value)
        {
            this.SendCmd(pfc, (byte)'0', value, ' ');
        }
        protected void SendCmd(string pfc, byte ai, int value, char blank)
        {
            // Right-aligns to six chars, e.g. 42 with ' ' gives "    42"; 1234567 or -123456
            // exceed six chars and throw.
            string s = value.ToString().PadLeft(6, blank);
            if (s.Length != 6) throw new Exception("6字节,越界: " + value);
            this.send_cmd(pfc, ai, s);
        }

        // 接收数据
        public virtual void Parse(byte[] data) { }

        public override void LoadFrom(Ctrl ctrl)
        {
            base.LoadFrom(ctrl);
            this.id = (byte[])(ctrl as LcCom1Ctrl).id.Clone();
        }
        public override void Save(System.IO.BinaryWriter bw)
        {
            base.Save(bw);
            bw.Write(this.id);
        }
        public override void Load(System.IO.BinaryReader br)
        {
            base.Load(br);
            this.id = br.ReadBytes(2);
        }
    }
}
