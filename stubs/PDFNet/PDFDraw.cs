// Stand-in for the PDF page renderer used for printing, previews and export: draws a page
// through Renderer into a new bitmap (GetBitmap) or into a given Graphics (DrawInRect).
using System;
using System.Drawing;

namespace pdftron.PDF
{
	public class PDFRasterizer
	{
		public enum Type { e_BuiltIn, e_GDIPlus }
	}

	public class PDFDraw : IDisposable
	{
		double dpi = 92;

		public void SetDPI(double dpi)
		{
			this.dpi = dpi;
		}

		public void SetPrintMode(bool print_mode)
		{
		}

		public void SetRasterizerType(PDFRasterizer.Type type)
		{
		}

		// The page as shown (its rotation applied), one pixel per 1/dpi inch.
		public Bitmap GetBitmap(Page page)
		{
			double w, h, scale = dpi / 72.0;
			Renderer.TurnedSize(page, 0, out w, out h);
			Bitmap bmp = new Bitmap(Math.Max(1, (int)Math.Round(w * scale)), Math.Max(1, (int)Math.Round(h * scale)));
			bmp.SetResolution((float)dpi, (float)dpi);
			using (Graphics g = Graphics.FromImage(bmp))
			{
				g.Clear(Color.White);
				Renderer.DrawPage(g, page, Renderer.PageToDevice(page, 0, scale, 0, 0), true, true);
			}
			return bmp;
		}

		// rect is in points, measured like the Graphics' page (y down); the page is fitted into it
		// keeping its proportions and centred.
		public void DrawInRect(Page page, Graphics g, Rect rect)
		{
			double left = Math.Min(rect.x1, rect.x2), top = Math.Min(rect.y1, rect.y2);
			double rw = Math.Abs(rect.x2 - rect.x1), rh = Math.Abs(rect.y2 - rect.y1);
			double w, h;
			Renderer.TurnedSize(page, 0, out w, out h);
			double fit = Math.Min(rw / w, rh / h);

			// world units per point for the Graphics' page unit
			double unit = 1;
			switch (g.PageUnit)
			{
				case GraphicsUnit.Inch: unit = 1 / 72.0; break;
				case GraphicsUnit.Point: unit = 1; break;
				default: unit = g.DpiX / 72.0; break;
			}
			unit /= g.PageScale;
			double ox = left + (rw - w * fit) / 2, oy = top + (rh - h * fit) / 2;
			Renderer.DrawPage(g, page, Renderer.PageToDevice(page, 0, fit * unit, ox * unit, oy * unit), true, true);
		}

		public void Dispose()
		{
		}
	}
}
