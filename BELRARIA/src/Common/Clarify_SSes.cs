/*
 * Holds bilingual interface text for several dialogs and the chromatogram main window, with one
 * class per window, each deriving from HardCtrl.SS. Every public string field is set by passing ps
 * a single argument: a Chinese text, a null character, then an English text. These calls sit in
 * field initializers, so they run each time an instance is constructed, in declaration order,
 * before the base-class constructor body. Because C# forbids instance-member calls in field
 * initializers, ps has to be a static method reachable from these classes. The regions only group
 * fields by the page or feature they label and have no effect at runtime.
 */
using System;
using System.Collections.Generic;

namespace BELRARIA.Common
{
    #region 报告样式对话框
    /// <summary>
    /// Text for the report style dialog: page tabs, margins and graph size, signature and
    /// print-order options, grouping, spectrum, injection info, access rights, audit trail and
    /// display logic. Every field is public and not readonly, so a reassignment changes the text
    /// only for that one instance.
    /// </summary>
    class StrsRptStyleDlg : HardCtrl.SS
    {
        #region 页面标签相关
        /// <summary>
        /// Concatenating a string with the char '\0' appends that character itself, so ps gets one
        /// string with the separator exactly between the two halves, here "报告样式", then '\0', then
        /// "Report Style".
        /// </summary>
        public string Title  = ps("报告样式" + '\0' + "Report Style");
        public string Report = ps("报告" + '\0' + "Report");
        public string PageSet= ps("页面设置" + '\0' + "Page Set");
        public string Item   = ps("项目字体" + '\0' + "Item Font");
        public string Value  = ps("值字体" + '\0' + "Value Font");
        #endregion

        #region 页面设置相关
        public string Pattern= ps("图案" + '\0' + "Pattern");
        /// <summary>
        /// The field is named Border, but both halves of its text mean page margin. Its margin
        /// values are labelled by the separate Left, Right, Top and Bottom fields that follow.
        /// </summary>
        public string Border = ps("页边距" + '\0' + "Page Border");
        public string Left   = ps("左" + '\0' + "Left");
        public string Right  = ps("右" + '\0' + "Right");
        public string Top    = ps("顶" + '\0' + "Top");
        public string Bottom = ps("底" + '\0' + "Bottom");
        /// <summary>
        /// GraphSize names the group, and Width and Height label its two values. Width and Height
        /// are separate fields from the margin labels above.
        /// </summary>
        public string GraphSize=ps("图像大小" + '\0' + "Graph Size");
        public string Width  = ps("宽" + '\0' + "Width");
        public string Height = ps("高" + '\0' + "Height");
        #endregion

        #region 审核打印相关
        public string Sign   = ps("电子签名" + '\0' + "Elec. Sign");
        public string SysInfo= ps("系统信息" + '\0' + "System Information");
        public string PrintTime=ps("打印时间" + '\0' + "Print Time");

        public string PrintSequ=ps("打印次序" + '\0' + "Print Sequence");
        public string Single = ps("单谱图模式" + '\0' + "Single mode");
        /// <summary>
        /// The run of spaces is part of the text in both halves, so "mode" and "Title" stay apart
        /// within one label.
        /// </summary>
        public string Comb   = ps("合并模式     标题" + '\0' + "Comb. mode   Title");
        #endregion

        #region 分组打印相关
        public string Group  = ps("分组" + '\0' + "Group");
        public string Cmpds  = ps("组分表" + '\0' + "Compound List");
        public string CaliDot= ps("校正点" + '\0' + "Cali. Dot");
        public string Recs   = ps("记录" + '\0' + "Records");
        #endregion

        #region 光谱打印相关
        public string Spectrum = ps("光谱" + '\0' + "Spectrum");
        /// <summary>
        /// SpecSingle carries different Chinese from Single above but has the same English word.
        /// Code must pick the right field and must not match on the English text alone.
        /// </summary>
        public string SpecSingle = ps("单光谱文件" + '\0' + "Single");
        #endregion 
        
        #region 进样信息相关
        public string InjInfo = ps("进样信息" + '\0' + "Inj. Info");
        #endregion

        #region 权限设置相关
        public string AccRight = ps("访问权限" + '\0' + "Access Right");
        public string CanReadUsers = ps("可打开用户" + '\0' + "Can Read Users");
        /// <summary>
        /// CanReadUsers and CanWriteUsers pair read and write access, following the AccRight
        /// heading above.
        /// </summary>
        public string CanWriteUsers = ps("可保存用户" + '\0' + "Can Write Users");
        #endregion

        #region 审计追踪相关
        public string AuditTrail = ps("审计追踪" + '\0' + "Audit Trail");
        #endregion

        #region 自动处理的过程线条件相关
        public string DisLogic   = ps("显示逻辑" + '\0' + "Display Logic");
        public string FullDis    = ps("完全显示" + '\0' + "Full Display");
        /// <summary>
        /// The Chinese half spells "2" as a digit inside the text, matching "2nd" in the English
        /// half.
        /// </summary>
        public string SecDis     = ps("第2峰高显示" + '\0' + "2nd Height Display");
        public string CurDis     = ps("当前显示" + '\0' + "Current Display");
        #endregion

        /// <summary>
        /// C# is case-sensitive, so title and Title are two distinct fields with different texts. A
        /// rename that only changes case would collide.
        /// </summary>
        public string title      = ps("标题" + '\0' + "Title");
        public string CombGraph  = ps("(整合)图像" + '\0' + "Comb. Graph");
    }
    #endregion
    #region 选项对话框

    /// <summary>
    /// Text for the options dialog: graph and item pages, show flags for grid, baseline and peak
    /// marks, the peak fields that can be shown, auxiliary-axis scope, and colour and font buttons.
    /// </summary>
    class StrsOptionDlg:HardCtrl.SS
    {
        #region 主对话框页面相关
        public string Title  = ps("选项" + '\0' + "Options");
        public string Graph  = ps("图像" + '\0' + "Graph");
        public string Item   = ps("项目" + '\0' + "Item");
        public string WpLabel = ps("显示工作区标签" + '\0' + "Show Workplace label");
        public string Grid   = ps("显示网格" + '\0' + "Show Grid");
        public string Baseline = ps("基线" + '\0' + "Baseline");

        public string Show   = ps("显示" + '\0' + "Show");
        /// <summary>
        /// Mark's text reads as "Show Mark", while Show above holds only "Show". Code that combines
        /// Show with another label must not reuse Mark.
        /// </summary>
        public string Mark   = ps("显示标识" + '\0' + "Show Mark");
        public string Peak   = ps("峰" + '\0' + "Peak");
        public string RT     = ps("保留时间" + '\0' + "Retain Time");
        public string Area   = ps("面积" + '\0' + "Area");
        public string Height = ps("高度" + '\0' + "Height");
        public string Name   = ps("组分名" + '\0' + "Name");
        public string No     = ps("标号" + '\0' + "No");
        public string Group  = ps("组" + '\0' + "Group");
        public string ColorByCali = ps("根据校正着色" + '\0' + "Color By Cali.");

        public string Aux    = ps("辅助轴" + '\0' + "Auxiliary");
        /// <summary>
        /// AllChroms and CurChrom are a pair of scope choices, whole set versus current
        /// chromatogram. StrsChmGnlWin repeats them with different English spellings.
        /// </summary>
        public string AllChroms = ps("所有谱图" + '\0' + "All chroms.");
        public string CurChrom = ps("当前谱图" + '\0' + "Current chrom.");

        /// <summary>
        /// The '&amp;' is an ordinary character inside both halves, not an escape.
        /// </summary>
        public string Color  = ps("仪器&信号颜色" + '\0' + "Ins.&Signal Colors");
        public string BackColor = ps("背景颜色" + '\0' + "Back Color");
        /// <summary>
        /// The trailing "..." is part of both halves. StrsChmGnlWin.Font uses the same word without
        /// it.
        /// </summary>
        public string Font   = ps("字体..." + '\0' + "Font...");
        #endregion
    }
    #endregion
    #region 浏览登录对话框
    /// <summary>
    /// A one-field class that holds only the login dialog title. Title fields are not shared
    /// between classes, so each dialog keeps its own.
    /// </summary>
    class StrsLoginDlg : HardCtrl.SS
    {
        public string Title = ps("登录" + '\0' + "Login");
    }
    #endregion        

    #region 列设置对话框
    /// <summary>
    /// Also a one-field class, for the column setup dialog title.
    /// </summary>
    class StrsGvClmSetDlg : HardCtrl.SS
    {
        public string Title = ps("列设置" + '\0' + "Column Set");
    }
    #endregion

    #region 谱图主窗口
    /// <summary>
    /// Text for the chromatogram main window. It covers the frame and spectrum menu, the file
    /// browser, export formats, filter, processing, results, audit, summary, SST, messages and
    /// workplace labels.
    /// </summary>
    class StrsChmGnlWin: HardCtrl.SS
    {
        #region Main frame相关
        public string Title  = ps("谱图" + '\0' + "Chrom.");
        public string Spectrum = ps("光谱" + '\0' + "Spectrum");
        public string OpenSpec = ps("打开光谱" + '\0' + "Open Spectrum");
        public string CloseSpec    = ps("关闭光谱" + '\0' + "Close Spectrum");
        public string CloseAllSpec = ps("关闭所有光谱" + '\0' + "Close All Spectrums");
        #endregion
        #region 浏览主窗口相关
        public string FileBrowser= ps("文件浏览" + '\0' + "File Browser");
        public string ReInitialize=ps("重新初始化" + '\0' + "ReInitialize");
        /// <summary>
        /// Both halves end with a colon and a space, which are kept as part of the label text.
        /// </summary>
        public string Driver = ps("驱动器: " + '\0' + "Driver: ");
        public string Folder = ps("文件夹: " + '\0' + "Folder: ");
        #endregion
        #region 主窗口页面相关
        public string OverlayMode = ps("多谱图模式" + '\0' + "Overlay Mode");

        public string Close  = ps("关闭谱图" + '\0' + "Close");
        public string CloseAll = ps("关闭全部谱图" + '\0' + "Close All");

        public string Export = ps("导出" + '\0' + "Export");
        /// <summary>
        /// Each export label carries its file pattern in parentheses in both halves, with the same
        /// extension on each side.
        /// </summary>
        public string SingalText = ps("信号文本(*.TXT)" + '\0' + "Singal Text(*.TXT)");
        public string Finger     = ps("中药指纹(*.TXT)" + '\0' + "Finger Text(*.TXT)");
        public string ChromProc  = ps("谱图处理(*.CP)" + '\0' + "Chrom. Proc.(*.CP)");
        public string fiGraph    = ps("图像(*.wmf)" + '\0' + "Graph(*.wmf)");
        public string CpFile = ps(".CP文件" + '\0' + ".CP File");
        public string Graph  = ps("谱图图像" + '\0' + "Chrom. Graph");

        public string Result = ps("结果" + '\0' + "Result");
        /// <summary>
        /// The parentheses are part of the text, in the same way as CombGraph in StrsRptStyleDlg.
        /// </summary>
        public string CombRlt = ps("(整合)" + '\0' + "(Comb.)");

        public string Summary= ps("总结" + '\0' + "Summary");
        public string SST    = ps("系统适应性" + '\0' + "SST");

        /// <summary>
        /// The English half names the .cal extension, but the Chinese half does not.
        /// </summary>
        public string NoCalibFile = ps("无可使用的校正文件" + '\0' + "No available calib(.cal) files");
        #endregion

        #region Filter相关
        public string Previous = ps("前一个" + '\0' + "Previous");
        public string Next   = ps("后一个" + '\0' + "Next");
        #endregion
        #region 处理相关
        public string Integ  = ps("积分" + '\0' + "Integ.");
        /// <summary>
        /// Hide and Show keep their square brackets in both halves.
        /// </summary>
        public string Hide   = ps("[隐藏]" + '\0' + "[Hide]"); 
        public string Show   = ps("[显示]" + '\0' + "[Show]");
        public string pkBaseline = ps("基线调整" + '\0' + "Baseline adjust");
        public string blAuto = ps("自动调整" + '\0' + "Auto. adjust");
        public string blNochg = ps("不改变" + '\0' + "No change");
        public string wpLabel = ps("工作区标签" + '\0' + "Work Place Label");
        public string CreateLabel = ps("创建" + '\0' + "Create");
        public string RemoveLabel = ps("移除" + '\0' + "Remove");
        public string Text = ps("文本" + '\0' + "Text");
        public string Line = ps("直线" + '\0' + "Line");

        public string All    = ps("(所有)" + '\0' + "(All)");
        public string CurChrom = ps("当前谱图" + '\0' + "CurChrom");
        public string AllChrom = ps("全部谱图" + '\0' + "AllChrom");
        #endregion
        #region 结果相关
        /// <summary>
        /// PeakRlt holds the same text pair as Result above. They are separate fields, so either
        /// one can be reworded without affecting the other.
        /// </summary>
        public string PeakRlt = ps("结果" + '\0' + "Result");
        public string Perform = ps("性能" + '\0' + "Performance");
        public string Audit  = ps("审计" + '\0' + "Audit");
        public string CalibFile= ps("校正文件" + '\0' + "Calib. File");
        public string Calcu  = ps("计算" + '\0' + "Calculation");
        public string RltStyle = ps("结果样式" + '\0' + "Result Style");
        public string HideInternal = ps("隐藏内标峰" + '\0' + "Hide Internal");
        public string DtecPeak = ps("所有检测峰" + '\0' + "All Dtec. Peak");
        public string IdentPeak= ps("所有识别峰" + '\0' + "All Ident. Peak");
        public string CalibPeak= ps("所有校正峰" + '\0' + "All Calib. Peak");
        public string UseScaleF = ps("使用缩放因子" + '\0' + "Use Scale Factor");
        /// <summary>
        /// ScaleF and upFactor hold identical text pairs but label different settings.
        /// </summary>
        public string ScaleF = ps("因子" + '\0' + "Factor");
        public string sfUnit = ps("单位" + '\0' + "Unit");
        public string UnidentPeak = ps("未识别峰" + '\0' + "Unident Peak");
        public string upRespStyle = ps("响应" + '\0' + "Response");
        public string upFactor = ps("因子" + '\0' + "Factor");
        public string TotalAmount = ps("总量:" + '\0' + "Total Amount:");
        public string Formula = ps("表达式" + '\0' + "Formula");
        public string ManuCmpdName = ps("设置组分名: " + '\0' + "Set cmpd. name: ");
        public string ManuIstdAmount = ps("内标浓度: " + '\0' + "Set istd. amount: ");
        public string Clear = ps("清除" + '\0' + "Clear");
        public string Modify = ps("修改" + '\0' + "Modify");
        public string Add = ps("添加" + '\0' + "Add");
        /// <summary>
        /// The unit "[min]" or "[mm]" is written inside both halves here. StartTime and EndTime
        /// instead add it after ps.
        /// </summary>
        public string ClmUT = ps("非保留峰时间[min]" + '\0' + "Unretain Peak Time[min]");
        public string ClmLength = ps("柱长[mm]" + '\0' + "Column Length[mm]");
        public string ClmCalcu = ps("柱效计算" + '\0' + "Column Calculate");
        public string Statistical = ps("静态时间" + '\0' + "Statistical Time");
        public string From50per = ps("50%宽起始" + '\0' + "From 50%");
        #endregion
        #region 审计相关
        public string Info = ps("信息" + '\0' + "Info.");
        public string Analyst = ps("分析员" + '\0' + "Analyst");
        public string InjDT  = ps("进样时间" + '\0' + "Inj. Time");
        public string CreateDT = ps("建立日期" + '\0' + "Create Date");
        public string Range  = ps("范围" + '\0' + "Range");
        public string Freq   = ps("频率[Hz]" + '\0' + "Freq[Hz]");
        public string SampTime = ps("进样点[min]" + '\0' + "SampPos[min]");
        public string SampleTime = ps("时间[min]" + '\0' + "Time[min]");
        public string Paras  = ps("参数" + '\0' + "Parameters");
        public string Null   = ps("空" + '\0' + "Null");
        public string UserName = ps("用户名" + '\0' + "User Name");
        public string AnyUser = ps("[任意用户]" + '\0' + "[AnyUser]");
        public string FreezeUserRight = ps("冻结权限设置" + '\0' + "Freeze Right Sets");
        /// <summary>
        /// A full warning sentence stored as a single field. The comma in the Chinese half is
        /// ASCII.
        /// </summary>
        public string UserRight = ps("用户权限一经冻结,将再不可修改!" + '\0' + "User Right wouldn't be changed, after frozen!");
        public string Style  = ps("类型" + '\0' + "Style");
        public string ChromName = ps("谱图名" + '\0' + "Chrom. Name");
        #endregion
        #region 总结相关
        public string SummaryOpt = ps("总结选项" + '\0' + "Summary Option");
        public string CmpdPara = ps("组分-参数" + '\0' + "Compound-Paras");
        public string ParaCmpd = ps("参数-组分" + '\0' + "Para-Compounds");
        /// <summary>
        /// Both halves are identical and end with a space. SmyClmSetPara also ends with a space.
        /// </summary>
        public string SmyClmSetCom = ps("Com " + '\0' + "Com ");
        public string SmyClmSetPara = ps("参数 " + '\0' + "Para ");
        public string Mean   = ps("均值" + '\0' + "Mean");
        public string StdDev = ps("标准偏差" + '\0' + "Std. Dev.");
        public string PerRSD = ps("% RSD" + '\0' + "% RSD");
        /// <summary>
        /// Rlt and fstRlt each hold one character per language, "校"/"R" and "验"/"X".
        /// </summary>
        public string Rlt    = ps("校" + '\0' + "R");
        public string UpdateFromCalib = ps("从校正(文件)刷新" + '\0' + "Update From Calib.(File)");
        public string fstRlt = ps("验" + '\0' + "X");
        public string UpLimit = ps("上限 :" + '\0' + "Upper Limit :");
        public string LowLimit = ps("下限 :" + '\0' + "Lower Limit :");
        public string RsdDemand = ps("RSD% :" + '\0' + "RSD% :");
        /// <summary>
        /// Average has the same Chinese as Mean but a different English word, so the two fields
        /// differ only in English.
        /// </summary>
        public string Average= ps("均值" + '\0' + "Average");
        public string ParaRlt = ps("参数结果" + '\0' + "Para. Result");
        public string ClearCmpdParas = ps("清除组分参数" + '\0' + "Clear Cmpd Paras");
        public string ClearAllCmpdsParas = ps("清除所有组分参数" + '\0' + "Clear All Cmpds Paras");
        #endregion
        #region SST相关
        public string Property = ps("属性" + '\0' + "Property");
        public string EP     = ps("EP(欧洲)" + '\0' + "EP(Europ)");
        public string USP    = ps("USP(美国)" + '\0' + "USP(Amer)");
        public string JP     = ps("JP(日本)" + '\0' + "JP(Japan)");
        #endregion
        #region 提示消息相关
        /// <summary>
        /// Both halves contain the same '$' character and a '\n' newline at the matching place, so
        /// the same markers reach callers whichever half is used.
        /// </summary>
        public string NoSaveImport = ps("不能保存导入的文件: $\n请选择另存！" + '\0' + "Cann't save the imported file: $\nYou could choose saveas!");
        public string NoOrdinateValues = ps("无数据点！" + '\0' + "No ordinate values!");
        public string NoSupportUnit = ps("不支持单位：" + '\0' + "No support Unit: ");
        public string CanntConfirmInterval = ps("不能确定采样频率！" + '\0' + "Cann't Confirm Sampling Interval!");
        public string OpenIsBusy = ps("打开文件正忙！" + '\0' + "Is opening!");
        public string IsProcessing = ps("谱图处理正忙,请等待..." + '\0' + "Is processing, please wait...");
        /// <summary>
        /// Both halves keep the square brackets around the data file type.
        /// </summary>
        public string N2kDataFile = ps("[N2000数据文件]" + '\0' + "[N2000 Data File]");
        public string SingalDataFile = ps("[信号数据文件]" + '\0' + "[Singal Data File]");
        public string NoOpenRight = ps("无打开权限!" + '\0' + "No Open Right");
        public string NoWriteRight= ps("无保存/写入权限" + '\0' + "No Save/Write Right");
        /// <summary>
        /// AuditTrails is a field of this class and is separate from StrsRptStyleDlg.AuditTrail,
        /// which holds the same Chinese text.
        /// </summary>
        public string AuditTrails = ps("审计追踪" + '\0' + "Audit Trails");
        public string Action 	= ps("行为" + '\0' + "Action");
        public string CanEdit 	= ps("(可编辑)" + '\0' + "(Can be Edited)");
        /// <summary>
        /// A long hint held in one field. Its square brackets and the Shift+Enter key name appear
        /// in both halves.
        /// </summary>
        public string ExpNote 	= ps("[可调整行高, 编辑时按Shift+Enter可复行]" + '\0' + "[Could resize row height, press Shift+Enter could multiline when editing]");
        #endregion
        #region 积分参数相关
        public string Import = ps("导入" + '\0' + "Import");
        #endregion
        #region 性能相关
        public string EndSample = ps("结束采样: " + '\0' + "EndSample: ");
        public string atDelete = ps("删除 - " + '\0' + "Delete - ");
        public string atOperate = ps("操作 - " + '\0' + "Operate - ");
        /// <summary>
        /// "[min]" is appended to whatever ps returns, not put inside either half, so the same
        /// suffix follows whichever text comes back. The same applies to EndTime.
        /// </summary>
        public string StartTime = ps("开始时间" + '\0' + "Start Time")+"[min]";
        public string EndTime   = ps("结束时间" + '\0' + "End Time")+"[min]";
        public string Value  = ps("值" + '\0' + "Value");
        public string ChooseCaliGnl = ps("选择校正文件" + '\0' + "Choose Calib. File");
        /// <summary>
        /// Estd and Istd label the two calibration methods offered alongside ChooseCaliGnl.
        /// </summary>
        public string Estd   = ps("外标法" + '\0' + "ESTD");
        public string Istd   = ps("内标法" + '\0' + "ISTD");
        public string Verify = ps("验证:" + '\0' + "Verify:");
        public string SelCmpd= ps("选择组分" + '\0' + "Select compound");
        /// <summary>
        /// The parentheses are part of both halves.
        /// </summary>
        public string DftCmpd = ps("(本组分)" + '\0' + "(Current compound)");
        public string Cmpd   = ps("组分: " + '\0' + "Compound: ");
        public string Express= ps("表达式" + '\0' + "Express");
        #endregion
        #region 注记相关
        /// <summary>
        /// LbLineDlg and LbTextDlg title the two label dialogs. LineStyle and LineWidth belong to
        /// the first, and Font belongs to the second.
        /// </summary>
        public string LbLineDlg= ps("直线标签" + '\0' + "Label Line");
        public string LineStyle= ps("线型" + '\0' + "Line Style");
        public string LineWidth= ps("线宽" + '\0' + "Line Width");

        public string LbTextDlg= ps("文本标签" + '\0' + "Label Text");
        /// <summary>
        /// This Font has no trailing "...", unlike StrsOptionDlg.Font, so the two fields hold
        /// different text.
        /// </summary>
        public string Font   = ps("字体" + '\0' + "Font");

        #endregion
    }
    #endregion

}
