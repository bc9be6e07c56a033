// Stand-in for sharpPDF (the LGPL PDF writer Rpt.cs used; it is not on NuGet).
// Only the members Rpt.prvDocu_EndPrint calls: a document of pages that each show one page image.
// The work is handed on to PDFsharp 6.2.4 (MIT). Sizes are in points, one point per image pixel.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using PdfSharp.Drawing;
using PdfSharp.Pdf;

namespace sharpPDF
{
	public class pdfImageReference
	{
		internal byte[] png;
		internal int width, height;
	}

	public class pdfPage
	{
		internal double width, height;
		internal List<KeyValuePair<pdfImageReference, PointF>> images = new List<KeyValuePair<pdfImageReference, PointF>>();

		/// <summary>Draws the image at its size, (x, y) from the page's top-left corner.</summary>
		public void addImage(pdfImageReference image, int x, int y)
		{
			images.Add(new KeyValuePair<pdfImageReference, PointF>(image, new PointF(x, y)));
		}
	}

	public class pdfDocument
	{
		string title, author;
		List<pdfPage> pages = new List<pdfPage>();
		Dictionary<string, pdfImageReference> refs = new Dictionary<string, pdfImageReference>();

		public pdfDocument(string title, string author)
		{
			this.title = title;
			this.author = author;
		}

		public pdfPage addPage(int height, int width)
		{
			pdfPage p = new pdfPage();
			p.height = height;
			p.width = width;
			pages.Add(p);
			return p;
		}

		public void addImageReference(Image image, string name)
		{
			pdfImageReference r = new pdfImageReference();
			using (MemoryStream ms = new MemoryStream())
			{
				// A metafile page image is drawn onto a bitmap first.
				using (Bitmap bmp = new Bitmap(image.Width, image.Height))
				{
					using (Graphics g = Graphics.FromImage(bmp))
					{
						g.Clear(Color.White);
						g.DrawImage(image, 0, 0, image.Width, image.Height);
					}
					bmp.Save(ms, ImageFormat.Png);
				}
				r.png = ms.ToArray();
			}
			r.width = image.Width;
			r.height = image.Height;
			refs[name] = r;
		}

		public pdfImageReference getImageReference(string name)
		{
			return refs[name];
		}

		public void createPDF(string file)
		{
			PdfDocument doc = new PdfDocument();
			doc.Info.Title = title;
			doc.Info.Author = author;
			foreach (pdfPage p in pages)
			{
				PdfPage page = doc.AddPage();
				page.Width = XUnit.FromPoint(p.width);
				page.Height = XUnit.FromPoint(p.height);
				using (XGraphics gfx = XGraphics.FromPdfPage(page))
					foreach (KeyValuePair<pdfImageReference, PointF> im in p.images)
						using (MemoryStream ms = new MemoryStream(im.Key.png))
						using (XImage xi = XImage.FromStream(ms))
							gfx.DrawImage(xi, im.Value.X, im.Value.Y, im.Key.width, im.Key.height);
			}
			doc.Save(file);
		}
	}
}
