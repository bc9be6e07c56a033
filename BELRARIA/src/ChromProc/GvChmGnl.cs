/*
 * Builds the column layout of a chromatography result grid. Each InitGv overload appends columns
 * to the given grid in a fixed order, names them by the constants below, and takes header text
 * from Strs.Result. The sst flag either leaves columns out or hides them. Every column passes
 * through set for shared defaults, and the caller then overrides width, alignment or visibility.
 * Neither overload clears the grid, so calling both stacks the second group after the first.
 */
using System.Windows.Forms;
using BELRARIA.Common;

namespace BELRARIA.ChromProc
{
    class GvChmGnl
    {
        /// <summary>
        /// Each constant is the Name of one grid column, so a column can be found by it in
        /// gv.Columns.
        /// </summary>
        public const string CmpdName = "CmpdName";
        public const string PeakStyle = "PeakStyle";
        public const string RetainTime = "RetainTime";
        public const string Width = "Width";
        public const string HalfWidth = "HalfWidth";
        public const string Area = "Area";
        public const string AreaPer = "AreaPer";
        public const string Height = "Height";
        public const string HeightPer = "HeightPer";
        public const string S_N = "S/N";
        public const string StartTime = "StartTime";
        public const string EndTime = "EndTime";
        public const string SqArea = "SqArea";
        public const string SqAreaPer = "SqAreaPer";
        public const string Amount = "Amount";
        public const string AmountPer = "AmountPer";
        public const string CusCalcu1 = "CusCalcu1";
        public const string CusCalcu2 = "CusCalcu2";

        /// <summary>
        /// These peak-quality column names are added only by the three-argument InitGv.
        /// </summary>
        public const string Asymmetry = "Asymmetry";
        public const string Tail = "Tail";
        public const string Capacity = "Capacity";
        public const string Efficiency = "Efficiency";
        public const string Eff_ColL = "Eff_ColL";
        public const string Resolution = "Resolution";
        public const string HETP = "HETP";
        
        
        /// <summary>
        /// Adds the main result columns. With sst false, the visible ones are CmpdName, PeakStyle,
        /// RetainTime, Area, AreaPer, Height and Amount, and the rest are present but hidden. With
        /// sst true, name, peak style, start and end time and every percentage column are never
        /// added, so only RetainTime, Area, Height and Amount show, and Area follows HalfWidth
        /// directly.
        /// </summary>
        public static void InitGv(ref HardCtrl.MyGridView gv,bool sst)
        {
            int index; DataGridViewColumn dc;
            if (!sst)
            {
                index = gv.Columns.Add(CmpdName, Strs.Result.CmpdName);
                dc = set(gv, index);
                // Overrides set's right alignment and 60 width, because the compound name is text
                // rather than a number.
                dc.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                dc.Width = 140;
                index = gv.Columns.Add(PeakStyle, Strs.Result.PeakStyle);
                dc = set(gv, index);
                dc.Width = 90; 
            }
            index = gv.Columns.Add(RetainTime, Strs.Result.RetainTime);
            dc = set(gv, index);
            //Remark: 此时的疑似峰开始时间，结束时间
            if (!sst)
            {
                index = gv.Columns.Add(StartTime, Strs.Result.StartTime);
                dc = set(gv, index);
                dc.Visible = false;
                index = gv.Columns.Add(EndTime, Strs.Result.EndTime);
                dc = set(gv, index);
                dc.Visible = false;
            } 
            index = gv.Columns.Add(Width, Strs.Result.Width);
            dc = set(gv, index);
            dc.Visible = false;
            index = gv.Columns.Add(HalfWidth, Strs.Result.HalfWidth);
            dc = set(gv, index);
            dc.Visible = false;
            index = gv.Columns.Add(Area, Strs.Result.Area);
            dc = set(gv, index);
            if (!sst)
            {
                index = gv.Columns.Add(AreaPer, Strs.Result.AreaPer);
                dc = set(gv, index); 
            }
            index = gv.Columns.Add(Height, Strs.Result.Height);
            dc = set(gv, index);
            if (!sst)
            {
                index = gv.Columns.Add(HeightPer, Strs.Result.HeightPer);
                dc = set(gv, index);
                dc.Visible = false;
            } 
            index = gv.Columns.Add(SqArea, Strs.Result.SqArea);
            dc = set(gv, index);
            dc.Visible = false;
            if (!sst)
            {
                index = gv.Columns.Add(SqAreaPer, Strs.Result.SqAreaPer);
                dc = set(gv, index);
                dc.Visible = false;
            } 
            index = gv.Columns.Add(S_N, Strs.Result.S_N);
            dc = set(gv, index);
            dc.Visible = false;
            index = gv.Columns.Add(Amount, Strs.Result.Amount);
            dc = set(gv, index);
            if (!sst)
            {
                index = gv.Columns.Add(AmountPer, Strs.Result.AmountPer);
                dc = set(gv, index);
                dc.Visible = false;
            }
            
            // The header is the CusCalcu text with 1 or 2 joined on by string concatenation.
            index = gv.Columns.Add(CusCalcu1, Strs.Result.CusCalcu + 1);
            dc = set(gv, index);
            dc.Visible = false;
            index = gv.Columns.Add(CusCalcu2, Strs.Result.CusCalcu + 2);
            dc = set(gv, index);
            dc.Visible = false;
        }
        /// <summary>
        /// Does nothing unless from50per is true. With sst false it first adds name, retention time
        /// and half width, which are visible here even though the other overload hides HalfWidth.
        /// The quality columns then show, except Tail, which is always hidden. With sst true, every
        /// column this overload adds ends up hidden: Asymmetry through Resolution by the sst
        /// checks, Tail always, and HETP, which only sst adds.
        /// </summary>
        public static void InitGv(ref HardCtrl.MyGridView gv, bool from50per,bool sst)
        {
            if (!from50per) return;
            int index; DataGridViewColumn dc;
            if (!sst)
            {
                index = gv.Columns.Add(CmpdName, Strs.Result.CmpdName);
                dc = set(gv, index);
                dc.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                dc.Width = 140; 
                index = gv.Columns.Add(RetainTime, Strs.Result.RetainTime);
                dc = set(gv, index);
                index = gv.Columns.Add(HalfWidth, Strs.Result.HalfWidth);
                dc = set(gv, index);
            }


            index = gv.Columns.Add(Asymmetry, Strs.Result.Asymmetry);
            dc = set(gv, index);
            if (sst) dc.Visible = false;
            index = gv.Columns.Add(Tail, Strs.Result.Tail);
            dc = set(gv, index);
            dc.Visible = false;
            index = gv.Columns.Add(Capacity, Strs.Result.Capacity);
            dc = set(gv, index);
            if (sst) dc.Visible = false;
            index = gv.Columns.Add(Efficiency, Strs.Result.Efficiency);
            // Efficiency is the one column given 65 instead of the default 60.
            dc = set(gv, index,65);
            if (sst) dc.Visible = false; 
            index = gv.Columns.Add(Eff_ColL, Strs.Result.Eff_ColL);
            dc = set(gv, index);
            if (sst) dc.Visible = false;
            index = gv.Columns.Add(Resolution, Strs.Result.Resolution);
            dc = set(gv, index);
            if (sst) dc.Visible = false;

            if (sst)
            {
                index = gv.Columns.Add(HETP, Strs.Result.HETP);
                dc = set(gv, index);
                dc.Visible = false;
            }
        }
        /// <summary>
        /// Applies the defaults that the overloads rely on and returns the column so they can
        /// change it. Format "0.000" shows numeric cell values to three decimals, so 12.3456
        /// appears as 12.346. ReadOnly and NotSortable stop users from editing values or reordering
        /// rows by header click.
        /// </summary>
        static DataGridViewColumn set(DataGridView gv, int index)
        {
            DataGridViewColumn dc = gv.Columns[index];
            dc.Width = 60;
            dc.SortMode = DataGridViewColumnSortMode.NotSortable;
            dc.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            dc.DefaultCellStyle.Format = "0.000";
            dc.ReadOnly = true;
            return dc; 
        }
        /// <summary>
        /// Calls the two-argument set first, so the given width replaces its 60 instead of being
        /// overwritten by it.
        /// </summary>
        static DataGridViewColumn set(DataGridView gv, int index,int width)
        {
            DataGridViewColumn dc = set(gv, index);
            dc.Width = width;
            return dc;
        }
    }
}
