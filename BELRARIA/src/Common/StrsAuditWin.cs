/*
 * Holds the captions and messages for the audit window as public string fields of one SS subclass.
 * Each field is set by passing ps a Chinese text and its English counterpart joined by a NUL
 * character ('\0'). Field initializers run before the empty constructor body, so every value is
 * fixed as soon as an instance exists. No other method reads or changes the fields.
 */
using HardCtrl;

namespace BELRARIA.Common
{
    /// <summary>
    /// StrsAuditWin 的摘要说明。
    /// </summary>
    internal class StrsAuditWin:SS
    {
        /// <summary>
        /// Nothing is needed here, because each field below is assigned by its own initializer.
        /// </summary>
        public StrsAuditWin()
        {
        }

        /// <summary>
        /// ps must be static, since an instance field initializer cannot call an instance member.
        /// The same holds for every field in this class.
        /// </summary>
        public string Title = ps("日志" + '\0' + "Audit");

        public string Filter = ps("筛选" + '\0' + "Filter");
        public string ShowAll = ps("显示全部" + '\0' + "Show All");
        public string SysInfo = ps("系统信息" + '\0' + "Sys. Info");
        public string Current = ps("当前日志" + '\0' + "Cur. Audit");

        #region User,Descript...

        public string User = ps("用户" + '\0' + "User");
        public string Descript = ps("描述" + '\0' + "Descript");

        #endregion

        #region DataSrc

        public string System = ps("系统" + '\0' + "System");
        public string History = ps("历史" + '\0' + "History");
        public string OpenLog = ps("打开日志文件" + '\0' + "Open Audit Trail File");

        #endregion

        public string Error = ps("日志文件损坏!" + '\0' + "Log file error!");

        /// <summary>
        /// From here on the entries come in pairs, open/close or open/save, covering the system,
        /// the Gnl window and file, the chromatogram, the SST file and the instrument. A new entry
        /// should keep the same Chinese, '\0', English form.
        /// </summary>
        public string OpenSystem = ps("启动工作站" + '\0' + "Start System");
        public string CloseSystem = ps("退出工作站" + '\0' + "Exit System");

        public string OpenCalGnlWin = ps("登录Gnl窗口" + '\0' + "Login Gnl window");
        public string CloseCalGnlWin = ps("退出Gnl窗口" + '\0' + "Exit Gnl window");

        public string OpenCalGnl = ps("打开Gnl文件" + '\0' + "Open Gnl file");
        public string SaveCalGnl = ps("保存Gnl文件" + '\0' + "Save Gnl file");
        public string EditCalGnl = ps("编辑Gnl文件" + '\0' + "Edit Gnl file");

        public string OpenChromWin = ps("登录谱图处理" + '\0' + "Login chrom. Proc");
        public string CloseChromWin = ps("退出谱图处理" + '\0' + "Exit chrom. Proc");

        public string OpenChrom = ps("打开谱图" + '\0' + "Open chrom. file");
        public string SaveChrom = ps("保存谱图" + '\0' + "Save chrom. file");

        public string OpenSST = ps("打开适应性文件" + '\0' + "Open SST file");
        public string SaveSST = ps("保存适应性文件" + '\0' + "Save SST file");

        public string OpenInstru = ps("登录仪器" + '\0' + "Login Instrument");
        public string CloseInstru = ps("退出仪器" + '\0' + "Exit Instrument");
    }
}
