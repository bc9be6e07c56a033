/*
 * Declares a controller whose two-byte device code is fixed to ASCII "98" at construction.
 */
using HardCtrl;

namespace LcCom1 {
    public class Collector : LcCom1Ctrl {
        #region ctor
        public Collector(Hard hard, string name)
            : base(hard, name) {
            id[0] = (byte)'9';
            id[1] = (byte)'8';
        }
        #endregion
    }
}
