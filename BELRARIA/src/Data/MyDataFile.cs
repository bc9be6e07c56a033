/*
 * Holds result settings (RltSet), a navigable history of snapshots (ItgSnapChain), and chart
 * labels, with a text kind and a line kind built on GraphLabel. RltSet and the labels each support
 * comparison, copying from another instance, and binary save and load. Each Load reads fields in
 * exactly the order the matching Save writes them, so the two must change together. Manual names
 * and amounts are kept in arrays keyed by exact cmpdRT value, and helpers edit them, returning
 * whether an entry was removed, updated or created.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using BELRARIA.Common;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using SysVI;
using HardCtrl;

namespace BELRARIA.Data
{
	public class RltSet
	{
		public string calibFile = "";

		public Calcu calcu = 0;

		public bool rsHideInternal = false;

		public int rsShowPeak = 0;

		public bool useScaleF = false;

		public float sfScaleF = 1.0f;

		public string sfUnit = "";

		public RespStyle upRespStyle = 0;

		public float upFactor = 1.0f;

		public ManuName[] manuNames = new ManuName[0];

		public ManuAmount[] manuAmounts = new ManuAmount[0];

		public CusCalcu cusCalcu1 = new CusCalcu(ResourceStrings.Result.CusCalcu+'1',"");

		public CusCalcu cusCalcu2 = new CusCalcu(ResourceStrings.Result.CusCalcu+'2',"");
		
		public float clmUT = 1.0f;

		public float clmLength = 100.0f;

		public int clmCalcu = 1;

		/// <summary>
		/// A null or empty name removes every entry whose cmpdRT equals pkRT exactly and returns -1
		/// even if nothing matched. Otherwise the first match is renamed and 0 is returned, or a
		/// new entry is appended and 1 is returned.
		/// </summary>
		public int ChgManuName(float pkRT, string name) {
			if (string.IsNullOrEmpty(name)) {							//Remove
				for (int i = 0; i < manuNames.Length; i++) {
					if (manuNames[i].cmpdRT == pkRT) {
						BaseClamp.Remove(ref manuNames, manuNames[i]);
						// Steps back so the entry that is now at this index after the removal is
						// also checked.
						i--;
					}
				}
				return -1;
			}
			for (int i = 0; i < manuNames.Length; i++) {					// Update
				if (manuNames[i].cmpdRT == pkRT) {
					manuNames[i].name = name;
					return 0;
				}
			}
			HardGlobals.Append(ref manuNames, new ManuName(pkRT, name));		// Create
			return 1;
		}

		public int ChgManuAmount(float pkRT, float amount) {
			// NaN is the remove request here, in the same way an empty name is in ChgManuName; the
			// return codes are the same (-1, 0, 1).
			if (float.IsNaN(amount)) {										//Remove
				for (int i = 0; i < manuAmounts.Length; i++) {
					if (manuAmounts[i].cmpdRT == pkRT) {
						BaseClamp.Remove(ref manuAmounts, manuAmounts[i]);
						i--;
					}
				}
				return -1;
			}
			for (int i = 0; i < manuAmounts.Length; i++) {					// Update
				if (manuAmounts[i].cmpdRT == pkRT) {
					manuAmounts[i].amount = amount;
					return 0;
				}
			}
			HardGlobals.Append(ref manuAmounts, new ManuAmount(pkRT, amount));// Create
			return 1;
		}

		/// <summary>
		/// Arrays must match in length and in order, the custom calculations are compared by their
		/// string form, and floats by exact equality. This overload applies only when the argument
		/// is statically an RltSet.
		/// </summary>
		public bool Equals(RltSet rltSet) {
			if (calibFile != rltSet.calibFile ||
				calcu != rltSet.calcu ||
				rsHideInternal != rltSet.rsHideInternal ||
				rsShowPeak != rltSet.rsShowPeak ||
				useScaleF != rltSet.useScaleF ||
				sfScaleF != rltSet.sfScaleF ||
				sfUnit != rltSet.sfUnit ||
				upRespStyle != rltSet.upRespStyle ||
				upFactor != rltSet.upFactor) return false;
			if (manuNames.Length != rltSet.manuNames.Length) return false;
			for (int i = 0; i < manuNames.Length; i++) {
				if (!manuNames[i].Equals(rltSet.manuNames[i])) return false;
			}
			if (manuAmounts.Length != rltSet.manuAmounts.Length) return false;
			for (int i = 0; i < manuAmounts.Length; i++) {
				if (!manuAmounts[i].Equals(rltSet.manuAmounts[i])) return false;
			}
			if (cusCalcu1.ToString() != rltSet.cusCalcu1.ToString()) return false;
			if (cusCalcu2.ToString() != rltSet.cusCalcu2.ToString()) return false;
			if (clmUT != rltSet.clmUT || clmLength != rltSet.clmLength || clmCalcu != rltSet.clmCalcu) return false;
			return true;
		}
		
		public void LoadFrom(RltSet rltSet) {
			calibFile = rltSet.calibFile;
			calcu = rltSet.calcu;
			rsHideInternal = rltSet.rsHideInternal;
			rsShowPeak = rltSet.rsShowPeak;
			useScaleF = rltSet.useScaleF;
			sfScaleF = rltSet.sfScaleF;
			sfUnit = rltSet.sfUnit;
			upRespStyle = rltSet.upRespStyle;
			upFactor = rltSet.upFactor;
			// Sizing to the source length before the element-by-element copy leaves this instance
			// with its own arrays, not the source's.
			Array.Resize(ref manuNames, rltSet.manuNames.Length);
			for (int i = 0; i < manuNames.Length; i++) manuNames[i] = rltSet.manuNames[i];
			Array.Resize(ref manuAmounts, rltSet.manuAmounts.Length);
			for (int i = 0; i < manuAmounts.Length; i++) manuAmounts[i] = rltSet.manuAmounts[i];
			cusCalcu1.LoadFrom(rltSet.cusCalcu1);
			cusCalcu2.LoadFrom(rltSet.cusCalcu2);
			clmUT = rltSet.clmUT; clmLength = rltSet.clmLength; clmCalcu = rltSet.clmCalcu;
		}

		/// <summary>
		/// Layout: calibFile, calcu as one byte, the flags and scale, upRespStyle as one byte,
		/// upFactor, then each array as an Int32 count followed by its items, the two custom
		/// calculations, and the three clm values.
		/// </summary>
		public void Save(BinaryWriter bw) {
			bw.Write(calibFile);
			bw.Write((byte)calcu);
			bw.Write(rsHideInternal);
			bw.Write(rsShowPeak);
			bw.Write(useScaleF);
			bw.Write(sfScaleF);
			bw.Write(sfUnit);
			bw.Write((byte)upRespStyle);
			bw.Write(upFactor);
			bw.Write(manuNames.Length);
			for (int i = 0; i < manuNames.Length; i++) manuNames[i].Save(bw);
			bw.Write(manuAmounts.Length);
			for (int i = 0; i < manuAmounts.Length; i++) manuAmounts[i].Save(bw);
			cusCalcu1.Save(bw);
			cusCalcu2.Save(bw);
			bw.Write(clmUT); bw.Write(clmLength); bw.Write(clmCalcu);
		}

		public void Load(BinaryReader br) {
			calibFile = br.ReadString();
			// Enum values come back from the single byte that Save wrote, so they must stay within
			// 0 to 255.
			calcu = (Calcu)br.ReadByte();
			rsHideInternal = br.ReadBoolean();
			rsShowPeak = br.ReadInt32();
			useScaleF = br.ReadBoolean();
			sfScaleF = br.ReadSingle();
			sfUnit = br.ReadString();
			upRespStyle = (RespStyle)br.ReadByte();
			upFactor = br.ReadSingle();
			// The Int32 count written by Save sets the array size before the items are read in
			// place.
			Array.Resize(ref manuNames, br.ReadInt32());
			for (int i = 0; i < manuNames.Length; i++) manuNames[i].Load(br);
			Array.Resize(ref manuAmounts, br.ReadInt32());
			for (int i = 0; i < manuAmounts.Length; i++) manuAmounts[i].Load(br);
			cusCalcu1.Load(br);
			cusCalcu2.Load(br);
			clmUT = br.ReadSingle(); clmLength = br.ReadSingle(); clmCalcu = br.ReadInt32();
		}
		
	}

	/// <summary>
	/// Peak下的Snap數據
	/// </summary>
	public class ItgSnapChain
	{
		#region ItgSnap分析結果

		/// <summary>
		/// Index into al of the current snapshot.
		/// </summary>
		private int ptr = 0;

		/// <summary>
		/// Index of the newest snapshot; Next stops here.
		/// </summary>
		private int end = 0;

		/// <summary>
		/// Snapshot last returned by GetPtr. Append re-adds a clone of it before the new one, and
		/// Next clears it at the newest end.
		/// </summary>
		private ItgSnap lcl = null;

		private ArrayList al = new ArrayList();
		
		/// <summary>
		/// Does nothing unless ptrEnd is true. Example: al holds A and B; Previous then GetPtr sets
		/// lcl to A; Append(C, true) leaves clones A, B, A, C with ptr and end at 3.
		/// </summary>
		public void Append(ItgSnap itgSnap, bool ptrEnd) {
			if (!ptrEnd) return;
			if (lcl != null) {
				al.Add(lcl.Clone());
				lcl = null;
			}
			al.Add(itgSnap.Clone());
			ptr = end = al.Count - 1;
		}

		public bool Previous() {
			// Returns false at the first snapshot without moving.
			if (ptr <= 0) return false;
			ptr--;
			return true;
		}

		public bool Next() {
			// At the newest snapshot, forgets the remembered one, so the next Append adds only the
			// new snapshot.
			if (ptr >= end) {
				lcl = null;
				return false;
			}
			ptr++;
			return true;
		}
		
		public ItgSnap GetPtr() {
			// Also records the returned snapshot as lcl for Append.
			return lcl = al[ptr] as ItgSnap;
		}

		#endregion
	}

	public abstract class GraphLabel
	{
		public PointF pos;

		/// <summary>
		/// These methods never compare, copy or save ptDisplay.
		/// </summary>
		public PointF ptDisplay;

		public Color color = Color.Purple;

		public int par1 = 0;

		/// <summary>
		/// Compares colour, pos and par1 only.
		/// </summary>
		public bool Equals(GraphLabel graphLabel) {
			return color.Equals(graphLabel.color) &&
				pos == graphLabel.pos &&
				par1 == graphLabel.par1;
		}
		
		public virtual void LoadFrom(GraphLabel graphLabel) {
			color = graphLabel.color;
			pos = graphLabel.pos;
			par1 = graphLabel.par1;
		}

		public virtual void SaveToFile(BinaryWriter bw) {
			// Writes colour as a 32-bit ARGB value, then pos and par1; subclasses write their own
			// fields after these.
			bw.Write(color.ToArgb());
			bw.Write(pos.X);
			bw.Write(pos.Y);
			bw.Write(par1);
		}

		public virtual void LoadFromFile(BinaryReader br) {
			color = Color.FromArgb(br.ReadInt32());
			pos.X = br.ReadSingle();
			pos.Y = br.ReadSingle();
			par1 = br.ReadInt32();
		}
	}

	public class LbText : GraphLabel
	{
		public Font font = new Font(FontFamily.GenericSansSerif,8.0f);

		public string text = "";

		public bool Equals(LbText lbText) {
			if (!base.Equals(lbText)) return false;
			return font.Equals(lbText.font) &&
				text == lbText.text;
		}

		public override void LoadFrom(GraphLabel graphLabel) {
			base.LoadFrom(graphLabel);
			// graphLabel is expected to be an LbText; its font is cloned so the two labels hold
			// separate Font objects.
			LbText lbText = graphLabel as LbText;
			font = lbText.font.Clone() as Font;
			text = lbText.text;
		}

		/// <summary>
		/// One formatter, with the given binder, is shared by all LbText instances for font
		/// serialization.
		/// </summary>
		private static BinaryFormatter bf = new BinaryFormatter() { Binder = new Report.RptStyle.FontOnlyBinder() };

		public override void SaveToFile(BinaryWriter bw) {
			base.SaveToFile(bw);
			// The font is serialized straight into the writer's underlying stream, between the
			// base fields and the text; LoadFromFile reads it back at the same point.
			bf.Serialize(bw.BaseStream, font);
			bw.Write(text);
		}

		public override void LoadFromFile(BinaryReader br) {
			base.LoadFromFile(br);
			font = (Font)bf.Deserialize(br.BaseStream);
			text = br.ReadString();
		}

	}

	public class LbLine : GraphLabel
	{
		public DashStyle style = DashStyle.DashDotDot;

		public PointF pos2;

		public PointF ptDisplay2;

		/// <summary>
		/// Adds style and pos2 to the base comparison; ptDisplay2 is not compared.
		/// </summary>
		public bool Equals(LbLine lbLine) {
			if (!base.Equals(lbLine))return false;
			return style == lbLine.style &&
				pos2 == lbLine.pos2;
		}

		public override void LoadFrom(GraphLabel graphLabel) {
			base.LoadFrom(graphLabel);
			LbLine lbLine = graphLabel as LbLine;
			style = lbLine.style;
			pos2 = lbLine.pos2;
		}

		public override void SaveToFile(BinaryWriter bw) {
			base.SaveToFile(bw);
			// Stores the dash style as one byte, then the second point.
			bw.Write((byte)style);
			bw.Write(pos2.X);
			bw.Write(pos2.Y);
		}

		public override void LoadFromFile(BinaryReader br) {
			base.LoadFromFile(br);
			style = (DashStyle)br.ReadByte();
			pos2.X = br.ReadSingle();
			pos2.Y = br.ReadSingle();
		}
	}

}
