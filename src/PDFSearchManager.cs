using System;
using System.Collections;
using pdftron.PDF;
using Word = pdftron.PDF.TextExtractor.Word;
using Line = pdftron.PDF.TextExtractor.Line;
namespace PDFEditor
{
	/// <summary>
	/// One occurrence of the searched text. Both rects are in the page's coordinates; LineText is
	/// the line's words joined with spaces.
	/// </summary>
	public class PDFSearchResult
	{
		public int PageNumber;
		public Rect SearchResultRect;
		public Rect LineRect;
		public string LineText;
	}

	public class PDFSearchManager
	{
		public static PDFSearchManager Me = new PDFSearchManager();
		private PDFSearchManager()
		{
		}

		/// <summary>
		/// Every occurrence of text, ignoring case, page by page and line by line. A match may span
		/// words of one line (they are joined with single spaces); its rect covers the words it
		/// touches.
		/// </summary>
		public ArrayList Search(PDFDoc doc, string text)
		{
			ArrayList results = new ArrayList();
			TextExtractor extractor = new TextExtractor();
			for (PageIterator itr = doc.GetPageIterator(); itr.HasNext(); itr.Next())
			{
				Page page = itr.Current();
				extractor.Begin(page);
				for (Line line = extractor.GetFirstLine(); line.IsValid(); line = line.GetNextLine())
				{
					ArrayList words = new ArrayList();
					ArrayList starts = new ArrayList();
					string lineText = "";
					for (Word word = line.GetFirstWord(); word.IsValid(); word = word.GetNextWord())
					{
						if (lineText.Length > 0)
							lineText += " ";
						starts.Add(lineText.Length);
						words.Add(word);
						lineText += word.GetString();
					}

					int pos = lineText.IndexOf(text, StringComparison.OrdinalIgnoreCase);
					while (pos >= 0)
					{
						Rect r = null;
						for (int i = 0; i < words.Count; i++)
						{
							int start = (int)starts[i];
							int end = start + ((Word)words[i]).GetString().Length;
							if (end > pos && start < pos + text.Length)
							{
								Rect b = ((Word)words[i]).GetBBox();
								if (r == null)
								{
									r = new Rect(b.x1, b.y1, b.x2, b.y2);
								}
								else
								{
									r.x1 = Math.Min(r.x1, b.x1);
									r.y1 = Math.Min(r.y1, b.y1);
									r.x2 = Math.Max(r.x2, b.x2);
									r.y2 = Math.Max(r.y2, b.y2);
								}
							}
						}

						PDFSearchResult result = new PDFSearchResult();
						result.PageNumber = page.GetIndex();
						result.SearchResultRect = r;
						result.LineRect = line.GetBBox();
						result.LineText = lineText;
						results.Add(result);

						pos = lineText.IndexOf(text, pos + text.Length, StringComparison.OrdinalIgnoreCase);
					}
				}
			}
			return results;
		}
	}
}
