using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using pdftron.PDF;
using Xunit;

namespace PDFEditor.Tests
{
    /// <summary>
    /// The Edit tab's page commands, PDF to Image and Combine, run as the ribbon runs them
    /// (FrmMain.CommandBars_Execute) on a copy of the three-page sample ("Page one ...",
    /// "Page two ...", "Page three ..."); the dialogs are filled in and clicked once they show.
    /// </summary>
    public class PageTests
    {
        const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
        static FrmMain main;
        static Exception failure;
        static string message;

        [Fact]
        public void InsertBlankPagesAfterTheCurrentPage()
        {
            OnUi(m =>
            {
                FrmPDFView child = Open(m, TestApp.CopyOfSample());
                WhenShown<FrmPageInsert>(f => { Get<TextBox>(f, "TxtPageCount").Text = "2"; Click(f, "BtnOK"); });
                Execute(m, 3010);
                PDFDoc doc = child.GetPDFDoc();
                Assert.Equal(5, child.GetPageCount());
                Assert.Equal(841.89, doc.GetPage(2).GetMediaBox().y2, 1);
                Assert.Equal("", Text(doc.GetPage(3)));
                Assert.Equal("two", Text(doc.GetPage(4)));
            });
        }

        [Fact]
        public void InsertAllPagesOfAFileBeforeAPageNumber()
        {
            OnUi(m =>
            {
                FrmPDFView child = Open(m, TestApp.CopyOfSample());
                WhenShown<FrmPageInsert>(f =>
                {
                    Get<RadioButton>(f, "RBtnFromFile").Checked = true;
                    Get<TextBox>(f, "TxtFileName").Text = TestApp.Data("sample.pdf");
                    Get<ComboBox>(f, "CmbWhere").SelectedIndex = 1;
                    Get<RadioButton>(f, "RBtnPageNumber").Checked = true;
                    Get<TextBox>(f, "TxtPageNumber").Text = "2";
                    Click(f, "BtnOK");
                });
                Execute(m, 3010);
                Assert.Equal("one one two three two three", Texts(child));
            });
        }

        [Fact]
        public void MoveTheCurrentPageAfterAPage()
        {
            OnUi(m =>
            {
                FrmPDFView child = Open(m, TestApp.CopyOfSample());
                WhenShown<FrmPageMove>(f => { Get<TextBox>(f, "TxtPageNumber").Text = "2"; Click(f, "BtnOK"); });
                Execute(m, 3011);
                Assert.Equal("two one three", Texts(child));
            });
        }

        [Fact]
        public void DeleteAPageRange()
        {
            OnUi(m =>
            {
                FrmPDFView child = Open(m, TestApp.CopyOfSample());
                WhenShown<FrmPageDelete>(f => { PickRange(f, "2-3"); Click(f, "BtnOK"); });
                Execute(m, 3012);
                Assert.Equal("one", Texts(child));
                Assert.Equal(1, child.GetPageCount());
            });
        }

        [Fact]
        public void DeletingEveryPageIsRefusedAndTheDialogStaysOpen()
        {
            OnUi(m =>
            {
                FrmPDFView child = Open(m, TestApp.CopyOfSample());
                WhenShown<FrmPageDelete>(f =>
                {
                    PickRange(f, "1-3");
                    ClickAndCloseMessage(f, "BtnOK");
                    Assert.Contains("at least one page", message);
                    Assert.True(f.Visible);
                    Click(f, "BtnCancel");
                });
                Execute(m, 3012);
                Assert.Equal(3, child.GetPDFDoc().GetPageCount());
            });
        }

        [Fact]
        public void RotateAllPagesCounterClockwise()
        {
            OnUi(m =>
            {
                FrmPDFView child = Open(m, TestApp.CopyOfSample());
                WhenShown<FrmPageRotate>(f =>
                {
                    Get<RadioButton>(f, "RBtnCounterClockwise").Checked = true;
                    Get<RadioButton>(f, "RBtnAllPages").Checked = true;
                    Click(f, "BtnOK");
                });
                Execute(m, 3013);
                for (int i = 1; i <= 3; i++)
                    Assert.Equal(Page.Rotate.e_270, child.GetPDFDoc().GetPage(i).GetRotation());
            });
        }

        [Fact]
        public void ARangeOutsideTheDocumentGetsTheRangeMessageAndChangesNothing()
        {
            OnUi(m =>
            {
                FrmPDFView child = Open(m, TestApp.CopyOfSample());
                WhenShown<FrmPageRotate>(f =>
                {
                    PickRange(f, "2-9");
                    ClickAndCloseMessage(f, "BtnOK");
                    Assert.Equal("Please select a correct page range between 1 and 3", message);
                    Assert.True(f.Visible);
                    Click(f, "BtnCancel");
                });
                Execute(m, 3013);
                Assert.Equal(Page.Rotate.e_0, child.GetPDFDoc().GetPage(2).GetRotation());
            });
        }

        [Fact]
        public void PdfToImageWritesOneFilePerPageAtTheChosenDpi()
        {
            OnUi(m =>
            {
                string path = TestApp.CopyOfSample();
                Open(m, path);
                string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
                WhenShown<FrmExportImage>(f =>
                {
                    PickRange(f, "2-3");
                    Get<TextBox>(f, "TxtDPI").Text = "144";
                    Get<TextBox>(f, "TxtFolder").Text = folder;
                    Click(f, "BtnOK");
                });
                Execute(m, 2008);
                string name = Path.GetFileNameWithoutExtension(path);
                Assert.Equal(new[] { name + "_2.png", name + "_3.png" },
                    Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(s => s).ToArray());
                using (Bitmap bmp = new Bitmap(Path.Combine(folder, name + "_3.png")))
                {
                    Assert.InRange(bmp.Width, 1190, 1191);
                    Assert.InRange(bmp.Height, 1683, 1684);
                }
            });
        }

        [Fact]
        public void CombineMergesTheListedFilesInListOrder()
        {
            OnUi(m =>
            {
                string sample = TestApp.CopyOfSample();
                string small = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".pdf");
                PDFDoc doc = new PDFDoc();
                doc.PagePushBack(doc.PageCreate(new Rect(0, 0, 200, 300)));
                doc.Save(small, pdftron.SDF.SDFDoc.SaveOptions.e_remove_unused);
                Open(m, sample);
                Open(m, small);
                typeof(FrmMain).GetMethod("CreateNewPdfFile", Private).Invoke(m, null);
                WhenShown<FrmCombineFiles>(f =>
                {
                    ListBox list = Get<ListBox>(f, "LstFiles");
                    // Documents opened by earlier tests come first; the unsaved one is not listed.
                    Assert.Equal(new[] { sample, small }, f.AllFilePaths.Skip(list.Items.Count - 2));
                    while (list.Items.Count > 2)
                    {
                        list.SelectedIndex = 0;
                        Click(f, "BtnRemove");
                    }
                    list.SelectedIndex = 1;
                    Click(f, "BtnMoveUp");
                    Click(f, "BtnOK");
                });
                Execute(m, 2005);
                FrmPDFView combined = (FrmPDFView)m.ActiveMdiChild;
                Assert.Equal(4, combined.GetPageCount());
                Assert.Equal(200, combined.GetPDFDoc().GetPage(1).GetMediaBox().x2, 1);
                Assert.Equal("one two three", Texts(combined).Substring(1));
            });
        }

        /// <summary>
        /// Runs body on the thread where FrmMain runs its message loop, as the program does.
        /// </summary>
        static void OnUi(Action<FrmMain> body)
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
                try { body(main); } catch (Exception e) { error = e; }
            });
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }

        static FrmPDFView Open(FrmMain m, string path)
        {
            typeof(FrmMain).GetMethod("OpenPdfFile", Private).Invoke(m, new object[] { path });
            return (FrmPDFView)m.ActiveMdiChild;
        }

        /// <summary>
        /// Raises the ribbon command id; a failure inside a dialog's handler is thrown from here.
        /// </summary>
        static void Execute(FrmMain m, int id)
        {
            failure = null;
            XtremeCommandBars.RibbonBar ribbon = (XtremeCommandBars.RibbonBar)m.GetCommandBars().ActiveMenuBar;
            var e = new AxXtremeCommandBars._DCommandBarsEvents_ExecuteEvent(ribbon.FindControl(null, id, null, null));
            typeof(FrmMain).GetMethod("CommandBars_Execute", Private).Invoke(m, new object[] { m.GetCommandBars(), e });
            if (failure != null)
                ExceptionDispatchInfo.Capture(failure).Throw();
        }

        /// <summary>
        /// Calls act with the first visible form that matches once the modal loop shows it.
        /// </summary>
        static void WhenShown<T>(Action<T> act, Func<Form, bool> match = null) where T : Form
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
                catch (Exception e) { failure = e; form.Close(); }
            };
            timer.Start();
        }

        /// <summary>
        /// Clicks the button and closes the message box it shows, keeping its text in message.
        /// </summary>
        static void ClickAndCloseMessage(Form f, string button)
        {
            message = null;
            WhenShown<Form>(box => { message = MessageText(box); box.Close(); }, box => box.GetType().Name.Contains("MessageBox"));
            Click(f, button);
        }

        static string MessageText(Form box)
        {
            return (string)box.GetType().GetFields(Private).First(fi => fi.FieldType == typeof(string) && fi.Name.Contains("text")).GetValue(box);
        }

        static void PickRange(Form f, string range)
        {
            Get<RadioButton>(f, "RBtnPageRange").Checked = true;
            Get<TextBox>(f, "TxtPageRange").Text = range;
        }

        static void Click(Form f, string button)
        {
            Get<Button>(f, button).PerformClick();
        }

        static T Get<T>(Form f, string name)
        {
            return (T)f.GetType().GetField(name, Private).GetValue(f);
        }

        /// <summary>
        /// The second word of each page's first line ("one" for "Page one ..."), "" for a blank page.
        /// </summary>
        static string Text(Page page)
        {
            TextExtractor txt = new TextExtractor();
            txt.Begin(page);
            TextExtractor.Line line = txt.GetFirstLine();
            return line.IsValid() ? line.GetFirstWord().GetNextWord().GetString() : "";
        }

        static string Texts(FrmPDFView child)
        {
            PDFDoc doc = child.GetPDFDoc();
            return string.Join(" ", Enumerable.Range(1, doc.GetPageCount()).Select(i => Text(doc.GetPage(i))));
        }
    }
}
