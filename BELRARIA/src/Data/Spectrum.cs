/*
 * Keeps one scan as an ordered list of (wave, value) points with a running minimum and maximum,
 * and builds derived data from it: peak and valley points, a screen-space copy for drawing, a
 * binary form and printed report sections. AddDot and Reset keep MinV and MaxV in step with the
 * list, and GetPks uses that range to set its tolerance. WritePlay remaps the points only when the
 * frame, the logical view or the visible index range has changed since its last run. Printing can
 * resume: docuBegin zeroes the counters, and docuPage and IcPrint return false mid-way while
 * leaving item, i_prt and ic_aux set, so the next call continues from the same entry.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using BELRARIA.Display;
using BELRARIA.Account;
using HardCtrl;
using BELRARIA.Report;
using BELRARIA.Common;

namespace BELRARIA.Data
{
    public class Spectrum
    {
        public Ctrl detector;
        public IDetector iDetector { get { return detector as IDetector; } }
        public SignalUnit sigUnit = SignalUnit.mAu;  
        public Bitmap bmpInsConfig = null;

        /// <summary>
        /// These start at opposite extremes so the first AddDot sets both to its value. With no
        /// points, MinV stays greater than MaxV.
        /// </summary>
        public float MinV = float.MaxValue;
        public float MaxV = float.MinValue;
        public PointF[] play;
        private DisLg jstDisLg;
        private Rectangle jstFrmRC;
        private int jstBegN, jstEndN;


        public int item;
        public int i_prt;
        public int part;
        public int r;
        public int ic_aux = 0;
        private string strEx = null;
        private bool ic_graph1;

        public ScanDis dis = null;
        public int pgNum = 0;
           
        /// <summary>
        /// Holds the points in insertion order as boxed PointF, with the wave as X and the value as
        /// Y.
        /// </summary>
        private ArrayList vs = new ArrayList();
        public int DotsNum { get { return vs.Count; } }
        public string name = "";
        public float time = 0;
        public string analyst = "";
        public string SampleId = "";
        public string CreateDT = "";
        public string icFile = "";

        public InsConfig ic = new InsConfig();
        public string fullName = "";
        public Color color = Color.Blue;

        public Spectrum()
        {
            Reset();
        }

        public void Reset()
        {
            vs.Clear(); MinV = float.MaxValue; MaxV = float.MinValue;
        }

        public void AddDot(float wave, float value)
        {
            vs.Add(new PointF(wave, value));           
            MinV = Math.Min(MinV, value); 
            MaxV = Math.Max(MaxV, value);
        }

        /// <summary>
        /// Reads only the first and last point and returns their X values ordered as (smaller,
        /// larger). When the list is empty it returns a NaN pair.
        /// </summary>
        public PointF X
        {
            get
            {
                if (vs.Count == 0) return new PointF(float.NaN, float.NaN);
                float X1 = ((PointF)vs[0]).X;
                float X2 = ((PointF)vs[vs.Count - 1]).X;

                return new PointF(Math.Min(X1, X2), Math.Max(X1, X2));
            }
        }

        public PointF[] pkus = new PointF[0];
        public PointF[] pkds = new PointF[0];
        private ArrayList al = new ArrayList();
        /// <summary>
        /// The tolerance itv is one two-hundredth of the value span; for example, MinV 0 and MaxV
        /// 50 give 0.25. Each point that passes isGeneralP joins the current run in al. A run ends
        /// when the next qualifying point has a different value or is not the index right after the
        /// previous one, and the middle entry (al.Count / 2) of each run is added to pkus. Valleys
        /// repeat the same steps with isGeneralN and pkds.
        /// </summary>
        public void GetPks()
        {
            pkus = new PointF[0];
            pkds = new PointF[0];

            float itv = (MaxV - MinV) / 200;
            // With fewer than 10 points, or a span of 0.02 or less, both arrays are left empty.
            if (vs.Count < 10 || float.IsNaN(itv) || itv <= 0.0001) return;

            //峰顶由若干个本身连续（不一定是数学上的连续，可以等值）且邻着的数据点组成      

            al.Clear();
            int last = -1;
            for (int i = 0; i < vs.Count; i++)
                if (isGeneralP(i, itv))
                {                    
                    PointF pt = (PointF)vs[i];
                    // Example: if qualifying indices 5, 6 and 7 all have value 3.0, they form one
                    // run reported by index 6. Qualifying indices 5 and 8 form separate runs.
                    bool adj = last == i - 1;
                    last = i;
                    if (al.Count != 0)
                    {
                        float f = ((PointF)al[0]).Y;
                        if (pt.Y != f || !adj)
                        {
                            g.Append<PointF>(ref pkus, (PointF)al[al.Count / 2]);

                            al.Clear();
                        }
                    }

                    al.Add(pt);                    
                }

            // The last run is still in al after the loop, so it is flushed here.
            g.Append<PointF>(ref pkus, (PointF)al[al.Count / 2]);
            al.Clear();

            //谷底

            last = -1;
            for (int i = 0; i < vs.Count; i++)
                if (isGeneralN(i, itv))
                {
                    PointF pt = (PointF)vs[i];
                    bool adj = last == i - 1;
                    last = i;
                    if (al.Count != 0)
                    {
                        float f = ((PointF)al[0]).Y;
                        if (pt.Y != f || !adj)
                        {
                            g.Append<PointF>(ref pkds, (PointF)al[al.Count / 2]);

                            al.Clear();
                        }
                    }

                    al.Add(pt);                    
                }

            g.Append<PointF>(ref pkds, (PointF)al[al.Count / 2]);
            al.Clear();
        }

        /// <summary>
        /// Walks outward one step per side at a time. The point fails as soon as any neighbour
        /// still being checked is higher. A side is done once a neighbour falls more than itv below
        /// the point, or once the walk passes the list edge. Example with itv 0.25 and a value of
        /// 10.0: the left neighbours 9.9 then 9.6 finish the left side, and the right neighbours
        /// 10.0 (equal is allowed) then 9.7 finish the right side.
        /// </summary>
        private bool isGeneralP(int dotNo, float itv)
        {
            int count = vs.Count;
            float TheY = RetY(dotNo);
            int i_l, i_r;
            bool b1 = false, b2 = false;

            for (int n = 1; n < count; n++)
            {
                i_l = dotNo - n;
                i_r = dotNo + n;

                if (i_l < 0) b1 = true;
                else if (!b1 && i_l < count)
                {
                    if (RetY(i_l) > TheY) return false;
                    if (RetY(i_l) < TheY - itv) b1 = true;
                }

                if (i_r >= count) b2 = true;
                else if (!b2 && 0 <= i_r)
                {
                    if (RetY(i_r) > TheY) return false;
                    if (RetY(i_r) < TheY - itv) b2 = true;
                }

                if (b1 && b2) return true;
            }

            return false;
        }

        /// <summary>
        /// Mirror of isGeneralP for valleys: it fails on any lower neighbour, and a side is done
        /// once a neighbour rises more than itv above the point or the walk passes an edge.
        /// </summary>
        private bool isGeneralN(int dotNo, float itv)
        {
            int count = vs.Count;
            float TheY = RetY(dotNo);
            int i_l, i_r;
            bool b1 = false, b2 = false;

            for (int n = 1; n < count; n++)
            {
                i_l = dotNo - n;
                i_r = dotNo + n;

                if (i_l < 0) b1 = true;
                else if (!b1 && i_l < count)
                {
                    if (RetY(i_l) < TheY) return false;
                    if (RetY(i_l) > TheY + itv) b1 = true;
                }

                if (i_r >= count) b2 = true;
                else if (!b2 && 0 <= i_r)
                {
                    if (RetY(i_r) < TheY) return false;
                    if (RetY(i_r) > TheY + itv) b2 = true;
                }

                if (b1 && b2) return true;
            }

            return false;
        }

        public float RetX(int dotNo)
        {
            return ((PointF)vs[dotNo]).X;
        }

        public float RetY(int dotNo)
        {
            return ((PointF)vs[dotNo]).Y;
        }

        /// <summary>
        /// play maps every point to the screen, not only the visible ones. i1 is the first index
        /// with X at or after xFrom and i2 the last with X at or before xTo (-1 if none), and they
        /// serve only to detect a change. The remap is skipped only when frmRC, the logical view
        /// and both indices all match the stored values.
        /// </summary>
        public void WritePlay(ScanDis dis)
        {
            DisLg disLg = dis.disChain.Current.Clone();
            bool b = !dis.frmRC.Equals(jstFrmRC);
            if (!b) b = !disLg.Equals(jstDisLg, true);
            

            if (vs.Count == 0)
            {
                Array.Resize<PointF>(ref play, 0);
            }
            else
            {
                int i1 = -1, i2 = -1;
                for (int i = 0; i < vs.Count; i++)
                    if (((PointF)vs[i]).X >= disLg.xFrom)
                    {
                        i1 = i;
                        break;
                    }
                for (int i = vs.Count - 1; i >= 0; i--)
                    if (((PointF)vs[i]).X <= disLg.xTo)
                    {
                        i2 = i;
                        break;
                    }

                if (!b && i1 == jstBegN && i2 == jstEndN) return;

                play = new PointF[vs.Count];

                for (int i = 0; i < vs.Count; i++)
                    play[i] = dis.lgToScr((PointF)vs[i], true);

                jstDisLg = disLg;
                jstBegN = i1;
                jstEndN = i2;
                jstFrmRC = dis.frmRC;
            }
        }

        /// <summary>
        /// The field order here must mirror Load exactly: sigUnit is stored as one byte, and the
        /// point count comes before the X/Y float pairs.
        /// </summary>
        public void Save(BinaryWriter bw)
        {
            bw.Write(name);
            bw.Write((byte)sigUnit);
            bw.Write(time);
            bw.Write(analyst);
            bw.Write(SampleId);
            bw.Write(CreateDT);
            bw.Write(icFile);
            ic.Save(bw);

            bw.Write(vs.Count);
            for (int i = 0; i < vs.Count; i++)
            {
                PointF pt = (PointF)vs[i];
                bw.Write(pt.X);
                bw.Write(pt.Y);
            }
        }

        public void Load(BinaryReader br)
        {
            name = br.ReadString();
            sigUnit = (SignalUnit)br.ReadByte();
            time = br.ReadSingle();
            analyst = br.ReadString();
            SampleId = br.ReadString();
            CreateDT = br.ReadString();
            icFile = br.ReadString();
            ic.Load(br);         

            // Reset runs before the points are re-added, so the loaded points replace the old ones
            // and AddDot rebuilds MinV and MaxV.
            Reset();
            int n = br.ReadInt32();
            for (int i = 0; i < n; i++)
            {
                float x = br.ReadSingle();
                float y = br.ReadSingle();
                AddDot(x, y);
            }
        }

        /// <summary>
        /// specDisLogic 0 appends the full range and 1 appends a clone of the current view. Any
        /// other value appends null.
        /// </summary>
        public void ini_prt_dis(Option option, DisLg current)
        {
            dis.opt = option;

            DisLg d = null;
            switch (G.rptStyle.specDisLogic)
            {
                case 0: d = dis.RetFullDisLg(); break;
                case 1: d = current.Clone(); break;
            }
            dis.disChain.Append(d);
        }

        /// <summary>
        /// In combined group mode strEx becomes a space and the bare file name, used as a suffix on
        /// section headings. Otherwise it is Strs.Common.File, a colon and the full path, and
        /// docuPage prints it as its own first line. On first use a ScanDis showing only this
        /// spectrum is created.
        /// </summary>
        public void docuBegin(bool comb, bool group, PrintEventArgs e)
        {
            r = item = i_prt = part = 0;

            if (comb && group) strEx = " " + Path.GetFileName(fullName);
            else strEx = Strs.Common.File + ": " + fullName;

            if (ic != null)
            {
                for (int i = 0; i < ic.datas.Length; i++) ic.datas[i].I = 0;
            }

            if (dis == null)
            {
                dis = new ScanDis();                              
                dis.AddSpectrum(this);
            }

            dis.dskRC = new System.Drawing.Rectangle(0, 0, G.rptStyle.gsWidth, G.rptStyle.gsHeight);
            // ic_aux starts at 1 because IcPrint draws styles 1 through Aux_MaxNum. ic_graph1 lets
            // the graph heading print once.
            ic_aux = 1;
            ic_graph1 = true;
        }

        /// <summary>
        /// Prints the sections named in iis in order. item and i_prt are fields, so after a false
        /// return the next call resumes at the same section and line, and i_prt is reset only once
        /// a section completes. In combined group mode item returns to 0 after all sections.
        /// </summary>
        public bool docuPage(bool comb_group, string[] iis, System.Drawing.Graphics g)
        {
            if (!comb_group && strEx != null)
            {
                if (!PRT._Str(strEx, 1, StringAlignment.Near)) return false;
                // Cleared once printed so a later call does not print the file line again.
                strEx = null;
            }

            for (; item < iis.Length; item++)
            {
                switch (iis[item])
                {
                    case "cbSpecGraph":
                        bool b = PRT._Graph(dis);
                        if (!b) return false;
                        break;
                    case "cbSpecIcInfo":
                    case "cbSpecIcParas":
                    case "cbSpecIcGraph":

                        bool b1 = IcPrint(iis[item], ic, g, comb_group,
                            strEx, ref i_prt, dis, icDis, ref ic_graph1, ref ic_aux);

                        if (!b1) return false;
                        
                        break;
                }

                i_prt = 0;
            }

            if (comb_group) item = 0;
            return true;
        }

        private FrameDis icDis = new FrameDis();
        /// <summary>
        /// Keeps no state of its own and works only through its parameters and ref counters. The
        /// "cbChm" and "cbSpec" prefixes are stripped so names with either prefix reach the same
        /// three cases.
        /// </summary>
        public static bool IcPrint(string str, InsConfig ic, System.Drawing.Graphics g,
            bool comb_group, string strEx, ref int i_prt, FrameDis dis, FrameDis icDis, ref bool ic_graph1, ref int ic_aux)
        {            
            if (str.StartsWith("cbChm")) str = str.Remove(0, "cbChm".Length);
            if (str.StartsWith("cbSpec")) str = str.Remove(0, "cbSpec".Length);

            switch (str)
            {
                case "IcInfo":
                    if (ic != null)
                    {
                        string s;

                        // i_prt 0 prints the heading and 1 to 8 print the eight text fields. An
                        // empty field prints nothing but still advances i_prt.
                        for (; i_prt < 9; i_prt++)
                            switch (i_prt)
                            {
                                case 0:
                                    s = "{" + Strs.InstruWin.InsConfig + " - " + Strs.InstruWin.Info + "}";
                                    if (comb_group) s += strEx;
                                    if (!PRT._Str(s, 1, StringAlignment.Near)) return false;
                                    break;
                                case 1:
                                    string o1 = ic.descript;
                                    s = o1;
                                    if (!String.IsNullOrEmpty(o1) && !PRT._Str(
                                        Strs.InstruWin.Descript, s)) return false; break;
                                case 2:
                                    string o2 = ic.column;
                                    s = o2;
                                    if (!String.IsNullOrEmpty(o2) && !PRT._Str(
                                        Strs.InstruWin.Column, s)) return false; break;
                                case 3:
                                    string o3 = ic.mobile;
                                    s = o3;
                                    if (!String.IsNullOrEmpty(o3) && !PRT._Str(
                                        Strs.InstruWin.MobilePhase, s)) return false; break;
                                case 4:
                                    string o4 = ic.flowRate;
                                    s = o4;
                                    if (!String.IsNullOrEmpty(o4) && !PRT._Str(
                                        Strs.InstruWin.Flow, s)) return false; break;
                                case 5:
                                    string o5 = ic.pressure;
                                    s = o5;
                                    if (!String.IsNullOrEmpty(o5) && !PRT._Str(
                                        Strs.InstruWin.Pressure, s)) return false; break;
                                case 6:
                                    string o6 = ic.detector;
                                    s = o6;
                                    if (!String.IsNullOrEmpty(o6) && !PRT._Str(
                                        Strs.InstruWin.Detect, s)) return false; break;
                                case 7:
                                    string o7 = ic.temperatute;
                                    s = o7;
                                    if (!String.IsNullOrEmpty(o7) && !PRT._Str(
                                        Strs.InstruWin.Temp, s)) return false; break;
                                case 8:
                                    string o8 = ic.comment;
                                    s = o8;
                                    if (!String.IsNullOrEmpty(o8) && !PRT._Str(
                                        Strs.InstruWin.Note, s)) return false; break;
                            }
                    }
                    break;
                case "IcParas":
                    if (ic != null)
                    {
                        RptStyle o = G.rptStyle;
                        // i_prt 0 prints the heading and i_prt k prints datas[k - 1], so the loop
                        // runs one step past the last index of datas.
                        for (; i_prt < 1 + ic.datas.Length; i_prt++)
                            if (i_prt == 0)
                            {
                                string s = "{" + Strs.InstruWin.InsConfig + " - " + Strs.ChmGnlWin.Paras + "}";
                                if (comb_group) s += strEx;
                                if (!PRT._Str(s, 1, StringAlignment.Near)) return false;
                            }
                            else if (!ic.datas[i_prt - 1].Print(g, PRT.vMode, PRT.HEIGHT,
                                o.itemFont, o.valueFont, o.itemColor, o.valueColor, ref PRT.CurY)) return false;
                    }
                    break;
                case "IcGraph":
                    if (ic != null)
                    {
                        // Only items implementing IInsConfigAuxDis are drawn. Each is drawn once
                        // per style from ic_aux to Aux_MaxNum on a fixed 500 by 300 surface, using
                        // options cloned from dis, and ic_aux goes back to 1 before the next item.
                        for (; i_prt < ic.datas.Length; i_prt++)
                            if (ic.datas[i_prt] is IInsConfigAuxDis)
                            {
                                if (ic_graph1)
                                {
                                    string s = "{" + Strs.InstruWin.InsConfig + " - " + Strs.OptionDlg.Graph + "}";
                                    if (!PRT._Str(s, 1, StringAlignment.Near)) return false;
                                    ic_graph1 = false;
                                }

                                icDis.dskRC = new Rectangle(0, 0, 500, 300);
                                icDis.opt = dis.opt.Clone();

                                icDis.InsConfigAuxDis = ic.datas[i_prt] as IInsConfigAuxDis;
                                for (; ic_aux <= icDis.InsConfigAuxDis.Aux_MaxNum; ic_aux++)
                                {
                                    icDis.InsConfigAuxStyle = ic_aux;
                                    if (!PRT._Graph(icDis)) return false;
                                }
                                ic_aux = 1;
                            }
                    }
                    break;
            }         

            return true;
        }
    }
}
