/*
 * Parameter set whose constructor fills the frequency options and turns on the program, scan,
 * special, zero and frequency controls, so Save and Load also carry the scan block.
 */
using System.Collections.Generic;
using HardCtrl;
using log4net;

namespace DalroLor
{
    /// <summary>
    /// 1180全参数
    /// </summary>
    public class DtcrData1180 : DtcrData
    {
        public DtcrData1180()
        {
            // Fixed choices: 1, 5, 10, 25, 50, 100, 500 and 1000.
            freqItems = new List<int>(new int[] { 1, 5, 10, 25, 50, 100, 500, 1000 });

            shCtrlProgram = true;
            shCtrlScan = true;
            shCtrlBtnSpecial = true;
            shCtrlBtnZero = true;
            shCtrlFreq = true;
        }

        public override void DefaultData()
        {
            base.DefaultData();
        }
    }
}
