/*
 * Edits a calibration against an opened standard chromatogram. Peaks from the standard are added
 * as level points to compounds, the user edits compound and point settings, and edits recompute
 * the fit with CalculateFunc before redrawing through refresh. refresh rebuilds the compound and
 * standard grids and then calls refreshCmpd, which fills the point grid and invalidates the curve
 * panel. The filling flag is raised while controls are filled, so change handlers ignore these
 * updates from code. A user close only hides the window, keeping state between Show calls, and
 * open, close, load, save and edit actions are audited.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using HardCtrl;
using SysVI;
using BELRARIA.Account;
using BELRARIA.Audit;
using BELRARIA.Common;
using BELRARIA.Data;
using BELRARIA.Main;

namespace BELRARIA.Calib
{
	/// <summary>
	/// 校正窗口（.cal）：打开标样谱图，按校正点（水平）与浓度把峰加入组分（全部峰/已有峰/单个峰），
	/// 组分表（名称、保留时间、窗口、内标），当前组分的响应类型、曲线类型、原点方案，
	/// 校正点表（浓度、响应、因子、计算值、背离、记录数）与曲线图（方程、相关系数、残余），
	/// 保留时间/响应的重新校正方式，浓度单位与描述；打开/保存 .cal。
	/// </summary>
	public class CalGnlWin : Form
	{
		/// <summary>
		/// The operator passed to Show, used for audit records and when loading the standard. It
		/// may be null, in which case an empty name is used.
		/// </summary>
		User User;
		CaliGnl cali = new CaliGnl();
		/// <summary>
		/// The loaded standard chromatogram. It is disposed when replaced or closed.
		/// </summary>
		Chrom stand;
		/// <summary>
		/// The compound whose settings, points and curve are shown. refresh resets it to the first
		/// compound when it is no longer in cali.cmpds.
		/// </summary>
		Compound curCmpd;
		/// <summary>
		/// True while refresh or refreshCmpd fill controls, so the selection and change handlers do
		/// not treat filled values as user edits.
		/// </summary>
		bool filling;

		StrsCalGnlWin S = Strs.CalGnlWin;
		ToolStrip ts = new ToolStrip();
		ToolStripButton btnNew = new ToolStripButton(), btnOpen = new ToolStripButton(), btnSave = new ToolStripButton(),
			btnSaveas = new ToolStripButton(), btnOpenStand = new ToolStripButton(), btnCloseStand = new ToolStripButton(),
			btnAddAll = new ToolStripButton(), btnAddExist = new ToolStripButton(), btnAddPeak = new ToolStripButton(),
			btnDelCmpd = new ToolStripButton(), btnDelAllCmpds = new ToolStripButton(),
			btnClearDot = new ToolStripButton(), btnClearAllDots = new ToolStripButton();
		ToolStripLabel lbLevel = new ToolStripLabel(), lbAmount = new ToolStripLabel(), lbStand = new ToolStripLabel();
		ToolStripTextBox tbLevel = new ToolStripTextBox(), tbAmount = new ToolStripTextBox();

		SplitContainer split = new SplitContainer();
		DataGridView gv = new DataGridView(), gvStand = new DataGridView(), gvDots = new DataGridView();
		DataGridViewTextBoxColumn clmName = new DataGridViewTextBoxColumn(), clmRT = new DataGridViewTextBoxColumn(),
			clmWinL = new DataGridViewTextBoxColumn(), clmWinR = new DataGridViewTextBoxColumn(), clmIstd = new DataGridViewTextBoxColumn(),
			clmDots = new DataGridViewTextBoxColumn(), clmEqu = new DataGridViewTextBoxColumn(), clmR = new DataGridViewTextBoxColumn();
		DataGridViewTextBoxColumn clmsRT = new DataGridViewTextBoxColumn(), clmsArea = new DataGridViewTextBoxColumn(),
			clmsHeight = new DataGridViewTextBoxColumn(), clmsName = new DataGridViewTextBoxColumn();
		DataGridViewTextBoxColumn clmdLevel = new DataGridViewTextBoxColumn(), clmdAmount = new DataGridViewTextBoxColumn(),
			clmdResp = new DataGridViewTextBoxColumn(), clmdFactor = new DataGridViewTextBoxColumn(), clmdCalcu = new DataGridViewTextBoxColumn(),
			clmdDepart = new DataGridViewTextBoxColumn(), clmdRecs = new DataGridViewTextBoxColumn();
		Panel pnlCurve = new Panel(), pnlSet = new Panel(), pnlOpt = new Panel();
		ComboBox cbResp = new ComboBox(), cbCurve = new ComboBox(), cbOrigin = new ComboBox(), cbAdjRT = new ComboBox(), cbAdjResp = new ComboBox();
		TextBox tbFree = new TextBox(), tbUnit = new TextBox(), tbDescript = new TextBox();
		StatusStrip ss = new StatusStrip();
		ToolStripStatusLabel tsslb = new ToolStripStatusLabel();
		OpenFileDialog ofdCal = new OpenFileDialog(), ofdStand = new OpenFileDialog();
		SaveFileDialog sfdCal = new SaveFileDialog();

		public CalGnlWin()
		{
			this.Text = S.Title;
			this.Font = new Font("Tahoma", 9F);
			this.ClientSize = new Size(1200, 660);
			this.Icon = Images.RetIcon(Images.CaliWin.Icon);
			btnNew.Text = Strs.Common.New; btnOpen.Text = Strs.Common.Open; btnSave.Text = Strs.Common.Save; btnSaveas.Text = Strs.Common.Saveas;
			btnOpenStand.Text = S.OpenStand; btnCloseStand.Text = S.CloseStand;
			btnAddAll.Text = S.AddAllPeaks; btnAddExist.Text = S.AddExistPeaks; btnAddPeak.Text = S.AddPeak;
			btnAddAll.Image = Images.CaliWin.AddAllPeaks; btnAddExist.Image = Images.CaliWin.AddExistPeaks; btnAddPeak.Image = Images.CaliWin.AddPeak;
			btnDelCmpd.Text = S.DelCmpd; btnDelAllCmpds.Text = S.DelAllCmpds; btnClearDot.Text = S.ClearDot; btnClearAllDots.Text = S.ClearAllDots;
			lbLevel.Text = S.CaliDotNo; tbLevel.Text = "1"; tbLevel.Size = new Size(30, 23);
			lbAmount.Text = S.Amount; tbAmount.Text = "1"; tbAmount.Size = new Size(60, 23);
			ts.Items.AddRange(new ToolStripItem[] { btnNew, btnOpen, btnSave, btnSaveas, new ToolStripSeparator(), btnOpenStand, btnCloseStand, lbStand,
				new ToolStripSeparator(), lbLevel, tbLevel, lbAmount, tbAmount, btnAddAll, btnAddExist, btnAddPeak,
				new ToolStripSeparator(), btnDelCmpd, btnDelAllCmpds, btnClearDot, btnClearAllDots });
			// Every toolbar button goes to ts_Click, which dispatches by sender; labels and text
			// boxes are skipped.
			foreach (ToolStripItem it in ts.Items) if (it is ToolStripButton) it.Click += new EventHandler(ts_Click);

			// 组分表
			clmName.HeaderText = S.CmpdName; clmRT.HeaderText = S.PeakRT; clmWinL.HeaderText = S.LeftWidth; clmWinR.HeaderText = S.RightWidth;
			clmIstd.HeaderText = S.Internal; clmDots.HeaderText = S.CaliDotNo.TrimEnd(':'); clmEqu.HeaderText = S.Equation; clmR.HeaderText = S.CorrCoef;
			clmRT.ReadOnly = clmDots.ReadOnly = clmEqu.ReadOnly = clmR.ReadOnly = true;
			clmName.Width = 70; clmRT.Width = clmWinL.Width = clmWinR.Width = clmIstd.Width = 60; clmDots.Width = 40; clmR.Width = 70;
			clmEqu.Width = 200;
			gv.Columns.AddRange(new DataGridViewColumn[] { clmName, clmRT, clmWinL, clmWinR, clmIstd, clmDots, clmEqu, clmR });
			Grid(gv, DockStyle.Fill);
			gv.CellEndEdit += new DataGridViewCellEventHandler(gv_CellEndEdit);
			gv.SelectionChanged += new EventHandler(gv_SelectionChanged);

			// 标样峰表（添加峰：选中的一个峰）
			clmsRT.HeaderText = S.PeakRT; clmsArea.HeaderText = Strs.Result.area; clmsHeight.HeaderText = Strs.Result.height; clmsName.HeaderText = S.CmpdName;
			gvStand.Columns.AddRange(new DataGridViewColumn[] { clmsRT, clmsArea, clmsHeight, clmsName });
			Grid(gvStand, DockStyle.Bottom);
			gvStand.ReadOnly = true;
			gvStand.Height = 170;
			split.Panel1.Controls.Add(gv);
			split.Panel1.Controls.Add(gvStand);

			// 当前组分：响应类型、曲线类型、原点方案、自由响应因子
			cbResp.Items.AddRange(new object[] { Strs.Result.area, Strs.Result.height, Strs.Result.sqArea });
			cbCurve.Items.AddRange(new object[] { S.Free, S.PtToPt, S.Linear, S.Quadratic, S.Cubic });
			cbOrigin.Items.AddRange(new object[] { S.Ignore, S.With, S.Pass });
			cbAdjRT.Items.AddRange(new object[] { S.None, S.Average, S.Replace });
			cbAdjResp.Items.AddRange(new object[] { S.None, S.Average, S.Replace });
			pnlSet.Height = 30; pnlSet.Dock = DockStyle.Top;
			int x = 4;
			x = Field(pnlSet, x, S.RespStyle, cbResp, 80);
			x = Field(pnlSet, x, S.CurveStyle, cbCurve, 90);
			x = Field(pnlSet, x, S.OriginStyle, cbOrigin, 70);
			x = Field(pnlSet, x, S.FreeFactor.Replace("\n", ""), tbFree, 70);
			// DropDownList limits each box to its listed items, whose indexes are cast directly to
			// enum values.
			foreach (ComboBox cb in new ComboBox[] { cbResp, cbCurve, cbOrigin, cbAdjRT, cbAdjResp })
			{
				cb.DropDownStyle = ComboBoxStyle.DropDownList;
				cb.SelectedIndexChanged += new EventHandler(cb_Changed);
			}
			// Text boxes apply their value on Leave, not on every keystroke.
			tbFree.Leave += new EventHandler(cb_Changed);

			// 校正点表
			clmdLevel.HeaderText = S.CaliDotNo.TrimEnd(':'); clmdAmount.HeaderText = S.Amount; clmdResp.HeaderText = S.Resp;
			clmdFactor.HeaderText = S.Factor; clmdCalcu.HeaderText = S.Calcu; clmdDepart.HeaderText = S.Depart; clmdRecs.HeaderText = S.Records;
			gvDots.Columns.AddRange(new DataGridViewColumn[] { clmdLevel, clmdAmount, clmdResp, clmdFactor, clmdCalcu, clmdDepart, clmdRecs });
			Grid(gvDots, DockStyle.Bottom);
			// Only the amount column is editable; the other columns are computed in refreshCmpd.
			foreach (DataGridViewColumn c in gvDots.Columns) c.ReadOnly = c != clmdAmount;
			foreach (DataGridViewColumn c in gvDots.Columns) c.Width = 72;
			gvDots.Height = 170;
			gvDots.CellEndEdit += new DataGridViewCellEventHandler(gvDots_CellEndEdit);

			pnlCurve.Dock = DockStyle.Fill;
			pnlCurve.BackColor = Color.White;
			pnlCurve.Paint += new PaintEventHandler(pnlCurve_Paint);
			pnlCurve.Resize += delegate { pnlCurve.Invalidate(); };
			split.Panel2.Controls.Add(pnlCurve);
			split.Panel2.Controls.Add(pnlSet);
			split.Panel2.Controls.Add(gvDots);
			split.Dock = DockStyle.Fill;

			// 浓度单位、调整（保留时间/响应）、描述
			pnlOpt.Height = 30; pnlOpt.Dock = DockStyle.Bottom;
			x = Field(pnlOpt, 4, S.AmountUnit, tbUnit, 60);
			x = Field(pnlOpt, x, S.AdjPeakRT, cbAdjRT, 80);
			x = Field(pnlOpt, x, S.AdjResp, cbAdjResp, 80);
			x = Field(pnlOpt, x, S.Descript, tbDescript, 300);
			tbUnit.Leave += new EventHandler(cb_Changed);
			tbDescript.Leave += new EventHandler(cb_Changed);

			ss.Items.Add(tsslb);
			Controls.Add(split); Controls.Add(pnlOpt); Controls.Add(ts); Controls.Add(ss);
			split.SplitterDistance = 660;

			ofdCal.Filter = sfdCal.Filter = g.Filter("Clarify " + S.Title, ".cal");
			ofdStand.Filter = g.Filter(".cdf");
			ofdCal.InitialDirectory = sfdCal.InitialDirectory = ofdStand.InitialDirectory = AppUtils.diData.FullName;
		}

		/// <summary>
		/// Must be called after the columns are added, because the sort mode is set per existing
		/// column. Unsortable columns keep row i aligned with index i of the source array.
		/// </summary>
		static void Grid(DataGridView g, DockStyle dock)
		{
			g.Dock = dock;
			g.AllowUserToAddRows = g.AllowUserToDeleteRows = false;
			g.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			g.MultiSelect = false;
			g.RowHeadersWidth = 24;
			g.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			foreach (DataGridViewColumn c in g.Columns) c.SortMode = DataGridViewColumnSortMode.NotSortable;
		}

		/// <summary>
		/// Places a label and then the control, and returns the next x. For a label 50 pixels wide
		/// at x 4 with width 80, the control goes to 56 and the method returns 146.
		/// </summary>
		static int Field(Panel p, int x, string text, Control c, int width)
		{
			Label lb = new Label();
			lb.Text = text;
			lb.AutoSize = true;
			lb.Location = new Point(x, 7);
			p.Controls.Add(lb);
			x += TextRenderer.MeasureText(text, p.Font).Width + 2;
			c.Location = new Point(x, 4);
			c.Width = width;
			p.Controls.Add(c);
			return x + width + 10;
		}

		public void Show(User user)
		{
			User = user;
			base.Show();
			audit(Operate.wOpen, this.Text);
			refresh();
		}

		void audit(Operate op, string descript)
		{
			MainWin.winAudit.AddAudit(op, User != null ? User.name : "", Target.CalGnl, descript);
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			base.OnFormClosing(e);
			// Only user closes are turned into hiding; other close reasons close the form
			// normally.
			if (e.CloseReason != CloseReason.UserClosing) return;
			e.Cancel = true;
			Hide();
			audit(Operate.wClose, this.Text);
		}

		void ts_Click(object sender, EventArgs e)
		{
			// A new calibration drops the current compound and is not audited.
			if (sender == btnNew) { cali = new CaliGnl(); curCmpd = null; }
			if (sender == btnOpen && ofdCal.ShowDialog() == DialogResult.OK) OpenCal(ofdCal.FileName);
			if (sender == btnSave || sender == btnSaveas)
			{
				// A file name that does not end in .cal, such as that of a new calibration, forces
				// the save dialog.
				if (sender == btnSaveas || !cali.fullName.EndsWith(".cal"))
				{
					if (sfdCal.ShowDialog() != DialogResult.OK) return;
					cali.fullName = sfdCal.FileName;
				}
				SaveCal(cali.fullName);
			}
			if (sender == btnOpenStand && ofdStand.ShowDialog() == DialogResult.OK) OpenStand(ofdStand.FileName);
			if (sender == btnCloseStand && stand != null)
			{
				stand.Dispose();
				stand = null;
				lbStand.Text = "";
			}
			if (sender == btnAddAll || sender == btnAddExist) AddPeaks(sender == btnAddAll, -1);
			// The current row index of gvStand is the peak index, because refresh fills those rows
			// in peak order.
			if (sender == btnAddPeak && gvStand.CurrentRow != null) AddPeaks(true, gvStand.CurrentRow.Index);
			if (sender == btnDelCmpd && curCmpd != null) DelCmpd(curCmpd);
			// foreach keeps walking the array it started with, while DelCmpd assigns a new one
			// each time, so every compound is visited.
			if (sender == btnDelAllCmpds)
				foreach (Compound c in cali.cmpds) DelCmpd(c);
			int level;
			// The level to clear comes from the toolbar level box; non-numeric text does nothing.
			if (sender == btnClearDot && int.TryParse(tbLevel.Text, out level)) { cali.ClearLevel(level); cali.CalculateFunc(); }
			if (sender == btnClearAllDots) { cali.ClearLevels(); cali.CalculateFunc(); }
			if (sender == btnDelCmpd || sender == btnDelAllCmpds || sender == btnClearDot || sender == btnClearAllDots)
				audit(Operate.Edit, ((ToolStripItem)sender).Text);
			// Every button ends here, so the grids always reflect the new state.
			refresh();
		}

		public bool OpenCal(string file)
		{
			// Loads into a fresh object, so a failed load leaves the current calibration
			// unchanged.
			CaliGnl c = new CaliGnl();
			if (!BaseClamp.Load(c.LoadFromFile, file, S.Title)) return false;
			c.fullName = file;
			c.CalculateFunc();
			cali = c;
			curCmpd = null;
			audit(Operate.OpenFile, cali.fullName);
			refresh();
			return true;
		}

		public bool SaveCal(string file)
		{
			// fullName is set before saving, so the title shows the new name even if the save
			// fails.
			cali.fullName = file;
			if (!BaseClamp.Save(cali.SaveToFile, cali.fullName)) return false;
			audit(Operate.SaveFile, cali.fullName);
			refresh();
			return true;
		}

		/// <summary>打开标样谱图并按其处理参数积分，积分完成后刷新峰表。</summary>
		public bool OpenStand(string file)
		{
			Chrom c = AppUtils.cdf.Load(User != null ? User.name : "", file, false);
			if (c == null) return false;
			if (stand != null) stand.Dispose();
			stand = c;
			lbStand.Text = Path.GetFileName(c.fullName);
			// The peak table stays empty while IsProcessing is true; the callback refreshes once
			// integration completes.
			stand.ProcCurArchive(true, delegate { refresh(); });
			return true;
		}

		void DelCmpd(Compound cmpd)
		{
			// Besides removing the compound, this clears every internal-standard reference to it,
			// then refits.
			List<Compound> l = new List<Compound>(cali.cmpds);
			l.Remove(cmpd);
			cali.cmpds = l.ToArray();
			foreach (Compound c in cali.cmpds)
				if (c.info.istd == cmpd) c.info.istd = null;
			if (curCmpd == cmpd) curCmpd = null;
			cali.CalculateFunc();
		}

		/// <summary>
		/// 标样的峰按保留时间加入组分的第level个校正点，浓度为工具栏的浓度：one &lt; 0 时全部峰
		/// （addNew时无匹配组分则新建，否则只加到已有组分），否则只加标样的第one个峰。
		/// </summary>
		void AddPeaks(bool addNew, int one)
		{
			int level; float amount;
			// Does nothing without a standard, or while it is still being integrated.
			if (stand == null || stand.IsProcessing) return;
			if (!int.TryParse(tbLevel.Text, out level) || !float.TryParse(tbAmount.Text, out amount)) return;
			// Units come from the signal unit; area gets the unit with .s appended, and height and
			// squared area use it as is.
			string unit = stand.signal.sigUnit.ToString();
			for (int i = 0; i < stand.signal.PeaksNum; i++)
			{
				if (one >= 0 && i != one) continue;
				Peak pk = stand.signal.RetPeak(i);
				// Solvent peaks are never added.
				if (pk.solvent) continue;
				Compound cmpd = cali.Add_LvDot(addNew, level, pk.pkRT, pk.area, pk.height, pk.sqArea, unit + ".s", unit, unit);
				// A null result means the peak was not added, for example when only existing
				// compounds are wanted.
				if (cmpd == null) continue;
				// Unnamed compounds get C plus their 1-based position, so the third compound
				// becomes C3.
				if (cmpd.info.name == "") cmpd.info.name = "C" + (Array.IndexOf(cali.cmpds, cmpd) + 1);
				// The toolbar amount overwrites the amount at this level, even for a level that
				// already existed.
				cmpd.Level(level).amount = amount;
				if (curCmpd == null) curCmpd = cmpd;
			}
			cali.CalculateFunc();
			audit(Operate.Edit, S.CaliDotNo + level + " " + S.Amount + ": " + amount + " <" + lbStand.Text + ">");
		}

		void gv_SelectionChanged(object sender, EventArgs e)
		{
			// Ignores selection changes caused by refresh filling the grid, and those during
			// disposal.
			if (filling || Disposing || IsDisposed || gv.CurrentRow == null) return;
			curCmpd = gv.CurrentRow.Tag as Compound;
			refreshCmpd();
		}

		/// <summary>组分名不能为空：空名被拒绝，保留原名。内标按组分名选择（空为无内标）。</summary>
		void gv_CellEndEdit(object sender, DataGridViewCellEventArgs e)
		{
			Compound c = gv.Rows[e.RowIndex].Tag as Compound;
			object v = gv.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
			string s = v == null ? "" : v.ToString().Trim();
			float f;
			// Blank names are rejected; the deferred refresh puts the old name back in the cell.
			if (e.ColumnIndex == clmName.Index && s != "") c.info.name = s;
			// Negative or non-numeric widths are ignored in the same way.
			if (e.ColumnIndex == clmWinL.Index && float.TryParse(s, out f) && f >= 0) c.info.winLeft = f;
			if (e.ColumnIndex == clmWinR.Index && float.TryParse(s, out f) && f >= 0) c.info.winRight = f;
			if (e.ColumnIndex == clmIstd.Index)
			{
				// Cleared first, so text that matches no other compound removes the internal
				// standard. With duplicate names, the last match wins.
				c.info.istd = null;
				c.info.istd_no = -1;
				for (int i = 0; i < cali.cmpds.Length; i++)
					if (cali.cmpds[i] != c && cali.cmpds[i].info.name == s) { c.info.istd = cali.cmpds[i]; c.info.istd_no = i; }
				cali.CalculateFunc();
			}
			// Deferred so the grid is rebuilt only after the edit event has finished.
			BeginInvoke(new MethodInvoker(refresh));
		}

		void gvDots_CellEndEdit(object sender, DataGridViewCellEventArgs e)
		{
			LvDot d = gvDots.Rows[e.RowIndex].Tag as LvDot;
			object v = gvDots.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
			float f;
			// Non-numeric amounts are ignored, and refresh restores the previous value.
			if (d != null && v != null && float.TryParse(v.ToString(), out f)) d.amount = f;
			cali.CalculateFunc();
			BeginInvoke(new MethodInvoker(refresh));
		}

		void cb_Changed(object sender, EventArgs e)
		{
			// Ignores the SelectedIndex and Text assignments made while refreshing.
			if (filling) return;
			if (curCmpd != null)
			{
				float f;
				// Combo indexes are cast straight to the enums, so item order must match enum
				// order.
				if (sender == cbResp) curCmpd.respStyle = (RespStyle)cbResp.SelectedIndex;
				if (sender == cbCurve) curCmpd.curve = (CurveStyle)cbCurve.SelectedIndex;
				if (sender == cbOrigin) curCmpd.origin = (OriginStyle)cbOrigin.SelectedIndex;
				if (sender == tbFree && float.TryParse(tbFree.Text, out f)) curCmpd.freeFactor = f;
			}
			if (sender == cbAdjRT) cali.rmRT = (RecaliMode)cbAdjRT.SelectedIndex;
			// Changing the response recalibration mode also calls SetRecaliMode, unlike the
			// retention-time mode.
			if (sender == cbAdjResp) { cali.rmResp = (RecaliMode)cbAdjResp.SelectedIndex; cali.SetRecaliMode(); }
			if (sender == tbUnit) cali.cmpdUnit = tbUnit.Text;
			if (sender == tbDescript) cali.descript = tbDescript.Text;
			cali.CalculateFunc();
			refresh();
		}

		void refresh()
		{
			filling = true;
			this.Text = S.Title + " - " + Path.GetFileName(cali.fullName);
			// Keeps curCmpd valid after deletions or loads, falling back to the first compound or
			// to null.
			if (Array.IndexOf(cali.cmpds, curCmpd) < 0) curCmpd = cali.cmpds.Length > 0 ? cali.cmpds[0] : null;
			gv.RowCount = cali.cmpds.Length;
			for (int i = 0; i < cali.cmpds.Length; i++)
			{
				Compound c = cali.cmpds[i];
				DataGridViewRow row = gv.Rows[i];
				row.Tag = c;
				row.Cells[clmName.Index].Value = c.info.name;
				row.Cells[clmRT.Index].Value = c.info.pkRT.ToString("0.000");
				row.Cells[clmWinL.Index].Value = c.info.winLeft;
				row.Cells[clmWinR.Index].Value = c.info.winRight;
				row.Cells[clmIstd.Index].Value = c.info.istd != null ? c.info.istd.info.name : "";
				row.Cells[clmDots.Index].Value = c.dots.Length;
				bool istd = c.info.istd != null;
				// With an internal standard, the equation and r come from the internal fit (i
				// fields) instead of the external one.
				row.Cells[clmEqu.Index].Value = equation(c, istd ? c.iCoef : c.eCoef);
				float r = istd ? c.iR : c.eR;
				row.Cells[clmR.Index].Value = float.IsNaN(r) ? "" : r.ToString("0.00000");
				// Moves the grid selection to curCmpd; the SelectionChanged this causes is ignored
				// because filling is set.
				if (c == curCmpd && gv.CurrentRow != row) gv.CurrentCell = row.Cells[0];
			}
			// Shows no peaks while the standard is integrating.
			int n = stand == null || stand.IsProcessing ? 0 : stand.signal.PeaksNum;
			gvStand.RowCount = n;
			for (int i = 0; i < n; i++)
			{
				Peak pk = stand.signal.RetPeak(i);
				// Names each standard peak after the compound matched by its retention time.
				Compound c = cali.FindCompound(pk.pkRT);
				DataGridViewRow row = gvStand.Rows[i];
				row.Cells[clmsRT.Index].Value = pk.pkRT.ToString("0.000");
				row.Cells[clmsArea.Index].Value = pk.area.ToString("0.000");
				row.Cells[clmsHeight.Index].Value = pk.height.ToString("0.000");
				row.Cells[clmsName.Index].Value = c != null ? c.info.name : "";
			}
			tbUnit.Text = cali.cmpdUnit;
			tbDescript.Text = cali.descript;
			cbAdjRT.SelectedIndex = (int)cali.rmRT;
			cbAdjResp.SelectedIndex = (int)cali.rmResp;
			tsslb.Text = stand == null ? "" : lbStand.Text + ": " + n + " peaks";
			filling = false;
			// Runs after filling is cleared; refreshCmpd raises and clears the flag itself.
			refreshCmpd();
		}

		/// <summary>当前组分：设置、校正点（计算值与背离即残差）、曲线图</summary>
		void refreshCmpd()
		{
			filling = true;
			Compound c = curCmpd;
			pnlSet.Enabled = c != null;
			if (c != null)
			{
				cbResp.SelectedIndex = (int)c.respStyle;
				cbCurve.SelectedIndex = (int)c.curve;
				cbOrigin.SelectedIndex = (int)c.origin;
				tbFree.Text = c.freeFactor.ToString();
			}
			gvDots.RowCount = c == null ? 0 : c.dots.Length;
			for (int i = 0; i < gvDots.RowCount; i++)
			{
				LvDot d = c.dots[i];
				float resp = d.Resp(c.respStyle), calc = Calcu(c, d);
				DataGridViewRow row = gvDots.Rows[i];
				row.Tag = d;
				row.Cells[clmdLevel.Index].Value = d.level;
				row.Cells[clmdAmount.Index].Value = d.amount;
				row.Cells[clmdResp.Index].Value = resp.ToString("0.000");
				// Response factor is amount divided by response; amount 2 with response 400 gives
				// 0.005.
				row.Cells[clmdFactor.Index].Value = (d.amount / resp).ToString("G5");
				row.Cells[clmdCalcu.Index].Value = float.IsNaN(calc) ? "" : calc.ToString("G5");
				// Departure is calculated minus entered amount; 2.1 against 2 gives 0.1. Both stay
				// blank when the calculated value is NaN.
				row.Cells[clmdDepart.Index].Value = float.IsNaN(calc) ? "" : (calc - d.amount).ToString("G4");
				row.Cells[clmdRecs.Index].Value = d.recs.Count;
			}
			filling = false;
			pnlCurve.Invalidate();
		}

		/// <summary>校正点的计算值：外标 f(响应)；有内标时 f(响应/内标响应)·内标浓度（同一校正点）。</summary>
		public static float Calcu(Compound c, LvDot d)
		{
			float resp = d.Resp(c.respStyle);
			// External standard: the amount is the fit evaluated at the response.
			if (c.info.istd == null) return c.AmountE(resp);
			LvDot s = c.info.istd.Level(d.level);
			// NaN when the internal standard has no point at this level. Response 500 against
			// internal 250 gives ratio 2; if AmountI(2) is 0.8 and the internal amount is 5, the
			// result is 4.
			return s == null ? float.NaN : c.AmountI(resp / s.Resp(c.respStyle)) * s.amount;
		}

		static string equation(Compound c, double[] coef)
		{
			// Point-to-point curves show a label instead of an equation.
			if (c.curve == CurveStyle.PtToPt) return Strs.CalGnlWin.PtToPt;
			if (coef == null || coef.Length == 0) return "";
			string s = "y = " + coef[0].ToString("G5");
			// Coefficients run from the constant upward; {1.2, -0.5, 3} gives y = 1.2 - 0.5x +
			// 3x^2.
			for (int i = 1; i < coef.Length; i++) s += (coef[i] < 0 ? " - " : " + ") + Math.Abs(coef[i]).ToString("G5") + "x" + (i > 1 ? "^" + i : "");
			return s;
		}

		/// <summary>曲线图：横轴响应（内标时响应比），纵轴浓度（内标时浓度比），校正点与拟合曲线，方程、r与残余。</summary>
		void pnlCurve_Paint(object sender, PaintEventArgs e)
		{
			Compound c = curCmpd;
			if (c == null) return;
			Graphics gr = e.Graphics;
			bool istd = c.info.istd != null;
			PointF[] pts = istd ? c.iPts : c.ePts;
			float r = istd ? c.iR : c.eR, rem = istd ? c.iRemnant : c.eRemnant;
			Font f = this.Font;
			gr.DrawString(c.info.name + "  " + (istd ? S.IntFunc : S.ExtFunc) + "  " + equation(c, istd ? c.iCoef : c.eCoef), f, Brushes.Black, 4, 4);
			gr.DrawString(S.CorrCoef + ": " + (float.IsNaN(r) ? "-" : r.ToString("0.00000")) + "    "
				+ S.Remnant + ": " + (float.IsNaN(rem) ? "-" : rem.ToString("G4")), f, Brushes.Black, 4, 22);
			// Margins leave room for the text and axis labels; a panel too small to draw a
			// 20-pixel area is skipped.
			Rectangle rc = new Rectangle(60, 48, pnlCurve.Width - 80, pnlCurve.Height - 80);
			if (rc.Width < 20 || rc.Height < 20) return;
			float xMax = 0, yMax = 0;
			foreach (PointF p in pts) { xMax = Math.Max(xMax, p.X); yMax = Math.Max(yMax, p.Y); }
			// With no positive responses, the x range falls back to 1, then gains 10% headroom.
			if (xMax <= 0) xMax = 1;
			xMax *= 1.1f;
			List<PointF> curve = new List<PointF>();
			if (c.curve == CurveStyle.PtToPt) curve.AddRange(pts);
			else
				for (int i = 0; i <= 100; i++)
				{
					// Samples 101 points of the fit across the x range; NaN and infinite values
					// are left out.
					float x = xMax * i / 100, y = istd ? c.AmountI(x) : c.AmountE(x);
					if (float.IsNaN(y) || float.IsInfinity(y)) continue;
					curve.Add(new PointF(x, y));
					yMax = Math.Max(yMax, y);
				}
			// The y range gets 5% headroom.
			if (yMax <= 0) yMax = 1;
			yMax *= 1.05f;
			// yMin stays 0 unless the curve goes negative, so the axis extends down only when
			// needed.
			float yMin = 0;
			foreach (PointF p in curve) yMin = Math.Min(yMin, p.Y);
			// Maps data to pixels: x runs 0 to xMax across the width, y runs yMin to yMax upward.
			// With xMax 10, the value 5 lands in the middle.
			Func<PointF, PointF> scr = p => new PointF(rc.Left + p.X / xMax * rc.Width, rc.Bottom - (p.Y - yMin) / (yMax - yMin) * rc.Height);
			gr.DrawRectangle(Pens.Gray, rc);
			StringFormat sfR = new StringFormat { Alignment = StringAlignment.Far };
			for (int i = 0; i <= 4; i++)
			{
				float vx = xMax * i / 4, vy = yMin + (yMax - yMin) * i / 4;
				PointF px = scr(new PointF(vx, yMin)), py = scr(new PointF(0, vy));
				gr.DrawLine(Pens.Gray, px.X, rc.Bottom, px.X, rc.Bottom + 4);
				gr.DrawString(vx.ToString("G4"), f, Brushes.Black, px.X - 15, rc.Bottom + 5);
				gr.DrawLine(Pens.Gray, rc.Left - 4, py.Y, rc.Left, py.Y);
				gr.DrawString(vy.ToString("G4"), f, Brushes.Black, rc.Left - 5, py.Y - 7, sfR);
			}
			gr.DrawString((istd ? S.iResp : S.Resp) + "  ->", f, Brushes.Gray, rc.Right - 160, rc.Bottom - 18);
			gr.DrawString((istd ? S.iAmount : S.Amount + " [" + cali.cmpdUnit + "]"), f, Brushes.Gray, rc.Left + 4, rc.Top + 2);
			// DrawLines needs at least two points.
			if (curve.Count > 1)
			{
				PointF[] cs = curve.ConvertAll(p => scr(p)).ToArray();
				gr.DrawLines(Pens.Blue, cs);
			}
			foreach (PointF p in pts)
			{
				PointF s = scr(p);
				gr.FillRectangle(Brushes.Red, s.X - 3, s.Y - 3, 6, 6);
			}
		}
	}
}
