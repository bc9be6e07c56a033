/*
 * Draws the schematic strip of a column oven and holds a small form for pump wash settings. The
 * strip draws pipes from the left-hand panel's outlets to its own, a box in the middle and a text
 * block with the set temperature and, when enabled, the thermostat's current reading. The wash
 * form shows its flow and time fields on Load and, on OK, parses them back and hands both to the
 * onWash callback.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using HardCtrl;

namespace DalroLor
{
    /// <summary>
    /// 柱温箱面板：管路穿过柱温箱，显示设定温度和当前温度
    /// </summary>
    public class ThermPanel : CtrlPanel
    {
        static DalroLorStrs strs = new DalroLorStrs();

        public ThermPanel(CtrlPage owner) : base(owner)
        {
            // Half the 200 px width that CtrlPanel sets by default.
            Width = 100;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            // With no panel to the left, the pipes start at this panel's own outlet heights and so
            // run level.
            float[] ys = previous == null ? rtYs : previous.rtYs;
            // Pipes are paired by index up to the shorter array; extra outlets on either side get
            // no pipe.
            for (int i = 0; i < ys.Length && i < rtYs.Length; i++)
                DrawPipe(g, BackColor, new PointF(0, Height * ys[i]), new PointF(Width, Height * rtYs[i]));
            // The box spans the middle half of the height, inset 8 px on each side.
            RectangleF box = new RectangleF(8, Height * 0.25f, Width - 16, Height * 0.5f);
            using (Pen pen = new Pen(Color.DimGray, 2)) g.DrawRectangle(pen, box.X, box.Y, box.Width, box.Height);
            ThermData d = data as ThermData;
            // Only the first control is read, and only when it is a Thermostat; otherwise no
            // current temperature is shown.
            Thermostat t = ctrls.Length > 0 ? ctrls[0] as Thermostat : null;
            string s = strs.Thermostat;
            if (d != null) s += "\n" + strs.SetTemp + ":" + d.temp.ToString("0.0") + "℃";
            // A negative reading prints "?"; a reading of 40 prints "40.0℃".
            if (d != null && d.shCurTemp && t != null) s += "\n" + strs.CurTemp + ":" + (t.temp < 0 ? "?" : t.temp.ToString("0.0") + "℃");
            DrawTxt(g, s, box, Color.Black);
        }
    }

    /// <summary>
    /// 泵清洗设置：清洗流量和时间，确定后回调OnWash
    /// </summary>
    public class PumpWashSet : Form
    {
        static DalroLorStrs strs = new DalroLorStrs();
        public delegate void OnWash(float flow, float time);
        public OnWash onWash;
        /// <summary>
        /// Defaults of 4 and 5 are shown when the form first loads, and a successful OK replaces
        /// them.
        /// </summary>
        public float flow = 4;
        public float time = 5;
        TextBox tbFlow, tbTime;

        public PumpWashSet()
        {
            Text = strs.PumpWashSet;
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(220, 110);
            tbFlow = AddRow(strs.Flow_, 10);
            tbTime = AddRow(strs.Time_, 40);
            Button ok = new Button(); ok.Text = strs.OK; ok.Location = new Point(30, 75);
            Button cancel = new Button(); cancel.Text = strs.Cancel; cancel.Location = new Point(120, 75);
            ok.Click += ok_Click;
            // Cancel closes without calling onWash, so flow and time keep their last values.
            cancel.Click += delegate { Close(); };
            Controls.Add(ok); Controls.Add(cancel);
            // The boxes are filled on Load, so a caller can set flow and time after construction.
            Load += delegate { tbFlow.Text = flow.ToString(); tbTime.Text = time.ToString(); };
        }

        TextBox AddRow(string label, int y)
        {
            Label lb = new Label(); lb.Text = label; lb.Location = new Point(10, y + 3); lb.AutoSize = true;
            TextBox tb = new TextBox(); tb.Location = new Point(110, y); tb.Width = 90;
            Controls.Add(lb); Controls.Add(tb);
            return tb;
        }

        void ok_Click(object sender, EventArgs e)
        {
            try
            {
                // float.Parse uses the current culture. If the time fails to parse, flow has
                // already been updated and the form stays open with the error shown.
                flow = float.Parse(tbFlow.Text.Trim());
                time = float.Parse(tbTime.Text.Trim());
                if (onWash != null) onWash(flow, time);
                Close();
            }
            catch (Exception ex) { MessageBox.Show(ex.Message); }
        }
    }
}
