/*
 * Draws a lamp and detector graphic inside a PictureBox and switches the lamp on or off when
 * clicked. OnSizeChanged builds all the geometry (the hood outline path, gradient end points and
 * rectangles) from the client size. OnPaint reads the lamp type and open state from the first
 * control of the parent CtrlPanel, which it treats as a Detector. Before drawing, set_lgt
 * refreshes the hood brush. A click asks for confirmation, then calls Detector.LightSet. Every
 * handler expects a CtrlPanel parent whose ctrls[0] is a Detector.
 */
using System;
using System.Reflection;
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using log4net;
using HardCtrl;

namespace DalroLor
{
    /// <summary>
    /// 光阑控制
    /// </summary>
    public class LightPB : System.Windows.Forms.PictureBox
    {
         /// <summary>
         /// Hood outline rebuilt by OnSizeChanged; jstWu and jstLight record the lamp type and open
         /// state that lgbLgt was last built for.
         /// </summary>
         GraphicsPath gpLgt = new GraphicsPath();
        bool jstWu;
        bool jstLight;
        /// <summary>
        /// 光阑控件矩形
        /// </summary>
        RectangleF rcLgtB = new RectangleF();
        /// <summary>
        /// 探测器 > 光阑外框矩形
        /// </summary>
        RectangleF rcDW = new RectangleF();
        /// <summary>
        /// 圆形光阑框矩形
        /// </summary>
        RectangleF rcD = new RectangleF();
        RectangleF rcD2 = new RectangleF();
        PointF ptLgt0;
        PointF ptLgt1;
        PointF ptLgtL0;
        PointF ptLgtL1;
        PointF ptLgtB0;
        PointF ptLgtB1;
        /// <summary>
        /// Two-pixel gray line drawn under the shroud bar, from ptLgtB0 to ptLgtB1.
        /// </summary>
        Pen pen2 = new Pen( Color.Gray, 2f );
        LinearGradientBrush lgbLgt;
        LinearGradientBrush lgbLgtB;
        /// <summary>
        /// 基本字符串
        /// </summary>
        public string str = "";
        DalroLorStrs strs = new DalroLorStrs();
        /// <summary>
        /// 光阑控制控件
        /// </summary>
        public LightPB()
        {
            this.Cursor = System.Windows.Forms.Cursors.Hand;
        }
        void set_lgt()
        {
            // The as-casts yield null when the parent or first control has another type, and the
            // member access below then throws.
            Detector d = ( ( this.Parent as CtrlPanel ).ctrls[0] as Detector );
            bool wu = d.lampType == 1;
            // Skips rebuilding when the lamp type and open state match the cached brush, so
            // repaints with no state change reuse lgbLgt.
            if( wu == jstWu && d.lampOpen == jstLight && lgbLgt != null) return;
            Color c1 = Color.FromArgb( 128, Color.Gray );
            Color c2 = Color.FromArgb( 128, Color.Gainsboro );
            if( d.lampOpen )
                if( wu )
                {
                    c1 = Color.FromArgb( 128, Color.LightGray );
                    c2 = Color.FromArgb( 128, Color.White );
                }
                else
                {
                    c1 = Color.FromArgb( 128, Color.BlueViolet );
                    c2 = Color.FromArgb( 128, Color.White );
                }
            // A lit lamp uses the shorter span ptLgtL0–ptLgtL1 (centre to right arc), so the tiled
            // gradient repeats differently from the unlit span ptLgt0–ptLgt1.
            lgbLgt = new LinearGradientBrush( d.lampOpen ? ptLgtL0 : ptLgt0, d.lampOpen ? ptLgtL1 : ptLgt1, c1, c2 );
            lgbLgt.WrapMode = WrapMode.TileFlipXY;

            jstWu = wu;
            jstLight = d.lampOpen;
        }
        /// <summary>
        /// 控件尺寸变化处理
        /// </summary>
        /// <param name="e"></param>
        protected override void OnSizeChanged( EventArgs e )
        {
            base.OnSizeChanged( e );
            // Without a parent nothing is laid out, and the geometry keeps its earlier values.
            if( this.Parent == null ) return;
            RectangleF rcf = this.ClientRectangle;
            rcf.Inflate( -4f, 0f );
            rcf.Height -= 9;
            // Example: a 128×209 control gives rcf (4,0,120,200), so fH = 20 and rcArc is the
            // 40×40 square at (4,0).
            float fH = rcf.Width / 6;
            RectangleF rcArc = rcf;
            rcArc.Width = rcArc.Height = fH + fH;
            gpLgt.Reset();
            // With that example, the path climbs x=4 from y=200, rounds the top-left quarter arc,
            // runs along y=0 to x=104, rounds the top-right arc and drops down x=124; GraphicsPath
            // joins each segment to the previous one.
            gpLgt.AddLine( rcArc.Left, rcf.Bottom, rcArc.Left, rcArc.Bottom );
            gpLgt.AddArc( rcArc, - 180f, 90f );
            RectangleF temp = rcArc;
            temp.X = rcf.Right - fH - fH;
            gpLgt.AddLine( rcArc.Right, rcArc.Top, temp.Left, temp.Top );
            gpLgt.AddArc( temp, - 90f, 90f );
            gpLgt.AddLine( temp.Right, temp.Bottom, temp.Right, rcf.Bottom );
            ptLgt0.X = rcArc.Right;
            ptLgt0.Y = rcArc.Top;
            ptLgt1.X = temp.Left;
            ptLgt1.Y = temp.Top;
            ptLgtL0.X = ( rcf.Left + rcf.Right ) * 0.5f;
            ptLgtL0.Y = rcArc.Top;
            ptLgtL1.X = rcf.Right - fH;
            ptLgtL1.Y = temp.Top;

            // Shroud bar sits one pixel below rcf and one pixel wider on each side; in the example
            // it is (3,201,122,40).
            rcLgtB.X = rcf.X - 1;
            rcLgtB.Y = rcf.Bottom + 1;
            rcLgtB.Width = rcf.Width + 2;
            rcLgtB.Height = rcf.Height * 0.2f;
            lgbLgtB = new LinearGradientBrush( rcLgtB, Color.DimGray, Color.LightGray, 0f );
            //光阑护罩
            ptLgtB0.X = rcLgtB.Left - 3;
            ptLgtB1.X = rcLgtB.Right + 3;
            ptLgtB0.Y = ptLgtB1.Y = rcLgtB.Bottom + 1;
            //探测器
            rcDW = rcf;
            // The detector box shrinks by fH sideways and 3·fH vertically: (24,60,80,80) in the
            // example. A short control can make its height negative.
            rcDW.Inflate( -fH, -fH - fH - fH );
            rcD.X = ( rcDW.Left + rcDW.Right ) * 0.5f - fH;
            rcD.Y = ( rcDW.Top + rcDW.Bottom ) * 0.5f - fH;
            rcD.Height = rcD.Width = fH + fH;
            rcD2 = rcDW;
            // rcD2 is 2 px narrower but 2 px taller than rcDW, so after rcDW is filled only its
            // top and bottom edges stay visible.
            rcD2.Inflate( -2f, 2f );
        }
        protected void updateInfo()
        {
        }
        /// <summary>
        /// 绘图
        /// </summary>
        /// <param name="pe"></param>
        protected override void OnPaint( PaintEventArgs pe )
        {
            // Drawing errors are logged instead of escaping from the paint handler.
            try
            {
                base.OnPaint( pe );
                updateInfo();
                Graphics g = pe.Graphics;
                DtcrData data = (this.Parent as CtrlPanel).data as DtcrData;
                Detector d = ( (this.Parent as CtrlPanel).ctrls[0] as Detector );
                set_lgt();
                bool wu = d.lampType == 1;
                Brush wBrush = wu ? Brushes.Gray : Brushes.White;
                if( !wu ) g.DrawRectangles( Pens.Gray, new RectangleF[] { rcD2 } );
                g.FillRectangle( wBrush, rcDW );
                float fX, fY, fY2, fH;
                int i;
                fX = rcDW.Left + 1;
                if( wu )
                {
                    g.DrawLine( Pens.DimGray, fX, rcDW.Bottom, fX, rcLgtB.Top );
                    // fX is assigned inside the argument list; C# evaluates arguments left to
                    // right, so both x arguments use the right-hand position.
                    g.DrawLine( Pens.DimGray, fX = ( rcDW.Right - 1), rcDW.Bottom, fX, rcLgtB.Top );
                }
                else
                {
                    g.FillEllipse( Brushes.Gray, rcD );
                    fX = ( rcDW.Left + rcDW.Right ) * 0.5f;
                    g.DrawLine( Pens.DimGray, fX, rcDW.Bottom, fX, rcLgtB.Top );
                    // Example: rcDW bottom 140 and bar top 201 give fY = 172.5 and step fY2 =
                    // 14.25; fH = 40, so two 40-px lines start at x = 44.
                    fY = ( rcDW.Bottom + rcLgtB.Top ) * 0.5f + 2;
                    fY2 = ( rcLgtB.Top - fY ) * 0.5f;
                    fH = ( fX - rcDW.Left );
                    fX -= fH * .5f;
                    for( i = 0; i < 2; i++ )
                    {
                        g.DrawLine( Pens.DimGray, fX, fY, fX + fH, fY );
                        fY += fY2;
                    }
                }
                g.FillPath( lgbLgt, gpLgt );
                // The outline is drawn only when the lamp is off; a lit hood shows just its
                // gradient fill.
                if( !d.lampOpen ) g.DrawPath( Pens.LightGray, gpLgt );
                g.FillRectangle( lgbLgtB, rcLgtB );
                g.DrawRectangles( Pens.LightGray, new RectangleF[] { rcLgtB } );
                g.DrawLine( pen2, ptLgtB0, ptLgtB1 );
                // Caller-set text is drawn at the control's top-left corner.
                CtrlPanel.DrawTxt( g, str, 0, 0, StringAlignment.Near, Color.Black );
            }catch( Exception ex )
            {
                log.Error( ex.StackTrace);
                log.Error( ex.Message );
            }
        }
        protected void OpenCloseLight( bool lighting )
        {
            Detector d = ( (this.Parent as CtrlPanel).ctrls[0] as Detector );
            // LightSet receives 1 to switch on and 2 to switch off; nothing happens when there is
            // no Detector.
            if( d != null ) d.LightSet( (byte)( lighting ? 1 : 2 ) );
        }
        /// <summary>
        /// 点击控件
        /// 灯光控制
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseDown( MouseEventArgs e )
        {
            base.OnMouseDown( e );
            DtcrData data = ( this.Parent as CtrlPanel ).data as DtcrData;
            Detector d = ( (this.Parent as CtrlPanel).ctrls[0] as Detector );
            // A true return from g.MsgCancel for the prompt that matches the current state leaves
            // the lamp unchanged.
            if( d.lampOpen && g.MsgCancel( strs.CloseLamp, strs.Lamp ) ) return;
            if( !d.lampOpen && g.MsgCancel( strs.OpenLamp, strs.Lamp ) ) return;
            OpenCloseLight(!d.lampOpen);
        }
        /// <summary>
        /// 操作日志
        /// </summary>
        protected static ILog log = LogManager.GetLogger
    ( MethodBase.GetCurrentMethod().DeclaringType );
    }
}
