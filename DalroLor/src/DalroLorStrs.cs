/*
 * Holds the texts shown on the instrument screens: labels for pump, detector, autosampler, oven,
 * network and serial settings, status words, and validation or error messages. Each public string
 * field is set once by passing SS.ps one string that contains a Chinese text, a NUL character,
 * then an English text. The class has no methods and reads no state of its own. Other code reads a
 * text by creating an instance and reading a field. Every text is a separate field, so two fields
 * with identical text stay independent when one is edited.
 */
using System;
using System.Linq;
using GeneralCtrls;
using HardCtrl;

namespace DalroLor
{
    /// <summary>
    /// In C#, these field initializers run in declaration order and before the MyText constructor
    /// runs. That means every SS.ps call below has finished before any base-class constructor code
    /// executes.
    /// </summary>
    public class DalroLorStrs:MyText
    {
        /// <summary>
        /// These are instance fields, so each DalroLorStrs object runs every SS.ps call when it is
        /// constructed. The selected language is fixed at that moment, and an object built before a
        /// language switch keeps the old texts until a new one is made.
        /// </summary>
        public string Trigger = SS.ps("触发器" + '\0' + "Trigger");
        /// <summary>
        /// Each argument starts with a string literal, so the C# + operator appends the '\0' char
        /// to a string as a U+0000 character. It does not add char codes. If a chain were reordered
        /// to begin with two chars, such as '\n' + '\0', the chars would be summed as integers
        /// instead, and the result would not contain the intended separator.
        /// </summary>
        public string PressUnit = SS.ps("压力单位" + '\0' + "Pressure Unit");
        public string PressMin = SS.ps("最小" + '\0' + "Min");
        public string PressMax = SS.ps("最大" + '\0' + "Max");
        public string SetZero = SS.ps("归零" + '\0' + "Set Zero");
        /// <summary>
        /// Fields 21 to 31 share the dm prefix, except DtcrMode itself. They hold the detector mode
        /// title, its three modes (single, program, scan), and the scan settings labels (power,
        /// absorbance, start, end, step).
        /// </summary>
        public string DtcrMode = SS.ps("检测器模式" + '\0' + "Detector Mode");
        public string dmSingle = SS.ps("单波长" + '\0' + "Single Wave");
        public string dmProgram = SS.ps("程序波长" + '\0' + "Program Wave");
        public string dmScan = SS.ps("波长扫描" + '\0' + "Scan Wave");
        public string dmScanMode = SS.ps("扫描模式" + '\0' + "Scan Mode");
        public string dmScanSet = SS.ps("扫描设置" + '\0' + "Scan Set");
        public string dmPower = SS.ps("能量" + '\0' + "Power");
        public string dmLight = SS.ps("吸光度" + '\0' + "Light");
        public string dmStart = SS.ps("起始" + '\0' + "Start");
        public string dmEnd = SS.ps("结束" + '\0' + "End");
        public string dmStep = SS.ps("步长" + '\0' + "Step");
        public string TimeR= SS.ps("时长" + '\0' + "Time Len.");
        public string RistTimeStr = SS.ps("响应时间" + '\0' + "Rist Time.");
        public string WaveStr = SS.ps("波长设置" + '\0' + "Rist Time.");

        /// <summary>
        /// The '\n' sits inside each half, before the '\0', so both languages get a two-line column
        /// header. The argument is "波长\n[nm]\0Wave\n[nm]": the first half is "波长" then "[nm]" on a
        /// second line, and the second half is "Wave" then "[nm]".
        /// </summary>
        public string clmWave = SS.ps("波长" + '\n' + "[nm]" + '\0' + "Wave" + '\n' + "[nm]");
        public string clmBlankValue = SS.ps("空白" + '\n' + "[mAu]" + '\0' + "BlankValue" + '\n' + "[mAu]");
        public string ScanBlank = SS.ps("扫描空白" + '\0' + "Scan Blank");
        public string SpecialWave = SS.ps("特征波长" + '\0' + "SpecialWave");
        public string ViewWave = SS.ps("查看波长" + '\0' + "ViewWave");
        /// <summary>
        /// A two-line message: the first line names the field and unit, and the second states the
        /// accepted range of 190 to 720 nm, inclusive as written in brackets. This field is only
        /// text and enforces nothing. Any check that matches it must be kept in step by hand.
        /// </summary>
        public string OutWave = SS.ps("波长[nm]:" + '\n' + "要求[190—720]nm！" + '\0' + "Wave Len.[nm]:" + '\n' + "Must [190—720]nm!");
        /// <summary>
        /// The interval is written half-open, "(0—3.000]", meaning above 0 and up to and including
        /// 3.000. A value of exactly 0 falls outside the stated range, and 3.000 falls inside it.
        /// The message has no field-name line, unlike the neighbouring Out* texts.
        /// </summary>
        public string OutAu = SS.ps( "要求(0—3.000]！" + '\0' + "Must (0—3.000]!");
        /// <summary>
        /// Same two-line layout as OutWave. The range stated is 1 to 9 seconds, inclusive.
        /// </summary>
        public string OutRistTime = SS.ps("响应[sec]:" + '\n' + "要求[1—9]！" + '\0' + "Rist Time[sec]:" + '\n' + "Must [1—9]!");
        public string OutTime = SS.ps("时间[min]:" + '\n' + "要求[0-600]min！" + '\0' + "Time.[nm]:" + '\n' + "Must [0-600]min!");
        public string OutFormat = SS.ps("请输入有效格式！" + '\0' + "Please enter valid format!");
        public string Note = SS.ps("请勿使仪器同时链接不同硬件!" + '\0' + "??");
        public string ExternCtrl = SS.ps("外部控制" + '\0' + "Extern Ctrl");
        public string Style = SS.ps("方式" + '\0' + "Style");
        /// <summary>
        /// StartOnly, StartStart and StartStop label external-control styles, under the ExternCtrl
        /// and Style titles above. Rise and Trail label the two signal edges.
        /// </summary>
        public string StartOnly = SS.ps("仅开始" + '\0' + "Start-Only");
        public string StartStart = SS.ps("开始-开始" + '\0' + "Start-Start");
        public string StartStop = SS.ps("开始-结束" + '\0' + "Start-Stop");
        public string Rise =SS.ps("上升沿" + '\0' + "Rising Edge");
        public string Trail = SS.ps("下降沿" + '\0' + "Trailing Edge");
        public string ChnlName = SS.ps("通道名" + '\0' + "Channel Name");
        public string ChnlSignal = SS.ps("实时信号" + '\0' + "Real Signal");
        public string Name = SS.ps("名称" + '\0' + "Name");
        public string Pressure = SS.ps("压力" + '\0' + "Pressure");
        public string PressMinMax = SS.ps("压力范围" + '\0' + "Min-Max P.");
        /// <summary>
        /// Pump_Stop through Pump_Under hold the pump state words. They include the over- and
        /// under-pressure states used alongside the PressMin and PressMax labels.
        /// </summary>
        public string Pump_Stop = SS.ps("停止" + '\0' + "Stoped");
        public string Pump_Readying = SS.ps("准备中" + '\0' + "Readying");
        public string Pump_Ready = SS.ps("准备好" + '\0' + "Ready");
        /// <summary>
        /// The English half differs from Pump_Ready's, so in English a running pump and a ready
        /// pump show different words.
        /// </summary>
        public string Pump_Run = SS.ps("运行中" + '\0' + "Running");
        /// <summary>
        /// Wash has the same text in both halves as AutoSmpl_Wash. It is a separate field, so
        /// editing one leaves the other unchanged.
        /// </summary>
        public string Wash = SS.ps("清洗" + '\0' + "Wash");
        public string Pump_Prog = SS.ps("程序" + '\0' + "Prog");
        public string Pump_Adjust = SS.ps("调整中" + '\0' + "Adjust");
        public string Pump_Over = SS.ps("泵过压" + '\0' + "Over");
        public string Pump_Under = SS.ps("泵欠压" + '\0' + "Under");
        public string Start = SS.ps("开始" + '\0' + "Start");
        public string Stop = SS.ps("停止" + '\0' + "Stop");
        public string PumpQuat = SS.ps("四元泵" + '\0' + "PumpQuat");
        public string WorkSite = SS.ps("工作站" + '\0' + "WorkSite");
        /// <summary>
        /// IpAddress through CheckIP, together with SubnetMask and Gateway further down, label
        /// network settings.
        /// </summary>
        public string IpAddress = SS.ps("IP地址" + '\0' + "Ip Address");
        public string WideIP = SS.ps("广域IP" + '\0' + "Wide IP");
        public string LocalIP = SS.ps("本地IP" + '\0' + "Local IP");
        public string CheckIP = SS.ps("检测IP" + '\0' + "Check IP");
        public string SampleFreq = SS.ps("采样频率" + '\0' + "Sample Freq");
        /// <summary>
        /// Every field whose name ends in an underscore carries a unit in its Chinese half: here
        /// "(ml/min)" in parentheses, and elsewhere in square brackets such as "[ul]", "[min]" or
        /// "[℃]". Names without the underscore do not follow this rule. For example, clmWave and
        /// OutWave also carry units.
        /// </summary>
        public string Flow_ = SS.ps("流速(ml/min)" + '\0' + "Flow(ml/min)");
        public string Time_ = SS.ps("时间(min)" + '\0' + "Time(min)");
        public string PumpWashSet = SS.ps("清洗设置" + '\0' + "Wash Set");
        public string Scan = SS.ps("扫描" + '\0' + "Scan");
        public string SubnetMask = SS.ps("子网掩码" + '\0' + "Subnet Mask");
        public string Gateway = SS.ps("网关" + '\0' + "Gateway");
        public string LocalManager = SS.ps("本地处理" + '\0' + "Local Manager");
        public string BusiManager = SS.ps("业务主管" + '\0' + "Business Manager");
        public string SuperManager = SS.ps("上级主管" + '\0' + "Super Manager");
        public string Param = SS.ps("参数" + '\0' + "Parameter");
        /// <summary>
        /// Port, Baud, Parity, Odd and Even label serial link settings. Odd and Even are the two
        /// parity choices offered as texts here.
        /// </summary>
        public string Port = SS.ps("串口" + '\0' + "Port");
        public string Baud = SS.ps("波特率" + '\0' + "Baud");
        public string Parity = SS.ps("校验位" + '\0' + "Parity");
        public string Odd = SS.ps("奇校验" + '\0' + "Odd");
        public string Even = SS.ps("偶检验" + '\0' + "Even");
        public string ComDescription = SS.ps("通讯描述" + '\0' + "Description");
        public string Product = SS.ps("产品" + '\0' + "Product");
        public string DLamp = SS.ps("氘灯" + '\0' + "Deuterium Lamp");
        public string TLamp = SS.ps("钨灯" + '\0' + "Tungsten Lamp");

        /// <summary>
        /// From this field down to AutoSmplStatus_RDY, the AutoSmpl prefix groups the autosampler
        /// texts. These cover its system settings, analysis method, injection operation and
        /// syringe.
        /// </summary>
        public string AutoSmpl_System = SS.ps("系统设置" + '\0' + "System");
        public string AutoSmpl_Analy = SS.ps("分析方法" + '\0' + "Analysis");
        public string AutoSmpl_Operate = SS.ps("进针操作" + '\0' + "Operate");
        public string AutoSmpl_Syring = SS.ps("注射器" + '\0' + "Syring");
        public string AutoSmpl_StartType = SS.ps("控制方式" + '\0' + "Control Mode");
        public string AutoSmpl_WashNeedle = SS.ps("洗针深度" + '\0' + "Wash Needle Depth");
        /// <summary>
        /// From this field through AutoSmpl_SampleLoopVolume_, the unit appears only in the Chinese
        /// half. The English texts therefore carry no unit, despite the trailing underscore in the
        /// name.
        /// </summary>
        public string AutoSmpl_VialSensorDepth_ = SS.ps("小瓶传感器深[mm]" + '\0' + "Vial Sensor Depth");
        public string AutoSmpl_AirSegment_ = SS.ps("空气段[ul]" + '\0' + "Air Segment");
        public string AutoSmpl_LiquidWaitTime_ = SS.ps("液体等待时间[min]" + '\0' + "Liquid Wait Time");
        public string AutoSmpl_TransferSegment_ = SS.ps("转换段[ul]" + '\0' + "Transfer Segment");
        public string AutoSmpl_ExtraVolume_ = SS.ps("额外体积[ul]" + '\0' + "Extra Volume");
        public string AutoSmpl_ImpulseLength_ = SS.ps("脉冲宽度[sec.]" + '\0' + "Impulse Length");
        public string AutoSmpl_SampleLoopVolume_ = SS.ps("进样环体积[ul]" + '\0' + "Sample Loop Volume");
        public string AutoSmpl_SyringType = SS.ps("注射器式" + '\0' + "Syring Type");
        public string AutoSmpl_UseVialSensor = SS.ps("用小瓶传感器" + '\0' + "Use Vial Sensor" );
        public string AutoSmpl_Control = SS.ps("反控" + '\0' + "Control");
        public string AutoSmpl_SelfControl = SS.ps("自控" + '\0' + "Self Control");
        public string AutoSmpl_Specification_ = SS.ps("注射器规格[ul]" + '\0' + "Specification[ul]");
        /// <summary>
        /// Several labels exist in pairs, one with a unit and one without. Specification_ and
        /// Specification, SmplVolume_ and SmplVolume, WaitTime_ and WaitTime, and AnalyTime_ and
        /// AnalyTime are the pairs. Each member of a pair is edited separately.
        /// </summary>
        public string AutoSmpl_Specification = SS.ps("注射器规格" + '\0' + "Specification");
        public string AutoSmpl_BigDrive = SS.ps("大驱动" + '\0' + "Big Drive");
        public string AutoSmpl_SmallDrive = SS.ps("小驱动" + '\0' + "Small Drive");
        public string AutoSmpl_Needle = SS.ps("针" + '\0' + "Needle");
        public string AutoSmpl_Sample = SS.ps("进样" + '\0' + "Sample");
        public string AutoSmpl_Wash = SS.ps("清洗" + '\0' + "Wash");
        public string AutoSmpl_Function = SS.ps("方法" + '\0' + "Function");
        public string AutoSmpl_INeedle_ = SS.ps("注射针[mm]" + '\0' + "Injection Needle[mm]");
        public string AutoSmpl_ANeedle_ = SS.ps("通气针[mm]" + '\0' + "Air Needle[mm]");
        public string AutoSmpl_BeforeWP = SS.ps("前(排水口)" + '\0' + "Before(WP)");
        public string AutoSmpl_BeforeIP = SS.ps("前(进样口)" + '\0' + "Before(IP)");
        public string AutoSmpl_AfterWP = SS.ps("后(排水口)" + '\0' + "After(WP)");
        public string AutoSmpl_AfterIP = SS.ps("后(进样口)" + '\0' + "After(IP)");
        public string AutoSmpl_Speed_ = SS.ps("速度[%]" + '\0' + "Speed[%]");
        public string AutoSmpl_WashVolume_ = SS.ps("清洗量[ul]" + '\0' + "Volume[ul]");
        public string AutoSmpl_SmplVolume_ = SS.ps("进样量[ul]" + '\0' + "Volume[ul]");
        public string AutoSmpl_SmplVolume = SS.ps("进样量" + '\0' + "Volume");
        public string AutoSmpl_Location = SS.ps("位置" + '\0' + "Location");
        public string AutoSmpl_WaitTime_ = SS.ps("等待时间[min]" + '\0' + "Wait Time[min]");
        public string AutoSmpl_WaitTime = SS.ps("等待时间" + '\0' + "Wait Time");
        public string AutoSmpl_AnalyTime_ = SS.ps("分析时间[min]" + '\0' + "Analy Time[min]");
        public string AutoSmpl_AnalyTime = SS.ps("分析时间" + '\0' + "Analy Time");

        /// <summary>
        /// AutoSmpl_Wait, AutoSmpl_Used and AutoSmpl_Start are per-vial sample states: waiting to
        /// be injected, already injected, and being injected.
        /// </summary>
        public string AutoSmpl_Wait = SS.ps("待进样" + '\0' + "Wait");
        public string AutoSmpl_Used = SS.ps("已进样" + '\0' + "Used");
        public string AutoSmpl_Start = SS.ps("进样中" + '\0' + "Start");
        public string AutoSmpl_Sequence = SS.ps("顺序" + '\0' + "Sequence");
        public string AutoSmpl_VialNo = SS.ps("瓶号" + '\0' + "VialNo");
        public string AutoSmpl_Name = SS.ps("名称" + '\0' + "Name");
        /// <summary>
        /// AutoSmpl_Count is the number of injections per row. Error_CheckCount below states that
        /// it must be greater than 0.
        /// </summary>
        public string AutoSmpl_Count = SS.ps("针数" + '\0' + "Count");
        public string AutoSmpl_Type = SS.ps("类型" + '\0' + "Sample Type");
        public string AutoSmpl_VialError = SS.ps("出错瓶号" + '\0' + "VialError");
        public string AutoSmpl_StandardSample = SS.ps("标准样" + '\0' + "Standard Sample");
        public string AutoSmpl_UnknownSample = SS.ps("未知样" + '\0' + "Unknown sample");

        
        /// <summary>
        /// The longest text here, a single-line instruction with no '\n' in either half. Any
        /// wrapping depends on the control that shows it.
        /// </summary>
        public string AutoSmpl_Note = SS.ps("文件名格式、仪器配置文件和谱图处理文件请点击文本框后选择" + '\0' + "The file name format, instrument configuration files and spectral file Click the text box to choose");
        public string AutoSmpl_WashTimes = SS.ps("清洗次数" + '\0' + "Wash Times");


        /// <summary>
        /// General device state words, followed by the Wait, Sample and Analy phases.
        /// </summary>
        public string Idle = SS.ps("空闲" + '\0' + "Idle");
        public string Busy = SS.ps("忙碌" + '\0' + "Busy");
        public string Error = SS.ps("出错" + '\0' + "Error");
        public string Wait = SS.ps("等待" + '\0' + "Wait");
        public string Sample = SS.ps("进样" + '\0' + "Sample");
        public string Analy = SS.ps("分析" + '\0' + "Analy");

        /// <summary>
        /// The AutoSmplStatus fields hold one text per autosampler step or state: needle moves,
        /// sample and air segments, wash ports, axis initialisation, ready and vial error.
        /// </summary>
        public string AutoSmplStatus_START = SS.ps("开始" + '\0' + "Start");
        public string AutoSmplStatus_INJECT = SS.ps("开始分析" + '\0' + "Inject");
        public string AutoSmplStatus_NTV = SS.ps("插入针" + '\0' + "Move Needles to Vial");
        public string AutoSmplStatus_NU = SS.ps("收回针" + '\0' + "Move Needles Up" );
        public string AutoSmplStatus_NTIP = SS.ps("插入进样口" + '\0' + "Move Needles To Injection Port");
        public string AutoSmplStatus_NTWP = SS.ps("插入清洗口" + '\0' + "Move Needles To Wash Port");
        public string AutoSmplStatus_IJS = SS.ps("进样" + '\0' + "Injecting Sample");
        public string AutoSmplStatus_TSA = SS.ps("取样" + '\0' + "Taking Sample");
        public string AutoSmplStatus_CVS = SS.ps("检查瓶" + '\0' + "Checking Vial Sensor");
        public string AutoSmplStatus_TAA = SS.ps("注入空气段" + '\0' + "Taking Air Segment");
        public string AutoSmplStatus_STS = SS.ps("注入转换段" + '\0' + "Taking Transfer Segment");
        public string AutoSmplStatus_TGV = SS.ps("移动到小瓶" + '\0' + "Moving to Vial");
        public string AutoSmplStatus_MTIP = SS.ps("移动到进样口" + '\0' + "Moving to Injection Port");
        public string AutoSmplStatus_MTWP = SS.ps("移动到清洗口" + '\0' + "Moving to Wash Port");
        /// <summary>
        /// WAIP and WBIP have identical text in both halves, and so do WAWP and WBWP. The English
        /// halves end with a trailing space.
        /// </summary>
        public string AutoSmplStatus_WAIP = SS.ps("进样口清洗" + '\0' + "Wash: Injection Port ");
        public string AutoSmplStatus_WAWP = SS.ps("清洗口清洗" + '\0' + "Wash: Wash Port ");
        public string AutoSmplStatus_WBIP = SS.ps("进样口清洗" + '\0' + "Wash: Injection Port ");
        public string AutoSmplStatus_WBWP = SS.ps("清洗口清洗" + '\0' + "Wash: Wash Port ");
        public string AutoSmplStatus_IAA = SS.ps("回到初始位" + '\0' + "Initialize all axis");
        public string AutoSmplStatus_RDY = SS.ps("准备中" + '\0' + "Ready");
        /// <summary>
        /// The English half begins with a space, so it reads as the end of a sentence placed after
        /// other text. The Chinese half reads as a complete phrase on its own.
        /// </summary>
        public string AutoSmplStatus_VERROR = SS.ps("瓶未检测到" + '\0' + " is missing");
        public string AutoSmpl_RemainTime = SS.ps("剩余时间" + '\0' + "Remain Time");


        public string CorrectParam = SS.ps("校正参数" + '\0' + "Correct Param");
        public string Message = SS.ps("消息" + '\0' + "Message");
        public string ViewLog = SS.ps("查看日志" + '\0' + "Log");
        public string ScanFilePath = SS.ps("扫描文件路径" + '\0' + "Scan File Path");
        public string PathChange = SS.ps("文件更改" + '\0' + "Change");
        public string Injector = SS.ps("进样口" + '\0' + "Injector");
        public string EValve = SS.ps("控制阀" + '\0' + "Control Valve");
        public string Auxiliary = SS.ps("辅助" + '\0' + "Auxiliary");
        public string Cylind = SS.ps("柱炉" + '\0' + "COL");
        public string HeatConduct = SS.ps("热导" + '\0' + "Heat Conduct");
        public string Control = SS.ps("控制" + '\0' + "Control");
        /// <summary>
        /// The fields from ProtectTemp_ to EndTemp_, plus InitTempHoldTime_ below, label oven and
        /// temperature-program settings in ℃ and minutes.
        /// </summary>
        public string ProtectTemp_ = SS.ps("保护[℃]" + '\0' + "Protect[℃]");
        public string SetTemp_ = SS.ps("设置[℃]" + '\0' + "Set[℃]");
        public string HoldValue = SS.ps("保持值" + '\0' + "Hold Value");
        public string Mode = SS.ps("模块" + '\0' + "Mode");
        public string Chinese = SS.ps("中文" + '\0' + "Chinese");
        public string English = SS.ps("英文" + '\0' + "English");
        public string MlRate_ = SS.ps("速率[ml/min]" + '\0' + "Rate[ml/min]");
        public string Gas = SS.ps("气体" + '\0' + "Gas");
        public string InitTime_ = SS.ps("初始时间[min]" + '\0' + "Init Time[min]");
        public string Value = SS.ps("值" + '\0' + "Value");
        public string Temp_ = SS.ps("温度[℃]" + '\0' + "Temp[℃]");
        public string TempRate_ = SS.ps("速率[℃/min]" + '\0' + "Rate[℃/min]");
        public string HoldTime_ = SS.ps("保持[min]" + '\0' + "Hold[min]");
        public string EndTemp_ = SS.ps("终温[℃]" + '\0' + "End Temp[℃]");
        public string Deduct = SS.ps("基线扣除" + '\0' + "Deduct");
        public string Polar = SS.ps("极性" + '\0' + "Polar");
        public string Range = SS.ps("量程" + '\0' + "Range");
        public string FileNo = SS.ps("文件号" + '\0' + "File No");
        public string InjTime_ = SS.ps("进样时间[min]" + '\0' + "Inject Time[min]");
        public string Tag = SS.ps("标识" + '\0' + "Tag");
        public string Version = SS.ps("版本" + '\0' + "Version");
        public string TempProg = SS.ps("程序升温" + '\0' + "Temp Program");
        public string Event = SS.ps("事件" + '\0' + "Event"); 
        public string Net = SS.ps("网络" + '\0' + "NetWork");
        public string InitTempHoldTime_ = SS.ps("初始温度保持时间[min]" + '\0' + "InitTemp HoldTime[min]");
        /// <summary>
        /// SampleEnd titles a group of end-of-sampling choices that follow it: keep or restore
        /// flow, stop the pumps, keep or restore the wavelength, and turn off the lamp.
        /// </summary>
        public string SampleEnd = SS.ps("采样结束" + '\0' + "Sample End");
        public string KeepFlow = SS.ps("保持当前流量" + '\0' + "Keep Flow");
        public string StopPumps = SS.ps("停止泵" + '\0' + "Stop Pumps");
        public string InitFlow = SS.ps("回到初始流量" + '\0' + "Init Flow");
        public string KeepWave = SS.ps("保持当前波长" + '\0' + "Keep Wave");
        public string InitWave = SS.ps("回到初始波长" + '\0' + "Init Wave");
        public string EndCloseLamp = SS.ps("进样结束后关闭氘灯" + '\0' + "Turn off lamp after sample");
        public string DelayTime_ = SS.ps("延迟时间[min]" + '\0' + "Delay Time[min]");
        public string ExportBlank = SS.ps("导出空白" + '\0' + "Export Blank");
        public string NoVial = SS.ps("无瓶" + '\0' + "NoVial");
        public string ErrorGenerate = SS.ps("错误" + '\0' + "Error Generate");
        public string Pause = SS.ps("暂停" + '\0' + "Pause");
        public string ReturnStartPoint = SS.ps("回到初始点" + '\0' + "Return Start Point");
        public string RunSeq = SS.ps("运行序列" + '\0' + "Run Seq");
        /// <summary>
        /// WashCycle has the same Chinese half as AutoSmpl_WashTimes, but a different English half
        /// ("Wash Cycle" versus "Wash Times").
        /// </summary>
        public string WashCycle = SS.ps("清洗次数" + '\0' + "Wash Cycle");
        public string Waiting = SS.ps("等待" + '\0' + "Waiting");
        
        /// <summary>
        /// In the five Log fields, both halves hold the same Chinese text, so the text is identical
        /// whichever half is taken.
        /// </summary>
        public string LogInjectStart = SS.ps("开始进样分析" + '\0' + "开始进样分析");
        public string LogInjectEnd = SS.ps("本针进样结束" + '\0' + "本针进样结束");
        public string LogInjectRowEnd = SS.ps("本行进样结束" + '\0' + "本行进样结束");
        public string LogSampleStart = SS.ps("开始自动进样" + '\0' + "开始自动进样");
        public string LogSampleEnd = SS.ps("开始进样分析" + '\0' + "开始进样分析");
        /// <summary>
        /// The Error_ fields hold validation and warning messages. Several state their accepted
        /// range inside the text itself.
        /// </summary>
        public string Error_CheckCurrInjectRow = SS.ps("请检查当前进样行" + '\0' + "Please check the row to sample");
        public string Error_UnsupportTrigger = SS.ps("自动进样器不支持触发停止" + '\0' + "Trigger stoping is unsupported");
        public string Error_TimeWaveRequired = SS.ps("时间或波长值不能为空" + '\0' + "Time and wave is required");
        /// <summary>
        /// This text and Error_DifferentScanBlank are worded as questions in both halves.
        /// </summary>
        public string Error_BlankProgConfirm = SS.ps("重新编辑将需要重新空白校正，确认重新编辑空白程序？" + '\0' + "After reedit,need to blank again,OK?");
        public string Error_BlankProgRequired = SS.ps("空白程序不能为空" + '\0' + "Blank is required");
        public string Error_BlankProgFirst = SS.ps("请先进行空白校正" + '\0' + "Blank first");
        public string Error_DifferentScanBlank = SS.ps("检测到当前扫描数据与该空白扫描值有出入，确定使用该空白扫描值？" + '\0' + "It is different from scan data and blank data,does continue to use this blank?");
        public string Error_PumpValueRequired = SS.ps("泵流量、最小值、最大值不能为空" + '\0' + "Flow,lower and upper limit is required");
        /// <summary>
        /// The two percentage messages differ in what they report. Error_CheckPercent says the
        /// total is not 100%, and Error_CheckPercentUp says the total is above 100%.
        /// </summary>
        public string Error_CheckPercent = SS.ps("请检查百分比，总和不为100%" + '\0' + "Please check percentage,it's not 100%");
        public string Error_CheckPercentUp = SS.ps("请检查百分比，总和大于100%" + '\0' + "Please check percentage,it's larger than 100%");
        public string Error_CheckChannel = SS.ps("没有通道不能进样" + '\0' + "Can't sample without channels");
        public string Error_CheckAnaly = SS.ps("该方法不能删除，已被进样序列使用" + '\0' + "This anlay is used and can't be deleted");
        public string Error_CheckCount = SS.ps("针数必须大于0" + '\0' + "Sample count must be 1 at least");
        public string Error_Format = SS.ps("格式不正确" + '\0' + "Error format");
        /// <summary>
        /// Error_PressMin through Error_CheckTime end mid-sentence. The Chinese ends with "为", "介于"
        /// or "必须", and the English ends with "must be " and a trailing space. On its own each is
        /// an incomplete sentence until a range or value is appended after it.
        /// </summary>
        public string Error_PressMin = SS.ps("最小压力必须小于最大压力且为" + '\0' + "The min press value must be ");
        public string Error_PressMax = SS.ps("最大压力必须大于最小压力且为" + '\0' + "The max press value must be ");
        public string Error_Flow = SS.ps("流量必须为" + '\0' + "The flow must be ");
        public string Error_CheckDtcrWave = SS.ps("波长必须介于" + '\0' + "The Wave must be ");
        public string Error_CheckTime = SS.ps("时间必须" + '\0' + "The Time must be ");
        public string Error_NoScanBlank = SS.ps("没有扫描空白" + '\0' + "No scan blank");
        public string Error_DataNotReasonable = SS.ps("数据不合理" + '\0' + "The data is not reasonable");
        public string Error_WaitToPause = SS.ps("请等到状态变为暂停后再试" + '\0' + "Please try again after the status becomes pause");
        public string Error_ChooseValidRow = SS.ps("请选择有效行" + '\0' + "Please choose a valid row");
        public string Error_NoSequence = SS.ps("没有序列" + '\0' + "No sequence");
        /// <summary>
        /// Also ends mid-sentence in both halves, like the Error_PressMin group.
        /// </summary>
        public string Error_CheckVialNo = SS.ps("瓶号必须" + '\0' + "Vial no must be");
        /// <summary>
        /// These four messages carry their complete range in the text: wash times 1-9, volume 1-999
        /// ul, interval 1-99.9 min, and repeats 1-9.
        /// </summary>
        public string Error_WashTimes = SS.ps("清洗次数必须1-9" + '\0' + "Wash times must be 1-9");
        public string Error_InjVolume = SS.ps("进样体积必须1-999ul" + '\0' + "Inject volume must be 1-999 ul");
        public string Error_Interval = SS.ps("分析时间必须1-99.9 min" + '\0' + "Interval must be 1-99.9 min");
        public string Error_Repeat = SS.ps("重复次数必须1-9" + '\0' + "Repeat must be 1-9");
    }
}
