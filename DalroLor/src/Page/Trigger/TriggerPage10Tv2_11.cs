/*
 * Provides a trigger settings page with one delay-time box, in minutes, that pulses start and end
 * on the first control after the delay once the page's controls are enabled. ref_data moves the
 * delay between the text box and the TriggerData object. Enabling parses the box again and then
 * either fires at once or starts a one-shot timer, and disabling stops the timer.
 */
using System;
using System.Windows.Forms;
using HardCtrl;
using System.Reflection;
using log4net;

namespace DalroLor.Page.Trigger
{
    /// <summary>
    /// 设置触发器
    /// </summary>
    public partial class TriggerPage10Tv2_11 : CtrlPage
    {
        protected static DalroLorStrs strs = new DalroLorStrs();
        protected static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// 构造
        /// </summary>
        public TriggerPage10Tv2_11()
        {
            InitializeComponent();

            lbTime.Text = strs.DelayTime_;
            Name = strs.Trigger;

            // ref_data and the enable handler cast data to TriggerData, so it must be that type.
            data = new TriggerData();
            Shared = false;
            InsPanel = new TriggerPanel(this);
        }

        /// <summary>
        /// 把数据依附于[界面]或者[结构]
        /// </summary>
        /// <param name="read">把数据从[结构]中读出到[界面],true:把[结构]读到[界面],false:把[界面]读到[结构]</param>
        protected override void ref_data(bool read)
        {
            if (read)
            {
                tbTime.Text = (data as TriggerData).time.ToString();
            }
            else
            {
                (data as TriggerData).time = float.Parse(tbTime.Text.Trim());
            }
        }


        /// <summary>
        /// 使能状态的参数已更改
        /// </summary>
        /// <param name="enabled">使能状态</param>
        public override void CtrlsEnabledChanged(bool enabled)
        {
            // The delay is converted from minutes to milliseconds and truncated: 1.5 gives 90000
            // ms, and anything under one millisecond gives 0, which fires at once instead of
            // starting the timer.
            if (enabled)
            {
                (data as TriggerData).time = float.Parse(tbTime.Text.Trim());
                int tm = (int)((data as TriggerData).time * 60000);
                if (tm == 0) timer1_Tick(null, null);
                else
                {
                    timer1.Interval = tm;
                    timer1.Enabled = enabled;
                }
            }
            else
            {
                timer1.Enabled = false;
            }

        }
        private void timer1_Tick(object sender, EventArgs e)
        {
            // The timer is turned off first, so each enable fires the trigger only once.
            timer1.Enabled = false;

            (ctrls[0] as Trigger10Tv2_11).TriggerStart();
            // The start and end calls are separated by a 100 ms pause taken on the calling thread.
            System.Threading.Thread.Sleep(100);
            (ctrls[0] as Trigger10Tv2_11).TriggerEnd();

        }

        private void tbTime_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                float t = float.Parse(tbTime.Text);
                // Rejects values outside 0 to 999; 999 minutes is 59,940,000 ms, which still fits
                // in the int used for the timer interval.
                if (t < 0 || t > 999) throw new Exception("时间必须在0-999分钟之间");
            }
            catch (FormatException) { MessageBox.Show("触发器延迟时间" + strs.Error_Format); e.Cancel = true; }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                e.Cancel = true;
            }
        }
    }
}
