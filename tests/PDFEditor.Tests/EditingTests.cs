/*
 * Drives the editor's editing features end to end inside Ui.Run. Each test opens a fresh copy of
 * the sample and runs ribbon commands by id through Ui.Execute. It feeds mouse and key input by
 * reflecting into private handlers of MyPDFView, its text box and its drag panels. Page points are
 * converted to screen points before each synthetic click, and drag distances are scaled by the
 * view's zoom, so asserted positions are in PDF points. Results are read back with the
 * text-extractor helpers at the bottom, or from a reopened saved file, so they check what was
 * written into the document.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using pdftron.PDF;
using Xunit;

namespace PDFEditor.Tests
{
    /// <summary>
    /// The Edit tab's text and image tools, sticky notes, headers and footers and the
    /// unregistered watermark, run as the ribbon and the mouse run them (FrmMain.CommandBars_Execute,
    /// MyPDFView's mouse and key handlers) on a copy of the three-page sample whose pages start
    /// with "Page one", "Page two", "Page three".
    /// </summary>
    [Collection("UI")]
    public class EditingTests
    {
        /// <summary>
        /// Reflection flags for non-public instance members; NonPublic also reaches protected
        /// members such as Control.OnKeyDown, which Key invokes.
        /// </summary>
        const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
        /// <summary>
        /// Start of the watermark line as Lines rebuilds it; Lines puts a space after every word,
        /// so the trailing space here still matches the full line.
        /// </summary>
        const string Watermark = "Made with an unregistered copy of ";

        [Fact]
        public void TextInsertWritesTheTypedTextOnEnterInTheFontGroupsBoldAndSizeAndEscapeDropsIt()
        {
            Ui.Run(m =>
            {
                FrmPDFView child = Ui.Open(m, TestApp.CopyOfSample());
                MyPDFView view = Ui.View(child);
                // The command runs before the click so the click opens the insert box at page
                // point (100, 400), which the later y1 range of 370..400 checks.
                Ui.Execute(m, 3004);
                Mouse(view, "OnMouseDown", 1, 100, 400);
                Ui.Execute(m, 3024);
                ((XtremeCommandBars.CommandBarComboBox)Ribbon(m).FindControl(null, 3023, null, null)).Text = "20";
                Ui.Execute(m, 3023);
                // Assigning SelectedText puts the word at the box's caret.
                Box(view).Rtb.SelectedText = "Inserted";
                // Enter writes the box's text to page 1; this is the word later found as
                // "Inserted".
                Key(Box(view).Rtb, Keys.Enter);
                // A second click opens a new box at (100, 300) whose text is discarded with Escape
                // further down.
                Mouse(view, "OnMouseDown", 1, 100, 300);
                Box(view).Rtb.SelectedText = "Dropped";
                // The two-character selection "Dr" gets the combo's size first, so the "ro"
                // selection below spans two sizes.
                Box(view).Rtb.Select(0, 2);
                Ui.Execute(m, 3023);
                // "ro" is a selection of two fonts.
                Box(view).Rtb.Select(1, 2);
                Ui.Execute(m, 3023);
                // Size 20 holds after running the command over a selection that spans two fonts.
                Assert.Equal(20, Box(view).Rtb.SelectionFont.Size);
                Key(Box(view).Rtb, Keys.Escape);
                // After Escape no box is open, so the private field reads null.
                Assert.Null(Box(view));
                TextExtractor.Word word = Words(child.GetPDFDoc().GetPage(1)).Single(w => w.GetString() == "Inserted");
                // 700 is the bold weight on the standard font-weight scale.
                Assert.Equal(700, word.GetStyle().GetWeight());
                // Precision 0 compares the extracted size rounded to whole points.
                Assert.Equal(28, word.GetStyle().GetFontSize(), 0);
                // The written word lies just below the click point y = 400.
                Assert.InRange(word.GetBBox().y1, 370, 400);
                Assert.DoesNotContain(Words(child.GetPDFDoc().GetPage(1)), w => w.GetString() == "Dropped");
            });
        }

        [Fact]
        public void TextEditOpensTheClickedLineAndWritesTheEditedLineBack()
        {
            Ui.Run(m =>
            {
                FrmPDFView child = Ui.Open(m, TestApp.CopyOfSample());
                MyPDFView view = Ui.View(child);
                // Bounding box of page 1's first line; clicking 5 points in from its left edge at
                // its vertical middle lands on that line.
                Rect line = FirstLine(child.GetPDFDoc().GetPage(1));
                Ui.Execute(m, 3005);
                Mouse(view, "OnMouseDown", 1, line.x1 + 5, (line.y1 + line.y2) / 2);
                // Escape on the first open must leave the line unchanged, as the next assert
                // shows.
                Key(Box(view).Rtb, Keys.Escape);
                Assert.Equal("Page one first line alpha", Lines(child.GetPDFDoc().GetPage(1))[0].Trim());
                Mouse(view, "OnMouseDown", 1, line.x1 + 5, (line.y1 + line.y2) / 2);
                RichTextBox rtb = Box(view).Rtb;
                Assert.StartsWith("Page one", rtb.Text);
                // Characters 5..7 are "one" in "Page one first line alpha"; replacing them gives
                // "Page uno first line alpha".
                rtb.Select(5, 3);
                rtb.SelectedText = "uno";
                Key(rtb, Keys.Enter);
                // Lines puts a space after each word, hence Trim.
                Assert.Equal("Page uno first line alpha", Lines(child.GetPDFDoc().GetPage(1))[0].Trim());
            });
        }

        [Fact]
        public void TextMoveDragsTheClickedLineAndCutRemovesItOntoTheClipboard()
        {
            Ui.Run(m =>
            {
                FrmPDFView child = Ui.Open(m, TestApp.CopyOfSample());
                MyPDFView view = Ui.View(child);
                Rect line = FirstLine(child.GetPDFDoc().GetPage(1));
                Ui.Execute(m, 3003);
                Mouse(view, "OnMouseDown", 1, line.x1 + 5, (line.y1 + line.y2) / 2);
                // The panel the click opened around the line is private, so the drag is sent to it
                // directly.
                DragablePanel panel = (DragablePanel)typeof(MyPDFView).GetField("textMoveDragablePanel", Private).GetValue(view);
                // Drags down by 100 page points, scaled to pixels by the zoom; screen y grows
                // downward while PDF y grows upward, so the line's y1 drops by about 100.
                Drag(panel, new Point(3, 3), new Point(3, 3 + (int)(100 * view.GetZoom())));
                Rect moved = Words(child.GetPDFDoc().GetPage(1)).Single(w => w.GetString() == "alpha").GetBBox();
                // The 2-point slack covers the int truncation of the pixel distance and of the
                // click coordinates.
                Assert.InRange(moved.y1, line.y1 - 102, line.y1 - 98);

                // "alpha" is the last word of the moved line; 5 points left of its box is still on
                // that line, so this click picks the moved line for the cut.
                Mouse(view, "OnMouseDown", 1, moved.x1 - 5, (moved.y1 + moved.y2) / 2);
                Ui.Execute(m, 3028);
                // The whole line, not only "alpha", reaches the clipboard.
                Assert.StartsWith("Page one first line alpha", Clipboard.GetText());
                Assert.DoesNotContain(Words(child.GetPDFDoc().GetPage(1)), w => w.GetString() == "alpha");
            });
        }

        [Fact]
        public void ImageMoveResizePicksAnImageAndAClickElsewhereWritesItBackMovedAndResized()
        {
            Ui.Run(m =>
            {
                FrmPDFView child = Ui.Open(m, TestApp.CopyOfSample());
                MyPDFView view = Ui.View(child);
                PDFDoc doc = child.GetPDFDoc();
                // The sample's one image spans 56.7..101.7 x 727.7..757.7 on page 1.
                Ui.Execute(m, 3007);
                double zoom = view.GetZoom();
                // (80, 740) lies inside the image's box, so this click picks the image.
                Mouse(view, "OnMouseDown", 1, 80, 740);
                DragablePanel panel = (DragablePanel)typeof(MyPDFView).GetField("imageDragablePanel", Private).GetValue(view);
                // While the image is picked it is not yet listed in the image manager's info for
                // the document.
                Assert.Empty(PDFImageManager.Me.GetAllImagesInfo(doc));
                // Moves the image 50 points right: x1 goes from 56.7 to about 106.7, inside
                // 105..109.
                Drag(panel, new Point(10, 10), new Point(10 + (int)(50 * zoom), 10));
                // Drags the bottom-right corner 20 points right and 20 down: width goes from 45 to
                // about 65, and since down lowers y1 on the page, y2 stays near 757.7.
                Drag(panel, new Point(panel.Width - 2, panel.Height - 2), new Point(panel.Width - 2 + (int)(20 * zoom), panel.Height - 2 + (int)(20 * zoom)));
                // A click away from the panel ends the edit and writes the image back.
                Mouse(view, "OnMouseDown", 1, 400, 200);
                // Single proves the image is written back once.
                PDFImageInfo image = PDFImageManager.Me.GetAllImagesInfo(doc).Cast<PDFImageInfo>().Single();
                Assert.InRange(image.ImageRect.x1, 105, 109);
                Assert.InRange(image.ImageRect.x2 - image.ImageRect.x1, 63, 67);
                Assert.InRange(image.ImageRect.y2, 755, 760);
            });
        }

        [Fact]
        public void TheRightClickMenusCopyAllReachesTheClipboardGroupsCopyAll()
        {
            Ui.Run(m =>
            {
                Ui.Open(m, TestApp.CopyOfSample());
                // The menu MyPDFView.OnMouseUp builds on a right click.
                XtremeCommandBars.CommandBar popup = m.GetCommandBars().Add("Popup", XtremeCommandBars.XTPBarPosition.xtpBarPopup);
                // The item carries the copy-all menu id, and the Execute event below wraps it.
                XtremeCommandBars.CommandBarControl item = popup.Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, (int)FrmBaseMDI.MenuIDs.XTP_ID_EDIT_COPY_ALL, "Copy All", -1, false);
                // Clearing first means any "Page one" on the clipboard must come from this
                // command.
                Clipboard.Clear();
                // Calls the private handler directly with an Execute event wrapping the item, as a
                // click on the popup item would.
                typeof(FrmMain).GetMethod("CommandBars_Execute", Private).Invoke(m, new object[] { m.GetCommandBars(), new AxXtremeCommandBars._DCommandBarsEvents_ExecuteEvent(item) });
                Assert.StartsWith("Page one", Clipboard.GetText());
                // "Page three" shows that every page's text was copied, not just the first.
                Assert.Contains("Page three", Clipboard.GetText());
            });
        }

        [Fact]
        public void ANewStickyNoteOpensItsWindowAndTheTypedTextIsSavedWithTheDocument()
        {
            Ui.Run(m =>
            {
                string path = TestApp.CopyOfSample();
                FrmPDFView child = Ui.Open(m, path);
                MyPDFView view = Ui.View(child);
                // With the note command run, the mouse-up at (300, 300) places a new note and
                // opens its edit window.
                Ui.Execute(m, 4004);
                Mouse(view, "OnMouseUp", 1, 300, 300);
                // Single visible FrmEditSticker means exactly one note window is showing.
                FrmEditSticker note = Application.OpenForms.OfType<FrmEditSticker>().Single(f => f.Visible);
                Ui.Get<TextBox>(note, "TxtContents").Text = "Call Bob";
                // Closing the window keeps the typed contents, as the saved annotation shows.
                note.Close();
                // Dropped off the pages, the dragged note stays where it was and pan mode is back.
                Mouse(view, "OnMouseDown", 1, 305, 295);
                // x = -2000 is far left of any page.
                Mouse(view, "OnMouseUp", 1, -2000, 295);
                Assert.Equal(MyPDFView.CustomToolMode.e_pan, view._tool_mode);
                // Saves to the same path and reopens from disk, so the checks read what was
                // written rather than the open document.
                child.Save();
                Annot annot = new PDFDoc(path).GetPage(1).GetAnnot(0);
                Assert.Equal("Call Bob", annot.GetTextContents());
                // x1 still at 300 shows the failed drag left the note in place.
                Assert.Equal(300, annot.GetRect().x1, 0);
            });
        }

        [Fact]
        public void HeaderFooterStampsTheHeaderWithTheChosenDateFormatOnTheChosenPages()
        {
            Ui.Run(m =>
            {
                FrmPDFView child = Ui.Open(m, TestApp.CopyOfSample());
                // Each handler is registered before the call that shows its dialog; the nested
                // ones are set up just before the call that opens that sub-dialog.
                Ui.WhenShown<FrmHeaderFooter>(f =>
                {
                    // Enters the first header box so the date inserted below goes there.
                    Ui.Call(f, "TxtH1_Enter", Ui.Get<TextBox>(f, "TxtH1"), EventArgs.Empty);
                    Ui.WhenShown<FrmDateTimeOptions>(d => { Ui.Get<ComboBox>(d, "CmbDateFormat").SelectedItem = "yyyy-MM-dd"; Ui.Click(d, "BtnOK"); });
                    // Opens the date options, which the handler above sets to yyyy-MM-dd and
                    // confirms.
                    Ui.Call(f, "LnkDateTimeOptions_LinkClicked", null, null);
                    Ui.Call(f, "BtnInsertDate_Click", null, EventArgs.Empty);
                    Ui.WhenShown<FrmPageOptions>(p =>
                    {
                        Ui.Get<RadioButton>(p, "RBtnPageRange").Checked = true;
                        Ui.Get<TextBox>(p, "TxtPageRange").Text = "2-3";
                        // An emptied start number is asked for again; the up button counts it as 0.
                        Ui.Get<TextBox>(p, "TxtStartPageNumber").Text = "";
                        Ui.ClickAndCloseMessage(p, "BtnOK");
                        Assert.True(p.Visible && Ui.Message.Contains("first page"));
                        Ui.Call(p, "NUDUp_Click", null, EventArgs.Empty);
                        Ui.Click(p, "BtnOK");
                    });
                    // Page Options sets range 2-3; page 2 later has no date, which shows that
                    // range was not used.
                    Ui.Call(f, "LnkPageOptions_LinkClicked", null, null);
                    // The preview box may be emptied to type a page; it goes back to 1 on the up button.
                    Ui.Get<TextBox>(f, "TxtPagePreview").Text = "";
                    Ui.Call(f, "BtnNUDPPUp_Click", null, EventArgs.Empty);
                    Assert.Equal("1", Ui.Get<TextBox>(f, "TxtPagePreview").Text);
                    // The dialog's own typed range wins over the Page Options one.
                    Ui.Get<RadioButton>(f, "RBtnPageRange").Checked = true;
                    Ui.Get<TextBox>(f, "TxtPageRange").Text = "3";
                    // An empty top margin makes OK show a margin message and keep the dialog open.
                    Ui.Get<TextBox>(f, "NUDTop").Text = "";
                    Ui.ClickAndCloseMessage(f, "BtnOK");
                    Assert.True(f.Visible && Ui.Message.Contains("margin"));
                    // The up button refills the margin so the second OK goes through.
                    Ui.Call(f, "NUDTopUp_Click", null, EventArgs.Empty);
                    Ui.Click(f, "BtnOK");
                });
                // Runs the header/footer command, which shows the dialog handled above.
                Ui.Execute(m, 4005);
                // Today's date in the chosen format is what the header holds.
                string today = DateTime.Now.ToString("yyyy-MM-dd");
                Assert.DoesNotContain(Words(child.GetPDFDoc().GetPage(1)), w => w.GetString() == today);
                Assert.DoesNotContain(Words(child.GetPDFDoc().GetPage(2)), w => w.GetString() == today);
                // Only page 3, from the typed range "3", gets the date.
                Assert.Contains(Words(child.GetPDFDoc().GetPage(3)), w => w.GetString() == today);
            });
        }

        [Fact]
        public void SavingAnUnregisteredCopyStampsTheWatermarkOncePerPage()
        {
            Ui.Run(m =>
            {
                string path = TestApp.CopyOfSample();
                FrmPDFView child = Ui.Open(m, path);
                // The test depends on this copy being unregistered.
                Assert.False(RegistrationManager.Me.IsRegistered());
                child.Save();
                // Saving twice checks that the second save does not add a second stamp.
                child.Save();
                PDFDoc saved = new PDFDoc(path);
                // Exactly one watermark line on each of the three pages.
                for (int i = 1; i <= 3; i++)
                    Assert.Equal(1, Lines(saved.GetPage(i)).Count(l => l.StartsWith(Watermark)));
            });
        }

        static XtremeCommandBars.RibbonBar Ribbon(FrmMain m)
        {
            // The command bars' active menu bar is cast to the ribbon; FindControl on it locates
            // the size combo by id.
            return (XtremeCommandBars.RibbonBar)m.GetCommandBars().ActiveMenuBar;
        }


        static MyRichTextBox Box(MyPDFView view)
        {
            // The private text box the insert and edit tools open; it reads null when none is
            // open.
            return (MyRichTextBox)typeof(MyPDFView).GetField("textInsertRTB", Private).GetValue(view);
        }

        /// <summary>
        /// Raises the view's mouse handler with the left button at page point (x, y).
        /// </summary>
        static void Mouse(MyPDFView view, string handler, int page, double x, double y)
        {
            // Converts the page point to screen coordinates in place, for the given page.
            view.ConvPagePtToScreenPt(ref x, ref y, page);
            // Coordinates are truncated to int, so a click can land up to a pixel off.
            typeof(MyPDFView).GetMethod(handler, Private).Invoke(view, new object[] { new MouseEventArgs(MouseButtons.Left, 1, (int)x, (int)y, 0) });
        }

        static void Key(Control control, Keys key)
        {
            // OnKeyDown is protected on Control, so it is invoked by reflection with the key's
            // event args.
            typeof(Control).GetMethod("OnKeyDown", Private).Invoke(control, new object[] { new KeyEventArgs(key) });
        }

        /// <summary>
        /// Presses the left button at from, moves to to and lets go, in the panel's coordinates.
        /// </summary>
        static void Drag(DragablePanel panel, Point from, Point to)
        {
            Ui.Call(panel, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, from.X, from.Y, 0));
            // The move reports 0 clicks, as during a drag with the button held.
            Ui.Call(panel, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, to.X, to.Y, 0));
            Ui.Call(panel, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, to.X, to.Y, 0));
        }

        static TextExtractor.Word[] Words(Page page)
        {
            // Collects every word of every line in extraction order, so callers can search by text
            // and read each word's box and style.
            TextExtractor txt = new TextExtractor();
            txt.Begin(page);
            var words = new System.Collections.Generic.List<TextExtractor.Word>();
            for (TextExtractor.Line line = txt.GetFirstLine(); line.IsValid(); line = line.GetNextLine())
                for (TextExtractor.Word word = line.GetFirstWord(); word.IsValid(); word = word.GetNextWord())
                    words.Add(word);
            return words.ToArray();
        }

        static string[] Lines(Page page)
        {
            TextExtractor txt = new TextExtractor();
            txt.Begin(page);
            var lines = new System.Collections.Generic.List<string>();
            for (TextExtractor.Line line = txt.GetFirstLine(); line.IsValid(); line = line.GetNextLine())
            {
                // Each word is followed by a space, so every non-empty line ends with a trailing
                // space.
                string text = "";
                for (TextExtractor.Word word = line.GetFirstWord(); word.IsValid(); word = word.GetNextWord())
                    text += word.GetString() + " ";
                lines.Add(text);
            }
            return lines.ToArray();
        }

        static Rect FirstLine(Page page)
        {
            TextExtractor txt = new TextExtractor();
            txt.Begin(page);
            // Takes the first line without checking IsValid, so the page must have text.
            return txt.GetFirstLine().GetBBox();
        }



    }
}
