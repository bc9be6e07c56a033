/*
 * Holds the bilingual texts for the integration-event table's column headers and for the
 * status-bar hints of the integration tool buttons. Each field is set by passing ps one literal
 * that joins a Chinese text and an English text with a '\0' character between them. New fields
 * should keep that same two-part layout. The hints ask for a few kinds of chart input: one clicked
 * point, a dragged extent, a time range, or a pair of points.
 */
using HardCtrl;

namespace BELRARIA.Common
{
    /// <summary>
    /// 积分事件表（gvInteg）的列名，以及积分工具条各按钮在状态栏显示的操作说明。
    /// </summary>
    internal class StrsInteg : SS
    {
        /// <summary>
        /// Column headers of the event table. TimeA and TimeB contain a '\n', so the header text
        /// has two lines, with the unit on the second line.
        /// </summary>
        public string Operate = ps("积分事件" + '\0' + "Event");
        public string TimeA  = ps("开始\n时间[min]" + '\0' + "Time A\n[min]");
        public string TimeB  = ps("结束\n时间[min]" + '\0' + "Time B\n[min]");
        public string Value  = ps("值" + '\0' + "Value");

        /// <summary>
        /// The global settings ask for a single click or a drag over the chart rather than a time
        /// range, and each hint names the gesture it expects.
        /// </summary>
        public string expGblDtecDelay = ps("在图上点选一点: 检测器延迟时间(全局)" + '\0' + "Click one point: detector delay time (global)");
        public string expGblPeakWidth = ps("在图上拖选最窄峰的宽度: 全局最小峰宽" + '\0' + "Drag over the narrowest peak: global min. peak width");
        public string expGblThreshold = ps("在图上拖选噪音的高度: 全局最小峰高(阈值)" + '\0' + "Drag over the noise height: global threshold");
        public string expPkDtecNeg = ps("在图上选取时间段: 段内检测负峰" + '\0' + "Choose a time range: detect negative peaks in it");
        public string expBlTgntAreaF = ps("在图上选取时间段: 肩峰切线的面积比" + '\0' + "Choose a time range: tangent skim area ratio");
        public string expBlTgntSlopeF = ps("在图上选取时间段: 肩峰切线的斜率比" + '\0' + "Choose a time range: tangent skim slope ratio");
        /// <summary>
        /// Adding a peak and moving a valley take two separate points instead of a range.
        /// </summary>
        public string expPkAddPositive = ps("在图上选取起点和终点: 强制添加一个正峰" + '\0' + "Choose start and end: force a positive peak");
        public string expPkAddNegtive = ps("在图上选取起点和终点: 强制添加一个负峰" + '\0' + "Choose start and end: force a negative peak");
        public string expPkSeperate = ps("在图上点选分割点: 垂直分割峰" + '\0' + "Click the split point: split the peak vertically");
        /// <summary>
        /// This is the one hint in the list that asks for no chart input; it describes an on/off
        /// choice.
        /// </summary>
        public string expPkBaseline = ps("基线调整: 添加峰后是否自动调整基线" + '\0' + "Baseline adjust: re-baseline after a peak is added or not");
        public string expPkCut = ps("在图上选取时间段: 删除段内的峰" + '\0' + "Choose a time range: delete the peaks in it");
        public string expPkWidth = ps("在图上选取时间段: 段内的最小峰宽" + '\0' + "Choose a time range: min. peak width in it");
        public string expPkThreshold = ps("在图上选取时间段: 段内的最小峰高" + '\0' + "Choose a time range: min. peak height in it");
        public string expPkHalfWidth = ps("在图上选取时间段: 段内的最小半峰宽" + '\0' + "Choose a time range: min. half width in it");
        public string expPkArea = ps("在图上选取时间段: 段内的最小峰面积" + '\0' + "Choose a time range: min. peak area in it");
        public string expPkV1 = ps("在图上选取原谷点和新谷点: 移动谷点" + '\0' + "Choose the old and the new valley: move the valley");
        public string expPkSolventPeak = ps("在图上选取时间段: 段内的峰为溶剂峰" + '\0' + "Choose a time range: its peaks are solvent peaks");
        public string expPkFlowMarker = ps("在图上选取时间段: 流速标识" + '\0' + "Choose a time range: flow marker");
        public string expPkGroupAdd = ps("在图上选取时间段: 段内的峰组成一组" + '\0' + "Choose a time range: group its peaks");
        public string expBlValley = ps("在图上选取时间段: 段内基线经过各谷点" + '\0' + "Choose a time range: baseline through every valley");
        public string expBlTogether = ps("在图上选取时间段: 段内的峰共用一条基线" + '\0' + "Choose a time range: one common baseline");
        public string expBlForwHorz = ps("在图上选取时间段: 基线从起点向前水平" + '\0' + "Choose a time range: horizontal baseline forward from the start");
        public string expBlBackHorz = ps("在图上选取时间段: 基线从终点向后水平" + '\0' + "Choose a time range: horizontal baseline backward from the end");
        public string expBlFrontTgnt = ps("在图上选取时间段: 前切(前肩峰切线)" + '\0' + "Choose a time range: front tangent skim");
        public string expBlTailTgnt = ps("在图上选取时间段: 尾切(拖尾肩峰切线)" + '\0' + "Choose a time range: tail tangent skim");
        /// <summary>
        /// Noise and drift evaluation expect the chosen range to contain baseline only.
        /// </summary>
        public string expEvlNoise = ps("在图上选取一段基线: 评价噪音" + '\0' + "Choose a baseline range: evaluate the noise");
        public string expEvlDrift = ps("在图上选取一段基线: 评价漂移" + '\0' + "Choose a baseline range: evaluate the drift");
    }
}
