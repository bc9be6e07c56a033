/*
 * Reads and writes chromatogram files in the netCDF classic layout. On load, NcFile.Read parses
 * the whole file into dimensions, attributes and variables. From then copies the named values into
 * the shared CdfData record; when clarify_data starts with the expected mark, From also decodes
 * the program's own blob and sets IsMy. Load then checks the samples and the user's right and
 * builds a Chrom. On save, the Chrom is parsed back and its values are gathered into a new NcFile.
 * The blob is appended only when CdfData.IsMy is set, and Write then lays out the header and data.
 * The blob's parts must be written and read in the same order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;

using HardCtrl;
using BELRARIA.Common;

namespace BELRARIA.Data
{
	//谱图文件(.cdf)：netCDF-3（classic）格式，变量与属性按ANDI/AIA色谱模板命名。
	//本程序自己的文件另有一个字节变量 clarify_data（进样信息、仪器配置、信号附加曲线、谱图附加信息），
	//通用的AIA读取程序会忽略它。
	//
	//共享对象（G/AppUtils）：G.cdf 与 G.RwAia 为一个 RwAia 实例（Load/TrySave/TxtCdf），
	//G.CdfData 为 Load 填入、Chrom.Parse 读取的 CDF 记录，G.DlgN2kImport 为 BELRARIA.ChromProc.N2kImportDlg。
	//TrySave 在 chrom.IsMy 时写入本程序部分：新谱图（采样、另存）先 SaveFinish() 再 TrySave。

	/// <summary>
	/// 一个cdf文件的内容：AIA的全局属性/变量，以及本程序自己的部分（IsMy）。
	/// </summary>
	public class CDF
	{
		// AIA: global attributes
		public string injection_date_time_stamp = "", operator_name = "", separation_experiment_type = "";
		public string sample_id_comments = "", detection_method_name = "", detection_method_comments = "";
		public string detector_name = "", detector_unit = "", retention_unit = "", peak_amount_unit = "";
		/// <summary>
		/// Filled by From through Num: the first element of the named attribute or variable, or 0
		/// when the name is absent.
		/// </summary>
		public float sample_amount, sample_injection_volume;
		// AIA: variables
		public float actual_sampling_interval, actual_run_time_length, actual_delay_time;
		/// <summary>
		/// Filled element by element from ordinate_values converted to float. It stays empty when
		/// the file has none, and Load rejects that case.
		/// </summary>
		public float[] ordinate_values = new float[0];

		// 本程序自己的部分
		public bool IsMy;
		public Injection injection;
		public InsConfig insConfig;
		public object signal;		//SysVI.signal（附加曲线）
		public ChmInfo chmInfo;

		/// <summary>
		/// Load calls this before From because From assigns the program's part only when that part
		/// is present.
		/// </summary>
		public void Reset()
		{
			injection_date_time_stamp = operator_name = separation_experiment_type = "";
			sample_id_comments = detection_method_name = detection_method_comments = "";
			detector_name = detector_unit = retention_unit = peak_amount_unit = "";
			sample_amount = sample_injection_volume = 0;
			actual_sampling_interval = actual_run_time_length = actual_delay_time = 0;
			ordinate_values = new float[0];
			IsMy = false;
			injection = null; insConfig = null; signal = null; chmInfo = null;
		}
	}

	/// <summary>
	/// 读写谱图cdf文件（G.cdf）。TxtCdf为最后读入文件的头信息文本（类似ncdump -h）。
	/// </summary>
	public class RwAia
	{
		/// <summary>
		/// Name of the byte variable that holds the program's blob; its length dimension takes this
		/// name plus "_length".
		/// </summary>
		public const string MyVar = "clarify_data";
		/// <summary>
		/// Written first in the blob. From ignores a blob that does not start with it, which leaves
		/// IsMy false.
		/// </summary>
		const string MyMark = "BELRARIA.cdf.1";

		string txt = "";
		public string TxtCdf
		{
			get { return txt; }
			set { txt = value; }
		}

		/// <summary>
		/// 读入文件到G.CdfData并建立Chrom。本程序的文件须当前用户有打开权限。
		/// 失败时（silent为false则提示）返回null。
		/// </summary>
		public Chrom Load(string user, string file, bool silent)
		{
			try
			{
				NcFile nc;
				// The whole file is read into memory and closed before any field is used.
				using (FileStream fs = File.OpenRead(file)) nc = NcFile.Read(fs);
				CDF cdf = AppUtils.CdfData;
				cdf.Reset();
				From(nc, cdf);
				// The header text is kept even when the checks below then fail.
				TxtCdf = nc.Header(Path.GetFileNameWithoutExtension(file));
				if (cdf.ordinate_values.Length == 0) throw new Exception(Strs.ChmGnlWin.NoOrdinateValues);
				// The right check applies only to the program's own files; plain AIA files open
				// for any user.
				if (cdf.IsMy && !cdf.chmInfo.UserCan(user, true))
					throw new Exception(Strs.ChmGnlWin.NoOpenRight + " " + file);

				Chrom chrom = new Chrom();
				chrom.fullName = file;
				// Called only after CdfData is filled, because the Chrom is built from that shared
				// record.
				chrom.Parse(true);
				chrom.signal.name = Path.GetFileNameWithoutExtension(file);
				return chrom;
			}
			catch (Exception ex)
			{
				// Every failure ends here, including file access and format errors; with silent
				// set, the caller sees only null.
				if (!silent) MessageBox.Show(ex.Message, Strs.Common.Open + ": " + file);
				return null;
			}
		}

		/// <summary>只读出文件里本程序的谱图附加信息（权限）；不是本程序的文件或读不了时为null。</summary>
		public ChmInfo ReadInfo(string file)
		{
			try
			{
				NcFile nc;
				using (FileStream fs = File.OpenRead(file)) nc = NcFile.Read(fs);
				// A fresh CDF is used so the shared CdfData of the open chromatogram is left
				// untouched.
				CDF cdf = new CDF();
				From(nc, cdf);
				return cdf.chmInfo;
			}
			catch
			{
				// Read errors give null, and so does a file without the blob, where chmInfo was
				// never set.
				return null;
			}
		}

		/// <summary>写文件；出错时提示并返回false。</summary>
		public bool TrySave(Chrom chrom, string file)
		{
			try
			{
				Save(chrom, file);
				return true;
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, Strs.Common.Save + ": " + file);
				return false;
			}
		}

		public void Save(Chrom chrom, string file)
		{
			CDF cdf = AppUtils.CdfData;
			chrom.Parse(false);
			Signal s = chrom.signal;
			NcFile nc = new NcFile();
			nc.Att("dataset_completeness", "C1");
			nc.Att("aia_template_revision", "1.0");
			nc.Att("netcdf_revision", "3.0");
			nc.Att("languages", "English only");
			nc.Att("dataset_date_time_stamp", DateTime.Now.ToString("yyyyMMddHHmmss"));
			Injection inj = chrom.injection;
			InsConfig ic = chrom.insConfig;
			ChmInfo info = chrom.info;
			nc.Att("injection_date_time_stamp", inj != null ? inj.InjDateTime : "");
			nc.Att("operator_name", info != null ? info.analyst : "");
			nc.Att("separation_experiment_type", info != null ? info.instru : "");
			nc.Att("sample_id_comments", inj != null ? inj.SampleId : "");
			// Numeric attributes are wrapped in one-element float arrays so that Att stores them
			// as NC_FLOAT.
			nc.Att("sample_injection_volume", new float[] { inj != null ? inj.volumn : 0 });
			nc.Att("sample_amount", new float[] { inj != null ? inj.amount : 0 });
			nc.Att("detection_method_name", inj != null ? inj.icFile : "");
			nc.Att("detection_method_comments", ic != null ? ic.comment : "");
			nc.Att("detector_name", ic != null ? ic.detector : "");
			nc.Att("detector_unit", s.sigUnit.ToString());
			nc.Att("retention_unit", "Seconds");
			nc.Att("peak_amount_unit", chrom.tpProc != null ? chrom.tpProc.rltSet.sfUnit : "");

			float[] vs = new float[s.DotsNum];
			for (int i = 0; i < vs.Length; i++) vs[i] = s.RetY(i);
			// Dim returns the new dimension's index, which Var takes as its dimension id; the
			// scalar variables pass no ids.
			int pn = nc.Dim("point_number", vs.Length);
			// With freq = 5 the interval is 1/5 = 0.2, and 1000 points give a run length of 1000/5
			// = 200.
			nc.Var("actual_sampling_interval", new float[] { 1 / s.freq });
			nc.Var("actual_run_time_length", new float[] { vs.Length / s.freq });
			// Written as DtecDelay × 60, so 0.5 becomes 30; it is 0 when there is no processing.
			nc.Var("actual_delay_time", new float[] { chrom.tpProc != null ? chrom.tpProc.itgSnap.DtecDelay * 60 : 0 });
			nc.Var("detector_maximum_value", new float[] { s.MaxV });
			nc.Var("detector_minimum_value", new float[] { s.MinV });
			nc.Var("ordinate_values", vs, pn);

			if (cdf.IsMy)
			{
				// Blob layout: the mark string, the injection flag and data, the insConfig flag
				// and data, the auxiliary curves, then chmInfo. From reads it back in this same
				// order.
				MemoryStream ms = new MemoryStream();
				BinaryWriter bw = new BinaryWriter(ms);
				bw.Write(MyMark);
				bw.Write(cdf.injection != null);
				if (cdf.injection != null) cdf.injection.Save(bw);
				bw.Write(cdf.insConfig != null);
				if (cdf.insConfig != null) cdf.insConfig.Save(bw);
				SaveRIs(bw, (SysVI.signal)cdf.signal);
				(cdf.chmInfo ?? new ChmInfo()).Save(bw);
				bw.Flush();
				byte[] my = ms.ToArray();
				// The blob length becomes its own dimension, so the variable is a one-dimensional
				// byte array.
				nc.Var(MyVar, my, nc.Dim(MyVar + "_length", my.Length));
			}

			// File.Create overwrites any existing file. Everything is built in memory first, so an
			// exception before this line leaves the old file as it was.
			using (FileStream fs = File.Create(file)) nc.Write(fs);
		}

		//信号的辅助曲线（压力、温度）
		static void SaveRIs(BinaryWriter bw, SysVI.signal sig)
		{
			// For each curve: a style byte, no as an int32, the dot count, then the X and Y floats
			// of each dot. LoadRIs reads this same layout.
			bw.Write(sig.ris.Length);
			foreach (SysVI.RealInfo ri in sig.ris)
			{
				bw.Write((byte)ri.style);
				bw.Write(ri.no);
				bw.Write(ri.dots.Count);
				foreach (System.Drawing.PointF pt in ri.dots) { bw.Write(pt.X); bw.Write(pt.Y); }
			}
		}

		static void LoadRIs(BinaryReader br, SysVI.signal sig)
		{
			// The array is sized from the stored count, and each curve is rebuilt through AddDot
			// in stored order.
			sig.ris = new SysVI.RealInfo[br.ReadInt32()];
			for (int i = 0; i < sig.ris.Length; i++)
			{
				SysVI.RealInfo ri = sig.ris[i] = new SysVI.RealInfo((SysVI.AuxStyle)br.ReadByte(), br.ReadInt32());
				int n = br.ReadInt32();
				for (int k = 0; k < n; k++) ri.AddDot(br.ReadSingle(), br.ReadSingle());
			}
		}

		static void From(NcFile nc, CDF cdf)
		{
			// Str gives "" and Num gives 0 for missing names, so files without optional AIA fields
			// still load.
			cdf.injection_date_time_stamp = nc.Str("injection_date_time_stamp");
			cdf.operator_name = nc.Str("operator_name");
			cdf.separation_experiment_type = nc.Str("separation_experiment_type");
			cdf.sample_id_comments = nc.Str("sample_id_comments");
			cdf.detection_method_name = nc.Str("detection_method_name");
			cdf.detection_method_comments = nc.Str("detection_method_comments");
			cdf.detector_name = nc.Str("detector_name");
			cdf.detector_unit = nc.Str("detector_unit");
			cdf.retention_unit = nc.Str("retention_unit");
			cdf.peak_amount_unit = nc.Str("peak_amount_unit");
			cdf.sample_amount = nc.Num("sample_amount");
			cdf.sample_injection_volume = nc.Num("sample_injection_volume");
			cdf.actual_sampling_interval = nc.Num("actual_sampling_interval");
			cdf.actual_run_time_length = nc.Num("actual_run_time_length");
			cdf.actual_delay_time = nc.Num("actual_delay_time");
			NcFile.NcVar v = nc.FindVar("ordinate_values");
			if (v != null)
			{
				Array a = v.data;
				cdf.ordinate_values = new float[a.Length];
				// Convert.ToSingle accepts any stored numeric type, so short, int or double
				// ordinates also load as float.
				for (int i = 0; i < a.Length; i++) cdf.ordinate_values[i] = Convert.ToSingle(a.GetValue(i));
			}

			v = nc.FindVar(MyVar);
			// Files without the blob stop here, so IsMy stays false.
			if (v == null) return;
			BinaryReader br = new BinaryReader(new MemoryStream((byte[])v.data));
			if (br.ReadString() != MyMark) return;
			if (br.ReadBoolean()) { cdf.injection = new Injection(); cdf.injection.Load(br); }
			if (br.ReadBoolean()) { cdf.insConfig = new InsConfig(); cdf.insConfig.Load(br); }
			// A Signal is created only to hold the auxiliary curves that are read next.
			SysVI.signal sig = new Signal(SignalUnit.mAu);
			LoadRIs(br, sig);
			cdf.signal = sig;
			cdf.chmInfo = new ChmInfo();
			cdf.chmInfo.Load(br);
			// Set last, so a blob that throws partway through never marks the record as the
			// program's own.
			cdf.IsMy = true;
		}
	}

	/// <summary>
	/// netCDF-3 文件（classic与64位偏移格式读，classic格式写）。记录变量按记录交错读出。
	/// </summary>
	public class NcFile
	{
		public class NcDim { public string name; public int length; }
		public class NcAtt { public string name; public int type; public object value; }
		public class NcVar
		{
			public string name; public int[] dims; public List<NcAtt> atts = new List<NcAtt>();
			public int type; public Array data;
		}

		public List<NcDim> dims = new List<NcDim>();
		public List<NcAtt> atts = new List<NcAtt>();
		public List<NcVar> vars = new List<NcVar>();

		/// <summary>
		/// Header tag values of the netCDF classic format, followed by its type codes.
		/// </summary>
		const int NC_DIMENSION = 10, NC_VARIABLE = 11, NC_ATTRIBUTE = 12;
		const int NC_BYTE = 1, NC_CHAR = 2, NC_SHORT = 3, NC_INT = 4, NC_FLOAT = 5, NC_DOUBLE = 6;
		/// <summary>
		/// Bytes per element, indexed by type code: 1 for byte and char, 2 for short, 4 for int and
		/// float, 8 for double.
		/// </summary>
		static readonly int[] tsize = { 0, 1, 1, 2, 4, 4, 8 };

		#region 建立
		public void Att(string name, object value)
		{
			NcAtt a = new NcAtt();
			a.name = name; a.value = value;
			// Strings become NC_CHAR and are written as UTF-8. Any value not matched here,
			// including byte[], is stored as NC_BYTE.
			a.type = value is string ? NC_CHAR : value is float[] ? NC_FLOAT : value is double[] ? NC_DOUBLE
				: value is int[] ? NC_INT : value is short[] ? NC_SHORT : NC_BYTE;
			atts.Add(a);
		}
		public int Dim(string name, int length)
		{
			NcDim d = new NcDim();
			d.name = name; d.length = length;
			dims.Add(d);
			return dims.Count - 1;
		}
		public void Var(string name, Array data, params int[] dimIds)
		{
			NcVar v = new NcVar();
			v.name = name; v.dims = dimIds; v.data = data;
			// char[] data becomes NC_CHAR, and any array type not listed falls back to NC_BYTE.
			v.type = data is float[] ? NC_FLOAT : data is double[] ? NC_DOUBLE : data is int[] ? NC_INT
				: data is short[] ? NC_SHORT : data is char[] ? NC_CHAR : NC_BYTE;
			vars.Add(v);
		}
		#endregion

		#region 查询
		public NcVar FindVar(string name)
		{
			foreach (NcVar v in vars) if (v.name == name) return v;
			return null;
		}
		/// <summary>
		/// Global attributes are searched before variables, so an attribute hides a variable of the
		/// same name. A char variable comes back as a string with trailing NUL padding removed.
		/// </summary>
		object find(string name)
		{
			foreach (NcAtt a in atts) if (a.name == name) return a.value;
			NcVar v = FindVar(name);
			if (v == null) return null;
			if (v.data is char[]) return new string((char[])v.data).TrimEnd('\0');
			return v.data;
		}
		/// <summary>全局属性或变量的文本值，无则""。</summary>
		public string Str(string name)
		{
			object o = find(name);
			if (o is string) return (string)o;
			// A numeric value gives the text of its first element.
			if (o is Array && ((Array)o).Length > 0) return Convert.ToString(((Array)o).GetValue(0));
			return "";
		}
		/// <summary>全局属性或标量变量的数值，无则0。</summary>
		public float Num(string name)
		{
			object o = find(name);
			float f;
			if (o is Array && ((Array)o).Length > 0) return Convert.ToSingle(((Array)o).GetValue(0));
			// Text counts only when it parses as a float; otherwise the result is 0.
			if (o is string && float.TryParse((string)o, out f)) return f;
			return 0;
		}
		/// <summary>头信息文本（ncdump -h 的样式）。</summary>
		public string Header(string name)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("netcdf ").Append(name).Append(" {\ndimensions:\n");
			foreach (NcDim d in dims) sb.Append("\t").Append(d.name).Append(" = ").Append(d.length).Append(" ;\n");
			sb.Append("variables:\n");
			foreach (NcVar v in vars)
			{
				sb.Append("\t").Append(tname(v.type)).Append(" ").Append(v.name);
				if (v.dims.Length > 0)
				{
					string[] ds = new string[v.dims.Length];
					for (int i = 0; i < ds.Length; i++) ds[i] = dims[v.dims[i]].name;
					sb.Append("(").Append(string.Join(", ", ds)).Append(")");
				}
				sb.Append(" ;\n");
				foreach (NcAtt a in v.atts) sb.Append("\t\t").Append(v.name).Append(":").Append(a.name).Append(" = ").Append(text(a.value)).Append(" ;\n");
				// Only scalar variables get their values printed, as a comment line.
				if (v.dims.Length == 0 && v.data != null && v.data.Length > 0)
					sb.Append("\t\t// ").Append(v.name).Append(" = ").Append(text(v.data)).Append(" ;\n");
			}
			sb.Append("\n// global attributes:\n");
			foreach (NcAtt a in atts) sb.Append("\t\t:").Append(a.name).Append(" = ").Append(text(a.value)).Append(" ;\n");
			sb.Append("}\n");
			return sb.ToString();
		}
		static string tname(int t)
		{
			switch (t) { case NC_BYTE: return "byte"; case NC_CHAR: return "char"; case NC_SHORT: return "short"; case NC_INT: return "int"; case NC_FLOAT: return "float"; default: return "double"; }
		}
		static string text(object o)
		{
			if (o is string) return "\"" + o + "\"";
			Array a = o as Array;
			if (a == null) return "";
			// At most 8 values are shown, with ", ..." added when there are more. For example, 10
			// values show the first 8 and the marker.
			string[] ss = new string[Math.Min(a.Length, 8)];
			for (int i = 0; i < ss.Length; i++) ss[i] = Convert.ToString(a.GetValue(i));
			return string.Join(", ", ss) + (a.Length > ss.Length ? ", ..." : "");
		}
		#endregion

		#region 读
		public static NcFile Read(Stream s)
		{
			BinaryReader br = new BinaryReader(s);
			byte[] magic = br.ReadBytes(4);
			// The first three bytes must be CDF. The fourth is 1 for the classic format or 2 for
			// the 64-bit offset format.
			if (magic.Length < 4 || magic[0] != 'C' || magic[1] != 'D' || magic[2] != 'F' || (magic[3] != 1 && magic[3] != 2))
				throw new InvalidDataException("not a netCDF-3 file");
			bool offset64 = magic[3] == 2;
			NcFile nc = new NcFile();
			// numrecs is the record count of the unlimited dimension.
			int numrecs = rInt(br);
			int tag = rInt(br), n = rInt(br);
			for (int i = 0; i < n; i++)
			{
				NcDim d = new NcDim();
				d.name = rName(br); d.length = rInt(br);
				nc.dims.Add(d);
			}
			nc.atts = rAtts(br);
			tag = rInt(br); n = rInt(br);
			long[] begins = new long[n];
			int recSize = 0;
			for (int i = 0; i < n; i++)
			{
				NcVar v = new NcVar();
				v.name = rName(br);
				v.dims = new int[rInt(br)];
				for (int k = 0; k < v.dims.Length; k++) v.dims[k] = rInt(br);
				v.atts = rAtts(br);
				v.type = rInt(br);
				int vsize = rInt(br);
				// In the 64-bit format the begin offset is two big-endian ints, high part first.
				// The low half is taken unsigned so that its top bit is not sign-extended.
				begins[i] = offset64 ? ((long)rInt(br) << 32) | (uint)rInt(br) : (uint)rInt(br);
				// recSize sums the padded sizes of all record variables and is the stride between
				// consecutive records.
				if (nc.isRec(v)) recSize += vsize;
				nc.vars.Add(v);
			}
			for (int i = 0; i < nc.vars.Count; i++)
			{
				NcVar v = nc.vars[i];
				bool rec = nc.isRec(v);
				int count = 1;
				// count is the element count of one record, or of the whole variable when it has
				// no record dimension: the product of every dimension except the record dimension.
				for (int k = rec ? 1 : 0; k < v.dims.Length; k++) count *= nc.dims[v.dims[k]].length;
				int recs = rec ? numrecs : 1;
				v.data = newArray(v.type, count * recs);
				for (int r = 0; r < recs; r++)
				{
					// Record r of a variable starts at begin + r × recSize. For example, with
					// begin 1000 and recSize 12, records 0, 1 and 2 start at 1000, 1012 and 1024.
					s.Seek(begins[i] + (long)r * recSize, SeekOrigin.Begin);
					rValues(br, v.type, v.data, r * count, count);
				}
			}
			return nc;
		}
		/// <summary>
		/// A variable is a record variable when its first dimension has length 0, which is how the
		/// header marks the unlimited dimension.
		/// </summary>
		bool isRec(NcVar v) { return v.dims.Length > 0 && dims[v.dims[0]].length == 0; }

		static int rInt(BinaryReader br)
		{
			byte[] b = br.ReadBytes(4);
			if (b.Length < 4) throw new EndOfStreamException();
			// Big-endian: the bytes 00 00 01 02 give 258.
			return (b[0] << 24) | (b[1] << 16) | (b[2] << 8) | b[3];
		}
		static string rName(BinaryReader br)
		{
			int len = rInt(br);
			byte[] b = br.ReadBytes(len);
			// Names are padded to a multiple of 4 bytes, so a 5-byte name skips 3 more bytes and a
			// 4-byte name skips none.
			br.ReadBytes((4 - len % 4) % 4);
			return Encoding.UTF8.GetString(b);
		}
		static List<NcAtt> rAtts(BinaryReader br)
		{
			List<NcAtt> list = new List<NcAtt>();
			int tag = rInt(br), n = rInt(br);
			for (int i = 0; i < n; i++)
			{
				NcAtt a = new NcAtt();
				a.name = rName(br);
				a.type = rInt(br);
				int count = rInt(br);
				Array arr = newArray(a.type, count);
				rValues(br, a.type, arr, 0, count);
				int bytes = count * tsize[a.type];
				// Attribute values are padded to a multiple of 4 bytes, the same way as names.
				br.ReadBytes((4 - bytes % 4) % 4);
				// Char attributes become strings with trailing NULs removed; all other types stay
				// typed arrays.
				a.value = a.type == NC_CHAR ? (object)Encoding.UTF8.GetString((byte[])arr).TrimEnd('\0') : arr;
				list.Add(a);
			}
			return list;
		}
		static Array newArray(int type, int count)
		{
			switch (type)
			{
				// Char data is held as raw bytes, and an unknown type code throws below.
				case NC_BYTE: case NC_CHAR: return new byte[count];
				case NC_SHORT: return new short[count];
				case NC_INT: return new int[count];
				case NC_FLOAT: return new float[count];
				case NC_DOUBLE: return new double[count];
			}
			throw new InvalidDataException("nc_type " + type);
		}
		static void rValues(BinaryReader br, int type, Array arr, int at, int count)
		{
			int size = tsize[type];
			byte[] b = br.ReadBytes(count * size);
			if (b.Length < count * size) throw new EndOfStreamException();
			// Single-byte types need no byte swap, and for them the byte offset equals the element
			// index.
			if (size == 1) { Buffer.BlockCopy(b, 0, arr, at, count); return; }
			for (int i = 0; i < b.Length; i += size) Array.Reverse(b, i, size);	//big endian
			// BlockCopy offsets are in bytes, hence at × size.
			Buffer.BlockCopy(b, 0, arr, at * size, b.Length);
		}
		#endregion

		#region 写
		public void Write(Stream s)
		{
			MemoryStream head = new MemoryStream();
			BinaryWriter hw = new BinaryWriter(head);
			// 先按begin为0写一遍得到头长度，再写正式的头
			writeHead(hw, new int[vars.Count]);
			// Each begin offset takes a fixed 4 bytes, so the header length measured with zeros is
			// exact. Variables then follow the header back to back in list order.
			int[] begins = new int[vars.Count];
			int pos = (int)head.Length;
			// For example, with a 400-byte header and a first variable of 10 data bytes padded to
			// 12, the begins are 400 and 412.
			for (int i = 0; i < vars.Count; i++) { begins[i] = pos; pos += vsize(vars[i]); }
			BinaryWriter bw = new BinaryWriter(s);
			writeHead(bw, begins);
			for (int i = 0; i < vars.Count; i++)
			{
				NcVar v = vars[i];
				int bytes = v.data.Length * tsize[v.type];
				wValues(bw, v.type, v.data);
				// Zero bytes pad each variable's data up to its 4-byte-aligned size.
				bw.Write(new byte[vsize(v) - bytes]);
			}
			bw.Flush();
		}
		int vsize(NcVar v)
		{
			// Rounds the byte count up to a multiple of 4, so 10 becomes 12 and 8 stays 8.
			int bytes = v.data.Length * tsize[v.type];
			return bytes + (4 - bytes % 4) % 4;
		}
		void writeHead(BinaryWriter bw, int[] begins)
		{
			bw.Write(new byte[] { (byte)'C', (byte)'D', (byte)'F', 1 });
			// numrecs is written as 0, and every variable is written as non-record data.
			wInt(bw, 0);
			// An empty list is written with tag 0 and count 0.
			wInt(bw, dims.Count == 0 ? 0 : NC_DIMENSION); wInt(bw, dims.Count);
			foreach (NcDim d in dims) { wName(bw, d.name); wInt(bw, d.length); }
			wAtts(bw, atts);
			wInt(bw, vars.Count == 0 ? 0 : NC_VARIABLE); wInt(bw, vars.Count);
			for (int i = 0; i < vars.Count; i++)
			{
				NcVar v = vars[i];
				wName(bw, v.name);
				wInt(bw, v.dims.Length);
				foreach (int d in v.dims) wInt(bw, d);
				wAtts(bw, v.atts);
				wInt(bw, v.type);
				wInt(bw, vsize(v));
				wInt(bw, begins[i]);
			}
		}
		static void wInt(BinaryWriter bw, int v)
		{
			// Writes the most significant byte first.
			bw.Write(new byte[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v });
		}
		static void wName(BinaryWriter bw, string name)
		{
			byte[] b = Encoding.UTF8.GetBytes(name);
			wInt(bw, b.Length);
			bw.Write(b);
			bw.Write(new byte[(4 - b.Length % 4) % 4]);
		}
		static void wAtts(BinaryWriter bw, List<NcAtt> list)
		{
			wInt(bw, list.Count == 0 ? 0 : NC_ATTRIBUTE); wInt(bw, list.Count);
			foreach (NcAtt a in list)
			{
				wName(bw, a.name);
				wInt(bw, a.type);
				// A string is written as its UTF-8 bytes, so the stored count is the byte count,
				// not the character count.
				Array arr = a.value is string ? Encoding.UTF8.GetBytes((string)a.value) : (Array)a.value;
				wInt(bw, arr.Length);
				wValues(bw, a.type, arr);
				int bytes = arr.Length * tsize[a.type];
				bw.Write(new byte[(4 - bytes % 4) % 4]);
			}
		}
		static void wValues(BinaryWriter bw, int type, Array arr)
		{
			int size = tsize[type];
			byte[] b = new byte[arr.Length * size];
			// char[] data is encoded as UTF-8 rather than copied as raw UTF-16 units.
			if (arr is char[]) b = Encoding.UTF8.GetBytes((char[])arr);
			else Buffer.BlockCopy(arr, 0, b, 0, b.Length);
			// Each element's bytes are reversed into big-endian order.
			if (size > 1) for (int i = 0; i < b.Length; i += size) Array.Reverse(b, i, size);
			bw.Write(b);
		}
		#endregion
	}
}
