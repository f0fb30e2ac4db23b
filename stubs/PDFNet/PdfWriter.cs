// Part of the stand-in for the PDF library's PDFDoc.Save: a small PDF writer. It writes each
// page's boxes and rotation, its text runs in standard fonts with WinAnsi text, its images as
// XObjects, its text annotations with contents, date and colour, and the document's embedded
// files.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Runtime.InteropServices;
using System.Text;
using pdftron.SDF;

namespace pdftron.PDF
{
	/// <summary>
	/// Writes a PDF 1.4 file in one pass into a memory stream. Reserve hands out object numbers
	/// before their objects exist, so each page can name the page tree and the catalog can be
	/// written last. Obj and Stream record each object's byte offset as it is written, for the
	/// cross-reference table that Document appends at the end. Fonts and images are kept by base
	/// font and by bitmap across pages, so each is written once and shared.
	/// </summary>
	class PdfWriter
	{
		readonly MemoryStream output = new MemoryStream();
		readonly List<long> offsets = new List<long> { 0 };
		readonly Dictionary<string, int> fonts = new Dictionary<string, int>();
		readonly Dictionary<Bitmap, int> images = new Dictionary<Bitmap, int>();

		internal static void Write(PDFDoc doc, string path)
		{
			File.WriteAllBytes(path, new PdfWriter().Document(doc));
		}

		byte[] Document(PDFDoc doc)
		{
			Out("%PDF-1.4\n%\u00E2\u00E3\u00CF\u00D3\n");
			int catalog = Reserve(), pagesNum = Reserve();
			StringBuilder kids = new StringBuilder();
			foreach (Page page in doc.pages) kids.Append(WritePage(page, pagesNum)).Append(" 0 R ");
			Obj(pagesNum, "<< /Type /Pages /Kids [" + kids + "] /Count " + doc.pages.Count + " >>");

			string names = "";
			SortedDictionary<string, SDF.Obj> files;
			if (doc.nameTrees.TryGetValue("EmbeddedFiles", out files) && files.Count > 0)
			{
				StringBuilder entries = new StringBuilder();
				foreach (KeyValuePair<string, SDF.Obj> kv in files)
				{
					FileSpec.Data d = kv.Value.v as FileSpec.Data;
					if (d == null) continue;
					string ef = "";
					if (d.bytes != null)
					{
						int data = Reserve();
						Stream(data, "/Type /EmbeddedFile /Params << /Size " + d.bytes.Length + " >>", d.bytes);
						ef = " /EF << /F " + data + " 0 R /UF " + data + " 0 R >>";
					}
					int spec = Reserve();
					Obj(spec, "<< /Type /Filespec /F " + Str(SDF.Obj.Raw(d.path)) + " /UF " + Str(SDF.Obj.Raw(d.path)) + ef + " >>");
					entries.Append(Str(kv.Key)).Append(' ').Append(spec).Append(" 0 R ");
				}
				int tree = Reserve();
				Obj(tree, "<< /Names [" + entries + "] >>");
				names = " /Names << /EmbeddedFiles " + tree + " 0 R >>";
			}
			Obj(catalog, "<< /Type /Catalog /Pages " + pagesNum + " 0 R" + names + " >>");

			long xref = output.Length;
			StringBuilder sb = new StringBuilder("xref\n0 " + offsets.Count + "\n0000000000 65535 f \n");
			for (int i = 1; i < offsets.Count; i++) sb.Append(offsets[i].ToString("D10")).Append(" 00000 n \n");
			sb.Append("trailer\n<< /Size " + offsets.Count + " /Root " + catalog + " 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
			Out(sb.ToString());
			return output.ToArray();
		}

		int WritePage(Page page, int parent)
		{
			Dictionary<string, string> fontRes = new Dictionary<string, string>();
			Dictionary<Bitmap, string> imageRes = new Dictionary<Bitmap, string>();
			StringBuilder content = new StringBuilder();
			foreach (Element e in page.elements)
			{
				Common.Matrix2D m = e.tm;
				string tm = Num(m.m_a) + " " + Num(m.m_b) + " " + Num(m.m_c) + " " + Num(m.m_d) + " " + Num(m.m_h) + " " + Num(m.m_v);
				if (e.type == Element.Type.e_text && e.text.Length > 0)
				{
					string bf = e.gs.GetFont().BaseFont();
					string res;
					if (!fontRes.TryGetValue(bf, out res)) fontRes[bf] = res = "F" + (fontRes.Count + 1);
					ColorPt c = e.gs.GetFillColor();
					byte[] text = new byte[e.text.Length];
					for (int i = 0; i < text.Length; i++) text[i] = WinAnsi.Encode(e.text[i]);
					content.Append("BT /" + res + " " + Num(e.gs.GetFontSize()) + " Tf " + Num(c.c[0]) + " " + Num(c.c[1]) + " " + Num(c.c[2]) + " rg "
						+ tm + " Tm " + Num(e.hscale * 100) + " Tz " + Str(SDF.Obj.Raw(text)) + " Tj ET\n");
				}
				else if (e.type == Element.Type.e_image || e.type == Element.Type.e_inline_image)
				{
					string res;
					if (!imageRes.TryGetValue(e.image.bmp, out res)) imageRes[e.image.bmp] = res = "Im" + (imageRes.Count + 1);
					content.Append("q " + tm + " cm /" + res + " Do Q\n");
				}
			}

			StringBuilder resources = new StringBuilder("<< /Font << ");
			foreach (KeyValuePair<string, string> kv in fontRes) resources.Append("/" + kv.Value + " " + FontObj(kv.Key) + " 0 R ");
			resources.Append(">> /XObject << ");
			foreach (Element e in page.elements)
				if (e.image != null && imageRes.ContainsKey(e.image.bmp) && !images.ContainsKey(e.image.bmp)) images[e.image.bmp] = ImageObj(e.image);
			foreach (KeyValuePair<Bitmap, string> kv in imageRes) resources.Append("/" + kv.Value + " " + images[kv.Key] + " 0 R ");
			resources.Append(">> >>");

			int contents = Reserve();
			Stream(contents, "", Encoding.ASCII.GetBytes(content.ToString()));

			StringBuilder annots = new StringBuilder();
			foreach (Annot a in page.annots)
			{
				// Only text annotations reach the file, and any other annotation on the page is
				// dropped, unlike the library's save, which keeps a document's annotations.
				if (a.type != Annot.Type.e_Text) continue;
				int num = Reserve();
				string color = a.color == null ? "" : " /C [" + Num(a.color.c[0]) + " " + Num(a.color.c[1]) + " " + Num(a.color.c[2]) + "]";
				string date = a.date.IsValid() ? " /M " + Str(a.date.ToPdf()) : "";
				Obj(num, "<< /Type /Annot /Subtype /Text /Rect " + Box(a.rect) + " /Contents " + Str(SDF.Obj.Raw(a.contents)) + date + color + " >>");
				annots.Append(num).Append(" 0 R ");
			}

			int pageNum = Reserve();
			Obj(pageNum, "<< /Type /Page /Parent " + parent + " 0 R /MediaBox " + Box(page.media)
				+ (page.crop != null ? " /CropBox " + Box(page.crop) : "") + " /Rotate " + (int)page.rotation * 90
				+ " /Resources " + resources + " /Contents " + contents + " 0 R"
				+ (annots.Length > 0 ? " /Annots [" + annots + "]" : "") + " >>");
			return pageNum;
		}

		int FontObj(string baseFont)
		{
			int num;
			if (fonts.TryGetValue(baseFont, out num)) return num;
			fonts[baseFont] = num = Reserve();
			Obj(num, "<< /Type /Font /Subtype /Type1 /BaseFont /" + baseFont + " /Encoding /WinAnsiEncoding >>");
			return num;
		}

		/// <summary>JPEG bytes as they are (DCTDecode); anything else as RGB over white, deflated.</summary>
		int ImageObj(Image img)
		{
			int num = Reserve();
			int w, h;
			byte[] rgb;
			lock (img.bmp)
			{
				w = img.bmp.Width;
				h = img.bmp.Height;
				int comps = JpegComponents(img.jpeg);
				if (comps == 1 || comps == 3)
				{
					Stream(num, "/Type /XObject /Subtype /Image /Width " + w + " /Height " + h + " /ColorSpace /" + (comps == 1 ? "DeviceGray" : "DeviceRGB")
						+ " /BitsPerComponent 8 /Filter /DCTDecode", img.jpeg);
					return num;
				}
				using (Bitmap argb = new Bitmap(w, h, PixelFormat.Format32bppArgb))
				{
					using (Graphics g = Graphics.FromImage(argb))
					{
						g.Clear(Color.White);
						g.DrawImage(img.bmp, 0, 0, w, h);
					}
					BitmapData bd = argb.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
					byte[] px = new byte[bd.Stride * h];
					Marshal.Copy(bd.Scan0, px, 0, px.Length);
					argb.UnlockBits(bd);
					rgb = new byte[w * h * 3];
					for (int y = 0; y < h; y++)
						for (int x = 0; x < w; x++)
						{
							int s = y * bd.Stride + x * 4, d = (y * w + x) * 3;
							rgb[d] = px[s + 2]; rgb[d + 1] = px[s + 1]; rgb[d + 2] = px[s];
						}
				}
			}
			Stream(num, "/Type /XObject /Subtype /Image /Width " + w + " /Height " + h + " /ColorSpace /DeviceRGB /BitsPerComponent 8 /Filter /FlateDecode", Deflate(rgb));
			return num;
		}

		/// <summary>The colour components a JPEG's frame header gives, 0 for no JPEG.</summary>
		static int JpegComponents(byte[] j)
		{
			if (j == null) return 0;
			for (int i = 2; i + 9 < j.Length;)
			{
				if (j[i] != 0xFF) return 0;
				byte marker = j[i + 1];
				if (marker >= 0xC0 && marker <= 0xC2) return j[i + 9];
				i += 2 + (j[i + 2] << 8 | j[i + 3]);
			}
			return 0;
		}

		static byte[] Deflate(byte[] data)
		{
			MemoryStream ms = new MemoryStream();
			ms.WriteByte(0x78); ms.WriteByte(0x9C);
			using (DeflateStream ds = new DeflateStream(ms, CompressionMode.Compress, true)) ds.Write(data, 0, data.Length);
			uint a = 1, b = 0;
			foreach (byte x in data) { a = (a + x) % 65521; b = (b + a) % 65521; }
			uint adler = b << 16 | a;
			ms.WriteByte((byte)(adler >> 24)); ms.WriteByte((byte)(adler >> 16)); ms.WriteByte((byte)(adler >> 8)); ms.WriteByte((byte)adler);
			return ms.ToArray();
		}

		int Reserve()
		{
			offsets.Add(0);
			return offsets.Count - 1;
		}

		void Obj(int num, string body)
		{
			offsets[num] = output.Length;
			Out(num + " 0 obj\n" + body + "\nendobj\n");
		}

		void Stream(int num, string dict, byte[] data)
		{
			offsets[num] = output.Length;
			Out(num + " 0 obj\n<< " + dict + " /Length " + data.Length + " >>\nstream\n");
			output.Write(data, 0, data.Length);
			Out("\nendstream\nendobj\n");
		}

		/// <summary>Writes chars 0-255 as single bytes.</summary>
		void Out(string s)
		{
			foreach (char c in s) output.WriteByte((byte)c);
		}

		static string Num(double d)
		{
			return Math.Round(d, 4).ToString("0.####", CultureInfo.InvariantCulture);
		}

		static string Box(Rect r)
		{
			return "[" + Num(r.x1) + " " + Num(r.y1) + " " + Num(r.x2) + " " + Num(r.y2) + "]";
		}

		/// <summary>A literal string of raw bytes (one char a byte), escaped to plain ASCII.</summary>
		static string Str(string raw)
		{
			StringBuilder sb = new StringBuilder("(");
			foreach (char c in raw)
			{
				if (c == '(' || c == ')' || c == '\\') sb.Append('\\').Append(c);
				else if (c < 32 || c > 126) sb.Append('\\').Append(Convert.ToString(c & 0xFF, 8).PadLeft(3, '0'));
				else sb.Append(c);
			}
			return sb.Append(')').ToString();
		}
	}
}
