/*
 * Instrument pages that reuse the pump, detector, column-oven, workstation and autosampler base
 * pages. Each constructor only picks the model's data object and a panel bound to the page.
 * ThermPage1180 and AutoSamplerPage1180 add nothing to their bases.
 */
using HardCtrl;

namespace DalroLor
{
    // 各型号的页面：沿用PumpPage/DtcrPage/ThermPage/WorkSitePage，只换成该型号的数据类

    /// <summary>10Tvp泵页面</summary>
    public class PumpPage10T : PumpPage
    {
        /// <summary>
        /// Data is assigned before the panel is created for this page.
        /// </summary>
        public PumpPage10T() { data = new PumpData10T(); InsPanel = new PumpPanel(this); }
    }
    /// <summary>1180泵页面（含比例阀）</summary>
    public class PumpPage1180 : PumpPage
    {
        public PumpPage1180() { data = new PumpData1180(); InsPanel = new PumpPanel(this); }
    }
    /// <summary>TJ0(Laballiance)泵页面</summary>
    public class PumpPageTJ0 : PumpPage
    {
        public PumpPageTJ0() { data = new PumpDataTJ0(); InsPanel = new PumpPanel(this); }
    }
    /// <summary>BJ0(Ourlab)泵页面</summary>
    public class PumpPageBJ0 : PumpPage
    {
        /// <summary>
        /// Uses the same PumpDataTJ0 as the TJ0 page.
        /// </summary>
        public PumpPageBJ0() { data = new PumpDataTJ0(); InsPanel = new PumpPanel(this); }
    }
    /// <summary>AI-12泵页面</summary>
    public class PumpPageAISer : PumpPage
    {
        /// <summary>
        /// Also uses PumpDataTJ0.
        /// </summary>
        public PumpPageAISer() { data = new PumpDataTJ0(); InsPanel = new PumpPanel(this); }
    }
    /// <summary>10Tv2.10泵页面</summary>
    public class PumpPage10T_1309 : PumpPage
    {
        public PumpPage10T_1309() { data = new PumpData10T_1309(); InsPanel = new PumpPanel(this); }
    }
    /// <summary>PREP(Ple10)泵页面</summary>
    public class PumpPagePle10 : PumpPage
    {
        public PumpPagePle10() { data = new PumpDataPle10(); InsPanel = new PumpPanel(this); }
    }
    /// <summary>10Tvp检测器页面</summary>
    public class DtcrPage10T : DtcrPage
    {
        /// <summary>
        /// Also names the page with the detector string.
        /// </summary>
        public DtcrPage10T() { Name = strs.Detector; data = new DtcrData10T(); InsPanel = new DtcrPanel(this); }
    }
    /// <summary>1180检测器页面</summary>
    public class DtcrPage1180 : DtcrPage
    {
        public DtcrPage1180() { Name = strs.Detector; data = new DtcrData1180(); InsPanel = new DtcrPanel(this); }
    }
    /// <summary>1180柱温箱页面</summary>
    public class ThermPage1180 : ThermPage
    {
    }
    /// <summary>N2000工作站页面</summary>
    public class WorkSitePageN2000 : WorkSitePage
    {
        /// <summary>
        /// Named with the workstation string. The N2000 and VI2010 pages differ only in their data
        /// class.
        /// </summary>
        public WorkSitePageN2000() { Name = strs.WorkSite; data = new WorkSiteDataN2000(); InsPanel = new WorkSitePanel(this); }
    }
    /// <summary>VI2010工作站页面</summary>
    public class WorkSitePageVI2010 : WorkSitePage
    {
        public WorkSitePageVI2010() { Name = strs.WorkSite; data = new WorkSiteDataVI2010(); InsPanel = new WorkSitePanel(this); }
    }
    /// <summary>1180自动进样器页面</summary>
    public class AutoSamplerPage1180 : AutoSamplerPage
    {
    }
}
