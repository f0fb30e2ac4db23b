using System;
using System.Windows.Forms;

namespace PDFEditor
{
    static class Program
    {
        /// <summary>
        /// "/FileAssoc" makes this program the .pdf handler and exits; otherwise the first argument,
        /// if any, is a file to open.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            if (args.Length > 0 && args[0] == "/FileAssoc")
            {
                FileAssociationManager.Me.CreateFileAssociation(".pdf", "PDFEditor.Document", "PDF Document", "\"" + Application.ExecutablePath + "\"");
                return;
            }

            pdftron.PDFNet.Initialize();
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FrmMain(args.Length > 0 ? args[0] : ""));
        }
    }
}
