using System.Drawing;

namespace PDFEditor
{
	/// <summary>
	/// What FrmHeaderFooter collects and FrmPDFView.InsertHeaderFooter stamps: the six texts
	/// (H1-H3 left, centre and right of the header, F1-F3 of the footer), their fonts, the
	/// margins in points and the pages to stamp.
	/// </summary>
	public class HeaderFooterInfo
	{
		public class FontInfo
		{
			public string Name;
			public float Size;
			public Color Color;
		}

		public string H1, H2, H3;
		public string F1, F2, F3;

		public FontInfo FontH1 = new FontInfo();
		public FontInfo FontH2 = new FontInfo();
		public FontInfo FontH3 = new FontInfo();
		public FontInfo FontF1 = new FontInfo();
		public FontInfo FontF2 = new FontInfo();
		public FontInfo FontF3 = new FontInfo();

		public int MarginLeft, MarginRight, MarginTop, MarginBottom;

		public int StartPage, EndPage, StartPageNumber;
		public bool EvenOnly, OddOnly;
	}
}
