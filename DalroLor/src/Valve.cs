/*
 * Base for a valve that holds four proportions in percents; Percent is a no-op hook for subclasses
 * that send the values to a device.
 */
using HardCtrl;
using System.Windows.Forms;
using GeneralCtrls;


namespace DalroLor
{
    public class Valve : CtrlP,IValve
    {
        public float[]  percents = new float[4];
        public Valve(Hard hard, string name, byte hwc, Com com, Resolve resolve)
            : base(hard, name, hwc, com, resolve)
        { }

        public virtual void Percent(float[] percents) { }

        private static log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    }
}
