namespace DalroLor
{
    /// <summary>
    /// 流动相泵和色谱增益扫描数据.
    /// </summary>
    public struct ScanData
    {
        /// <summary>
        /// 参比值.
        /// </summary>
        public float wave;
        /// <summary>
        /// 测量值.
        /// </summary>
        public float mAu;
        /// <summary>
        /// 下位机发送过来的每行的扫描是否结束的标记.
        /// </summary>
        public byte mark;
    }
}
