/*
 * One program row holds a time, a wavelength and an optional measured value, where NaN marks no
 * value; only time and wave are persisted.
 */
using System.IO;

namespace DalroLor
{
	public class ProgWaveRow
	{
		public float time=0;
		public float wave=254;
		public float value=float.NaN;
		
		public ProgWaveRow(){}
		public ProgWaveRow(float time,float wave,float value)
		{
			this.time=time;
			this.wave=wave;
			this.value=value;
		}
		public ProgWaveRow(float wave,float value)
		{
			this.wave=wave;
			this.value=value;
		}

		#region props

		public bool IsValid
		{
			get{ 
				bool flag=true;
				// A row is valid when time is positive and wave lies within DtcrData's inclusive
				// range; value is not checked.
				flag &= (time>0);
				flag &= (DtcrData.minWave<=wave && wave<=DtcrData.maxWave);
				return flag;
			}
		}

		public bool HasValue
		{
			get{return !float.IsNaN(value);}
		}
		#endregion props

		#region 出入
		public void LoadFrom(object obj)
		{
			ProgWaveRow other=obj as ProgWaveRow;
			time=other.time;
			wave=other.wave;
			value=other.value;
		}
		/// <summary>
		/// Writes two singles, time then wave; Load reads them in the same order and leaves value
		/// untouched.
		/// </summary>
		public void Save(BinaryWriter bw)
		{
			bw.Write(time);
			bw.Write(wave);
		}
		public void Load(BinaryReader br)
		{
			time=br.ReadSingle();
			wave=br.ReadSingle();
		}
		#endregion 出入
	}
}
