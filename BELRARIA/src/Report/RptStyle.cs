/*
 * Holds the layout settings for a report: three font and colour pairs, page margins, graph size,
 * flags, per-section string lists and section titles. It also moves these settings to another
 * instance or to a binary stream. The constructor fills defaults through Reset, LoadFrom copies
 * another instance, and Save and Load write and read the fields in one fixed order. BW and BR
 * store each string array with its length in front. Fonts go through BinaryFormatter, and Load
 * only accepts the font types that FontOnlyBinder allows, so any change to the field order must be
 * made in Save and Load together.
 */
using System;
using System.Drawing;

namespace BELRARIA.Report
{
    public class RptStyle
    {
        /// <summary>
        /// Reset does not touch this field, and Save and Load do not write or read it; only
        /// LoadFrom copies it.
        /// </summary>
        public string file = null;
        public Font titleFont;
        public Color titleColor;
        public Font itemFont;
        public Color itemColor;
        public Font valueFont;
        public Color valueColor;
        /// <summary>
        /// None of the methods here change this value, so it stays 0 unless it is assigned from
        /// outside.
        /// </summary>
        public int PgWidth = 0;
        public string pattern = "";
        public int mgLeft, mgRight, mgTop, mgBottom;        
        public int gsWidth, gsHeight;
        public bool sign, sysInfo;
        /// <summary>
        /// Each array lists string identifiers for one report section; Reset gives sample, sst and
        /// audit empty arrays.
        /// </summary>
        public string[] sample, insConfig, calibGnl, chrom, combRlt, summary, sst, spec, audit;
        public bool chmSingle, specSingle;
        public string chmTitle, specTitle;
        public bool chmGroup, specGroup;
        public byte chmDisLogic, specDisLogic;
        public string combRltTitle, summaryTitle, sstTitle;
        /// <summary>
        /// Reset sets all three entries to true, and Load only overwrites entries that exist, so
        /// Load never changes the length.
        /// </summary>
        public bool[] cgcds = new bool[3];

        public RptStyle()
        {
            // Defaults are set through Reset, so a new instance and a reset one start out the
            // same.
            Reset();
        }

        public void Reset()
        {
            // The Font(FontFamily, float) overload measures the size in points, so this title is
            // 16 pt and the item and value fonts are 8 pt.
            titleFont = new Font(FontFamily.GenericSansSerif, 16);
            titleColor = Color.Black;
            itemFont = new Font(FontFamily.GenericSansSerif, 8);
            itemColor = Color.Black;
            valueFont = new Font(FontFamily.GenericSansSerif, 8);
            valueColor = Color.Black;
            pattern = "";   
            // Top and bottom margins are larger than the sides: 120 against 80.
            mgLeft = mgRight = 80;
            mgTop = mgBottom = 120;            
            gsWidth = 500;
            gsHeight = 300;
            sign = true;
            sysInfo = false;
            sample = new string[] { };  //样品
            insConfig = new string[] { "cbIcInfo", "cbIcGraph", "cbIcPara" };  //仪器设置
            calibGnl = new string[] { "cbCalGnlOpt", "cbCalGnlCmpds", "cbCalGnlCaliDots" };  //标定
            chrom = new string[] { "cbChmGraph", "cbPeakRlt" };    //色谱
            combRlt = new string[] { "cbCombGraph", "cbCombPeakRlt" }; //质谱
            summary = new string[] { "cbSmyGraph", "cbSmyRlt" };  //汇总
            sst = new string[] {};   //系统适宜性测试
            spec = new string[] { "cbSpecGraph", "cbSpecIcInfo", "cbSpecIcParas", "cbSpecIcGraph" };  //光谱
            audit = new string[] { };   //审计跟踪
            // This fills the current array in place instead of making a new one, so it keeps
            // whatever length LoadFrom may have given it.
            for (int i = 0; i < cgcds.Length; i++) cgcds[i] = true;
            chmSingle = specSingle = true;
            // Each default title joins two strings from the shared string table, with the second
            // added after the first.
            chmTitle = BELRARIA.Common.Strs.ChmGnlWin.Title + BELRARIA.Common.Strs.RptStyleDlg.Report;
            specTitle = BELRARIA.Common.Strs.ChmGnlWin.CombRlt + BELRARIA.Common.Strs.ChmGnlWin.Spectrum;
            chmGroup = specGroup = false;
            // The chromatogram and spectrum display settings start out different: 1 for
            // chromatograms and 0 for spectra.
            chmDisLogic = 1;
            specDisLogic = 0;
            combRltTitle = BELRARIA.Common.Strs.ChmGnlWin.CombRlt + BELRARIA.Common.Strs.ChmGnlWin.PeakRlt;
            summaryTitle = BELRARIA.Common.Strs.ChmGnlWin.Summary;
            sstTitle = BELRARIA.Common.Strs.ChmGnlWin.SST;
        }

        /// <summary>
        /// This is a deep copy: fonts and arrays are cloned, so the two instances share no Font or
        /// array object afterwards. Cloning the string arrays element by element is enough because
        /// strings are immutable. A null argument, or a null font or array in it, throws
        /// NullReferenceException.
        /// </summary>
        public void LoadFrom(RptStyle rptStyle)
        {
            file = rptStyle.file;
            titleFont = (Font)rptStyle.titleFont.Clone();
            titleColor = rptStyle.titleColor;
            itemFont = (Font)rptStyle.itemFont.Clone();
            itemColor = rptStyle.itemColor;
            valueFont = (Font)rptStyle.valueFont.Clone();
            valueColor = rptStyle.valueColor;
            pattern = rptStyle.pattern;
            mgLeft = rptStyle.mgLeft;
            mgRight = rptStyle.mgRight;
            mgTop = rptStyle.mgTop;
            mgBottom = rptStyle.mgBottom;
            gsWidth = rptStyle.gsWidth;
            gsHeight = rptStyle.gsHeight;
            sign = rptStyle.sign;
            sysInfo = rptStyle.sysInfo;
            sample = (string[])rptStyle.sample.Clone();
            insConfig = (string[])rptStyle.insConfig.Clone();
            calibGnl = (string[])rptStyle.calibGnl.Clone();
            chrom = (string[])rptStyle.chrom.Clone();
            combRlt = (string[])rptStyle.combRlt.Clone();
            summary = (string[])rptStyle.summary.Clone();
            sst = (string[])rptStyle.sst.Clone();
            spec = (string[])rptStyle.spec.Clone();
            audit = (string[])rptStyle.audit.Clone();
            cgcds = (bool[])rptStyle.cgcds.Clone();
            chmSingle = rptStyle.chmSingle;
            chmTitle = rptStyle.chmTitle;
            chmGroup = rptStyle.chmGroup;
            chmDisLogic = rptStyle.chmDisLogic;
            specSingle = rptStyle.specSingle;
            specTitle = rptStyle.specTitle;
            specGroup = rptStyle.specGroup;
            specDisLogic = rptStyle.specDisLogic;
            combRltTitle = rptStyle.combRltTitle;
            summaryTitle = rptStyle.summaryTitle;
            sstTitle = rptStyle.sstTitle;
        }

        public void Save(System.IO.BinaryWriter bw)
        {
            // The fields are written in exactly the order that Load reads them, so inserting or
            // reordering a write here breaks every stream written before.
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            bf.Serialize(bw.BaseStream, titleFont);
            // The colour is stored as one 32-bit ARGB value, so Color.Black is written as
            // -16777216 (0xFF000000).
            bw.Write(titleColor.ToArgb());
            bf.Serialize(bw.BaseStream, itemFont);
            bw.Write(itemColor.ToArgb());
            bf.Serialize(bw.BaseStream, valueFont);
            bw.Write(valueColor.ToArgb());
            bw.Write(pattern);
            bw.Write(mgLeft);
            bw.Write(mgRight);
            bw.Write(mgTop);
            bw.Write(mgBottom);
            bw.Write(gsWidth);
            bw.Write(gsHeight);
            bw.Write(sign);
            bw.Write(sysInfo);
            BW(bw, sample);
            BW(bw, insConfig);
            BW(bw, calibGnl);
            BW(bw, chrom);
            BW(bw, combRlt);
            BW(bw, summary);
            BW(bw, sst);
            BW(bw, spec);
            BW(bw, audit);
            // The length goes first so that Load knows how many booleans follow, even if the array
            // size differs between writer and reader.
            bw.Write(cgcds.Length);
            for (int i = 0; i < cgcds.Length; i++) bw.Write(cgcds[i]);
            bw.Write(chmSingle);
            bw.Write(chmTitle);
            bw.Write(chmGroup);
            bw.Write(chmDisLogic);
            bw.Write(specSingle);
            bw.Write(specTitle);
            bw.Write(specGroup);
            bw.Write(specDisLogic);
            bw.Write(combRltTitle);
            bw.Write(summaryTitle);
            bw.Write(sstTitle);
        }

        public void Load(System.IO.BinaryReader br)
        {
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            // Without this binder, the formatter would create any type the stream names. With it,
            // a type other than the three font-related ones throws and stops Load partway through,
            // leaving the fields read so far already assigned.
            bf.Binder = new FontOnlyBinder();
            titleFont = (Font)bf.Deserialize(br.BaseStream);
            titleColor = Color.FromArgb(br.ReadInt32());
            itemFont = (Font)bf.Deserialize(br.BaseStream);
            itemColor = Color.FromArgb(br.ReadInt32());
            valueFont = (Font)bf.Deserialize(br.BaseStream);
            valueColor = Color.FromArgb(br.ReadInt32());
            pattern = br.ReadString();
            mgLeft = br.ReadInt32();
            mgRight = br.ReadInt32();
            mgTop = br.ReadInt32();
            mgBottom = br.ReadInt32();
            gsWidth = br.ReadInt32();
            gsHeight = br.ReadInt32();
            sign = br.ReadBoolean();
            sysInfo = br.ReadBoolean();
            BR(br, ref sample);
            BR(br, ref insConfig);
            BR(br, ref calibGnl);
            BR(br, ref chrom);
            BR(br, ref combRlt);
            BR(br, ref summary);
            BR(br, ref sst);
            BR(br, ref spec);
            BR(br, ref audit);
            // Extra stored values are read and thrown away so that the stream stays aligned. If
            // fewer values are stored, the remaining entries keep their current values: for
            // example, a count of 2 leaves cgcds[2] unchanged.
            int count = br.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                bool bValue = br.ReadBoolean();
                if (i < cgcds.Length) cgcds[i] = bValue;
            }
            chmSingle = br.ReadBoolean();
            chmTitle = br.ReadString();
            chmGroup = br.ReadBoolean();
            chmDisLogic = br.ReadByte();
            specSingle = br.ReadBoolean();
            specTitle = br.ReadString();
            specGroup = br.ReadBoolean();
            specDisLogic = br.ReadByte();
            combRltTitle = br.ReadString();
            summaryTitle = br.ReadString();
            sstTitle = br.ReadString();
        }

        /// <summary>
        /// Writes the element count as an Int32, then each string with its length prefix, so
        /// {"cbChmGraph", "cbPeakRlt"} becomes 2 followed by two strings. A null element throws an
        /// ArgumentNullException.
        /// </summary>
        private void BW(System.IO.BinaryWriter bw, string[] items)
        {
            bw.Write(items.Length);
            for (int i = 0; i < items.Length; i++)
            {
                bw.Write(items[i]);
            }
        }

        private void BR(System.IO.BinaryReader br, ref string[] items)
        {
            // The stored count sets the new length: 0 gives an empty array, and a negative count
            // throws. Array.Resize replaces the array the field refers to, which is why the array
            // is passed by ref.
            Array.Resize<string>(ref items, br.ReadInt32());
            for (int i = 0; i < items.Length; i++)
            {
                items[i] = br.ReadString();
            }
        }

        /// <summary>
        /// Restricts the report-style deserializer to the Font, FontStyle and GraphicsUnit types
        /// from System.Drawing, and rejects any other type the stream names.
        /// </summary>
        internal sealed class FontOnlyBinder : System.Runtime.Serialization.SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // The assembly name must start with "System.Drawing," including the comma, so that
                // an assembly whose name only begins with System.Drawing does not match.
                if (assemblyName != null && assemblyName.StartsWith("System.Drawing,", StringComparison.Ordinal) &&
                    (typeName == "System.Drawing.Font" || typeName == "System.Drawing.FontStyle" || typeName == "System.Drawing.GraphicsUnit"))
                {
                    return typeof(Font).Assembly.GetType(typeName);
                }
                throw new System.Runtime.Serialization.SerializationException("Unexpected type in report style: " + typeName);
            }
        }
    }
}
