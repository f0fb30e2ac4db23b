using System;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.Windows.Forms;

namespace PDFEditor {
	/// <summary>
	/// Single instance, reached through Me because the constructor is private.
	/// </summary>
	class FileAssociationManager {
		private FileAssociationManager() {
		}

		/// <summary>
		/// The extension must be non-empty; a missing leading dot is added, so "pdf" becomes
		/// ".pdf". Any exception is shown to the user and the method returns false.
		/// </summary>
		public bool CreateFileAssociation(string extension, string className,
			string description, string exeProgram) {
			// SHCNE_ASSOCCHANGED
			int association_changed = 0x08000000;
			// SHCNF_IDLIST	(no flag)
			int idlist = 0x00000000;
			if(extension.Substring(0,1) != ".")
				extension = "." + extension;

			RegistryKey extensionKey = null;
			RegistryKey classNameKey = null;
			RegistryKey commandKey = null;
			RegistryKey extAssocKey = null;
			RegistryKey userKey =null;
			
  
			try 
			{    
				extensionKey = Registry.ClassesRoot.CreateSubKey(extension);
				// Create or open HKEY_CLASSES_ROOT\.pdf and set the default value of the key to PdfClassName
				extensionKey.SetValue("", className);
	
				// Create a key HKEY_CLASSES_ROOT\PdfClassName
				classNameKey = Registry.ClassesRoot.CreateSubKey(className);
				// Set the default value of the PdfClassName key to the extension name displayed in folder view
				classNameKey.SetValue("", description);
    
				// Path and parameters of program used to open the extension.
				// For example: d:\pdfViewer\pdfViewer.exe "%1"
				commandKey = Registry.ClassesRoot.CreateSubKey(className + "\\Shell\\Open\\Command");
	
				// The path, parameters ("%1") are required for the shell to open the file
				commandKey.SetValue("", exeProgram + " \"%1\"");
				// works with File Open Dialog interface
				extAssocKey = Registry.CurrentUser.CreateSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Explorer\\FileExts\\" + extension);
				extAssocKey.SetValue("Application", className);
				extAssocKey.SetValue("ProgID", className);
				// The UserChoice key is deleted and recreated so the new ProgID replaces any
				// earlier choice. Passing false means a missing key is not an error.
				Registry.CurrentUser.DeleteSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Explorer\\FileExts\\" + extension + "\\UserChoice", false);
				userKey = Registry.CurrentUser.CreateSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Explorer\\FileExts\\" + extension + "\\UserChoice");
				userKey.SetValue("ProgID", className);
			} 
			catch(Exception e)
			{
				MessageBox.Show(e.Message);
				return false;
			}
			finally 
			{
				// Closes every key opened so far, whichever step failed.
				if(extensionKey != null)
					extensionKey.Close();

				if(classNameKey != null)
					classNameKey.Close();

				if(commandKey != null)
					commandKey.Close();

				if(extAssocKey != null)
					extAssocKey.Close();

				if(userKey != null)
					userKey.Close();
			}

			// Reached only on success, and tells Explorer that associations changed so it
			// refreshes.
			SHChangeNotify(association_changed, idlist, 0, 0);
			return true;
		}

		[DllImport("shell32.dll")]
		public static extern void SHChangeNotify(int wEventId, int uFlags,
			int dwItem1, int dwItem2);

		public static FileAssociationManager Me = new FileAssociationManager();
	}
}
