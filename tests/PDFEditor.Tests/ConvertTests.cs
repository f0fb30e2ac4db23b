using System;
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
    public class ConvertTests
    {
        [Fact]
        public void DocToPdfOpensTheConvertedPdfInANewWindow()
        {
            Ui.Run(m =>
            {
                int before = m.MdiChildren.Length;
                Ui.PickFile(TestApp.Data("hello.doc"));
                Ui.Execute(m, 2002);
                FrmPDFView child = (FrmPDFView)m.ActiveMdiChild;
                Assert.Equal(before + 1, m.MdiChildren.Length);
                Assert.StartsWith(FrmMain.GetLocalPath(), child.FilePath);
                Assert.Equal("Hello", Ui.FirstWord(child.GetPDFDoc().GetPage(1)));
            });
        }

        [Fact]
        public void AFileLibreOfficeCannotLoadIsReportedAndNothingOpens()
        {
            string bad = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".doc");
            File.WriteAllText(bad, "PK\u0003\u0004 not a document");
            Ui.Run(m =>
            {
                Form before = m.ActiveMdiChild;
                Ui.PickFile(bad);
                Ui.CloseMessage();
                Ui.Execute(m, 2002);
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
                    list.Items.Clear();
                    list.Items.Add(TestApp.CopyOfSample());
                    list.Items.Add(TestApp.Data("hello.doc"));
                    Ui.Get<Button>(f, "BtnOK").PerformClick();
                });
                Ui.Execute(m, 2005);
                PDFDoc doc = ((FrmPDFView)m.ActiveMdiChild).GetPDFDoc();
                Assert.Equal(new[] { "Page", "Page", "Page", "Hello" },
                    Enumerable.Range(1, doc.GetPageCount()).Select(i => Ui.FirstWord(doc.GetPage(i))));
            });
        }

        [Fact]
        public void PdfToDocWritesADocumentWithThePdfText()
        {
            string target = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".doc");
            Ui.Run(m =>
            {
                Ui.Open(m, TestApp.CopyOfSample());
                Ui.PickFile(target);
                Ui.CloseMessage();
                Ui.Execute(m, 2007);
                Assert.Equal("The document has been saved to " + target, Ui.Message);
            });
            // Writer keeps the imported text as UTF-16 in the .doc.
            Assert.Contains("needle", Encoding.Unicode.GetString(File.ReadAllBytes(target)));
        }

        [Fact]
        public void EMailRecordsAMessageAttachingTheOpenDocument()
        {
            string outbox = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Environment.SetEnvironmentVariable("MAPI_OUTBOX", outbox);
            Ui.Run(m =>
            {
                FrmPDFView child = Ui.Open(m, TestApp.CopyOfSample());
                Ui.Execute(m, 1005);
                Assert.Contains("Attachment: " + child.FilePath + "\n", File.ReadAllText(Directory.GetFiles(outbox).Single()));
            });
        }

        [Fact]
        public void PrintSetupReturns()
        {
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
                using (Ui.CloseMessage())
                    typeof(FrmMain).Assembly.GetType("PDFEditor.Program").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static)
                        .Invoke(null, new object[] { new[] { "/FileAssoc" } });
                Assert.Null(Ui.Message);
            });
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Explorer\FileExts\.pdf"))
                Assert.Equal("PDFEditor.Document", key.GetValue("ProgID"));
            using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(".pdf"))
                Assert.Equal("PDFEditor.Document", key.GetValue(""));
        }
    }

    /// <summary>
    /// One main window on its own UI thread for the Convert and Registration tests; dialogs are
    /// filled in and clicked once their modal loop shows them.
    /// </summary>
    static class Ui
    {
        const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
        static FrmMain main;
        static Exception failure;
        public static string Message;

        public static void Run(Action<FrmMain> body)
        {
            if (main == null)
            {
                ManualResetEvent ready = new ManualResetEvent(false);
                Thread ui = new Thread(() =>
                {
                    pdftron.PDFNet.Initialize();
                    FrmMain m = new FrmMain("");
                    m.Shown += delegate { ready.Set(); };
                    Application.Run(m);
                });
                ui.SetApartmentState(ApartmentState.STA);
                ui.IsBackground = true;
                ui.Start();
                ready.WaitOne();
                main = FrmMain.Me;
            }
            Exception error = null;
            main.Invoke((MethodInvoker)delegate
            {
                FrmMain.Me = main;
                failure = null;
                try { body(main); } catch (Exception e) { error = e; }
                error = error ?? failure;
            });
            if (error != null)
                ExceptionDispatchInfo.Capture(error is TargetInvocationException ? error.InnerException : error).Throw();
        }

        /// <summary>Raises the ribbon command id as a click on it does.</summary>
        public static void Execute(FrmMain m, int id)
        {
            XtremeCommandBars.RibbonBar ribbon = (XtremeCommandBars.RibbonBar)m.GetCommandBars().ActiveMenuBar;
            var e = new AxXtremeCommandBars._DCommandBarsEvents_ExecuteEvent(ribbon.FindControl(null, id, null, null));
            typeof(FrmMain).GetMethod("CommandBars_Execute", Private).Invoke(m, new object[] { m.GetCommandBars(), e });
        }

        public static FrmPDFView Open(FrmMain m, string path)
        {
            typeof(FrmMain).GetMethod("OpenPdfFile", Private).Invoke(m, new object[] { path });
            return (FrmPDFView)m.ActiveMdiChild;
        }

        public static IDisposable WhenShown<T>(Action<T> act, Func<Form, bool> match = null) where T : Form
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f is T && f.Visible && (match == null || match(f)));
                if (form == null)
                    return;
                timer.Stop();
                timer.Dispose();
                try { act((T)form); }
                catch (Exception e) { failure = failure ?? e; form.Close(); }
            };
            timer.Start();
            return timer;
        }

        /// <summary>Types path into the next open or save file dialog and accepts it.</summary>
        public static void PickFile(string path)
        {
            WhenShown<Form>(f =>
            {
                f.Controls.OfType<ComboBox>().Last(c => c.GetType() == typeof(ComboBox)).Text = path;
                f.Controls.OfType<Button>().First(b => b.Text == "Open" || b.Text == "Save").PerformClick();
            }, f => f.GetType().Name == "DialogForm");
        }

        /// <summary>Closes the next message box, keeping its text in Message.</summary>
        public static IDisposable CloseMessage()
        {
            Message = null;
            return WhenShown<Form>(box =>
            {
                Message = (string)box.GetType().GetFields(Private).First(fi => fi.FieldType == typeof(string) && fi.Name.Contains("text")).GetValue(box);
                box.Close();
            }, box => box.GetType().Name.Contains("MessageBox"));
        }

        public static void ClickAndCloseMessage(Form f, string button)
        {
            CloseMessage();
            Get<Button>(f, button).PerformClick();
        }

        public static T Get<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, Private).GetValue(o);
        }

        public static string FirstWord(Page page)
        {
            TextExtractor txt = new TextExtractor();
            txt.Begin(page);
            return txt.GetFirstLine().GetFirstWord().GetString();
        }
    }
}
