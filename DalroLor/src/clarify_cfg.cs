/*
 * Stores pump settings (flow and a pressure range) that can be copied from another instance,
 * written to and read from a binary stream, and formatted for display in a chosen pressure unit.
 * The static Constant class reads switches from config.ini beside the executable on every property
 * access and holds a shared title and font. Send10Tv2_11 and Trigger10Tv2_11 send fixed byte
 * commands by placing them on the serial port's send queue instead of writing them directly. A
 * work-site data subclass and a command struct complete the file.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using HardCtrl;
using GeneralCtrls;
using System.Reflection;
using log4net;
namespace DalroLor
{
    #region PmpSet
    /// <summary>
    /// 泵颗粒data
    /// </summary>
    public class PmpSet : CtrlData
    {
        /// <summary>
        /// 手动色谱地名称.
        /// </summary>
        public string name;
        /// <summary>
        /// 流速
        /// </summary>
        public float flow = 1f;
        /// <summary>
        /// 最大压力
        /// </summary>
        public float maxPress = 200f;
        /// <summary>
        /// 最小压力
        /// </summary>
        public float minPress = 1f;

        /// <summary>
        /// Static, so every PmpSet shares one string table for its display labels.
        /// </summary>
        private static DalroLorStrs strs = new DalroLorStrs();

        /// <summary>
        /// The base check runs first; if obj is not a PmpSet, "as" yields null, reading p.name
        /// throws, and the catch turns that into false.
        /// </summary>
        public override bool LoadFrom(object obj)
        {
            if (!base.LoadFrom(obj)) return false;
            PmpSet p = obj as PmpSet;
            try
            {
                this.name = p.name;
                this.flow = p.flow;
                this.maxPress = p.maxPress;
                this.minPress = p.minPress;

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// The write order of name, flow, maxPress, minPress must match Load exactly.
        /// BinaryWriter.Write(string) throws on null, so name must be set before saving.
        /// </summary>
        public override void Save(BinaryWriter bw)
        {
            bw.Write(this.name);
            bw.Write(this.flow);
            bw.Write(this.maxPress);
            bw.Write(this.minPress);
        }

        /// <summary>
        /// Reads the fields in the same order Save wrote them; a mismatch would shift every later
        /// value.
        /// </summary>
        public override void Load(BinaryReader br)
        {
            this.name = br.ReadString();
            this.flow = br.ReadSingle();
            this.maxPress = br.ReadSingle();
            this.minPress = br.ReadSingle();


        }

        /// <summary>
        /// Stored pressures are passed with 0 as the source unit and converted to unit for display.
        /// For example, flow 1 prints as "1.000" with three decimals, while pressures use one.
        /// </summary>
        public string ToString(byte unit)
        {
            return strs.Flow + "[mL/min]: " + flow.ToString("0.000") +
                ", " + strs.PressMax + "[" + Util.getPressUnitStr(unit) + "]: " +
                Util.convertPressUnit(maxPress, 0 , unit).Value.ToString("0.0")
                + ", " + strs.PressMin + "[" + Util.getPressUnitStr(unit) + "]: " +
                 Util.convertPressUnit(minPress, 0 , unit).Value.ToString("0.0");
        }

    }
    #endregion

    /// <summary>
    /// 常量配置
    /// </summary>
    public class Constant
    {
        /// <summary>
        /// These are the ASCII DLE, STX and ETX control byte values.
        /// </summary>
        public const byte DLE = 0x10;
        public const byte STX = 0x02;
        public const byte ETX = 0x03;

        public const byte P_HOST = 0x20;
        public const int DTCR_ZERO_NUM = 4;

        private static ILog log = LogManager.GetLogger(
                                MethodInfo.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// 是否是测试环境.
        /// </summary>
        public static bool TEST
        {
            // The file is read again on each access with no caching; only the exact lowercase
            // "true" enables it, and a missing key yields "false".
            get
            {
                FileService fs = new FileService(Application.StartupPath + @"\config.ini");
                string value = fs.ReadValue("config", "false", "test");
                return value.Equals("true");
            }
        }

        /// <summary>
        /// 系统版本.
        /// </summary>
        public static uint Edition
        {
            // A missing key gives "0"; a value that does not parse as uint is logged with its text
            // and also yields 0.
            get
            {
                string value = null;
                try
                {
                    FileService fs = new FileService(Application.StartupPath + @"\config.ini");
                    value = fs.ReadValue("config", "0", "edition");
                    return uint.Parse(value);
                }
                catch (Exception e)
                {
                    log.Error(e.Message + "edition=" + value);
                    log.Error(e.StackTrace);
                    return 0;
                }
            }
        }

        /// <summary>
        /// 是否启用加密狗.
        /// </summary>
        public static bool Safedog
        {
            get
            {
                FileService fs = new FileService(Application.StartupPath + @"\config.ini");
                string value = fs.ReadValue("config", "false", "safedog");
                return value.Equals("true");
            }
        }

        /// <summary>
        /// 系统标题.
        /// </summary>
        static string title;
        public static string Title
        {
            set
            {
                title = value;
            }

            get
            {
                return title;
            }
        }

        /// <summary>
        /// A single static Font object shared by every caller.
        /// </summary>
        public static Font font = new Font("宋体", 7);
    }



    #region WorkSiteDataVI2010
    class WorkSiteDataVI2010 : WorkSiteData
    {
        public WorkSiteDataVI2010()
        {
            // Set in the constructor, so it does not depend on DefaultData being called.
            shCtrlZero = true;
        }

        public override void DefaultData()
        {
            // The base defaults run first so that the freq value of 60 set next overrides whatever
            // the base assigned.
            base.DefaultData();

            freq = 60;
        }
    }
    #endregion

    public class Send10Tv2_11 : Send
    {
        public Send10Tv2_11(CtrlP ctrlP)
            : base(ctrlP)
        { }

        public void SendCmd(byte[] value, string info)
        {
            // The command is dropped without notice if the instrument is not in use or the port is
            // closed.
            if (!sendCtrl.IsInsUsing || !sendCtrl.com.IsOpen) return;

            // The log text begins with hwc as two hex digits, so hwc 0x20 gives "[20]", followed
            // by the port name.
            string str = "[" + sendCtrl.hwc.ToString("X2") + "]" +
                              "[" + sendCtrl.com.Name + "]" +
                              "【CMD】:" + info;//信息
            Cmd cmd = new Cmd();
            cmd.cmd = value;
            cmd.info = str;
            sendCtrl.com.sendQueue.Enqueue(cmd);
        }
    }

    public class Trigger10Tv2_11 : CtrlP
    {
        private Send10Tv2_11 send;
        public Trigger10Tv2_11(Hard hard, string name, byte hwc, Com com, Resolve resolve)
            : base(hard, name, hwc, com, resolve)
        {
            send = new Send10Tv2_11(this);
        }

        public void TriggerStart()
        {
            // The start and end commands are identical except for the second-to-last byte, 0x01
            // here and 0x00 in TriggerEnd.
            byte[] cmd = new byte[] { 0x27, 0x06, 0x00, 0x00, 0x00, 0x01, 0x00, 0x00, 0x00, 0x01, 0x2e};
            send.SendCmd(cmd, "触发开始");
        }

        public void TriggerEnd()
        {
            byte[] cmd = new byte[] { 0x27, 0x06, 0x00, 0x00, 0x00, 0x01, 0x00, 0x00, 0x00, 0x00, 0x2e};
            send.SendCmd(cmd, "触发结束");                                                           
        }
    }

    /// <summary>
    /// 需要往下位机发送的消息.
    /// </summary>
    public struct L2Cmd
    {
        public string hwc;
        /// <summary>
        /// 发送的数据.
        /// </summary> 
        public byte[] cmd;
        /// <summary>
        ///  需要打印的信息.
        /// </summary>
        public string info;
        //标志:用来判断是読命令还是写命令.
        public string flag;
    }
}
