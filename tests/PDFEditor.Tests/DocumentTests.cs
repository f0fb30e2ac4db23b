/*
 * xUnit tests that open PDF and image files through the main form and change them in one of two
 * ways: by reflection calls into internal manager singletons and private MyPDFView members, or
 * through public FrmPDFView and MyPDFView methods. SaveAndReopen is the shared step: it saves with
 * FrmPDFView.Save to a new temp file and loads that file again, so most checks after a change read
 * what was written, through PDFNet's text extractor, annotations and the image list. Manager and
 * Line reach the internal types by name, so a renamed type, field or method fails at run time
 * rather than at compile time. Coordinates are PDF points with y rising up the page. Many position
 * checks use ranges one to one and a half points wide; others compare exact values.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using pdftron.PDF;
using Xunit;
using Font = System.Drawing.Font;

namespace PDFEditor.Tests
{
    /// <summary>
    /// The document side: files opened as FrmMain opens them, changed by the managers and
    /// MyPDFView as the tools change them, saved by FrmPDFView.Save and read again from the file.
    /// sample.pdf (LibreOffice) has "Page one first line alpha" over "Second line of page one with
    /// word needle" (x from 56.8, y 771.8 to 782.6) and a 60x40 image at 56.7,727.7-101.7,757.7;
    /// note.pdf (LibreOffice) has one sticky note, "My note text".
    /// </summary>
    [Collection("UI")]
    public class DocumentTests
    {
        /// <summary>
        /// Binding flags for reflection on private instance members: AddAnnot, SelectedStickyNote
        /// and FrmMain.OpenPdfFile.
        /// </summary>
        const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
        const string Needle = "Second line of page one with word needle";

        [Fact]
        public void APdfFromAnotherProgramOpensWithItsPagesTextImagesAndNotes()
        {
            Ui.Run(m =>
            {
                PDFDoc doc = Ui.Open(m, TestApp.CopyOfSample()).GetPDFDoc();
                Assert.Equal(3, doc.GetPageCount());
                // Worked example: y 777 lies inside 771.8..782.6, the band of the sample's second
                // line, and x 200 lies past that line's start at 56.8. So the lookup must give
                // that line, whose left edge, 56.8, falls inside 56..57.5.
                PDFLineInfo line = Line("GetLineInfoForLineMovement", doc.GetPage(1), 200, 777);
                Assert.Equal(Needle, line.LineText);
                Assert.InRange(line.LineRect.x1, 56, 57.5);
                // Assert.Single fails unless the document holds exactly one image. Its bitmap must
                // keep the 60x40 pixels, and its box must keep the 727.7 bottom and 101.7 right
                // edge within a point and a half.
                PDFImageInfo image = (PDFImageInfo)Assert.Single(PDFImageManager.Me.GetAllImagesInfo(doc));
                Assert.Equal(new Size(60, 40), image.Image.GetBitmap().Size);
                Assert.InRange(image.ImageRect.y1, 727, 728.5);
                Assert.InRange(image.ImageRect.x2, 101, 102.5);

                // A second child opens alongside the first. note.pdf's one note must be annotation
                // 0 of page 1, with its text intact.
                FrmPDFView child = Ui.Open(m, TestApp.Data("note.pdf"));
                Assert.True(child.DocHasAnnot());
                Assert.Equal("My note text", child.GetPDFDoc().GetPage(1).GetAnnot(0).GetTextContents());
            });
        }

        [Fact]
        public void InsertedTextKeepsItsPlaceAndStyleAfterSaveAndReopen()
        {
            Ui.Run(m =>
            {
                FrmPDFView child = Ui.Open(m, TestApp.CopyOfSample());
                RichTextBox rtb = new RichTextBox();
                rtb.Text = "Hello there";
                rtb.SelectAll();
                // The whole text is selected, so Arial 10 bold red applies to all of it before it
                // is handed to InsertText at 100,500 on page 2.
                rtb.SelectionFont = new Font("Arial", 10, FontStyle.Bold);
                rtb.SelectionColor = Color.Red;
                Manager("PDFTextManager", "InsertText", child.GetPDFDoc(), child.GetPDFDoc().GetPage(2), 100, 500, rtb);

                // The reopened line is looked up at 110,503, a little right of and above the
                // insert point. Its left edge must stay within half a point of 100.
                PDFLineInfo line = Line("GetLineInfo1", SaveAndReopen(child).GetPage(2), 110, 503);
                Assert.Equal("Hello there", line.LineText);
                Assert.InRange(line.LineRect.x1, 99.5, 100.5);
                TextExtractor.Style style = line.AllWords[0].GetStyle();
                // The size is expected as 14, not the 10 set in the box, compared to one decimal
                // place. Weight 700 is bold, and the colour must equal red's ARGB value.
                Assert.Equal(14, style.GetFontSize(), 1);
                Assert.Equal(700, style.GetWeight());
                Assert.Equal(Color.Red.ToArgb(), style.GetColor().ToArgb());
            });
        }

        [Fact]
        public void AMutedLineIsGoneAfterSaveAndReopen()
        {
            Ui.Run(m =>
            {
                FrmPDFView child = Ui.Open(m, TestApp.CopyOfSample());
                Page page = child.GetPDFDoc().GetPage(1);
                // The point 60,777 hits the needle line near its left edge; that line's element
                // numbers are what MuteElements gets.
                PDFLineInfo line = Line("GetLineInfoForTextEditing", page, 60, 777);
                Manager("PDFTextManager", "MuteElements", child.GetPDFDoc(), page, line.ElementNumbers);

                PDFDoc saved = SaveAndReopen(child);
                // After reopening, no line is found at that point, the first line at y 805 is
                // unchanged and the image remains, so only that line's elements were removed.
                Assert.Null(Line("GetLineInfo1", saved.GetPage(1), 60, 777));
                Assert.Equal("Page one first line alpha", Line("GetLineInfo1", saved.GetPage(1), 60, 805).LineText);
                Assert.Single(PDFImageManager.Me.GetAllImagesInfo(saved));
            });
        }

        [Fact]
        public void AMovedLineStandsAtItsNewPlaceAfterSaveAndReopen()
        {
            Ui.Run(m =>
            {
                FrmPDFView child = Ui.Open(m, TestApp.CopyOfSample());
                Page page = child.GetPDFDoc().GetPage(1);
                PDFLineInfo line = Line("GetLineInfoForLineMovement", page, 60, 777);
                Ui.Call(Ui.View(child), "MoveText", page, line, 200.0, 300.0, false);

                PDFDoc saved = SaveAndReopen(child);
                // The line must now be found at 210,303, with its box's lower-left corner within
                // half a point of 200,300. Its old place at 60,777 must be empty, while the first
                // line stays.
                PDFLineInfo moved = Line("GetLineInfoForLineMovement", saved.GetPage(1), 210, 303);
                Assert.Equal(Needle, moved.LineText);
                Assert.InRange(moved.LineRect.x1, 199.5, 200.5);
                Assert.InRange(moved.LineRect.y1, 299.5, 300.5);
                Assert.Null(Line("GetLineInfo1", saved.GetPage(1), 60, 777));
                Assert.Equal("Page one first line alpha", Line("GetLineInfo1", saved.GetPage(1), 60, 805).LineText);
            });
        }

        [Fact]
        public void ARotatedPageKeepsItsTextAndImageWhereTheyStandAfterSaveAndReopen()
        {
            Ui.Run(m =>
            {
                FrmPDFView child = Ui.Open(m, TestApp.CopyOfSample());
                child.GetPDFDoc().GetPage(1).SetRotation(Page.Rotate.e_90);

                PDFDoc saved = SaveAndReopen(child);
                // The rotation survives the save, and the text and image are found at the same
                // coordinates and ranges as in the unrotated file. Rotating a PDF page changes how
                // it is shown, not where its content stands in page space.
                Assert.Equal(Page.Rotate.e_90, saved.GetPage(1).GetRotation());
                PDFLineInfo line = Line("GetLineInfoForLineMovement", saved.GetPage(1), 200, 777);
                Assert.Equal(Needle, line.LineText);
                Assert.InRange(line.LineRect.x1, 56, 57.5);
                PDFImageInfo image = (PDFImageInfo)Assert.Single(PDFImageManager.Me.GetAllImagesInfo(saved));
                Assert.InRange(image.ImageRect.y1, 727, 728.5);
            });
        }

        [Fact]
        public void AMovedAndAnInsertedImageAreThereAfterSaveAndReopen()
        {
            Ui.Run(m =>
            {
                FrmPDFView child = Ui.Open(m, TestApp.CopyOfSample());
                MyPDFView view = Ui.View(child);
                // This is the sample's only image. Its element is deleted from page 1, and the
                // same image is drawn again at 300,400 at a size of 120x80.
                PDFImageInfo image = (PDFImageInfo)PDFImageManager.Me.GetAllImagesInfo(child.GetPDFDoc())[0];
                Ui.Call(view, "DeleteElement", 1, image.ImageElementNumber);
                view.InsertImage(1, image.Image, 300, 400, new Size(120, 80));
                string png = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".png");
                using (Bitmap bmp = new Bitmap(30, 20)) bmp.Save(png, ImageFormat.Png);
                // A 30x20 PNG is written to a temp file, created as a PDFNet image in the child's
                // document and placed on page 2 at 0,700.
                view.InsertImage(2, pdftron.PDF.Image.Create((pdftron.SDF.SDFDoc)child.GetPDFDoc(), png), 0, 700, new Size(30, 20));

                ArrayList images = PDFImageManager.Me.GetAllImagesInfo(SaveAndReopen(child));
                Assert.Equal(2, images.Count);
                // The moved image is expected first and the inserted one second, page 1 before
                // page 2.
                PDFImageInfo moved = (PDFImageInfo)images[0], inserted = (PDFImageInfo)images[1];
                // Worked example: 300,400 plus 120x80 gives the box 300,400 to 420,480. The
                // leading 1.0 makes the expected array double[], so the page number compares as a
                // double. The moved image's bitmap stays 60x40: only its drawn size changes.
                Assert.Equal(new[] { 1.0, 300, 400, 420, 480 }, new[] { moved.PageNumber, moved.ImageRect.x1, moved.ImageRect.y1, moved.ImageRect.x2, moved.ImageRect.y2 });
                Assert.Equal(new Size(60, 40), moved.Image.GetBitmap().Size);
                // 0,700 plus 30x20 gives the box 0,700 to 30,720 on page 2.
                Assert.Equal(new[] { 2.0, 0, 700, 30, 720 }, new[] { inserted.PageNumber, inserted.ImageRect.x1, inserted.ImageRect.y1, inserted.ImageRect.x2, inserted.ImageRect.y2 });
            });
        }

        [Fact]
        public void HeaderAndFooterStandOnEveryPageAfterSaveAndReopen()
        {
            Ui.Run(m =>
            {
                FrmPDFView child = Ui.Open(m, TestApp.CopyOfSample());
                HeaderFooterInfo info = new HeaderFooterInfo();
                info.H1 = info.H3 = info.F2 = info.F3 = "";
                // H2 holds the page-number pattern and F1 the left footer; the other slots are
                // blank. Each margin is 36 points, and pages 1 to 3 get both, numbered from 1.
                info.H2 = "{Page 1 of n}";
                info.F1 = "Left foot";
                info.FontH2 = info.FontF1 = new HeaderFooterInfo.FontInfo { Name = "Arial", Size = 10, Color = Color.Black };
                info.MarginLeft = info.MarginRight = info.MarginTop = info.MarginBottom = 36;
                info.StartPage = info.StartPageNumber = 1;
                info.EndPage = 3;
                child.InsertHeaderFooter(info);

                PDFDoc saved = SaveAndReopen(child);
                // header stays null unless page 2 has a line whose first two words are "Page" and
                // "2", so a missing or wrongly numbered header makes the next assertion throw.
                Rect header = null;
                TextExtractor txt = new TextExtractor();
                txt.Begin(saved.GetPage(2));
                for (TextExtractor.Line line = txt.GetFirstLine(); line.IsValid(); line = line.GetNextLine())
                    if (line.GetFirstWord().GetString() == "Page" && line.GetFirstWord().GetNextWord().GetString() == "2")
                        header = line.GetBBox();
                // The header's middle must fall in 297..298.5, the centre of the page width. Its
                // top must lie between 790 and 805.89, which is the page height 841.89 less the
                // 36-point top margin.
                Assert.InRange((header.x1 + header.x2) / 2, 297, 298.5);
                Assert.InRange(header.y2, 790, 841.89 - 36);
                // The footer is looked up at 40,41 on page 3, just above the 36-point bottom
                // margin, and it must start within half a point of the 36-point left margin.
                PDFLineInfo footer = Line("GetLineInfo1", saved.GetPage(3), 40, 36 + 5);
                Assert.Equal("Left foot", footer.LineText);
                Assert.InRange(footer.LineRect.x1, 35.5, 36.5);
            });
        }

        [Fact]
        public void NotesAddedAndRemovedAreSoAfterSaveAndReopen()
        {
            Ui.Run(m =>
            {
                FrmPDFView child = Ui.Open(m, TestApp.CopyOfSample());
                MyPDFView view = Ui.View(child);
                // AddAnnot is found by its exact parameter list of page, x, y, text and date. Its
                // return value is the note object that is later stored in SelectedStickyNote.
                MethodInfo add = typeof(MyPDFView).GetMethod("AddAnnot", Private, null, new[] { typeof(int), typeof(double), typeof(double), typeof(string), typeof(DateTime) }, null);
                // The first note is kept in gone so that the delete handler can be pointed at it.
                // The second note gets a fixed date so that date can be checked field by field
                // after the save.
                object gone = add.Invoke(view, new object[] { 1, 150.0, 600.0, "removed note", DateTime.Now });
                add.Invoke(view, new object[] { 1, 100.0, 500.0, "kept note", new DateTime(2024, 5, 6, 7, 8, 9) });
                typeof(MyPDFView).GetField("SelectedStickyNote", Private).SetValue(view, gone);
                // The handler is called directly, with a null sender and null arguments, after
                // SelectedStickyNote has been set to the note to delete.
                view.OnPopupStickyNote_Delete(null, null);
                // Previous from a note on page 3 goes past the note-less page 2 to page 1.
                typeof(MyPDFView).GetField("SelectedStickyNote", Private).SetValue(view, add.Invoke(view, new object[] { 3, 100.0, 500.0, "last note", DateTime.Now }));
                view.GotoPreviousStickyNote();
                Assert.Equal(1, view.GetCurrentPage());
                view.MdiChildDeactivated();

                PDFDoc saved = SaveAndReopen(child);
                // Only the kept note remains: annotation 0 of page 1 must be a text note with its
                // text, its lower-left corner at 100,500 and its fixed date, and page 1 must hold
                // just one annotation.
                Annot note = saved.GetPage(1).GetAnnot(0);
                Assert.Equal(Annot.Type.e_Text, note.GetType());
                Assert.Equal("kept note", note.GetTextContents());
                Assert.Equal(new[] { 100.0, 500 }, new[] { note.GetRect().x1, note.GetRect().y1 });
                Assert.Equal(new[] { 2024, 5, 6, 7, 8, 9 }, new int[] { note.GetDate().year, note.GetDate().month, note.GetDate().day, note.GetDate().hour, note.GetDate().minute, note.GetDate().second });
                Assert.Equal(1, saved.GetPage(1).GetNumAnnots());
            });
        }

        [Fact]
        public void AFileThatIsNotAPdfOpensAsAnImageOrNotAtAll()
        {
            Ui.Run(m =>
            {
                string text = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".pdf");
                File.WriteAllText(text, "not a pdf");
                // PDFNet itself rejects the text file, and OpenPdfFile, a private FrmMain method,
                // must report that by returning false.
                Assert.Throws<pdftron.Common.PDFNetException>(() => new PDFDoc(text));
                Assert.False((bool)typeof(FrmMain).GetMethod("OpenPdfFile", Private).Invoke(m, new object[] { text }));

                string png = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".png");
                using (Bitmap bmp = new Bitmap(100, 50)) bmp.Save(png, ImageFormat.Png);
                // Worked example: the 100x50 PNG opens as a one-page PDF whose image is 612 points
                // wide, so its height is 612 × 50 / 100 = 306. The image box therefore runs from
                // 0,0 to 612,306, and the page's media box is 306 high, to one decimal.
                PDFDoc doc = SaveAndReopen(Ui.Open(m, png));
                Assert.Equal(1, doc.GetPageCount());
                PDFImageInfo image = (PDFImageInfo)Assert.Single(PDFImageManager.Me.GetAllImagesInfo(doc));
                Assert.Equal(new[] { 0.0, 0, 612, 306 }, new[] { image.ImageRect.x1, image.ImageRect.y1, image.ImageRect.x2, image.ImageRect.y2 });
                Assert.Equal(306, doc.GetPage(1).GetMediaBox().y2, 1);
            });
        }

        static PDFDoc SaveAndReopen(FrmPDFView child)
        {
            // Each call saves to a fresh random temp path, so no save overwrites the source or an
            // earlier save. The returned PDFDoc is read from that file, not the edited one in
            // memory.
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".pdf");
            child.Save(path);
            return new PDFDoc(path);
        }

        /// <summary>
        /// Calls a method of PDFLineManager.Me or PDFTextManager.Me (internal classes).
        /// </summary>
        static object Manager(string type, string method, params object[] args)
        {
            // The type is looked up by name in the FrmMain assembly, its static Me field gives the
            // instance, and the public method is found by name alone. An unknown name gives null
            // and then a NullReferenceException, and an overloaded method name makes GetMethod
            // throw AmbiguousMatchException.
            Type t = typeof(FrmMain).Assembly.GetType("PDFEditor." + type);
            return t.GetMethod(method).Invoke(t.GetField("Me").GetValue(null), args);
        }

        /// <summary>
        /// A null result casts to a null PDFLineInfo without error, which the Assert.Null checks
        /// for empty spots rely on.
        /// </summary>
        static PDFLineInfo Line(string method, Page page, double x, double y)
        {
            return (PDFLineInfo)Manager("PDFLineManager", method, page, x, y);
        }


    }
}
