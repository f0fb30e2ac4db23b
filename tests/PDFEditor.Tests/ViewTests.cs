/*
 * Tests that open a copy of the sample PDF through the main form, run ribbon commands by numeric
 * id, and check the result on screen, in the view's state or in a printed bitmap. Each test runs
 * inside Ui.Run, gets the child window and its MyPDFView, and acts through commands, private
 * handlers reached by reflection, or synthetic window messages. The static helpers at the end turn
 * page-space boxes from TextExtractor and ElementReader into screen rectangles. They then count
 * the pixels there that match a colour test, so the checks hold up under small rendering
 * differences.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Printing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using pdftron.PDF;
using Xunit;

namespace PDFEditor.Tests
{
    /// <summary>
    /// The document view and printing, run as the ribbon, the mouse and the print handlers run
    /// them on a copy of the three-page A4 sample (text on each page, a red image on page 1).
    /// </summary>
    [Collection("UI")]
    public class ViewTests
    {
        /// <summary>
        /// Flags for reaching the private instance fields and methods (handlers, WndProc, text box,
        /// print objects) that these tests read or invoke by reflection.
        /// </summary>
        const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        [Fact]
        public void AnOpenedPdfIsPaintedWithItsTextAndImage()
        {
            Ui.Run(m =>
            {
                MyPDFView view = Ui.View(Ui.Open(m, TestApp.CopyOfSample()));
                using (Bitmap bmp = Paint(view))
                {
                    // Page 1 should show dark glyph pixels inside the screen box of the word
                    // "needle" and strongly red pixels inside the image's box; the thresholds
                    // allow for antialiasing.
                    Assert.True(Count(bmp, ScreenRect(view, 1, WordBox(view, 1, "needle")), c => c.GetBrightness() < 0.4) > 10);
                    Assert.True(Count(bmp, ScreenRect(view, 1, ImageBox(view, 1)), c => c.R > 200 && c.G < 60) > 200);
                }
            });
        }

        [Fact]
        public void ZoomInAndOutScaleThePagesOnScreen()
        {
            Ui.Run(m =>
            {
                MyPDFView view = Ui.View(Ui.Open(m, TestApp.CopyOfSample()));
                float width = PageRect(view, 1).Width;
                Ui.Execute(m, 1015);
                // Precision 0 compares after rounding to whole pixels: one 1015 is expected to
                // make page 1 one and a half times as wide, and two 1016 from there to leave it at
                // width / 1.5.
                Assert.Equal(width * 1.5, PageRect(view, 1).Width, 0);
                Ui.Execute(m, 1016);
                Ui.Execute(m, 1016);
                Assert.Equal(width / 1.5, PageRect(view, 1).Width, 0);
            });
        }

        [Fact]
        public void TheFourLayoutsAndTheFitModesPlaceThePagesAsNamed()
        {
            Ui.Run(m =>
            {
                MyPDFView view = Ui.View(Ui.Open(m, TestApp.CopyOfSample()));
                // Zooming out twice first makes the pages small enough for the side-by-side and
                // below checks that follow.
                Ui.Execute(m, 1016);
                Ui.Execute(m, 1016);
                Ui.Execute(m, 1020);
                Assert.Equal(PageRect(view, 1).Top, PageRect(view, 2).Top, 0);
                Assert.True(PageRect(view, 2).Left > PageRect(view, 1).Right);
                // PageAt asks which page lies under the centre of page 3's computed rectangle; -1
                // means no page is drawn there, so this layout shows pages 1 and 2 only.
                Assert.Equal(-1, PageAt(view, PageRect(view, 3)));
                Ui.Execute(m, 1021);
                Assert.Equal(3, PageAt(view, PageRect(view, 3)));
                Assert.True(PageRect(view, 3).Top > PageRect(view, 1).Bottom);
                Ui.Execute(m, 1019);
                Assert.True(PageRect(view, 2).Top > PageRect(view, 1).Bottom);
                Assert.Equal(PageRect(view, 1).Left, PageRect(view, 2).Left, 0);
                Ui.Execute(m, 1018);
                Assert.Equal(-1, PageAt(view, PageRect(view, 2)));

                Ui.Execute(m, 1025);
                // With 1025 the page width should fill the view less a 20 to 45 pixel margin, and
                // the zoom label should show the zoom as a percentage rounded up, e.g. 1.234 gives
                // "124%".
                Assert.InRange(view.ClientSize.Width - PageRect(view, 1).Width, 20, 45);
                Assert.Equal(Math.Ceiling(view.GetZoom() * 100) + "%", Ui.Get<Label>(m, "LblZoom").Text);
                Ui.Execute(m, 1024);
                Assert.Equal(Math.Ceiling(view.GetZoom() * 100) + "%", Ui.Get<Label>(m, "LblZoom").Text);
                RectangleF page = PageRect(view, 1);
                Assert.InRange(view.ClientSize.Height - page.Height, 20, 45);
                Assert.True(page.Top >= 0 && page.Bottom <= view.ClientSize.Height);
            });
        }

        [Fact]
        public void RotateRightTurnsThePagesAQuarterClockwise()
        {
            Ui.Run(m =>
            {
                MyPDFView view = Ui.View(Ui.Open(m, TestApp.CopyOfSample()));
                Ui.Execute(m, 1028);
                RectangleF page = PageRect(view, 1);
                // The sample is A4 (595 by 842 points), so after a quarter turn the on-screen
                // width at this zoom equals the 842-point height.
                Assert.Equal(842, page.Width, 0);
                // Page point (0, 842) is the unrotated top-left corner, since PDF y grows upward;
                // a clockwise quarter turn moves it to the screen's top-right.
                double x = 0, y = 842;
                view.ConvPagePtToScreenPt(ref x, ref y, 1);
                Assert.Equal(page.Right, x, 0);
                Assert.Equal(page.Top, y, 0);
            });
        }

        [Fact]
        public void NextPageMovesToThePageAndThePageBoxesReportIt()
        {
            Ui.Run(m =>
            {
                FrmPDFView child = Ui.Open(m, TestApp.CopyOfSample());
                MyPDFView view = Ui.View(child);
                Ui.Execute(m, 3017);
                Assert.Equal(2, child.GetCurrentPage());
                // After moving to page 2 its top edge should sit 10 pixels below the view's top.
                Assert.Equal(10, PageRect(view, 2).Top, 0);
                // The page-number box is private on FrmMain, so it is read by reflection.
                Assert.Equal("2 of 3", ((TextBox)typeof(FrmMain).GetField("TxtSBPageNumber", Private).GetValue(m)).Text);
            });
        }

        [Fact]
        public void TheHandToolDragsTheDocument()
        {
            Ui.Run(m =>
            {
                MyPDFView view = Ui.View(Ui.Open(m, TestApp.CopyOfSample()));
                Ui.Execute(m, 3015);
                float top = PageRect(view, 1).Top;
                Drag(view, new Point(300, 300), new Point(300, 100));
                // Dragging the mouse 200 pixels up with this tool should move the page exactly 200
                // pixels up.
                Assert.Equal(top - 200, PageRect(view, 1).Top, 0);
            });
        }

        [Fact]
        public void SelectDragsAHighlightedWordSelectionThatCopyPutsOnTheClipboard()
        {
            Ui.Run(m =>
            {
                MyPDFView view = Ui.View(Ui.Open(m, TestApp.CopyOfSample()));
                Ui.Execute(m, 3002);
                RectangleF from = ScreenRect(view, 1, WordBox(view, 1, "Page")), to = ScreenRect(view, 1, WordBox(view, 1, "alpha"));
                // Points are taken 2 pixels inside the first and last words and 4 below their
                // tops, so both ends of the drag fall on glyphs of the same line.
                Drag(view, Point.Round(new PointF(from.Left + 2, from.Top + 4)), Point.Round(new PointF(to.Right - 2, to.Top + 4)));
                Assert.Equal("Page one first line alpha", view.GetSelection().GetAsUnicode());
                using (Bitmap bmp = Paint(view))
                    Assert.True(Count(bmp, ScreenRect(view, 1, WordBox(view, 1, "first")), c => c.B > c.R + 40) > 20);
                Ui.Execute(m, 3029);
                Assert.Equal("Page one first line alpha", Clipboard.GetText());
            });
        }

        [Fact]
        public void ASearchHitIsSelectedAndScrolledIntoView()
        {
            Ui.Run(m =>
            {
                FrmPDFView child = Ui.Open(m, TestApp.CopyOfSample());
                MyPDFView view = Ui.View(child);
                Ui.Execute(m, 1015);
                Ui.Execute(m, 1015);
                // hits[1] is the second match for "needle", which the assertions below expect on
                // page 2.
                ArrayList hits = PDFSearchManager.Me.Search(child.GetPDFDoc(), "needle");
                child.HighlightSearchResult((PDFSearchResult)hits[1]);
                Assert.Equal(2, child.GetCurrentPage());
                Assert.Equal("needle", view.GetSelection().GetAsUnicode());
                RectangleF hit = ScreenRect(view, 2, WordBox(view, 2, "needle"));
                // The hit's whole screen box must lie within the view height after scrolling.
                Assert.True(hit.Top >= 0 && hit.Bottom <= view.ClientSize.Height);
            });
        }

        [Fact]
        public void AnEditToolClickLandsOnTheTextDrawnUnderTheMouseAtAnyZoomAndScroll()
        {
            Ui.Run(m =>
            {
                MyPDFView view = Ui.View(Ui.Open(m, TestApp.CopyOfSample()));
                Ui.Execute(m, 3005);
                Ui.Execute(m, 1015);
                Ui.Execute(m, 1015);
                // Starting from scroll position 0 makes the expected offset after the wheel notch
                // and the OnScroll call a fixed 40 pixels.
                view.SetVScrollPos(0);
                float top = PageRect(view, 1).Top;
                // A delta of -120 is one wheel notch downward.
                view.GetType().GetMethod("OnMouseWheel", Private).Invoke(view, new object[] { new MouseEventArgs(MouseButtons.None, 0, 0, 0, -120) });
                view.OnScroll(120, 0);
                Assert.Equal(top - 40, PageRect(view, 1).Top, 0);
                RectangleF needle = ScreenRect(view, 1, WordBox(view, 1, "needle"));
                using (Bitmap bmp = Paint(view))
                    Assert.True(Count(bmp, needle, c => c.GetBrightness() < 0.4) > 40);

                // The click goes to the centre of the word's box, as computed after zoom and
                // scroll.
                view.GetType().GetMethod("OnMouseDown", Private).Invoke(view, new object[] {
                    new MouseEventArgs(MouseButtons.Left, 1, (int)(needle.Left + needle.Width / 2), (int)(needle.Top + needle.Height / 2), 0) });
                // The private text box created by the click should hold the line containing
                // "needle", proving that screen-to-page conversion matches what was drawn.
                Assert.StartsWith("Second line", ((MyRichTextBox)typeof(MyPDFView).GetField("textInsertRTB", Private).GetValue(view)).Rtb.Text);
            });
        }

        [Fact]
        public void PrintDrawsEachPageIntoItsPrintedPage()
        {
            Ui.Run(m =>
            {
                FrmPDFView child = Ui.Open(m, TestApp.CopyOfSample());
                // A PDFDraw is put in the private field before printing starts, because the page
                // handler draws with it.
                typeof(FrmPDFView).GetField("_pdfdraw", Private).SetValue(child, new PDFDraw());
                Invoke(child, "OnBeginPDFPrint", null, new PrintEventArgs());
                bool[] more = new bool[3];
                for (int i = 0; i < 3; i++)
                {
                    // 850 by 1100 pixels at 100 dpi is an 8.5 by 11 inch letter sheet; the margin
                    // rectangle is that sheet less 50 pixels on each side.
                    using (Bitmap sheet = new Bitmap(850, 1100))
                    {
                        sheet.SetResolution(100, 100);
                        using (Graphics g = Graphics.FromImage(sheet))
                        {
                            g.Clear(Color.White);
                            PrintPageEventArgs e = new PrintPageEventArgs(g, new Rectangle(50, 50, 750, 1000), new Rectangle(0, 0, 850, 1100), null);
                            Invoke(child, "OnPrintPDFPage", null, e);
                            more[i] = e.HasMorePages;
                        }
                        // A4 fitted to letter: the first line of each page is near the top left
                        Assert.True(Count(sheet, new RectangleF(90, 30, 200, 40), c => c.GetBrightness() < 0.4) > 20);
                        // Only the first printed sheet may contain red pixels, since only page 1
                        // carries the image.
                        Assert.Equal(i == 0 ? 1 : 0, Math.Sign(Count(sheet, new RectangleF(0, 0, 850, 1100), c => c.R > 200 && c.G < 60)));
                    }
                }
                // HasMorePages must be true after pages 1 and 2 and false after page 3, so the
                // print loop stops at three sheets.
                Assert.Equal(new[] { true, true, false }, more);

                // A range chosen in the print dialog prints only its pages.
                PrinterSettings settings = Ui.Get<PrintDocument>(child, "_print_doc").PrinterSettings;
                // Setting only pages 2 to 2 means the next print run draws one sheet, the one with
                // no image.
                settings.PrintRange = PrintRange.SomePages;
                settings.FromPage = settings.ToPage = 2;
                Invoke(child, "OnBeginPDFPrint", null, new PrintEventArgs());
                using (Bitmap sheet = new Bitmap(850, 1100))
                using (Graphics g = Graphics.FromImage(sheet))
                {
                    PrintPageEventArgs e = new PrintPageEventArgs(g, new Rectangle(50, 50, 750, 1000), new Rectangle(0, 0, 850, 1100), null);
                    Invoke(child, "OnPrintPDFPage", null, e);
                    Assert.False(e.HasMorePages);
                    Assert.Equal(0, Count(sheet, new RectangleF(0, 0, 850, 1100), c => c.R > 200 && c.G < 60));
                }
            });
        }

        [Fact]
        public void AScrollFromAnotherThreadRunsOnTheUiThreadAndReportsThePage()
        {
            MyPDFView view = null;
            Thread ui = null, reported = null;
            double y = 0, x = 0;
            Ui.Run(m =>
            {
                view = Ui.View(Ui.Open(m, TestApp.CopyOfSample()));
                ui = Thread.CurrentThread;
                // (0, 0) on page 3 is its bottom-left corner in page space; converting it gives a
                // canvas y from which the scroll target below is derived.
                view.ConvPagePtToCanvasPt(ref x, ref y, 3);
                // The callback records the thread that reports a page change, so the last
                // assertion can compare it with the UI thread.
                view.SetCurrentPageProc((page, count, data) => reported = Thread.CurrentThread, null);
            });
            Thread.Sleep(300);
            // Called from the test thread, not inside Ui.Run; the view is expected to move the
            // work onto its UI thread.
            view.SetVScrollPos(y - 842);
            // Checking the current page inside Ui.Run reads it on the UI thread after the scroll
            // has been handled.
            Ui.Run(m => Assert.Equal(3, view.GetCurrentPage()));
            Assert.Same(ui, reported);
        }


        static RectangleF ScreenRect(PDFView view, int page, Rect r)
        {
            // Both corners are converted and then sorted by min and max, because page y grows
            // upward while screen y grows downward and rotation can swap the axes.
            double x1 = r.x1, y1 = r.y1, x2 = r.x2, y2 = r.y2;
            view.ConvPagePtToScreenPt(ref x1, ref y1, page);
            view.ConvPagePtToScreenPt(ref x2, ref y2, page);
            return RectangleF.FromLTRB((float)Math.Min(x1, x2), (float)Math.Min(y1, y2), (float)Math.Max(x1, x2), (float)Math.Max(y1, y2));
        }

        static RectangleF PageRect(PDFView view, int page)
        {
            // The crop box is the visible page area, so this gives the page's rectangle on screen.
            return ScreenRect(view, page, view.GetDoc().GetPage(page).GetCropBox());
        }

        static int PageAt(PDFView view, RectangleF r)
        {
            return view.GetPageNumberFromScreenPt(r.Left + r.Width / 2, r.Top + r.Height / 2);
        }

        static Rect WordBox(PDFView view, int page, string text)
        {
            TextExtractor txt = new TextExtractor();
            txt.Begin(view.GetDoc().GetPage(page));
            for (TextExtractor.Line line = txt.GetFirstLine(); line.IsValid(); line = line.GetNextLine())
                for (TextExtractor.Word word = line.GetFirstWord(); word.IsValid(); word = word.GetNextWord())
                    if (word.GetString() == text)
                        return word.GetBBox();
            // Returns null when the page has no word equal to text; the match is exact and
            // case-sensitive.
            return null;
        }

        static Rect ImageBox(PDFView view, int page)
        {
            ElementReader reader = new ElementReader();
            reader.Begin(view.GetDoc().GetPage(page));
            Element e;
            // Stops at the first image element in the page's content stream; only that one's box
            // is returned.
            while ((e = reader.Next()) != null)
                if (e.GetType() == Element.Type.e_image)
                    break;
            Rect r = new Rect();
            e.GetBBox(r);
            return r;
        }

        static Bitmap Paint(Control view)
        {
            Bitmap bmp = new Bitmap(view.ClientSize.Width, view.ClientSize.Height);
            // DrawToBitmap renders the control as painted, without reading the screen, so it works
            // whatever other windows cover it.
            view.DrawToBitmap(bmp, new Rectangle(Point.Empty, bmp.Size));
            return bmp;
        }

        static int Count(Bitmap bmp, RectangleF r, Func<Color, bool> match)
        {
            int n = 0;
            // Bounds are cut to whole pixels and clamped to the bitmap, e.g. a box with Top 10.7
            // and Bottom 20.9 scans rows 10 to 19.
            for (int y = Math.Max(0, (int)r.Top); y < Math.Min(bmp.Height, (int)r.Bottom); y++)
                for (int x = Math.Max(0, (int)r.Left); x < Math.Min(bmp.Width, (int)r.Right); x++)
                    if (match(bmp.GetPixel(x, y)))
                        n++;
            return n;
        }

        /// <summary>Left button down at from, moved to to and let go, as window messages.</summary>
        static void Drag(Control view, Point from, Point to)
        {
            // 0x201, 0x200 and 0x202 are the Win32 left-button-down, mouse-move and left-button-up
            // messages; the midpoint move gives drag handlers an intermediate position.
            Message(view, 0x201, from);
            Message(view, 0x200, new Point((from.X + to.X) / 2, (from.Y + to.Y) / 2));
            Message(view, 0x200, to);
            Message(view, 0x202, to);
        }

        static void Message(Control view, int msg, Point p)
        {
            // lParam packs y into the high word and x into the low word; wParam is 0 for moves and
            // 1 for the button messages.
            Message m = System.Windows.Forms.Message.Create(view.Handle, msg, new IntPtr(msg == 0x200 ? 0 : 1), new IntPtr((p.Y << 16) | (p.X & 0xffff)));
            object[] args = { m };
            // Calling WndProc directly sends the message through the control's normal message
            // handling without needing a real mouse.
            typeof(Control).GetMethod("WndProc", Private).Invoke(view, args);
        }

        static void Invoke(object target, string method, params object[] args)
        {
            // Finds a private instance method by name; callers pass null as the sender followed by
            // the event args.
            target.GetType().GetMethod(method, Private).Invoke(target, args);
        }
    }
}
