/*
 * Moves styled text between a RichTextBox and PDF pages. SetRtbTextFromPDF loads a line's words
 * into the box, mapping fonts to installed families and dividing sizes by 1.4. InsertText splits
 * the box back into runs of uniform font and color and writes each run at 1.4 times the size, so
 * sizes round-trip (PDF 14 → box 10 → PDF 14). MuteElements rebuilds a page with chosen elements'
 * text blanked, addressing elements by their position in the page's ElementReader sequence.
 */
using System;
using System.Windows.Forms;
using pdftron.PDF;
using System.Drawing;
using System.Collections;
using Font = System.Drawing.Font;
using Word = pdftron.PDF.TextExtractor.Word;
using Style = pdftron.PDF.TextExtractor.Style;

namespace PDFEditor
{
	class PDFTextManager
	{
		public static PDFTextManager Me = new PDFTextManager();
		protected PDFTextManager()
		{
		}
		#region "Other Util"

		/// <summary>
		/// Italic and underline are not compared, so characters that differ only in those stay in
		/// one run.
		/// </summary>
		private bool AreSameFonts(Font font1,Font font2)
		{
			return (font1.FontFamily.Name == font2.FontFamily.Name && font1.Size == font2.Size && font1.Bold == font2.Bold);
		}

		/// <summary>
		/// Walks the box one character at a time, extending the current run while font and color
		/// match and starting a new run otherwise. Example: "ab" in bold red then "c" in regular
		/// red gives two runs. Leaves the box's selection on its last character.
		/// </summary>
		private PDFTextInfo[] GetPDFTextInfo(RichTextBox rtb)
		{
			ArrayList lst = new ArrayList();
			PDFTextInfo cur = null;
			for(int i =0;i<rtb.TextLength;i++)
			{
				rtb.Select(i,1);
				string curStr = rtb.SelectedText;
				Font curFont = rtb.SelectionFont;
				Color curColor = rtb.SelectionColor;
				if(cur != null && AreSameFonts(cur.Font,curFont) && cur.Color == curColor)
				{
					cur.Text += curStr;
				}
				else
				{
					if(cur != null) lst.Add(cur);
					cur = new PDFTextInfo();
					cur.Text = curStr;
					cur.Font = curFont;
					cur.Color = curColor;
				}
			}
			if(cur != null) lst.Add(cur);
			PDFTextInfo[] curInfo = new PDFTextInfo[lst.Count];
			int n =0;
			foreach(PDFTextInfo info in lst)
			{
				curInfo[n++] = info;
			}
			return curInfo;
		}

		#endregion "Other Util"

		#region "Text Scanning"

		/// <summary>
		/// Returns the first text element whose left edge is within 3 units of x, whose vertical
		/// extent contains y, and whose text equals text exactly, or null when none does.
		/// </summary>
		private Rect GetElementRect(Page page, double x, double y, string text)
		{
			ElementReader reader = new ElementReader();
			reader.Begin(page);
			Element element;
			double error = 3;
			while((element = reader.Next()) != null)
			{				
				if(element.GetType() == Element.Type.e_text)
				{
					Rect r = new Rect();
					element.GetBBox(r);
					if(Math.Abs(r.x1-x) <= error && y >= r.y1 && y <= r.y2 && element.GetTextString() == text)
					{						
						reader.End();
						return r;
					}
				}
			}
			reader.End();
			return null;
		}		

		/// <summary>
		/// Listed code points become an ASCII apostrophe, double quote or hyphen. 8218 and 8219
		/// match cases that leave the character as it is, and all other characters pass through.
		/// </summary>
		private string ReplaceStrangeCharacters(string str)
		{
			string repstr = "";
			foreach(char c in str)
			{
				char modstr = c;
				switch(Convert.ToInt32(c))
				{
					case 8217:modstr = '\'';break;
					case 8220:modstr = '\"';break;
					case 8221:modstr = '\"';break;					
					case 146:modstr = '\'';break;
					case 147:modstr = '\"';break;
					case 148:modstr = '\"';break;
					case 149:modstr = '-';break;
					case 8218:break;
					case 8219:break;					
				}
				repstr += modstr;
			}
			return repstr;
		}

		private void InsertElementAt(PDFDoc doc, Page page, double x, double y, PDFTextInfo pdfTextInfo)
		{
			ElementWriter writer = new ElementWriter();
			writer.Begin(page);
			pdftron.PDF.ElementBuilder builder = new ElementBuilder();
			// The font is built at size 1 because the size is given separately, here and in the
			// graphics state, as the box size times 1.4.
			pdftron.PDF.Element w_elem = builder.CreateTextBegin(pdftron.PDF.Font.CreateTrueTypeFont(doc,new Font(pdfTextInfo.Font.FontFamily.Name,1,pdfTextInfo.Font.Style),true,true), pdfTextInfo.Font.Size*1.4);
			writer.WriteElement(w_elem);
			pdfTextInfo.Text = ReplaceStrangeCharacters(pdfTextInfo.Text);
			w_elem = builder.CreateTextRun(pdfTextInfo.Text);
			pdftron.PDF.GState w_elemGS = w_elem.GetGState();
			w_elemGS.SetFont(pdftron.PDF.Font.CreateTrueTypeFont(doc,new Font(pdfTextInfo.Font.FontFamily.Name,1,pdfTextInfo.Font.Style),true,true), pdfTextInfo.Font.Size*1.4);
			w_elem.SetTextMatrix(1.0, 0, 0, 1.0, x, y);
			w_elemGS.SetFillColorSpace(pdftron.PDF.ColorSpace.CreateDeviceRGB());
			// Box colors run 0-255 per channel and PDF RGB runs 0-1, so 255 becomes 1.0 and 128
			// about 0.502.
			w_elemGS.SetFillColor(new pdftron.PDF.ColorPt(pdfTextInfo.Color.R/255.0,pdfTextInfo.Color.G/255.0,pdfTextInfo.Color.B/255.0));
			writer.WriteElement(w_elem);
			writer.WriteElement(builder.CreateTextEnd());		
			writer.End();
		}

		public void InsertText(PDFDoc doc, Page page, double x, double y, RichTextBox rtb)
		{
			PDFTextInfo[] textInfo = GetPDFTextInfo(rtb);			
			foreach(PDFTextInfo info in textInfo)
			{
				InsertElementAt(doc, page, x, y, info);
				// Finds the run just written by its left edge, line and exact text, so the next run
				// starts at its right edge. It must come after InsertElementAt, which has already
				// passed info.Text through ReplaceStrangeCharacters, so the text still matches.
				Rect rct = GetElementRect(page,x, y, info.Text);
				// When no element was found, rct is null, reading x2 throws, and x instead
				// advances one unit per character; for example, 5 characters move x by 5.
				try
				{
					x = rct.x2;
				}
				catch(Exception)
				{
					x = x + info.Text.Length;
				}
			}
		}

		/// <summary>
		/// Copies the page element by element onto a fresh page with the same media box, blanking
		/// the text data of each element whose index is listed. Elements that fail to write are
		/// dropped. Annotations are carried over, then the fresh page replaces the old one at the
		/// same index.
		/// </summary>
		public void MuteElements(PDFDoc doc, Page page, int[] elementNumbers)
		{			
			Page p1 = doc.PageCreate(page.GetMediaBox());
			Page p2 = page;
			ElementWriter writer = new ElementWriter();
			ElementReader m_reader = new ElementReader();
			m_reader.Begin(p2);			
			writer.Begin(p1);
			Element element;
			int m_cur = 0;
			while((element = m_reader.Next()) != null)
			{				
				foreach(int elem in elementNumbers)
				{
					if(elem == m_cur)
					{
					 element.SetTextData(null,0);
					}
				}					
				try		
				{				
				  writer.WriteElement(element);
				}
				catch(System.Exception)
				{
                    // ignored
				}
				m_cur++;
			}
			m_reader.End();			
			writer.End();
			int numAnnots = p2.GetNumAnnots();
			for (int j = 0; j < numAnnots; ++j)
			{
				Annot copy = p2.GetAnnot(j);
				p1.AnnotInsert(j, copy);
			}
			int pageIndex = page.GetIndex();
			// Removing first shifts the following page into pageIndex, so inserting before it puts
			// the rebuilt page back in the original slot.
			doc.PageRemove(doc.GetPageIterator(pageIndex));
			doc.PageInsert(doc.GetPageIterator(pageIndex), p1);			
		}
		#endregion "Text Scanning"

		#region "Set Rich Text Box's Bag of Info (Font, Color, Style etc)"		

		/// <summary>
		/// Scans every installed family and keeps the last one whose name, with or without spaces,
		/// appears case-insensitively in the PDF font name after hyphens become spaces, or Arial
		/// when none does. Example: "Arial-BoldMT" becomes "arial boldmt", which contains "arial".
		/// </summary>
		private string PDFFontToSysFont(string pdfFont)
		{
			pdfFont = pdfFont.Replace('-',' ');
			System.Drawing.Text.InstalledFontCollection inst = new System.Drawing.Text.InstalledFontCollection();
			System.Drawing.FontFamily[] fam = inst.Families;
			string ret = "Arial";
			foreach(System.Drawing.FontFamily f in fam)
			{
				if(pdfFont.ToLower().IndexOf(f.Name.ToLower())!=-1)
				{
					ret = f.Name;
				}
				if(pdfFont.ToLower().IndexOf(f.Name.Replace(" ","").ToLower())!=-1)
				{
					ret = f.Name;
				}

			}
			return ret;
		}

		/// <summary>
		/// Appends the words, joined by single spaces, to the box's existing text, then styles each
		/// word. The offsets start at 0, so they line up only when the box was empty. Bold comes
		/// from "bold" in the font name or a weight of 700 or more. Returns the first word's font
		/// name, size and style, or three nulls when there are no words.
		/// </summary>
		public object[] SetRtbTextFromPDF(RichTextBox rtb, Word[] allWords)
		{			
			for(int i = 0; i < allWords.Length; i++)
			{
				Word w = allWords[i];
				rtb.Text += w.GetString();
				if(i != allWords.Length-1) rtb.Text += " ";
			}
			int startIndex = 0;
			object[] info = new object[3];
			for(int i = 0; i < allWords.Length; i++)
			{				
				Word w = allWords[i];
				Style wordStyle = w.GetStyle();
				string fontName = PDFFontToSysFont(wordStyle.GetFontName());
				bool isItalic = wordStyle.IsItalic();
				int fontWeight = wordStyle.GetWeight();
				double fontSize = wordStyle.GetFontSize()/1.4;
				FontStyle fontStyle = (wordStyle.GetFontName().ToLower().IndexOf("bold")==-1) ? FontStyle.Regular : FontStyle.Bold;
				if(fontWeight >= 700) fontStyle = FontStyle.Bold;
				if(isItalic) fontStyle |= FontStyle.Italic;
				Color w_color = wordStyle.GetColor();
				// Styles from the word's start to the end of the text, up to 1000 characters. The
				// next word overrides from its own start, so each word keeps its style up to the
				// following word.
				rtb.Select(startIndex,1000);
				rtb.SelectionFont = new Font(fontName,(float)fontSize,fontStyle);
				rtb.SelectionColor = w_color;
				startIndex = startIndex + w.GetString().Length + 1;
				if(i == 0)
				{
					info[0] = fontName;
					info[1] = fontSize;
					info[2] = fontStyle;
				}
			}
			rtb.Select(0,0);
			return info;
		}

		#endregion "Set Rich Text Box's Bag of Info (Font, Color, Style etc)"

	}
}
