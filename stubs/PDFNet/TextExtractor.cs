// Stands in for the PDF library's pdftron.PDF.TextExtractor with its Line, Word and Style: the
// words of a page's text runs, gathered into lines by baseline (top to bottom) and ordered left to
// right within a line. Words end at white space and at gaps between runs.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace pdftron.PDF
{
	/// <summary>
	/// Splits each text element into words by its glyph widths, starting a new word at white space.
	/// Sorts the pieces by baseline from the top down and starts a new line when the baseline moves
	/// by more than 0.3 of the larger font size. Finish then orders each line by x and rejoins
	/// pieces that meet across runs.
	/// </summary>
	public class TextExtractor : IDisposable
	{
		List<Line> lines = new List<Line>();

		public void Begin(Page page)
		{
			List<Word> pieces = new List<Word>();
			Rect box = new Rect();
			foreach (Element e in page.elements)
			{
				if (e.type != Element.Type.e_text || e.text.Length == 0) continue;
				e.GetBBox(box);
				Style style = new Style(e.gs.GetFont(), e.gs.GetFontSize(), e.gs.GetFillColor());
				double scale = style.size / 1000 * e.hscale * e.tm.m_a;
				double x = e.tm.m_h;
				Word cur = null;
				for (int i = 0; i < e.text.Length; i++)
				{
					char c = e.text[i];
					double w = style.font.CharWidth(c) * scale;
					if (char.IsWhiteSpace(c))
						cur = null;
					else
					{
						if (cur == null)
						{
							cur = new Word(new Rect(x, box.y1, x, box.y2), style, e.tm.m_v);
							cur.joinLeft = i == 0;
							pieces.Add(cur);
						}
						cur.text += c;
						cur.box.x2 = x + w;
						cur.joinRight = i == e.text.Length - 1;
					}
					x += w;
				}
			}
			pieces.Sort((a, b) => b.baseline.CompareTo(a.baseline));
			lines = new List<Line>();
			Line line = null;
			foreach (Word w in pieces)
			{
				if (line == null || Math.Abs(line.baseline - w.baseline) > 0.3 * Math.Max(line.size, w.style.size))
				{
					line = new Line(this, lines.Count, w.baseline, w.style.size);
					lines.Add(line);
				}
				line.words.Add(w);
			}
			foreach (Line l in lines) l.Finish();
		}

		public int GetNumLines() { return lines.Count; }
		public Line GetFirstLine() { return GetLine(0); }

		internal Line GetLine(int index) { return index < lines.Count ? lines[index] : new Line(this, -1, 0, 0); }

		/// <summary>
		/// Frees nothing here, because this extractor holds no native memory, unlike the library's,
		/// which releases its native resources on Dispose.
		/// </summary>
		public void Dispose() { }

		public class Line
		{
			readonly TextExtractor owner;
			readonly int index;
			internal double baseline, size;
			internal List<Word> words = new List<Word>();
			Rect box = new Rect();

			internal Line(TextExtractor owner, int index, double baseline, double size)
			{
				this.owner = owner;
				this.index = index;
				this.baseline = baseline;
				this.size = size;
			}

			/// <summary>Sorts the words by x, joins pieces of one word split between runs, and
			/// takes the union of their boxes.</summary>
			internal void Finish()
			{
				words.Sort((a, b) => a.box.x1.CompareTo(b.box.x1));
				List<Word> joined = new List<Word>();
				foreach (Word w in words)
				{
					Word last = joined.Count > 0 ? joined[joined.Count - 1] : null;
					if (last != null && last.joinRight && w.joinLeft && Math.Abs(w.box.x1 - last.box.x2) < 0.1 * w.style.size)
					{
						last.text += w.text;
						last.box.x2 = w.box.x2;
						last.box.y1 = Math.Min(last.box.y1, w.box.y1);
						last.box.y2 = Math.Max(last.box.y2, w.box.y2);
						last.joinRight = w.joinRight;
					}
					else joined.Add(w);
				}
				words = joined;
				box = words[0].box.Copy();
				for (int i = 0; i < words.Count; i++)
				{
					words[i].line = this;
					words[i].index = i;
					Rect r = words[i].box;
					box.x1 = Math.Min(box.x1, r.x1); box.x2 = Math.Max(box.x2, r.x2);
					box.y1 = Math.Min(box.y1, r.y1); box.y2 = Math.Max(box.y2, r.y2);
				}
			}

			public bool IsValid() { return index >= 0; }
			public Rect GetBBox() { return box.Copy(); }
			public int GetNumWords() { return words.Count; }
			public Word GetFirstWord() { return GetWord(0); }
			public Line GetNextLine() { return owner.GetLine(index + 1); }

			internal Word GetWord(int i) { return i < words.Count ? words[i] : new Word(null, null, 0); }
		}

		public class Word
		{
			internal string text = "";
			internal Rect box;
			internal Style style;
			internal double baseline;
			internal bool joinLeft, joinRight;
			internal Line line;
			internal int index;

			internal Word(Rect box, Style style, double baseline)
			{
				this.box = box;
				this.style = style;
				this.baseline = baseline;
			}

			public bool IsValid() { return box != null; }
			public string GetString() { return text; }
			public Rect GetBBox() { return box.Copy(); }
			public Style GetStyle() { return style; }
			public Word GetNextWord() { return line.GetWord(index + 1); }
		}

		public class Style
		{
			internal Font font;
			internal double size;
			internal ColorPt color;

			internal Style(Font font, double size, ColorPt color)
			{
				this.font = font;
				this.size = size;
				this.color = color;
			}

			/// <summary>The font's family name; the style is in GetWeight and IsItalic.</summary>
			public string GetFontName() { return font.GetName(); }
			public double GetFontSize() { return size; }
			/// <summary>700 for bold, 400 otherwise.</summary>
			public int GetWeight() { return font.IsBold() ? 700 : 400; }
			public bool IsItalic() { return font.IsItalic(); }
			public Color GetColor() { return color.ToColor(); }
		}
	}
}
