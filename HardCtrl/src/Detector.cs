/*
 * Declares the scan-point callback and the detector contract for programmed wavelength, wave file,
 * scanning and callback wiring.
 */
namespace HardCtrl {
	public delegate void GetScan(int insCtrlN, float wave, float value, byte mark, string unit);

	public interface IDetector {
		void ProgWave(float wave);
		string WaveFile { get; set; }
		void WaveScan(bool start, float begin, float end, float step);
		void Set(int insCtrlN, GetScan onGetScan);
	}
}
