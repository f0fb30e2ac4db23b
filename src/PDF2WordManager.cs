using System;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;
using pdftron.PDF;

namespace PDFEditor {
	/// <summary>
	/// Single instance, reached through Me because the constructor is private. Turns a PDF into a
	/// Word document: its text, page by page, goes to LibreOffice as HTML.
	/// </summary>
	class PDF2WordManager {
		private PDF2WordManager() {
		}

		/// <summary>
		/// Asks where to save the document, converts the PDF as it is on disk and tells the user
		/// where the document is. Cancel does nothing, and so does a document with no file.
		/// </summary>
		public void ConvertPDF2Word(string pdfPath) {
			if(pdfPath == "")
				return;
			SaveFileDialog dlg = new SaveFileDialog();
			dlg.Filter = "MS Word Documents (*.doc)|*.doc";
			dlg.DefaultExt = ".doc";
			dlg.FileName = Path.GetFileNameWithoutExtension(pdfPath) + ".doc";
			if(dlg.ShowDialog(FrmMain.skinFramework) != DialogResult.OK)
				return;

			string htmlPath = FrmMain.GetLocalPath() + PrintingManager.GetRandomString(10) + ".html";
			string docPath = null;
			try {
				File.WriteAllText(htmlPath, ToHtml(pdfPath), Encoding.UTF8);
				docPath = PrintingManager.Convert(htmlPath, "--infilter=\"HTML (StarWriter)\" --convert-to doc", ".doc");
			} catch(pdftron.Common.PDFNetException) {
			} finally {
				File.Delete(htmlPath);
			}
			if(docPath == null) {
				MessageBox.Show("The document could not be converted to DOC.", Application.ProductName);
				return;
			}
			if(File.Exists(dlg.FileName))
				File.Delete(dlg.FileName);
			File.Move(docPath, dlg.FileName);
			MessageBox.Show("The document has been saved to " + dlg.FileName, Application.ProductName);
		}

		/// <summary>
		/// Each page as a paragraph of its lines, in reading order; each page after the first
		/// begins a new page.
		/// </summary>
		private static string ToHtml(string pdfPath) {
			StringBuilder html = new StringBuilder("<html><head><meta charset=\"utf-8\"></head><body>");
			PDFDoc doc = new PDFDoc(pdfPath);
			TextExtractor extractor = new TextExtractor();
			for(PageIterator itr = doc.GetPageIterator(); itr.HasNext(); itr.Next()) {
				html.Append(itr.Current().GetIndex() > 1 ? "<p style=\"page-break-before: always\">" : "<p>");
				extractor.Begin(itr.Current());
				for(TextExtractor.Line line = extractor.GetFirstLine(); line.IsValid(); line = line.GetNextLine()) {
					for(TextExtractor.Word word = line.GetFirstWord(); word.IsValid(); word = word.GetNextWord())
						html.Append(WebUtility.HtmlEncode(word.GetString())).Append(' ');
					html.Append("<br>");
				}
				html.Append("</p>");
			}
			doc.Close();
			return html.Append("</body></html>").ToString();
		}

		public static PDF2WordManager Me = new PDF2WordManager();
	}
}
