/*
 * Converts pressures between five units by way of bar, names those units and computes two
 * single-byte frame checks: a plain XOR and a table-driven CRC8. The unit code indexes both the
 * factor table and the name table. The same file defines the command codes of the network
 * workstation frames and a reader that looks up one key in a section of an ini file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using GeneralCtrls;

namespace DalroLor
{
    /// <summary>
    /// 压力单位换算、校验码等公用方法（字节/十六进制方法转到 GeneralCtrls.CommUtil）
    /// </summary>
    public class Util
    {
        // 压力单位：与PumpPage单选按钮Tag一致（0 bar，1 MPa，2 psi，3 kgf/cm2），4 atm
        public const byte PRESS_BAR = 0;
        public const byte PRESS_MPA = 1;
        public const byte PRESS_PSI = 2;
        public const byte PRESS_KGC = 3;
        public const byte PRESS_ATM = 4;

        // 每单位合多少bar
        private static readonly float[] toBar = new float[] { 1f, 10f, 0.0689476f, 0.980665f, 1.01325f };
        /// <summary>
        /// Indexed by the same unit code as toBar.
        /// </summary>
        private static readonly string[] unitStrs = new string[] { "bar", "MPa", "psi", "kgf/cm2", "atm" };

        /// <summary>
        /// 压力单位换算；未知单位返回null
        /// </summary>
        public static float? convertPressUnit(float value, int from, int to)
        {
            // An out-of-range code on either side gives null rather than an exception.
            if (from < 0 || to < 0 || from >= toBar.Length || to >= toBar.Length) return null;
            if (from == to) return value;
            // Through bar: 2 MPa to psi is 2 × 10 / 0.0689476, about 290.08 psi.
            return value * toBar[from] / toBar[to];
        }

        public static string getPressUnitStr(byte unit)
        {
            // A byte is never negative, so only the upper bound is checked; unknown codes give an
            // empty string.
            return unit < unitStrs.Length ? unitStrs[unit] : "";
        }

        public static string getBytesToX2Str(byte[] validByte, bool space)
        {
            return CommUtil.getBytesToX2Str(validByte, space);
        }

        /// <summary>
        /// PLE10帧校验：从start起length个字节的异或
        /// </summary>
        public static byte GetCRC(byte[] b, int start, int length)
        {
            byte crc = 0;
            // With length 0 the result is 0; bytes 01 02 03 give 00 because 01 ^ 02 ^ 03 = 0.
            for (int i = start; i < start + length; i++) crc ^= b[i];
            return crc;
        }

        private static byte[] crc8Table;
        /// <summary>
        /// 查表CRC8（多项式0x07，初值0），从start起length个字节
        /// </summary>
        public static byte GetQuickCRC8(byte[] b, int start, int length)
        {
            // The table is built on the first call and reused afterwards.
            if (crc8Table == null)
            {
                byte[] t = new byte[256];
                for (int i = 0; i < 256; i++)
                {
                    int c = i;
                    // Shifts one bit at a time, XORing in 0x07 when the top bit falls out; c goes
                    // past 8 bits, and the cast below keeps the low byte.
                    for (int j = 0; j < 8; j++) c = (c & 0x80) != 0 ? ((c << 1) ^ 0x07) : (c << 1);
                    t[i] = (byte)c;
                }
                crc8Table = t;
            }
            byte crc = 0;
            // Each byte XORed into the running CRC indexes the table; the single byte 01 gives 07,
            // since 01 shifted eight times reaches 0x100 and 0x100 ^ 0x07 keeps 07.
            for (int i = start; i < start + length; i++) crc = crc8Table[crc ^ b[i]];
            return crc;
        }
    }

    /// <summary>
    /// 网络工作站（GCKC帧）的命令码
    /// </summary>
    public enum CmdDefs : byte
    {
        CyfxDataReq = 0x10,
        CyfxDataReq1 = 0x11,
        CyfxDataReq2 = 0x12,// 采集数据
        /// <summary>
        /// 48 and 49 are 0x30 and 0x31.
        /// </summary>
        WebParamQuery = 48,
        WebParamSet = 49,
        StartChnl = 0x96,
        StopChnl = 0x97,
    }

    /// <summary>
    /// 读取 ini 文件（config.ini 的 [section] key=value）
    /// </summary>
    public class FileService
    {
        private string path;
        public FileService(string path)
        {
            this.path = path;
        }

        /// <summary>
        /// 读取 section 下 key 的值；文件或键不存在时返回 def
        /// </summary>
        public string ReadValue(string section, string def, string key)
        {
            // If the path as given is missing, backslashes are changed to the platform separator,
            // so "cfg\config.ini" is tried as "cfg/config.ini" on Unix.
            string p = File.Exists(path) ? path : path.Replace('\\', Path.DirectorySeparatorChar);
            if (!File.Exists(p)) return def;
            string cur = null;
            foreach (string raw in File.ReadAllLines(p, Encoding.UTF8))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith(";") || line.StartsWith("#")) continue;
                // A header sets the current section; keys above the first header have a null
                // section and match no section name.
                if (line.StartsWith("[") && line.EndsWith("]")) { cur = line.Substring(1, line.Length - 2).Trim(); continue; }
                int eq = line.IndexOf('=');
                // Section names match ignoring case, but keys match exactly. eq > 0 rules out an
                // empty key, and the first match wins over later duplicates.
                if (eq > 0 && string.Equals(cur, section, StringComparison.OrdinalIgnoreCase)
                    && line.Substring(0, eq).Trim() == key)
                    return line.Substring(eq + 1).Trim();
            }
            return def;
        }
    }
}
