using System.Drawing;

namespace PDFEditor
{
	/// <summary>
	/// One run of text with a single font and colour, as PDFTextManager writes it into a page.
	/// </summary>
	class PDFTextInfo
	{
		public string Text;
		public Font Font;
		public Color Color;
	}
}
