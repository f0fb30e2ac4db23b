/*
 * Exercises Find and the Attachments pane in the shared main window, opening scratch copies of the
 * sample and calling private handlers by reflection through Ui.Call. Results are read back from
 * the PDF view's current page and text selection, and from the panes' private ListViews. Dialogs
 * raised by a close or a save are answered by catchers armed before the call that blocks on them.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace PDFEditor.Tests
{
    /// <summary>Find (status-bar box and Search pane) and the Attachments pane, run through FrmMain.</summary>
    [Collection("UI")]
    public class SearchTests
    {
        const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;



        /// <summary>
        /// Reads the private _pdfview field and returns its current text selection, which each hit
        /// sets.
        /// </summary>
        static string Selected(FrmPDFView view)
        {
            return ((pdftron.PDF.PDFView)Ui.Get<object>(view, "_pdfview")).GetSelection().GetAsUnicode();
        }

        [Fact]
        public void FindBoxSelectsEachHitOnEnterAndWraps()
        {
            Ui.Run(main =>
            {
                FrmPDFView view = Ui.Open(main, TestApp.CopyOfSample());
                ((TextBox)Ui.Get<object>(main, "TxtSBFind")).Text = "NEEDLE";
                // The box holds NEEDLE, yet each hit selects needle, so the search ignores case.
                // The pages 1, 2, 1 show that each Enter moves to the next hit and wraps after the
                // last one.
                foreach (int page in new[] { 1, 2, 1 })
                {
                    Ui.Call(main, "TxtSBFind_KeyPress", null, new KeyPressEventArgs('\r'));
                    Assert.Equal(page, view.GetCurrentPage());
                    Assert.Equal("needle", Selected(view));
                }
                view.Close();
            });
        }

        [Fact]
        public void SearchPaneListsHitsChoosingOneGoesToItAndClosingClearsThem()
        {
            Ui.Run(main =>
            {
                FrmPDFView view = Ui.Open(main, TestApp.CopyOfSample());
                FrmPaneSearch pane = main.SearchPane;
                ((TextBox)Ui.Get<object>(pane, "TxtQuery")).Text = "needle";
                Ui.Call(pane, "BtnSearch_Click", null, EventArgs.Empty);

                ListView list = (ListView)Ui.Get<object>(pane, "LstResults");
                // The first column is the page of each hit, and the second column is the line it
                // occurs in.
                Assert.Equal(new[] { "1", "2" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));
                Assert.Equal("Another needle on page two", list.Items[1].SubItems[1].Text);

                // Selecting an item alone must move the view to that hit and select it.
                list.Items[1].Selected = true;
                Assert.Equal(2, view.GetCurrentPage());
                Assert.Equal("needle", Selected(view));

                // A changed document stays open with its hits when its close is cancelled or
                // its save fails.
                Action<string> answer = text => Ui.WhenShown<Form>(box => box.Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == text).PerformClick(),
                    box => box.GetType().Name.Contains("MessageBox"));
                // Rotating a page changes the document, so the close asks about saving; Cancel
                // keeps the view open with its two hits.
                view.GetPDFDoc().GetPage(1).SetRotation(pdftron.PDF.Page.Rotate.e_90);
                answer("Cancel");
                view.Close();
                Assert.Equal(2, list.Items.Count);
                answer("Yes");
                // Yes leads to a save dialog given a path that cannot be written; the error box is
                // closed, and the view must stay open with its hits.
                Ui.PickFile("/proc/unwritable.pdf");
                using (Ui.WhenShown<Form>(box => box.Close(), box => box.Text == "Error during the Save"))
                    view.Close();
                Assert.True(view.Visible && list.Items.Count == 2);

                // No discards the change, so the view closes and the pane's list empties.
                answer("No");
                view.Close();
                Assert.Empty(list.Items);
            });
        }

        [Fact]
        public void AttachmentIsKeptAfterSaveAndReopenSavedOutAndRemoved()
        {
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".bin");
            byte[] bytes = new byte[3000];
            // Seed 1 makes the 3000 bytes the same on each run; they are compared byte for byte
            // after the export.
            new Random(1).NextBytes(bytes);
            File.WriteAllBytes(file, bytes);
            string saved = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".pdf");

            Ui.Run(main =>
            {
                FrmPDFView opened = Ui.Open(main, TestApp.CopyOfSample());
                FrmPaneAttachments pane = (FrmPaneAttachments)Ui.Get<object>(main, "frmPaneAttachments");
                ListView list = (ListView)Ui.Get<object>(pane, "LstAttachments");
                Ui.Call(pane, "AddFile", file);
                // Saved to a new file and reopened, so the listed attachment must come from that
                // file.
                main.GetCurrentView().Save(saved);

                Ui.Call(main, "OpenPdfFile", saved);
                Assert.Equal(saved, main.GetCurrentView().FilePath);
                // Single throws unless exactly one attachment is listed; the size column gives the
                // byte count, 3000.
                ListViewItem item = list.Items.Cast<ListViewItem>().Single();
                Assert.Equal(Path.GetFileName(file), item.Text);
                Assert.Equal("3000", item.SubItems[1].Text);

                string copy = file + ".out";
                ((pdftron.PDF.FileSpec)item.Tag).Export(copy);
                Assert.Equal(bytes, File.ReadAllBytes(copy));

                item.Selected = true;
                Ui.Call(pane, "BtnRemove_Click", null, EventArgs.Empty);
                Assert.Empty(list.Items);
                opened.Close();
            });
        }
    }
}
