/*
 * MyText derives from HardCtrl.Text and holds the display texts for the pump, sampler, column
 * thermostat and detector screens as public string fields. Each field is set once, when the object
 * is built, from SS.ps, which is passed one literal holding the Chinese text, a NUL character,
 * then the English text. Forms read these fields by name, so renaming a field breaks every caller,
 * while editing a literal only changes the words in it.
 */
using HardCtrl;

namespace GeneralCtrls
{
    /*表示一个自定义语言*/
    public class MyText : HardCtrl.Text
    {
        //pump
        public string Query = SS.ps("查询\0Query");
        public string Write = SS.ps("写入\0Write");
        public string Sets = SS.ps("设置\0Sets");
        /// <summary>
        /// The unit in brackets is part of the label in both languages, as in Freq[Hz].
        /// </summary>
        public string Freq = SS.ps("频率[Hz]\0Freq[Hz]");
        public string Sampler = SS.ps("进样器\0Sampler");
        public string AutoSampler = SS.ps("自动进样器\0AutoSampler");
        public string Pump = SS.ps("泵\0Pump");
        public string PumpSY = SS.ps("输液泵\0Pump");
        /// <summary>
        /// PumpSY and PumpF share the English half "Pump", so only their Chinese halves tell them
        /// apart.
        /// </summary>
        public string PumpF = SS.ps("四元泵\0Pump");
        public string Valve = SS.ps("比例阀\0Proportioner");
        public string Thermostat = SS.ps("柱温箱\0Thermostat");
        public string Detector = SS.ps("检测器\0Detector");
        public string Channel = SS.ps("通道\0Channel");
        public string Current = SS.ps("当前:\0Current:");
        public string DisConn = SS.ps("断开\0DisConn");
        public string Status = SS.ps("状态\0Status");
        public string Equiped = SS.ps("已配置\0Equiped");
        public string Connect = SS.ps("连接\0Connect");
        public string Connected = SS.ps("已连接\0Connected");

        public string Time = SS.ps("时间\0Time");
        public string Solvent = SS.ps("溶剂\0Solvent");
        public string Color = SS.ps("颜色\0Color");
        public string Init = SS.ps("初始\0Init.");
        public string Flow = SS.ps("流速\0Flow");
        public string Gradient = SS.ps("梯度\0Gradient");
        /// <summary>
        /// This message follows the removal of invalid gradient rows. The English half only asks
        /// the user to check the grid and does not mention the deletion.
        /// </summary>
        public string CheckGradient = SS.ps("请检查梯度表,不合法的记录已删除\0Please check gradient gridview");
        //thermo
        public string IniTemp = SS.ps("初温[℃]\0Ini Temp.[℃]");
        public string IniTempHoldTime = SS.ps("初温保持[min]\0Ini Temp Hold[min]");
        public string Temperature = SS.ps("温度\0Temperature");
        /// <summary>
        /// The \n in each half splits the label into two lines, name above unit, such as "UpRate"
        /// over "[℃/min]". The NUL separator comes after the whole first half.
        /// </summary>
        public string UpRate = SS.ps("升温\n[℃/min]\0UpRate\n[℃/min]");
        public string EndTemp = SS.ps("终温\n[℃]\0EndTemp\n[℃]");
        public string HoldTime = SS.ps("保持\n[min]\0Hold\n[min]");
        public string VirtualSample = SS.ps("虚拟采集！\0Virtual Sampling!");
        public string Counter = SS.ps("计数器\0Counter");

        public string SetTemp = SS.ps("设定温度[℃]\0Set temp.[℃]");
   
        public string ClmInfo = SS.ps("柱信息\0Column info");
        public string CurTemp = SS.ps("当前温度\0Current temp.");

        //Detector
        public string WaveLength = SS.ps("波长[nm]\0Wave Len.[nm]");
        public string RistTime = SS.ps("响应[sec]\0Rist Time[sec]");

        public string OperatePump = SS.ps("操作泵\0Pump operate");
        public string StartPump = SS.ps("启动\0Start");
        public string StopPump = SS.ps("停止\0Stop");
        /// <summary>
        /// Both halves carry a second line asking the user to confirm the purge valve is open.
        /// </summary>
        public string PurgePump = SS.ps("冲洗\n请确认排空阀已打开！\0Purge\nPlease asure that the valve is opened!");
        public string Lamp = SS.ps("灯\0Lamp");
        /// <summary>
        /// OpenLamp, Open and the Chinese half of Load use the same word. They are separate fields,
        /// so changing one leaves the others as they are.
        /// </summary>
        public string OpenLamp = SS.ps("打开\0Open");
        public string CloseLamp = SS.ps("关闭\0Close");
        public string Use = SS.ps("使用\0Use");

        public string InjNo = SS.ps("瓶号\0No");
        public string InjNum = SS.ps("针数\0Inj. Num");
        public string SampleID = SS.ps("样品ID\0SampleID");
        public string Amount = SS.ps("浓度\0Amount");
        /// <summary>
        /// Volumn and Volume are different fields with different Chinese halves, so each keeps its
        /// own text.
        /// </summary>
        public string Volumn = SS.ps("体积\0Volumn");

        public string File = SS.ps("文件名\0File Name");

        public string InsConfigFile = SS.ps("仪器配置文件\0Ins. Config File");
        public string ChromProcFile = SS.ps("谱图处理文件\0Chrom Process File");
        public string Print = SS.ps("打印\0Print");

        public string Volume = SS.ps("样品量\0Volume");
        public string ChkInjRow = SS.ps("请检查当前进样行\0Please check the current injection row");

        public string ResetStatus = SS.ps("重置-状态列\0Reset-Status Col.");

        public string InsertN = SS.ps("插入行数\0Insert num");
        public string Delete = SS.ps("删除\0Delete");
        public string Insert = SS.ps("插入\0Insert");
        public string Reset = SS.ps("重置\0Reset");
        public string Down = SS.ps("下移\0Down");
        public string Up = SS.ps("上移\0Up");
        public string Unknown = SS.ps("未知\0Unknown");
        public string Open = SS.ps("打开\0Open");

        public string Yes = SS.ps("是\0Yes");
        public string No = SS.ps("否\0No");


        //gui
        public string Setting = SS.ps("设置\0Setting");

        public string View = SS.ps("查看\0View");

        public string Default = SS.ps("默认\0Default");
        public string Load = SS.ps("打开\0Load");
        public string Save = SS.ps("保存\0Save");
        public string SaveAs = SS.ps("另存为\0Save As");

        public string Update = SS.ps("更新\0Update");
        public string New = SS.ps("新增\0New");
        public string Edit = SS.ps("编辑\0Edit");


        //device comm
        public string FileNameFmt = SS.ps("文件名格式\0File Name Format");
        public string ComMode = SS.ps("通讯方式\0Communicate Mode");

        /// <summary>
        /// The Except_ prefix marks the texts used for failed file writes and reads, kept apart
        /// from the control labels.
        /// </summary>
        public string Except_FileWriteError = SS.ps("文件写入失败\0Write file failed");
        public string Except_FileReadError = SS.ps("文件读取失败\0Read file failed");

    }
}
