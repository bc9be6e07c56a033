/*
 * PumpData variant that enables the wash-set and gradient control flags at construction. Its
 * DefaultData keeps the base defaults, then sets pressUnit to 1 and shows only the pump status and
 * min/max.
 */
using System.Windows.Forms;
using GeneralCtrls;

namespace DalroLor
{
    public class PumpData10T_1309 : PumpData
    {
        public PumpData10T_1309()
        {
            shCtrlWashSet = true;
            shCtrlGradient = true;
        }

        public override void DefaultData()
        {
            base.DefaultData();
            pressUnit = 1;
            shPumpStatus = shPumpMinMax = true;
            shPumpFlow = shPumpPress = shSolvName = shSolvVolumn = shSolvFlow = shValve = false;
        }
    }
}
