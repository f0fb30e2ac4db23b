// Stands in for the PDF library's pdftron.PDF.Page, Rect, Annot and Date: a page holds its boxes,
// its rotation, its content as a list of elements (text runs and images, see Element.cs) and its
// annotations.
using System;
using System.Collections.Generic;
using System.Globalization;
using pdftron.SDF;

namespace pdftron.PDF
{
	public class Page
	{
		public enum Box { e_media, e_crop, e_bleed, e_trim, e_art }
		public enum Rotate { e_0, e_90, e_180, e_270 }

		internal PDFDoc doc;
		internal Rect media, crop;
		internal Rotate rotation = Rotate.e_0;
		internal List<Element> elements = new List<Element>();
		internal List<Annot> annots = new List<Annot>();

		internal Page(PDFDoc doc, Rect media_box)
		{
			this.doc = doc;
			media = media_box.Copy();
		}

		internal void Touch() { if (doc != null) doc.modified = true; }

		internal Page CopyTo(PDFDoc d)
		{
			Page p = new Page(d, media);
			if (crop != null) p.crop = crop.Copy();
			p.rotation = rotation;
			foreach (Element e in elements) p.elements.Add(e.Copy());
			foreach (Annot a in annots) p.annots.Add(a.Copy(d));
			return p;
		}

		/// <summary>1-based position in the document, 0 when the page is in no page list.</summary>
		public int GetIndex() { return doc == null ? 0 : doc.pages.IndexOf(this) + 1; }

		public Rect GetMediaBox() { return media.Copy(); }
		public void SetMediaBox(Rect box) { media = box.Copy(); Touch(); }
		public Rect GetCropBox() { return (crop ?? media).Copy(); }
		public void SetCropBox(Rect box) { crop = box.Copy(); Touch(); }

		/// <summary>Bleed, trim and art boxes are never set here, so they are the crop box.</summary>
		public Rect GetBox(Box type) { return type == Box.e_media ? GetMediaBox() : GetCropBox(); }

		public Rotate GetRotation() { return rotation; }
		public void SetRotation(Rotate angle) { rotation = angle; Touch(); }

		public int GetNumAnnots() { return annots.Count; }
		/// <summary>The same object every time for one annotation, so callers may compare with ==;
		/// past the last, an annotation whose IsValid() is false.</summary>
		public Annot GetAnnot(int index) { return index >= 0 && index < annots.Count ? annots[index] : new Annot(); }
		public void AnnotPushBack(Annot annot) { annots.Add(annot); Touch(); }
		public void AnnotInsert(int pos, Annot annot) { annots.Insert(Math.Min(pos, annots.Count), annot); Touch(); }
		public void AnnotRemove(Annot annot) { annots.Remove(annot); Touch(); }
		public void AnnotRemove(int index) { annots.RemoveAt(index); Touch(); }
	}

	/// <summary>A rectangle in PDF points; its corners need not be in order.</summary>
	public class Rect
	{
		public double x1, y1, x2, y2;

		public Rect() { }
		public Rect(double x1, double y1, double x2, double y2)
		{
			this.x1 = x1; this.y1 = y1; this.x2 = x2; this.y2 = y2;
		}

		public double Width() { return Math.Abs(x2 - x1); }
		public double Height() { return Math.Abs(y2 - y1); }

		public bool Contains(double x, double y)
		{
			return x >= Math.Min(x1, x2) && x <= Math.Max(x1, x2) && y >= Math.Min(y1, y2) && y <= Math.Max(y1, y2);
		}

		internal Rect Copy() { return new Rect(x1, y1, x2, y2); }
	}

	/// <summary>An annotation: its kind, rectangle, text, date and colour. Only text annotations
	/// (sticky notes) are written out by Save.</summary>
	public class Annot
	{
		public enum Type
		{
			e_Text, e_Link, e_FreeText, e_Line, e_Square, e_Circle, e_Polygon, e_Polyline, e_Highlight,
			e_Underline, e_Squiggly, e_StrikeOut, e_Stamp, e_Caret, e_Ink, e_Popup, e_FileAttachment,
			e_Sound, e_Movie, e_Widget, e_Screen, e_PrinterMark, e_TrapNet, e_Watermark, e_3D, e_Redact,
			e_Projection, e_RichMedia, e_Unknown
		}

		internal PDFDoc doc;
		internal Type type;
		internal Rect rect;
		internal string contents = "";
		internal Date date = new Date();
		internal ColorPt color;

		internal Annot(PDFDoc doc, Type type, Rect rect)
		{
			this.doc = doc;
			this.type = type;
			this.rect = rect.Copy();
		}

		internal Annot() { type = Type.e_Unknown; }

		public static Annot Create(SDFDoc doc, Type type, Rect pos) { return new Annot(doc.pdf, type, pos); }

		internal Annot Copy(PDFDoc d)
		{
			Annot a = new Annot(d, type, rect);
			a.contents = contents;
			a.date = date;
			a.color = color;
			return a;
		}

		public bool IsValid() { return rect != null; }
		public new Type GetType() { return type; }

		public Rect GetRect() { return rect.Copy(); }

		public string GetTextContents() { return contents; }
		public void SetTextContents(string contents) { this.contents = contents ?? ""; Touch(); }

		public Date GetDate() { return date; }
		public void SetDate(Date date) { this.date = date; Touch(); }

		public void SetColor(ColorPt c) { color = c; Touch(); }

		void Touch() { if (doc != null) doc.modified = true; }
	}

	/// <summary>A PDF date (D:YYYYMMDDHHmmSS).</summary>
	public class Date
	{
		public short year;
		public byte month, day, hour, minute, second;

		public Date() { }
		public Date(short year, byte month, byte day, byte hour, byte minute, byte second)
		{
			this.year = year; this.month = month; this.day = day;
			this.hour = hour; this.minute = minute; this.second = second;
		}

		public bool IsValid() { return year != 0; }

		internal string ToPdf()
		{
			return string.Format(CultureInfo.InvariantCulture, "D:{0:0000}{1:00}{2:00}{3:00}{4:00}{5:00}", year, month, day, hour, minute, second);
		}

		internal static Date Parse(string s)
		{
			Date d = new Date();
			if (s == null) return d;
			if (s.StartsWith("D:")) s = s.Substring(2);
			int[] v = new int[6];
			int[] len = { 4, 2, 2, 2, 2, 2 };
			int at = 0;
			for (int i = 0; i < 6 && at + len[i] <= s.Length; at += len[i], i++)
				if (!int.TryParse(s.Substring(at, len[i]), NumberStyles.None, CultureInfo.InvariantCulture, out v[i])) break;
			if (v[0] == 0) return d;
			return new Date((short)v[0], (byte)Math.Max(1, v[1]), (byte)Math.Max(1, v[2]), (byte)v[3], (byte)v[4], (byte)v[5]);
		}
	}
}
