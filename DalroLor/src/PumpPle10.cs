/*
 * Decodes the pump reply frames described below, stores status, flow and pressures on the pump,
 * and asks its panel to redraw.
 */
using System;
using GeneralCtrls;
using HardCtrl;

namespace DalroLor
{
    /// <summary>
    /// PREP(Ple10)泵：命令与Pump10T_1309相同（SendPle10帧），另外解析泵的回复帧：
    /// 28 hwc c wr v0 v1 v2 v3 crc 29，crc为前7字节的异或（同SendPle10）。
    /// c=20 运行状态(v0)，21 流量(v0-v3为大端float)，22 当前压力、32 最大压力、33 最小压力(v0 v1为小端psi)。
    /// 校验或帧尾不对的帧丢弃。
    /// </summary>
    public class PumpPle10 : Pump10T_1309
    {
        public PumpPle10(Hard hard, string name, byte hwc, Com com, Resolve resolve)
            : base(hard, name, hwc, com, resolve)
        {
        }

        public override string resolveData(byte[] datas)
        {
            // A frame is rejected before any field is read if it is shorter than 10 bytes, has a
            // wrong first or last byte, or fails the XOR over bytes 0 to 6.
            if (datas.Length < 10 || datas[0] != 0x28 || datas[9] != 0x29 || Util.GetCRC(datas, 0, 7) != datas[8])
                return "校验错误，丢弃";
            string msg;
            // Computed for every frame but used only by the pressure codes. Bytes E8 03 give 1000
            // psi.
            float psi = (float)(datas[4] | (datas[5] << 8));
            switch (datas[2])
            {
                case 0x20:
                    status = datas[4];
                    msg = "运行状态" + status;
                    break;
                case 0x21:
                    // BitConverter reads bytes in machine order, which is little-endian on x86 and
                    // x64, so reversing v0..v3 decodes them as big-endian.
                    flowRate = BitConverter.ToSingle(new byte[] { datas[7], datas[6], datas[5], datas[4] }, 0);
                    msg = "流量" + flowRate + "ml/min";
                    break;
                case 0x22:
                    // Stored in bar, while the message reports the psi value received.
                    press = Util.convertPressUnit(psi, Util.PRESS_PSI, Util.PRESS_BAR).Value;
                    msg = "压力" + psi + "psi";
                    break;
                case 0x32:
                    maxPress = Util.convertPressUnit(psi, Util.PRESS_PSI, Util.PRESS_BAR).Value;
                    msg = "最大压力" + psi + "psi";
                    break;
                case 0x33:
                    minPress = Util.convertPressUnit(psi, Util.PRESS_PSI, Util.PRESS_BAR).Value;
                    msg = "最小压力" + psi + "psi";
                    break;
                default:
                    // Unknown codes return empty text and trigger no redraw.
                    return "";
            }
            // 面板在重画时读取泵的状态
            if (CtrlPage != null && CtrlPage.InsPanel != null) CtrlPage.InsPanel.Invalidate(true);
            return msg;
        }
    }
}
