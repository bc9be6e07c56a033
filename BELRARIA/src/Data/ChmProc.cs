/*
 * Bundles one processing state of a chromatogram: integration snapshot, result settings, and the
 * text and line labels drawn on the graph. LoadFrom copies another instance into this one in
 * place, and Clone builds on it. Equals compares the same parts one by one. Save and Load handle
 * the parts in the same order, with each label array prefixed by its Int32 count.
 */
using System;
using System.IO;

using GeneralCtrls;
using SysVI;
using HardCtrl;

namespace BELRARIA.Data
{	//2009年11月12日
	//Chrom process object
	public class ChmProc
	{
		public ItgSnap itgSnap = new ItgSnap();
		public RltSet rltSet = new RltSet();
		public LbText[] lbTexts = new LbText[0];
		public LbLine[] lbLines = new LbLine[0];

		/// <summary>
		/// A label that is neither an LbText nor an LbLine is ignored.
		/// </summary>
		public void AddGraphLabel(GraphLabel graphLabel)
		{
			if (graphLabel is LbText)
				HardGlobals.Append<LbText>(ref lbTexts, graphLabel as LbText);
			if (graphLabel is LbLine)
				HardGlobals.Append<LbLine>(ref lbLines, graphLabel as LbLine);
		}

		public void ClearTexts()
		{
			Array.Resize<LbText>(ref lbTexts, 0);
		}

		public void ClearLines()
		{
			Array.Resize<LbLine>(ref lbLines, 0);
		}

		public void ClearLabels()
		{
			ClearTexts();
			ClearLines();
		}

		public void Remove(object gl)
		{
			// Any object that is not an LbText is passed to the line array removal.
			if (gl is LbText) BaseClamp.Remove<LbText>(ref lbTexts, gl as LbText);
			else BaseClamp.Remove<LbLine>(ref lbLines, gl as LbLine);
		}

		public ChmProc Clone()
		{
			ChmProc chmProc = new ChmProc();
			// Clone reuses LoadFrom, so the copy gets its own label objects, each filled through
			// its LoadFrom.
			chmProc.LoadFrom(this);
			return chmProc;
		}

		/// <summary>
		/// Labels are compared position by position, so the same labels in a different order count
		/// as unequal.
		/// </summary>
		public bool Equals(ChmProc chmProc)
		{
			if (!itgSnap.Equals(chmProc.itgSnap)) return false;
			if (!rltSet.Equals(chmProc.rltSet)) return false;
			if (lbTexts.Length != chmProc.lbTexts.Length) return false;
			for (int i = 0; i < lbTexts.Length; i++)
				if (!lbTexts[i].Equals(chmProc.lbTexts[i])) return false;
			if (lbLines.Length != chmProc.lbLines.Length) return false;
			for (int i = 0; i < lbLines.Length; i++)
				if (!lbLines[i].Equals(chmProc.lbLines[i])) return false;
			return true;
		}

		public void LoadFrom(object obj)
		{
			ChmProc proc = obj as ChmProc;
			itgSnap.LoadFrom(proc.itgSnap);
			rltSet.LoadFrom(proc.rltSet);
			// Existing label instances are kept and overwritten through LoadFrom; only slots added
			// by the resize get new objects, so other holders of those instances see the copied
			// values.
			Array.Resize<LbText>(ref lbTexts, proc.lbTexts.Length);
			for (int i = 0; i < lbTexts.Length; i++)
			{
				if (lbTexts[i] == null) lbTexts[i] = new LbText();
				lbTexts[i].LoadFrom(proc.lbTexts[i]);
			}
			Array.Resize<LbLine>(ref lbLines, proc.lbLines.Length);
			for (int i = 0; i < lbLines.Length; i++)
			{
				if (lbLines[i] == null) lbLines[i] = new LbLine();
				lbLines[i].LoadFrom(proc.lbLines[i]);
			}
		}

		public void Save(BinaryWriter bw)
		{
			itgSnap.Save(bw);
			rltSet.Save(bw);

			// The count comes before its items and after the snapshot and result settings, the
			// order Load expects.
			bw.Write(lbTexts.Length);
			for (int i = 0; i < lbTexts.Length; i++)
				lbTexts[i].SaveToFile(bw);
			bw.Write(lbLines.Length);
			for (int i = 0; i < lbLines.Length; i++)
				lbLines[i].SaveToFile(bw);
		}

		public void Load(BinaryReader br)
		{
			itgSnap.Load(br);
			rltSet.Load(br);

			// ReadCount bounds the count before the resize, so a corrupted count throws
			// InvalidDataException instead of producing a huge array.
			Array.Resize<LbText>(ref lbTexts, ReadCount(br));
			for (int i = 0; i < lbTexts.Length; i++)
			{
				if (lbTexts[i] == null) lbTexts[i] = new LbText();
				lbTexts[i].LoadFromFile(br);
			}
			Array.Resize<LbLine>(ref lbLines, ReadCount(br));
			for (int i = 0; i < lbLines.Length; i++)
			{
				if (lbLines[i] == null) lbLines[i] = new LbLine();
				lbLines[i].LoadFromFile(br);
			}
		}

		//element count; each element takes at least one byte of the stream
		private static int ReadCount(BinaryReader br)
		{
			// Negative counts throw, and so do counts larger than the remaining bytes when the
			// stream can seek.
			int count = br.ReadInt32();
			Stream s = br.BaseStream;
			if (count < 0 || (s.CanSeek && count > s.Length - s.Position))
				throw new InvalidDataException();
			return count;
		}
	}
}
