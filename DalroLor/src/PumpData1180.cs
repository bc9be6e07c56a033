/*
 * A PumpData variant that switches on shCtrlWashSet and shCtrlGradient when it is constructed.
 */
using GeneralCtrls;
using System.Windows.Forms;

namespace DalroLor
{
    public class PumpData1180:PumpData
    {
        public PumpData1180() {
            shCtrlWashSet = true;
            shCtrlGradient = true;
        }
    }
}
