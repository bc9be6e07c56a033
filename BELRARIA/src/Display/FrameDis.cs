/*
 * Draws a framed chart onto a WinForms control, or onto a supplied Graphics for printing, with
 * scale ticks, axis titles and a live read-out of the mouse position. Draw takes the current entry
 * of disChain and calls drawEvrmPrep, which sizes the plot frame inside dskRC and derives
 * pixels-per-unit factors. It then calls the overridable draw and drawScale. SetControl wires
 * mouse and resize events once, and SizeChanged keeps a window Graphics that DrawMsLgValue uses to
 * paint the cursor's logical coordinates between full redraws. scrToLg inverts the frame scaling,
 * so its result depends on the last successful layout.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using HardCtrl;
using SysVI;
using BELRARIA.Account;
using BELRARIA.Common;

namespace BELRARIA.Display
{
	/// <summary>
	/// 显示器框架类。可用于VEDisplay、GraphForm。
	/// </summary>
	public class FrameDis : frameDis
	{
		#region 对象级变量。

		/// <summary>
		/// 刻度线长度。
		/// </summary>
		protected const int markLength = 5;
		/// <summary>
		/// 是否要显示按当前鼠标位置求得的逻辑坐标值。
		/// </summary>
		public bool showMsLgValue = true;
		/// <summary>
		/// 辅助种类。
		/// </summary>
		public AuxStyle AuxStyle = AuxStyle.None;
		/// <summary>
		/// 最后关联到本FrameDis对象的控件。
		/// </summary>
		protected Control ctrl;
		/// <summary>
		/// 选项。
		/// </summary>
		public Option opt;
		/// <summary>
		/// 显示画布。
		/// </summary>
		public Rectangle dskRC = new Rectangle( );
		/// <summary>
		/// 显示逻辑数据。
		/// </summary>
		public DisChain disChain = new DisChain( );
		/// <summary>
		/// X轴刻度路数。
		/// </summary>
		public int xNum = 7;
		/// <summary>
		/// Y轴刻度路数。
		/// </summary>
		public int yNum = 6;
		/// <summary>
		/// 是否要画Y轴/dB。
		/// </summary>
		protected bool drawY;
		/// <summary>
		/// 是否要画Z轴/mV。
		/// </summary>
		protected bool drawZ;
		/// <summary>
		/// X轴单位名称。
		/// </summary>
		public string unitX = "[min]";
		/// <summary>
		/// Y轴单位名称。
		/// </summary>
		public string unitY = string.Empty;
		/// <summary>
		/// 文本高度。
		/// </summary>
		protected int txtHeight = 0;
		/// <summary>
		/// X轴名称。
		/// </summary>
		public string txtX = Strs.General.Time;
		/// <summary>
		/// Y轴名称。
		/// </summary>
		public string txtY = string.Empty;
		/// <summary>
		/// 画框线的颜色。
		/// </summary>
		protected Color frmColor = Color.Green;
		/// <summary>
		/// 当前鼠标位置。
		/// </summary>
		protected Point ptMsMove = new Point( 0, 0 );

		/// <summary>
		/// Set while SizeChanged replaces gCtrl; DrawMsLgValue returns early while it is true.
		/// </summary>
		private bool szChging = false;
		/// <summary>
		/// 关联到本对象关联的控件的GDI画布。
		/// </summary>
		protected Graphics gCtrl;
		/// <summary>
		/// 显示鼠标在控件的位置，经换算后的逻辑坐标值的区域。
		/// </summary>
		public Rectangle rcMsLgV = new Rectangle( );

		/// <summary>
		/// Last read-out text. DrawMsLgValue compares new text against it to skip identical
		/// redraws, and Draw repaints it into rcMsLgV.
		/// </summary>
		private string   strMsLgV  = ""; //鼠标位置值。
		/// <summary>
		/// Starts as a 1x1 bitmap so the first size comparison in DrawMsLgValue has an object to
		/// compare against; it is replaced whenever the read-out box changes size.
		/// </summary>
		private Bitmap   bmpMsLgV  = new Bitmap( 1, 1 ); //关联控件有效显示范围右下角显示鼠标位置逻辑坐标值所用位图。
		/// <summary>
		/// 显示鼠标在控件的位置，经换算后的逻辑坐标值区域的位图。
		/// </summary>
		public Rectangle rcBmpMsLgV = new Rectangle( );

		/// <summary>
		/// 文本X轴数值格式。
		/// </summary>
		public string fmtX = "";
		/// <summary>
		/// 文本Y轴数值格式。
		/// </summary>
		public string fmtY = "";

		/// <summary>
		/// Created on the first DrawMsLgValue call: right-aligned, vertically centred and without
		/// wrapping.
		/// </summary>
		private StringFormat sfMsLgValue = null;
		
		#endregion

		/// <summary>
		/// 画布是否在打印页的状态中。
		/// </summary>
		protected bool IsPrint{ get{ return ctrl == null; } }
		
		#region 公开方法。

		/// <summary>
		/// 设置关联的控件并为其添加消息委托。
		/// </summary>
		/// <param name="control">被关联的控件。</param>
		public void SetControl( Control control )
		{
			// Only one control can be attached per object: a second call throws before any handler
			// is added.
			if ( ctrl != null ) throw new Exception( "无法清除ctrl原有委托！" );
			ctrl = control;
			ctrl.MouseEnter += new EventHandler( MouseEnter );
			ctrl.MouseDown  += new MouseEventHandler( MouseDown  );
			ctrl.MouseMove  += new MouseEventHandler( MouseMove  );
			ctrl.MouseUp    += new MouseEventHandler( MouseUp    );
			ctrl.DoubleClick+= new EventHandler( DoubleClick );
			// Until the first SizeChanged, gCtrl stays null and DrawMsLgValue shows nothing.
			ctrl.SizeChanged+= new EventHandler( SizeChanged ); //这样就实现了自动改变GDI画布了。
		}

		/// <summary>
		/// 以指定的graphics画布，按将给定对象关联的画布客户区进行当前显示数据的显示。
		/// </summary>
		/// <param name="graphics">画布。</param>
		public void Draw( Graphics graphics )
		{
			// Without options nothing is painted, not even the background.
			if ( opt == null ) return;
			g = graphics;

			// With a control, the drawing area follows its client rectangle. When printing, the
			// caller sets dskRC beforehand and the background is not filled.
			if ( ctrl != null ) dskRC = ctrl.ClientRectangle;

			/*空画面*/sb.Color = opt.backColor;
			if ( ctrl != null ) g.FillRectangle( sb, dskRC );

			// Drawing stops after the background when there is no current data or the frame would
			// be too small.
			if ( ! drawEvrmPrep( ) ) return;

			// Exceptions from the drawing steps are caught here, and drawing simply ends.
			try
			{
				draw( );
				drawScale( );
				if ( showMsLgValue )
				{
					drawScalingRect( );
					// Repaints the last read-out text in the rectangle DrawMsLgValue last
					// computed, so a full redraw keeps it visible.
					g.DrawString( strMsLgV, opt.font, sb, rcMsLgV, sfMsLgValue );
				}
			}
			catch{}
		}
		/// <summary>
		/// 如需要绘制指示线则在子类内实现该虚函数。
		/// </summary>
		protected virtual void drawScalingRect( ){ }
		#endregion

		#region 虚方法。

		/// <summary>
		/// Backing field for InsConfigAuxDis. When it is non-null, drawEvrmPrep also considers the
		/// Z axis.
		/// </summary>
		IInsConfigAuxDis o;
		/// <summary>
		/// IInsConfigAuxDis相关接口
		/// </summary>
		public IInsConfigAuxDis InsConfigAuxDis
		{
			get{ return o; }
			set{ o = value; }
		}
		/// <summary>
		/// opt可用且存在未显示数据情况下，完成除刻度外的当前数据的显示。
		/// </summary>
		protected virtual void draw( )
		{
			AuxDraw( InsConfigAuxDis );
		}
		/// <summary>
		/// 在AuxSdC情况下，计算disLg.z的值。
		/// </summary>
		protected virtual void aux_disLg_z( )
		{
		}
		/// <summary>
		/// 计算X/Y/ZfmtX
		/// </summary>
		protected virtual void valueFmt( )
		{
			// Wider spans get fewer decimals. An X span of 30 gives "0.0", so 12.345 shows as
			// 12.3; spans of 100 or more show integers.
			if      ( disLg.X <  10F ) fmtX = "0.00";
			else if ( disLg.X < 100F ) fmtX = "0.0";
			else                       fmtX = "0";

			if      ( disLg.Y <   1F ) fmtY = "0.000";
			else if ( disLg.Y <  10F ) fmtY = "0.00";
			else if ( disLg.Y < 100F ) fmtY = "0.0";
			else                       fmtY = "0";

			if      ( disLg.Z <   1F ) fmtZ = "0.000";
			else if ( disLg.Z <  10F ) fmtZ = "0.00";
			else if ( disLg.Z < 100F ) fmtZ = "0.0";
			else                       fmtZ = "0";
		}
		/// <summary>
		/// 显示前准备：求出frmRC并与数据上下限联系上。
		/// </summary>
		/// <returns>是否能画图。</returns>
		protected virtual bool drawEvrmPrep( )
		{
			// Every later step reads disLg, so nothing is drawn when the chain has no current
			// entry.
			disLg = disChain.Current;
			if ( disLg == null ) return false;
			aux_disLg_z( );

			AuxDisLg( InsConfigAuxDis );
			valueFmt( ); //据disLg.X/Y/Z求fmtX/Y/Z//在超强辅助打开的情况下，这句话一定要放在AuxDisLg后。

			frmRC = dskRC;//为互相关、相移独立坐标显示空间

			// Only the height of this sample string is used, as the line height for the bands.
			SizeF szText = g.MeasureString( "世界爱你", opt.font );
			txtHeight = Convert.ToInt32( szText.Height );

			/*右下*/int heightXBand = Convert.ToInt32( szText.Height * 2 + markLength - 2 ); //Y方向刻度区域范围：dskRC.Bottom->frm.Bottom
			// The Y band fits a rotated title (one text height), a label as wide as this sample,
			// and the tick mark.
			string yLabelSample	 		= "-00.00";
			SizeF  szYLabel  		= g.MeasureString( yLabelSample, opt.font );
			int widthYBand			= Convert.ToInt32( szText.Height + szYLabel.Width + markLength );
			/*左下*/drawZ	      		= false;
			int widthZBand			= Convert.ToInt32( szText.Height );
			// The right-hand band is widened for Z labels only when an auxiliary mode is set and Z
			// has a positive span. Its label width is estimated from the mid-range value.
			if ( AuxStyle != AuxStyle.None || InsConfigAuxDis != null )
			{
				drawZ = disLg.Z > 0;
				if ( drawZ )
				{
					SizeF  szZLabel = g.MeasureString( ( ( disLg.zFrom + disLg.zTo ) / 2 ).ToString( fmtZ ), opt.font );
					widthZBand			= Convert.ToInt32( szText.Height + szZLabel.Width + markLength );
				}
			}
			// With no positive Y span, only the title strip is reserved on the left.
			if ( disLg.Y <= 0 ) widthYBand			= Convert.ToInt32( szText.Height );

			frmRC.X += widthYBand;
			frmRC.Y += heightXBand / 2;
			frmRC.Width  -= widthYBand  + widthZBand;
			frmRC.Height -= heightXBand + heightXBand / 2;

			// A frame of 70x50 pixels or less cancels drawing.
			if ( frmRC.Width <= 70 || frmRC.Height <= 50 ) return false;

			g.SmoothingMode = SmoothingMode.AntiAlias;

			// Pixels per logical unit; Z shares the frame height with Y. For example, a
			// 400-pixel-wide frame over an X span of 20 gives fX = 20.
			fX = ( (float)( frmRC.Width  ) )/(disLg.X);
			fY = ( (float)( frmRC.Height ) )/(disLg.Y);
			fZ = ( (float)( frmRC.Height ) )/(disLg.Z);

			return true;
		}
		/// <summary>
		/// 完成当前显示方式的坐标刻度及文本的显示。dB是X轴（dB化），PPO是X轴（%），Z-V是Z轴。
		/// </summary>
		protected virtual void drawScale( ) //取整调整过
		{
			// The span is divided by the wanted tick count, then rounded to a 1-2-5 step.
			float ScaledX =  disLg.X / xNum;
			float ScaledY =  disLg.Y / yNum;
			float ScaledZ =  disLg.Z / zNum;

			adjust_to125( ref ScaledX );
			adjust_to125( ref ScaledY );
			adjust_to125( ref ScaledZ );

			sb.Color = pen.Color = frmColor;

			pen.DashStyle = DashStyle.Solid;
			g.DrawRectangle( pen, frmRC );

			float tick = 0;
			float value = 0;

			if ( ScaledX > 0 )
			{
				// Finds a multiple of the step inside [xFrom, xTo], then walks down and up from it
				// until drawScaleX rejects a value. Example: xFrom 3, xTo 17 and step 5 give a
				// start of 5 and ticks at 5, 10 and 15.
				value = 0;while ( value < disLg.xFrom ) value += ScaledX;
				while ( value > disLg.xTo ) value -= ScaledX;

				for ( tick = value; drawScaleX( tick                   ); ) tick -= ScaledX;
				for ( tick = value + ScaledX; drawScaleX( tick         ); ) tick += ScaledX;

				SizeF szX = g.MeasureString( txtX, opt.font );
				float fhtX = dskRC.Height - szX.Height - 0;
				g.DrawString( txtX, opt.font, sb, dskRC.Left + ( dskRC.Width - szX.Width ) / 2, dskRC.Top + fhtX );

				SizeF szUnitX = g.MeasureString( unitX, opt.font );
				g.DrawString( unitX, opt.font, sb, dskRC.Right - szUnitX.Width - 2, dskRC.Top + fhtX );
			}
			if ( ScaledY > 0 )
			{
				value = 0;while ( value < disLg.yFrom ) value += ScaledY;
				while ( value > disLg.yTo ) value -= ScaledY;

				for ( tick = value; drawScaleY( tick, true             ); ) tick -= ScaledY;
				for ( tick = value + ScaledY; drawScaleY( tick, true   ); ) tick += ScaledY;

				SizeF szY = g.MeasureString( txtY, opt.font );
				// The title is drawn rotated 90 degrees anticlockwise at the left edge, centred
				// vertically by offsetting half its width; the saved transform is then restored.
				Matrix mat = g.Transform;
				g.TranslateTransform( dskRC.Left,dskRC.Top+(dskRC.Height+szY.Width)/2 );
				g.RotateTransform( -90 );
				g.DrawString( txtY, opt.font, sb, new PointF( 0, 0 ) );
				g.ResetTransform( );
				g.Transform = mat;

				g.DrawString( unitY, opt.font, sb, dskRC.Left + 1, dskRC.Top + 1 );
			}
			if ( drawZ && ScaledZ > 0 )
			{
				value = 0;while ( value < disLg.zFrom ) value += ScaledZ;
				while ( value > disLg.zTo ) value -= ScaledZ;

				for ( tick = value; drawScaleZ( tick                   ); ) tick -= ScaledZ;
				for ( tick = value + ScaledZ; drawScaleZ( tick         ); ) tick += ScaledZ;

				SizeF szZ = g.MeasureString( txtZ, opt.font );
				Matrix mat = g.Transform;
				// The Z title is placed the same way along the right edge, with its unit at the
				// top-right corner.
				g.TranslateTransform( dskRC.Right - szZ.Height - 0, dskRC.Top + ( dskRC.Height + szZ.Width ) / 2 );
				g.RotateTransform( -90 );
				g.DrawString( txtZ, opt.font, sb, new PointF( 0, 0 ) );
				g.ResetTransform( );
				g.Transform = mat;

				SizeF szUnitZ = g.MeasureString( unitZ, opt.font );
				g.DrawString( unitZ, opt.font, sb, dskRC.Right - szUnitZ.Width - 2, dskRC.Top + 1 );
			}
		}
		/// <summary>
		/// Rounds a positive step to 1, 2, 5 or 10 times a power of ten. Example: 0.37 scales to
		/// 3.7 with times 0.1, falls in [3.5, 7.5), becomes 5 and returns 0.5; 270 becomes 2.7,
		/// then 2, then 200. NaN, zero and negative steps are left unchanged, and drawScale then
		/// skips that axis.
		/// </summary>
		private void adjust_to125( ref float value )
		{
			if ( float.IsNaN( value ) || value <= 0 ) return;
			float times = 1;
			while ( value >= 10 ) { value /= 10; times *= 10;}
			while ( value <  1  ) { value *= 10; times /= 10;}
			if     ( value   < 1.5 ) value = 1;
			else if( value   < 3.5 ) value = 2;
			else if( value   < 7.5 ) value = 5;
			else                      value = 10;
			value *= times;
		}
		/// <summary>
		/// Tolerance so that float error from repeated step additions does not drop a tick lying on
		/// a range end.
		/// </summary>
		const float minimal = 0.00001F;
		private bool drawScaleX( float value )
		{
			// Returning false ends the tick loop in drawScale. Each label is centred under a
			// downward tick at the frame bottom.
			if ( value < disLg.xFrom - minimal || value > disLg.xTo + minimal ) return false;

			PointF pt0 = new PointF( value, 0 );
			PointF pt1 = lgToScr( pt0, true );
			pt1.Y = frmRC.Bottom;
			PointF pt2 = pt1; pt2.Y = pt2.Y + markLength;
			g.DrawLine( pen, pt1, pt2 );

			PointF ptTxt = pt2; 
			string txt = value.ToString( fmtX );
			SizeF szX = g.MeasureString( txt, opt.font );
			ptTxt.X -= szX.Width / 2;
			g.DrawString( txt, opt.font, sb, ptTxt );

			return true;
		}
		private bool drawScaleY( float value, bool draw )
		{
			if ( value < disLg.yFrom - minimal || value > disLg.yTo + minimal  ) return false;
			// With draw false, only the range check is made.
			if ( ! draw ) return true;

			PointF pt0 = new PointF( 0, value );
			PointF pt1 = lgToScr( pt0, true );
			pt1.X = frmRC.Left; 
			PointF pt2 = pt1; pt2.X = pt2.X - markLength;
			g.DrawLine( pen, pt1, pt2 );

			PointF ptTxt = pt2; 
			string txt = value.ToString( fmtY );
			SizeF szY = g.MeasureString( txt, opt.font );
			// When a Y unit is set, labels within 0.7 text heights of the frame top are skipped;
			// the unit itself is drawn at the top-left corner of dskRC.
			if ( unitY == "" || unitY != "" && ptTxt.Y > frmRC.Top + szY.Height * 0.70 ) 
			{
				ptTxt.X -= szY.Width;
				ptTxt.Y -= szY.Height / 2;
				g.DrawString( txt, opt.font, sb, ptTxt );
			}
			return true;
		}
		private bool drawScaleZ( float value )
		{
			if ( value < disLg.zFrom - minimal || value > disLg.zTo + minimal  ) return false;

			PointF pt0 = new PointF( 0, value );
			// The Z tick points outward from the frame's right edge, and its label starts at the
			// tick end.
			PointF pt1 = lgToScr( pt0, false );
			pt1.X = frmRC.Right; 
			PointF pt2 = pt1 ; pt2.X = pt2.X + markLength;
			g.DrawLine( pen, pt1, pt2 );

			PointF ptTxt = pt2; 
			string txt = value.ToString( fmtZ );
			SizeF szZ = g.MeasureString( txt, opt.font );
			if ( unitZ == "" || unitZ != "" && ptTxt.Y > frmRC.Top + szZ.Height * 0.70 ) 
			{
				ptTxt.Y -= szZ.Height / 2;
				g.DrawString( txt, opt.font, sb, ptTxt );
			}
			return true;
		}
		#endregion

		#region 公共方法。
		/// <summary>
		/// 由屏幕点坐标换算成逻辑坐标。
		/// </summary>
		/// <param name="ptScr">屏幕点坐标。</param>
		/// <param name="isXY">true：归一化互相关；false：时延估计。</param>
		/// <returns></returns>
		public PointF scrToLg( Point ptScr,bool isXY )
		{
			PointF pt = new PointF( );
			// Offset from the frame's left or bottom edge, divided by pixels per unit, plus the
			// range start. Screen Y grows downward, hence Bottom minus Y. Example: Left 50, fX 10,
			// xFrom 2 and a mouse X of 80 give 2 + 30/10 = 5.
			pt.X = disLg.xFrom + ( ptScr.X - frmRC.Left ) / fX;
			if ( isXY ) pt.Y = disLg.yFrom + ( frmRC.Bottom - ptScr.Y ) / fY;
			else        pt.Y = disLg.zFrom + ( frmRC.Bottom - ptScr.Y ) / fZ ;
			return pt;
		}
		/// <summary>
		/// 由屏幕尺寸换算成逻辑尺寸。
		/// </summary>
		/// <param name="szScr">屏幕点坐标。</param>
		/// <param name="isXY">true：归一化互相关；false：时延估计。</param>
		/// <returns></returns>
		public SizeF scrToLg( Size szScr,bool isXY )
		{
			SizeF sz = new SizeF( );
			// Sizes convert by the scale factors only, with no origin offset.
			sz.Width = szScr.Width / fX;
			if ( isXY ) sz.Height = szScr.Height / fY;
			else        sz.Height = szScr.Height / fZ ;
			return sz;
		}
		#endregion

		#region 消息委托。

		/// <summary>
		/// 鼠标单击时。
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected virtual void MouseClick( object sender, MouseEventArgs e )
		{
		}
		/// <summary>
		/// 鼠标双击时。
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected virtual void DoubleClick( object sender, EventArgs e )
		{
			// Steps back one entry in disChain and repaints, unless the cursor is the hand cursor
			// or there is no previous entry.
			if ( ctrl.Cursor == Cursors.Hand || ! disChain.HasPrev ) return;
			disChain.No--;
			ctrl.Invalidate( );
		}

		/// <summary>
		/// 鼠标进入画布时
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected virtual void MouseEnter( object sender, EventArgs e )
		{
		}

		/// <summary>
		/// 鼠标按键按下时。
		/// </summary>
		protected virtual void MouseDown( object sender, MouseEventArgs e )
		{
		}
		/// <summary>
		/// 当鼠标在控件上移动时，将引发该事件。
		/// </summary>
		protected virtual void MouseMove( object sender, MouseEventArgs e )
		{
			// DrawMsLgValue reads this stored position instead of taking an argument.
			ptMsMove = e.Location;
			if ( showMsLgValue ) DrawMsLgValue( );
		}
		/// <summary>
		/// 鼠标按键状态变为放开状态。
		/// </summary>
		protected virtual void MouseUp( object sender, MouseEventArgs e )
		{
		}
		/// <summary>
		/// 关联控件尺寸改变时自动调用该方法，重新获取其GDI画布。
		/// </summary>
		private void SizeChanged( object sender, EventArgs e )
		{
			szChging = true;
			if ( gCtrl != null ) gCtrl.Dispose( );
			// The old window Graphics is disposed before a new one is taken for the resized
			// handle.
			gCtrl = Graphics.FromHwnd( ctrl.Handle );
			szChging = false;
		}

		/// <summary>
		/// 计算给定的已经经scrToLg换算的坐标的逻辑坐标并显示。
		/// </summary>
		/// <returns>是否进行了显示。</returns>
		protected virtual bool DrawMsLgValue( )
		{
			// Requires current data and a window Graphics, and paints straight onto the control
			// without a full repaint.
			if ( disLg == null ) return false;
			if ( gCtrl == null || szChging ) return false;

			if ( sfMsLgValue == null ) 
			{
				sfMsLgValue = new StringFormat( );
				sfMsLgValue.Alignment     = StringAlignment.Far;
				sfMsLgValue.LineAlignment = StringAlignment.Center;
				sfMsLgValue.FormatFlags  |= StringFormatFlags.NoWrap;
			}

			string txt;
			PointF lg = scrToLg( ptMsMove,true );
			// Infinite values arise when a scale factor is zero; in that case nothing is shown.
			if ( float.IsInfinity( lg.X ) || float.IsInfinity( lg.Y ) ) return false;
			// Outside the frame the text becomes empty, which clears the read-out box.
			if ( frmRC.Contains( ptMsMove ) ) txt = ( lg.Y ).ToString(fmtY) + " " + unitY + ", " + ( lg.X ).ToString(fmtX) + " " + unitX;
			else                              txt = "";

			// Unchanged text skips all drawing, so small mouse moves cost only a conversion.
			if ( txt == strMsLgV ) return false;

			SizeF sz = gCtrl.MeasureString( txt, opt.font );
			rcMsLgV.Width  = Convert.ToInt32( sz.Width  + 30 );
			rcMsLgV.Height = Convert.ToInt32( sz.Height + 1 );
			// The box sits just above the frame, 20 pixels in from its right edge, and is 30
			// pixels wider than the text.
			rcMsLgV.X      = frmRC.Right  - rcMsLgV.Width - 20;
			rcMsLgV.Y      = frmRC.Top    - rcMsLgV.Height - 1;

			// The bitmap is reused while the box size stays the same.
			if ( rcMsLgV.Width != bmpMsLgV.Width || rcMsLgV.Height != bmpMsLgV.Height ) 
			{
				if ( bmpMsLgV != null ) bmpMsLgV.Dispose( );
				bmpMsLgV = new Bitmap( rcMsLgV.Width, rcMsLgV.Height );
			}

			// The box is drawn off-screen first, then copied onto the control with one DrawImage
			// call.
			Graphics g = Graphics.FromImage( bmpMsLgV );

			sb.Color = opt.backColor;
			rcBmpMsLgV.Width = rcMsLgV.Width; rcBmpMsLgV.Height = rcMsLgV.Height;
			g.FillRectangle( sb, rcBmpMsLgV );

			sb.Color = frmColor;
			// strMsLgV is updated within this call.
			g.DrawString( strMsLgV = txt, opt.font, sb, rcBmpMsLgV, sfMsLgValue );
			g.Dispose( );

			gCtrl.DrawImage( bmpMsLgV, rcMsLgV.Location );

			return true;
		}

		
		/// <summary>
		/// Disposes the window Graphics; the read-out stays off until SizeChanged creates a new
		/// one.
		/// </summary>
		public void Reset_gCtrl( )
		{
			if ( gCtrl != null ) gCtrl.Dispose( );
			gCtrl = null;
		}
		#endregion

		/// <summary>
		/// 点数足够时画折线。
		/// </summary>
		protected void DrawLines( Graphics g, Pen pen, PointF[] pts )
		{
			// A null array or fewer than three points draws nothing.
			if ( pts == null || pts.Length <= 2 ) return;
			g.DrawLines( pen, pts );
		}
	}
}
