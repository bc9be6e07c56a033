/*
 * Provides the headers and names for the peak result table as string fields of an SS subclass.
 * Each field is built by passing ps a Chinese text and an English text joined by '\0'. Most
 * headers put the unit on a second line, in square brackets. Everything is set by field
 * initializers when an instance is made.
 */
using System;
using HardCtrl;

namespace BELRARIA.Common
{
    /// <summary>
    /// StrsResult 的摘要说明。
    /// </summary>
    internal class StrsResult:SS
    {
        /// <summary>
        /// Empty; every field is filled by an initializer.
        /// </summary>
        public StrsResult()
        {
        }

        public string CmpdName = ps("组分名" + '\0' + "Compound Name");
        public string PeakStyle = ps("峰类型" + '\0' + "Peak Style");						// 峰形状
        public string RetainTime = ps("保留\n[min]" + '\0' + "Retain\n[min]");
        public string StartTime = ps("起始\n[min]" + '\0' + "Start\n[min]");
        public string EndTime = ps("结束\n[min]" + '\0' + "End\n[min]");
        public string Width = ps("峰宽\n[min]" + '\0' + "Width\n[min]");
        public string HalfWidth = ps("半峰宽\n[min]" + '\0' + "Half W.\n[min]");
        /// <summary>
        /// Unlike RetainTime or AreaPer, both halves stop at an open bracket, with no unit and no
        /// closing bracket. Height and Amount below end the same way.
        /// </summary>
        public string Area = ps("面积\n[" + '\0' + "Area\n[");							// 面积
        public string AreaPer = ps("面积\n[%]" + '\0' + "AreaPer\n[%]");
        public string Height = ps("高度\n[" + '\0' + "Height\n[");						// 高度
        public string HeightPer = ps("高度\n[%]" + '\0' + "HeightPer\n[%]");
        /// <summary>
        /// The square-root sign is kept as a literal character in both halves.
        /// </summary>
        public string SqArea = ps("√(面积)\n[-]" + '\0' + "√(Area)\n[-]");			// √(面积)
        public string SqAreaPer = ps("√(面积)\n[%]" + '\0' + "√(Area)Per\n[%]");
        public string S_N = ps("信噪比\n[-]" + '\0' + "S/N\n[-]");						// 信噪比
        public string Amount = ps("浓度\n[" + '\0' + "Amount\n[");						// 浓度（含量）
        public string AmountPer = ps("浓度\n[%]" + '\0' + "Amt.Per\n[%]");
        public string CusCalcu = ps("自定义" + '\0' + "Custom");						// 自定义参数

        public string Asymmetry = ps("非\n对称性" + '\0' + "Asymmetry");						// 非对称性（台形度）
        public string Tail = ps("拖尾" + '\0' + "Tail");							// 拖尾因子
        public string Capacity = ps("容量" + '\0' + "Capacity");						// 容量因子
        /// <summary>
        /// The unit [th.pl] is identical in both halves; Eff_ColL and HETP likewise share their
        /// units.
        /// </summary>
        public string Efficiency = ps("柱效\n[th.pl]" + '\0' + "Efficiency\n[th.pl]");					// 理论塔板数
        public string Eff_ColL = ps("柱效/L\n[t.p./m]" + '\0' + "Eff_ColL\n[t.p./m]");
        public string Resolution = ps("分离度" + '\0' + "Resolution");					// 分离度
        public string HETP = ps("HETP\n[mm]" + '\0' + "HETP\n[mm]");						// 理论塔板高度

        // end of tvResult

        public string area = ps("面积" + '\0' + "Area");
        /// <summary>
        /// This field, area above it, and the two after it hold the bare names without the line
        /// breaks or units of the column headers. C# is case-sensitive, so area and Area are two
        /// distinct fields.
        /// </summary>
        public string height = ps("高度" + '\0' + "Height");
        public string sqArea = ps("√(面积)" + '\0' + "√(Area)");
        public string retainTime = ps("保留时间" + '\0' + "Retain Time");

        /// <summary>
        /// The four fields prefixed ps give the names of the peak kinds: single, extended,
        /// overlapping and shoulder.
        /// </summary>
        public string psSingle = ps("单峰" + '\0' + "Single");
        public string psExtend = ps("延展峰" + '\0' + "Extend");
        public string psOverlap = ps("重叠峰" + '\0' + "Overlap");
        public string psShoulder = ps("肩峰" + '\0' + "Shoulder");
    }
}
