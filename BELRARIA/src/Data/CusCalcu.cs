/*
 * Pairs a custom calculation name with its formula text, copies both from another instance, and
 * writes or reads them in name-then-formula order.
 */
using System.IO;

using GeneralCtrls;
using SysVI;

namespace BELRARIA.Data
{	//2010年5月14日
	//Chrom custom calcuate
	public class CusCalcu
	{
		public string name;
		public string formula;

		public CusCalcu(string name, string formula)
		{
			this.name = name;
			this.formula = formula;
		}

		#region override from object
		public override string ToString()
		{
			// Display text is "name: formula", e.g. "R1: A/B".
			return name + ": " + formula;
		}
		#endregion

		public void LoadFrom(object obj)
		{
			CusCalcu cc = obj as CusCalcu;
			name = cc.name;
			formula = cc.formula;
		}

		public void Save(BinaryWriter bw)
		{
			// BinaryWriter rejects null strings, so both fields must be set before saving.
			bw.Write(name);
			bw.Write(formula);
		}

		public void Load(BinaryReader br)
		{
			name = br.ReadString();
			formula = br.ReadString();
		}
	}
}
