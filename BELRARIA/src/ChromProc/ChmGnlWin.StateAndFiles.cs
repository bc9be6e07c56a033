/*
 * Holds the chromatogram window's state and its file handling. Show and OnFormClosing keep a
 * single window instance that a user close hides rather than disposes, and each open and close is
 * written to the audit log. The file browser fills gvFiles with the .cdf files of the selected
 * folder and keeps the list current through the watcher. The watcher handlers pass each event to a
 * notifier, and WndProc applies the custom FD_ messages, reading file paths from BSTR pointers in
 * the message parameters. open_file adds each loaded chromatogram and then opens the next path
 * queued in alFiles.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using HardCtrl;
using SysVI;
using BELRARIA.Account;
using BELRARIA.Audit;
using BELRARIA.Common;
using BELRARIA.Data;
using BELRARIA.Display;
using BELRARIA.Main;

namespace BELRARIA.ChromProc
{
	public partial class ChmGnlWin : Form
	{
		#region 窗口状态
		/// <summary>
		/// Private message numbers above WM_USER (0x0400), so they do not clash with system
		/// messages; WndProc dispatches on them.
		/// </summary>
		const int WIN_REFRESH = 0x0400 + 100, FD_CREATED = 0x0400 + 101, FD_DELETED = 0x0400 + 102, FD_RENAMED = 0x0400 + 103;

		User User;
		Chrom curChrom;
		SSTCmpd curCmpd;
		AuxStyle au;
		bool Sensor;
		ToolStripButton btnManuInteg;
		SysVI.Peak pkComb;
		float[] n2k_values = new float[0];
		BackgroundWorker bgwOF;

		ChromProcDlg dlgAutoProc;
		CusCalcuDlg dlgCusCalcu;
		LbLineDlg dlgLbLine;
		LbTextDlg dlgLbText;
		SaveChmDlg dlgSaveChm;
		MyOfdChrom ofdChrom;
		OpenFileDialog ofdCP, ofdCalib, ofdSST, ofdSpec;
		SaveFileDialog sfdChrom, sfdSST;

		int[] dft_gvRlt, dft_gvCombRlt, dft_gvPerform, dft_gvSmyCom, dft_gvSstCmpd;
		int oriColumnCount;
		string[] smyParas;

		// 打印
		int i_prt, c_prt, item, part, r;
		string strEx, cmpd_sst;
		Chrom[] prtChroms = new Chrom[0];
		string[] chmsName = new string[0], specsName = new string[0];
		bool chmsComb, specsComb;
		Spectrum[] specs = new Spectrum[0];
		GvHeaders[] ghCombRlt, ghSmy, gh_sst_cmpd, gh_sst_cmpds;
		// Chrom.docuPage读取
		internal static GvHeaders[] gh_integ, gh_rlt, gh_pfm, gh_audit;

		TabPage TpChmWin
		{
			get { return tcChromWin.SelectedTab; }
			set { tcChromWin.SelectedTab = value; }
		}

		TabPage TpResult
		{
			get { return tcResult.SelectedTab; }
			set { tcResult.SelectedTab = value; }
		}

		ScanDis DisScan
		{ get { return scp.dis; } }
		#endregion

		/// <summary>以登录用户打开（或再次显示）窗口。</summary>
		public void Show(User user)
		{
			this.User = user;
			// The graph panel and the scan display share one options object, so a change to it
			// affects both.
			pnlGraph.dis.opt = DisScan.opt = user.Opt;
			base.Show();
			AddAudit(Operate.wOpen, this.Text);
			WinRefresh();
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			// Only a user close is turned into a hide; closes for other reasons, such as
			// application exit, proceed normally.
			base.OnFormClosing(e);
			// 主窗口保留本窗口实例，关闭只隐藏
			if (e.CloseReason == CloseReason.UserClosing)
			{
				e.Cancel = true;
				Hide();
				AddAudit(Operate.wClose, this.Text);
			}
		}

		void AddAudit(Operate operate, string descript)
		{
			// An empty user name is logged when no user has been set yet.
			MainWin.winAudit.AddAudit(operate, User != null ? User.name : "", Target.Chrom, descript);
		}

		/// <summary>用户对谱图的打开(read)/保存权限，无权限时提示。</summary>
		bool UserCanRW(string user, Chrom chrom, bool read)
		{
			// read=true checks the open right and false the save right; a refusal shows a warning
			// with the file name and returns false.
			if (chrom.info.UserCan(user, read)) return true;
			MessageBox.Show(read ? Strs.ChmGnlWin.NoOpenRight : Strs.ChmGnlWin.NoWriteRight,
				Path.GetFileName(chrom.fullName), MessageBoxButtons.OK, MessageBoxIcon.Warning);
			return false;
		}

		void set_tsslbExpress(string text, string express)
		{
			// Without text, only the explanation appears; e.g. text "A" and express "B" show "A:
			// B".
			tsslbExpress.Text = string.IsNullOrEmpty(text) ? express : text + ": " + express;
		}

		/// <summary>积分工具条：按钮以其积分事件命名，挂上点击与说明。</summary>
		void tsIntegProc(ToolStrip ts)
		{
			ts.MouseLeave += new EventHandler(tsInteg_MouseLeave);
			foreach (ToolStripItem it in ts.Items)
			{
				ItgBtnTag tag = it.Tag as ItgBtnTag;
				if (tag == null) continue;
				// An empty caption is filled from the tag's operation, and the tooltip repeats the
				// caption.
				if (string.IsNullOrEmpty(it.Text)) it.Text = new ItgRow(tag.operate).oText();
				it.ToolTipText = it.Text;
				// Only buttons get the click handler, while every tagged item shows its
				// explanation on hover.
				if (it is ToolStripButton) it.Click += new EventHandler(tsBtnInteg_Click);
				it.MouseEnter += new EventHandler(tsBtnInteg_MouseEnter);
			}
		}

		void tcChromWin_SelectedIndexChanged(object sender, EventArgs e)
		{
			ResetIntegState();
			WinRefresh();
		}

		/// <summary>一个文件打开完毕（sender为新谱图，失败时为null），再打开队列里的下一个。</summary>
		void open_file(object sender, EventArgs e)
		{
			Chrom chrom = sender as Chrom;
			// A null sender means the open failed; the queue still advances below, so one bad file
			// does not stop the rest.
			if (chrom != null)
			{
				chms.Add(chrom);
				CurChrom = chrom;
				pnlGraph.dis.disChain.Append(pnlGraph.dis.RetDisLg(chrom.signal, true));
				AddAudit(Operate.OpenFile, chrom.fullName);
				// Processing of the newly current chromatogram starts at once, with
				// ProcCurArchive_End as its end handler.
				chrom.ProcCurArchive(true, new Chrom.ProcEndHandler(ProcCurArchive_End));
			}
			WinRefresh();
			// The queue is first in, first out; each OpenFile call receives open_file again, so
			// the files open one after another.
			if (alFiles.Count != 0)
			{
				string s = alFiles[0] as string;
				alFiles.RemoveAt(0);
				OpenFile(s, new EventHandler(open_file));
			}
		}

		#region 文件浏览
		void fbChrom_VisibleChanged(object sender, EventArgs e)
		{
			// The tree is built the first time it becomes visible and is not rebuilt while it has
			// nodes.
			if (fbChrom.Visible && fbChrom.Nodes.Count == 0) fbChrom.Initialize();
		}

		void fbChrom_OnInitialize()
		{
			watcher.EnableRaisingEvents = false;
			gvFiles.RowCount = 0;
		}

		void fbChrom_AfterSelect(object sender, TreeViewEventArgs e)
		{
			string dir = fbChrom.GetPathFromNode(e.Node);
			if (!Directory.Exists(dir)) return;
			// The watcher is switched off while the list is rebuilt and is pointed at the new
			// folder only afterwards, so events from the previous folder do not reach the new
			// list.
			watcher.EnableRaisingEvents = false;
			gvFiles.Rows.Clear();
			foreach (string f in Directory.GetFiles(dir, "*.cdf")) files_add(f);
			watcher.Path = dir;
			watcher.Filter = "*.cdf";
			watcher.EnableRaisingEvents = true;
		}

		void files_add(string file)
		{
			ChmInfo info = G.cdf.ReadInfo(file);
			string user = User != null ? User.name : "";
			// If the file's info cannot be read (null), both the open and save columns show as
			// allowed.
			int i = gvFiles.Rows.Add(Path.GetFileName(file), info == null || info.UserCan(user, true), info == null || info.UserCan(user, false));
			// The row Tag holds the full path, which files_find compares against.
			gvFiles.Rows[i].Tag = file;
		}

		int files_find(string file)
		{
			for (int i = 0; i < gvFiles.RowCount; i++)
				if (string.Equals(gvFiles.Rows[i].Tag as string, file)) return i;
			return -1;
		}

		void gvFiles_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			if (e.RowIndex < 0) return;
			// Outside overlay mode, processing is cancelled for every loaded chromatogram and all
			// are dropped, so the opened file replaces them.
			if (!miFiOverlayMode.Checked)
			{
				for (int i = 0; i < chms.Count; i++)
					(chms[i] as Chrom).CancelProcess();
				chms.Clear();
				CurChrom = null;
			}
			OpenFile(gvFiles.Rows[e.RowIndex].Tag as string, new EventHandler(open_file));
		}

		void watcher_Created(object sender, FileSystemEventArgs e)
		{
			// The handler does not touch gvFiles; the notifier forwards the event, and the list
			// changes happen in WndProc.
			CreatedNotifier n = new CreatedNotifier();
			n.win = this; n.e = e;
			n.Post(null, null);
		}

		void watcher_Deleted(object sender, FileSystemEventArgs e)
		{
			DeletedNotifier n = new DeletedNotifier();
			n.win = this; n.e = e;
			n.Post(null, null);
		}

		void watcher_Renamed(object sender, RenamedEventArgs e)
		{
			RenamedNotifier n = new RenamedNotifier();
			n.win = this; n.e = e;
			n.Post(null, null);
		}
		#endregion

		protected override void WndProc(ref Message m)
		{
			base.WndProc(ref m);
			switch (m.Msg)
			{
				case WIN_REFRESH:
					winRefresh();
					break;
				case FD_CREATED:
					// Each path pointer is read once through bstr, which frees it.
					files_add(bstr(m.LParam));
					break;
				case FD_DELETED:
					int i = files_find(bstr(m.LParam));
					if (i >= 0) gvFiles.Rows.RemoveAt(i);
					break;
				case FD_RENAMED:
					string old = bstr(m.WParam), now = bstr(m.LParam);
					int k = files_find(old);
					// The old row is removed even if the new name is not a .cdf file; e.g.
					// renaming a.cdf to a.bak removes the row and adds none. The extension check
					// ignores case.
					if (k >= 0) gvFiles.Rows.RemoveAt(k);
					if (now.ToLower().EndsWith(".cdf")) files_add(now);
					break;
			}
		}

		/// <summary>
		/// 向本窗口投递消息（WndProc处理）。Mono下没有user32，改由窗口线程调用WndProc。
		/// </summary>
		void Post(int msg, IntPtr wParam, IntPtr lParam)
		{
			try { g.PostMessage(Handle, msg, wParam, lParam); }
			catch (EntryPointNotFoundException)
			{
				// The fallback builds the same Message and runs WndProc on the window's thread
				// through BeginInvoke.
				BeginInvoke(new MethodInvoker(delegate { Message m = Message.Create(Handle, msg, wParam, lParam); WndProc(ref m); }));
			}
		}

		static string bstr(IntPtr p)
		{
			// The BSTR is copied into a managed string and freed here, so a pointer must not be
			// passed to bstr twice.
			string s = Marshal.PtrToStringBSTR(p);
			Marshal.FreeBSTR(p);
			return s;
		}
	}
}
