/// <summary>
/// 油泵状态
/// </summary>
namespace DalroLor
{
    /// <summary>
    /// Pump reading holder; status is a raw byte, so any value besides the listed codes passes
    /// through unchecked.
    /// </summary>
    public class PumpStatus
    {
        /// <summary>
        /// 压力
        /// </summary>
        public float press = 0;

        /// <summary>
        /// 流量
        /// </summary>
        public float flow = 0;

        /// <summary>
        /// 状态
        /// </summary>
        public byte status = 0;    //油泵状态 0：关  10：开      
    }
}
