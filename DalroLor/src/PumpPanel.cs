/*
 * Lays out and paints a flow schematic of solvent bottles, pumps, an optional switching valve and,
 * when at least two pumps are fed without a valve, a drawn mixer, all joined by pipe polylines.
 * Refresh rebuilds the picture boxes from the panel's control list and gradient data, then calls
 * OnSizeChanged. OnSizeChanged places the boxes in proportion to the panel size and stores every
 * pipe waypoint and mixer path in fields. OnPaint only reads those fields, so they must be
 * recomputed after each Refresh. The valve box, the mixer flag and N decide which routes are built
 * and drawn.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

using HardCtrl;
using GeneralCtrls;

namespace DalroLor
{
	public class PumpPanel : CtrlPanel
	{
		#region Members

		/// <summary>
		/// Vertical gap in pixels between stacked pumps; it also scales the pipe offsets.
		/// </summary>
		private int          pmpItv;

		/// <summary>
		/// The arrays start empty so that their Length checks work before the first Refresh.
		/// </summary>
		private SolventPB[]  pbSolvs = new SolventPB[0];
		private PumpPB[]     pbPumps = new PumpPB[0];
		private ValvePB      pbValve;
		private PumpOpe      pumpOpe = null;

		/// <summary>
		/// Valve inlet end point for each shown solvent; used only in the valve layout.
		/// </summary>
		private PointF[]     valveINs = new PointF[0];
		private PointF[]     solvOUTs = new PointF[0];
		/// <summary>
		/// Number of solvent-to-pump pipes, the smaller of the solvent and pump counts; it is
		/// capped at 3 when the mixer is drawn, since the mixer has three inlets.
		/// </summary>
		private int          N;
		/// <summary>
		/// Bend points of each solvent pipe, index-matched to solvOUTs; B, C and D are filled only
		/// when there is no valve.
		/// </summary>
		private PointF[]     ptSolvA;
		private PointF[]     ptSolvB;
		private PointF[]     ptSolvC;
		private PointF[]     ptSolvD;

		private PointF[]     pmpINs;
		private PointF[]     pmpOUTs;

		/// <summary>
		/// True only with no valve and at least two solvent/pump pairs.
		/// </summary>
		private bool          mixer;
		private PointF        mixOUT;
		private PointF[]      mixINs = new PointF[3];
		/// <summary>
		/// gp0 and gp0e are the funnel body and its edge lines, gp1 the lower box, gp4 and gp4e the
		/// mixer's internal pipe lines.
		/// </summary>
		private GraphicsPath  gp0 = new GraphicsPath(),
							  gp0e = new GraphicsPath(),
							  gp1 = new GraphicsPath(),
                              gp4 = new GraphicsPath(),
                              gp4e = new GraphicsPath();
        private LinearGradientBrush lgb0, lgb1;
        /// <summary>
        /// Three nozzle caps on the lower mixer box; the paths are created on the first mixer
        /// layout and reused after that.
        /// </summary>
        private LinearGradientBrush[] lgb2;
        private GraphicsPath[] gp2;
        /// <summary>
        /// ptAs and ptBs are the bends of the pump outlet pipes, and ptC is the last bend before
        /// ptOut, the exit point on the right edge.
        /// </summary>
        private PointF[] ptAs;
        private PointF[] ptBs;
        private PointF ptC;
        private PointF ptOut;

		#endregion

		#region Construction

		public PumpPanel(CtrlPage owner) : base(owner)
		{
		}

		#endregion

		protected PumpPB NewPumpPB { get { return new PumpPB(); } }
		protected ValvePB NewValvePB { get { return new ValvePB(); } }

		public override void Refresh( bool read )
		{
            System.Diagnostics.Debug.WriteLine(read);

			base.Refresh( read );

			// Pump boxes are disposed and recreated on each call, while solvent boxes are kept and
			// reused through Array.Resize.
			foreach ( PumpPB old in pbPumps )
				old.Dispose();
			// Only pump boxes become child controls; solvent and valve boxes are painted by
			// OnPaint.
			Controls.Clear();

			PumpData  data = this.data as PumpData;
			GradientData grad = data.grdt;

			Array.Resize<SolventPB>( ref pbSolvs, grad.SolvNum );
			
			for ( int i=0; i < pbSolvs.Length; i++ ) {
				if ( pbSolvs[i] == null )
					pbSolvs[i] = new SolventPB();

                pbSolvs[i].set( grad.SolvNo(i), data );
			}

			Array.Resize<PointF>( ref solvOUTs,grad.SolvNum );

			pbPumps = new PumpPB[0];

			List<Pump>  pumps = new List<Pump>();
			for ( int i=0; i < ctrls.Length; i++ )
				if ( ctrls[i] is IPump )
					pumps.Add(ctrls[i] as Pump);
			pumpOpe = new PumpOpe(pumps);

			for ( int i=0; i < ctrls.Length; i++ ) {
				if ( ctrls[i] is IPump ) {

                    // The array grows by one for each pump, so pbPumps keeps the order of ctrls.
                    Array.Resize<PumpPB>(ref pbPumps, pbPumps.Length + 1);

					if ( pbPumps[pbPumps.Length-1] == null )
						pbPumps[pbPumps.Length-1] = NewPumpPB;

					Controls.Add(pbPumps[pbPumps.Length-1]);

					pbPumps[pbPumps.Length-1].set(
						ctrls[i], this.data as PumpData, 0, "", pumpOpe);
				}
			}

			Array.Resize<PointF>(ref pmpINs,pbPumps.Length);
			Array.Resize<PointF>(ref pmpOUTs,pbPumps.Length);

			// For example, 4 solvents and 2 pumps give N = 2, so only the first two solvents are
			// piped to pumps.
			N = Math.Min( solvOUTs.Length, pmpINs.Length );

			bool  vv = false;
			for ( int i=0; i < ctrls.Length; i++ )
				if ( ctrls[i] is IValve )
					vv = true;

			if ( vv && pbValve == null )
				pbValve = NewValvePB;
			if ( !vv )
				pbValve = null;

			if ( pbValve != null ) {
				// set is called once for every IValve control, in list order.
				for ( int i=0; i < ctrls.Length; i++ )
					if ( ctrls[i] is IValve ) {
						pbValve.set( this, ctrls[i],
							this.data as PumpData);
					}
			}

			// With a valve, only the first pump's outlet is routed.
			if ( vv && pmpOUTs.Length > 0 )
				Array.Resize<PointF>(ref pmpOUTs, 1);

			mixer = !vv && N >= 2;

			OnSizeChanged(null);
		}


		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged( e );

			PumpData  data = this.data as PumpData;
			GradientData gd = data.grdt;

			// Fraction of the width given to the solvent column; a SolvNum above 4 keeps 0.4.
			float  wo = 0.4f;
			switch ( gd.SolvNum ) {
				case 0:
				case 1:
					wo = 0.15f;
					break;
				case 2:
					wo = 0.30f;
					break;
				case 3:
					wo = 0.35f;
					break;
				case 4:
					wo = 0.40f;
					break;
			}

			// For example, Width 500 with 2 solvents gives wo 0.30, wi 150 and wip 75, so the
			// bottles are 71 px wide at left 0 and 75. Math.Max avoids dividing by zero when there
			// are no solvents.
			float  wi = Width * wo, wip = wi/Math.Max(1,gd.SolvNum);
			int    lft = 0;

			SolventPB  pb;
			for ( int i=0; i < pbSolvs.Length; i++ ) {
				pb = pbSolvs[i];

				pb.Left = lft;
				// Bottles span from 44% to 98% of the height.
				pb.Top = Convert.ToInt32(Height * 0.44f);
				pb.Width = Convert.ToInt32(wip-4);
				pb.Height = Convert.ToInt32(Height * 0.54f);

				solvOUTs[i] = pb.OUT;

				pb.OnSizeChanged();

				lft = Convert.ToInt32( lft + wip );
			}

			// For example, Height 300 gives 30, and Height 150 gives the minimum of 20.
			pmpItv = Convert.ToInt32( Math.Max(20,Height*0.1f) );

			// With a valve, the pumps start past the valve area. For example, wo 0.3 puts them at
			// 0.615 of the width, and Width 500 makes each pump box 157 by 70 px.
			float wp;
			if ( pbValve != null )
				wp = wo + (1f-wo)*0.45f;
			else
				wp = wo + 0.15f;
			float  wv = (1f-wo)*0.45f, wv2 = (1f-wo)*0.2f;

			Rectangle  pbrc = new Rectangle(
				Convert.ToInt32(Width*wp),pmpItv,
				Convert.ToInt32(Width*wv),Convert.ToInt32(Width*wv2));

			PumpPB  pmp;
			for ( int i=0; i < pbPumps.Length; i++ ) {
				pmp = pbPumps[i];

				pmp.Bounds = pbrc;
				// The next pump goes below the previous one plus one gap, so after the loop pbrc
				// lies under the last pump.
				pbrc.Y = pbrc.Bottom + pmpItv;

				pmpINs[i] = pmp.IN;
				if ( i < pmpOUTs.Length )
					pmpOUTs[i] = pmp.OUT;
			}

			float  wnd;
			float  blt;

			if ( pbValve != null ) {
				wnd = wo + 0.05f;
				float  wvs = (1f-wo)*0.266f;
				pbValve.Left = Convert.ToInt32(Width*wnd);
				pbValve.Width =
					pbValve.Height = Convert.ToInt32(Width*wvs);
				pbValve.Top = Convert.ToInt32(Height*0.05f);
				pbValve.OnSizeChanged();


				ptSolvA = (PointF[])solvOUTs.Clone();
				valveINs = (PointF[])solvOUTs.Clone();


				// j counts only solvents marked in use, so the j-th shown solvent is paired with
				// the valve inlet at its position i in gd.solvs.
				int  j = 0;
				for ( int i=0; i < gd.solvs.Length; i++ ) {
					if ( !gd.solvs[i].use )
						continue;

					ptSolvA[j].Y = pbValve.INs[i].Y;
					valveINs[j] = pbValve.INs[i];
					j++;
				}
			}
			else if ( N > 0 ) {
				// Pipe i rises to height wnd*(i+1) and turns at X pbrc.Left - wnd*(i+1), so the
				// pipes nest without crossing. For example, with pmpItv 30, pipe 0 turns at Y 15
				// and pipe 1 at Y 30.
				wnd = pmpItv * 0.5f;
				float  top = wnd;

				ptSolvA = (PointF[])solvOUTs.Clone();
				for ( int i=0; i < N; i++ ) {
					ptSolvA[i].Y = top;

					top += wnd;
				}

				blt = pbrc.Left - wnd;

				ptSolvB = (PointF[])ptSolvA.Clone();
				for ( int i=0; i < N; i++ ) {
					ptSolvB[i].X = blt;

					blt -= wnd;
				}

				// Route: solvent out, up to A, across to B, down to C level with D, across to D
				// half a wnd below the pump inlet, then up into the inlet.
				ptSolvD = (PointF[])pmpINs.Clone();
				for ( int i=0; i < N; i++ )
					ptSolvD[i].Y += wnd * 0.5f;

				ptSolvC = (PointF[])ptSolvB.Clone();
				for ( int i=0; i < N; i++ )
					ptSolvC[i].Y = ptSolvD[i].Y;
			}

			ptOut = new PointF(Right, Top + Height * rtYs[0] );

			// The mixer box sits in the half gap under the last pump and ends 0.2 pump widths
			// before the right edge; its top 30% is cut off.
			if ( mixer ) {
				RectangleF  rmix = pbrc;
				rmix.Width = pbrc.Width * 0.8f;
				rmix.X = Right - pbrc.Width * 1f;
				rmix.Y -= pmpItv * 0.5f;
				rmix.Height = pbrc.Width * 0.55f;
				rmix.Inflate(-2,-2);

				float  topCut = rmix.Height * 0.3f;
				rmix.Y += topCut;
				rmix.Height -= topCut;


				float  w;

				float  d = rmix.Width * 0.05f;

				RectangleF  rbd = new RectangleF();

				rbd.Width = rmix.Width * 0.30f;
				rbd.Height = rmix.Height * 0.5f;
				// The funnel is placed at the upper right, reaching 20% above the mixer top, with
				// three inlets above it: right, centre and left.
				rbd.X = rmix.Right - rbd.Width - d;
				rbd.Y = rmix.Top + rmix.Height * -0.2f;

				mixINs[0].X = rbd.Right + d;
				mixINs[1].X = (rbd.Left + rbd.Right) * 0.5f;
				mixINs[2].X = rbd.Left - d;

				mixINs[2].Y = mixINs[1].Y = mixINs[0].Y = rbd.Top - d * 3;

				PointF[]  pts = (PointF[])mixINs.Clone();
				pts[2].Y = pts[1].Y = pts[0].Y = rmix.Top;

				float  rightX = rbd.Right;
				float  leftX = rbd.Left;

				gp0.Reset();
				gp0.AddRectangle(rbd);

				gp0e.Reset();
				gp0e.AddLine(rbd.Left,rbd.Top,rbd.Right,rbd.Top);
				gp0e.CloseFigure();
				gp0e.AddLine(rbd.Left,rbd.Bottom,rbd.Right,rbd.Bottom);

				lgb0 = new LinearGradientBrush(rbd, Color.Gray,Color.LightGray,LinearGradientMode.Horizontal);


				// rbdx is first a cap above the funnel and then a narrower neck below it; rbd is
				// reused as the band that the polygon tapers to the tip at bt.
				RectangleF  rbdx = rbd;
				rbdx.Height = d;
				rbdx.Inflate(-d,0);
				rbdx.Offset(0,-d);

				gp0.AddRectangle(rbdx);

				rbdx.Height *= 0.5f;
				rbdx.Inflate(-d*0.5f,0);
				rbdx.Y = rbd.Bottom;

				gp0.AddRectangle(rbdx);

				rbd.Width -= d+d;
				rbd.Height = rmix.Height * 0.2f;
				rbd.X += d;
				rbd.Y = rbdx.Bottom + rmix.Height * 0.05f;

				float  bt = rbd.Bottom + rmix.Height * 0.15f;

				gp0.AddPolygon(new PointF[] {
					new PointF(rbdx.Left,rbdx.Bottom),
					new PointF(rbd.Left,rbd.Top),
					new PointF(rbd.Left,rbd.Bottom),
					new PointF(rbdx.Left+d,bt),
					new PointF(rbdx.Right-d,bt),
					new PointF(rbd.Right,rbd.Bottom),
					new PointF(rbd.Right,rbd.Top),
					new PointF(rbdx.Right,rbdx.Bottom)
				});

				gp0e.CloseFigure();
				gp0e.AddLine(rbd.Left,rbd.Top,rbd.Right,rbd.Top);
				gp0e.CloseFigure();
				gp0e.AddLine(rbd.Left,rbd.Bottom,rbd.Right,rbd.Bottom);

				PointF  funnelTip =
					new PointF((rbd.Left+rbd.Right)*0.5f,bt);
				rbd.X = rmix.Left + rmix.Width * 0.05f;
				rbd.Y = rmix.Top + rmix.Height * 0.3f;
				rbd.Width = rmix.Width * 0.50f;
				rbd.Height = rmix.Height * 0.52f;

				gp1.Reset();
				gp1.AddRectangle(rbd);

				lgb1 = new LinearGradientBrush(rbd, Color.Gray,Color.LightGray,LinearGradientMode.Horizontal);


				// The three nozzles sit at w/2, 3w/2 and 5w/2 across the lower box.
				w = rbd.Width / 3f;

				float[]  xs = new float[3];
				xs[0] = rbd.Left + w / 2f;
				xs[1] = xs[0] + w;
				xs[2] = xs[1] + w;

				rbdx.Width = w * 0.7f;
				rbdx.Height = rbdx.Width * 0.37f;
				rbdx.Y = rbd.Top - rbdx.Height;

				if ( gp2 == null ) {
					gp2 = new GraphicsPath[3];
					lgb2 = new LinearGradientBrush[3];
					for ( int i=0; i < 3; i++ )
						gp2[i] = new GraphicsPath();
				}

				float  top = rbdx.Top-rbdx.Height*0.5f;

				for ( int i=0; i < xs.Length; i++ ) {
					rbdx.X = xs[i] - rbdx.Width / 2f;

					lgb2[i] = new LinearGradientBrush(rbdx, Color.Gray,Color.LightGray,LinearGradientMode.Horizontal);
						
					gp2[i].Reset();
					gp2[i].AddPolygon(new PointF[] {
						new PointF(rbdx.Left,rbdx.Bottom),
						new PointF(rbdx.Left,rbdx.Top),
						new PointF(xs[i],top),
						new PointF(rbdx.Right,rbdx.Top),
						new PointF(rbdx.Right,rbdx.Bottom),
					});
				}

				gp4.Reset();
				gp4.AddLines(new PointF[] {
					new PointF(xs[0],rbd.Bottom),
					new PointF(xs[0],rmix.Bottom),
					new PointF(xs[1],rmix.Bottom),
					new PointF(xs[1],rbd.Bottom)
				});
				// StartFigure keeps each polyline separate, so no connecting segment is drawn
				// between them.
				gp4.StartFigure();
				gp4.AddLines(new PointF[] {
					new PointF(xs[2],rbd.Bottom),
					new PointF(xs[2],rmix.Bottom),
					new PointF(funnelTip.X,rmix.Bottom),
					funnelTip
				});
				gp4.StartFigure();
				gp4.AddLines(new PointF[] {
					new PointF(xs[2],top),
					new PointF(xs[2],rmix.Top),
					new PointF(xs[1],rmix.Top),
					new PointF(xs[1],top),
				});

				mixOUT.X = rmix.Left-4;
				mixOUT.Y = rmix.Top;


				gp4.StartFigure();
				gp4.AddLines(new PointF[] {
					mixOUT,
					new PointF(xs[0],rmix.Top),
					new PointF(xs[0],top)
				});
				gp4.StartFigure();
				gp4.AddLines(new PointF[] {
					mixINs[0],
					pts[0],
					new PointF(rightX,pts[0].Y)
				});
				gp4.StartFigure();
				gp4.AddLines(new PointF[] {
					mixINs[2],
					pts[2],
					new PointF(leftX,pts[2].Y)
				});

				gp4e.Reset();
				gp4e.AddLine(mixINs[1],pts[1]);


				// Moves the external pipe endpoints one pixel outward from the mixer lines.
				float  ofs = 1;

				mixINs[0].Y -= ofs;
				mixINs[1].Y -= ofs;
				mixINs[2].Y -= ofs;
				mixOUT.X -= ofs;

				if ( N > 3 )
					N = 3;

				// Each pump outlet rises pmpItv/4, then runs across to its inlet's X; the mixer
				// outlet runs to ptOut's height and then right.
				ptAs = new PointF[pmpOUTs.Length];
				ptBs = new PointF[pmpOUTs.Length];

				for ( int i=0; i < N; i++ ) {
					ptAs[i] = pmpOUTs[i];
					ptAs[i].Y -= pmpItv * 0.25f;

					ptBs[i] = ptAs[i];
					ptBs[i].X = mixINs[i].X;
				}

				ptC = ptOut;
				ptC.X = mixOUT.X;
			}

			// Single-outlet route for a valve or at most one pump pair; it overwrites ptAs, ptBs
			// and ptC so that the path ends 5% of the width before the right edge, then reaches
			// ptOut.
			if ( pmpOUTs != null && pmpOUTs.Length > 0 ) {
				if ( pbValve != null || N <= 1 ) {
					ptC = ptOut;
					ptC.X -= Width * 0.05f;

					ptAs = new PointF[1];
					ptBs = new PointF[1];

					ptAs[0] = pmpOUTs[0];
					ptAs[0].Y -= pmpItv * 0.25f;
					ptBs[0] = ptAs[0];
					ptBs[0].X = ptC.X;

				}
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			PumpData  data = this.data as PumpData;
			GradientData gd = data.grdt;

			Graphics  g = e.Graphics;
			g.SmoothingMode = SmoothingMode.AntiAlias;

			// Solvent boxes draw into this panel's Graphics.
			for ( int i=0; i < pbSolvs.Length; i++ ) {
				SolventPB  pb = pbSolvs[i];
				pb.OnPaint(e);
			}

			if ( pbValve != null ) {
				pbValve.OnPaint(e);

				// Valve outlet drops to pmpItv/2 below the first pump inlet, runs across, then
				// rises into the inlet.
				if ( pmpINs.Length > 0 ) {
					PointF  ptA = pmpINs[0];
					ptA.Y += pmpItv * 0.5f;

					PointF  ptB = pbValve.OUT;
					ptB.Y = ptA.Y;

					DrawPipe(g, this.BackColor,
						pbValve.OUT,ptB,ptA,pmpINs[0]);
				}
			}

			if ( pbValve != null ) {

				// In the valve layout, each pipe takes its solvent's colour.
				for ( int i=0; i < solvOUTs.Length; i++ ) {
					Color  color = gd.SolvNo(i).color;

					DrawPipe(g, color,
						solvOUTs[i],ptSolvA[i],valveINs[i]);
				}
			}
			else {
				for ( int i=0; i < N; i++ ) {
					DrawPipe(g, this.BackColor,
						solvOUTs[i],ptSolvA[i],ptSolvB[i],ptSolvC[i],
						ptSolvD[i],pmpINs[i]);
				}
			}

			if ( mixer ) {
				g.FillPath(lgb0,gp0);
				g.DrawPath(Pens.Gray, gp0e);

				g.FillPath(lgb1,gp1);
				g.DrawPath(Pens.Gray, gp1);

				for ( int i=0; i < gp2.Length; i++ )
					g.FillPath(lgb2[i],gp2[i]);

				PipeLine(g,false, gp4);
				PipeLine(g,true, gp4e);
			}

			// Pump outlets go to their mixer inlets, and the mixer outlet goes to the panel exit.
			if ( pbValve == null && N >= 2 ) {
				for ( int i=0; i < N; i++ ) {
					DrawPipe(g, this.BackColor,
						pmpOUTs[i],ptAs[i],ptBs[i],mixINs[i]);
				}

				DrawPipe(g, this.BackColor,
					mixOUT,ptC,ptOut);
			}

			// Uses the single-outlet points set at the end of OnSizeChanged.
			if ( pmpOUTs != null && pmpOUTs.Length > 0 ) {
				if ( pbValve != null || N <= 1 ) {
					DrawPipe(g,this.BackColor,
						pmpOUTs[0],ptAs[0],ptBs[0],ptC,ptOut);
				}
			}
		}
	}
}
