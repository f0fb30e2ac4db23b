using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace PDFEditor {
	/// <summary>
	/// Single instance, reached through Me because the constructor is private. Turns office
	/// documents into PDF with LibreOffice.
	/// </summary>
	class PrintingManager {
		private PrintingManager() {
		}

		/// <summary>
		/// A PDF is returned as it is. Any other file is converted into the local folder under a
		/// random name, with the main window's loading panel shown meanwhile; the PDF's path is
		/// returned, or null, after telling the user, when the file could not be converted.
		/// </summary>
		public string ConvToPDF(string filePath) {
			if(Path.GetExtension(filePath).ToLower() == ".pdf")
				return filePath;

			FrmMain.Me.ShowPBoxLoading(true);
			FrmMain.Me.Refresh();
			string pdfPath = Convert(filePath, "--convert-to pdf", ".pdf");
			FrmMain.Me.ShowPBoxLoading(false);

			if(pdfPath == null)
				MessageBox.Show("The file " + filePath + " could not be converted to PDF.", Application.ProductName);
			return pdfPath;
		}

		/// <summary>
		/// Runs LibreOffice headless on a copy of srcPath named by GetRandomString in the local
		/// folder, and returns the path of the file it wrote there with the extension ext, or
		/// null when it wrote none.
		/// </summary>
		public static string Convert(string srcPath, string options, string ext) {
			string name = FrmMain.GetLocalPath() + GetRandomString(10);
			string copyPath = name + Path.GetExtension(srcPath);
			File.Copy(srcPath, copyPath);

			ProcessStartInfo psi = new ProcessStartInfo("soffice", "--headless " + options +
				" --outdir \"" + NativePath(FrmMain.GetLocalPathWithoutSlash()) + "\" \"" + NativePath(copyPath) + "\"");
			psi.UseShellExecute = false;
			psi.CreateNoWindow = true;
			try {
				Process.Start(psi).WaitForExit();
			} catch(Exception) {
			} finally {
				File.Delete(copyPath);
			}

			if(!File.Exists(name + ext))
				return null;
			return name + ext;
		}

		/// <summary>
		/// The local folder's paths are built with backslashes; a program started directly needs
		/// the system's separator.
		/// </summary>
		private static string NativePath(string path) {
			return path.Replace('\\', Path.DirectorySeparatorChar);
		}

		private static Random m_random = new Random();

		/// <summary>
		/// n characters, each a random letter or digit.
		/// </summary>
		public static string GetRandomString(int n) {
			const string chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";
			char[] result = new char[n];
			for(int i = 0; i < n; i++)
				result[i] = chars[m_random.Next(chars.Length)];
			return new string(result);
		}

		public static PrintingManager Me = new PrintingManager();
	}
}
