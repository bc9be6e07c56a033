/*
 * Gathers the instrument window's strings for its control menu, tab captions, data acquisition,
 * device monitor, instrument configuration and .ic file messages. Each public field is initialized
 * with ps of a Chinese text, a '\0' separator and an English text. Nested regions group the fields
 * by screen area but have no effect on the compiled values. All initializers run at construction,
 * before the empty constructor body. The class defines no other members.
 */
using HardCtrl;

namespace BELRARIA.Common
{
    /// <summary>
    /// StrsInstruWin 的摘要说明。
    /// </summary>
    internal class StrsInstruWin:SS
    {
        /// <summary>
        /// Empty: each field is assigned by its own initializer.
        /// </summary>
        public StrsInstruWin()
        {
        }

        public string Title = ps("仪器" + '\0' + "Instru");

        #region mtCtrl Items

        /// <summary>
        /// Status warnings in this block end with an exclamation mark in both halves; the two save
        /// prompts after them end with a question mark.
        /// </summary>
        public string InsSampling = ps("采集进行中！" + '\0' + "Instru is sampling!");
        public string InsScaning = ps("扫描进行中！" + '\0' + "Instru is scaning!");
        public string SaveIC = ps("保存配置文件？" + '\0' + "Save InsConfig file?");
        public string SaveSampList = ps("保存序列文件？" + '\0' + "Save sample list file?");
        public string CombineShow = ps("合并显示" + '\0' + "Combine Show");
        public string SeperateShow = ps("分别显示" + '\0' + "Seperate Show");
        public string Send = ps("发送" + '\0' + "Send");
        public string Analyse = ps("分析" + '\0' + "Analyse");
        public string Inject = ps("进样" + '\0' + "Inject");
        public string Stop = ps("停止" + '\0' + "Stop");
        public string Abort = ps("放弃" + '\0' + "Abort");

        /// <summary>
        /// Three horizontal-axis choices, fixed, extended and unchanged, are followed at MaxVert by
        /// three vertical-axis choices in the same form.
        /// </summary>
        public string FixHorz = ps("固定横坐标宽" + '\0' + "Fix Horz. Width");
        public string ExtHorz = ps("延展横坐标宽" + '\0' + "Ext. Horz. Width");
        public string NoChgHorz = ps("不调整横坐标" + '\0' + "No Change Horz.");

        public string MaxVert = ps("最高峰" + '\0' + "The Max Peak");
        public string SecVert = ps("次高峰" + '\0' + "The Second Peak");
        public string NoChgVert = ps("不调整纵坐标" + '\0' + "No Change Vert.");

        public string Counter = ps("计数器" + '\0' + "Counter");
        public string WaveScan = ps("波长扫描" + '\0' + "WaveScan");

        /// <summary>
        /// The wavelength fields put the [nm] unit in square brackets right after the word in both
        /// halves, with no line break.
        /// </summary>
        public string StartW = ps("起始[nm]" + '\0' + "Start[nm]");
        public string EndW = ps("结束[nm]" + '\0' + "End[nm]");
        public string StepW = ps("步长[nm]" + '\0' + "Step[nm]");
        public string wsStart = ps("开始扫描" + '\0' + "Start Scan");
        public string wsStop = ps("强制停止" + '\0' + "Force Stop");
        public string wsOpenFile = ps("打开光谱文件" + '\0' + "Open Spectrum File");
        public string wsClearOthers = ps("清除其它" + '\0' + "Clear Others");

        #endregion

        #region tab captions

        public string SampleList = ps("序列" + '\0' + "List");
        public string DataAcq = ps("数据采集" + '\0' + "Data Acquisition");
        public string InsConfig = ps("仪器配置" + '\0' + "InsConfig");
        public string DevMonitor = ps("设备监视" + '\0' + "Dev. Monitor");

        #endregion

        #region 数据采集 menu及子菜单

        public string AbortSample = ps("确定放弃采集吗？" + '\0' + "Sure to abort sample?");
        /// <summary>
        /// The Chinese half uses a comma and a full-width exclamation mark; the English half uses
        /// ASCII punctuation.
        /// </summary>
        public string NoLock = ps("无加密锁,不能保存采集！" + '\0' + "No lock, cannt save sample!");
        public string SaveDir = ps("保存目录" + '\0' + "Save Dir.");

        public string SetBkChm = ps("设置背景谱图" + '\0' + "Set Background Chrom.");
        public string ResetBkChm = ps("重置背景谱图" + '\0' + "Reset Background Chrom.");
        public string Snapshot = ps("快照" + '\0' + "Snapshot");
        /// <summary>
        /// Both halves are fully enclosed in parentheses and name the .cp extension literally.
        /// </summary>
        public string NoCpFile = ps("(无.cp 文件)" + '\0' + "(No .cp file)");
        public string Refresh = ps("刷新" + '\0' + "Refresh");
        public string Soft = ps("软件" + '\0' + "Software");
        public string Clear = ps("清除" + '\0' + "Clear");

        #endregion

        #region 设备监视 menu及子菜单

        #region 系统快速定位

        /// <summary>
        /// TimeFrom and TimeTo carry a [min] unit, while SignalFrom and SignalTo just below have
        /// the same words without any unit.
        /// </summary>
        public string TimeFrom = ps("从[min]" + '\0' + "From[min]");
        public string TimeTo = ps("到[min]" + '\0' + "To[min]");
        public string SignalFrom = ps("从" + '\0' + "From");
        public string SignalTo = ps("到" + '\0' + "To");
        public string DaVis = ps("显示/隐藏" + '\0' + "Show/Hide");

        #endregion

        #region 流动相控制

        /// <summary>
        /// The [mL] unit sits inside the label in both halves, and TotalFlow repeats it.
        /// </summary>
        public string TotalControl = ps("流动相总量控制[mL]" + '\0' + "Flow Total Control[mL]");
        public string TotalFlow = ps("总量[mL]" + '\0' + "TotalFlow[mL]");
        public string tfWarn = ps("警告" + '\0' + "Warn");
        public string tfStop = ps("停泵" + '\0' + "Stop Pump");

        #endregion

        #region 馏分收集器设置

        public string FracColl = ps("馏分收集" + '\0' + "Fraction Collector");
        /// <summary>
        /// StartTime and EndTime break before the unit in both halves; DtcWidth keeps the [min]
        /// unit on the same line.
        /// </summary>
        public string StartTime = ps("起始时间\n[min]" + '\0' + "Start Time\n[min]");
        public string EndTime = ps("结束时间\n[min]" + '\0' + "End Time\n[min]");
        public string DtcWidth = ps("检测窗宽[min]" + '\0' + "Dtc. Width[min]");
        public string Confirm = ps("确认" + '\0' + "Confirm");

        #endregion

        #endregion

        #region 仪器配置 menu及子菜单

        public string Info = ps("信息" + '\0' + "Info.");
        public string Descript = ps("描述" + '\0' + "Descript");
        public string Column = ps("色谱柱" + '\0' + "Column");
        public string MobilePhase = ps("流动相" + '\0' + "Mobile Phase");
        public string Detect = ps("检测" + '\0' + "Detect");
        public string Note = ps("备注" + '\0' + "Note");

        #region 方法描述

        public string Flow = ps("流速" + '\0' + "Flow");
        public string Pressure = ps("压力" + '\0' + "Pressure");
        public string Temp = ps("温度" + '\0' + "Temp.");
        public string ThermTemp = ps("柱温" + '\0' + "ThermTemp.");
        public string ProgTemp = ps("程温" + '\0' + "ProgTemp.");
        public string Items = ps("项目" + '\0' + "Items");
        public string Compound = ps("组分" + '\0' + "Compound");

        #endregion

        #region 色谱柱参数

        #region tvMaint

        /// <summary>
        /// Unlike the lvMaint headers below, this label has no line break.
        /// </summary>
        public string TotalR = ps("总计[mL/min]" + '\0' + "Total[mL/min]");			// tvMaint? Total[mL/min] ”总计[mL/min]“

        #endregion

        #region lvMaint

        /// <summary>
        /// In the six wear items that follow, the field ending in W holds the total count and the
        /// one without W holds the current count. Both halves put a line break between the part
        /// name and the qualifier.
        /// </summary>
        public string PistonW = ps("柱塞杆\n总计" + '\0' + "Piston\nWhole");		// lvMaint? Piston Whole "柱塞杆	总计"
        public string Piston = ps("柱塞杆\n本次" + '\0' + "Piston\nThis");			// lvMaint? Piston	This "柱塞杆	本次"
        public string SealW = ps("密封圈\n总计" + '\0' + "Seal\nWhole");			// lvMaint? Seal Whole "密封圈	总计"
        public string Seal = ps("密封圈\n本次" + '\0' + "Seal\nThis");				// lvMaint? Seal	This "密封圈	本次"
        public string ChkValveW = ps("单向阀\n总计" + '\0' + "Chk. Valve\nWhole");		// lvMaint? Chk.Valve Whole "单向阀	总计"
        public string ChkValve = ps("单向阀\n本次" + '\0' + "Chk. Valve\nThis");		// lvMaint? Chk.Valve	This "单向阀	本次"
        public string LgtTimeW = ps("灯时间\n总计" + '\0' + "LgtTime\nWhole");		// lvMaint? LgtTime Whole "灯时间	总计"
        public string LgtTime = ps("灯时间\n本次" + '\0' + "LgtTime\nThis");			// lvMaint? LgtTime	This "灯时间	本次"
        public string SampleValve = ps("进样阀" + '\0' + "Sample Valve");		// lvMaint? SampleValve "进样阀"
        public string Times = ps("次数" + '\0' + "Times");				// lvMaint? 次数 列
        /// <summary>
        /// These two column headers carry the [min] unit without a line break.
        /// </summary>
        public string clmTimeW = ps("总计时间[min]" + '\0' + "Total Time[min]");		// lvMaint? Total Time[min] 列
        public string clmTime = ps("本次时间[min]" + '\0' + "This Time[min]");			// lvMaint? This Time[min] 列

        #endregion

        #endregion

        #endregion

        /// <summary>
        /// IcLoadFail has no trailing separator, but IcParseFail, IcLack and IcWriteError end with
        /// a colon and a space in both halves.
        /// </summary>
        public string IcLoadFail = ps(".ic文件 载入失败" + '\0' + ".ic file load fail");
        public string IcParseFail = ps(".ic文件 解析失败: " + '\0' + ".ic file parse fail: ");
        public string IcLack = ps(".ic文件 缺少: " + '\0' + ".ic file lack: ");
        public string IcPageRepeat = ps("仪器配置有重复！" + '\0' + "Instru config contains repeat controls!");
        public string IcWriteError = ps("写入失败: " + '\0' + "Write Error: ");
        public string IcQuery = ps("查询硬件" + '\0' + "Query Hard");

        public string ChooseInjRow = ps("请定位进样行！" + '\0' + "Please choose the inject row!");
        public string FileNameNull = ps("必须指定文件名！" + '\0' + "File Name is Null!");
        /// <summary>
        /// Both halves state the same rule: two pumps match only two compounds.
        /// </summary>
        public string Pump2Cmpd2 = ps("双泵只匹配2组分命令！" + '\0' + "2 pumps only match 2 compounds!");
        public string NoPump3 = ps("无3个及以上泵的梯度命令！" + '\0' + "no 3 pumps gradient command!");
        public string ProcFail = ps("处理失败！" + '\0' + "Process failed!");
    }
}
