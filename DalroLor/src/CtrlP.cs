using System;
using GeneralCtrls;
using HardCtrl;
using System.IO;
using log4net;
using System.Windows.Forms;

namespace DalroLor
{
    /// <summary>
    /// 发送和接收数据
    /// </summary>
    public class CtrlP : Ctrl
    {
        #region 字段

        /// <summary>
        /// 硬件控制标识
        /// </summary>
        public byte hwc;

        /// <summary>
        /// 与之连接的端口
        /// </summary>
        public Com com;
        /// <summary>
        /// 数据解析
        /// </summary>
        public Resolve resolve;
        /// <summary>
        /// 是否为测试模式
        /// </summary>
        public Boolean test = Constant.TEST;
        /// <summary>
        /// 资源文件
        /// </summary>
        protected DalroLorStrs strs=new DalroLorStrs();

        #endregion

        #region 方法
        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="hard">所属的硬件</param>
        /// <param name="name">名字</param>
        /// <param name="hwc">硬件标识码</param>
        /// <param name="com">串口</param>
        /// <param name="resolve">回调方法辨识处理器</param>
        public CtrlP(Hard hard, string name, byte hwc, Com com, Resolve resolve)
            : base(hard, name)
        {
            // Only Channel and Sampler may be built without a port, since the other controls send
            // through com.
            if (com == null && !(this is Channel) && !(this is Sampler))
            {
                throw new Exception(name + "通讯方式出错");

            }

            this.hwc = hwc;
            this.com = com;
            this.resolve = resolve;

        }


        /// <summary>
        /// 解析需要的数据
        /// </summary>
        /// <param name="datas">获取的数据</param>
        /// <returns></returns>
        public virtual string resolveData(byte[] datas)
        {
            return "";
        }

        /// <summary>
        /// 开始采集
        /// </summary>
        /// <param name="start">是否开始</param>
        public virtual void Sample(Boolean start)
        {
        }
        /// <summary>
        /// 开始进样
        /// </summary>
        /// <param name="start">是否开始</param>
        public virtual void Analy(Boolean start)
        {

        }

        /// <summary>
        /// 克隆参数
        /// </summary>
        /// <param name="ctrl"></param>
        public override void  LoadFrom(HardCtrl.Ctrl ctrl)
        {
            base.LoadFrom(ctrl);
            this.hwc = (ctrl as CtrlP).hwc;
            // The Com object itself is shared, not copied, so both controls use the same port.
            this.com = (ctrl as CtrlP).com;
        }
       
        public override void Save(System.IO.BinaryWriter bw)
        {
            base.Save(bw);
            // Only hwc is saved after the base data and Load reads the same order; com is not
            // saved, so it has to be set again after loading.
            bw.Write(this.hwc);
        }

        public override void Load(System.IO.BinaryReader br)
        {
            base.Load(br);
            this.hwc = br.ReadByte();
        }
        #endregion
    }
}
