/*
 * Holds a gradient program: four SolvRow solvent slots and a timetable of GrdtRow rows, each with
 * a time, a percentage per slot and a flow, plus binary save/load and copy from another instance.
 * Reorganize builds grs, a sorted and filtered copy of grdts, together with Aux_xTo. AuxPrepare
 * builds grs if it is still null and sets the axis ranges on a frameDis. AuxDraw then reads grs to
 * paint either stacked percentage bands or flow lines, followed by a legend. AuxPrepare has to run
 * before AuxDraw, because AuxDraw reads grs without checking for null. The static cut routine
 * clips polylines to the visible time range for both drawing modes.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Collections;

using HardCtrl;

namespace DalroLor
{
  public class GradientData
  {
    /// <summary>
    /// Shared source of the localized Time, Flow and Gradient captions used in headers and axis
    /// titles.
    /// </summary>
    private static DalroLorStrs strs = new DalroLorStrs();

    /// <summary>
    /// The slot count also sizes GrdtRow.solvs, so slot index j in solvs matches percentage index j
    /// in every row.
    /// </summary>
    public const int WholeSolvNum = 4;
    public SolvRow[] solvs = new SolvRow[WholeSolvNum];

    /// <summary>
    /// grdts holds the rows as edited or loaded; grs is the drawable copy built by Reorganize and
    /// stays null until then.
    /// </summary>
    public GrdtRow[] grdts = new GrdtRow[0];
    public GrdtRow[] grs;

    public float[] percents = new float[] {25, 20, 30, 15};

    /// <summary>
    /// Right end of the time axis, computed by Reorganize and never zero.
    /// </summary>
    private float Aux_xTo;
    public void Reorganize()
    {
      // Resizing to zero also turns a null grs into an empty array.
      Array.Resize<GrdtRow>(ref grs, 0);
      for (int i = 0; i < grdts.Length; i++)
      {
        GrdtRow gr = grdts[i];
        // A row is kept only if IsValid(1) holds and no row with the same time is already in grs,
        // so for duplicate times the earliest row in grdts wins.
        if (gr.IsValid(1) && !contains(grs, gr.time))  g.Append<GrdtRow>(ref grs, gr);
      }
      Array.Sort<GrdtRow>(grs);
      // The axis ends 10% past the last time: a last row at 20 min gives 22; no rows, or a last
      // time of 0, falls back to 1.
      float xTo = grs.Length != 0 ? grs[grs.Length - 1].time * 1.1f : 1f;
      Aux_xTo = xTo == 0 ? 1f : xTo;
    }
    /// <summary>
    /// Times are matched by exact float equality.
    /// </summary>
    private bool contains(GrdtRow[] grs, float time)
    {
      for (int i = 0; i < grs.Length; i++) if (grs[i].time == time) return true;
      return false;
    }

    /// <summary>
    /// Both arrays are resized to the number of used slots and filled in use order, so entry i
    /// matches SolvNo(i).
    /// </summary>
    public void GetNamesColors(ref string[] names, ref Color[] colors)
    {
      int num = SolvNum;
      Array.Resize<string>(ref names, num);
      Array.Resize<Color>(ref colors, num);
      for (int i = 0; i < num; i++)
      {
        SolvRow ce = SolvNo(i);
        names[i] = ce.name;
        colors[i] = ce.color;
      }
    }

    public GradientData()
    {
      DefaultData();
    }

    /// <summary>
    /// Creates any missing slot objects, which happens on the first call from the constructor, then
    /// resets every slot and clears the timetable; grs is left untouched.
    /// </summary>
    public void DefaultData()
    {
      for (int i = 0; i < solvs.Length; i++)
      {
        if (solvs[i] == null)
        {
          solvs[i] = new SolvRow(i);
        }
        SolvRow ce = solvs[i];
        // Only the first two slots are in use by default.
        ce.use = (i == 0 || i == 1);
        ce.name = (i + 1).ToString();
        ce.color = i == 0 ? Color.Pink : (i == 1 ? Color.Yellow : (i == 2 ? Color.LightBlue : Color.LightGreen));
        ce.total = 500;
        ce.uVolumn = "mL";
        ce.uFlow = "mL/min";
        ce.current = ce.total;
        ce.flow = 0;
      }
      Array.Resize<GrdtRow>(ref grdts, 0);
    }

    /// <summary>
    /// obj must be a GradientData, since grc is dereferenced without a check; rows are deep-copied
    /// because GrdtRow.LoadFrom clones the percentage array.
    /// </summary>
    public void LoadFrom(object obj)
    {
      GradientData grc = obj as GradientData;
      for (int i = 0; i < WholeSolvNum; i++) solvs[i].LoadFrom(grc.solvs[i]);
      Array.Resize<GrdtRow>(ref grdts, grc.grdts.Length);
      for (int i = 0; i < grdts.Length; i++)
      {
        if (grdts[i] == null) grdts[i] = new GrdtRow();
        grdts[i].LoadFrom(grc.grdts[i]);
      }
    }
    /// <summary>
    /// Layout: slot count, each slot's settings, then row count and each row; slot current and flow
    /// are not written.
    /// </summary>
    public void Save(BinaryWriter bw)
    {
      bw.Write(solvs.Length);
      for (int i = 0; i < solvs.Length; i++) solvs[i].Save(bw);
      bw.Write(grdts.Length);
      for (int i = 0; i < grdts.Length; i++) grdts[i].Save(bw);
    }
    public void Load(BinaryReader br)
    {
      // Every stored slot is read so the stream stays aligned, but slots beyond solvs.Length are
      // dropped.
      int solvNum = br.ReadInt32();
      for (int i = 0; i < solvNum; i++)
      {
        SolvRow ce = new SolvRow(i);
        ce.Load(br);
        // The temporary SolvRow keeps its constructor values for current (300) and flow (2.5),
        // because Load does not read them, and LoadFrom copies those values into the slot.
        if (i < solvs.Length) solvs[i].LoadFrom(ce);
      }
      // Existing row objects are reused; a new GrdtRow is created only for null entries after the
      // array grows.
      Array.Resize<GrdtRow>(ref grdts, br.ReadInt32());
      for (int i = 0; i < grdts.Length; i++)
      {
        if (grdts[i] == null) grdts[i] = new GrdtRow();
        grdts[i].Load(br);
      }
    }

    //--------------------------------------------------------------
    public GvHeaders Get()
    {
      GvHeaders gvhs = new GvHeaders(null, 10000, 0);
      gvhs.ColumnHeadersHeight = 35;

      DataGridViewColumn dgvc;
      dgvc = new DataGridViewColumn();
      dgvc.Width = 30;
      gvhs.alColumns.Add(dgvc);
      dgvc = new DataGridViewColumn();
      dgvc.HeaderText = strs.Time + "\n[min]";
      dgvc.Width = 70;
      gvhs.alColumns.Add(dgvc);
      for (int i = SolvNum, j = 0; j < i; j++)
      {
        dgvc = new DataGridViewColumn();
        dgvc.HeaderText = SolvNo(j).name; 
        dgvc.Width = 70;
        gvhs.alColumns.Add(dgvc);
      }
      dgvc = new DataGridViewColumn();
      dgvc.HeaderText = strs.Flow + "\n[mL/min]"; 
      dgvc.Width = 70;
      gvhs.alColumns.Add(dgvc);

      gvhs.values = new object[gvhs.alColumns.Count];

      return gvhs;
    }

    /// <summary>
    /// Number of slots with use set, from 0 to WholeSolvNum.
    /// </summary>
    public int SolvNum
    {
      get
      {
        int n = 0;
        for (int i = 0; i < solvs.Length; i++) if (solvs[i].use) n ++;
        return n;
      }
    }

    /// <summary>
    /// Maps the n-th used slot to its SolvRow: with use = {false, true, false, true}, SolvNo(0) is
    /// slot 1, SolvNo(1) is slot 3 and SolvNo(2) is null.
    /// </summary>
    public SolvRow SolvNo(int n)
    {
      int num = 0;
      for (int i = 0; i < solvs.Length; i++) if (solvs[i].use)
        {
          if (num == n) return solvs[i];
          num++;
          
        }
      return null;
    }

    public void AuxPrepare(frameDis dis)
    {
      // grs is rebuilt only while it is null, so later edits to grdts do not show here until
      // Reorganize is called again.
      if (grs == null) Reorganize();
      dis.disLg.xFrom = 0;
      dis.disLg.xTo = Aux_xTo;
      // The Y range is collapsed and Z starts at 0; the plot uses only the time axis and the Z
      // axis.
      dis.disLg.yTo = dis.disLg.yFrom;
      dis.disLg.zFrom = 0;
      dis.insStyle = InsStyle.LC;
      if (dis.InsConfigAuxStyle == 1)//Grdt
      {
        dis.txtZ = strs.Gradient;
        dis.unitZ = "[%]";
        dis.disLg.zTo = 110;
        // The Z top is 110 unless a row's stacked sum over used slots is larger; a row summing to
        // 120 sets zTo to 120.
        if (grs.Length > 1)
        {
          float max = 0;
          for (int i = 0; i < grs.Length; i++)
          {
            GrdtRow gr = grs[i];
            float s = 0;
            for (int j = 0; j < solvs.Length; j++) if (solvs[j].use) s += gr.solvs[j];
            max = Math.Max(max, s);
          }
          if (max > 110) dis.disLg.zTo = max;
        }
      }
      if (dis.InsConfigAuxStyle == 2)//Flow
      {
        dis.txtZ = strs.Flow;
        dis.unitZ = "[mL/min]";
        float max = float.MinValue;
        for (int i = 0; i < grs.Length; i++) max = Math.Max(max, grs[i].flow);
        // The highest flow gets 10% headroom; with no rows or no positive flow the top is 10.
        if (max > 0) max *= 1.1f; else max = 10;
        dis.disLg.zTo = max;
      }
    }
    /// <summary>
    /// Draws nothing when the Z span is zero; the legend is also skipped when the gradient mode
    /// returns early.
    /// </summary>
    public void AuxDraw(frameDis dis)
    {
      if (dis.disLg.Z == 0) return;
      if (dis.InsConfigAuxStyle == 1)//Grdt
      {
        if (grs.Length <= 1) return;

        int[] cxs = new int[0];
        for (int i = 0; i < solvs.Length; i++) if (solvs[i].use) g.Append<int>(ref cxs, i);
        if (cxs.Length == 0) return;

        float[] zs = new float[grs.Length];
        // zs carries each row's running total, so each band is drawn on top of the bands already
        // drawn.
        for (int i = 0; i < zs.Length; i++) zs[i] = 0;

        PointF pt = new PointF();
        // The first lower edge is the zero baseline at each row time.
        PointF[] pts0 = new PointF[grs.Length];
        for (int i = 0; i < grs.Length; i++)
        {
          pt.X = grs[i].time;
          pt.Y = 0;
          pts0[i] = pt;
        }
        pts0 = cut(dis, pts0);
        for (int i = 0; i < pts0.Length; i++) pts0[i] = dis.lgToScr2(pts0[i], false);

        PointF[] pts1 = null;
        // Slots are stacked from the last used one to the first: with slots 0 and 1 at 60% and
        // 40%, slot 1 fills 0–40 and slot 0 fills 40–100.
        for (int j = cxs.Length - 1; j >= 0; j--)
        {
          int cx = cxs[j];
          Array.Resize<PointF>(ref pts1, 0);
          for (int i = 0; i < grs.Length; i++)
          {
            GrdtRow gr = grs[i];
            zs[i] += gr.solvs[cx];
            pt.X = gr.time;  pt.Y = zs[i];
            g.Append<PointF>(ref pts1, pt);
          }
          pts1 = cut(dis, pts1);
          for (int i = 0; i < pts1.Length; i++) pts1[i] = dis.lgToScr(pts1[i], false);

          dis.sb.Color = solvs[cx].color;
          ShowSolv(dis, pts1, pts0);
          // This band's upper edge becomes the next band's lower edge; both come from the same
          // times, so cut gives them the same length.
          pts0 = pts1;
        }
      }

      else if (dis.InsConfigAuxStyle == 2)//Flow
      {
        // A black line shows the total flow; each used slot's share is then drawn in its own
        // color.
        PointF[] pts = new PointF[grs.Length];
        if (pts.Length <= 1) return;
        for (int i = 0; i < pts.Length; i++)
        {
          pts[i].X = grs[i].time;
          pts[i].Y = grs[i].flow;
        }
        pts = cut(dis, pts);
        for (int i = 0; i < pts.Length; i++) pts[i] = dis.lgToScr2(pts[i], false);
        dis.pen.Color = Color.Black;
        if (pts.Length >= 2) dis.g.DrawLines(dis.pen, pts);

        for (int i = 0; i < SolvNum; i++)
        {
          SolvRow ce = SolvNo(i);
          // Per-slot flow points are cached on SolvRow and filled only while flows is null, so
          // they are not recomputed when grs changes.
          if (ce.flows == null) cf_temp();
          pts = (PointF[])ce.flows.Clone();
          pts = cut(dis, pts);
          for (int j = 0; j < pts.Length; j++) pts[j] = dis.lgToScr2(pts[j], false);
          dis.pen.Color = ce.color;
          if (pts.Length >= 2) dis.g.DrawLines(dis.pen, pts);
        }
      }

      //画图例文本
      float x = dis.frmRC.Left;
      // The legend sits 13 px above the frame: each used slot's name, then a 20×10 color swatch,
      // from left to right.
      float y = dis.frmRC.Top - 13;
      float width = 20;
      SolidBrush sb = new SolidBrush(Color.Black);
      for (int i = 0; i < SolvNum; i++)
      {
        SolvRow ce = SolvNo(i);
        SizeF sf = dis.g.MeasureString(ce.name, LocalDis.font);
        dis.g.DrawString(ce.name, LocalDis.font, Brushes.Black, x, y - 2);
        x += sf.Width + 2;
        RectangleF rcf = new RectangleF(x, y, width, 10);
        sb.Color = ce.color;
        dis.g.FillRectangle(sb, rcf);
        x += width + 6;
      }
    }

    /// <summary>
    /// Fills flows for every used slot with the row flow times the slot percentage / 100; 2 mL/min
    /// at 30% gives 0.6. ce.N indexes the row array, because the slot index can differ from the
    /// use-order index.
    /// </summary>
    private void cf_temp()//temp
    {
      for (int i = 0; i < SolvNum; i++)
      {
        SolvRow ce = SolvNo(i);
        if (ce == null || !ce.use) continue;
        Array.Resize<PointF>(ref ce.flows, grs.Length);
        for (int j = 0; j < grs.Length; j ++)
        {
          ce.flows[j].X = grs[j].time;
          ce.flows[j].Y = grs[j].flow * grs[j].solvs[ce.N] / 100;
        }
      }
    }

    /// <summary>
    /// Static scratch list reused by every cut call; its contents are copied into the returned
    /// array.
    /// </summary>
    private static ArrayList alCut = new ArrayList();
    /// <summary>
    /// Clips a polyline sorted by X to [xFrom, xTo]; pts needs at least one point. When no cut is
    /// needed the input array itself is returned, and a polyline lying wholly outside gives an
    /// empty array.
    /// </summary>
    public static PointF[] cut(frameDis dis, PointF[] pts)
    {
      DisLg disLg = dis.disLg;
      bool cutLeft = pts[0].X < disLg.xFrom;
      bool cutRight = pts[pts.Length - 1].X > disLg.xTo;
      if (!cutLeft && !cutRight) return pts;
      if (pts[pts.Length - 1].X <= disLg.xFrom || pts[0].X >= disLg.xTo) return new PointF[0];
      int left = 0;
      int right = 0;
      float yLeft = 0;
      float yRight = 0;
      if (cutLeft)
      {
        left = 0;
        for (; left < pts.Length; left++)
        {
          PointF pt = pts[left];
          if (pt.X < disLg.xFrom) continue;
          // Points left of xFrom are skipped; the first point inside, together with the point
          // before it, gives Y at xFrom through g.yFromX. For (0,0),(10,10) cut to [2,8], left
          // ends at 1.
          yLeft = g.yFromX(pt, pts[left-1], disLg.xFrom);
          break;
        }
      }
      if (cutRight)
      {
        right = pts.Length - 1;

        for (; right >= 0; right --)
        {
          PointF pt = pts[right];
          if (pt.X > disLg.xTo) continue;
          // Mirrors the left side from the end: for the same example right ends at 0, so no
          // original point lies between the two boundary points and the result is just
          // (2,yLeft),(8,yRight).
          yRight = g.yFromX(pt, pts[right+1], disLg.xTo);
          break;
        }
      }
      alCut.Clear();
      int s = cutLeft ? left : 0;
      int to = cutRight ? right : pts.Length - 1;
      if (cutLeft) alCut.Add(new PointF(disLg.xFrom, yLeft));
      for (int i = s; i <= to; i++) alCut.Add(pts[i]);
      if (cutRight) alCut.Add(new PointF(disLg.xTo, yRight));
      return (PointF[])alCut.ToArray(typeof(PointF));
    }
    /// <summary>
    /// Forms a closed polygon from the upper edge forward, then the lower edge reversed, and fills
    /// it with dis.sb; the two edges must have equal length.
    /// </summary>
    private void ShowSolv(frameDis dis, PointF[] pts1, PointF[] pts0)
    {
      if (pts1.Length != pts0.Length) throw new Exception("AuxDis.ShowSolv");
      if (pts1.Length < 2) return;
      int n = pts1.Length;
      // Resizing rebinds only this parameter, so the caller's pts1, which becomes the next lower
      // edge, keeps its original length.
      Array.Resize<PointF>(ref pts1, n + pts0.Length);
      for (int i = 0; i < pts0.Length; i++) pts1[n + i] = pts0[pts0.Length - 1 - i];
      if (pts1.Length >= 3) dis.g.FillPolygon(dis.sb, pts1);
    }

    public int Aux_MaxNum
    {
      // 2 when grs has at least two rows, otherwise 0.
      get { return grs.Length >= 2 ? 2 : 0; }
    }
  }
  
  /// <summary>
  /// One solvent slot; N is its fixed index into GrdtRow.solvs.
  /// </summary>
  public class SolvRow
  {
    public readonly int N;
    public bool use = false;
    public string name = "";
    public Color color = Color.LightCyan;
    public float total = 500;
    public string uVolumn = "mL";
    public float current = 300;
    public string uFlow = "mL/min";
    public float flow = 2.5f;

    public PointF[] valves;
    public PointF[] flows;

    public SolvRow(int n)
    {
      N = n;
    }

    /// <summary>
    /// Copies the settings only; N, valves and flows stay unchanged.
    /// </summary>
    public void LoadFrom(SolvRow solvRow)
    {
      use = solvRow.use;
      name  = solvRow.name;
      color = solvRow.color;
      total = solvRow.total;
      uVolumn = solvRow.uVolumn;
      uFlow = solvRow.uFlow;
      current = solvRow.current;
      flow = solvRow.flow;
    }

    /// <summary>
    /// Load reads these fields in the same order; current and flow are not persisted.
    /// </summary>
    public void Save(BinaryWriter bw)
    {
      bw.Write(use);
      bw.Write(name);
      bw.Write(color.ToArgb());
      bw.Write(total);
      bw.Write(uVolumn);
      bw.Write(uFlow);
    }

    public void Load(BinaryReader br)
    {
      use = br.ReadBoolean();
      name = br.ReadString();
      color = Color.FromArgb(br.ReadInt32());
      total = br.ReadSingle();
      uVolumn = br.ReadString();
      uFlow = br.ReadString();
    }
  }

  /// <summary>
  /// One timetable row; sorting compares time only, and any non-GrdtRow compares as equal.
  /// </summary>
  public class GrdtRow : IComparable
  {
    public float time;
    public float[] solvs = new float[GradientData.WholeSolvNum];
    public float flow;

    public void LoadFrom(GrdtRow grdtRow)
    {
      time = grdtRow.time;
      // The array is cloned so the two rows never share percentage storage.
      solvs = (float[])grdtRow.solvs.Clone();
      flow = grdtRow.flow;
    }

    public int CompareTo(object obj)
    {
      if (obj is GrdtRow)
      {
        GrdtRow ceNum = obj as GrdtRow;
        return this.time.CompareTo(ceNum.time);
      }
      return 0;
    }

    /// <summary>
    /// Mode 1 needs time ≥ 0, at least one positive percentage and flow &gt; 0; mode 2 checks only
    /// time and flow; any other mode is invalid.
    /// </summary>
    public bool IsValid(int aux)
    {
      if (aux == 1)//Grdt
      {
        bool allZero = true;
        for (int i = 0; i < solvs.Length; i++) if (solvs[i] > 0) { allZero = false; break; }
        return time >= 0 && !allZero && flow > 0;
      }
      if (aux == 2)//Flow
      {
        return time >= 0 && flow > 0;
      }
      return false;
    }
    public bool IsNull
    {
      get 
      {
        bool allZero = true;
        for (int i = 0; i < solvs.Length; i++) if (solvs[i] > 0) { allZero = false; break; }
        // True only for a blank row: time ≤ 0, no positive percentage and flow ≤ 0.
        return time <= 0 && allZero != false && flow <= 0;
      }
    }

    public void Save(BinaryWriter bw)
    {
      bw.Write(time);
      // The count is stored so Load can read rows of another width: extra values are discarded and
      // missing ones keep their current values.
      bw.Write(solvs.Length);
      for (int i = 0; i < solvs.Length; i++) bw.Write(solvs[i]);
      bw.Write(flow);
    }
    public void Load(BinaryReader br)
    {
      time = br.ReadSingle();
      int n = br.ReadInt32();
      for (int i = 0; i < n; i++)
      {
        float v = br.ReadSingle();
        if (i < solvs.Length) solvs[i] = v;
      }
      flow = br.ReadSingle();
    }
  }

}
