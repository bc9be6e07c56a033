namespace SysVI
{
	//辅助曲线类型
	public enum AuxStyle { None, Pressure, ThermostatTemp, ProgTemp }

	/// <summary>
	/// Integration events. The toolbar values in toolbar order; pkV2 is the auto-baseline twin of
	/// pkV1 and must stay right after it (ChmGnlWin picks it with operate++). Stored as a byte.
	/// gbl*/blTgnt* are global values; pkSeperate takes a time; the other pk*/bl*/evl* act on the
	/// range timeA..timeB (pkWidth/pkThreshold/pkHalfWidth/pkArea and pkGroupAdd with a value).
	/// </summary>
	public enum ItgOperate : byte
	{
		gblDtecDelay, gblPeakWidth, gblThreshold, pkDtecNeg, blTgntAreaF, blTgntSlopeF,
		pkAddPositive, pkAddNegtive, pkSeperate, pkCut, pkWidth, pkThreshold, pkHalfWidth, pkArea,
		pkV1, pkV2, pkSolventPeak, pkFlowMarker, pkGroupAdd,
		blValley, blTogether, blForwHorz, blBackHorz, blFrontTgnt, blTailTgnt,
		evlNoise, evlDrift
	}

	//定量方法：外标、内标
	public enum Calcu : byte { Estd, Istd }

	//响应类型
	public enum RespStyle : byte { Area, Height, SqArea }

	//重新校正：不调整、平均、替换
	public enum RecaliMode : byte { Off, Average, RESET }

	//校正曲线类型
	public enum CurveStyle : byte { Free, PtToPt, Linear, Quadratic, Cubic }

	//原点方案：忽略、加入、经过
	public enum OriginStyle : byte { Ignore, With, Pass }
}
