/*
 * Declares a controller whose two-byte device code is fixed to ASCII "99".
 */
using HardCtrl;

namespace LcCom1
{
	public class Sampler : LcCom1Ctrl
	{
        #region ctor
        public Sampler(Hard hard, string name)
			:base(hard, name)
		{
			id[0] = (byte)'9';
			id[1] = (byte)'9';
		}
		#endregion
	}
}
