/*
 * Drives a GC-9860 gas chromatograph and shows its settings page. GC08 puts start-cycle, control
 * and sample-request commands on its port's send queue. When its resolver passes in a frame's
 * text, GC08 spreads the CSD sample values into the matching entry of channels. FieldGrid turns
 * the public number and string fields of a type into grid columns and copies object lists to and
 * from the rows. PageGC08 builds one such grid per settings list of DataGC08 and moves the data
 * between the lists and the grids in either direction through ref_data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using GeneralCtrls;
using HardCtrl;
using log4net;

namespace DalroLor
{
    /// <summary>
    /// GC-9860气相色谱（TCP）：ESC…LF的ASCII帧，CSD帧携带采样值，送到对应通道
    /// </summary>
    public class GC08 : CtrlP, IGc
    {
        private static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Indexed by the channel number that starts each CSD frame. A frame whose channel has no
        /// entry here, or is not in use, is only reported, not parsed.
        /// </summary>
        public List<Channel> channels = new List<Channel>();

        public GC08(Hard hard, string name, byte hwc, Com com, Resolve resolve)
            : base(hard, name, hwc, com, resolve)
        {
        }

        /// <summary>
        /// Null unless the resolver is a ProtocolGC9890 or a subclass such as ProtocolGC08. Every
        /// command and every CSD decode goes through it.
        /// </summary>
        private DalroLor.Protocol.ProtocolGC9890 Prot { get { return resolve as DalroLor.Protocol.ProtocolGC9890; } }

        private void SendCmd(byte[] bytes, string info)
        {
            // Commands are dropped without error while the instrument is not in use or the port is
            // closed. Otherwise they only join the port's send queue.
            if (!IsInsUsing || com == null || !com.IsOpen) return;
            Cmd c = new Cmd();
            c.cmd = bytes;
            // The log text carries the hardware code as two hex digits plus the port name; code 5
            // gives [05].
            c.info = "[" + hwc.ToString("X2") + "][" + com.Name + "]【CMD】:" + info;
            com.sendQueue.Enqueue(c);
        }

        /// <summary>
        /// 分析开始时启动一个循环
        /// </summary>
        public override void Analy(bool start)
        {
            // Stopping an analysis sends nothing.
            if (start) SendCmd(Prot.StartCycle(), "开始循环");
        }

        /// <summary>
        /// 开始采样时取得仪器控制权并请求采样数据
        /// </summary>
        public override void Sample(bool start)
        {
            // Control is acquired or released in both directions. Data are requested only on
            // start, and that request is queued after the acquire command.
            SendCmd(Prot.AcquireReleaseControl(start), start ? "获得控制" : "释放控制");
            if (start) SendCmd(Prot.GetSampleData(), "请求采样数据");
        }

        /// <summary>
        /// 帧文本（不含ESC/LF）。CSD：通道号 + 采样值
        /// </summary>
        public override string resolveData(byte[] datas)
        {
            string res = Encoding.ASCII.GetString(datas);
            if (res.StartsWith("CSD"))
            {
                // The first value is the channel number and the rest are samples in frame order.
                // For {2, 0.5, 0.7}, channel 2 gets 0.5 then 0.7, and the result reads as 2
                // points.
                float[] sd = Prot.RespSampleData(datas);
                int ch = (int)sd[0];
                if (ch < channels.Count && channels[ch].IsInsUsing)
                    for (int i = 1; i < sd.Length; i++) channels[ch].Parse(sd[i]);
                return "通道" + ch + "采集信号" + (sd.Length - 1) + "点";
            }
            // Frames other than CSD are only returned as text.
            return res;
        }
    }

    /// <summary>
    /// 把对象的公共数值/字符串字段列成表格列，行与对象列表互相转换
    /// </summary>
    static class FieldGrid
    {
        /// <summary>
        /// Only public instance fields whose type is primitive (int, float, bool and the like) or
        /// string become columns. Other fields are skipped on both read and write.
        /// </summary>
        public static List<FieldInfo> Fields(Type t)
        {
            List<FieldInfo> fs = new List<FieldInfo>();
            foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.Instance))
                if (f.FieldType.IsPrimitive || f.FieldType == typeof(string)) fs.Add(f);
            return fs;
        }
        public static DataGridView New(Type t, string caption)
        {
            DataGridView gv = new DataGridView();
            gv.Dock = DockStyle.Top; gv.Height = 90;
            gv.RowHeadersVisible = false;
            gv.AllowUserToAddRows = gv.AllowUserToDeleteRows = true;
            // Write takes the element type from Tag to create objects for the rows. Column names
            // equal field names, which Read and Write use to find cells.
            gv.Tag = t;
            foreach (FieldInfo f in Fields(t))
                gv.Columns[gv.Columns.Add(f.Name, f.Name)].ValueType = f.FieldType;
            // The caption is prefixed to the first header only, so a type with no usable fields
            // shows no caption.
            if (gv.Columns.Count > 0) gv.Columns[0].HeaderText = caption + ":" + gv.Columns[0].HeaderText;
            return gv;
        }
        public static void Read(DataGridView gv, IList list)
        {
            // Rows are rebuilt from scratch in list order.
            gv.Rows.Clear();
            foreach (object o in list)
            {
                int r = gv.Rows.Add();
                foreach (FieldInfo f in Fields(o.GetType())) gv.Rows[r].Cells[f.Name].Value = f.GetValue(o);
            }
        }
        public static void Write(DataGridView gv, IList list)
        {
            // Commits the cell being edited first. The list contents are then replaced by one new
            // object per row, each built with the type's parameterless constructor.
            gv.EndEdit();
            Type t = gv.Tag as Type;
            list.Clear();
            foreach (DataGridViewRow r in gv.Rows)
            {
                // The blank row used for adding entries carries no data.
                if (r.IsNewRow) continue;
                object o = Activator.CreateInstance(t);
                foreach (FieldInfo f in Fields(t))
                    if (r.Cells[f.Name].Value != null) f.SetValue(o, Convert.ChangeType(r.Cells[f.Name].Value, f.FieldType));
                list.Add(o);
            }
        }
    }

    /// <summary>
    /// GC-9860页面：温度区、EPC、柱温程序、检测器、外部事件
    /// </summary>
    public class PageGC08 : CtrlPage
    {
        protected static DalroLorStrs strs = new DalroLorStrs();
        protected static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        DataGridView gvTemp, gvProg, gvDtcr, gvExt;
        TextBox tbInitHold;

        public PageGC08()
        {
            gvExt = FieldGrid.New(typeof(ExtEvent), strs.Event);
            gvDtcr = FieldGrid.New(typeof(GCDtcrInfo), strs.Detector);
            gvProg = FieldGrid.New(typeof(TempProg), strs.TempProg);
            gvTemp = FieldGrid.New(typeof(TempParamData), strs.Temperature);
            FlowLayoutPanel p = new FlowLayoutPanel(); p.Dock = DockStyle.Top; p.Height = 28;
            Label lb = new Label(); lb.Text = strs.InitTempHoldTime_; lb.AutoSize = true;
            tbInitHold = new TextBox();
            p.Controls.Add(lb); p.Controls.Add(tbInitHold);
            // All these controls dock to the top, and the last one added is placed topmost. On
            // screen the order is temperatures, hold time, program, detectors, events.
            foreach (Control c in new Control[] { gvExt, gvDtcr, gvProg, p, gvTemp }) tpHardParas.Controls.Add(c);

            Name = "GC-9860";
            data = new DataGC08();
            Shared = false;
            InsPanel = new PanelGC08(this);
        }

        protected override void ref_data(bool read)
        {
            // The base page's own fields are exchanged first.
            base.ref_data(read);
            DataGC08 d = data as DataGC08;
            if (read)
            {
                FieldGrid.Read(gvTemp, d.tempParamDataList);
                FieldGrid.Read(gvProg, d.tempProgInfo.tempProgs);
                FieldGrid.Read(gvDtcr, d.gcDtcrInfoList);
                FieldGrid.Read(gvExt, d.extEventList);
                tbInitHold.Text = d.tempProgInfo.initHoldTime.ToString();
            }
            else
            {
                FieldGrid.Write(gvTemp, d.tempParamDataList);
                FieldGrid.Write(gvProg, d.tempProgInfo.tempProgs);
                FieldGrid.Write(gvDtcr, d.gcDtcrInfoList);
                FieldGrid.Write(gvExt, d.extEventList);
                // float.Parse throws on empty or non-numeric text; BatchCommand catches it.
                d.tempProgInfo.initHoldTime = float.Parse(tbInitHold.Text.Trim());
            }
        }

        public override string BatchCommand(bool set)
        {
            string str = base.BatchCommand(set);
            // A message from the base page means it already failed, so the grids are not written
            // back.
            if (!string.IsNullOrEmpty(str)) return str;
            // An empty string means success. On failure the message is logged, shown and returned.
            try { ref_data(false); return ""; }
            catch (Exception e) { log.Error(e.Message); MessageBox.Show(e.Message); return e.Message; }
        }
    }
}
