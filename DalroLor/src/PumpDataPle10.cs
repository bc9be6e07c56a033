/*
 * Pump data variant that enables wash and gradient controls and, on defaults, shows only pressure,
 * flow and status, with pressUnit 1.
 */
using HardCtrl;

namespace DalroLor
{
    public class PumpDataPle10 : PumpData
    {
        public PumpDataPle10()
        {
            shCtrlWashSet = true;
            shCtrlGradient = true;
        }

        public override void DefaultData()
        {
            base.DefaultData();
            pressUnit = 1;
            shPumpPress = shPumpFlow = shPumpStatus = true;
            shPumpMinMax = shValve = shSolvFlow = shSolvVolumn = shSolvName = false;
        }
    }
}
