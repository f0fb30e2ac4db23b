// Stand-in for the PDF page rasterizer: a page is drawn white with its text runs and images
// through System.Drawing (no vector art, no embedded fonts). PDFView, PDFDraw.GetBitmap and
// PDFDraw.DrawInRect all draw through it.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

namespace pdftron.PDF
{
	// x' = a*x + c*y + e, y' = b*x + d*y + f
	internal struct Xform
	{
		public double a, b, c, d, e, f;

		public void Apply(ref double x, ref double y)
		{
			double nx = a * x + c * y + e;
			y = b * x + d * y + f;
			x = nx;
		}

		public Xform Inverse()
		{
			double det = a * d - b * c;
			Xform r;
			r.a = d / det; r.b = -b / det; r.c = -c / det; r.d = a / det;
			r.e = -(r.a * e + r.c * f);
			r.f = -(r.b * e + r.d * f);
			return r;
		}

		public Matrix ToMatrix()
		{
			return new Matrix((float)a, (float)b, (float)c, (float)d, (float)e, (float)f);
		}
	}

	internal static class Renderer
	{
		// The page's own rotation in quarter turns clockwise.
		internal static int PageTurns(Page page)
		{
			switch (page.GetRotation())
			{
				case Page.Rotate.e_90: return 1;
				case Page.Rotate.e_180: return 2;
				case Page.Rotate.e_270: return 3;
			}
			return 0;
		}

		// Size in points of the page as shown, turned by its own rotation plus 'turns'.
		internal static void TurnedSize(Page page, int turns, out double w, out double h)
		{
			Rect box = page.GetCropBox();
			w = Math.Abs(box.x2 - box.x1);
			h = Math.Abs(box.y2 - box.y1);
			if ((PageTurns(page) + turns) % 2 == 1)
			{
				double t = w; w = h; h = t;
			}
		}

		// Page space (points, y up) to device space: the turned page, 'scale' device units per
		// point, with its top-left corner at (ox, oy).
		internal static Xform PageToDevice(Page page, int turns, double scale, double ox, double oy)
		{
			Rect box = page.GetCropBox();
			double x1 = Math.Min(box.x1, box.x2), x2 = Math.Max(box.x1, box.x2);
			double y1 = Math.Min(box.y1, box.y2), y2 = Math.Max(box.y1, box.y2);
			Xform m = new Xform();
			switch ((PageTurns(page) + turns) % 4)
			{
				case 0: m.a = 1; m.d = -1; m.e = -x1; m.f = y2; break;
				case 1: m.c = 1; m.b = 1; m.e = -y1; m.f = -x1; break;
				case 2: m.a = -1; m.d = 1; m.e = x2; m.f = -y1; break;
				default: m.c = -1; m.b = -1; m.e = y2; m.f = x2; break;
			}
			m.a *= scale; m.b *= scale; m.c *= scale; m.d *= scale;
			m.e = m.e * scale + ox;
			m.f = m.f * scale + oy;
			return m;
		}

		internal static void DrawPage(Graphics g, Page page, Xform toDevice, bool antiAlias, bool smoothImages)
		{
			GraphicsState state = g.Save();
			try
			{
				g.SmoothingMode = antiAlias ? SmoothingMode.AntiAlias : SmoothingMode.None;
				g.InterpolationMode = smoothImages ? InterpolationMode.HighQualityBicubic : InterpolationMode.NearestNeighbor;
				Rect box = page.GetCropBox();
				double x1 = box.x1, y1 = box.y1, x2 = box.x2, y2 = box.y2;
				toDevice.Apply(ref x1, ref y1);
				toDevice.Apply(ref x2, ref y2);
				RectangleF deviceRect = RectangleF.FromLTRB((float)Math.Min(x1, x2), (float)Math.Min(y1, y2),
					(float)Math.Max(x1, x2), (float)Math.Max(y1, y2));
				g.FillRectangle(Brushes.White, deviceRect);
				g.IntersectClip(deviceRect);

				ElementReader reader = new ElementReader();
				reader.Begin(page);
				Element element;
				while ((element = reader.Next()) != null)
				{
					switch (element.GetType())
					{
						case Element.Type.e_text:
							DrawText(g, element, toDevice);
							break;
						case Element.Type.e_image:
							DrawImage(g, element, toDevice);
							break;
					}
				}
				reader.End();
			}
			finally
			{
				g.Restore(state);
			}
		}

		static void DrawImage(Graphics g, Element element, Xform toDevice)
		{
			using (Bitmap bmp = element.GetBitmap())
			{
				if (bmp == null)
					return;
				Rect r = new Rect();
				element.GetBBox(r);
				// One world transform from image pixels (y down) to the device, set at once:
				// libgdiplus misplaces the clip when transforms are multiplied in turn, and drops
				// images placed by points under a page unit.
				GraphicsState state = g.Save();
				using (Matrix place = new Matrix((float)((r.x2 - r.x1) / bmp.Width), 0, 0, (float)(-(r.y2 - r.y1) / bmp.Height), (float)r.x1, (float)r.y2))
				using (Matrix device = toDevice.ToMatrix())
				using (Matrix world = g.Transform)
				{
					place.Multiply(device, MatrixOrder.Append);
					place.Multiply(world, MatrixOrder.Append);
					g.Transform = place;
					g.DrawImage(bmp, new RectangleF(0, 0, bmp.Width, bmp.Height));
				}
				g.Restore(state);
			}
		}

		static readonly Dictionary<string, FontFamily> families = new Dictionary<string, FontFamily>();
		static readonly Graphics measure = Graphics.FromImage(new Bitmap(1, 1));
		static readonly StringFormat format = MakeFormat();
		const float MeasureEm = 100;

		static StringFormat MakeFormat()
		{
			StringFormat f = (StringFormat)StringFormat.GenericTypographic.Clone();
			f.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces | StringFormatFlags.NoWrap | StringFormatFlags.NoClip;
			return f;
		}

		static FontFamily Family(string name)
		{
			if (name == null)
				name = "";
			lock (families)
			{
				FontFamily family;
				if (!families.TryGetValue(name, out family))
				{
					try
					{
						family = new FontFamily(name);
					}
					catch (ArgumentException)
					{
						family = FontFamily.GenericSansSerif;
					}
					families[name] = family;
				}
				return family;
			}
		}

		// The run's glyphs as a path, as wide as the run's bounding box, so the drawing matches
		// the box that selection and hit testing use.
		static void DrawText(Graphics g, Element element, Xform toDevice)
		{
			string text = element.GetTextString();
			if (text == null || text.Trim().Length == 0)
				return;
			Rect r = new Rect();
			element.GetBBox(r);
			double bw = r.x2 - r.x1, bh = r.y2 - r.y1;
			if (bw <= 0 || bh <= 0)
				return;

			GState gs = element.GetGState();
			Font font = gs.GetFont();
			FontFamily family = Family(font == null ? null : font.GetName());
			FontStyle style = (font != null && font.IsBold() ? FontStyle.Bold : FontStyle.Regular)
				| (font != null && font.IsItalic() ? FontStyle.Italic : FontStyle.Regular);
			if (!family.IsStyleAvailable(style))
				style = family.IsStyleAvailable(FontStyle.Regular) ? FontStyle.Regular : FontStyle.Bold;

			float width;
			lock (measure)
			{
				using (System.Drawing.Font f = new System.Drawing.Font(family, MeasureEm, style, GraphicsUnit.Pixel))
					width = measure.MeasureString(text, f, PointF.Empty, format).Width;
			}
			double cell = MeasureEm * (family.GetCellAscent(style) + family.GetCellDescent(style)) / (double)family.GetEmHeight(style);
			if (width <= 0)
				return;
			double k = bw / width; // the run's width, glyphs in proportion, centred on the box

			// The glyphs stay in their large em units and the world transform scales them down:
			// libgdiplus fills a path about a world unit beyond its outline.
			GraphicsState state = g.Save();
			using (GraphicsPath path = new GraphicsPath())
			using (Matrix device = toDevice.ToMatrix())
			using (Matrix place = new Matrix((float)k, 0, 0, (float)-k, (float)r.x1, (float)((r.y1 + r.y2 + cell * k) / 2)))
			using (SolidBrush brush = new SolidBrush(ToColor(gs.GetFillColor())))
			{
				path.AddString(text, family, (int)style, MeasureEm, PointF.Empty, format);
				// set at once: libgdiplus misplaces the clip when transforms are multiplied in turn
				place.Multiply(device, MatrixOrder.Append);
				using (Matrix world = g.Transform)
				{
					place.Multiply(world, MatrixOrder.Append);
					g.Transform = place;
				}
				g.FillPath(brush, path);
			}
			g.Restore(state);
		}

		static Color ToColor(ColorPt c)
		{
			if (c == null)
				return Color.Black;
			return Color.FromArgb(Channel(c.Get(0)), Channel(c.Get(1)), Channel(c.Get(2)));
		}

		static int Channel(double v)
		{
			return (int)Math.Round(Math.Max(0, Math.Min(1, v)) * 255);
		}
	}
}
