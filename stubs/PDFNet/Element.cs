// Stands in for the PDF library's page-content classes (namespace pdftron.PDF): Element,
// ElementReader, ElementWriter, ElementBuilder, GState, Font, Image, ColorPt and ColorSpace.
// A page's content is a list of elements of two kinds, text runs and images; a reader hands out
// copies of them in list order, a writer appends copies to a page.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using pdftron.Common;
using pdftron.SDF;
using UglyToad.PdfPig.Fonts;
using UglyToad.PdfPig.Fonts.AdobeFontMetrics;
using UglyToad.PdfPig.Fonts.Standard14Fonts;

namespace pdftron.PDF
{
	public class Element
	{
		public enum Type
		{
			e_null, e_path, e_text_begin, e_text, e_text_new_line, e_text_end, e_image, e_inline_image,
			e_shading, e_form, e_group_begin, e_group_end, e_marked_content_begin, e_marked_content_end,
			e_marked_content_point
		}

		internal Type type;
		internal GState gs;
		internal string text = "";
		/// <summary>Text matrix of a run (its origin is the baseline start), or image matrix
		/// (w 0 0 h x y) of an image.</summary>
		internal Matrix2D tm = new Matrix2D();
		/// <summary>Horizontal stretch of a run read from a file, so that its width in the standard
		/// font's metrics matches the width it had there.</summary>
		internal double hscale = 1;
		internal Image image;

		internal Element(Type type, GState gs)
		{
			this.type = type;
			this.gs = gs;
		}

		internal Element Copy()
		{
			Element e = new Element(type, gs.Copy());
			e.text = text;
			e.tm = tm.Copy();
			e.hscale = hscale;
			e.image = image;
			return e;
		}

		public new Type GetType() { return type; }
		public GState GetGState() { return gs; }

		public string GetTextString() { return text; }

		/// <summary>Sets a run's text from WinAnsi bytes; null empties it.</summary>
		public void SetTextData(byte[] text_data, int text_data_sz)
		{
			text = text_data == null ? "" : WinAnsi.Decode(text_data, text_data_sz);
		}

		public Matrix2D GetTextMatrix() { return tm.Copy(); }
		public void SetTextMatrix(Matrix2D mtx) { tm = mtx.Copy(); }
		public void SetTextMatrix(double a, double b, double c, double d, double h, double v) { tm = new Matrix2D(a, b, c, d, h, v); }

		/// <summary>Text: from its origin to origin + width in the font's metrics, baseline minus
		/// descent to baseline plus ascent. Image: its box. False for anything else.</summary>
		public bool GetBBox(Rect rect)
		{
			if (type == Type.e_text)
			{
				Font f = gs.GetFont();
				double size = gs.GetFontSize();
				rect.x1 = tm.m_h;
				rect.x2 = tm.m_h + f.Width(text) * size / 1000 * hscale * tm.m_a;
				rect.y1 = tm.m_v + f.Descent() * size / 1000 * tm.m_d;
				rect.y2 = tm.m_v + f.Ascent() * size / 1000 * tm.m_d;
				return true;
			}
			if (type == Type.e_image || type == Type.e_inline_image)
			{
				double ax = 0, ay = 0, bx = 1, by = 1;
				tm.Mult(ref ax, ref ay);
				tm.Mult(ref bx, ref by);
				rect.x1 = Math.Min(ax, bx); rect.x2 = Math.Max(ax, bx);
				rect.y1 = Math.Min(ay, by); rect.y2 = Math.Max(ay, by);
				return true;
			}
			return false;
		}

		public Obj GetXObject() { return image == null ? null : new Obj(image); }
		public Bitmap GetBitmap() { return image == null ? null : image.GetBitmap(); }
		public int GetImageWidth() { return image == null ? 0 : image.GetImageWidth(); }
		public int GetImageHeight() { return image == null ? 0 : image.GetImageHeight(); }
	}

	/// <summary>Graphics state: font, size, fill colour, leading and the transform a writer
	/// concatenates when it writes the element.</summary>
	public class GState
	{
		internal Font font;
		internal double fontSize = 12;
		internal ColorPt fill = new ColorPt(0, 0, 0);
		internal ColorSpace fillSpace = ColorSpace.CreateDeviceRGB();
		internal double leading;
		internal Matrix2D transform = new Matrix2D();

		internal GState Copy()
		{
			GState g = (GState)MemberwiseClone();
			g.transform = transform.Copy();
			return g;
		}

		/// <summary>Helvetica when no font was set.</summary>
		public Font GetFont() { return font ?? Font.Default; }
		public double GetFontSize() { return fontSize; }
		public void SetFont(Font font, double font_sz) { this.font = font; fontSize = font_sz; }

		public ColorPt GetFillColor() { return fill; }
		public void SetFillColor(ColorPt c) { fill = c; }
		public ColorSpace GetFillColorSpace() { return fillSpace; }
		public void SetFillColorSpace(ColorSpace cs) { fillSpace = cs; }

		public double GetLeading() { return leading; }
		public void SetLeading(double leading) { this.leading = leading; }

		/// <summary>Identity for an element read from a page: its place is in its text or image matrix.</summary>
		public Matrix2D GetTransform() { return transform.Copy(); }
		public void SetTransform(Matrix2D mtx) { transform = mtx.Copy(); }
		public void SetTransform(double a, double b, double c, double d, double h, double v) { transform = new Matrix2D(a, b, c, d, h, v); }
	}

	/// <summary>Hands out copies of a page's elements in their fixed order; Next gives null at the end.</summary>
	public class ElementReader : IDisposable
	{
		List<Element> list;
		int next;

		public void Begin(Page page)
		{
			list = new List<Element>(page.elements);
			next = 0;
		}

		public Element Next()
		{
			if (list == null || next >= list.Count) return null;
			return list[next++].Copy();
		}

		public void End() { list = null; }
		public void Dispose() { list = null; }
	}

	/// <summary>Appends what it is given to a page's content. A non-identity transform in an
	/// element's graphics state acts as a cm: it joins the writer's matrix from that element on,
	/// and the matrix places every element written after it. Begin/end markers are not kept.</summary>
	public class ElementWriter : IDisposable
	{
		Page page;
		Matrix2D ctm;

		public void Begin(Page page)
		{
			this.page = page;
			ctm = new Matrix2D();
		}

		public void WriteElement(Element element)
		{
			if (!element.gs.transform.IsIdentity()) ctm = element.gs.transform.Times(ctm);
			if (element.type != Element.Type.e_text && element.type != Element.Type.e_image && element.type != Element.Type.e_inline_image) return;
			Element e = element.Copy();
			e.gs.transform = new Matrix2D();
			e.tm = e.tm.Times(ctm);
			page.elements.Add(e);
			page.Touch();
		}

		/// <summary>An image element already carries its place, so this is WriteElement.</summary>
		public void WritePlacedElement(Element element) { WriteElement(element); }

		public void End() { page = null; }
		public void Dispose() { }
	}

	/// <summary>Makes elements. All elements of one builder share its one graphics state until
	/// they are written.</summary>
	public class ElementBuilder : IDisposable
	{
		GState gs = new GState();

		public Element CreateTextBegin() { return new Element(Element.Type.e_text_begin, gs); }
		public Element CreateTextBegin(Font font, double font_sz)
		{
			gs.SetFont(font, font_sz);
			return new Element(Element.Type.e_text_begin, gs);
		}

		public Element CreateTextRun(string text_data)
		{
			Element e = new Element(Element.Type.e_text, gs);
			e.text = text_data ?? "";
			return e;
		}

		public Element CreateTextEnd() { return new Element(Element.Type.e_text_end, gs); }

		public Element CreateImage(Image img, Matrix2D mtx)
		{
			Element e = new Element(Element.Type.e_image, gs);
			e.image = img;
			e.tm = mtx.Copy();
			return e;
		}

		public Element CreateImage(Image img, double x, double y, double hscale, double vscale)
		{
			return CreateImage(img, new Matrix2D(hscale, 0, 0, vscale, x, y));
		}

		public void Reset() { gs = new GState(); }
		public void Dispose() { }
	}

	/// <summary>A font: family, bold and italic. It is written as the standard font nearest to
	/// the family (Times, Courier or Helvetica) and measured with that font's metrics.
	/// GetName() is the family name ("Arial", "Times New Roman", "Liberation Serif"...), fit to
	/// hand to System.Drawing; IsBold/IsItalic give the style.</summary>
	public class Font
	{
		public enum StandardType1Font
		{
			e_times_roman, e_times_bold, e_times_italic, e_times_bolditalic,
			e_helvetica, e_helvetica_bold, e_helvetica_oblique, e_helvetica_boldoblique,
			e_courier, e_courier_bold, e_courier_oblique, e_courier_boldoblique,
			e_symbol, e_zapf_dingbats
		}

		internal static readonly Font Default = new Font("Arial", false, false);
		static readonly Dictionary<Standard14Font, AdobeFontMetrics> metrics = new Dictionary<Standard14Font, AdobeFontMetrics>();

		readonly string family;
		readonly bool bold, italic;
		readonly Standard14Font std;

		internal Font(string family, bool bold, bool italic)
		{
			this.family = family;
			this.bold = bold;
			this.italic = italic;
			string f = family.ToLowerInvariant();
			int kind = f.Contains("courier") || f.Contains("mono") ? 2
				: f.Contains("times") || f.Contains("roman") || f.Contains("georgia") || (f.Contains("serif") && !f.Contains("sans")) ? 1 : 0;
			Standard14Font[] all = {
				Standard14Font.Helvetica, Standard14Font.HelveticaBold, Standard14Font.HelveticaOblique, Standard14Font.HelveticaBoldOblique,
				Standard14Font.TimesRoman, Standard14Font.TimesBold, Standard14Font.TimesItalic, Standard14Font.TimesBoldItalic,
				Standard14Font.Courier, Standard14Font.CourierBold, Standard14Font.CourierOblique, Standard14Font.CourierBoldOblique };
			std = all[kind * 4 + (bold ? 1 : 0) + (italic ? 2 : 0)];
		}

		public static Font Create(PDFDoc doc, StandardType1Font type)
		{
			int t = (int)type;
			string[] families = { "Times New Roman", "Arial", "Courier New" };
			if (t >= 12) return Default;
			int kind = t / 4, style = t % 4;
			return new Font(families[kind], style == 1 || style == 3, style >= 2);
		}

		public static Font CreateTrueTypeFont(PDFDoc doc, System.Drawing.Font font, bool embed, bool subset)
		{
			return new Font(font.FontFamily.Name, font.Bold, font.Italic);
		}

		public static Font CreateTrueTypeFont(SDFDoc doc, System.Drawing.Font font, bool embed, bool subset)
		{
			return new Font(font.FontFamily.Name, font.Bold, font.Italic);
		}

		public string GetName() { return family; }
		public bool IsBold() { return bold; }
		public bool IsItalic() { return italic; }

		/// <summary>PostScript name of the standard font written for this one.</summary>
		internal string BaseFont()
		{
			string[] names = { "Helvetica", "Helvetica-Bold", "Helvetica-Oblique", "Helvetica-BoldOblique",
				"Times-Roman", "Times-Bold", "Times-Italic", "Times-BoldItalic",
				"Courier", "Courier-Bold", "Courier-Oblique", "Courier-BoldOblique" };
			return names[Array.IndexOf(new[] {
				Standard14Font.Helvetica, Standard14Font.HelveticaBold, Standard14Font.HelveticaOblique, Standard14Font.HelveticaBoldOblique,
				Standard14Font.TimesRoman, Standard14Font.TimesBold, Standard14Font.TimesItalic, Standard14Font.TimesBoldItalic,
				Standard14Font.Courier, Standard14Font.CourierBold, Standard14Font.CourierOblique, Standard14Font.CourierBoldOblique }, std)];
		}

		AdobeFontMetrics Metrics()
		{
			lock (metrics)
			{
				AdobeFontMetrics m;
				if (!metrics.TryGetValue(std, out m)) metrics[std] = m = Standard14.GetAdobeFontMetrics(std);
				return m;
			}
		}

		/// <summary>Width of the text in thousandths of the font size.</summary>
		internal double Width(string s)
		{
			double w = 0;
			foreach (char c in s) w += CharWidth(c);
			return w;
		}

		internal double CharWidth(char c)
		{
			AdobeFontMetricsIndividualCharacterMetric cm;
			string name = GlyphList.AdobeGlyphList.UnicodeCodePointToName(WinAnsi.Map(c));
			if (name != null && Metrics().CharacterMetrics.TryGetValue(name, out cm)) return cm.Width.X;
			return 500;
		}

		internal double Ascent() { return Metrics().Ascender; }
		internal double Descent() { return Metrics().Descender; }
	}

	public class Image
	{
		internal Bitmap bmp;
		/// <summary>The file's own bytes when it was a JPEG, written as they are.</summary>
		internal byte[] jpeg;

		internal Image(Bitmap bmp, byte[] jpeg)
		{
			this.bmp = bmp;
			this.jpeg = jpeg;
		}

		/// <summary>The image an element's XObject stands for.</summary>
		public Image(Obj image_xobject)
		{
			Image src = (Image)image_xobject.v;
			bmp = src.bmp;
			jpeg = src.jpeg;
		}

		public static Image Create(PDFDoc doc, string filename) { return FromBytes(File.ReadAllBytes(filename)); }
		public static Image Create(SDFDoc doc, string filename) { return FromBytes(File.ReadAllBytes(filename)); }
		public static Image Create(PDFDoc doc, Bitmap bmp) { return new Image(new Bitmap(bmp), null); }
		public static Image Create(SDFDoc doc, Bitmap bmp) { return new Image(new Bitmap(bmp), null); }

		internal static Image FromBytes(byte[] data)
		{
			using (MemoryStream ms = new MemoryStream(data))
			using (System.Drawing.Image img = System.Drawing.Image.FromStream(ms))
			{
				bool isJpeg = data.Length > 2 && data[0] == 0xFF && data[1] == 0xD8;
				return new Image(new Bitmap(img), isJpeg ? data : null);
			}
		}

		/// <summary>A new bitmap each call; the caller may keep or dispose it.</summary>
		public Bitmap GetBitmap() { lock (bmp) return new Bitmap(bmp); }
		public int GetImageWidth() { lock (bmp) return bmp.Width; }
		public int GetImageHeight() { lock (bmp) return bmp.Height; }
		public Obj GetSDFObj() { return new Obj(this); }
	}

	/// <summary>A colour of up to four components (x, y, z: red, green, blue from 0 to 1).</summary>
	public class ColorPt
	{
		internal double[] c;

		public ColorPt(double x, double y, double z) : this(x, y, z, 0) { }
		public ColorPt(double x, double y, double z, double w) { c = new[] { x, y, z, w }; }

		public double Get(int colorant_index) { return c[colorant_index]; }

		internal Color ToColor()
		{
			return Color.FromArgb(Byte(c[0]), Byte(c[1]), Byte(c[2]));
		}

		static int Byte(double v) { return (int)Math.Round(Math.Max(0, Math.Min(1, v)) * 255); }
	}

	/// <summary>Colours are always written as DeviceRGB here.</summary>
	public class ColorSpace
	{
		public static ColorSpace CreateDeviceRGB() { return new ColorSpace(); }
	}

	/// <summary>The WinAnsi code page of written text.</summary>
	static class WinAnsi
	{
		static readonly string high = "\u20AC\u0081\u201A\u0192\u201E\u2026\u2020\u2021\u02C6\u2030\u0160\u2039\u0152\u008D\u017D\u008F\u0090\u2018\u2019\u201C\u201D\u2022\u2013\u2014\u02DC\u2122\u0161\u203A\u0153\u009D\u017E\u0178";

		/// <summary>The Unicode character the WinAnsi byte for c stands for ('?' when c has none).</summary>
		internal static char Map(char c)
		{
			return Encode(c) == (byte)'?' ? '?' : c;
		}

		internal static byte Encode(char c)
		{
			if (c < 0x80 || (c >= 0xA0 && c <= 0xFF)) return (byte)c;
			int i = high.IndexOf(c);
			return i >= 0 ? (byte)(0x80 + i) : (byte)'?';
		}

		internal static string Decode(byte[] b, int len)
		{
			char[] s = new char[Math.Min(len, b.Length)];
			for (int i = 0; i < s.Length; i++) s[i] = b[i] >= 0x80 && b[i] < 0xA0 ? high[b[i] - 0x80] : (char)b[i];
			return new string(s);
		}
	}
}
