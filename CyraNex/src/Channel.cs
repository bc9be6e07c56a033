/*
 * Channel takes each measured mV reading through Parse, can average the first readings into a zero
 * offset, subtracts that offset, and routes the result either to a Smooth or Hamming filter or
 * into a 10-value buffer. Every path ends in the GetData callback, tagged with the channel number
 * N. When extUse is on and a key arrives, Parse flushes the buffer and starts or ends a sample run
 * through the callbacks chosen by extStyle. Set must run before Parse so that N and the callbacks
 * are assigned. SmplPanel draws an injection valve whose animation moves one stage per paint once
 * Begin is called, and SmplData saves and loads the injection list and counter in a fixed order.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using HardCtrl;

namespace CyraNex
{
	// ---------------------------------------------------------------

        public class Channel : Ctrl, IChannel
	{
		/// <summary>
		/// Parse ignores a key press that comes less than this many ms after the last accepted one,
		/// so a second press 900 ms later is dropped.
		/// </summary>
		public const int	keyInterval = 1500;		// 按键重复响应间隔ms。
		/// <summary>
		/// Goes up by one on every Parse call that isn't cut short by the key debounce.
		/// </summary>
		public int			counter = 0;			// 本周期（inPerCycleFrom--inPerCycleTo）已经处理的数据袋数
		public DateTime		dtBegin = DateTime.Now;	// 仅在extUse==true时有用。
		private int			FilterNo_ = 0;
		private ArrayList	values = new ArrayList ();
		public bool			extUse;		// 外部菜单允许。
		/// <summary>
		/// Picks the key action in Parse: 0 begins a run, 1 ends and then begins one, and other
		/// values let OnBegSample's result decide.
		/// </summary>
		public int			extStyle;	// 外部菜单启动自动进样
		/// <summary>
		/// Subtracted from every raw mV in Parse, and replaced by the zero-array mean once
		/// calibration ends.
		/// </summary>
		public	float		zero_mAu = 0;

		public float		lst_mV;
		/// <summary>
		/// When non-null, each Parse call fills the next empty slot with the raw mV. On the first
		/// call that finds no empty slot, the mean becomes zero_mAu and this goes back to null.
		/// With three slots holding 1.0, 2.0 and 3.0, the fourth call sets the offset to 2.0.
		/// </summary>
		public Nullable<float>[] zero =null;
		private int		lastTick;
		/// <summary>
		/// Set puts this at -1, so the next Parse reports hard.Freq unless that value is also -1.
		/// </summary>
		private float		lstFreq = (float) 0;

		private	event	ChgFreq			OnChgFreq;
		private	event	GetData			OnGetData;
		public	event	AnalyseInject	OnBegSample;
		private	event	AnalyseStop		OnEndSample;
		private	event	CtrlsEnabled	OnInjectEnabled;
		private	event	AnalyseStop		OnRestart;

		/// <summary>
		/// Both filters send their output to OnDataProced, but FilterNo decides which one is fed
		/// data.
		/// </summary>
		public	Channel (Hard hard, string name) : base (hard, name)
		{
			FilterNo = 0;
			Smoo	= new Smooth ();
			Smoo.OnDataProced	+= new DataProced (OnDataProced);
			Hamm	= new Hamming ();
			Hamm.OnDataProced	+= new DataProced (OnDataProced);
		}

		// 滤波后的数据 (Smooth/Hamming 成批输出)
		private	void	OnDataProced (float[] dots)
		{
			// Passes the batches from whichever filter is active to GetData, tagged with this
			// channel's N.
			if (OnGetData != null)	OnGetData (N, dots);
		}

		/// <summary>
		/// Assigning the callbacks replaces any earlier ones. It then clears the pending values and
		/// filter state, so no data from before Set is emitted.
		/// </summary>
		public	void		Set	(int insCtrlN,	ChgFreq onChgFreq, GetData onGetData, AnalyseInject onBegSample, AnalyseStop onEndSample, CtrlsEnabled onInjectEnabled, AnalyseStop onRestart)
		{
			N = insCtrlN;
			OnChgFreq		= onChgFreq;
			OnGetData		= onGetData;
			OnBegSample		= onBegSample;
			OnEndSample		= onEndSample;
			OnInjectEnabled	= onInjectEnabled;
			OnRestart		= onRestart;
			ClearBuffer ();
			lstFreq	= (float) ( (-1.0) );
		}

		public		SignalUnit	SigUnit
		{
			get {	return	SignalUnit.mV;	}
		}

		/// <summary>
		/// 1 sends samples to Smooth, 2 to Hamming, and any other value uses raw batches of 10.
		/// </summary>
		public		int			FilterNo
		{
			get {			return	FilterNo_;	}
			set {			FilterNo_ = value;	}
		}

		private	Smooth		smoo;
		private	Hamming		hamm;
		private	string		cpFile;
		private	TimeSpan	runTime;

		public	Smooth	Smoo
		{
			get {								return	smoo;	}
			set {								smoo = value;	}
		}
		public	Hamming	Hamm
		{
			get {								return	hamm;	}
			set {								hamm = value;	}
		}
		public	string	CpFile
		{
			get {								return	cpFile;	}
			set {								cpFile = value;	}
		}

		public	TimeSpan	RunTime
		{
			get {								return	runTime;	}
			set {								runTime = value;	}
		}

		/// <summary>
		/// Drops raw values that have not been sent yet and resets both filters if they exist.
		/// </summary>
		public	void		ClearBuffer ()
		{
			values.Clear ();
			if (smoo != null)	smoo.Reset ();
			if (hamm != null)	hamm.ResetZ ();
		}

		private	bool	sampling = false;
		public	bool	Sampling
		{
			get	{	return	sampling;		}
			set	{	sampling = value;		}
		}

		public void Parse (float mV, bool key)
		{
			CyraNexHard	hard = base.Hard as CyraNexHard;

			// The assignment inside the call updates lstFreq, so each frequency change is reported
			// once.
			if (hard != null && hard.Freq != lstFreq	&& OnChgFreq != null)
				OnChgFreq (N, lstFreq = hard.Freq);

			if (zero != null && zero.Length > 0)
			{		// 取零点测量的平均值作为本次零点.
				int		i = 0;
				for (; i < zero.Length; i++)
				{
					if (! (zero[i].HasValue))
					{
						zero[i]	= mV;
						break;
					}
				}
				// Reached only when the loop found no empty slot, so the reading on this call is
				// not stored as a zero sample.
				if (i >= zero.Length)
				{
					float	sum = 0;
					for (i = 0; i < zero.Length; i++)
					{
						sum += zero[i].Value;
					}
					sum	/= zero.Length;
					zero_mAu	= sum;
					zero	= null;
				}
			}
			float	mvzero	= mV - zero_mAu;

			// Nothing is buffered or filtered while OnGetData is null. With a filter selected, the
			// values list stays unused.
			if (OnGetData != null && FilterNo == 1)	Smoo.GetData (mvzero);
			else if (OnGetData != null && FilterNo == 2)	Hamm.GetData (mvzero);
			else if (OnGetData != null)
			{
				values.Add (mvzero);
				// The raw path sends batches of exactly 10 and then clears them.
				if (values.Count >= 10)
				{
					OnGetData (N, ( float[] ) values.ToArray (typeof (float)));
					ClearBuffer ();
				}
			}

			if (extUse && key)
			{		// 自动进样 + 半自动分析
				int		tick = Environment.TickCount;
				// Returning early here also skips the lst_mV and counter updates for this reading.
				if (Math.Abs (tick - lastTick) < keyInterval)	return;
				lastTick	= tick;

				// 实测波形
				OnGetData (N, ( float[] ) values.ToArray (typeof (float)));
				ClearBuffer ();

				if (extStyle == 0)
				{	// 程后进样
					OnBegSample (N);
					OnInjectEnabled (false);
					dtBegin = DateTime.Now;
					Sampling	= true;
				}
				else if (extStyle == 1)
				{	// 程后进样及续
					OnEndSample (N);
					OnBegSample (N);
					OnInjectEnabled (false);
					dtBegin = DateTime.Now;
					Sampling	= true;
				}
				else if (OnBegSample (N))
				{	// 程中进样
					OnInjectEnabled (false);
					dtBegin = DateTime.Now;
					Sampling = true;
				}
				else
				{	// 程中进样及续
					OnEndSample (N);
					// Calls OnInjectEnabled(true) once for each other Channel on the same hardware
					// that isn't sampling.
					for (int i = 0; i < hard.ctrls.Length; i++)
					{
						if (hard.ctrls[i] is Channel && hard.ctrls[i] != this && ! ( hard.ctrls[i] as Channel ).Sampling)
							OnInjectEnabled (true);
					}
					Sampling	= false;
				}
			}

			// Keeps the last zero-corrected value, whichever path the sample took.
			lst_mV	= mvzero;
			counter++;
		}
        /// <summary>
        /// Joins the strings with a newline after each, so ("a","b") gives "a\nb\n". Text and
        /// colour are stored only when the page is a ChnlPage holding ChnlData.
        /// </summary>
        public void set_strs (Color color, params string[] strs)
        {
            string	str = "";
            {
                for (int i = 0; i < strs.Length; i++)
                    str	+= (strs[i] + "\n");
            }
            if (CtrlPage is ChnlPage && CtrlPage.data is ChnlData)
            {
                ChnlData	data	= CtrlPage.data as ChnlData;
                data.color	= color;
                data.str	= str;
            }
        }
	}

	// ---------------------------------------------------------------
	// ---------------------------------------------------------------

	public class SmplPanel : CtrlPanel
	{
		/// <summary>
		/// Animation stage: 0 idle, 1 fill port, 2 rotate, 3 jump to 17, 17 down to 5 fade colours,
		/// 4 rotate back to 0.
		/// </summary>
		int			state = 0;
		/// <summary>
		/// Rotor rotation in degrees, raised by 5 per paint in state 2 up to 60 and lowered back in
		/// state 4.
		/// </summary>
		float		angle = 0;
		PointF[]	pts = new PointF[6];
		PointF		ptIn, ptOut;
		RectangleF	rect;
		PointF		ptA, ptB;
		GraphicsPath gp0 = new GraphicsPath ();
		RectangleF	rcShot;
		RectangleF	rcShotB, rcShotT;
		/// <summary>
		/// Fill fraction of the port, raised by 0.1 per paint in state 1, so the state ends after
		/// about ten paints.
		/// </summary>
		float		shotF = 0;
		LinearGradientBrush
					lgb;
		RectangleF	rc1, rc2, rc3;
		GraphicsPath[]	gp4;
		Color[]		clr4;
		Pen			p4 = new Pen (Color.DimGray, 2);
		Pen			penSolvent = new Pen (Color.Blue, 2);
		Pen			penSample = new Pen (Color.DarkViolet, 2);
		Pen			pen3 = new Pen (Color.Black, 2);
		Pen			pen4 = new Pen (Color.Black, 2);
		GraphicsPath
					gpShank = new GraphicsPath ();
		LinearGradientBrush
					lgbShank;

		public SmplPanel (CtrlPage owner) : base (owner)
		{
			Width	= 160;
		}

		/// <summary>
		/// Only sets the stage. The animation moves one step each time OnPaint runs.
		/// </summary>
		public	void	Begin ()
		{
			state = 1;
		}

		/// <summary>
		/// OnPaint uses gp4, clr4 and the brushes built here, so a size change has to come before
		/// the first paint.
		/// </summary>
		protected override void OnSizeChanged (EventArgs e)
		{
			base.OnSizeChanged (e);
			// With Width 160 this gives 96, which is capped to 80, so rect is 80 by 120.
			int	width = Convert.ToInt32 (Math.Max (30, Width * 0.6f));
			rect.Width		= Math.Min (width, 80);
			rect.Height		= Convert.ToInt32 (rect.Width * 1.5f);
			rect.X	= 0;
			rect.Y	= Convert.ToInt32 (Height * rtYs[0] - rect.Height - 20);
			rc1.Width	= rc1.Height = rect.Width * 0.5f;
			rc1.X	= rect.Left + (rect.Width - rc1.Width) / 2;
			rc1.Y	= rect.Top + rect.Height * 0.4f;
			int	d = -4;
			rc2	= rc1;
			rc2.Inflate (d, d);
			rc3	= rc2;
			rc3.Inflate (d, d);

			double	x0 = (rc2.Left + rc2.Right) * 0.5;
			double	y0 = (rc2.Top + rc2.Bottom) * 0.5;
			float r = rc2.Width * 0.5f;
			// Six points 60 degrees apart on rc2's circle, starting at the right. With y pointing
			// down, they go clockwise.
			for (int ang = 0, i = 0; i < pts.Length; ang += 60, i++)
			{
				double	rd = ang * Math.PI / 180;
				pts[i].X	= Convert.ToSingle (x0 + r * Math.Cos (rd));
				pts[i].Y	= Convert.ToSingle (y0 + r * Math.Sin (rd));
			}

			if (gp4 == null)
			{
				gp4	= new GraphicsPath[4];
				clr4	= new Color[4];
				for (int i = 0; i < gp4.Length; i++)
				{
					gp4[i]	= new GraphicsPath ();
				}
			}
			for (int i = 0; i < gp4.Length; i++)
			{
				gp4[i].Reset ();
			}

			// 螺牙
			PointF	pt5 = new PointF (Convert.ToSingle (x0), Convert.ToSingle (y0));
			float	dx, dy;
			dx	= r * 1;
			dy	= r * 1;
			// ptA and ptB sit diagonally r away from pts[0] and pts[3]. The four Bezier segments
			// run pts[0] to ptA, to the centre, to ptB, to pts[3], and each gets its own clr4
			// colour.
			ptA	= pts[0];
			ptA.X	+= dx;
			ptA.Y	+= dy;
			ptB	= pts[3];
			ptB.X	-= dx;
			ptB.Y	-= dy;

			dx	= r * 1;
			dy	= r * 0.3f;

			PointF	p0, o;
			p0	= pts[0];
			p0.X	+= dx;

				o = ptA;
				o.X	+= dx;
				o.Y	-= dy;

			gp4[0].AddBezier (pts[0], p0, o, ptA);

			p0	= ptA;
			p0.X	-= dy;
			o	= pt5;
			gp4[1].AddBezier (ptA, p0, o, pt5);

				p0	= pt5;
				o = ptB;
				o.X	+= dy;

			gp4[2].AddBezier (pt5, p0, o, ptB);

			p0	= ptB;
			p0.X	-= dx;
			p0.Y	+= dy;
			o	= pts[3];
			o.X	-= dx;

			gp4[3].AddBezier (ptB, p0, o, pts[3]);

			// 枪管
			r	*= 0.5f;

			// StartFigure keeps the inlet, the outlet, the needle leg to the left edge and the
			// port line as separate, unconnected figures.
			gp0.Reset ();
			p0	= pts[2];
			p0.X	-= r;
			p0.Y	+= r;
			ptIn	= p0;
			ptIn.Y	= rect.Bottom;
			gp0.AddLines (new PointF[]{pts[2], p0, ptIn});
			gp0.StartFigure ();
			p0	= pts[1];
			p0.X	+= r;
			p0.Y	+= r;
			ptOut	= p0;
			ptOut.Y	= rect.Bottom;
			gp0.AddLines (new PointF[]{pts[1], p0, ptOut});

			// 枪头
			p0	= pts[4];
			p0.X	-= r;
			p0.Y	-= r;
			PointF	p1, p2;

			p1	= p0;
			p1.Y	= rect.Top + 5;

			p2	= p1;
			p2.X	= 0;

			gp0.StartFigure ();
			gp0.AddLines (new PointF[]{ pts[4], p0, p1, p2 });
			// 进样口
			p0	= pts[5];
			p0.X	+= r;
			p0.Y	-= r;
			gp0.StartFigure ();
			gp0.AddLine (pts[5], p0);
			// The port rectangle runs from 5 below rect's top down to 10 above the port line's
			// end.
			rcShot.Width	= rect.Width * 0.08f;
			rcShot.Height	= p0.Y - rect.Top - 10;
			rcShot.X	= p0.X - rcShot.Width / 2;
			rcShot.Y	= rect.Top + 5;
			rcShotB.Width	= rcShot.Width * 0.5f;
			rcShotB.Height	= p0.Y - rcShot.Bottom - 2;
			rcShotB.X	= p0.X - rcShotB.Width / 2;
			rcShotB.Y	= rcShot.Bottom + 1;
			rcShotT.Width	= rcShot.Width * 1.4f;
			rcShotT.Height	= 2f;
			rcShotT.X	= p0.X - rcShotT.Width / 2;
			rcShotT.Y	= rect.Top + 1;

			// 样品进样
			lgb	= new LinearGradientBrush (rcShot, Color.LightGray, penSample.Color, LinearGradientMode.ForwardDiagonal);

			// 尾座
			r	= rc1.Width * 0.6f;
			// Handle corners are placed around the origin at -46 to -33 degrees, on radii 0.6 and
			// 0.9 of rc1's width. OnPaint moves them to the rotor centre and rotates them by
			// angle.
			PointF[]	pss = new PointF[4];
			gpShank.Reset ();
			set (ref pss[0], r, -46f);
			set (ref pss[1], r, -33f);
			r	*= 1.5f;
			set (ref pss[3], r, -43f);
			set (ref pss[2], r, -36f);
			gpShank.AddPolygon (pss);
			lgbShank	= new LinearGradientBrush (pss[0], pss[2], Color.LightGray, Color.DimGray);
		}

		/// <summary>
		/// Converts polar (r, degrees) to a point relative to the origin.
		/// </summary>
		private	void	set (ref PointF pt, float r, float angle)
		{
			double	rd = angle * Math.PI / 180;
			pt.X	= Convert.ToSingle (r * Math.Cos (rd));
			pt.Y	= Convert.ToSingle (r * Math.Sin (rd));
		}

		protected override void OnPaint (PaintEventArgs e)
		{
			Graphics	g	= e.Graphics;
			g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

			g.DrawEllipse (p4, rc1);
			g.DrawEllipse (Pens.Gray, rc3);

			g.DrawRectangles (Pens.Gray, new RectangleF[]{rcShotB});
			switch (state)
			{
			case	0:
				clr4[3] = clr4[2] = clr4[1] = clr4[0] = pen3.Color = penSolvent.Color;
				shotF = 0;
				break;

			case	1:		// 开进样口
				g.FillRectangle (lgb, rcShot);
				g.DrawRectangles (Pens.Gray, new RectangleF[]{ rcShot,rcShotT });
				shotF	+= 0.1f;
				RectangleF	rcF	= rcShot;
				rcF.Height	*= shotF;
				g.FillRectangle (Brushes.LightGray, rcF);

				pen3.Color	= penSample.Color;
				// Segments switch to the sample colour one by one as shotF passes 0.25, 0.5, 0.75
				// and 0.95.
				clr4[0]	= shotF < 0.25 ? penSolvent.Color : penSample.Color;
				clr4[1]	= shotF < 0.50 ? penSolvent.Color : penSample.Color;
				clr4[2]	= shotF < 0.75 ? penSolvent.Color : penSample.Color;
				clr4[3]	= shotF < 0.95 ? penSolvent.Color : penSample.Color;
				if (shotF >= 1)	state = 2;
				break;

			case	2 :	// 取样
				g.DrawRectangles (Pens.Gray, new RectangleF[]{ rcShot,rcShotT });
				g.FillRectangle (Brushes.LightGray, rcShot);

				angle	+= 5;
				if (angle >= 60)	state = 3;
				break;

			case	3:	// 开枪塞
				g.DrawRectangles (Pens.Gray, new RectangleF[]{ rcShot,rcShotT });
				g.FillRectangle (Brushes.LightGray, rcShot);
				penSolvent.Color	= penSolvent.Color;
				// Jumping to 17 lets the default branch count down 16 to 4, turning segments back
				// to the solvent colour at 15, 13, 11, 9 and 7, before case 4 rotates back.
				state	= 17;
				break;

			case 4:	// 关枪塞，回30度
				g.DrawRectangles (Pens.Gray, new RectangleF[]{ rcShot,rcShotT });
				g.FillRectangle (Brushes.LightGray, rcShot);

				angle	-= 5;
				if (angle <= 0)	angle	= state	= 0;
				break;

			default:
				g.DrawRectangles (Pens.Gray, new RectangleF[]{ rcShot,rcShotT });
				g.FillRectangle (Brushes.LightGray, rcShot);
				state--;
				clr4[3]	= state > 15 ? penSample.Color : penSolvent.Color;
				clr4[2]	= state > 13 ? penSample.Color : penSolvent.Color;
				clr4[1]	= state > 11 ? penSample.Color : penSolvent.Color;
				clr4[0]	= state >  9 ? penSample.Color : penSolvent.Color;
				pen3.Color = state >  7 ? penSample.Color : penSolvent.Color;
				break;
			}

			g.DrawArc (penSolvent, rc2, angle + 60, 60);
			g.DrawArc (penSample, rc2, angle + 180, 60);
			g.DrawArc (pen3, rc2, angle + 300, 60);

			float	cx, cy;
			cx	= (rc2.Left + rc2.Right) * 0.5f;
			cy	= (rc2.Top + rc2.Bottom) * 0.5f;
			// Saves the transform and restores it afterwards, so only the handle is rotated.
			Matrix	mtx = g.Transform.Clone ();
			g.TranslateTransform (cx, cy);
			g.RotateTransform (angle);
			g.FillPath (lgbShank, gpShank);
			g.DrawPath (Pens.DimGray, gpShank);
			g.ResetTransform ();
			g.Transform	= mtx;

			for (int i = 0; i < gp4.Length; i++)
			{
				pen4.Color	= clr4[i];
				g.DrawPath (pen4, gp4[i]);
			}

			PipeLine (g, true, gp0);

			// Inlet pipes line up with the previous panel's outlet heights, or with 95% of the
			// height when there is none.
			float[]	ys0s = new float[]{0.95f};
			if (previous != null)
				ys0s = previous.rtYs;
			PointF	pt0, pt1, pt;
			pt0	= new PointF (rect.Left + ptIn.X, rect.Bottom + 2);
			pt1	= new PointF (rect.Left + ptOut.X, rect.Bottom + 2);
			for (int i = 0; i < ys0s.Length; i++)
			{
				pt	= new PointF (0, Height * ys0s[i]);
				PointF	ptm	= pt;
				ptm.X	= pt0.X;
				DrawPipe (g, BackColor, new PointF[]{ pt, ptm, pt0 });
			}
			for (int i = 0; i < rtYs.Length; i++)
			{
				pt	= new PointF (Width, Height * rtYs[i]);
				PointF	ptm	= pt;
				ptm.X	= pt1.X;
				DrawPipe (g, BackColor, new PointF[]{ pt1, ptm, pt });
			}

			// Expects base.data to be a SmplData.
			SmplData data	= base.data as SmplData;
			DrawTxt (g, data.str0s, 5, 5, StringAlignment.Near, data.color0);
			SizeF	szF;
			szF	= g.MeasureString (data.str1s, CtrlPanel.font);
			DrawTxt (g, data.str1s, Width - szF.Width - 5, rect.Bottom - szF.Height, StringAlignment.Near, data.color1);
		}
	}

	// ---------------------------------------------------------------

	public class	SmplData : CtrlData
	{
		/// <summary>
		/// DefaultData replaces this with exactly one new Injection.
		/// </summary>
		public Injection[]	injs	= new Injection[0];
		public int			counter	= 1;

		public Color		color0	= Color.Blue;
		public Color		color1	= Color.Blue;
		public string		str0s	= "?";
		public string		str1s	= "?";

		public override void DefaultData ()
		{
			base.DefaultData ();

			insWinWidth	= 160;

			Array.Resize (ref injs, 1);
			injs[0]	= new Injection ();
		}

		/// <summary>
		/// Resizes injs to the source's length and reuses existing Injection objects. Any exception
		/// makes it return false.
		/// </summary>
		public override bool LoadFrom (Object obj)
		{
			if (! (base.LoadFrom (obj)))	return	false;
			SmplData data = obj as SmplData;
			try
			{
				Array.Resize (ref injs, data.injs.Length);
				for (int i = 0; i < injs.Length; i++)
				{
					if (injs[i] == null)	injs[i]	= new Injection ();
					injs[i].LoadFrom (data.injs[i]);
				}
				counter	= data.counter;
				return	true;
			}
			catch
			{	return	false;	}
		}

		/// <summary>
		/// Layout: base data, injection count, each injection, then counter. Load must read in this
		/// same order.
		/// </summary>
		public override void Save (System.IO.BinaryWriter bw)
		{
			base.Save (bw);
			bw.Write (injs.Length);
			for (int i = 0; i < injs.Length; i++)	injs[i].sl_Save (bw);
			bw.Write (counter);
		}

		/// <summary>
		/// Reads the count first and resizes injs to it, so the array matches what was saved.
		/// </summary>
		public override void Load (System.IO.BinaryReader br)
		{
			base.Load (br);
			Array.Resize (ref injs, br.ReadInt32 ());
			for (int i = 0; i < injs.Length; i++)
			{
				if (injs[i] == null)	injs[i]	= new Injection ();
				injs[i].sl_Load (br);
			}
			counter	= br.ReadInt32 ();
		}

		/// <summary>
		/// Prints nothing and reports success.
		/// </summary>
		override public bool Print (Graphics g, bool vMode, int HEIGHT, Font ftItem, Font ftValue, Color clrItem, Color clrValue, ref float CurY)
		{
			return	true;
		}
	}
}
