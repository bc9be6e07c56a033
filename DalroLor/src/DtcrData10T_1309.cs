/*
 * Subclass of DtcrData whose constructor fills ristTimeItems (1–9) and freqItems (10–80, step 5)
 * and sets five shCtrl flags; DefaultData runs the base defaults first, then overrides
 * scWaveStart, scWaveEnd and shFreq.
 */
using System.Collections.Generic;
using System.Windows.Forms;


namespace DalroLor
{
  public class DtcrData10T_1309 : DtcrData
  {
    public DtcrData10T_1309()
    {
      ristTimeItems = new List<float>(new float[] { 1, 2, 3, 4, 5, 6, 7, 8, 9 });
      freqItems = new List<int>(new int[] { 10, 15, 20, 25, 30, 35, 40, 45, 50, 55, 60, 65, 70, 75, 80 });
      shCtrlBtnZero = true;
      shCtrlScan = true;
      shCtrlViewWave = true;
      shCtrlScStepEdit = true;
      shCtrlEndCloseLamp = true;
    }

    public override void DefaultData()
    {
      base.DefaultData();
      scWaveStart = 450;
      scWaveEnd = 600;
      shFreq = false;
    }
  }
}
