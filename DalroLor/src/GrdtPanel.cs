/*
 * GrdtPanel is a double-buffered panel that paints its GradientData through a LocalDis, a frameDis
 * that lays out a framed plot with time along the bottom and a Z scale on the right. Each paint
 * runs in this order: Draw fills the background; drawEvrmPrep lets GradientData.AuxPrepare set the
 * ranges, then fixes the frame and the pixels-per-unit factors; draw hands off to AuxDraw;
 * drawScale adds the frame, ticks and titles. A float in the panel's Tag adds a red dotted time
 * marker. scrToLg turns screen positions back into plot units using the same factors.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using HardCtrl;

namespace DalroLor
{
  public class GrdtPanel : Panel
  {
    private LocalDis dis;
    public GrdtPanel()
    {
      this.DoubleBuffered = true;
      dis = new LocalDis();
      dis.disLg = new DisLg();
      // Style 1 selects the stacked-percentage mode of GradientData.AuxPrepare and AuxDraw.
      dis.InsConfigAuxStyle = 1;
    }

    private GradientData ce;
    public GradientData GrdtData { get { return ce; } set { ce = value; } }

    protected override void  OnPaint(PaintEventArgs e)
    {
      base.OnPaint(e);
      if (this.DesignMode || GrdtData == null) return;
      float time = -1;
      // Without a float Tag the time is -1, which is at or before xFrom (0), so no marker is
      // drawn.
      if (this.Tag is float) time = (float)this.Tag;
      dis.Draw(e.Graphics, this.ClientRectangle, this.BackColor, GrdtData, time);
    }
  }

  public class LocalDis : frameDis
  {
    protected const int markLength = 5;
    private const float minimal = 0.00001f;
    public static Font font = new Font("Tahoma", 8);
    public Rectangle dskRC;
    public int xNum = 7;
    public int yNum = 6;
    public string unitX = "[min]";
    public string txtX = "[Time]";

    protected Color frmColor = Color.Black;

    private GradientData grdtData;

    protected bool drawY;
    protected bool drawZ;

    protected int txtHeight;

    public string fmtX = "";

    /// <summary>
    /// Any exception raised while painting is swallowed, which leaves whatever was drawn before the
    /// failure.
    /// </summary>
    public void Draw(Graphics graphics, Rectangle rect, Color backColor, GradientData grdtData, float time)
    {
      try
      {
        this.grdtData = grdtData;

        g = graphics;
        dskRC = rect;
        sb.Color = backColor;
        g.FillRectangle(sb, dskRC);
        if (!drawEvrmPrep()) return;
        draw();
        drawScale();

        //draw cut line
        if (time <= disLg.xFrom || time >= disLg.xTo) return;
        PointF p0 = new PointF(time, disLg.zTo);
        PointF p1 = new PointF(time, disLg.zFrom);
        p0 = lgToScr(p0, false);
        p1 = lgToScr(p1, false);
        // The two points 5 px to each side and 8 px above the top form a small triangle that caps
        // the dotted vertical line.
        PointF p00 = p0; p00.X -= markLength; p00.Y -= 8;
        PointF p01 = p0; p01.X += markLength; p01.Y -= 8;
        pen.Color = Color.Red;
        pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
        g.DrawLines(pen, new PointF[] { p1, p0, p00, p01, p0 });
      }
      catch
      {
      }
    }
    protected virtual void drawScalingRect()
    {
    }
    protected virtual void draw()
    {
      if (grdtData != null) grdtData.AuxDraw(this);
    }
    /// <summary>
    /// Decimal places shrink as the span grows: a 22 min time span gives "0.0" and a Z span of 110
    /// gives "0".
    /// </summary>
    protected virtual void valueFmt()
    {
      if (disLg.X < 10) fmtX = "0.00";
      else if (disLg.X < 100) fmtX = "0.0";
      else fmtX = "0";

      if (disLg.Z < 1) fmtZ = "0.000";
      else if (disLg.Z < 10) fmtZ = "0.00";
      else if (disLg.Z < 100) fmtZ = "0.0";
      else fmtZ = "0";
    }

    /// <summary>
    /// Margins are derived from the font's line height; returns false, and nothing else is drawn,
    /// when the frame would be 70 px wide or less, or 50 px high or less.
    /// </summary>
    protected virtual bool drawEvrmPrep()
    {
      if (grdtData != null) grdtData.AuxPrepare(this);
      valueFmt();

      frmRC = dskRC;
      // The string is measured only for its line height.
      SizeF sf = g.MeasureString("世界爱你", font);
      txtHeight = Convert.ToInt32(sf.Height);
      int yNeed = Convert.ToInt32(sf.Height * 2.0f + 5.0f - 2);
      drawZ = false;
      int xNeed = Convert.ToInt32(sf.Height);
      drawZ = disLg.Z > 0;
      // With a Z scale, the right margin grows to fit the middle Z label plus 5 px.
      if (drawZ)
      {
        SizeF sf0 = g.MeasureString(((disLg.zFrom + disLg.zTo) * 0.5f).ToString(fmtZ), font);
        xNeed = Convert.ToInt32(sf.Height + sf0.Width + 5.0f);
      }

      int xyMarkLen = Convert.ToInt32(sf.Height);
      frmRC.X += xyMarkLen;
      frmRC.Y += yNeed / 2;
      frmRC.Width -= xyMarkLen + xNeed;
      frmRC.Height -= yNeed + yNeed / 2;
      if (frmRC.Width <= 70 || frmRC.Height <= 50) return false;

      g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
      // Pixels per logical unit along each axis, used by lgToScr and scrToLg.
      fX = frmRC.Width / disLg.X;
      fY = frmRC.Height / disLg.Y;
      fZ = frmRC.Height / disLg.Z;

      return true;
    }
    protected virtual void drawScale()
    {
      // Tick step is span / count rounded to 1-2-5: time 0–22 with 7 cells gives 3.14, which
      // rounds to 2, for ticks at 0, 2, …, 22.
      float cellX = disLg.X / xNum;
      float cellY = disLg.Y / yNum;
      float cellZ = disLg.Z / zNum;
      adjust_to125(ref cellX);
      adjust_to125(ref cellY);
      adjust_to125(ref cellZ);

      sb.Color = pen.Color = frmColor;
      pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
      g.DrawRectangle(pen, frmRC);

      float value = 0;
      float val1 = 0;
      float y;
      if (cellX > 0)
      {
        // Starts from 0 and steps by whole cells into the range, then walks down and up from there
        // until drawScaleX reports it is out of range.
        val1 = 0;
        while (val1 < disLg.xFrom) val1 += cellX;
        while (val1 > disLg.xTo) val1 -= cellX;
        value = val1;
        while (drawScaleX(value)) value -= cellX;
        value = val1 + cellX;
        while (drawScaleX(value)) value += cellX;
        SizeF sf0 = g.MeasureString(txtX, font);
        y = dskRC.Height - sf0.Height / 1 - 1.0f * 0;
        g.DrawString(txtX, font, sb, dskRC.Left + (dskRC.Width - sf0.Width) / 2, dskRC.Top + y);
        sf0 = g.MeasureString(unitX, font);
        g.DrawString(unitX, font, sb, dskRC.Right - sf0.Width - 2, dskRC.Top + y);
      }
      if (drawZ && cellZ > 0)
      {
        val1 = 0;
        while (val1 < disLg.zFrom) val1 += cellZ;
        while (val1 > disLg.zTo) val1 -= cellZ;
        value = val1;
        while (drawScaleZ(value)) value -= cellZ;
        value = val1 + cellZ;
        while (drawScaleZ(value)) value += cellZ;
        SizeF sf0 = g.MeasureString(txtZ, font);
        // The transform is saved and restored around the rotation, so the Z title is drawn
        // vertically at the right edge without affecting later drawing.
        System.Drawing.Drawing2D.Matrix mix = g.Transform;
        g.TranslateTransform(dskRC.Right - sf0.Height / 1 - 1.0f * 0, dskRC.Top + (dskRC.Height + sf0.Width) / 2);
        g.RotateTransform(-90);
        g.DrawString(txtZ, font, sb, new PointF());
        g.ResetTransform();
        g.Transform = mix;
        sf0 = g.MeasureString(unitZ, font);
        g.DrawString(unitZ, font, sb, dskRC.Right - sf0.Width - 2, dskRC.Top + 1);
      }
    }
    /// <summary>
    /// Scales the value into [1,10), snaps it to 1, 2, 5 or 10 at the 1.5, 3.5 and 7.5 thresholds,
    /// then scales back: 15.7 becomes 1.57, which snaps to 2, giving 20. NaN and non-positive
    /// values are left as they are.
    /// </summary>
    private void adjust_to125(ref float value)
    {
      if (float.IsNaN(value) || value <= 0) return;

      float tenSqrt = 1;
      while (value >= 10)
      {
        value = value / 10;
        tenSqrt *= 10;
      }
      while (value < 1)
      {
        value = value * 10;
        tenSqrt /= 10;
      }

      if (value < 1.5) value = 1;
      else if (value < 3.5) value = 2;
      else if (value < 7.5) value = 5;
      else value = 10;

      value = value * tenSqrt;
    }
    private bool drawScaleX(float value)
    {
      // The small tolerance still draws ticks at the range ends despite float drift; returning
      // false ends the caller's stepping loop.
      if (value < disLg.xFrom - minimal || value > disLg.xTo + minimal) return false;
      PointF pt = new PointF(value, 0);
      pt = lgToScr(pt, true);
      pt.Y = frmRC.Bottom;

      PointF pt1 = pt;
      pt1.Y += markLength;
      g.DrawLine(pen, pt, pt1);

      PointF ptTxt = pt1;
      string txt = value.ToString(fmtX);
      SizeF sf = g.MeasureString(txt, font);
      ptTxt.X -= sf.Width / 2.0f;
      g.DrawString(txt, font, sb, ptTxt);

      return true;
    }
    private bool drawScaleZ(float value)
    {
      if (value < disLg.zFrom - minimal || value > disLg.zTo + minimal) return false;
      PointF pt = new PointF(0, value);
      pt = lgToScr(pt, false);
      pt.X = frmRC.Right;

      PointF pt1 = pt;
      pt1.X += markLength;
      g.DrawLine(pen, pt, pt1);

      PointF ptTxt = pt1;
      string txt = value.ToString(fmtZ);
      SizeF sf = g.MeasureString(txt, font);
      // Labels near the top are skipped when a Z unit is shown, so they don't overlap unitZ drawn
      // at the top right; returning true keeps the loop going.
      if (unitZ != "" && ptTxt.Y <= frmRC.Top + sf.Height * 0.7f) return true;
      ptTxt.Y -= sf.Height / 2.0f;
      g.DrawString(txt, font, sb, ptTxt);

      return true;
    }
    /// <summary>
    /// Inverse of the logical-to-screen scaling; screen Y grows downward, so it is measured up from
    /// frmRC.Bottom, and isXY picks the Y or the Z factor.
    /// </summary>
    public PointF scrToLg(Point ptScr, bool isXY)
    {
      PointF p = new PointF();
      p.X = disLg.xFrom + (ptScr.X - frmRC.Left) / fX;
      if (isXY) p.Y = disLg.yFrom + (frmRC.Bottom - ptScr.Y) / fY;
      else p.Y = disLg.zFrom + (frmRC.Bottom - ptScr.Y) / fZ;
      return p;
    }
    public SizeF scrToLg(Size szScr, bool isXY)
    {
      SizeF sf = new SizeF();
      sf.Width = szScr.Width / fX;
      if (isXY) sf.Height = szScr.Height / fY;
      else sf.Height = szScr.Height / fZ;
      return sf;
    }
  }
}
