using System;
using System.IO;
using System.Windows.Forms;

namespace PDFEditor {
	/// <summary>
	/// Single instance, reached through Me because the constructor is private. Turns a PDF into a
	/// Word document with LibreOffice's PDF import.
	/// </summary>
	class PDF2WordManager {
		private PDF2WordManager() {
		}

		/// <summary>
		/// Asks where to save the document, converts the PDF as it is on disk and tells the user
		/// where the document is. Cancel does nothing.
		/// </summary>
		public void ConvertPDF2Word(string pdfPath) {
			SaveFileDialog dlg = new SaveFileDialog();
			dlg.Filter = "MS Word Documents (*.doc)|*.doc";
			dlg.DefaultExt = ".doc";
			dlg.FileName = Path.GetFileNameWithoutExtension(pdfPath) + ".doc";
			if(dlg.ShowDialog(FrmMain.skinFramework) != DialogResult.OK)
				return;

			string docPath = PrintingManager.Convert(pdfPath, "--infilter=writer_pdf_import --convert-to doc", ".doc");
			if(docPath == null) {
				MessageBox.Show("The document could not be converted to DOC.", Application.ProductName);
				return;
			}
			if(File.Exists(dlg.FileName))
				File.Delete(dlg.FileName);
			File.Move(docPath, dlg.FileName);
			MessageBox.Show("The document has been saved to " + dlg.FileName, Application.ProductName);
		}

		public static PDF2WordManager Me = new PDF2WordManager();
	}
}
