/*
 * Runs system suitability checks on chromatography results. Each compound holds named parameters,
 * and each parameter has optional upper, lower and RSD% limits, where NaN means the limit is not
 * set. SST.Calcu reads each listed parameter from the peak of the same name in every chromatogram
 * and stores a mean and RSD% on the SstItem. It then calls SSTCmpd.Calcu, which runs Judge on each
 * item and combines the results into one verdict for the compound. SSTCmpd.extResult instead
 * judges a single chromatogram against the upper and lower limits only. Save and Load read and
 * write fields in one fixed order, and the file methods rely on that order.
 */
using System;
using System.Collections;
using System.IO;

using SysVI;
using HardCtrl;

namespace BELRARIA.Data
{
	//2010年6月
	//系统适应性（SST）：每个组分按参数（列名）设上限/下限/RSD%，按EP/USP/JP判定。
	public enum SSTCriterion : byte { EP, USP, JP }
	/// <summary>
	/// None is separate from Fail: it means no limit applied, so an item or compound with no limits
	/// is neither passed nor failed.
	/// </summary>
	public enum SSTResult : byte { None, Success, Fail }

	/// <summary>一个组分的一个参数（列名同结果表，如"Area"、"Efficiency"）。</summary>
	public class SstItem
	{
		/// <summary>
		/// Must match one of the keys in getValue. An unknown name gives NaN, which fails extResult
		/// once any bound is set.
		/// </summary>
		public string name = "";
		/// <summary>
		/// Each limit is tested with IsNaN, so 0 is a real limit and only NaN turns a check off.
		/// </summary>
		public float upperLimit = float.NaN, lowerLimit = float.NaN, rsdPerLimit = float.NaN;
		// 统计结果（SST.Calcu）
		public float mean = float.NaN, rsdPer = float.NaN;
		/// <summary>
		/// Each flag starts true, so an item that has not been judged shows no failed check.
		/// </summary>
		public bool rltUpper = true, rltLower = true, rltRsdPer = true;
		public SSTResult result = SSTResult.None;

		public SstItem(string name) { this.name = name; }

		public bool HasLimit
		{ get { return !float.IsNaN(upperLimit) || !float.IsNaN(lowerLimit) || !float.IsNaN(rsdPerLimit); } }

		/// <summary>单个值对上下限的判定；无上下限时为None。</summary>
		public SSTResult extResult(float value)
		{
			// Only the upper and lower bounds count here; the RSD limit plays no part in judging a
			// single value.
			if (float.IsNaN(upperLimit) && float.IsNaN(lowerLimit)) return SSTResult.None;
			// A missing value, from an absent peak or an unknown parameter name, fails once any
			// bound exists.
			if (float.IsNaN(value)) return SSTResult.Fail;
			// With upper 2.0 and lower NaN, a value of 1.5 passes and 2.5 fails. Both bounds are
			// inclusive.
			bool ok = (float.IsNaN(upperLimit) || value <= upperLimit) && (float.IsNaN(lowerLimit) || value >= lowerLimit);
			return ok ? SSTResult.Success : SSTResult.Fail;
		}

		/// <summary>由mean、rsdPer与限值求判定。</summary>
		public void Judge()
		{
			// The mean is NaN when no chromatogram gave a usable value, and a NaN mean fails every
			// bound that is set.
			rltUpper = float.IsNaN(upperLimit) || (!float.IsNaN(mean) && mean <= upperLimit);
			rltLower = float.IsNaN(lowerLimit) || (!float.IsNaN(mean) && mean >= lowerLimit);
			// rsdPer is NaN when there were fewer than two values or the mean was zero, so any set
			// RSD limit then fails.
			rltRsdPer = float.IsNaN(rsdPerLimit) || (!float.IsNaN(rsdPer) && rsdPer <= rsdPerLimit);
			// The result is None only when no limit at all is set. Otherwise all three checks must
			// pass.
			if (!HasLimit) result = SSTResult.None;
			else result = rltUpper && rltLower && rltRsdPer ? SSTResult.Success : SSTResult.Fail;
		}

		/// <summary>峰的参数值：柱效类参数按判定标准取EP/USP/JP值。</summary>
		public static float getValue(Peak peak, string item, SSTCriterion crit)
		{
			// A null peak means the compound was not found. The NaN returned here is skipped by
			// SST.Calcu and counts as a failure in extResult.
			if (peak == null) return float.NaN;
			switch (item)
			{
				case "RetainTime": return peak.pkRT;
				case "StartTime": return peak.startT;
				case "EndTime": return peak.endT;
				case "Width": return peak.width;
				case "HalfWidth": return peak.WO5;
				case "Area": return peak.area;
				// The Per values are multiplied by 100 before they are compared, so limits for
				// these items apply to the scaled value.
				case "AreaPer": return peak.areaPer * 100;
				case "Height": return peak.height;
				case "HeightPer": return peak.heightPer * 100;
				case "SqArea": return peak.sqArea;
				case "SqAreaPer": return peak.sqAreaPer * 100;
				case "Amount": return peak.amount;
				case "AmountPer": return peak.amountPer * 100;
				case "S/N": return peak.s_n;
				case "CusCalcu1": return peak.custom1;
				case "CusCalcu2": return peak.custom2;
				case "Asymmetry": return peak.Asymmetry;
				case "Tail": return peak.SymmTail;
				case "Capacity": return peak.Capacity;
				case "Efficiency":
					// Any criterion other than EP or USP reads the JP value.
					return crit == SSTCriterion.EP ? peak.Efficiency_EP : crit == SSTCriterion.USP ? peak.Efficiency_USP : peak.Efficiency_JP;
				case "Eff_ColL":
					return crit == SSTCriterion.EP ? peak.Eff_Column_EP : crit == SSTCriterion.USP ? peak.Eff_Column_USP : peak.Eff_Column_JP;
				case "HETP":
					return crit == SSTCriterion.EP ? peak.HETP_EP : crit == SSTCriterion.USP ? peak.HETP_USP : peak.HETP_JP;
				case "Resolution":
					return crit == SSTCriterion.EP ? peak.Resolution_EP : crit == SSTCriterion.USP ? peak.Resolution_USP : peak.Resolution_JP;
			}
			// A name not handled by the switch gives NaN rather than an error.
			return float.NaN;
		}

		public void Save(BinaryWriter bw)
		{
			// Only the name and the three limits are stored. The mean, RSD and result flags are
			// recomputed by Calcu after loading.
			bw.Write(name);
			bw.Write(upperLimit); bw.Write(lowerLimit); bw.Write(rsdPerLimit);
		}

		public void Load(BinaryReader br)
		{
			name = br.ReadString();
			upperLimit = br.ReadSingle(); lowerLimit = br.ReadSingle(); rsdPerLimit = br.ReadSingle();
		}
	}

	/// <summary>
	/// Holds one compound's test settings. Peaks are matched to it by name, and SST.RetCmpd finds
	/// it by exact RT.
	/// </summary>
	public class SSTCmpd
	{
		public string name = "";
		public float RT;
		public string calib = "";
		public bool used = true;
		public SSTResult sstResult = SSTResult.None;
		/// <summary>
		/// Names in this array stay unique because RetItem returns an existing item before it
		/// creates a new one.
		/// </summary>
		public SstItem[] items = new SstItem[0];

		/// <summary>
		/// Searches by exact, case-sensitive name. With create set, a missing item is appended with
		/// all limits NaN; without it, the result is null.
		/// </summary>
		public SstItem RetItem(string item, bool create)
		{
			for (int i = 0; i < items.Length; i++)
				if (items[i].name == item) return items[i];
			if (!create) return null;
			SstItem si = new SstItem(item);
			g.Append(ref items, si);
			return si;
		}

		/// <summary>
		/// Each setter adds the item if it is absent. Setting NaN clears that limit but leaves the
		/// item in the list.
		/// </summary>
		public void SetUpperLimit(string item, float value) { RetItem(item, true).upperLimit = value; }
		public void SetLowerLimit(string item, float value) { RetItem(item, true).lowerLimit = value; }
		public void SetRsdPerLimit(string item, float value) { RetItem(item, true).rsdPerLimit = value; }

		public void ResetItems()
		{
			items = new SstItem[0];
			sstResult = SSTResult.None;
		}

		/// <summary>按已求得的均值/RSD重新判定所列参数，并给出组分的总判定。</summary>
		public void Calcu(string[] names)
		{
			// any records whether at least one item had a limit, and fail records whether any such
			// item failed.
			bool any = false, fail = false;
			for (int i = 0; i < names.Length; i++)
			{
				SstItem si = RetItem(names[i], false);
				// Names not configured for this compound are skipped. Items missing from names are
				// not judged here and keep their earlier flags.
				if (si == null) continue;
				si.Judge();
				if (si.result == SSTResult.None) continue;
				any = true;
				if (si.result == SSTResult.Fail) fail = true;
			}
			// Example: if Area passes and Tail fails, the result is Fail. If only items without
			// limits are listed, the result is None.
			sstResult = !any ? SSTResult.None : (fail ? SSTResult.Fail : SSTResult.Success);
		}

		/// <summary>单张谱图对本组分的判定：找不到峰为Fail，各有限参数均在限内为Success。</summary>
		public SSTResult extResult(Chrom chrom, SSTCriterion crit)
		{
			// Only upper and lower limits count here, so a compound with nothing but RSD limits
			// returns None for a single chromatogram.
			bool any = false;
			for (int i = 0; i < items.Length; i++)
				if (!float.IsNaN(items[i].upperLimit) || !float.IsNaN(items[i].lowerLimit)) any = true;
			if (!any) return SSTResult.None;
			Peak peak = chrom.RetPeak(name);
			// Once any bound is set, a compound with no peak in this chromatogram fails outright.
			if (peak == null) return SSTResult.Fail;
			// Items without upper or lower limits return None from SstItem.extResult and so never
			// block Success.
			for (int i = 0; i < items.Length; i++)
				if (items[i].extResult(SstItem.getValue(peak, items[i].name, crit)) == SSTResult.Fail)
					return SSTResult.Fail;
			return SSTResult.Success;
		}

		public void Save(BinaryWriter bw)
		{
			// The item count is written as Int32 ahead of the items, and Load reads it back to
			// size the array.
			bw.Write(name); bw.Write(RT); bw.Write(calib); bw.Write(used);
			bw.Write(items.Length);
			for (int i = 0; i < items.Length; i++) items[i].Save(bw);
		}

		public void Load(BinaryReader br)
		{
			name = br.ReadString(); RT = br.ReadSingle(); calib = br.ReadString(); used = br.ReadBoolean();
			items = new SstItem[br.ReadInt32()];
			for (int i = 0; i < items.Length; i++)
			{
				items[i] = new SstItem("");
				items[i].Load(br);
			}
		}
	}

	public class SST
	{
		/// <summary>
		/// fullName is not part of the data written by SaveToFile.
		/// </summary>
		public string fullName = BELRARIA.Common.Strs.General.NoName;
		public string descript = "";
		public SSTCriterion criterion = SSTCriterion.EP;
		public SSTCmpd[] sstCmpds = new SSTCmpd[0];

		public void ResetCmpds() { sstCmpds = new SSTCmpd[0]; }

		public void ClearItems()
		{
			for (int i = 0; i < sstCmpds.Length; i++) sstCmpds[i].ResetItems();
		}

		/// <summary>
		/// RT is compared with ==, so it must equal the stored float exactly.
		/// </summary>
		public SSTCmpd RetCmpd(float RT)
		{
			for (int i = 0; i < sstCmpds.Length; i++)
				if (sstCmpds[i].RT == RT) return sstCmpds[i];
			return null;
		}

		/// <summary>
		/// 对每个组分、每个所列参数，取各谱图中同名峰的值求均值与RSD%（至少两个值才求RSD），再判定。
		/// </summary>
		public void Calcu(ArrayList chms, string[] names)
		{
			for (int c = 0; c < sstCmpds.Length; c++)
			{
				SSTCmpd cmpd = sstCmpds[c];
				for (int n = 0; n < names.Length; n++)
				{
					SstItem si = cmpd.RetItem(names[n], false);
					if (si == null) continue;
					// Sums are kept in double to limit rounding in the sum-of-squares variance
					// formula.
					double sum = 0, sum2 = 0; int cnt = 0;
					for (int i = 0; i < chms.Count; i++)
					{
						// Each entry of chms is read as a Chrom. The peak is looked up by the
						// compound's name, and criterion picks the EP, USP or JP value.
						float v = SstItem.getValue((chms[i] as Chrom).RetPeak(cmpd.name), names[n], criterion);
						// NaN values from missing peaks and infinite values are skipped, so cnt
						// counts only the usable chromatograms.
						if (float.IsNaN(v) || float.IsInfinity(v)) continue;
						sum += v; sum2 += (double)v * v; cnt++;
					}
					si.mean = cnt > 0 ? (float)(sum / cnt) : float.NaN;
					si.rsdPer = float.NaN;
					// At least two values are needed for a sample deviation. A zero mean is
					// excluded because it would divide by zero.
					if (cnt >= 2 && si.mean != 0)
					{
						// Sample variance uses n-1. Example: values 10 and 12 give sum 22 and sum2
						// 244, so var = (244-484/2)/1 = 2, sd ≈ 1.414, and RSD ≈ 100*1.414/11 ≈
						// 12.86%.
						double var = (sum2 - sum * sum / cnt) / (cnt - 1);
						// Max(var, 0) guards against a slightly negative result from rounding when
						// all values are equal.
						si.rsdPer = (float)(100 * Math.Sqrt(Math.Max(var, 0)) / Math.Abs(si.mean));
					}
				}
				// Judging happens only after every listed item of this compound has its mean and
				// RSD.
				cmpd.Calcu(names);
			}
		}

		public void SaveToFile(string file)
		{
			// File.Create overwrites an existing file.
			using (BinaryWriter bw = new BinaryWriter(File.Create(file)))
			{
				bw.Write(descript);
				bw.Write((byte)criterion);
				bw.Write(sstCmpds.Length);
				for (int i = 0; i < sstCmpds.Length; i++) sstCmpds[i].Save(bw);
			}
		}

		public void LoadFromFile(string file)
		{
			using (BinaryReader br = new BinaryReader(File.OpenRead(file)))
			{
				descript = br.ReadString();
				// Fields are read back in exactly the order SaveToFile wrote them, with the
				// criterion as a single byte.
				criterion = (SSTCriterion)br.ReadByte();
				sstCmpds = new SSTCmpd[br.ReadInt32()];
				for (int i = 0; i < sstCmpds.Length; i++)
				{
					sstCmpds[i] = new SSTCmpd();
					sstCmpds[i].Load(br);
				}
			}
		}
	}
}
