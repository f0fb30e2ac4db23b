/*
 * xUnit tests that drive the running main form: each test's work runs in a lambda whose argument m
 * is used as the main form, and it executes commands by their numeric ids. Each test then checks
 * the MDI children, the text of converted PDF pages, the reported message, files written under the
 * temp folder, or registry keys. [Collection("UI")] puts the class in the same xUnit collection as
 * the other UI tests, so xUnit runs them one after another rather than in parallel. Some effects
 * outlast a test: temp files stay, MAPI_OUTBOX stays set for the whole process, and the
 * association test deletes and reads per-user registry keys. The PDF-to-Doc test also starts the
 * soffice program by name.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using pdftron.PDF;
using Xunit;

namespace PDFEditor.Tests
{
    /// <summary>
    /// Convert tab (DOC to PDF, Combine with a .doc, PDF to Doc), EMail, Print Setup and the .pdf
    /// association, run as the program runs them. hello.doc holds "Hello from a Word document".
    /// </summary>
    [Collection("UI")]
    public class ConvertTests
    {
        [Fact]
        public void DocToPdfOpensTheConvertedPdfInANewWindow()
        {
            Ui.Run(m =>
            {
                // The count is taken before the command, so the check needs exactly one more
                // child, whatever windows are already open.
                int before = m.MdiChildren.Length;
                Ui.PickFile(TestApp.Data("hello.doc"));
                Ui.Execute(m, 2002);
                FrmPDFView child = (FrmPDFView)m.ActiveMdiChild;
                Assert.Equal(before + 1, m.MdiChildren.Length);
                // The converted file must lie under FrmMain.GetLocalPath(), and page 1 must begin
                // with the first word of hello.doc's text.
                Assert.StartsWith(FrmMain.GetLocalPath(), child.FilePath);
                Assert.Equal("Hello", Ui.FirstWord(child.GetPDFDoc().GetPage(1)));
            });
        }

        [Fact]
        public void AFileLibreOfficeCannotLoadIsReportedAndNothingOpens()
        {
            // A random name in the temp folder keeps runs apart; the file passes as a .doc by its
            // extension but not by its content.
            string bad = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".doc");
            File.WriteAllText(bad, "PK\u0003\u0004 not a document");
            Ui.Run(m =>
            {
                Form before = m.ActiveMdiChild;
                Ui.PickFile(bad);
                Ui.CloseMessage();
                Ui.Execute(m, 2002);
                // The message must carry the bad file's full path. The active child must be the
                // very object from before the command, so no converted window became active.
                Assert.Equal("The file " + bad + " could not be converted to PDF.", Ui.Message);
                Assert.Same(before, m.ActiveMdiChild);
            });
        }

        [Fact]
        public void CombineOfAPdfAndADocHasThePagesOfBothInOrder()
        {
            Ui.Run(m =>
            {
                Ui.WhenShown<FrmCombineFiles>(f =>
                {
                    ListBox list = Ui.Get<ListBox>(f, "LstFiles");
                    // The list is cleared first so that only these two files are combined, in this
                    // order: the sample copy, then the .doc.
                    list.Items.Clear();
                    list.Items.Add(TestApp.CopyOfSample());
                    list.Items.Add(TestApp.Data("hello.doc"));
                    Ui.Get<Button>(f, "BtnOK").PerformClick();
                });
                Ui.Execute(m, 2005);
                PDFDoc doc = ((FrmPDFView)m.ActiveMdiChild).GetPDFDoc();
                // Worked example: the sample's three pages each start with "Page", and the .doc
                // gives one page starting with "Hello", so pages 1 to 4 must read Page, Page,
                // Page, Hello. A swapped order or a missing file changes the sequence.
                Assert.Equal(new[] { "Page", "Page", "Page", "Hello" },
                    Enumerable.Range(1, doc.GetPageCount()).Select(i => Ui.FirstWord(doc.GetPage(i))));
            });
        }

        [Fact]
        public void PdfToDocWritesEachPagesTextOnAPageOfItsOwnAndANeverSavedDocumentIsNotConverted()
        {
            // A fresh random temp path, so the .doc written here and the .pdf made from it later
            // cannot clash with files from earlier runs.
            string target = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".doc");
            Ui.Run(m =>
            {
                Ui.Open(m, TestApp.CopyOfSample());
                Ui.PickFile(target);
                Ui.CloseMessage();
                Ui.Execute(m, 2007);
                // The success message must name the exact target path.
                Assert.Equal("The document has been saved to " + target, Ui.Message);
            });
            // Writer keeps the text as UTF-16 in the .doc; printed back to PDF, it has the sample's pages.
            Assert.Contains("needle", Encoding.Unicode.GetString(File.ReadAllBytes(target)));
            // LibreOffice's headless convert writes the PDF into the --outdir folder under the
            // .doc's base name, which is why the file opened below is the target with its
            // extension changed to .pdf. WaitForExit makes sure that file is written before it is
            // opened.
            ProcessStartInfo psi = new ProcessStartInfo("soffice", "--headless --convert-to pdf --outdir " + Path.GetDirectoryName(target) + " " + target);
            psi.UseShellExecute = false;
            Process.Start(psi).WaitForExit();
            PDFDoc doc = new PDFDoc(Path.ChangeExtension(target, ".pdf"));
            Assert.Equal(3, doc.GetPageCount());
            // Each line is searched for in the reconverted PDF, and the page of its first hit is
            // taken. "Page one" must be on 1, "Page two" on 2 and "Page three" on 3, so text run
            // together onto one page, or pages in another order, fails.
            Assert.Equal(new[] { 1, 2, 3 }, new[] { "Page one", "Page two", "Page three" }.Select(line => ((PDFSearchResult)PDFSearchManager.Me.Search(doc, line)[0]).PageNumber));

            // A new document whose save is cancelled has no file: no second dialog asks for a .doc.
            Ui.Run(m =>
            {
                Ui.Execute(m, 1002);
                // dialogs counts every file dialog the handlers see. fileDialog matches forms
                // whose type name is DialogForm. cancel counts the form and clicks its button
                // captioned Cancel; First throws if there is none.
                int dialogs = 0;
                IDisposable next = null;
                Func<Form, bool> fileDialog = f => f.GetType().Name == "DialogForm";
                Action<Form> cancel = f => { dialogs++; f.Controls.OfType<Button>().First(b => b.Text == "Cancel").PerformClick(); };
                // The first handler cancels the first file dialog and only then registers cancel
                // for the next one, so a second dialog from the same command would raise the count
                // to 2.
                Ui.WhenShown<Form>(f => { cancel(f); next = Ui.WhenShown(cancel, fileDialog); }, fileDialog);
                Ui.Execute(m, 2007);
                // next is null until the first dialog has been handled, so if no dialog appears at
                // all, this call throws and the test fails too.
                next.Dispose();
                Assert.Equal(1, dialogs);
            });
        }

        [Fact]
        public void EMailRecordsAMessageAttachingTheOpenDocument()
        {
            // outbox is a new random folder path; the environment variable is set for the whole
            // process before the run and stays set after it.
            string outbox = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Environment.SetEnvironmentVariable("MAPI_OUTBOX", outbox);
            Ui.Run(m =>
            {
                FrmPDFView child = Ui.Open(m, TestApp.CopyOfSample());
                Ui.Execute(m, 1005);
                // Single requires exactly one file in the folder. That record must contain an
                // "Attachment: " entry with the open child's full path, ended by a newline.
                Assert.Contains("Attachment: " + child.FilePath + "\n", File.ReadAllText(Directory.GetFiles(outbox).Single()));
            });
        }

        [Fact]
        public void PrintSetupReturns()
        {
            // No assertion: the test passes when opening a document and executing the command both
            // return without an exception.
            Ui.Run(m =>
            {
                Ui.Open(m, TestApp.CopyOfSample());
                Ui.Execute(m, 1011);
            });
        }

        [Fact]
        public void FileAssocArgumentWritesThePdfAssociation()
        {
            Ui.Run(m =>
            {
                // Program.Main is private and static, so it is reached by reflection and given
                // /FileAssoc as its string array. An exception thrown inside it comes back wrapped
                // in TargetInvocationException.
                using (Ui.CloseMessage())
                    typeof(FrmMain).Assembly.GetType("PDFEditor.Program").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static)
                        .Invoke(null, new object[] { new[] { "/FileAssoc" } });
                Assert.Null(Ui.Message);
                // Another extension gets its own per-user keys and leaves the PDF ones alone.
                Type manager = typeof(FrmMain).Assembly.GetType("PDFEditor.FileAssociationManager");
                // Me is read as a static field of FileAssociationManager and serves as the
                // instance for the call below.
                object me = manager.GetField("Me").GetValue(null);
                // The .pdfx key is deleted first, with missing-key errors turned off, so the
                // UserChoice checked after the run can only come from this call.
                Registry.CurrentUser.DeleteSubKeyTree(@"Software\Microsoft\Windows\CurrentVersion\Explorer\FileExts\.pdfx", false);
                using (Ui.CloseMessage())
                    manager.GetMethod("CreateFileAssociation").Invoke(me, new object[] { "pdfx", "PDFEditor.Other", "Other", "x" });
                Assert.Null(Ui.Message);
            });
            // The registry is read after the run. The .pdfx UserChoice must name the new ProgID,
            // while both the per-user .pdf key and the .pdf class key still name
            // PDFEditor.Document. A missing key gives null, and the test then fails with a
            // NullReferenceException.
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Explorer\FileExts\.pdfx\UserChoice"))
                Assert.Equal("PDFEditor.Other", key.GetValue("ProgID"));
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Explorer\FileExts\.pdf"))
                Assert.Equal("PDFEditor.Document", key.GetValue("ProgID"));
            using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(".pdf"))
                Assert.Equal("PDFEditor.Document", key.GetValue(""));
        }
    }
}
