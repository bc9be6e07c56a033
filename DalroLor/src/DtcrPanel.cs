/*
 * Draws a detector panel: a LightPB child control, a spectrum-coloured fan above it whose angle
 * follows the configured wavelength, a rotated rectangle assembly with inlet and outlet lines,
 * pipes to the panel edges, a status text and an optional zero button. OnSizeChanged computes all
 * geometry, paths and brushes into fields, and Refresh reruns it so a changed wavelength is picked
 * up. OnPaint only draws from those fields, so layout must have run first. The text is rebuilt
 * from the first control on every paint, and the zero button's rectangle stored while painting is
 * what the mouse handlers hit-test.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using HardCtrl;
using GeneralCtrls;

namespace DalroLor
{
	public class DtcrPanel:CtrlPanel
	{
		static DalroLorStrs strs=new DalroLorStrs();

		public string str="";

		/// <summary>
		/// Degrees of rotation for the tube drawing and also the fan's sweep; rcPool.Width reuses
		/// it as a length of 30.
		/// </summary>
		const float plAngle=30;
		LightPB pbLight;
		RectangleF rect;
		PointF ptTxt;

		PathGradientBrush pgb;
		GraphicsPath gpCb=new GraphicsPath();

		GraphicsPath gpCbe=new GraphicsPath();
		PointF ptCb0,ptCb1;
		/// <summary>
		/// Panel-space ends of the inlet and outlet lines, where the pipes attach; get_new computes
		/// them with the same translate-and-rotate that OnPaint applies.
		/// </summary>
		PointF IN,OUT;

		GraphicsPath gpPool=new GraphicsPath();
		PointF ptPool;
		PointF ptin0,ptout0;
		PointF ptin,ptout;
		RectangleF rcPool,rcPool2;

		
		Pen pen2=new Pen(Color.Gray,2);
		Pen pen4=new Pen(Color.LightGray,4);
		
		public DtcrPanel(CtrlPage owner):base(owner)
		{
			pbLight=NewLightPB;
			Controls.Add(pbLight);

			Width=160;
		}

		protected LightPB NewLightPB
		{
			get{return new LightPB();}
		}

		LinearGradientBrush lbgPool;
		RectangleF zeroRF;

		public override void Refresh(bool read)
		{
			base.Refresh (read);

			// Layout is rebuilt because the fan's start angle depends on data.waveLength.
			OnSizeChanged(null);
		}


		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged (e);

			// Size changes raised before the constructor assigns pbLight would otherwise
			// dereference null.
			if(pbLight==null)return;

			DtcrData data=this.data as DtcrData;

			rect=this.ClientRectangle;

			#region 光源位置
			pbLight.Width=30;
			pbLight.Height=40;

			pbLight.Left=Convert.ToInt32(Width*0.05f);
			pbLight.Top=Convert.ToInt32(Bottom-pbLight.Height-Height*0.2f);

			RectangleF rcLight=pbLight.Bounds;
			#endregion 光源位置

			#region 管
			float cx,cy,cr;
			cx=(rcLight.Left+rcLight.Right)*0.5f;
			// The fan's centre sits one light-height above the light's top, centred horizontally
			// on it.
			cy=rcLight.Top-rcLight.Height;
			cr=60;

			// ptPool lies 60 from that centre at 30 degrees, below right since y grows downward;
			// the tube is drawn in a frame translated there and rotated by plAngle.
			get_ap(cx,cy,cr,plAngle,ref ptPool);

			float wid=10;
			float lu=wid*0.3f;
			// rcPool and the points below are in the rotated tube frame: with wid 10 and lu 3 the
			// rectangle spans x 3..33 and y -10..10.
			rcPool.X=lu;
			rcPool.Y=-wid;
			rcPool.Width=plAngle;
			rcPool.Height=wid+wid;
			
			lbgPool=new LinearGradientBrush(rcPool.Location,new PointF(rcPool.Left,wid),Color.LightGray,Color.DimGray);

			float tw=cr*0.5f;
			
			// The inlet runs from (6,10) down to (6,30) and the outlet from (27,0) up to (27,-30),
			// since tw is half of cr.
			ptin0=new PointF(lu+lu,wid);
			ptout0=new PointF(rcPool.Width-lu,0);
			ptin=new PointF(lu+lu,tw);
			ptout=new PointF(rcPool.Width-lu,-tw);
			IN=ptin;
			OUT=ptout;
			
			get_new(ptPool,plAngle,ref IN);
			get_new(ptPool,plAngle,ref OUT);
			
			// The text is anchored at the smaller X and the smaller Y of the two ends, which need
			// not come from the same point.
			ptTxt.X=Math.Min(IN.X,OUT.X);
			ptTxt.Y=Math.Min(IN.Y,OUT.Y);
			
			gpPool.Reset();
			gpPool.AddLine(rcPool.Location,new PointF(rcPool.Left,rcPool.Bottom));
			gpPool.StartFigure();
			float tx;
			tx=rcPool.Right;
			gpPool.AddLine(new PointF(tx,rcPool.Top),new PointF(tx,rcPool.Bottom));
			
			// A taller line lu right of the rectangle, extending lu past its top and bottom, then
			// a 6-wide rcPool2 shrunk by 2 at top and bottom, with three 6-long ticks from its
			// right edge.
			tx=rcPool.Right+lu;
			gpPool.StartFigure();
			gpPool.AddLine(new PointF(tx,rcPool.Top-lu),new PointF(tx,rcPool.Bottom+lu));
			
			rcPool2=rcPool;
			rcPool2.X=tx+1;
			rcPool2.Width=lu+lu;
			rcPool2.Inflate(0,-2);

			tx=rcPool2.Right;
			float ty;
			ty=rcPool2.Top;
			gpPool.StartFigure();
			gpPool.AddLine(new PointF(tx,ty),new PointF(tx+lu+lu,ty));
			
			ty=(rcPool2.Top+rcPool2.Bottom)*0.5f;
			gpPool.StartFigure();
			gpPool.AddLine(new PointF(tx,ty),new PointF(tx+lu+lu,ty));
			
			
			ty=rcPool2.Bottom;
			gpPool.StartFigure();
			gpPool.AddLine(new PointF(tx,ty),new PointF(tx+lu+lu,ty));

			#endregion 管

			#region cube

			RectangleF rf;
			rf=new RectangleF();
			rf.Width=rf.Height=cr+cr;
			rf.X=cx-cr;
			rf.Y=cy-cr;

			float sweepAngle,startAngle;
			sweepAngle=plAngle;
			// Wavelength maps to angle at 30/540 degrees per nm; waveLength 254 gives startAngle
			// 45+(180-254)*0.0556 ≈ 40.9, so the sector spans about 25.9 to 55.9 degrees.
			float dAngle=sweepAngle/(360+180);
			startAngle=plAngle+sweepAngle/2 + (180-data.waveLength)*dAngle;

			float saweepAngle;
			saweepAngle=startAngle-sweepAngle/2;
			gpCb.Reset();
			gpCb.AddLine(cx,cy,cx,cy);
			gpCb.AddArc(rf,saweepAngle,sweepAngle);
			gpCb.CloseFigure();

			wid=10;
			// A short bar through the fan centre, 10 to each side, perpendicular to the fan's
			// middle direction.
			get_ap(cx,cy,wid,startAngle-90,ref ptCb0);
			get_ap(cx,cy,wid,startAngle+90,ref ptCb1);

			Color[] cArr={Color.Transparent,Color.Transparent,Color.Purple,Color.Blue,
							 Color.Cyan,Color.Green,Color.Yellow,Color.Orange,
							 Color.Red,Color.Transparent};
			PointF[] ptArr=new PointF[cArr.Length];

			// dAng is 30/8=3.75: ptArr[1..9] step from the sector's start to its end, and gpCbe's
			// outline is inset half a step at each end.
			float dAng=sweepAngle/(ptArr.Length-2);
			gpCbe.Reset();
			gpCbe.AddArc(rf,saweepAngle+dAng/2,sweepAngle-dAng);

			ptArr[0]=new PointF(cx,cy);
			for(int i=1;i<ptArr.Length;i++)
			{
				get_ap(cx,cy,cr,saweepAngle,ref ptArr[i]);
				saweepAngle+=dAng;
			}
			// The centre colour and the first and last rim colours are transparent, so the fill
			// fades at both ends and toward the centre.
			pgb=new PathGradientBrush(ptArr);
			pgb.CenterColor=Color.Transparent;
			pgb.CenterPoint=ptArr[0];
			pgb.SurroundColors=cArr;

			#endregion
		}

		/// <summary>
		/// Builds str from ctrls[0], which must be a Detector; negative readings show as "?". With
		/// shWaveLength and wave 254, plus shFreq and freq 10, str is "254 nm", a newline, then the
		/// SampleFreq text and ":10 Hz".
		/// </summary>
		protected void updateInfo()
		{
			DtcrData data=this.data as DtcrData;
			Detector detector=ctrls[0] as Detector;

			string str0;
			string str1;
			string str2;

			str0="?";str1="?";str2="?";
			
			str0=(detector.freq<0)?str0:detector.freq.ToString();
			str1=(detector.wave<0)?str1:detector.wave.ToString();
			str2=(detector.wave1<0)?str2:detector.wave1.ToString();

			str="";
			if(data.shWaveLength)str=str1+" nm";
			if(data.shCtrlWaveLength1 && data.shWaveLength)str+="\n"+str2+" nm";
			if(data.shFreq)
			{
				// A newline is added before the frequency only when earlier lines exist.
				str+=(str=="")? ("") : ("\n");
				str+=strs.SampleFreq+":"+str0+" Hz";
			}
		}

		#region OnPaint
		protected override void OnPaint(PaintEventArgs e)
		{
			updateInfo();
			Graphics g=e.Graphics;
			g.SmoothingMode=SmoothingMode.AntiAlias;

			DtcrData data=this.data as DtcrData;
			

			#region 光源
			g.FillPath(pgb,gpCb);

			g.DrawPath(Pens.LightGray,gpCbe);
			g.DrawLine(pen4,ptCb0,ptCb1);
			g.DrawLine(pen2,ptCb0,ptCb1);
			#endregion 光源


			#region 管
			// The transform is cloned before translating and rotating, so the pipes and text below
			// are drawn in panel coordinates again.
			Matrix mtxOld=g.Transform.Clone();

            g.TranslateTransform(ptPool.X, ptPool.Y);
			g.RotateTransform(plAngle);

			
			g.DrawLine(pen2,ptin0,ptin);
			g.DrawLine(Pens.LightGray,ptin0,ptin);

			g.FillRectangles(lbgPool,new RectangleF[]{rcPool,rcPool2});

			g.DrawRectangles(Pens.LightGray,new RectangleF[]{rcPool});


			g.DrawLine(pen4,ptout0,ptout);
			g.DrawLine(pen2,ptout0,ptout);
			g.DrawLine(Pens.LightGray,ptout0,ptout);


			g.DrawPath(pen2,gpPool);
			#endregion 管

			#region 管道
			g.ResetTransform();
            g.Transform = mtxOld;

            //管道左
            float[] rtYs;
            if (previous == null)
                rtYs = new float[0];
            else rtYs = previous.rtYs;
            // The break means at most one pass: only the last rtYs entry, a fraction of Height,
            // sets the left pipe's height; a null previous draws no pipes.
            for (int i = rtYs.Length - 1; i >= 0; i--)
            {
                float ym1, xm0;
                ym1 = Height * rtYs[i];
                xm0 = 0;
                PointF p0, p1;
                p0 = new PointF(xm0, ym1);
                p1 = p0;
                p1.X = IN.X;

                DrawPipe(g, BackColor, p0, p1, IN);

                break;
            }

            //管道右
            for (int i = 0; i < rtYs.Length; i++)
            {
                // One pipe per rtYs entry; p1 and p2 share the x halfway between OUT and the right
                // edge, so the path runs across, then to the row's height, then across to Width.
                PointF p0, p1, p2, p3;
                float ym;
                ym = Height * rtYs[i];
                p3 = new PointF(Width, ym);

                float width;
                width = p3.X - OUT.X;
                width *= 0.5f;

                p0 = OUT;
                p1 = p0;
                p1.X += width;
                p2 = p3;
                p2.X -= width;

                DrawPipe(g, BackColor, p0, p1, p2, p3);
            }
            #endregion 管道

            #region lamp
            DrawTxt(g, str, ptTxt.X, ptTxt.Y, StringAlignment.Near, Color.Black);
			// Drawing the button also sets zeroRF, which the mouse handlers test.
			if(data.shCtrlBtnZero)zero(g,new PointF(this.Width*2f/3,35));
			#endregion
		}
		#endregion OnPaint

		/// <summary>
		/// Returns the point at distance r from (cx,cy) at angle degrees, which turns clockwise on
		/// screen because y grows downward.
		/// </summary>
		private void get_ap(float cx,float cy,float r,float angle,ref PointF point)
		{
			double arc=angle*Math.PI/180;
			point.X=Convert.ToSingle(cx+r*Math.Cos(arc));
			point.Y=Convert.ToSingle(cy+r*Math.Sin(arc));
		}
		/// <summary>
		/// Rotates point about the origin by angle degrees and moves it to center. Its start angle
		/// comes from Asin, which covers only -90..90 degrees, so the result matches
		/// RotateTransform only for X ≥ 0, as both inlet and outlet points are.
		/// </summary>
		private void get_new(PointF center,float angle,ref PointF point)
		{
			double r=Math.Sqrt(point.X*point.X+point.Y*point.Y);
			double arc0=Math.Asin(point.Y/r);
			double arc1=angle*Math.PI/180;
			point.X=Convert.ToSingle(center.X+r*Math.Cos(arc0+arc1));
			point.Y=Convert.ToSingle(center.Y+r*Math.Sin(arc0+arc1));
		}

		void zero(Graphics g,PointF u)
		{
			zeroRF=new RectangleF();
			zeroRF.Size=new SizeF(25,25);
			zeroRF.Location=u;
			g.FillEllipse(Brushes.YellowGreen,zeroRF);
			g.DrawEllipse(Pens.LightGray,zeroRF);

			// Afterwards zeroRF is the inner circle shifted 6 down: for u=(x,35) it covers
			// x+2..x+23 and y 43..64, and this rectangle is the hit area.
			zeroRF.Offset(2,2);
			zeroRF.Size-=new SizeF(4,4);
			g.FillEllipse(Brushes.YellowGreen,zeroRF);
			g.DrawEllipse(Pens.LightGray,zeroRF);

			zeroRF.Offset(0,6);
			g.DrawString("A/Z",new Font("宋体",8),Brushes.Black,zeroRF);
		}

		#region mouse
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);

			// The comparisons are strict, so a point exactly on the edge counts as outside.
			if(
				e.X>zeroRF.X && e.X<zeroRF.X+zeroRF.Size.Width
				&& e.Y>zeroRF.Y && e.Y<zeroRF.Y+zeroRF.Size.Height
				)
			{
				Cursor=Cursors.Hand;
			}
			else
			{
				Cursor=Cursors.Default;
			}

		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown (e);

			// Only a click inside the shown zero button zeroes every detector.
			DtcrData data=this.data as DtcrData;
			if(!data.shCtrlBtnZero || !(e.X>zeroRF.X && e.X<zeroRF.X+zeroRF.Size.Width
				&& e.Y>zeroRF.Y && e.Y<zeroRF.Y+zeroRF.Size.Height))return;
			// Unlike updateInfo, which reads only ctrls[0], this zeroes every Detector in ctrls.
			for(int i=0;i<ctrls.Length;i++)
				if(ctrls[i] is Detector)
					(ctrls[i] as Detector).Zero();
		}
		#endregion
	}
}
