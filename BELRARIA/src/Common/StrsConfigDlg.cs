/*
 * Stores the system configuration dialog's texts for its two tree views, its control menu, its
 * load errors and its log entries. Each text is a ps call on a Chinese string and an English
 * string separated by '\0'. Every field is set by an initializer when the object is created.
 */
namespace BELRARIA.Common
{
    /// <summary>
    /// StrsConfigDlg 的摘要说明。
    /// </summary>
    internal class StrsConfigDlg : HardCtrl.SS
    {
        /// <summary>
        /// No work is done here: the initializers below set every field.
        /// </summary>
        public StrsConfigDlg()
        {
        }

        public string Title = ps("系统配置" + '\0' + "Sys. Config.");

        #region tvConfig
        /// <summary>
        /// tvConfig0 and tvCtrl0 below share the English half "Equiped modules", but their Chinese
        /// halves differ. Neither can be derived from the other.
        /// </summary>
        public string tvConfig0 = ps("系统已安装模块" + '\0' + "Equiped modules");
        public string tvConfig1 = ps("标号" + '\0' + "No");
        public string tvConfig2 = ps("配置仪器" + '\0' + "Ins.");
        #endregion

        #region tvCtrl
        public string tvCtrl0 = ps("安装模块" + '\0' + "Equiped modules");
        public string tvCtrl1 = ps("来自" + '\0' + "From");
        public string InsNum = ps("仪器数" + '\0' + "Ins. Num");
        public string Style = ps("类型" + '\0' + "Style");
        public string Name = ps("名称" + '\0' + "Name");
        public string CloseImg = ps("仪器关闭图片" + '\0' + "Ins. Close Pic.");
        public string OpenImg = ps("仪器打开图片" + '\0' + "Ins. Open Pic");

        public string Property = ps("属性..." + '\0' + "Property");
        public string RemoveCtrl = ps("移除" + '\0' + "Remove Ctrl");
        public string RemoveAll = ps("全部移除" + '\0' + "Remove All Ctrls");
        public string EquipToIns = ps("配置到仪器" + '\0' + "Equip To Instru.");
        public string LocateIns = ps("定位仪器" + '\0' + "Locate Instru.");
        #endregion

        /// <summary>
        /// Only the English half is broken across two lines with \n; the Chinese half is a single
        /// line ending in a full-width exclamation mark.
        /// </summary>
        public string sysLoadError = ps("配置载入异常,将重新初始化！" + '\0' + "System configuration load error,\nwould reinitialize!");
        public string sysEdiError = ps("版本不匹配" + '\0' + "Unmatch edition");

        // log

        public string AddHard = ps("增加硬件: " + '\0' + "Add Hard: ");
        /// <summary>
        /// RemoveHard and the log texts around it end with a colon and a space in both halves.
        /// EquipChg is the exception and has neither.
        /// </summary>
        public string RemoveHard = ps("移除硬件: " + '\0' + "Remove Hard: ");
        public string EquipChg = ps("配置" + '\0' + "Equip");
        public string Rename = ps("更名: " + '\0' + "Rename: ");
        public string AddIns = ps("增加仪器: " + '\0' + "Add Ins: ");
        public string RemoveIns = ps("移除仪器: " + '\0' + "Remove Ins: ");
        public string Ctrls = ps("子件: " + '\0' + "Ctrls: ");
    }
}
