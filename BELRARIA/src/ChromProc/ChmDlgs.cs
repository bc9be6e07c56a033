/*
 * Builds the small modal dialogs used by the chromatogram window, plus helper tags for its tool
 * strips and menus. Each dialog derives from ChmSmallDlg, adds its input rows with Row from top to
 * bottom, then calls Finish once to place OK/Cancel below the last row and size the form. Most
 * dialogs replace Form.ShowDialog with their own ShowDialog, which loads inputs before showing and
 * returns results only on OK. SaveChmDlg.Save can also be called without the dialog: it merges
 * pending audit trails into the file info, writes the file, and rolls the info back if the write
 * fails.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;

using SysVI;
using BELRARIA.Common;
using BELRARIA.Data;

namespace BELRARIA.ChromProc
{
	/// <summary>积分工具条按钮的Tag：积分事件与状态栏说明。</summary>
	public class ItgBtnTag
	{
		public ItgOperate operate;
		public string express;

		public ItgBtnTag(ItgOperate operate, string express)
		{
			this.operate = operate;
			this.express = express;
		}
	}

	/// <summary>移除标签菜单里的一项：以标签颜色显示。</summary>
	public class LabelMenuItem : ToolStripMenuItem
	{
		public LabelMenuItem(string text, GraphLabel label, EventHandler onClick)
			: base(text, null, onClick)
		{
			// The item takes the label's own color, so the menu entry matches the label it
			// removes.
			this.ForeColor = label.color;
		}
	}

	/// <summary>谱图文件打开对话框（.cdf/.dat/.txt）。</summary>
	public class MyOfdChrom
	{
		public OpenFileDialog OpenDialog = new OpenFileDialog();

		public DialogResult ShowDialog(IWin32Window owner)
		{
			return OpenDialog.ShowDialog(owner);
		}
	}

	/// <summary>小对话框的共同布局：一列标签+输入框，底部确定/取消。</summary>
	public class ChmSmallDlg : Form
	{
		protected Button btnOK = new Button(), btnCancel = new Button();
		/// <summary>
		/// Running top of the next row; Row advances it and Finish reads it, so every Row call must
		/// come before Finish.
		/// </summary>
		protected int y = 10;

		public ChmSmallDlg()
		{
			this.Font = new Font("Tahoma", 9F);
			this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			this.StartPosition = FormStartPosition.CenterParent;
			this.ShowInTaskbar = false;
			this.ClientSize = new Size(320, 100);
			btnOK.Text = Strs.Common.OK;
			btnCancel.Text = Strs.Common.Cancel;
			btnOK.DialogResult = DialogResult.OK;
			btnCancel.DialogResult = DialogResult.Cancel;
			this.AcceptButton = btnOK;
			this.CancelButton = btnCancel;
		}

		protected Control Row(string label, Control ctrl)
		{
			Label lb = new Label();
			lb.Text = label;
			lb.AutoSize = true;
			lb.Location = new Point(10, y + 3);
			ctrl.Location = new Point(100, y);
			// Narrow controls (under 60 px) and every text box are stretched to 205 px so the
			// input column lines up.
			if (ctrl.Width < 60 || ctrl is TextBox) ctrl.Width = 205;
			this.Controls.Add(lb);
			this.Controls.Add(ctrl);
			// Leaves a 6 px gap below each control; e.g. a 100 px ListBox placed at y=10 moves y
			// to 116.
			y += ctrl.Height + 6;
			return ctrl;
		}

		protected void Finish()
		{
			// The buttons sit 6 px under the last row, and the client height of y+40 leaves room
			// for their 24 px height.
			btnOK.Location = new Point(140, y + 6);
			btnCancel.Location = new Point(230, y + 6);
			btnOK.Size = btnCancel.Size = new Size(80, 24);
			this.Controls.Add(btnOK);
			this.Controls.Add(btnCancel);
			this.ClientSize = new Size(320, y + 40);
		}

		/// <summary>
		/// The button's BackColor is the chosen value itself; callers read it back from BackColor
		/// after the dialog closes.
		/// </summary>
		protected static Button ColorButton(Color color)
		{
			Button btn = new Button();
			btn.BackColor = color;
			btn.Click += delegate
			{
				ColorDialog cd = HardCtrl.g.dlgColor;
				// The picker opens on the current BackColor, and Cancel leaves that color
				// unchanged.
				cd.Color = btn.BackColor;
				if (cd.ShowDialog() == DialogResult.OK) btn.BackColor = cd.Color;
			};
			return btn;
		}
	}

	/// <summary>文本标签：文字、字体、颜色。</summary>
	public class LbTextDlg : ChmSmallDlg
	{
		TextBox tbText = new TextBox();
		Button btnFont = new Button(), btnColor;
		/// <summary>
		/// The font persists across ShowDialog calls, so the last chosen font becomes the next
		/// default.
		/// </summary>
		Font font = new Font(FontFamily.GenericSansSerif, 8.0f);

		public LbTextDlg()
		{
			this.Text = Strs.ChmGnlWin.LbTextDlg;
			Row(Strs.ChmGnlWin.Text, tbText);
			btnFont.Text = font.Name + ", " + font.Size;
			btnFont.Click += delegate
			{
				FontDialog fd = new FontDialog();
				fd.Font = font;
				if (fd.ShowDialog() == DialogResult.OK) { font = fd.Font; btnFont.Text = font.Name + ", " + font.Size; }
			};
			Row(Strs.ChmGnlWin.Font, btnFont);
			btnColor = ColorButton(Color.Purple);
			Row(Strs.General.Color, btnColor);
			Finish();
		}

		/// <summary>确定且文字不空时返回新的文本标签，否则null。</summary>
		public new LbText ShowDialog()
		{
			// Empty text is treated like Cancel, so the caller gets null in both cases.
			if (base.ShowDialog() != DialogResult.OK || tbText.Text == "") return null;
			LbText lb = new LbText();
			lb.text = tbText.Text;
			lb.font = font;
			lb.color = btnColor.BackColor;
			return lb;
		}
	}

	/// <summary>直线（箭头）标签：线型、线宽、颜色。</summary>
	public class LbLineDlg : ChmSmallDlg
	{
		ComboBox cbStyle = new ComboBox();
		NumericUpDown nudWidth = new NumericUpDown();
		Button btnColor;

		public LbLineDlg()
		{
			this.Text = Strs.ChmGnlWin.LbLineDlg;
			cbStyle.DropDownStyle = ComboBoxStyle.DropDownList;
			foreach (string s in Enum.GetNames(typeof(DashStyle)))
				if (s != "Custom") cbStyle.Items.Add(s);
			cbStyle.SelectedItem = DashStyle.DashDotDot.ToString();
			Row(Strs.ChmGnlWin.LineStyle, cbStyle);
			nudWidth.Minimum = 1; nudWidth.Maximum = 10; nudWidth.Value = 1;
			Row(Strs.ChmGnlWin.LineWidth, nudWidth);
			btnColor = ColorButton(Color.Purple);
			Row(Strs.General.Color, btnColor);
			Finish();
		}

		public new LbLine ShowDialog()
		{
			if (base.ShowDialog() != DialogResult.OK) return null;
			LbLine lb = new LbLine();
			lb.style = (DashStyle)Enum.Parse(typeof(DashStyle), (string)cbStyle.SelectedItem);
			// The width is limited to 1–10 by nudWidth and stored as an integer in par1.
			lb.par1 = (int)nudWidth.Value;
			lb.color = btnColor.BackColor;
			return lb;
		}
	}

	/// <summary>
	/// 自定义计算：名称与表达式（SysVI.Formula）。双击组分把"[组分名]"插入表达式，本组分插入"amount"。
	/// </summary>
	public class CusCalcuDlg : ChmSmallDlg
	{
		TextBox tbName = new TextBox(), tbFormula = new TextBox();
		ListBox lbCmpds = new ListBox();

		public CusCalcuDlg()
		{
			this.Text = Strs.Result.CusCalcu;
			Row(Strs.ConfigDlg.Name, tbName);
			Row(Strs.ChmGnlWin.Formula, tbFormula);
			lbCmpds.Height = 100;
			Row(Strs.ChmGnlWin.SelCmpd, lbCmpds);
			lbCmpds.DoubleClick += delegate
			{
				if (lbCmpds.SelectedIndex < 0) return;
				// Item 0 is the default-compound entry added in ShowDialog and is inserted as
				// amount; other names are bracketed. E.g. with formula "2*" and the caret at 2,
				// double-clicking X gives "2*[X]" and moves the caret to 5.
				string s = lbCmpds.SelectedIndex == 0 ? "amount" : "[" + lbCmpds.SelectedItem + "]";
				int at = tbFormula.SelectionStart;
				tbFormula.Text = tbFormula.Text.Insert(at, s);
				// Moving the caret past the insertion lets repeated double-clicks build the
				// expression from left to right.
				tbFormula.SelectionStart = at + s.Length;
				tbFormula.Focus();
			};
			Finish();
		}

		/// <summary>
		/// name and formula prefill the boxes and are overwritten only when the user confirms with
		/// OK.
		/// </summary>
		public DialogResult ShowDialog(string[] cmpds, ref string name, ref string formula)
		{
			// The list is rebuilt on each call, keeping the default entry at index 0, which the
			// double-click handler relies on.
			lbCmpds.Items.Clear();
			lbCmpds.Items.Add(Strs.ChmGnlWin.DftCmpd);
			lbCmpds.Items.AddRange(cmpds);
			tbName.Text = name;
			tbFormula.Text = formula;
			DialogResult dr = base.ShowDialog();
			if (dr == DialogResult.OK)
			{
				name = tbName.Text;
				formula = tbFormula.Text;
			}
			return dr;
		}
	}

	/// <summary>N2000数据文件(.dat)导入：文件里没有采样频率，由用户给出。</summary>
	public class N2kImportDlg : ChmSmallDlg
	{
		TextBox tbFile = new TextBox(), tbFreq = new TextBox();
		/// <summary>
		/// Last accepted sampling frequency; it is shown as the default next time and exposed
		/// through Freq.
		/// </summary>
		float freq = 1;

		public float Freq { get { return freq; } }

		public N2kImportDlg()
		{
			this.Text = Strs.ChmGnlWin.Import + " " + Strs.ChmGnlWin.N2kDataFile;
			tbFile.ReadOnly = true;
			Row(Strs.Common.File, tbFile);
			Row(Strs.ChmGnlWin.Freq, tbFreq);
			// With no DialogResult on OK, clicking it does not close the form; the handler below
			// closes it only after validation.
			btnOK.DialogResult = DialogResult.None;
			btnOK.Click += delegate
			{
				float f;
				// Only a parsable value above zero is accepted; e.g. "0" or "abc" shows the
				// message and leaves the dialog open with freq unchanged.
				if (float.TryParse(tbFreq.Text, out f) && f > 0) { freq = f; this.DialogResult = DialogResult.OK; }
				else MessageBox.Show(Strs.ChmGnlWin.CanntConfirmInterval, this.Text);
			};
			Finish();
		}

		public DialogResult ShowDialog(string file)
		{
			tbFile.Text = Path.GetFileName(file);
			tbFreq.Text = freq.ToString();
			return base.ShowDialog();
		}
	}

	/// <summary>
	/// 保存本程序的谱图文件：输入修改原因（审计追踪备注）与分析员，未保存的追踪记录连同当前处理参数写入文件。
	/// </summary>
	public class SaveChmDlg : ChmSmallDlg
	{
		TextBox tbFile = new TextBox(), tbAnalyst = new TextBox(), tbNote = new TextBox();

		public SaveChmDlg()
		{
			this.Text = Strs.Common.Save;
			tbFile.ReadOnly = true;
			Row(Strs.Common.File, tbFile);
			Row(Strs.ChmGnlWin.Analyst, tbAnalyst);
			tbNote.Multiline = true;
			tbNote.Height = 60;
			Row(Strs.InstruWin.Note, tbNote);
			Finish();
		}

		public DialogResult ShowDialog(Chrom chrom, string user, string file)
		{
			tbFile.Text = file;
			tbAnalyst.Text = chrom.info.analyst;
			// The note is cleared each time so an earlier remark is not reused for a new save.
			tbNote.Text = "";
			DialogResult dr = base.ShowDialog();
			if (dr != DialogResult.OK) return dr;

			// A failed write is reported as Cancel, so the caller treats the file as not saved.
			if (!Save(chrom, user, file, tbAnalyst.Text, tbNote.Text)) return DialogResult.Cancel;
			return dr;
		}

		/// <summary>
		/// 未保存的追踪记录（无记录时记一条"保存"）带上当前处理参数并入文件的追踪记录，再写文件。
		/// </summary>
		public static bool Save(Chrom chrom, string user, string file, string analyst, string note)
		{
			ChmInfo info = chrom.info;
			AuditTrail[] trails = chrom.tpTrails;
			// When nothing is pending, a single save entry naming the file is recorded, so every
			// save leaves a trail.
			if (trails.Length == 0)
				trails = new AuditTrail[] { new AuditTrail(user, TrailStyle.Singal, Strs.Common.Save + ": " + Path.GetFileName(file)) };
			// Reference to the trail array from before the appends, put back if the write fails.
			AuditTrail[] old = info.trails;
			for (int i = 0; i < trails.Length; i++)
			{
				// Each trail gets its own copy of the current processing parameters; a non-empty
				// note replaces the trail's note.
				trails[i].proc = chrom.tpProc.Clone();
				if (note != "") trails[i].note = note;
				HardCtrl.g.Append(ref info.trails, trails[i]);
			}
			string oldAnalyst = info.analyst;
			info.analyst = analyst;
			// Held across SaveFinish so chrom.tpTrails can be set back if the write fails.
			AuditTrail[] pending = chrom.tpTrails;
			chrom.SaveFinish();
			if (AppUtils.cdf.TrySave(chrom, file))
			{
				// Only after a successful write does the chromatogram take the new path, and its
				// signal is renamed to the file name without extension.
				chrom.fullName = file;
				chrom.signal.name = Path.GetFileNameWithoutExtension(file);
				return true;
			}
			// 写失败：恢复原状
			info.trails = old;
			info.analyst = oldAnalyst;
			chrom.tpTrails = pending;
			return false;
		}
	}
}
