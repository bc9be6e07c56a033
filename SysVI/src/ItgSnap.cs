/*
 * Holds the integration events a chromatogram is processed with, and writes and reads them as a
 * binary stream. Each ItgRow is one event: an operation, a time span, an optional float or string
 * value and a result flag. ItgSnap keeps the rows in an array that starts with the default peak
 * width and threshold. AddRow replaces the existing row for single-instance operations and appends
 * all others. Lookups scan from the end, so the last matching row wins, and Clone, LoadFrom and
 * Equals go row by row in array order.
 */
using System;
using System.IO;
using HardCtrl;

namespace SysVI
{
	/// <summary>
	/// One integration event: operation, times in minutes (display time, detector delay
	/// included) and a value (float, or the group name as string). result is set by processing:
	/// false when the event found nothing to act on.
	/// </summary>
	public class ItgRow
	{
		public ItgOperate operate;
		public float timeA, timeB;
		public object value;
		public bool result = true;

		public ItgRow() { }
		public ItgRow(ItgOperate operate) { this.operate = operate; }

		//仅全局值（无时间）
		public bool IsGlobal
		{
			get
			{
				// Global rows carry only a value, so ToStr prints no time span for them.
				return operate == ItgOperate.gblDtecDelay || operate == ItgOperate.gblPeakWidth || operate == ItgOperate.gblThreshold
					|| operate == ItgOperate.blTgntAreaF || operate == ItgOperate.blTgntSlopeF;
			}
		}

		/// <summary>
		/// NaN when the value is missing or is a group-name string, so callers can test it with
		/// float.IsNaN.
		/// </summary>
		public float fValue { get { return value is float ? (float)value : float.NaN; } }

		public string oText()
		{
			switch (operate)
			{
				case ItgOperate.gblDtecDelay: return strs.GblDtecDelay;
				case ItgOperate.gblPeakWidth: return strs.GblPeakWidth;
				case ItgOperate.gblThreshold: return strs.GblThreshold;
				case ItgOperate.pkDtecNeg: return strs.PkDtecNeg;
				case ItgOperate.blTgntAreaF: return strs.BlTgntAreaF;
				case ItgOperate.blTgntSlopeF: return strs.BlTgntSlopeF;
				case ItgOperate.pkAddPositive: return strs.PkAddPositive;
				case ItgOperate.pkAddNegtive: return strs.PkAddNegtive;
				case ItgOperate.pkSeperate: return strs.PkSeperate;
				case ItgOperate.pkCut: return strs.PkCut;
				case ItgOperate.pkWidth: return strs.PkWidth;
				case ItgOperate.pkThreshold: return strs.PkThreshold;
				case ItgOperate.pkHalfWidth: return strs.PkHalfWidth;
				case ItgOperate.pkArea: return strs.PkArea;
				case ItgOperate.pkV1: return strs.PkVale;
				case ItgOperate.pkV2: return strs.PkVale + "2";
				case ItgOperate.pkSolventPeak: return strs.PkSolventPeak;
				case ItgOperate.pkFlowMarker: return strs.PkFlowMarker;
				case ItgOperate.pkGroupAdd: return strs.PkGroupAdd;
				case ItgOperate.blValley: return strs.BlValley;
				case ItgOperate.blTogether: return strs.BlTogether;
				case ItgOperate.blForwHorz: return strs.BlForwHorz;
				case ItgOperate.blBackHorz: return strs.BlBackHorz;
				case ItgOperate.blFrontTgnt: return strs.BlFrontTgnt;
				case ItgOperate.blTailTgnt: return strs.BlTailTgnt;
				case ItgOperate.evlNoise: return strs.EvlNoise;
				case ItgOperate.evlDrift: return strs.EvlDrift;
			}
			// Operations without a display string fall back to the enum member name.
			return operate.ToString();
		}

		//值的单位
		public string vUnit(SignalUnit sigUnit)
		{
			switch (operate)
			{
				case ItgOperate.gblDtecDelay:
				case ItgOperate.pkSeperate: return "min";
				case ItgOperate.gblPeakWidth:
				case ItgOperate.pkWidth:
				case ItgOperate.pkHalfWidth: return "s";
				case ItgOperate.gblThreshold:
				case ItgOperate.pkThreshold:
				case ItgOperate.evlNoise: return sigUnit.ToString();
				case ItgOperate.pkArea: return sigUnit + ".s";
				case ItgOperate.evlDrift: return sigUnit + "/h";
			}
			return "";
		}

		//列文本：0 操作，1 开始时间，2 结束时间，3 值
		public string item(int col)
		{
			switch (col)
			{
				case 0: return oText();
				case 1: return timeA.ToString("0.000");
				case 2: return timeB.ToString("0.000");
				// Example: 3f gives "3.0000", a string is shown as it is, and null gives an empty
				// cell.
				case 3: return value is float ? ((float)value).ToString("0.0000") : value == null ? "" : value.ToString();
			}
			return "";
		}

		//审计文本
		public string ToStr(SignalUnit sigUnit)
		{
			string s = oText() + ":";
			// Example: pkWidth from 1.2 to 2.5 with value 3f gives "<text>: 1.200~2.500min
			// 3.0000s". pkSeperate, whose value is in minutes, is printed without the span, like a
			// global row.
			if (!IsGlobal && operate != ItgOperate.pkSeperate) s += " " + item(1) + "~" + item(2) + "min";
			if (value != null) s += " " + item(3) + vUnit(sigUnit);
			return s;
		}

		//开始时间不大于结束时间
		public void AdjTime()
		{
			if (timeA > timeB) { float t = timeA; timeA = timeB; timeB = t; }
		}

		public ItgRow Clone()
		{
			// A memberwise copy, so the value object is shared by reference with the source row.
			return (ItgRow)MemberwiseClone();
		}

		public bool Equals(ItgRow r)
		{
			// object.Equals compares boxed floats by value, so two rows holding 1f match; result
			// is not compared.
			return r != null && operate == r.operate && timeA == r.timeA && timeB == r.timeB && object.Equals(value, r.value);
		}

		public void Save(BinaryWriter bw)
		{
			// Layout: op byte, timeA, timeB, a tag byte (1 float, 2 string, 0 none) with its
			// payload, then result; Load reads the same order.
			bw.Write((byte)operate);
			bw.Write(timeA);
			bw.Write(timeB);
			if (value is float) { bw.Write((byte)1); bw.Write((float)value); }
			else if (value is string) { bw.Write((byte)2); bw.Write((string)value); }
			else bw.Write((byte)0);
			bw.Write(result);
		}

		public void Load(BinaryReader br)
		{
			byte op = br.ReadByte();
			if (!Enum.IsDefined(typeof(ItgOperate), op)) throw new InvalidDataException();
			operate = (ItgOperate)op;
			timeA = br.ReadSingle();
			timeB = br.ReadSingle();
			switch (br.ReadByte())
			{
				case 0: value = null; break;
				case 1: value = br.ReadSingle(); break;
				case 2: value = br.ReadString(); break;
				// A tag other than 0, 1 or 2 stops the read with InvalidDataException.
				default: throw new InvalidDataException();
			}
			result = br.ReadBoolean();
		}
	}

	/// <summary>
	/// The integration events of a chromatogram. Rows 0 and 1 are the global minimum peak width
	/// and threshold (Reset puts them back; the grid does not delete them).
	/// </summary>
	public class ItgSnap
	{
		public static float DftPeakWidth = 5f;		//s
		public static float DftThreshold = 1f;		//signal unit

		public ItgRow[] itgRows = new ItgRow[0];

		public ItgSnap() { Reset(); }

		public int Count { get { return itgRows.Length; } }

		public void Reset()
		{
			// Replaces all rows with these two, using the static defaults as they are at the time
			// of the call.
			ItgRow w = new ItgRow(ItgOperate.gblPeakWidth), t = new ItgRow(ItgOperate.gblThreshold);
			w.value = DftPeakWidth;
			t.value = DftThreshold;
			itgRows = new ItgRow[] { w, t };
		}

		/// <summary>
		/// Adds the event and returns the audit prefix. A global value, noise or drift exists once:
		/// the existing row is replaced (strs.Modify); anything else is appended (strs.Add).
		/// </summary>
		public string AddRow(ItgRow row)
		{
			if (row.IsGlobal || row.operate == ItgOperate.evlNoise || row.operate == ItgOperate.evlDrift)
			{
				int i = Find(row.operate);
				// Example: after Reset, a gblThreshold row with 2f finds index 1, replaces it and
				// returns strs.Modify, and Count stays 2. A pkCut row is appended instead, making
				// Count 3.
				if (i >= 0) { itgRows[i] = row; return strs.Modify; }
			}
			// Array.Resize allocates a new array, so anyone holding the old itgRows array does not
			// see the new row.
			Array.Resize(ref itgRows, itgRows.Length + 1);
			itgRows[itgRows.Length - 1] = row;
			return strs.Add;
		}

		internal int Find(ItgOperate op)
		{
			// Scanning backwards returns the most recently appended duplicate; the result is -1
			// when there is no such row.
			for (int i = itgRows.Length - 1; i >= 0; i--)
				if (itgRows[i].operate == op) return i;
			return -1;
		}

		internal ItgRow Row(ItgOperate op) { int i = Find(op); return i < 0 ? null : itgRows[i]; }

		//全局值，无此行或非数值时为 dft
		internal float Global(ItgOperate op, float dft)
		{
			ItgRow r = Row(op);
			return r == null || !(r.value is float) ? dft : (float)r.value;
		}

		public ItgRow Noise { get { return Row(ItgOperate.evlNoise); } }
		public ItgRow Drift { get { return Row(ItgOperate.evlDrift); } }

		//检测器延迟 [min]
		public float DtecDelay
		{
			// The detector delay is 0 min when there is no gblDtecDelay row or its value is not a
			// float.
			get { return Global(ItgOperate.gblDtecDelay, 0); }
			set
			{
				// Going through AddRow replaces an existing delay row instead of adding a second
				// one.
				ItgRow r = new ItgRow(ItgOperate.gblDtecDelay);
				r.value = value;
				AddRow(r);
			}
		}

		public ItgSnap Clone()
		{
			// The default rows set by the constructor are discarded right away by LoadFrom.
			ItgSnap s = new ItgSnap();
			s.LoadFrom(this);
			return s;
		}

		public void LoadFrom(ItgSnap snap)
		{
			itgRows = new ItgRow[snap.itgRows.Length];
			// Each row is cloned, so later edits to these row objects leave the source snap's rows
			// unchanged.
			for (int i = 0; i < itgRows.Length; i++) itgRows[i] = snap.itgRows[i].Clone();
		}

		public bool Equals(ItgSnap snap)
		{
			// The comparison depends on order: the same rows in a different order compare unequal.
			if (snap == null || snap.Count != Count) return false;
			for (int i = 0; i < Count; i++)
				if (!itgRows[i].Equals(snap.itgRows[i])) return false;
			return true;
		}

		public void Save(BinaryWriter bw)
		{
			bw.Write(itgRows.Length);
			for (int i = 0; i < itgRows.Length; i++) itgRows[i].Save(bw);
		}

		public void Load(BinaryReader br)
		{
			ItgRow[] rows = new ItgRow[BaseClamp.ReadCount(br)];
			for (int i = 0; i < rows.Length; i++) { rows[i] = new ItgRow(); rows[i].Load(br); }
			// The rows are assigned only after all have been read, so a read that throws leaves
			// the current rows in place.
			itgRows = rows;
		}
	}
}
