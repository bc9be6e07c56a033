/*
 * Produces reports by running caller-supplied content callbacks through a preview-controlled
 * document. Within one page event, a virtual pass first measures the pages and counts them; a real
 * pass then draws each page. The captured page images are then reused: they are sent to the
 * printer through a second document, and they are always written to a PDF copy, with an audit row
 * unless only a PDF was asked for. Rpt owns the documents and dialogs and stores the caller's
 * report data and callbacks. PRT holds the static layout state (graphics, current Y, page index
 * and count, virtual flag) shared by its drawing helpers. Each helper returns false when its
 * content does not fit the remaining page height.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.IO;

using SysVI;
using G = BELRARIA.Common.G;
using Strs = BELRARIA.Common.Strs;
using BELRARIA.Audit;
using BELRARIA.Display;
using BELRARIA.Common;
using BELRARIA.Main;

namespace BELRARIA.Report
{
	// 打印（预览）类
	public class Rpt
	{
		/// <summary>
		/// The preview controller on this document captures each rendered page as an image; those
		/// images feed the printer run and the PDF.
		/// </summary>
		private PrintDocument prvDocu = new PrintDocument();
		private PrintPreviewDialog dlgPreview = new PrintPreviewDialog();
		private PrintDialog dlgPrint = new PrintDialog();
		/// <summary>
		/// This document never renders report content; its PrintPage handler only draws the images
		/// captured from prvDocu.
		/// </summary>
		private PrintDocument prtDocu = new PrintDocument();
		
		public Rpt() {
			// Both dialogs share prvDocu, so the printer and paper chosen in the print dialog are
			// the ones used to lay out the pages.
			dlgPreview.Document = dlgPrint.Document = prvDocu;
			prvDocu.PrintController = new PreviewPrintController();
			prvDocu.OriginAtMargins = true;
			
			prvDocu.BeginPrint += new PrintEventHandler( prvDocu_BeginPrint );
			prvDocu.PrintPage  += new PrintPageEventHandler( prvDocu_PrintPage );
			prvDocu.EndPrint   += new PrintEventHandler( prvDocu_EndPrint );
			
			// 预览，始终100%显示。
			dlgPreview.PrintPreviewControl.Zoom = 1.0;
			// 窗体大小：
			Form f = dlgPreview.FindForm();
			f.StartPosition = FormStartPosition.Manual;
			f.Size = new Size(670, 700);
			
			// 实际打印，先产生图像，再打印图像。
			prtDocu.BeginPrint += new PrintEventHandler( prtDocu_BeginPrint );
			prtDocu.PrintPage  += new PrintPageEventHandler( prtDocu_PrintPage );
			
			// 不使用系统Dialog。（使打印机属性仅像预览那样用）
			dlgPrint.UseEXDialog = true;
		}
		
		// 当前需要的：
		string descript, user = "";
		Target target;
		int insNo;
		event DocuBegin OnDocuBegin;
		event DocuPage OnDocuPage;
		
		/// <summary>
		/// Clearing only_pdf here stops an earlier OnlyPDF call from sending a later preview or
		/// print down the PDF-only path.
		/// </summary>
		void set(string sign, string title, string user, Target target, int insNo, DocuBegin onDocuBegin, DocuPage onDocuPage) {
			PRT.sign = sign;
			descript = PRT.title = title;
			this.user = user;
			
			this.target = target;
			this.insNo = insNo;
			this.OnDocuBegin = onDocuBegin;
			this.OnDocuPage = onDocuPage;
			only_pdf = false;
		}
		
		/// <summary>
		/// Renders once with only_preview set, so EndPrint writes the PDF and the audit row but
		/// skips paper printing; the dialog then renders again for display.
		/// </summary>
		public void Preview(string sign, string title, string user, Target target, int insNo, 
		                    DocuBegin onDocuBegin, DocuPage onDocuPage)
		{
			set(sign, title, user, target, insNo, onDocuBegin, onDocuPage);
			
			try {
				// The dialog renders through its own controller: a run of prvDocu's preview controller
				// that does not print makes the PDF copy and its audit row first.
				only_preview = true;
				// Mono's preview dialog leaves the document's controller changed, as its PrintDialog does.
				if (!(prvDocu.PrintController is PreviewPrintController)) prvDocu.PrintController = new PreviewPrintController();
				// The finally block makes sure a failed render cannot leave only_preview set,
				// which would otherwise stop later Print calls from reaching paper.
				try { prvDocu.Print(); } finally { only_preview = false; }
				dlgPreview.ShowDialog();
			} catch (Exception ex) {
				MessageBox.Show(ex.Message);
			}
		}
		
		public void Print(string sign, string title, string user, Target target, int insNo, 
		                  DocuBegin onDocuBegin, DocuPage onDocuPage) {
			set(sign, title, user, target, insNo, onDocuBegin, onDocuPage);
			
			try {
				// With only_pdf and only_preview both false, the render started here ends in
				// ActualPrint from EndPrint.
				if (dlgPrint.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
					// Mono's PrintDialog wraps the document's controller in a status-dialog one; EndPrint needs the preview controller.
					if (!(prvDocu.PrintController is PreviewPrintController)) prvDocu.PrintController = new PreviewPrintController();
					prvDocu.Print();
				}
			} catch (Exception ex) {
				MessageBox.Show(ex.Message);
			}
		}
		// 直接打印
		public void Print2(string sign, string title, string user, Target target, int insNo, 
		                   DocuBegin onDocuBegin, DocuPage onDocuPage) {
			set(sign, title, user, target, insNo, onDocuBegin, onDocuPage);
			
			 // Prints with the current printer settings and no dialog, through the same render,
			 // ActualPrint and PDF path as Print.
			 try { prvDocu.Print(); } catch (Exception ex) { MessageBox.Show( ex.Message ); }
		}
		
		string pdf_file = "";
		/// <summary>
		/// Writes the PDF to the given path, with no sign image and no audit row. It returns false
		/// only when the render throws, after the message has been shown.
		/// </summary>
		public bool OnlyPDF(string pdf_file, string title, DocuBegin onDocuBegin, DocuPage onDocuPage) {
			this.pdf_file = pdf_file;
			PRT.sign = "";
			PRT.title = title;
			this.OnDocuBegin = onDocuBegin;
			this.OnDocuPage = onDocuPage;
			only_pdf = true;
			
			try {
				prvDocu.Print();
				return true;
			} catch (Exception ex) {
				MessageBox.Show(ex.Message);
				return false;
			}
		}
		
		void prvDocu_BeginPrint(object sender, PrintEventArgs e) {
			// 检查是否有打印机
			PrinterSettings ps = prvDocu.PrinterSettings;
			// Without a valid printer the run is cancelled before any layout, so no pages, images
			// or PDF are produced.
			e.Cancel = ! ps.IsValid;
			if ( e.Cancel ) return;
			
			// 设置打印文档宽
			PageSettings old = prvDocu.DefaultPageSettings;
			RptStyle rs = G.rptStyle;
			old.Margins = new Margins(rs.mgLeft, rs.mgRight, rs.mgTop, rs.mgBottom);
			// Width and height exclude the margins because OriginAtMargins puts (0,0) at the
			// top-left margin corner; PgWidth is kept in step so graphs can be centred. They come
			// from the paper, since Mono's Bounds already leaves out the margins (.NET's is the paper).
			Size paper = old.Landscape ? new Size(old.PaperSize.Height, old.PaperSize.Width) : new Size(old.PaperSize.Width, old.PaperSize.Height);
			// For example, A4 portrait is 827 x 1169 hundredths of an inch; with margins of 50 on
			// every side this gives WIDTH 727 and HEIGHT 1069. Landscape swaps the two paper sides
			// first.
			PRT.WIDTH = rs.PgWidth = paper.Width - rs.mgLeft - rs.mgRight;
			PRT.HEIGHT = paper.Height - rs.mgTop - rs.mgBottom;
			
			// 重设打印状态值
			PRT.BeginPrint(true);
			
			// Lets the caller reset its own content position before the first measuring pass.
			OnDocuBegin(e);
		}
		Font ftDemo = new Font("Tahoma", 48, FontStyle.Bold | FontStyle.Italic | FontStyle.Underline);
		
		/// <summary>
		/// The first page event runs the whole virtual pass. Each overflow raises PgIndex and
		/// PgNum. When the callback reports that the content is done, BeginPrint(false) sets
		/// PgIndex back to 0 and the same event draws real page 0. Later events draw one real page
		/// each. For 3 pages: the virtual pass ends with PgNum 3, real page 0 sets PgIndex to 1,
		/// and 1 &lt; 3 asks for more pages.
		/// </summary>
		void prvDocu_PrintPage(object sender, PrintPageEventArgs e) {
			// Mono does not move the origin to the margins (OriginAtMargins): it is moved here.
			if (prvDocu.OriginAtMargins && e.Graphics.Transform.IsIdentity) e.Graphics.TranslateTransform(e.MarginBounds.Left, e.MarginBounds.Top);
			while(true) {
				// 设置页下一次打印的图形对象
				Graphics g = PRT.g = e.Graphics;
				
				// 涂白背景
				if ( ! PRT.vMode ) {
					PageSettings old = prvDocu.DefaultPageSettings;
					Rectangle rect = old.Bounds;
					Margins mg = old.Margins;
					// Bounds covers the whole paper; shifting it by minus the margins covers it
					// from the margin-corner origin.
					rect.Offset(-mg.Left, -mg.Top);
					g.FillRectangle(Brushes.White, rect);
					// These rules mark the top and bottom of the content area, at y 0 and y
					// HEIGHT.
					PRT._Line(2, 0);
					PRT._Line(2, PRT.HEIGHT);
					
					// Because the virtual pass has already fixed PgNum, the label is exact on
					// every real page, e.g. "2 / 3" for PgIndex 1.
					string pgDX = (PRT.PgIndex + 1).ToString() + " / " + PRT.PgNum;
					PRT._HeaderFooter(pgDX, 2, 0, 0.9f, Color.Black, true);
					PRT._HeaderFooter(G.company, 2, 0, 0.5f, Color.Blue, false);
					PRT._Pattern();
					PRT._Sign();
					
					if ( ! HardCtrl.g.HasModule) {
						// 斜穿显示一个大的“演示”二字
						SizeF sz = g.MeasureString("演示", ftDemo);
						// Draws one copy centred in each third of the height; with HEIGHT 1069,
						// blank is 356.
						float x = (PRT.WIDTH - sz.Width) / 2, y = 0;
						int nby = 3;
						int blank = PRT.HEIGHT / nby;
						for (int i = 0; i < nby; i++) {
							y = i * blank + (blank - sz.Height) / 2;
							g.DrawString("演示", ftDemo, Brushes.Cyan, x, y);
						}
					}
				}
				
				// 每一页，如果是第一页，打印标题
				if( PRT.PgIndex == 0) {
					// 显示"标题/样品名称"，在右边打印“打印时间”（可选：系统信息）
					PRT._Title( PRT.title, 7 );
				}
				
				// 如果是虚拟打印的话，变成真实打印。
				if ( OnDocuPage(g) && PRT.vMode ) {
					PRT.BeginPrint(false);
					OnDocuBegin(null);
					continue;
				}
				
				// 当前打印行
				PRT.CurY = 6;
				PRT.PgIndex++;
				// 出现页数变化的情况：出现的时候直接打印（鹰眼打印结果）。
				if ( ! PRT.vMode ) break;
				PRT.PgNum ++;
			}
			e.HasMorePages = PRT.PgIndex < PRT.PgNum;
		}
		bool only_pdf, only_preview;
		Image[] imgs_print;
		
		/// <summary>
		/// Collects the captured pages into imgs_print, prints them when needed, then writes the
		/// PDF and the audit row.
		/// </summary>
		void prvDocu_EndPrint(object sender, PrintEventArgs e) {
			// 尝试创建“预览货打印的bmp记录”文件
			PreviewPrintController ppc = prvDocu.PrintController as PreviewPrintController;
			if (! only_pdf && ppc == null)
				return;
			PreviewPageInfo[] ppiArr = ppc.GetPreviewPageInfo();
			// imgs_print is reused across runs and resized to this run's page count;
			// prtDocu_PrintPage reads from it.
			Array.Resize(ref imgs_print, ppiArr.Length);
			for (int i = 0; i < imgs_print.Length; i++)
				imgs_print[i] = ppiArr[i].Image;
			
			if (!only_pdf && !only_preview)
				// 实际打印
				ActualPrint();
			
			// 重新设置一个PrintController，使PrintPreview每次都为零页开始。
			prvDocu.PrintController = new PreviewPrintController();
			
			// 产生文件全路径名
			DateTime dt = System.DateTime.Now;
			string S_pdf = dt.ToShortDateString( ) + " " + dt.ToLongTimeString();
			// The date and time are used as the file name, so ':' and '/' are swapped for
			// characters that a file name can hold; S_pdf is also the file reference stored in the
			// audit row.
			S_pdf = S_pdf.Replace(':', '_').Replace('/', '-');
			string fileName = pdf_file;
			if (!only_pdf) fileName = G.diDocument.FullName + "\\" + S_pdf;
			if (!fileName.ToLower().EndsWith(".pdf")) fileName += ".pdf";
			if ( File.Exists(fileName) )
				File.Delete(fileName);
			
			//	产生PDF
			sharpPDF.pdfDocument prtDoc = new sharpPDF.pdfDocument("Example Labs", "Report Writer");
			for (int i = 0; i < imgs_print.Length; i++) {
				Image img = imgs_print[i];
				int w = img.Width, h = img.Height;
				// Each PDF page is sized from its image's pixel height and width; the image is
				// registered and then looked up under a key built from its index.
				sharpPDF.pdfPage page = prtDoc.addPage(h, w);
				prtDoc.addImageReference(img, "ABC" + i);
				page.addImage( prtDoc.getImageReference("ABC" + i), 0, 0 );
			}
			prtDoc.createPDF(fileName);
			
			//	保存打印
			if (!only_pdf)
				MainWin.winAudit.AddAudit(Operate.Print, user, target, insNo, descript, S_pdf);
		}
		
		/// <summary>
		/// Copies the printer and paper settings so the captured images go to the same printer and
		/// page size used for the layout.
		/// </summary>
		void ActualPrint() {
			prtDocu.PrinterSettings = prvDocu.PrinterSettings;
			prtDocu.DefaultPageSettings = prvDocu.DefaultPageSettings;
			prtDocu.Print();
			Environment.CurrentDirectory = G.DIRECTORY;
		}
		int pgIndex;
		
		void prtDocu_BeginPrint(object sender, PrintEventArgs e) {
			pgIndex = 0;
		}
		
		/// <summary>
		/// pgIndex is reset in prtDocu_BeginPrint; each page stretches the next captured image over
		/// the whole paper.
		/// </summary>
		void prtDocu_PrintPage(object sender, PrintPageEventArgs e) {
			Graphics g = e.Graphics;
			g.DrawImage(imgs_print[pgIndex++], e.PageBounds);
			e.HasMorePages = pgIndex < imgs_print.Length;
		}
	}

	/// <summary>
	/// All layout state is static, so a single report can be laid out at a time, and the helpers
	/// need g, WIDTH, HEIGHT and CurY to be set by Rpt first.
	/// </summary>
	public class PRT : HardCtrl.Prt
	{
		static StringFormat sf = new StringFormat();
		static SolidBrush sb = new SolidBrush(Color.Black);
		public static string sign = "", title = "";
		
		/// <summary>
		/// Prt：用全局性的属性管理打印内容，以不变的方法输出同样的打印内容（虚拟打印/实际打印），
		///    以及实现打印的一致性（图表/表格）。
		/// </summary>
		#region	打印的虚拟性管理
		// 虚拟打印文档：无实际打印页变化
		// 实际打印文档：无实际打印页变化
		// 预览打印文档：(1) 改变打印页数变化时转化为真实打印（鹰眼打印）  (2) 显示实际打印页数和打印内容
		public static void BeginPrint( bool virtualMode ) {
			// 打印页号：已打印的页数和要打印的页数
			PgIndex = 0;
			// vMode管理虚拟打印/真实打印转化
			vMode = virtualMode;
			// 当前行位置
			CurY = 6f;
			// 预计打印页数（都从1开始）（发现有变化，重新设置一次）
			if ( virtualMode ) PgNum = 1;
		}
		static bool virtualModeValue;
		/// <summary>
		/// The setter is protected, so outside this class hierarchy the mode changes only through
		/// BeginPrint.
		/// </summary>
		public static bool vMode { get { return virtualModeValue; } protected set { virtualModeValue = value; } }
		/// <summary>
		/// This is the fraction of WIDTH given to the item column in _Str(item, value); the value
		/// column gets 0.8.
		/// </summary>
		public const float ivf = 0.2f;
		static int pageIndexValue;
		public static int PgIndex { get { return pageIndexValue; } set { pageIndexValue = value; } }
		static int pageNumValue;
		public static int PgNum { get { return pageNumValue; } set { pageNumValue = value; } }
		#endregion
		
		#region	打印的辅助方法（多数）
		/// <summary>
		/// The vertical position measured from the top-left margin corner. Every helper checks
		/// against HEIGHT before moving it and leaves it unchanged when the content does not fit.
		/// </summary>
		public static float CurY;	// 当前行号
		
		public static int HEIGHT, WIDTH;
		static Pen pen = new Pen(Color.Black);
		
		public static void _Line(int width, float y) {
			pen.Width = width;
			g.DrawLine(pen, 0, y, WIDTH, y);
		}
		
		static RectangleF rc;
		public static Graphics g;
		
		public static string[] sf_rights = new string[] {
			Strs.ChmGnlWin.UpLimit, Strs.ChmGnlWin.LowLimit, Strs.ChmGnlWin.RsdDemand, Strs.ChmGnlWin.Average,
			"RSD[%]", Strs.ChmGnlWin.ParaRlt, SysVI.strs.Total, Strs.ChmGnlWin.Mean, Strs.ChmGnlWin.StdDev, Strs.ChmGnlWin.PerRSD
		};
				
		/// <summary>
		/// ftIndex 0 selects the title font, 1 the item font and any other value the value font.
		/// The text is centred at WIDTH * xf; for example, xf 0.9 with WIDTH 727 centres it at
		/// 654.3. A header sits 3 units above the content top, and a footer 3 units below HEIGHT.
		/// </summary>
		public static void _HeaderFooter(string str, int ftIndex, int fixWidth, float xf, Color color, bool header) {
			Font ft = ftIndex == 0 ? G.rptStyle.titleFont : (ftIndex == 1 ? G.rptStyle.itemFont : G.rptStyle.valueFont);
			SizeF sz = g.MeasureString(str, ft, fixWidth <= 0 ? WIDTH : fixWidth);
			sb.Color = color;
			rc.X = WIDTH * xf - sz.Width / 2;
			rc.Y = header ? ( - sz.Height) : HEIGHT;
			rc.Y += header ? (- 3) : 3;
			rc.Size = sz;
			g.DrawString(str, ft, sb, rc);
		}
		/// <summary>
		/// The return values of _Down and _Str are ignored, so the title block is assumed to fit on
		/// the first page.
		/// </summary>
		public static void _Title(string str, int blank) {
			Font ft = G.rptStyle.titleFont;
			// 竖直居中，水平两端
			_Down(blank);
			_Str(str, 0, StringAlignment.Center);
			_Down(blank);
			DateTime dt = System.DateTime.Now;
			_Str(Strs.RptStyleDlg.PrintTime, dt.ToShortDateString() + " " + dt.ToLongTimeString());
			if (G.rptStyle.sysInfo) {
				string text = Environment.MachineName + " (" +
					Environment.OSVersion.VersionString + "): " + Environment.UserName;
				_Str(Strs.RptStyleDlg.SysInfo, text);
			}
		}
		public static void _Pattern() {
			if ( ! File.Exists(G.rptStyle.pattern) ) return;
			Image image = Image.FromFile(G.rptStyle.pattern);
			// The pattern is drawn left-aligned in the top margin, with its bottom edge 3 units
			// above the content area.
			g.DrawImage(image, 0, -image.Height - 3, image.Width, image.Height);
		}
		public static void _Sign() {
			if ( ! G.rptStyle.sign || ! File.Exists(sign) ) return;
			Image image = Image.FromFile(sign);
			// The signature is right-aligned in the bottom margin and capped at a quarter of WIDTH
			// and at the margin height minus 6.
			rc.Width = Math.Min(WIDTH * 0.25f, image.Width);
			rc.Height = Math.Min(G.rptStyle.mgBottom - 3 - 3, image.Height);
			rc.X = WIDTH - rc.Width;
			rc.Y = HEIGHT + 3;
			g.DrawImage(image, rc);
		}
		
		// 向下移动一行。
		public static bool _Down(int height) {
			if ( CurY + height > HEIGHT ) return false;
			CurY += height;
			return true;
		}
		
		// 单行显示：若横向放不下时，会自动折行，当前行号动态变化（当前行已满的话，
		//			则出现检测失败）
		public static bool _Str(string str, int ftIndex, StringAlignment align) {
			Font ft = ftIndex == 0 ? G.rptStyle.titleFont : (ftIndex == 1 ? G.rptStyle.itemFont : G.rptStyle.valueFont);
			SolidBrush hb = sb;
			hb.Color = ftIndex == 0 ? G.rptStyle.titleColor : (ftIndex == 1 ? G.rptStyle.itemColor : G.rptStyle.valueColor);
			SizeF sz = g.MeasureString(str, ft, WIDTH);
			if ( CurY + sz.Height > HEIGHT ) return false;
			
			// 实际绘制显示
			if ( ! vMode ) {
				rc.X = 0; rc.Y = CurY;
				rc.Width = WIDTH; rc.Height = sz.Height;
				sf.Alignment = align;
				g.DrawString(str, ft, sb, rc, sf);
			}
			CurY += sz.Height;
			return true;
		}
		
		// item：左对齐。value：右对齐。若横向放不下时，会自动折行。
		public static bool _Str(string item, string value) {
			// A colon is added unless item is empty or already ends with one.
			if ( ! ( item == "" || item.EndsWith(":") ) )
				item = item + ":";
			// For example, with WIDTH 727 the item column is 145 wide and the value column 582
			// wide; the row takes the taller of the two wrapped heights.
			int itemWidth = Convert.ToInt32(WIDTH * ivf);
			int valueWidth = Convert.ToInt32(WIDTH * 0.8f);
			
			SizeF sz1 = g.MeasureString(item, G.rptStyle.itemFont, itemWidth);
			SizeF sz2 = g.MeasureString(value, G.rptStyle.valueFont, valueWidth);
			float height = Math.Max(sz1.Height, sz2.Height);
			
			if ( CurY + height > HEIGHT ) return false;
			
			// 绘制输出
			if ( ! vMode ) {
				rc.X = 0;
				rc.Y = CurY;
				rc.Size = sz1;
				sf.Alignment = StringAlignment.Near;
				sb.Color = G.rptStyle.itemColor;
				g.DrawString(item, G.rptStyle.itemFont, sb, rc, sf);
				
				rc.X = itemWidth + 1;
				rc.Size = sz2;
				sf.Alignment = StringAlignment.Near;
				sb.Color = G.rptStyle.valueColor;
				g.DrawString(value, G.rptStyle.valueFont, sb, rc, sf);
			}
			CurY += height;
			return true;
		}
		
		public static bool _Graph(FrameDis dis) {
			// The graph needs 3 units of space above and below it. Its rectangle is centred using
			// PgWidth, which BeginPrint keeps equal to WIDTH, and its position is written into
			// dis.dskRC.
			if ( CurY + 3 + dis.dskRC.Height + 3 > HEIGHT ) return false;
			CurY += 3;
			
			if (! vMode) {
				dis.dskRC.X = (G.rptStyle.PgWidth - dis.dskRC.Width) / 2;
				dis.dskRC.Y = Convert.ToInt32(CurY);
				dis.Draw(g);
			}
			CurY += dis.dskRC.Height + 3;
			return true;
		}
		
		// 打印表格。
		// 
		// ref参数使虚拟打印转实际打印下，行和列都可以继续连接打印
		// 
		// part：part：若无，则-1；若有，则与part数相同（可能用空的添补一下）
		//		[part+1]不可能超过part数，也不开启虚拟打印。
		// 
		// 以当前选中的列名为准。
		
		public static bool _Gv(HardCtrl.GvHeaders[] ghs, ref int part, ref int r) {
			for (; part < ghs.Length; part ++) {
				HardCtrl.GvHeaders gh = ghs[part];
				DataGridView gv = gh.gv;
				int count = gv.RowCount;
				// The grid's placeholder row for new entries is not printed.
				if (gv.AllowUserToAddRows) count --;
				
				// 正常的TitleRow
				for (; r < count; r ++) {
					DataGridViewColumn[] gvcs = gh.Columns;
					int gclCount = gvcs.Length;
					gh.values = new object[gclCount];
					gh.colors = new Color[gclCount];
					for (int c = 0; c < gclCount; c ++) {
						try {
							gh.colors[c] = Color.Black;
							
							DataGridViewColumn gvc = gvcs[c];
							if ( gv.Columns.Contains(gvc) ) {
								DataGridViewCell gvt = gv.Rows[r].Cells[gvc.Name];
								if (gvt.ValueType == typeof(Color))
									gh.values[c] = gvt.Style.BackColor;
								else {
									gh.colors[c] = gvt.InheritedStyle.ForeColor;
									if (gvt.Value is Image)
										gh.values[c] = gvt.Value;
									else
										gh.values[c] = gvt.FormattedValue;
								}
							}
							else gh.values[c] = gv.Rows[r].HeaderCell.FormattedValue;
						} catch (Exception ex) {
							MessageBox.Show( ex.Message );
						}
					}
					
					// 花样的表格线：
					if ( ! _GvRow(gh, r == 0 || CurY <= 6, r >= count - 1) ) return false;
				}
				r = 0;
				// 换列田相当于新行行
				if ( ! _Down(6) ) { part ++; return false; }
			}
			// 清除part以为可以避免下次除去新连续行了。
			part = 0;
			return true;
		}
		
		public static bool _GvRow(HardCtrl.GvHeaders row, bool title, bool last) {
			float height;
			Font ft = G.rptStyle.valueFont;
			// Every content row is one value-font line high, measured from a sample number, so
			// longer cell text is clipped to the cell rectangle.
			SizeF sz = g.MeasureString("1.234", ft, WIDTH);
			DataGridViewColumn[] gvcs = row.Columns;
			
			// 计算，看高度够不够加到当前页上来
			height = sz.Height;
			// The header adds 6 units above, the header height, and 3 units below; the last row
			// reserves 6 units for the closing rule. The >= test rejects a row that would end
			// exactly at HEIGHT.
			if ( title ) height += 6 + row.ColumnHeadersHeight + 3;
			if ( last  ) height += 6;
			if ( CurY + height >= HEIGHT ) return false;
			
			if ( vMode ) {
				CurY += height;
				return true;
			}
			if ( title ) {
				// 封闭条（一条虚线打底 +1+1页满了，前面的3不可打印）
				CurY += 6;
				pen.Width = 2; g.DrawLine(pen, row.xFrom, CurY, row.xFrom + row.Width1, CurY);
				
				float from = row.xFrom;
				pen.Width = 1; sf.LineAlignment = StringAlignment.Center;
				string sComb = null;
				float lfComb = 0;
				DataGridViewColumnCollection gvcc = row.gv.Columns;
				for (int c = 0; c < row.Columns.Length; c++) {
					string columnText = gvcs[c].Name;
					// A column name containing "\0" marks a grouped column. Its header text moves
					// below the combHeight band, and the text before G.splt names the group shown
					// in that band.
					bool hasComb = columnText.Contains("\0");
					
					// 记录每列的边
					rc.X = from; rc.Y = CurY;
					rc.Height = row.ColumnHeadersHeight;
					if (hasComb) {
						rc.Y += row.combHeight;
						rc.Height -= row.combHeight;
					}
					from += (rc.Width = gvcs[c].Width);
					sf.Alignment = StringAlignment.Center;
					sb.Color = Color.Black;
					g.DrawString(gvcs[c].HeaderText, G.rptStyle.itemFont, sb, rc, sf);
					
					// 封闭条（两边先是实线，加上满页封闭）
					if ( c != 0 )
						g.DrawLine(pen, rc.Left, hasComb ? CurY + row.combHeight : CurY + 3, rc.Left, rc.Bottom - 2);
					
					if (hasComb) {
						string tmp = columnText.Split(BELRARIA.Common.G.splt)[0];
						
						// Inside the group band, a divider is drawn only where the group name
						// changes.
						if (tmp != sComb && c != 0)
							g.DrawLine(pen, rc.Left, CurY + 3, rc.Left, CurY + row.combHeight - 2);
							// 组合线不高（-2）
						g.DrawLine(pen, rc.Left +2, rc.Top, rc.Right - 2, rc.Top);
						
						if (tmp != sComb) {
							// When the group changes, the label for the group that just ended is
							// drawn across from lfComb to this column's left edge.
							drawComb(gvcc, sComb, row.combHeight, lfComb, rc.Left);
							sComb = tmp;
							lfComb = rc.Left;
						}
					}
				}
				// Closes the last open group at the right edge of the last column.
				drawComb(gvcc, sComb, row.combHeight, lfComb, rc.Right);
				
				// 绘制当前行线
				CurY += row.ColumnHeadersHeight;
				g.DrawLine(pen, row.xFrom, CurY, row.xFrom + row.Width1, CurY);
				CurY += 3;
			}
			
			// 内容行：只画边线，不画盖线（以附图片：8行10列为例）
			rc.Y = CurY;
			rc.Height = sz.Height;
			float nf = row.xFrom;
			for (int c = 0; c < row.values.Length; c ++) {
				DataGridViewCellStyle style = gvcs[c].InheritedStyle;
				sb.Color = row.colors[c];
				rc.X = nf;
				nf += (rc.Width = gvcs[c].Width);
				sf.Alignment = StringAlignment.Center;
				if (style != null) {
					// Left-aligned grid styles map to Near and right-aligned ones to Far; every
					// other alignment stays centred.
					switch (style.Alignment) {
						case DataGridViewContentAlignment.TopLeft:
						case DataGridViewContentAlignment.MiddleLeft:
						case DataGridViewContentAlignment.BottomLeft:
							sf.Alignment = StringAlignment.Near;
						break;
						case DataGridViewContentAlignment.TopRight:
						case DataGridViewContentAlignment.MiddleRight:
						case DataGridViewContentAlignment.BottomRight:
							sf.Alignment = StringAlignment.Far;
						break;
					}
				}
				if (row.values[c] is string) {
					string text = (string)row.values[c];
					// 如果是因子数据右对齐。
					if (0 <= Array.IndexOf(sf_rights, text))
						sf.Alignment = StringAlignment.Far;
					g.DrawString(text, ft, sb, rc, sf);
				}
				else if (row.values[c] is Image) {
					Image image = row.values[c] as Image;
					if (image.Flags != 0x12010)	// 临界图不显示
						G.Gv_CellImage(g, Rectangle.Round(rc), image);
				}
				else if (row.values[c] is bool)
					g.DrawString((bool)(row.values[c]) ? "√" : "", ft, sb, rc, sf);
				else if (row.values[c] is Color) {
					sb.Color = (Color)row.values[c];
					// The filled box is one unit shorter than the row, so neighbouring colour
					// cells do not touch.
					rc.Height --;
					g.FillRectangle(sb, rc);
				}
			}
			// 绘制栏目下线（分两种情况）
			CurY += sz.Height;
			if ( last ) {
				int w = 2;		// 当前页封顶了；5为没有封顶时的封顶数
				// The closing rule is drawn 2 units below the text, followed by 4 more units,
				// using the 6 units reserved for the last row.
				CurY += w;
				pen.Width = 2; g.DrawLine(pen, row.xFrom, CurY, row.xFrom + row.Width1, CurY);
				CurY += 6 - w;
			}
			return true;
		}
		
		// 组合线
		static void drawComb(DataGridViewColumnCollection gvcc, string sComb, float combHeight, float lfComb, float right) {
			// sComb is null at the first group boundary, so nothing is drawn there. The label uses
			// the header text of a column with that name when one exists, and otherwise the group
			// name itself.
			if (sComb == null) return;
			RectangleF rc = new RectangleF(lfComb, CurY, right - lfComb, combHeight);
			string txt = gvcc.Contains(sComb) ? gvcc[sComb].HeaderText : sComb;
			g.DrawString(txt, G.rptStyle.itemFont, sb, rc, sf);
		}
		#endregion
		
		// 给实际打印用的. 打印的是克隆的表格。
		public static HardCtrl.MyGridView gvClone(HardCtrl.MyGridView gv) {
			HardCtrl.MyGridView gvNew = new HardCtrl.MyGridView();
			gvNew.Font = gv.Font;
			gvNew.RowHeadersVisible = gv.RowHeadersVisible;
			gvNew.RowHeadersWidth = gv.RowHeadersWidth;
			
			for (int i = 0; i < gv.ColumnCount; i++) {
				DataGridViewColumn gvc = GvClmSetDlg.find(gv.Columns, i);
				if ( ! gvc.Visible ) continue;
				DataGridViewColumn cln = (DataGridViewColumn)gvc.Clone();
				gvNew.Columns.Add(cln);
			}
			gvNew.RowCount = 1;
			return gvNew;
		}
	}

}
