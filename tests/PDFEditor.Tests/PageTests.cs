/*
 * Checks the page commands end to end. Each test registers a handler with Ui.WhenShown that fills
 * in and confirms a dialog, then runs the ribbon command by id with Ui.Execute, which shows that
 * dialog. Text and Texts reduce each page to the second word of its first line, so document order
 * reads like "one two three" and a blank page adds an empty entry. Range errors are checked by
 * clicking OK with Ui.ClickAndCloseMessage, reading Ui.Message and confirming the dialog stays
 * open before cancelling.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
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
    [Collection("UI")]
    public class PageTests
    {
        [Fact]
        public void InsertBlankPagesAfterTheCurrentPage()
        {
            Ui.Run(m =>
            {
                FrmPDFView child = Ui.Open(m, TestApp.CopyOfSample());
                // Asks for two blank pages after the current page, which is page 1 right after
                // opening.
                Ui.WhenShown<FrmPageInsert>(f => { Ui.Get<TextBox>(f, "TxtPageCount").Text = "2"; Ui.Click(f, "BtnOK"); });
                Ui.Execute(m, 3010);
                PDFDoc doc = child.GetPDFDoc();
                Assert.Equal(5, child.GetPageCount());
                // 841.89 points is the A4 height, so the new page takes that size.
                Assert.Equal(841.89, doc.GetPage(2).GetMediaBox().y2, 1);
                Assert.Equal("", Text(doc.GetPage(3)));
                // The old page 2 has moved to 4, behind the two blank pages.
                Assert.Equal("two", Text(doc.GetPage(4)));
            });
        }

        [Fact]
        public void InsertAllPagesOfAFileBeforeAPageNumber()
        {
            Ui.Run(m =>
            {
                FrmPDFView child = Ui.Open(m, TestApp.CopyOfSample());
                Ui.WhenShown<FrmPageInsert>(f =>
                {
                    Ui.Get<RadioButton>(f, "RBtnFromFile").Checked = true;
                    Ui.Get<TextBox>(f, "TxtFileName").Text = TestApp.Data("sample.pdf");
                    // The expected "one one two three two three" shows the file's three pages go
                    // in before page 2.
                    Ui.Get<ComboBox>(f, "CmbWhere").SelectedIndex = 1;
                    Ui.Get<RadioButton>(f, "RBtnPageNumber").Checked = true;
                    Ui.Get<TextBox>(f, "TxtPageNumber").Text = "2";
                    Ui.Click(f, "BtnOK");
                });
                Ui.Execute(m, 3010);
                Assert.Equal("one one two three two three", Texts(child));
            });
        }

        [Fact]
        public void MoveTheCurrentPageAfterAPage()
        {
            Ui.Run(m =>
            {
                FrmPDFView child = Ui.Open(m, TestApp.CopyOfSample());
                // The current page 1 moves after page 2, giving "two one three".
                Ui.WhenShown<FrmPageMove>(f => { Ui.Get<TextBox>(f, "TxtPageNumber").Text = "2"; Ui.Click(f, "BtnOK"); });
                Ui.Execute(m, 3011);
                Assert.Equal("two one three", Texts(child));
            });
        }

        [Fact]
        public void DeleteAPageRange()
        {
            Ui.Run(m =>
            {
                FrmPDFView child = Ui.Open(m, TestApp.CopyOfSample());
                // Removing pages 2 and 3 leaves only page 1.
                Ui.WhenShown<FrmPageDelete>(f => { PickRange(f, "2-3"); Ui.Click(f, "BtnOK"); });
                Ui.Execute(m, 3012);
                Assert.Equal("one", Texts(child));
                Assert.Equal(1, child.GetPageCount());
            });
        }

        [Fact]
        public void DeletingEveryPageIsRefusedAndTheDialogStaysOpen()
        {
            Ui.Run(m =>
            {
                FrmPDFView child = Ui.Open(m, TestApp.CopyOfSample());
                Ui.WhenShown<FrmPageDelete>(f =>
                {
                    // 1-3 covers all three pages, which the dialog refuses.
                    PickRange(f, "1-3");
                    Ui.ClickAndCloseMessage(f, "BtnOK");
                    Assert.Contains("at least one page", Ui.Message);
                    Assert.True(f.Visible);
                    Ui.Click(f, "BtnCancel");
                });
                Ui.Execute(m, 3012);
                // After Cancel all three pages remain.
                Assert.Equal(3, child.GetPDFDoc().GetPageCount());
            });
        }

        [Fact]
        public void RotateAllPagesCounterClockwise()
        {
            Ui.Run(m =>
            {
                FrmPDFView child = Ui.Open(m, TestApp.CopyOfSample());
                Ui.WhenShown<FrmPageRotate>(f =>
                {
                    Ui.Get<RadioButton>(f, "RBtnCounterClockwise").Checked = true;
                    Ui.Get<RadioButton>(f, "RBtnAllPages").Checked = true;
                    Ui.Click(f, "BtnOK");
                });
                Ui.Execute(m, 3013);
                // Counter-clockwise by a quarter turn gives e_270 on each page.
                for (int i = 1; i <= 3; i++)
                    Assert.Equal(Page.Rotate.e_270, child.GetPDFDoc().GetPage(i).GetRotation());
            });
        }

        [Fact]
        public void ARangeOutsideTheDocumentGetsTheRangeMessageAndChangesNothing()
        {
            Ui.Run(m =>
            {
                FrmPDFView child = Ui.Open(m, TestApp.CopyOfSample());
                Ui.WhenShown<FrmPageRotate>(f =>
                {
                    // 9 is past the last page, 3.
                    PickRange(f, "2-9");
                    Ui.ClickAndCloseMessage(f, "BtnOK");
                    Assert.Equal("Please select a correct page range between 1 and 3", Ui.Message);
                    Assert.True(f.Visible);
                    Ui.Click(f, "BtnCancel");
                });
                Ui.Execute(m, 3013);
                // Page 2 lies inside the rejected range and is still unrotated.
                Assert.Equal(Page.Rotate.e_0, child.GetPDFDoc().GetPage(2).GetRotation());
            });
        }

        [Fact]
        public void PdfToImageWritesOneFilePerPageAtTheChosenDpi()
        {
            Ui.Run(m =>
            {
                string path = TestApp.CopyOfSample();
                Ui.Open(m, path);
                // A fresh empty folder, so the file list below holds only the export.
                string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
                Ui.WhenShown<FrmExportImage>(f =>
                {
                    PickRange(f, "2-3");
                    Ui.Get<TextBox>(f, "TxtDPI").Text = "144";
                    Ui.Get<TextBox>(f, "TxtFolder").Text = folder;
                    Ui.Click(f, "BtnOK");
                });
                Ui.Execute(m, 2008);
                string name = Path.GetFileNameWithoutExtension(path);
                // Files are named after the document plus "_" and the page number, with .png.
                Assert.Equal(new[] { name + "_2.png", name + "_3.png" },
                    Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(s => s).ToArray());
                using (Bitmap bmp = new Bitmap(Path.Combine(folder, name + "_3.png")))
                {
                    // A4 is 595.28 x 841.89 points; at 144 dpi that scales by 2 to about 1190.6 x
                    // 1683.8 pixels, so each side may round either way.
                    Assert.InRange(bmp.Width, 1190, 1191);
                    Assert.InRange(bmp.Height, 1683, 1684);
                }
            });
        }

        [Fact]
        public void CombineMergesTheListedFilesInListOrder()
        {
            Ui.Run(m =>
            {
                string sample = TestApp.CopyOfSample();
                string small = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".pdf");
                // A one-page, 200 x 300 blank document saved to a temp file as the second source.
                PDFDoc doc = new PDFDoc();
                doc.PagePushBack(doc.PageCreate(new Rect(0, 0, 200, 300)));
                doc.Save(small, pdftron.SDF.SDFDoc.SaveOptions.e_remove_unused);
                Ui.Open(m, sample);
                Ui.Open(m, small);
                // Creates an unsaved document, which the combine list must leave out.
                typeof(FrmMain).GetMethod("CreateNewPdfFile", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(m, null);
                Ui.WhenShown<FrmCombineFiles>(f =>
                {
                    ListBox list = Ui.Get<ListBox>(f, "LstFiles");
                    // Documents opened by earlier tests come first; the unsaved one is not listed.
                    Assert.Equal(new[] { sample, small }, f.AllFilePaths.Skip(list.Items.Count - 2));
                    // Removes entries from the top until only the two files from this test remain.
                    while (list.Items.Count > 2)
                    {
                        list.SelectedIndex = 0;
                        Ui.Click(f, "BtnRemove");
                    }
                    list.SelectedIndex = 1;
                    // Moving index 1 up puts the small blank file first.
                    Ui.Click(f, "BtnMoveUp");
                    Ui.Click(f, "BtnOK");
                });
                Ui.Execute(m, 2005);
                FrmPDFView combined = (FrmPDFView)m.ActiveMdiChild;
                // One page from the small file plus three from the sample.
                Assert.Equal(4, combined.GetPageCount());
                // Page 1 is 200 wide, so it is the small file's page.
                Assert.Equal(200, combined.GetPDFDoc().GetPage(1).GetMediaBox().x2, 1);
                // Texts starts with "" for the blank page, so the joined text begins with a space
                // that Substring(1) drops.
                Assert.Equal("one two three", Texts(combined).Substring(1));
            });
        }

        static void PickRange(Form f, string range)
        {
            Ui.Get<RadioButton>(f, "RBtnPageRange").Checked = true;
            Ui.Get<TextBox>(f, "TxtPageRange").Text = range;
        }


        /// <summary>
        /// The second word of each page's first line ("one" for "Page one ..."), "" for a blank page.
        /// </summary>
        static string Text(Page page)
        {
            TextExtractor txt = new TextExtractor();
            txt.Begin(page);
            TextExtractor.Line line = txt.GetFirstLine();
            // Assumes the first line has at least two words.
            return line.IsValid() ? line.GetFirstWord().GetNextWord().GetString() : "";
        }

        static string Texts(FrmPDFView child)
        {
            PDFDoc doc = child.GetPDFDoc();
            // Pages are numbered from 1, so the range runs 1..count.
            return string.Join(" ", Enumerable.Range(1, doc.GetPageCount()).Select(i => Text(doc.GetPage(i))));
        }
    }
}
