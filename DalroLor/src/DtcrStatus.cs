/// <summary>
/// 消声灯状态数据
/// </summary>
namespace DalroLor
{
    /// <summary>
    /// Plain mutable holder for one detector lamp reading; every field stays zero until a reading
    /// is written, with no range checks.
    /// </summary>
    public class DtcrStatus
    {
        /// <summary>
        /// 灯管运行时间
        /// </summary>
        public float lampRunTime = 0;    //灯管运行时间等信息                      

        /// <summary>
        /// 波长
        /// </summary>
        public float wave = 0;          //灯管波长  单位为纳米

        /// <summary>
        /// 运行次数
        /// </summary>
        public int runTimes = 0;             //灯管运行次数
    }
}
