/*
 * Work-site data variants that set which controls are shown and the default sampling frequency.
 */
using System;
using Res = DalroLor.Properties.Resources;
using HardCtrl;

namespace DalroLor
{
    class WorkSiteDataWeb : WorkSiteData
    {
        public WorkSiteDataWeb()
        {
            shCtrlParam = shCtrlZero = shCtrlFreqSet = true;
            // The Web default of 20 is one of the frequencies in this list.
            freqList = new Int32[] { 10, 20, 30, 40, 50 };
        }

        public override void DefaultData()
        {
            base.DefaultData();
            freq = 20;
        }
    }

    class WorkSiteDataN2000 : WorkSiteData
    {
        public WorkSiteDataN2000()
        {
        }

        public override void DefaultData()
        {
            base.DefaultData();
            // Here shCtrlZero is set in DefaultData rather than the constructor, so it is on only
            // after the defaults are applied.
            shCtrlZero = true;
            freq = 40;
        }
    }
}
