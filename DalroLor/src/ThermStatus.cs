/// <summary>
/// 加热器状态
/// </summary>
namespace DalroLor
{
    /// <summary>
    /// Heater reading holder; all fields default to zero, so an unfilled instance looks like an
    /// off, cold heater.
    /// </summary>
    public class ThermStatus
    {
        /// <summary>
        /// 状态
        /// </summary>
        public byte status = 0;        //加热器状态 0：关  10：开   
        /// <summary>
        /// 已经处理的时间
        /// </summary>
        public float time = 0;   //完成加热体积桶油品所需的时间
        /// <summary>
        /// 温度
        /// </summary>
        public float temp = 0;  //加热器温度 单位：度
    }
}
