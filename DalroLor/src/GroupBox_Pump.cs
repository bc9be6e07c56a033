/*
 * Holds the pump settings, the gradient table and a set of display flags for one pump-management
 * page, and copies, resets, stores and prints them. DefaultData, LoadFrom, Save and Load each call
 * the base-class version first and then handle the pump sets, the gradient object grdt and the
 * flags, so the base data always comes first in the binary stream. The auxiliary-line interface
 * members pass straight through to grdt. Print emits a header, one line per pump set, the solvent
 * list and the gradient table in that order, and returns false as soon as a Prt call returns
 * false. PumpDataTJ0 differs only by turning on two control flags.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using HardCtrl;
using log4net;
using System.Reflection;

namespace DalroLor
{
    /// <summary>
    /// 泵管理的基本采集数据
    /// </summary>
    public class PumpData : CtrlData, IInsConfigAuxDis
    {
        #region 采集数据
        /// <summary>
        /// 设置参数属性
        /// </summary>
        public PmpSet[] pmpSets = new PmpSet[0];

        /// <summary>
        /// 梯度数据
        /// </summary>
        public GradientData grdt = new GradientData();

        /// <summary>
        /// 初始化默认
        /// </summary>
        public override void DefaultData()
        {
            // Any exception is logged with its message and stack trace and then thrown again, so
            // callers still see the failure.
            try
            { 
                base.DefaultData();
                insWinWidth=500;
                // Resets each existing pump set in place; the array length is left unchanged.
                for (int i = 0; i < pmpSets.Length; i++) pmpSets[i].DefaultData();
                grdt.DefaultData();

                shSolvName = shSolvVolumn = shSolvFlow = shValve = shPumpPress = shPumpMinMax = false;
                // After this second chain, all six display flags are true.
                shPumpMinMax = shPumpPress = shValve = shSolvFlow = shSolvVolumn = shSolvName = true;
                pressUnit = 1;
                opeEnd = 0;

                shPumpFlow = true;
                shPumpStatus = true;
            }
            catch (Exception ex)
            {
                log.Error(ex.Message); log.Error(ex.StackTrace);
                throw ex;
            }
        }

        /// <summary>
        /// 从传入值中获取
        /// </summary>
        /// <param name="obj">传入值</param>
        /// <returns>成功与否</returns>
        public override bool LoadFrom(object obj)
        {
            try
            {
                // Returns false when the base class rejects the source, before any pump field is
                // touched.
                if (base.LoadFrom(obj) == false) return false;

                PumpData newObj = obj as PumpData;

                // Resizing to the source's length keeps existing entries and leaves any new slots
                // null; the loop creates a PmpSet for those slots and then copies each set's
                // fields, so existing PmpSet objects are reused.
                Array.Resize<PmpSet>(ref this.pmpSets, newObj.pmpSets.Length);
                for (int i = 0; i < this.pmpSets.Length; i++)
                {
                    if(this.pmpSets[i]==null)  this.pmpSets[i] = new PmpSet();
                    this.pmpSets[i].LoadFrom(newObj.pmpSets[i]);
                }
                grdt.LoadFrom(newObj.grdt);

                // The three shCtrl flags are not copied here, nor written by Save or read by Load,
                // so they keep the values the constructor gave them.
                shSolvName=newObj.shSolvName;
                shSolvVolumn=newObj.shSolvVolumn;
                shSolvFlow=newObj.shSolvFlow;
                shValve=newObj.shValve;
                shPumpPress=newObj.shPumpPress;
                shPumpMinMax=newObj.shPumpMinMax;
                pressUnit = newObj.pressUnit;
                shPumpFlow = newObj.shPumpFlow;
                shPumpStatus = newObj.shPumpStatus;
                opeEnd = newObj.opeEnd;

                return true;
            }
            catch (Exception ex)
            {
                log.Error(ex.Message); log.Error(ex.StackTrace);
                throw ex;
            }
        }

        /// <summary>
        /// 保存数据
        /// </summary>
        /// <param name="bw">二进制指针</param>
        public override void Save(System.IO.BinaryWriter bw)
        {
            try
            {
                // The order written here is the file format: Load must read the same items, with
                // the same types, in the same order, or every later value shifts.
                base.Save(bw);

                // The count goes first as an Int32 so Load knows how many PmpSet records follow.
                bw.Write(pmpSets.Length);
                for (int i = 0; i < pmpSets.Length; i++) pmpSets[i].Save(bw);
                grdt.Save(bw);

                bw.Write(shSolvName);
                bw.Write(shSolvVolumn);
                bw.Write(shSolvFlow);
                bw.Write(shValve);
                bw.Write(shPumpPress);
                bw.Write(shPumpMinMax);
                // pressUnit and opeEnd are bytes and take one byte each in the stream.
                bw.Write(pressUnit);
                bw.Write(shPumpFlow);
                bw.Write(shPumpStatus);
                bw.Write(opeEnd);
             }
            catch (Exception ex)
            {
                log.Error(ex.Message); log.Error(ex.StackTrace);
                throw ex;
            }
        }

        /// <summary>
        /// 读取数据
        /// </summary>
        /// <param name="br">二进制指针</param>
        public override void Load(System.IO.BinaryReader br)
        {
            try
            {
                base.Load(br);

                // Reads the Int32 count written by Save; a stored 3, for example, resizes the
                // array to three slots, and any null slot gets a new PmpSet before it is loaded.
                Array.Resize<PmpSet>(ref this.pmpSets, br.ReadInt32());
                for (int i = 0; i < this.pmpSets.Length; i++)
                {
                    if (this.pmpSets[i] == null) this.pmpSets[i] = new PmpSet();
                    this.pmpSets[i].Load(br);
                }

                grdt.Load(br);

                shSolvName = br.ReadBoolean();
                shSolvVolumn = br.ReadBoolean();
                shSolvFlow = br.ReadBoolean();
                shValve = br.ReadBoolean();
                shPumpPress = br.ReadBoolean();
                shPumpMinMax = br.ReadBoolean();
                pressUnit = br.ReadByte();
                shPumpFlow = br.ReadBoolean();
                shPumpStatus = br.ReadBoolean();
                opeEnd = br.ReadByte();
            }
            catch (Exception ex)
            {
                log.Error(ex.Message); log.Error(ex.StackTrace);
                throw ex;
            }
        }
        #endregion 采集数据

        #region 辅助线
        /// <summary>
        /// 辅助线: 最大辅助数
        /// </summary>
        int IInsConfigAuxDis.Aux_MaxNum { get { return grdt.Aux_MaxNum; } }

        /// <summary>
        /// 辅助线: 画辅助线
        /// </summary>
        /// <param name="dis">绘图对象</param>
        void HardCtrl.IInsConfigAuxDis.AuxDraw(frameDis dis)
        {
            // Auxiliary-line drawing and preparation are handled entirely by the gradient data.
            grdt.AuxDraw(dis);
        }
        /// <summary>
        /// 辅助线: 准备描绘的点(数据点的连线)
        /// </summary>
        /// <param name="dis">绘图对象</param>
        void HardCtrl.IInsConfigAuxDis.AuxPrepare(frameDis dis)
        {
            grdt.AuxPrepare(dis);
        }
        #endregion 辅助线

        #region 打印数据项
        /// <summary>
        /// 打印
        /// </summary>
        /// <param name="g">绘图对象</param>
        /// <param name="vMode">纵向打印</param>
        /// <param name="HEIGHT">网格高度</param>
        /// <param name="ftItem">字体(项)</param>
        /// <param name="ftValue">字体(值)</param>
        /// <param name="clrItem">颜色(项目)</param>
        /// <param name="clrValue">颜色(数值)</param>
        /// <param name="CurY">打印的光标点</param>
        /// <returns>是否已经全部打印</returns>
        override public bool Print(System.Drawing.Graphics g, bool vMode, int HEIGHT, System.Drawing.Font ftItem, System.Drawing.Font ftValue, System.Drawing.Color clrItem, System.Drawing.Color clrValue, ref float CurY)
        {
            if (I == 0 && !Prt.StrLine(g, vMode, HEIGHT, "<" + strs.Pump + ">", "", ftItem, ftValue, clrItem, clrValue, 3, ref CurY)) return false;

            int h = pmpSets.Length;
            for (; I < h; I++)
                if (!Prt.StrLine(g, vMode, HEIGHT, pmpSets[I].name + ":", pmpSets[I].ToString(this.pressUnit), ftItem, ftValue, clrItem, clrValue, 0, ref CurY)) return false;
            for (; I < h + 2; I++) switch (I-h)
            {
                case 0:
                    string[] ns = null; Color[] clrs = null;
                        // Fills the solvent names and their colours, which are passed together to
                        // Prt.StrLine.
                        grdt.GetNamesColors(ref ns, ref clrs);
                        if (!Prt.StrLine(g, vMode, HEIGHT, strs.Solvent+"["+grdt.SolvNum+"]:", ns, ftItem, ftValue, clrItem, clrValue, clrs, 0, ref CurY)) return false;
                    break;
                case 1:
                    GvHeaders gv = grdt.Get();
                    // Builds the row array on demand so its length can be read in the loop below.
                    if (this.grdt.grs == null) grdt.Reorganize();
                    // Like I, r is not reset when the loop starts, so the table continues from the
                    // row where an earlier call stopped.
                    for (int i = this.grdt.grs.Length, ik = grdt.SolvNum; r < i; r++)
                    {
                        GrdtRow gr = grdt.grs[r];
                        int x = 0;
                        // Each row is laid out as number, time, one column per solvent and then
                        // flow; the first row shows strs.Init in place of a time.
                        gv.values[x++] = (r + 1).ToString();    // 序号
                        gv.values[x++] = r == 0 ? strs.Init : gr.time.ToString("0.00");
                        // Solvent columns are taken in the order given by SolvNo(k).N, not by the
                        // raw index k.
                        for (int k = 0; k < ik; k++) gv.values[x++] = gr.solvs[grdt.SolvNo(k).N].ToString("0.00");
                        gv.values[x++] = gr.flow.ToString("0.000");
                        // The first flag is true for the first row or when CurY is at most 6, the
                        // second only for the last row; with 5 rows, that is only r = 4.
                        if (!Prt.GvLine(g, vMode, 12, HEIGHT, gv, ftItem, ftValue, (r == 0 || CurY <= 6), (r >= i - 1), ref CurY)) return false;
                    }
                    // Once the whole table has printed, r goes back to 0 so a later print starts
                    // from the first row.
                    r = 0;
                    break;
            }
            // Reached only after every item up to and including the gradient table has printed.
            return true;

        }
        #endregion 打印数据项

        public bool shSolvName;
        public bool shSolvVolumn;
        public bool shSolvFlow;
        public bool shValve;
        public bool shPumpPress;
        public bool shPumpMinMax;
        public byte pressUnit;
        public byte opeEnd;
        public bool shPumpFlow;
        public bool shPumpStatus;

        /// <summary>
        /// These three flags default to false; PumpDataTJ0 turns on the wash-set and gradient
        /// flags.
        /// </summary>
        public bool shCtrlWashSet = false;
        public bool shCtrlCorrect = false;
        public bool shCtrlGradient = false;

        public PumpData() : base() { }

        private static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private static DalroLorStrs strs = new DalroLorStrs();
    }

    /// <summary>
    /// 泵管理的基本采集数据: -推荐条件
    /// </summary>
    public class PumpDataTJ0 : PumpData
    {
        /// <summary>
        /// 初始化默认
        /// </summary>
        public PumpDataTJ0() : base()
        {
            this.shCtrlWashSet = true;
            this.shCtrlGradient = true;
        }
    }
 }
