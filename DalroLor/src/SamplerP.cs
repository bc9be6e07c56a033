/*
 * Drives a sampler by handing almost every call to its control page when that page is a
 * SamplerPPage. When it is not, each guarded method gives a neutral result: false for
 * AnalyseInject, true for FinishEdit, null for the preview properties, and no action for the void
 * methods. Fmt_STR has no such guard and needs the page to be present. WriteMemory and ReadStream
 * save and load the page's bottle data through its CtrlData. AnalyseStop, Counter and set_strs are
 * empty defaults that subclasses override.
 */
using System;
using System.Collections.Generic;
using GeneralCtrls;
using HardCtrl;
using System.Windows.Forms;
using System.IO;
using System.Drawing;

namespace DalroLor
{
    public class SamplerP : CtrlP, ISampler
    {
        public List<Channel> channels; // 镜头轮的通道集合

        protected bool sampling = false;
        public bool Sampling { get { return sampling; } }

        protected bool analying = false;
        public bool Analying { get { return analying; } }

        /// <summary>
        /// For a sampler with no communication link: com and resolve are passed as null.
        /// </summary>
        public SamplerP(Hard hard, String name, byte hwc)
            : base(hard, name, hwc, null, null)
        {
        }

        public SamplerP(Hard hard, String name, byte hwc, Com com, Resolve resolve)
            : base(hard, name, hwc, com, resolve)
        {
        }

        public virtual void AnalyseStop(params int[] chnlNs) { }

        /// <summary>
        /// -1 is the base value meaning no count; subclasses return the real number of injection
        /// channels.
        /// </summary>
        public virtual int Counter { get { return -1; } } // 全部注射的物理通道数

        public virtual void set_strs(byte i, Color color, params string[] strs) { }

        /// <summary>
        /// Both preview properties give null when there is no SamplerPPage, so callers must check
        /// before use.
        /// </summary>
        public DataGridView PreviewPrintList { get { SamplerPPage ucCtrlP = CtrlPage as SamplerPPage; if (ucCtrlP == null) return null; return ucCtrlP.PreviewPrintList; } }

        public String[] PreviewPrintExcepts { get { SamplerPPage ucCtrlP = CtrlPage as SamplerPPage; if (ucCtrlP == null) return null; return ucCtrlP.PreviewPrintExcepts; } }

        // 创建进样页面
        public virtual Boolean AnalyseInject(params int[] chnlNs)
        {
            SamplerPPage ucCtrlP = CtrlPage as SamplerPPage;
            if (ucCtrlP == null) return false;
            return ucCtrlP.AnalyseInject(chnlNs);
        }

        // 完成或终止实验
        public void EndOrAbort()
        {
            SamplerPPage ucCtrlP = CtrlPage as SamplerPPage;
            if (ucCtrlP == null) return;
            ucCtrlP.EndOrAbort();
        }

        // 实验退出前检查
        public bool FinishEdit()
        {
            SamplerPPage ucCtrlP = CtrlPage as SamplerPPage;
            // Returning true lets the exit check pass when there is no sampler page to finish
            // editing.
            if (ucCtrlP == null) return true;
            return ucCtrlP.FinishEdit();
        }

        public String Fmt_STR(String fmt, int insNo, String insName, String userName)
        {
            SamplerPPage ucCtrlP = CtrlPage as SamplerPPage;
            // With no null check, a page that is not a SamplerPPage makes this line throw a
            // NullReferenceException.
            return ucCtrlP.Fmt_STR(fmt, insNo, insName, userName);
        }

        public void General_Proc(String command)
        {
            SamplerPPage ucCtrlP = CtrlPage as SamplerPPage;
            if (ucCtrlP == null) return;
            ucCtrlP.General_Proc(command);
        }

        public void Set(ChooseSampleRow onChooseSampleRow, AnalyseInject onAnalyseInject, AnalyseStop onAnalyseStop, CtrlsEnabled onInjectEnabled)
        {
            SamplerPPage ucCtrlP = CtrlPage as SamplerPPage;
            if (ucCtrlP == null) return;
            ucCtrlP.Set(onChooseSampleRow, onAnalyseInject, onAnalyseStop, onInjectEnabled);
        }

        /// <summary>
        /// 设置实验文件
        /// </summary>
        /// <param name="file"></param>
        public void Set_IcFile(String file)
        {
            SamplerPPage ucCtrlP = CtrlPage as SamplerPPage;
            if (ucCtrlP != null)
                ucCtrlP.Set_IcFile(file);
        }

        /// <summary>
        /// 开始器件动画
        /// </summary>
        public void StartAnimation()
        {
            // The animation starts only when both casts fit: the page is a SamplerPPage and its
            // InsPanel is a SmplPPanel. Otherwise nothing happens.
            if (CtrlPage is SamplerPPage && (CtrlPage as SamplerPPage).InsPanel is SmplPPanel)
                ((CtrlPage as SamplerPPage).InsPanel as SmplPPanel).Begin();
        }

        /// <summary>
        /// 保存瓶数据
        /// </summary>
        /// <param name="bw"></param>
        public void WriteMemory(BinaryWriter bw)
        {
            SamplerPPage ucCtrlP = CtrlPage as SamplerPPage;
            if (ucCtrlP == null) return;
            // data is the page's own object, so Save writes the bottle data that the page holds
            // right now.
            CtrlData data = ucCtrlP.data;
            data.Save(bw);
        }

        /// <summary>
        /// 读取瓶数据
        /// </summary>
        /// <param name="br"></param>
        public void ReadStream(BinaryReader br)
        {
            SamplerPPage ucCtrlP = CtrlPage as SamplerPPage;
            if (ucCtrlP == null) return;
            // Load fills the page's live CtrlData, so the reader must be at the position where
            // WriteMemory wrote this sampler's data, and the page must be the same kind of page
            // that saved it.
            CtrlData data = ucCtrlP.data;
            data.Load(br);
        }

        #region 日志

        // 声明一个日志记录器 
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        #endregion	
    }
}
