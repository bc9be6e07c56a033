/*
 * Implements ISampler for this hardware by forwarding almost every member to its CtrlPage when
 * that page is a SamplerPage. Without such a page, each member does nothing or returns a neutral
 * value: -1, null, false, true or "FILE_NAME". Display strings, colours, the counter and the
 * persisted state live in the page's SmplData. AnalyseInject also stamps a start time on the
 * hard's two channels, ctrls[2] and ctrls[3], before forwarding the injection.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

using GeneralCtrls;
using HardCtrl;

namespace CyraNex
{
    public class Sampler : Ctrl, ISampler
    {
        public Sampler(Hard hard, string name) : base(hard, name) { }

        //接口实现
        public int Counter
        { get { return CtrlPage is SamplerPage && (CtrlPage.data is SmplData)
                        ? (CtrlPage.data as SmplData).counter:-1; } }

        /// <summary>
        /// Appends a newline after each string, so ("a","b") gives "a\nb\n". Slot i 0 or 1 gets the
        /// colour and text; any other i and a page without SmplData change nothing.
        /// </summary>
        public void set_strs(byte i, Color color, params string[] strs)
        {
            string s = "";
            for (int j = 0; j < strs.Length; j++)
            {
                s += strs[j] + "\n";
            }

            if (CtrlPage is SamplerPage && (CtrlPage.data is SmplData))
            {
                SmplData sd = CtrlPage.data as SmplData;
                if (i == 0)
                {
                    sd.color0 = color;
                    sd.str0s = s;
                }
                if (i == 1)
                {
                    sd.color1 = color;
                    sd.str1s = s;
                }
            }
        }

        public void Set_IcFile(string file)
        {
            SamplerPage sp = CtrlPage as SamplerPage;
            if (sp != null) sp.Set_IcFile(file);
        }

        public void StartAnimation()
        {
            // The animation runs only when the page's InsPanel is a SmplPanel.
            if (CtrlPage is SamplerPage && (CtrlPage as SamplerPage).InsPanel is SmplPanel)
                ((CtrlPage as SamplerPage).InsPanel as SmplPanel).Begin();
        }

        public void Set(HardCtrl.ChooseSampleRow onChooseSampleRow, HardCtrl.AnalyseInject onAnalyseInject, 
            HardCtrl.AnalyseStop onAnalyseStop, HardCtrl.CtrlsEnabled onInjectEnabled)
        {
            SamplerPage sampler = CtrlPage as SamplerPage;
            if (sampler == null) return;
            sampler.Set(onChooseSampleRow, onAnalyseInject, onAnalyseStop, onInjectEnabled);
        }

        public void General_Proc(string command)
        {
            SamplerPage sampler = CtrlPage as SamplerPage;
            if (sampler == null) return;
            sampler.General_Proc(command);
        }

        //给自动加载控件用的一些属性
        public bool FinishEdit()
        {
            SamplerPage sampler = CtrlPage as SamplerPage;
            // With no page there is nothing pending, so editing counts as finished.
            if (sampler == null) return true;
            return sampler.FinishEdit();
        }

        public DataGridView PreviewPrintList
        {
            get
            {
                SamplerPage sampler = CtrlPage as SamplerPage;
                if (sampler == null) return null;
                return sampler.PreviewPrintList;
            }
        }

        public string[] PreviewPrintExcepts
        {
            get
            {
                SamplerPage sampler = CtrlPage as SamplerPage;
                if (sampler == null) return null;
                return sampler.PreviewPrintExcepts;
            }
        }

        public string Fmt_STR(string fmt, int insNo, string insName, string userName)
        {
            SamplerPage sampler = CtrlPage as SamplerPage;
            // Without a page the caller gets the fixed text "FILE_NAME" instead of a formatted
            // name.
            if (sampler == null) return "FILE_NAME";
            return sampler.Fmt_STR(fmt, insNo, insName, userName);
        }

        public void EndOrAbort()
        {
            SamplerPage sampler = CtrlPage as SamplerPage;
            if (sampler == null) return;
            sampler.EndOrAbort();
        }

        public bool AnalyseInject(params int[] chnlNs)
        {
            SamplerPage sp = CtrlPage as SamplerPage;
            if (sp == null) return false;

            // 修改相关通道的数据集开始时间
            Channel ch1 = (base.Hard as CyraNexHard).ctrls[2] as Channel;
            Channel ch2 = (base.Hard as CyraNexHard).ctrls[3] as Channel;
            // Only channels an instrument is using get dtBegin reset to now, before the page
            // performs the injection for chnlNs.
            if (ch1 != null && ch1.IsInsUsing) ch1.dtBegin = DateTime.Now;
            if (ch2 != null && ch2.IsInsUsing) ch2.dtBegin = DateTime.Now;

            return sp.AnalyseInject(chnlNs);
        }

        public void WriteMemory(BinaryWriter bw)
        {
            SamplerPage sp = CtrlPage as SamplerPage;
            if (sp == null) return;
            // Save and Load act on the same SmplData, so ReadStream expects exactly what
            // WriteMemory wrote, in that order.
            SmplData sd = sp.data as SmplData;
            sd.Save(bw);
        }

        public void ReadStream(BinaryReader br)
        {
            SamplerPage sp = CtrlPage as SamplerPage;
            if (sp == null) return;
            SmplData sd = sp.data as SmplData;
            sd.Load(br);
        }
    }
}
