/*
 * Finds the line of text under a page point and ties it to the page's text elements. Each public
 * method first uses TextExtractor to pick a line and collect its words, text and bounding box. It
 * then scans the page with ElementReader to record which text elements belong to that line, by
 * their index in the reader's sequence. Those indexes count every element, text or not, just as
 * PDFTextManager.MuteElements counts them. The methods differ in how they match the point and the
 * elements, and in whether they widen LineRect.
 */
using System;
using System.Collections;
using pdftron.PDF;
using Word = pdftron.PDF.TextExtractor.Word;
using Line = pdftron.PDF.TextExtractor.Line;
namespace PDFEditor
{
	public class PDFLineInfo
	{
		public Rect LineRect;
		public int PageNumber;
		/// <summary>
		/// Indexes into the page's top-level element sequence, counting elements of every type from
		/// 0.
		/// </summary>
		public int[] ElementNumbers;
		public string LineText;
		public Word[] AllWords;
		public PDFLineInfo()
		{
			
		}
	}
	class PDFLineManager
	{
		public static PDFLineManager Me = new PDFLineManager();
		private PDFLineManager()
		{
		}	

		/// <summary>
		/// Matches on y alone, so any line whose box spans y vertically qualifies, whatever x is.
		/// Exceptions are swallowed: the caller gets null when no line matched, and may get a
		/// partly filled info if a later step throws.
		/// </summary>
		public PDFLineInfo GetLineInfoForTextEditing(Page page, double x, double y)
		{			
			PDFLineInfo info = null;
			try
			{				
				TextExtractor extractor = new TextExtractor();
				extractor.Begin(page);
				ArrayList words = new ArrayList();
				for(Line curLine = extractor.GetFirstLine();curLine.IsValid();curLine = curLine.GetNextLine())
				{
					Rect rect = curLine.GetBBox();
					// There is no break, so words from every line spanning y go into one list,
					// while text, rect and page number come from the last such line.
					if(y >=  rect.y1 && y <=  rect.y2)
					{ 
						info = new PDFLineInfo();
						string temptext = "";					
						for(Word curWord = curLine.GetFirstWord();curWord.IsValid();curWord = curWord.GetNextWord())
						{
							words.Add(curWord);
							temptext += curWord.GetString() + " ";
						}
						// Drops the trailing space. A line with no words leaves an empty string,
						// so Length-1 is negative and Substring throws.
						temptext = temptext.Substring(0,temptext.Length-1);
						info.LineText = temptext;
						info.LineRect = rect;
						info.PageNumber = page.GetIndex();						
					}
				}
				info.AllWords = new Word[words.Count];

				int tempIndex = 0;
				foreach(object obj in words)
				{
					Word w = (Word)obj;
					info.AllWords[tempIndex++] = w;
				}
				double minX = info.LineRect.x1;
                double maxX = info.LineRect.x2;
                double minY = info.LineRect.y1;
                double maxY = info.LineRect.y2;
				info.LineText = "";				
				if(info != null)
				{
					for(int itr = 1; itr <= 5; itr++)
					{
						ElementReader reader = new ElementReader();
						reader.Begin(page);
						Element element;
						int m_cur = 0;
						ArrayList elemNums = new ArrayList();						
						while((element = reader.Next()) != null)
						{
							if(element.GetType() == Element.Type.e_text)
							{
								Rect r = new Rect();
								element.GetBBox(r);
								string text = element.GetTextString();
								// Keeps text elements whose box spans y. Blank runs are still
								// listed in ElementNumbers, but only non-blank ones widen the
								// rect.
								if(y >=  r.y1 && y <=  r.y2)
								{
									text = text.Replace("  "," ");
									info.LineText += text;
									elemNums.Add(m_cur);
									if(text.Trim().Length > 0)
									{
										if(r.x1 < minX) minX = r.x1;
										if(r.x2 > maxX) maxX = r.x2;
										if(r.y1 < minY) minY = r.y1;
										if(r.y2 > maxY) maxY = r.y2;
									}
								}
							}
							m_cur++;
						}
						reader.End();
						info.LineRect.x1 = minX;
						info.LineRect.x2 = maxX;
						info.LineRect.y1 = minY;
						info.LineRect.y2 = maxY;
						tempIndex = 0;
						info.ElementNumbers = new int[elemNums.Count];
						foreach(int num in elemNums)
						{
							info.ElementNumbers[tempIndex++] = num;
						}
						if(elemNums.Count > 0)
						{
							break;
						}
					}
				}
			}
			catch(System.Exception)
			{
                // ignored
			}
			return info;
		}

		/// <summary>
		/// Unlike the text-editing lookup, the point must fall inside the line box in both x and y,
		/// and the first such line wins.
		/// </summary>
		public PDFLineInfo GetLineInfoForLineMovement(Page page, double x, double y)
		{
			PDFLineInfo info = null;
			try
			{
				TextExtractor extractor = new TextExtractor();
				extractor.Begin(page);
				for(Line curLine = extractor.GetFirstLine();curLine.IsValid();curLine = curLine.GetNextLine())
				{
					Rect rect = curLine.GetBBox();					
					if( x>=rect.x1 && x<=rect.x2 &&  y>=rect.y1 && y<=rect.y2)
					{ 
						info = new PDFLineInfo();
						string temptext = "";
						ArrayList words = new ArrayList();
						for(Word curWord = curLine.GetFirstWord();curWord.IsValid();curWord = curWord.GetNextWord())
						{
							words.Add(curWord);
							temptext += curWord.GetString() + " ";
						}
						temptext = temptext.Substring(0,temptext.Length-1);
						info.AllWords = new Word[words.Count];
						int tempIndex = 0;
						foreach(object obj in words)
						{
							Word w = (Word)obj;
							info.AllWords[tempIndex++] = w;
						}						
						info.LineText = temptext;
						info.LineRect = rect;
						info.PageNumber = page.GetIndex();
						break;
					}
				}
				double minX = info.LineRect.x1;
				double maxX = info.LineRect.x2;
				double minY = info.LineRect.y1;
				double maxY = info.LineRect.y2;
				if(info != null)
				{
					// Each pass raises the tolerance by one unit. An element is taken when both
					// its y1 and y2 lie within itr of the line's. Example: for a line with y1 =
					// 100 and y2 = 112, an element with y1 = 102.5 and y2 = 112 fails passes 1 and
					// 2 and is taken in pass 3. LineRect is rewritten after each pass, so later
					// passes compare against the widened box.
					for(int itr = 1; itr <= 25; itr++)
					{
						ElementReader reader = new ElementReader();
						reader.Begin(page);
						Element element;
						int m_cur = 0;
						ArrayList elemNums = new ArrayList();						
						int itrError = itr;
						while((element = reader.Next()) != null)
						{
							if(element.GetType() == Element.Type.e_text)
							{
								Rect r = new Rect();
								element.GetBBox(r);
								string text = element.GetTextString();
								if(Math.Abs(r.y1-info.LineRect.y1) < itrError && Math.Abs(r.y2-info.LineRect.y2) < itrError)
								{
									text = text.Replace("  "," ");									
									elemNums.Add(m_cur);
									if(text.Trim().Length > 0)
									{
										if(r.x1 < minX) minX = r.x1;
										if(r.x2 > maxX) maxX = r.x2;
										if(r.y1 < minY) minY = r.y1;
										if(r.y2 > maxY) maxY = r.y2;
									}
								}
							}
							m_cur++;
						}
						reader.End();
						info.LineRect.x1 = minX;
						info.LineRect.x2 = maxX;
						info.LineRect.y1 = minY;
						info.LineRect.y2 = maxY;
						int tempIndex = 0;
						info.ElementNumbers = new int[elemNums.Count];
						foreach(int num in elemNums)
						{
							info.ElementNumbers[tempIndex++] = num;
						}
						if(elemNums.Count > 0)
						{
							break;
						}
					}
				}
			}
			catch(System.Exception)
			{
                // ignored
			}
			return info;
		}

		/// <summary>
		/// Uses the same point test as the line-movement lookup, but has no exception handling. It
		/// runs one element scan that takes text elements whose box spans y, with no tolerance and
		/// no rect widening. Returns null when no line contains the point.
		/// </summary>
		public PDFLineInfo GetLineInfo1(Page page, double x, double y)
		{
			TextExtractor extractor = new TextExtractor();
			extractor.Begin(page);
			PDFLineInfo info = null;			
			for(Line curLine = extractor.GetFirstLine();curLine.IsValid();curLine = curLine.GetNextLine())
			{
				Rect rect = curLine.GetBBox();
				if( x>=rect.x1 && x<=rect.x2 &&  y>=rect.y1 && y<=rect.y2)
				{ 
					info = new PDFLineInfo();
					string temptext = "";
					ArrayList words = new ArrayList();
					for(Word curWord = curLine.GetFirstWord();curWord.IsValid();curWord = curWord.GetNextWord())
					{
						words.Add(curWord);
						temptext += curWord.GetString() + " ";
					}
					temptext = temptext.Substring(0,temptext.Length-1);
					info.AllWords = new Word[words.Count];
					int tempIndex = 0;
					foreach(object obj in words)
					{
						Word w = (Word)obj;
						info.AllWords[tempIndex++] = w;
					}
					info.LineText = temptext;
					info.LineRect = rect;
					info.PageNumber = page.GetIndex();
					break;
				}
			}
			if(info != null)
			{
				ElementReader reader = new ElementReader();
				reader.Begin(page);
				Element element;
				int m_cur = 0;
				ArrayList elemNums = new ArrayList();
				while((element = reader.Next()) != null)
				{
					if(element.GetType() == Element.Type.e_text)
					{
						Rect r = new Rect();
						element.GetBBox(r);
						if(y >=  r.y1 && y <=  r.y2)
						{
							elemNums.Add(m_cur);
						}
					}
					m_cur++;
				}
				reader.End();
				int tempIndex = 0;
				info.ElementNumbers = new int[elemNums.Count];
				foreach(int num in elemNums)
				{
					info.ElementNumbers[tempIndex++] = num;
				}
			}			
			return info;
		}
	}
}
