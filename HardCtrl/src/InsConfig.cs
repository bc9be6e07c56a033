/*
 * Declares output, instrument and signal-unit enums, and an interface for auxiliary drawing on a
 * frameDis.
 */
using System;

namespace HardCtrl {
	public enum OutputStyle { Hard_Pump, Hard_Dtcr, Hard_UsbLink1 }
	public enum InsStyle { LC, GC }
	public enum SignalUnit { mAu, mV }

	public interface IInsConfigAuxDis {
		void AuxPrepare(frameDis dis);
		void AuxDraw(frameDis dis);
		int Aux_MaxNum { get; }
	}
}
