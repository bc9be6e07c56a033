/*
 * Holds the program's two-language interface text. Each entry joins a Chinese literal and an
 * English literal with a NUL character ('\0'), passes the joined string to ps, and stores the
 * result in a field. Strs keeps one shared instance of each per-window string class in public
 * static fields. Each of those classes derives from SS and fills its string fields when it is
 * constructed. When Strs first initialises, its static field initializers run first, in textual
 * order, and then its static constructor copies a set of peak, baseline and licence-lock texts
 * into SysVI.strs. Callers read the text as Strs.<Group>.<Field>, or through ResourceStrings.
 */
using System;
using System.Collections.Generic;
using HardCtrl;

namespace BELRARIA.Common
{
    /// <summary>
    /// Static hub for every string group. It has an explicit static constructor, so all the fields
    /// below are created, and the SysVI.strs copies are made, on the first access to any static
    /// member of Strs (or of ResourceStrings), and only once per application domain.
    /// </summary>
    internal class Strs
    {
        /// <summary>
        /// Initialised before the string groups because static field initializers run top to
        /// bottom. Its construction does not depend on any of them.
        /// </summary>
        public static GeneralCtrls.MyText MyText = new GeneralCtrls.MyText();
        /// <summary>
        /// Each group instance runs ps once for every field it declares while it is constructed
        /// here. All later reads share this single instance per group.
        /// </summary>
        public static StrsCommon Common= new StrsCommon();
        public static StrsGeneral General = new StrsGeneral();
        public static StrsMainWin MainWin = new StrsMainWin();
        public static StrsAboutDlg AboutDlg = new StrsAboutDlg();
        public static StrsAccountDlg AccountDlg = new StrsAccountDlg();
        public static StrsConfigDlg ConfigDlg = new StrsConfigDlg();
        public static StrsAuditWin AuditWin = new StrsAuditWin();
        public static StrsInstruWin InstruWin = new StrsInstruWin();
        public static StrsCalGnlWin CalGnlWin = new StrsCalGnlWin();
        public static StrsRptStyleDlg RptStyleDlg = new StrsRptStyleDlg();
        public static StrsOptionDlg OptionDlg = new StrsOptionDlg();
        public static StrsLoginDlg LoginDlg = new StrsLoginDlg();
        /// <summary>
        /// This must be created before the static constructor body reads ChmGnlWin.Integ. The
        /// language guarantees this, because initializers finish before the constructor body
        /// starts.
        /// </summary>
        public static StrsChmGnlWin ChmGnlWin = new StrsChmGnlWin();
        public static StrsGvClmSetDlg GvClmSetDlg = new StrsGvClmSetDlg();
        public static StrsInteg Integ = new StrsInteg();
        public static StrsResult Result = new StrsResult();
        public static StrsHelp Help = new StrsHelp();

        /// <summary>
        /// Pushes texts into SysVI.strs, which is declared outside this file, so that code there
        /// can show the same two-language strings. It must run after every static field above has
        /// been initialised.
        /// </summary>
        static Strs()
        {
            // Strs does not derive from SS, so ps has to be called through the class name here,
            // unlike in the string classes below.
            SysVI.strs.ChooseIndependentRange = SS.ps (
            "请选择相对独立的区域!" + '\0' +
			"Please Choose Independent Range!");
            // Copies the already built value instead of calling ps again, so both places hold the
            // same result. If this assignment were moved into a field initializer placed above the
            // ChmGnlWin field, ChmGnlWin would still be null and a NullReferenceException would be
            // thrown.
            SysVI.strs.Integ = ChmGnlWin.Integ;
            SysVI.strs.System = SS.ps("系统" + '\0' + "System");
            // The embedded "\n" appears in both language parts, so the message splits into two
            // lines whichever part is shown.
            SysVI.strs.KeyOutDate = SS.ps("加密锁过期！\n计算异常！" + '\0' + "Lock out of date!\nCalculate exception!");
            SysVI.strs.KeyVersion = SS.ps("加密锁版本:" + '\0' + "Lock version:");
            SysVI.strs.Total = SS.ps("总计" + '\0' + "Total");
            SysVI.strs.CusCalcu = SS.ps("自定义计算" + '\0' + "Custom Calcu.");
            SysVI.strs.GblDtecDelay = SS.ps("检测器延迟" + '\0' + "Detector Delay");
            SysVI.strs.GblPeakWidth = SS.ps("全局最小峰宽" + '\0' + "Global Min. Peak Width");
            SysVI.strs.GblThreshold = SS.ps("全局最小峰高" + '\0' + "Global Min. Threshold");
            SysVI.strs.PkDtecNeg = SS.ps("检测负峰" + '\0' + "Detect Neg.");
            // The shoulder-tangent area and slope labels are kept next to the baseline option
            // labels further down, and they are assigned under Bl* names.
            SysVI.strs.BlTgntAreaF = SS.ps("肩切.面积比" + '\0' + "Tangent Area F");
            SysVI.strs.BlTgntSlopeF = SS.ps("肩切.斜率比" + '\0' + "Tangent Slope F");
            SysVI.strs.PkAddPositive = SS.ps("添加正峰" + '\0' + "Add Positive");
            SysVI.strs.PkAddNegtive = SS.ps("添加负峰" + '\0' + "Add Negative");
            SysVI.strs.PkSeperate = SS.ps("分割峰" + '\0' + "Seperate Peak");
            SysVI.strs.PkCut = SS.ps("删除峰" + '\0' + "Delete Peak");
            SysVI.strs.PkWidth = SS.ps("最小峰宽" + '\0' + "Min Peak Width");
            SysVI.strs.PkThreshold = SS.ps("最小峰高" + '\0' + "Min Peak Threshold");
            SysVI.strs.PkHalfWidth = SS.ps("最小半峰宽" + '\0' + "Min Half Width");
            SysVI.strs.PkArea = SS.ps("最小峰面积" + '\0' + "Min Area");
            SysVI.strs.PkVale = SS.ps("谷点" + '\0' + "Move Vale");
            SysVI.strs.PkSolventPeak = SS.ps("溶剂峰" + '\0' + "Solvent Peak");
            SysVI.strs.PkFlowMarker = SS.ps("流速标识" + '\0' + "Flow Marker");
            SysVI.strs.PkGroupAdd = SS.ps("添加组" + '\0' + "Add Group");
            SysVI.strs.BlValley = SS.ps("经过谷点" + '\0' + "Valley");
            SysVI.strs.BlTogether = SS.ps("整合基线" + '\0' + "Together");
            SysVI.strs.BlForwHorz = SS.ps("前向水平" + '\0' + "Forw. Horz.");
            SysVI.strs.BlBackHorz = SS.ps("后向水平" + '\0' + "Back. Horz.");
            SysVI.strs.BlFrontTgnt = SS.ps("前切" + '\0' + "Front Tangent");
            SysVI.strs.BlTailTgnt = SS.ps("尾切" + '\0' + "Tail Tangent");
            SysVI.strs.EvlNoise = SS.ps("噪音" + '\0' + "Noise");
            SysVI.strs.EvlDrift = SS.ps("漂移" + '\0' + "Drift");
            // Ends with " - ", so anything concatenated afterwards reads as a suffix. For example,
            // "Modify - " + "Peak 1" gives "Modify - Peak 1". The Add entry on the next line
            // follows the same pattern.
            SysVI.strs.Modify = SS.ps("修改 - " + '\0' + "Modify - ");
            SysVI.strs.Add = SS.ps("添加 - " + '\0' + "Add - ");
            // The final assignment of the static constructor. Adding more SysVI.strs texts here
            // keeps them in the same once-only initialisation step.
            SysVI.strs.IsProcessing = SS.ps ("谱图处理正忙,请等待..." + '\0' + "Is processing, please wait...");
        }
    }
    /// <summary>
    /// Adds no members. Strs's public static fields can also be reached through this name, and such
    /// an access still starts Strs's static constructor, because the members belong to Strs.
    /// </summary>
    internal class ResourceStrings : Strs { }

    /// <summary>
    /// Topic names for the help system. As in every SS-derived class here, each field initializer
    /// calls the static ps inherited from SS. Instance members cannot be used in a field
    /// initializer, so ps has to be static.
    /// </summary>
    internal class StrsHelp : SS
    {
        public string UserAccount = ps("用户账户" + '\0' + "User Account");
        public string DailyAudit = ps("日志" + '\0' + "DailyAudit");
        public string Calibration = ps("校正曲线" + '\0' + "Calibration");
        public string External = ps("外标法" + '\0' + "External");
        public string Internal = ps("内标法" + '\0' + "Internal");
        public string Audit = ps("审计" + '\0' + "ChromAudit");
        public string Manual = ps("手动积分" + '\0' + "ManualIntegral");
        public string Result = ps("结果" + '\0' + "Result");
        public string Performance = ps("性能" + '\0' + "Performance");
        public string CombResult = ps("整合结果" + '\0' + "CombResult");
        public string Summary = ps("总结" + '\0' + "Summary");
        public string SST = ps("系统适应性" + '\0' + "SST");
        public string Option = ps("选项" + '\0' + "File");
        /// <summary>
        /// Nothing follows the '\0' separator here, so the joined string ends right after the
        /// Chinese text. Single further down is built the same way.
        /// </summary>
        public string ConfigVI2010 = ps("系统配置" + '\0' + "");
        public string Config10Tvp = ps("系统配置-10Tvp " + '\0' + "System Configuration-10Tvp");
        public string InstruVI2010 = ps("仪器配置-10Tvp" + '\0' + "InstruVI2010");
        public string Instru10Tvp = ps("仪器-10Tvp" + '\0' + "System configuration");
        public string ReportStyle = ps("报告样式" + '\0' + "ReportStyle");
        public string Single = ps("单针" + '\0' + "");
        public string InjAnalysis = ps("进样分析" + '\0' + "Analysis");
    }
    /// <summary>
    /// Texts shared by several windows: dialog buttons, file and edit menu items, and window
    /// titles. Fields are initialised in declaration order when Strs creates its single instance.
    /// </summary>
    internal class StrsCommon : SS
    {
        public string OK = ps("确定" + '\0' + "OK");
        public string Cancel = ps("取消" + '\0' + "Cancel");
        public string File = ps("文件" + '\0' + "File");
        public string New = ps("新建" + '\0' + "New");
        public string Open = ps("打开" + '\0' + "Open");
        public string Close = ps("关闭" + '\0' + "Close");
        public string Save = ps("保存" + '\0' + "Save");
        public string Saveas = ps("另存" + '\0' + "Save as");
        public string Preview = ps("预览" + '\0' + "Preview");
        public string Print = ps("打印" + '\0' + "Print");
        public string Exit = ps("退出" + '\0' + "Exit");
        public string Edit = ps("编辑" + '\0' + "Edit");
        public string Delete = ps("删除" + '\0' + "Delete");
        public string View = ps("查看" + '\0' + "View");
        public string TopMost = ps("置顶" + '\0' + "Top Most");
        public string ItemsSet = ps("项目设置" + '\0' + "Items Set");
        public string Help = ps("帮助" + '\0' + "Help");
        public string HelpF1 = ps("帮助(F1)" + '\0' + "Help(F1)");
        public string About = ps("关于" + '\0' + "About");
        /// <summary>
        /// Confirmation text for closing. Both language parts keep their own punctuation, with a
        /// full-width question mark in the Chinese part.
        /// </summary>
        public string ConfirmExit = ps("确认关闭？" + '\0' + "Are you sure to exit?");
        public string ChromWin = ps("谱图处理窗口" + '\0' + "Chromatograph Process Window");
        public string CalibWin = ps("校正窗口" + '\0' + "Calibration Window");
    }
    /// <summary>
    /// General labels used across windows: separation-type names, column-setting labels and common
    /// option words.
    /// </summary>
    internal class StrsGeneral : SS
    {
        public string Lc = ps("液相" + '\0' + "LC");
        public string Gc = ps("气相" + '\0' + "GC");
        public string Gnl = ps("普通" + '\0' + "General");
        public string Gpc = ps("凝胶" + '\0' + "GPC");
        public string Ins = ps("仪器" + '\0' + "Instru.");
        public string ClmSet = ps("列设置..." + '\0' + "Column Set...");
        public string Visible = ps("可见" + '\0' + "Vis");
        public string clmName = ps("列名" + '\0' + "Column Name");
        public string Format = ps("格式" + '\0' + "Format");
        public string Use = ps("使用" + '\0' + "Use");
        public string Apply = ps("应用" + '\0' + "Apply");
        public string Set = ps("设置" + '\0' + "Set");
        public string Option = ps("选项" + '\0' + "Option");
        public string Color = ps("颜色" + '\0' + "Color");
        public string Time = ps("时间" + '\0' + "Time");
        public string DateTime = ps("日期时间" + '\0' + "Date Time");
        public string Reset = ps("重置" + '\0' + "Reset");
        public string Default = ps("默认" + '\0' + "Default");
        /// <summary>
        /// The brackets are part of the stored text in both languages, so code that compares
        /// against this value must include them.
        /// </summary>
        public string NoName = ps("[未命名]" + '\0' + "[NoName]");
        public string Signal = ps("信号" + '\0' + "Signal");
        public string Solvent = ps("溶剂" + '\0' + "Solvent");
        public string Wave = ps("波长" + '\0' + "Wave");
    }
    /// <summary>
    /// Main-window texts. Besides its ps fields, this class declares a constant and its own
    /// array-based pps.
    /// </summary>
    internal class StrsMainWin : SS
    {
        /// <summary>
        /// A compile-time constant, so it is copied into any code that uses it and is not passed
        /// through ps. The trailing space separates it from text concatenated after it.
        /// </summary>
        public const string Name = "Clarify ";
        /// <summary>
        /// The new modifier hides a pps member inherited from SS. Calls made inside StrsMainWin
        /// bind to this version, while calls made through SS still reach the base member.
        /// </summary>
        protected static new string pps(string[] strs)
        {
            // Picks one element of the array by g.Edition and passes only that element to SS.ps.
            // For example, with g.Edition equal to 1, strs[1] is used. An index outside the array
            // throws IndexOutOfRangeException.
            return SS.ps(strs[g.Edition]);
        }
        public string Company = ps("示例仪器公司" + '\0' + "Example Instruments Co.");
        public string Edition = ps("版本" + '\0' + "Edition");
        public string CaliGnl = ps("校正曲线" + '\0' + "Calib. Curve");
        public string ChmGnlProc = ps("谱图处理" + '\0' + "Chrom. Proc");
        /// <summary>
        /// Shown when instruments or windows are still open. The Chinese part ends with a
        /// full-width exclamation mark.
        /// </summary>
        public string ChkAllInsClosed = ps("请退出所有打开的仪器及窗口！" + '\0' + "Palese exit all instrus opened and windows!");
    }
    /// <summary>
    /// Texts for the about dialog and the installation-qualification file check, including the
    /// status words written beside each checked file.
    /// </summary>
    internal class StrsAboutDlg : SS
    {
        public string New = ps("新增" + '\0' + "What's new");
        public string Readme = ps("说明" + '\0' + "Readme");
        public string SysFiles = ps("系统文件" + '\0' + "System files");
        /// <summary>
        /// Ends with a colon, so a file name or path can be appended directly after it.
        /// </summary>
        public string ChkFile = ps("IQ 验证文件:" + '\0' + "IQ check file:");
        public string IqTitle = ps("安装验证" + '\0' + "Installation Qualification");
        public string PleaseWait = ps("请等待..." + '\0' + "Please wait...");
        public string ChkFail = ps("未能完成系统文件检查！" + '\0' + "Cann't finish check the system file!");
        public string NoChkFile = ps("无chk文件" + '\0' + "No .chk file");
        public string LoadChkFail = ps("载入chk文件失败" + '\0' + "Load .chk file fail");
        public string App = ps("应用程序" + '\0' + "Application");
        public string Version = ps("版本" + '\0' + "Version"); 
        public string CertFile = ps("证书文件" + '\0' + "Certification file");
        public string CertFileDate = ps("证书文件日期" + '\0' + "Date of cert. file");
        /// <summary>
        /// Ends with ": ", so one of the result words declared below can be appended. For example,
        /// this prefix followed by Passed reads "Installation Qualification Test: Passed".
        /// </summary>
        public string InstallTest = ps("安装验证: " + '\0' + "Installation Qualification Test: ");
        public string Succeed = ps("成功" + '\0' + "Succeed");
        public string Failed = ps("失败" + '\0' + "Failed");
        public string Passed = ps("通过" + '\0' + "Passed");
        public string Badsize = ps("错误大小" + '\0' + "Bad size");
        public string VerUnmatch = ps("版本不匹配" + '\0' + "Version unmatch");
        public string Modified = ps("修改" + '\0' + "Modified");
        public string Path = ps("路径" + '\0' + "Path");
        public string Size = ps("大小" + '\0' + "Size");
        public string Date = ps ("日期" + '\0' + "Date");
        public string Status = ps("状态" + '\0' + "Status");
		/// <summary>
		/// Both halves are verbatim literals. Their line breaks, tabs and leading spaces are stored
		/// exactly as written, so re-indenting this source changes the displayed text, and a double
		/// quote inside them would have to be doubled. The English half, after the separator, holds
		/// a short heading followed by only sections VIII and IX.
		/// </summary>
		public string ME = ps(@"I. 本软件由示例仪器公司研发生产，所有版权归示例仪器公司所有。
II. 关于软件：
    本工作站按照国标GB/T25478-2010和国家药品评审中心发布的《药品研究色谱工作站及色谱数据管理要求》设计，谱图符合CTD 格式。本工作站色谱数据可靠、安全、完整、可溯源；具有用户管理，电子签名，谱图授权访问及审计追踪等功能。
    本工作配套硬件，完成从采集到数据处理及打印结果全套流程，设计直观简洁，操作简单，日志自动记录仪器的操作情况。
    电脑与仪器之间通过采集盒相连接，采集盒与电脑只需一根USB线，也可直接连接笔记本电脑，方便简单。
    安装方便。安装时，点击安装盘setup.exe即可运行安装程序。选择安装目录，安装。安装程序会自动检测系统环境，配置工作站所需平台。
III. 关于性能：
    1、	输入电压范围：-2.5V—2.5V
    2、	输入阻抗：>10MΩ
    3、	积分灵敏度：1uV•秒
    4、	最小分辨率：1uV
    5、	动态范围：107
    6、线性度：±0.1%IV
IV. 关于峰处理能力：
    1、	可处理的峰个数：大于 1000 个（与计算机资源有关）
    2、可处理的最小峰宽：0.1 秒
    3、具有自动时间程序
    4、具有手动积分功能
    5、可自动识别各种复杂峰形并准确分割
    6、基线自动跟踪与校正
    7、负峰影响自动消除
    8、符合 ISO、GMP 规定
V. 关于工作站文件格式：
    1、单针(*.SS文件)
    单针是工作站对色谱仪的信号进行采集的序列。包括保存路径、针号、状态、文件名，采集时间，仪器配置文件、谱图处理文件等。单针保存为*.SS文件,采样前可直接打开使用。
    2 、仪器配置（*.IC文件）
    仪器配置是对实验信息的记录，如色谱柱，流动相，流速等，以及外部控件的使用，采集频率的选择。反控版还可设置泵的流速、梯度、压力、检测器的波长等。保存为*.inc文件，可在同一仪器配置条件下使用。
    3、谱图处理（*.CP文件）
    可通过谱图窗口，文件导出，导出谱图的积分，结果，性能等信息，应用CP文件可调用该文件的方法。在单针中加载谱图处理文件可使用快照功能。
    4、谱图（*.CDF文件）
    本工作站的谱图文件格式是大多数通用的*.cdf格式，可以导入其他工作站的AIA(*.cdf)文件，也可以导入N2000的DAT文件，导入的文件需另存为本工作站的*.cdf文件才能保存。
    5、校正曲线（*.CAL文件）
    在校正窗口制作的校正曲线，外标法或内标法。在谱图处理中通过调用校正文件计算浓度，系统适应性等。
    6、日志文件（*.LOG文件）
    日志用来记录工作站的运行，如打开关闭，进样等，日志文件以日期为名称每天形成一个*.LOG的日志文件。
    7、报告样式文件（*.STY文件）：
    本工作站所有的报告样式都在主窗口的报告样式处设置，设置好的报告样式保存为*.STY文件。
    注：保存文件时，不允许出现点“• ”，否则该文件无效。
VI. 关于软件版本：
    本软件有采集版和反控版两个版本，采集版需要配采集盒与仪器连接使用。反控版是直接和本公司的液相连接就可使用的。
    使用本软件需先在电脑上插上加密狗，否则就无法保存采集的数据和处理谱图。也有利于数据安全的保护。
VII. 关于软件使用：
    由于本公司的软件与仪器还处在更近状态，仪器上的压力温度等不能传输给仪器，所以默认将那些显示勾选掉的。
    由于我们的仪器还不具有波长扫描功能，所以工作站上的波长扫描功能还未能使用。
VIII. 软件版权和使用权:
    1、本合同销售的是软件使用权，许可使用的Clarify软件产品的一切版权等知识产权以及与Clarify软件相关的所有信息内容属示例仪器公司所有，并受《中华人民共和国著作权法》和其他有关法律、法规的保护。
    2、甲方按本合同条款规定支付合同书上所列软件产品的使用许可费，乙方授予甲方上述软件产品的合法使用权。
IX. 软件许可证的限制:
    甲方已允许乙方对软件产品的使用，并且只有在甲方本身的用户许可范围规定内使用。只有甲方同意，否则乙方没有书面授权。
    1、不将本合同项下的权利或信息转让给任何第三方，包括其关联公司。
    2、不将Clarify授予的软件使用权进行出租、出借、销售、转让、非存档目的的拷贝或通过提供分许可、转许可、信息网络等形式供任何第三人利用。
    3、不对Clarify软件产品进行全部或部分地翻译、分解、修改、反编译、反汇编、反向工程或其他试图从Clarify软件产品导出程序源代码的行为。
    4、不破解Clarify软件的加密措施或修改其加密信息。



如有疑问请联系我们：
电话：000-0000-00000000
传真：000-0000-00000001
公司地址：示例省示例市示例路1号
网址：www.instruments.example" + '\0' + @"ME
......

VIII. Software copyright and usufruct right:
    ⑴ The contract is only sold for software usufruct right, all copyrights including wavefax software use license and wavefax related information content are owned by Example Instruments Co.，and protected strictly by Copyright law of the Peoples Republic of China and other related laws and regulations.  
    ⑵ Party A will pay for the software product usufruct license fee based on the contract regulation, party B will award the software product legal right to use to Party A.
IX. Limitation of the Software license 
    Party A has applicated software product with the party B permission and only party A itself application within Provisions user license scope. Party A agreed, but paryty B without written authorization.
    ⑴ Not allowed to transfer the contract rights or informations to the third party, including other related company.
    ⑵ Not allowed to hire、lend、sell、transfer、copy the Clarify license software usufruct right or provide to any the third party to use by Sub license、Transfer license、network ways etc.
    ⑶ Not allowed to fully or partly translate、decompose、modify、Anti compiler、Reverse assembler、Reverse engineering the Clarify software product or Dismantling the procedure original code from Clarify software products.
    ⑷ Not allowed to hack Clarify software confidential measure or amend its confidential messages.

");
    }
    /// <summary>
    /// Texts for the user-account and login dialogs: user details, passkey changes, access rights
    /// and load-error messages.
    /// </summary>
    internal class StrsAccountDlg : SS
    {
        public string Title = ps("用户账户" + '\0' + "User Account");
        public string Company = ps("公司/单位" + '\0' + "Company");
        public string Owner = ps("管理员" + '\0' + "Owner");
        public string UserList = ps("用户列表" + '\0' + "User List");
        public string Admin = ps("管理员!" + '\0' + "Admin!");
        public string Anony = ps("匿名" + '\0' + "Anony");
        public string UserInfo = ps("用户信息" + '\0' + "User Info");
        public string UiName = ps("用户名" + '\0' + "Name");
        public string UiDescript = ps("描述" + '\0' + "Descript");
        public string Admin_Descript = ps("这是系统管理员" + '\0' + "This is Admin");
        public string UiCreateDate = ps("创建日期：" + '\0' + "Create Date:");
        public string UiPasskeyState = ps("密码状态：" + '\0' + "Passkey State:");
        /// <summary>
        /// The bracketed markers [None] and [Submit] are stored with their brackets in both
        /// languages, as is the case with NoName in the general group.
        /// </summary>
        public string psBlank = ps("[无]" + '\0' + "[None]");
        public string psSubmit = ps("[提交]" + '\0' + "[Submit]");
        public string UiChangePass = ps("修改密码" + '\0' + "Change Passkey");
        public string OriPass = ps("原密码" + '\0' + "Ori. Passkey");
        public string NewPass = ps("新密码" + '\0' + "New Passkey");
        public string NewAgain = ps("再次新密码" + '\0' + "New Again");
        public string cpWrong = ps("原密码错误！" + '\0' + "Wrong old passkey!");
        public string cpDiff = ps("新密码不一致！" + '\0' + "New passkeys are different!");
        public string UiLastModifyDate = ps("最后修改：" + '\0' + "Last Modify Date:");
        public string UiLastLoginDate = ps("最后登录：" + '\0' + "Last Login Date:");
        public string UiSign = ps("签名" + '\0' + "Sign");
        public string AccRight = ps("访问权限" + '\0' + "Access Rights");
        public string Access = ps("访问" + '\0' + "Access");
        public string InsName = ps("仪器名" + '\0' + "Ins. Name");
        /// <summary>
        /// The "\n" appears only in the English part, so only the English message breaks onto a
        /// second line. The wiLoadError message on the next line does the same.
        /// </summary>
        public string sysLoadError = ps("账户载入异常,将重新初始化！" + '\0' + "Account configuration load error,\nwould reinitialize!");
        public string wiLoadError = ps ("用户个人文件载入异常,将重新初始化！" + '\0' + "Use personal file load error,\nwould reinitialize!");
        public string LoadUserInfo = ps("载入用户配置" + '\0' + "Load User Info");
        public string Login = ps ("登录" + '\0' + "Login");
        public string Pass = ps("密码" + '\0' + "Passkey");
        public string NoUser = ps("请选择用户！" + '\0' + "Please choose user!");
        public string PassWrong = ps("密码错误！" + '\0' + "Wrong passkey!");
        public string NoRight = ps("无访问权！" + '\0' + "No Access Right!");
        /// <summary>
        /// Ends with ": ", so a user name can be appended. DelUser two lines below follows the same
        /// pattern.
        /// </summary>
        public string AddUser = ps("添加用户: " + '\0' + "Add User: ");
        public string Modify = ps("修改" + '\0' + "Modify");
        public string DelUser = ps("删除用户: " + '\0' + "Del User: ");
        public string SetPassword = ps("设置密码" + '\0' + "Set Password");
        /// <summary>
        /// A plain word with no brackets, unlike psBlank above, which stores "[None]" with brackets
        /// for the same English meaning.
        /// </summary>
        public string None = ps("无" + '\0' + "None");
    }

}
