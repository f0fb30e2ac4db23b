// Part of the stand-in for the PDF library's PDFDoc: reads a whole file into the document model
// through the PdfPig package. Letters become text runs (one run for consecutive letters of one
// font, size and colour on one baseline without a gap), images keep their boxes, text
// annotations their contents, date and colour, and embedded files their bytes.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.IO;
using System.Linq;
using System.Text;
using pdftron.Common;
using pdftron.SDF;
using UglyToad.PdfPig;
using UglyToad.PdfPig.Content;
using UglyToad.PdfPig.Core;
using UglyToad.PdfPig.Tokens;

namespace pdftron.PDF
{
	static class PdfReader
	{
		internal static void Load(PDFDoc doc, string path)
		{
			byte[] bytes;
			try { bytes = File.ReadAllBytes(path); }
			catch (Exception e) { throw new PDFNetException(e.Message, e); }
			if (Encoding.ASCII.GetString(bytes, 0, Math.Min(bytes.Length, 1024)).IndexOf("%PDF-", StringComparison.Ordinal) < 0)
				throw new PDFNetException("Not a PDF file: " + path);
			try
			{
				using (PdfDocument pdf = PdfDocument.Open(bytes))
				{
					Dictionary<string, Font> fonts = new Dictionary<string, Font>();
					for (int n = 1; n <= pdf.NumberOfPages; n++) doc.pages.Add(ReadPage(doc, pdf, pdf.GetPage(n), fonts));
					IReadOnlyList<EmbeddedFile> files;
					if (pdf.Advanced.TryGetEmbeddedFiles(out files) && files.Count > 0)
					{
						SortedDictionary<string, Obj> tree = new SortedDictionary<string, Obj>(StringComparer.Ordinal);
						foreach (EmbeddedFile f in files)
						{
							FileSpec.Data d = new FileSpec.Data();
							d.path = string.IsNullOrEmpty(f.FileSpecification) ? f.Name : f.FileSpecification;
							d.bytes = f.Bytes.ToArray();
							tree[Obj.Raw(f.Name)] = new Obj(d);
						}
						doc.nameTrees["EmbeddedFiles"] = tree;
					}
				}
			}
			catch (Exception e) { throw new PDFNetException(e.Message, e); }
		}

		static Page ReadPage(PDFDoc doc, PdfDocument pdf, UglyToad.PdfPig.Content.Page p, Dictionary<string, Font> fonts)
		{
			Page page = new Page(doc, ToRect(p.MediaBox.Bounds));
			Rect crop = ToRect(p.CropBox.Bounds);
			if (crop.x1 != page.media.x1 || crop.y1 != page.media.y1 || crop.x2 != page.media.x2 || crop.y2 != page.media.y2) page.crop = crop;
			page.rotation = (Page.Rotate)(((p.Rotation.Value / 90) % 4 + 4) % 4);

			foreach (IPdfImage img in p.GetImages())
			{
				Image image = ToImage(img);
				if (image == null) continue;
				Element e = new Element(Element.Type.e_image, new GState());
				e.image = image;
				PdfPoint a = ToUser(page, img.Bounds.BottomLeft), b = ToUser(page, img.Bounds.TopRight);
				e.tm = new Matrix2D(Math.Abs(b.X - a.X), 0, 0, Math.Abs(b.Y - a.Y), Math.Min(a.X, b.X), Math.Min(a.Y, b.Y));
				page.elements.Add(e);
			}

			Element run = null;
			double startX = 0, endX = 0;
			string runFont = null;
			foreach (Letter l in p.Letters)
			{
				double size = Math.Round(l.PointSize, 2);
				PdfPoint start = ToUser(page, l.StartBaseLine), end = ToUser(page, l.EndBaseLine);
				if (end.X < start.X || Math.Abs(end.Y - start.Y) > 0.01 * size || string.IsNullOrEmpty(l.Value)) continue;
				var rgb = Rgb(l);
				double gap = start.X - endX;
				bool same = run != null && l.FontName == runFont && run.gs.fontSize == size
					&& run.gs.fill.c[0] == rgb.r && run.gs.fill.c[1] == rgb.g && run.gs.fill.c[2] == rgb.b
					&& Math.Abs(start.Y - run.tm.m_v) < 0.01 * size && gap > -0.2 * size && gap < 0.2 * size;
				if (!same)
				{
					Finish(page, run, startX, endX);
					Font font;
					if (!fonts.TryGetValue(l.FontName ?? "", out font))
						fonts[l.FontName ?? ""] = font = ToFont(l.FontName ?? "", l.FontDetails != null && l.FontDetails.IsBold, l.FontDetails != null && l.FontDetails.IsItalic);
					run = new Element(Element.Type.e_text, new GState());
					run.gs.SetFont(font, size);
					run.gs.fill = new ColorPt(rgb.r, rgb.g, rgb.b);
					run.tm = new Matrix2D(1, 0, 0, 1, start.X, start.Y);
					runFont = l.FontName;
					startX = start.X;
				}
				run.text += l.Value;
				endX = end.X;
			}
			Finish(page, run, startX, endX);

			IToken annots;
			ArrayToken list;
			if (p.Dictionary.Data.TryGetValue("Annots", out annots) && (list = Resolve(pdf, annots) as ArrayToken) != null)
				foreach (IToken t in list.Data)
				{
					DictionaryToken d = Resolve(pdf, t) as DictionaryToken;
					if (d == null) continue;
					Annot.Type type;
					if (!Enum.TryParse("e_" + Text(pdf, d, "Subtype"), true, out type)) type = Annot.Type.e_Unknown;
					double[] r = Numbers(pdf, d, "Rect");
					Annot annot = new Annot(doc, type, r.Length >= 4 ? new Rect(r[0], r[1], r[2], r[3]) : new Rect());
					annot.contents = Text(pdf, d, "Contents") ?? "";
					annot.date = Date.Parse(Text(pdf, d, "M"));
					double[] c = Numbers(pdf, d, "C");
					if (c.Length >= 3) annot.color = new ColorPt(c[0], c[1], c[2]);
					page.annots.Add(annot);
				}
			return page;
		}

		/// <summary>A pattern fill has no RGB value; its letters are taken as black.</summary>
		static (double r, double g, double b) Rgb(Letter l)
		{
			try { return l.Color.ToRGBValues(); }
			catch (Exception) { return (0, 0, 0); }
		}

		static IToken Resolve(PdfDocument pdf, IToken t)
		{
			IndirectReferenceToken r = t as IndirectReferenceToken;
			return r == null ? t : pdf.Structure.GetObject(r.Data).Data;
		}

		/// <summary>A name's or string's text in the dictionary, null when missing.</summary>
		static string Text(PdfDocument pdf, DictionaryToken d, string key)
		{
			IToken t;
			if (!d.Data.TryGetValue(key, out t)) return null;
			t = Resolve(pdf, t);
			if (t is NameToken) return ((NameToken)t).Data;
			if (t is StringToken) return ((StringToken)t).Data;
			if (t is HexToken) return ((HexToken)t).Data;
			return null;
		}

		static double[] Numbers(PdfDocument pdf, DictionaryToken d, string key)
		{
			IToken t;
			ArrayToken a;
			if (!d.Data.TryGetValue(key, out t) || (a = Resolve(pdf, t) as ArrayToken) == null) return new double[0];
			return a.Data.Select(x => { NumericToken n = Resolve(pdf, x) as NumericToken; return n == null ? 0 : n.Double; }).ToArray();
		}

		/// <summary>Stretches the run so that its width in the standard font's metrics is the width
		/// the letters had in the file.</summary>
		static void Finish(Page page, Element run, double startX, double endX)
		{
			if (run == null) return;
			double measured = run.gs.font.Width(run.text) * run.gs.fontSize / 1000;
			if (measured > 0 && endX > startX) run.hscale = Math.Max(0.5, Math.Min(2, (endX - startX) / measured));
			page.elements.Add(run);
		}

		/// <summary>PdfPig gives positions as the page is shown: turned by its rotation, with the
		/// crop box's corner at 0,0. This undoes both.</summary>
		static PdfPoint ToUser(Page page, PdfPoint p)
		{
			Rect c = page.GetCropBox();
			double w = c.x2 - c.x1, h = c.y2 - c.y1, u = p.X, v = p.Y;
			switch (page.rotation)
			{
				case Page.Rotate.e_90: u = w - p.Y; v = p.X; break;
				case Page.Rotate.e_180: u = w - p.X; v = h - p.Y; break;
				case Page.Rotate.e_270: u = p.Y; v = h - p.X; break;
			}
			return new PdfPoint(u + c.x1, v + c.y1);
		}

		static Rect ToRect(PdfRectangle r)
		{
			return new Rect(r.Left, r.Bottom, r.Right, r.Top);
		}

		/// <summary>A decodable image as a bitmap (JPEGs keep their bytes); null for others.</summary>
		static Image ToImage(IPdfImage img)
		{
			try
			{
				byte[] png;
				if (img.TryGetPng(out png)) return Image.FromBytes(png);
				byte[] raw = img.RawBytes.ToArray();
				if (raw.Length > 2 && raw[0] == 0xFF && raw[1] == 0xD8) return Image.FromBytes(raw);
			}
			catch (Exception)
			{
				// an image System.Drawing cannot load is left out of the page
			}
			return null;
		}

		static string[] installed;

		/// <summary>A font from a PDF font name: the subset prefix goes, the style is read from the
		/// name, and the family is the installed family it names, the usual family for the standard
		/// names, or the name split at its capitals ("LiberationSerif" -> "Liberation Serif").</summary>
		internal static Font ToFont(string name, bool bold, bool italic)
		{
			string n = name.Length > 7 && name[6] == '+' ? name.Substring(7) : name;
			string lower = n.ToLowerInvariant();
			bold |= lower.Contains("bold") || lower.Contains("black") || lower.Contains("heavy");
			italic |= lower.Contains("italic") || lower.Contains("oblique");
			string b = n.Split('-', ',')[0];
			foreach (string suffix in new[] { "PSMT", "PS", "MT" })
				if (b.EndsWith(suffix) && b.Length > suffix.Length) { b = b.Substring(0, b.Length - suffix.Length); break; }
			if (b == "Times") return new Font("Times New Roman", bold, italic);
			if (b == "Helvetica") return new Font("Arial", bold, italic);
			if (b == "Courier") return new Font("Courier New", bold, italic);
			if (installed == null)
				using (InstalledFontCollection fc = new InstalledFontCollection())
					installed = fc.Families.Select(f => f.Name).ToArray();
			foreach (string f in installed)
				if (string.Equals(f.Replace(" ", ""), b, StringComparison.OrdinalIgnoreCase)) return new Font(f, bold, italic);
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < b.Length; i++)
			{
				if (i > 0 && char.IsUpper(b[i]) && char.IsLower(b[i - 1])) sb.Append(' ');
				sb.Append(b[i]);
			}
			return new Font(sb.Length > 0 ? sb.ToString() : "Arial", bold, italic);
		}
	}
}
