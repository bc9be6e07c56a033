/*
 * Edits a solvent gradient and follows it during a run. ref_data copies a GradientData into the
 * solvent and gradient grids, or back out of them, rebuilding the ordered step list and redrawing
 * the chart. Set supplies the gradient to follow and the callback. CtrlsEnabledChanged(true) then
 * locks the grids and starts a one-second timer. On each tick the timer interpolates flow and
 * percentages at the elapsed minutes, passes them to the callback and moves the chart's time
 * marker, until the time passes the last step.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using HardCtrl;

namespace DalroLor
{
    /// <summary>
    /// 梯度编辑控件：溶剂表、梯度表（时间、流量、各溶剂百分比）及梯度图(GrdtPanel)。
    /// 分析开始后按时间跟随梯度，经GrdtCmd把流量和百分比交给泵页面。
    /// </summary>
    public class LcGradient : UserControl
    {
        /// <summary>
        /// Receives the interpolated flow and one percentage per solvent, WholeSolvNum values in
        /// column order A, B, and so on.
        /// </summary>
        public delegate void GrdtCmd(float flow, float[] valves);

        private static DalroLorStrs strs = new DalroLorStrs();
        /// <summary>
        /// 写回时检查梯度表（百分比之和为100，时间、流量不为负）
        /// </summary>
        public bool checkGrdtValue = false;

        private DataGridView gvSolv, gvGrdt;
        private GrdtPanel gpGrdtDis;
        /// <summary>
        /// Ticks once a second while a run is being followed.
        /// </summary>
        private Timer tmrRun;
        private GradientData runData;
        private GrdtCmd onGrdtCmd;
        /// <summary>
        /// Reset on every CtrlsEnabledChanged call; tick times are counted in minutes from it.
        /// </summary>
        private DateTime runStart;

        public LcGradient()
        {
            gvSolv = NewGrid();
            gvSolv.Dock = DockStyle.Left;
            gvSolv.Width = 200;
            // Column 0 is the use check box, 1 the name and 2 the volume. ref_data addresses cells
            // by these indexes.
            gvSolv.Columns.Add(new DataGridViewCheckBoxColumn());
            gvSolv.Columns[0].HeaderText = strs.Use;
            gvSolv.Columns.Add("name", strs.Solvent);
            gvSolv.Columns.Add("total", strs.Volumn + "[mL]");
            gvSolv.Columns[2].ValueType = typeof(float);

            gvGrdt = NewGrid();
            gvGrdt.Dock = DockStyle.Left;
            gvGrdt.Width = 330;
            gvGrdt.AllowUserToAddRows = true;
            gvGrdt.AllowUserToDeleteRows = true;
            gvGrdt.Columns.Add("time", strs.Time + "[min]");
            gvGrdt.Columns.Add("flow", strs.Flow + "[mL/min]");
            // One percentage column per solvent, labelled A, B, C and so on, so gradient cell 2 +
            // j belongs to solvent j.
            for (int i = 0; i < GradientData.WholeSolvNum; i++) gvGrdt.Columns.Add("s" + i, ((char)('A' + i)) + "[%]");
            foreach (DataGridViewColumn c in gvGrdt.Columns) c.ValueType = typeof(float);

            gpGrdtDis = new GrdtPanel();
            gpGrdtDis.Dock = DockStyle.Fill;
            gpGrdtDis.BackColor = Color.White;

            // The control added last docks first. gvSolv sits leftmost, gvGrdt next to it, and the
            // chart fills what remains.
            Controls.Add(gpGrdtDis);
            Controls.Add(gvGrdt);
            Controls.Add(gvSolv);

            tmrRun = new Timer();
            tmrRun.Interval = 1000;
            tmrRun.Tick += tmrRun_Tick;
        }

        private static DataGridView NewGrid()
        {
            DataGridView gv = new DataGridView();
            gv.AllowUserToAddRows = false;
            gv.AllowUserToDeleteRows = false;
            gv.RowHeadersVisible = false;
            gv.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            return gv;
        }

        /// <summary>
        /// read: 数据→表格；否则表格→数据（并整理梯度）
        /// </summary>
        public void ref_data(ref GradientData data, bool read)
        {
            // A null argument is replaced through ref, so the caller receives the new empty
            // gradient.
            if (data == null) data = new GradientData();
            if (read)
            {
                gvSolv.Rows.Clear();
                for (int i = 0; i < data.solvs.Length; i++)
                    gvSolv.Rows.Add(data.solvs[i].use, data.solvs[i].name, data.solvs[i].total);
                gvGrdt.Rows.Clear();
                for (int i = 0; i < data.grdts.Length; i++)
                {
                    object[] vs = new object[2 + GradientData.WholeSolvNum];
                    vs[0] = data.grdts[i].time; vs[1] = data.grdts[i].flow;
                    for (int j = 0; j < GradientData.WholeSolvNum; j++) vs[2 + j] = data.grdts[i].solvs[j];
                    gvGrdt.Rows.Add(vs);
                }
            }
            else
            {
                // Copies only as many solvent rows as both the data and the grid have.
                for (int i = 0; i < data.solvs.Length && i < gvSolv.Rows.Count; i++)
                {
                    DataGridViewRow r = gvSolv.Rows[i];
                    // Convert turns an empty cell into false, empty text or 0.
                    data.solvs[i].use = Convert.ToBoolean(r.Cells[0].Value);
                    data.solvs[i].name = Convert.ToString(r.Cells[1].Value);
                    data.solvs[i].total = Convert.ToSingle(r.Cells[2].Value);
                }
                List<GrdtRow> rows = new List<GrdtRow>();
                foreach (DataGridViewRow r in gvGrdt.Rows)
                {
                    if (r.IsNewRow) continue;
                    GrdtRow gr = new GrdtRow();
                    gr.time = Convert.ToSingle(r.Cells[0].Value);
                    gr.flow = Convert.ToSingle(r.Cells[1].Value);
                    float sum = 0;
                    for (int j = 0; j < GradientData.WholeSolvNum; j++)
                    {
                        // Solvents not in use are stored as 0 and add nothing to the sum.
                        // data.solvs is indexed for every solvent column, so it needs at least
                        // WholeSolvNum entries.
                        gr.solvs[j] = data.solvs[j].use ? Convert.ToSingle(r.Cells[2 + j].Value) : 0;
                        sum += gr.solvs[j];
                    }
                    if (checkGrdtValue)
                    {
                        if (gr.time < 0 || gr.flow < 0) throw new Exception(strs.CheckGradient);
                        // The sum must be within 0.01 of 100: 60 + 39.995 passes, 60 + 39.9
                        // throws. A throw leaves data.grdts untouched, since it is replaced only
                        // after every row passes.
                        if (Math.Abs(sum - 100) > 0.01f) throw new Exception(strs.Error_CheckPercent);
                    }
                    rows.Add(gr);
                }
                // Steps are stored in grid order. Reorganize then rebuilds grs, which the chart
                // and Interpolate read.
                data.grdts = rows.ToArray();
                data.Reorganize();
            }
            // A time of -1 draws no marker.
            gpGrdtDis_Invalidate(data, -1);
        }

        public void CancelEdit()
        {
            gvSolv.CancelEdit();
            gvGrdt.CancelEdit();
        }

        /// <summary>
        /// 提交正在编辑的单元格；失败时以所在页名抛出
        /// </summary>
        public void EndEdit(string pageName)
        {
            // The || stops at the first failure, so when the solvent grid cannot commit, the
            // gradient grid is not tried. The page name tells the caller where the failure is.
            if (!gvSolv.EndEdit() || !gvGrdt.EndEdit()) throw new Exception(pageName);
        }

        /// <summary>
        /// 设置运行时跟随的梯度和命令回调
        /// </summary>
        public void Set(GradientData data, GrdtCmd onGrdtCmd)
        {
            runData = data;
            this.onGrdtCmd = onGrdtCmd;
        }

        /// <summary>
        /// 重画梯度图，time为当前时间标记(min)，-1不画
        /// </summary>
        public void gpGrdtDis_Invalidate(GradientData data, float time)
        {
            // Builds grs only when it has never been built. The chart takes its marker time from
            // Tag.
            if (data.grs == null) data.Reorganize();
            gpGrdtDis.GrdtData = data;
            gpGrdtDis.Tag = time;
            gpGrdtDis.Invalidate();
        }

        /// <summary>
        /// 分析开始(true)：锁定表格并按时间跟随梯度；结束(false)：停止跟随
        /// </summary>
        public void CtrlsEnabledChanged(bool start)
        {
            gvSolv.ReadOnly = gvGrdt.ReadOnly = start;
            runStart = DateTime.Now;
            // Following starts only with a gradient and a callback from Set and at least one step.
            // Passing false always unlocks the grids and stops the timer.
            tmrRun.Enabled = start && runData != null && onGrdtCmd != null && runData.grdts.Length > 0;
        }

        private void tmrRun_Tick(object sender, EventArgs e)
        {
            // Elapsed wall-clock minutes, so 90 seconds after start gives 1.5.
            float t = (float)(DateTime.Now - runStart).TotalMinutes;
            float flow; float[] valves;
            // Past the last step the timer switches itself off and sends no further command.
            if (!Interpolate(runData, t, out flow, out valves)) { tmrRun.Enabled = false; return; }
            onGrdtCmd(flow, valves);
            gpGrdtDis_Invalidate(runData, t);
        }

        /// <summary>
        /// 线性插值时间t处的流量和百分比；超过最后一步返回false
        /// </summary>
        public static bool Interpolate(GradientData data, float t, out float flow, out float[] valves)
        {
            // Reorganize runs on every call, so edits to grdts take effect on the next tick.
            data.Reorganize();
            GrdtRow[] grs = data.grs;
            flow = 0; valves = new float[GradientData.WholeSolvNum];
            // A time after the last step ends the run. A time before the first step still returns
            // that step's values, because k stays 0.
            if (grs.Length == 0 || t > grs[grs.Length - 1].time) return false;
            int i = 0;
            while (i < grs.Length - 1 && grs[i + 1].time <= t) i++;
            GrdtRow a = grs[i], b = i + 1 < grs.Length ? grs[i + 1] : grs[i];
            // With steps at 0 min (flow 1, A 100) and 10 min (flow 2, A 50), t = 4 gives k = 0.4,
            // flow 1.4 and A 80. At the last step's time, b equals a and k is 0.
            float k = b.time > a.time && t > a.time ? (t - a.time) / (b.time - a.time) : 0;
            flow = a.flow + (b.flow - a.flow) * k;
            for (int j = 0; j < valves.Length; j++) valves[j] = a.solvs[j] + (b.solvs[j] - a.solvs[j]) * k;
            return true;
        }
    }
}
