/*
 * Collects the calibration window's labels, column headers, menu texts and option names as string
 * fields of an SS subclass. Each field holds the result of ps applied to a Chinese text and an
 * English text joined by '\0'. The fields are grouped into regions such as compounds, response,
 * equation and peak adjustment. Every value is produced by a field initializer when the object is
 * constructed. The class has no methods of its own.
 */
using HardCtrl;

namespace BELRARIA.Common
{
    /// <summary>
    /// StrsCalGnlWin 的摘要说明。
    /// </summary>
    internal class StrsCalGnlWin : SS
    {
        /// <summary>
        /// Empty body: all fields are filled by their initializers before this runs.
        /// </summary>
        public StrsCalGnlWin()
        {
        }

        /// <summary>
        /// SS.ps here and the bare ps used from Equation onward name the same inherited static
        /// member, so either spelling compiles in an initializer.
        /// </summary>
        public string Title = SS.ps("校正" + '\0' + "Calib");

        public string OpenStand = SS.ps("打开标样" + '\0' + "Open Stand");
        public string CloseStand = SS.ps("关闭标样" + '\0' + "Close Stand");

        public string AddAllPeaks = SS.ps("添加全部峰" + '\0' + "Add All Peaks");
        public string AddExistPeaks = SS.ps("添加已有峰" + '\0' + "Add Exist Peaks");
        public string AddPeak = SS.ps("添加峰" + '\0' + "Add Peak");
        public string DelCmpd = SS.ps("删除组分" + '\0' + "Delete Compound");
        public string DelAllCmpds = SS.ps("删除全部组分" + '\0' + "Delete All Compounds");
        public string ClearDot = SS.ps("清除校正点" + '\0' + "Clear Cali. Dot");
        public string ClearAllDots = SS.ps("清除全部校正点" + '\0' + "Clear All Cali. Dots");

        /// <summary>
        /// Both halves end with a colon and no trailing space.
        /// </summary>
        public string CaliDotNo = SS.ps("校正点:" + '\0' + "Cali. Dot:");

        #region Compounds

        public string Compounds = SS.ps("组分列表" + '\0' + "Compounds");
        public string CmpdName = SS.ps("组分名" + '\0' + "Cmpd. Name");
        /// <summary>
        /// The Chinese half puts a line break and the [min] unit after the name, while the English
        /// half has neither. The halves therefore need not match in layout. LeftWidth and
        /// RightWidth carry the break in both halves.
        /// </summary>
        public string PeakRT = SS.ps("峰位RT\n[min]" + '\0' + "Peak RT");
        public string LeftWidth = SS.ps("左窗宽\n[min]" + '\0' + "Left Win.\nWidth[min]");
        public string RightWidth = SS.ps("右窗宽\n[min]" + '\0' + "Right Win.\nWidth[min]");

        #endregion

        #region Istd

        public string Internal = SS.ps("内标" + '\0' + "Internal");

        #endregion

        #region Response

        /// <summary>
        /// Resp_Style has the same words as RespStyle but adds a line break in each half. They are
        /// separate fields, so changing one leaves the other untouched.
        /// </summary>
        public string Resp_Style = SS.ps("响应\n类型" + '\0' + "Resp.\nStyle");
        public string RespStyle = SS.ps("响应类型" + '\0' + "Resp. Style");
        /// <summary>
        /// Only the Chinese half is split across two lines here; the English half stays on one.
        /// </summary>
        public string FreeFactor = SS.ps("自由响\n应因子" + '\0' + "Free Factor");
        public string Resp = SS.ps("响应" + '\0' + "Response");
        public string Amount = SS.ps("浓度" + '\0' + "Amount");
        public string Factor = SS.ps("因子" + '\0' + "Factor");
        /// <summary>
        /// Here the English half has the line break and the Chinese half does not, the reverse of
        /// FreeFactor.
        /// </summary>
        public string Calcu = SS.ps("计算值" + '\0' + "Calcu\nValue");
        public string Depart = SS.ps("背离" + '\0' + "Depart");
        public string Manu = SS.ps("手调" + '\0' + "Manu");
        public string Records = SS.ps("记录" + '\0' + "Recs");

        #endregion

        #region Equation

        public string Equation = ps("方程" + '\0' + "Equation");
        /// <summary>
        /// Both halves wrap the label in square brackets, and IntFunc below does the same.
        /// </summary>
        public string ExtFunc = ps("[外标方程]" + '\0' + "[Extern Equation]");
        public string IntFunc = ps("[内标方程]" + '\0' + "[Internal Equation]");

        public string CurveStyle = ps("曲线类型" + '\0' + "Curve Style");
        public string OriginStyle = ps("原点方案" + '\0' + "Origin Style");

        public string CorrCoef = ps("相关系数" + '\0' + "Corr. Coef.");
        public string Remnant = ps("残余" + '\0' + "Remnant");

        #endregion

        #region Amount

        public string AmountUnit = SS.ps("浓度单位" + '\0' + "Amount Unit");

        #endregion

        #region  AdjustPeak/AdjustResp

        /// <summary>
        /// Both halves contain a colon between the word for adjust and the item name. AdjResp
        /// follows the same pattern.
        /// </summary>
        public string AdjPeakRT = SS.ps("调整:峰位RT" + '\0' + "Adjust:Peak RT");
        public string None = SS.ps("无" + '\0' + "None");
        public string Average = SS.ps("平均" + '\0' + "Average");
        public string Replace = SS.ps("替换" + '\0' + "Replace");

        public string AdjResp = SS.ps("调整:响应" + '\0' + "Adjust:Resp.");

        #endregion

        #region Descript

        public string Descript = ps("描述" + '\0' + "Descript");

        #endregion

        public string ChooseIstd = ps("选择内标" + '\0' + "Choose ISTD");

        public string Free = ps("自由" + '\0' + "Free");
        public string PtToPt = ps("点到点" + '\0' + "PtToPt");
        public string Linear = ps("线性" + '\0' + "Linear");
        public string Quadratic = ps("二次" + '\0' + "Quadratic");
        public string Cubic = ps("三次" + '\0' + "Cubic");

        public string Ignore = ps("忽略" + '\0' + "Ignore");
        public string With = ps("加入" + '\0' + "With");
        public string Pass = ps("经过" + '\0' + "Pass");

        /// <summary>
        /// Each half is a ratio written with a slash, response over ISTD response. iAmount does the
        /// same for amounts.
        /// </summary>
        public string iResp = ps("响应/内标响应" + '\0' + "Response/ISTD Response");
        public string iAmount = ps("浓度/内标浓度" + '\0' + "Amount/ISTD Amount");
    }	// class StrsCalGnlWin
}
