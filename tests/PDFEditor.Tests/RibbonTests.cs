/*
 * Checks the main window's ribbon, panes, popups and document tabs through the one FrmMain that
 * Ui.Run keeps alive. Each test calls Start, which closes open documents and both docking panes
 * and can open a scratch copy of the sample, so every test begins from the same state in the
 * reused window. Work runs in Window.Do batches on the UI thread, with a pause after each so the
 * ribbon's update pass runs before the next batch reads enabled or checked state. Keystrokes reach
 * the real window through the external xdotool program, followed by another pause. For that
 * reason, popups and edits are opened in one batch and read back in the next.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace PDFEditor.Tests
{
    /// <summary>
    /// The main window as a user meets it: the ribbon, its key bindings and update pass, the
    /// status-bar panel, the popups, the document tabs and the panes. Keys are typed into the window
    /// through xdotool.
    /// </summary>
    [Collection("UI")]
    public class RibbonTests
    {
        const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        /// <summary>
        /// The shared main window, in the UI thread's message loop (menus take keys only there).
        /// </summary>
        sealed class Window
        {
            /// <summary>
            /// Set by each Do; Keys reads its handle, so Keys needs a Do before it, which Start
            /// provides.
            /// </summary>
            public FrmMain Main;

            /// <summary>Runs body in the window's thread, then lets the update pass run.</summary>
            public void Do(Action<FrmMain> body)
            {
                Ui.Run(m =>
                {
                    Main = m;
                    body(m);
                });
                // The pause comes after Invoke has returned, off the UI thread, leaving the UI
                // message loop free to process queued update and paint messages.
                Thread.Sleep(300);
            }

            /// <summary>Types keys ("ctrl+f", "Down Return") into the window, the pointer out of the way.</summary>
            public void Keys(string keys)
            {
                // The window handle is passed to xdotool as a number after --window, so the keys
                // are addressed to this window.
                ProcessStartInfo psi = new ProcessStartInfo("xdotool", "mousemove 1279 1023 key --window " + Main.Handle.ToInt64() + " " + keys);
                psi.UseShellExecute = false;
                // Standard error is redirected to keep xdotool's messages out of the test output;
                // its exit code is not checked.
                psi.RedirectStandardError = true;
                Process.Start(psi).WaitForExit();
                Thread.Sleep(300);
            }
        }

        /// <summary>
        /// One Window serves the whole class, matching the single FrmMain that Ui keeps across
        /// tests.
        /// </summary>
        static readonly Window window = new Window();

        /// <summary>
        /// The window with its (unmodified) documents closed and both panes closed, then path
        /// opened if given.
        /// </summary>
        static Window Start(string path = null)
        {
            window.Do(main =>
            {
                // CloseAll answers No to any save prompt, so changes left by an earlier test are
                // discarded instead of blocking.
                Ui.CloseAll(main);
                AxXtremeDockingPane.AxDockingPane panes = (AxXtremeDockingPane.AxDockingPane)Ui.Get<object>(main, "MDIDockingPaneManager");
                panes.get_Panes(1).Close();
                panes.get_Panes(2).Close();
                // Opening happens in the same batch as the reset, so the new document is the only
                // one and is the active view.
                if (path != null)
                    Open(main, path);
            });
            return window;
        }

        static void Open(FrmMain main, string path)
        {
            typeof(FrmMain).GetMethod("OpenPdfFile", Private).Invoke(main, new object[] { path });
        }

        static T Find<T>(Control parent, Func<T, bool> match) where T : Control
        {
            // Depth-first in each parent's Controls order: a control is tested before its
            // children, and the first match found anywhere wins; the result is null when nothing
            // matches.
            foreach (Control c in parent.Controls)
            {
                if (c is T && match((T)c))
                    return (T)c;
                T inner = Find(c, match);
                if (inner != null)
                    return inner;
            }
            return null;
        }

        static TabControl Ribbon(FrmMain main)
        {
            // The ribbon is taken to be the first TabControl with exactly six pages; the document
            // tab strip has one page per open document, so with six documents open it could match
            // first.
            return Find<TabControl>(main, t => t.TabPages.Count == 6);
        }

        /// <summary>The button captioned text in the ribbon group captioned group, its tab shown first.</summary>
        static Button Button(FrmMain main, string group, string text)
        {
            TabControl tabs = Ribbon(main);
            foreach (TabPage page in tabs.TabPages)
            {
                // Tabs are searched in order, and the search stops at the first page that holds
                // the group. That tab is selected before returning, and the result is null if the
                // group lacks the button; later tabs are not tried.
                GroupBox box = Find<GroupBox>(page, g => g.Text == group);
                if (box == null)
                    continue;
                tabs.SelectedTab = page;
                return Find<Button>(box, b => b.Text == text);
            }
            return null;
        }


        static XtremeCommandBars.CommandBarControl Command(FrmMain main, int id)
        {
            // Looks the command up by id alone across the active ribbon bar, for its Checked
            // state.
            return ((XtremeCommandBars.RibbonBar)main.GetCommandBars().ActiveMenuBar).FindControl(null, id, null, null);
        }

        [Fact]
        public void TheRibbonShowsItsTabsGroupsFileMenuAndQuickAccessAndTheFindPanelFillsTheStatusBar()
        {
            Window w = Start();
            w.Do(main =>
            {
                TabControl tabs = Ribbon(main);
                Assert.Equal(new[] { "View", "Convert", "Edit", "Review", "Options", "Help" }, tabs.TabPages.Cast<TabPage>().Select(p => p.Text));
                // Group captions of the first tab, in layout order.
                Assert.Equal(new[] { "File", "Save", "Print", "Search", "Zoom", "Document View", "Page View", "Rotate", "Registration" },
                    tabs.TabPages[0].Controls.OfType<GroupBox>().Select(g => g.Text));
                Assert.Equal(new[] { "New", "Open", "Close", "EMail" },
                    tabs.TabPages[0].Controls.OfType<GroupBox>().First().Controls.OfType<Button>().Select(b => b.Text));
                // The quick-access row is the single FlowLayoutPanel beside the ribbon tabs; its
                // first button opens the file menu, and the rest carry mnemonic ampersands.
                Assert.Equal(new[] { "File \u25BE", "&New", "&Open", "&Save", "&Print" },
                    tabs.Parent.Controls.OfType<FlowLayoutPanel>().Single().Controls.OfType<Button>().Select(b => b.Text));

                Panel find = (Panel)Ui.Get<object>(main, "PnlFind");
                Assert.True(find.Visible);
                // The find panel must span the client width, and its container must end at the
                // client's bottom edge.
                Assert.Equal(main.ClientSize.Width, find.Width);
                Assert.Equal(main.ClientSize.Height, find.Parent.Bottom);
            });
        }

        [Fact]
        public void WithoutADocumentOnlyTheCommandsThatNeedNoneStayEnabledAndModesShowChecked()
        {
            Window w = Start();
            w.Do(main =>
            {
                // Read before any document is open: document commands are disabled while import,
                // About and registration stay available.
                Assert.False(Button(main, "File", "Close").Enabled);
                Assert.False(Button(main, "Search", "Find").Enabled);
                Assert.True(Button(main, "Import", "DOC To PDF").Enabled);
                Assert.True(Button(main, "Product", "About").Enabled);
                Assert.True(Button(main, "Registration", "Register Classic PDF").Enabled);
                // Opened last in the batch, so the update pass during the pause enables the
                // document commands that the next batch reads.
                Open(main, TestApp.CopyOfSample());
            });
            w.Do(main =>
            {
                Assert.NotNull(main.GetCurrentView());
                Assert.True(Button(main, "File", "Close").Enabled);
                // Facing is clicked here and its effect read in the next batch, after the update
                // pass; by then 1020 must be checked and 1018 not.
                Button(main, "Document View", "Facing").PerformClick();
            });
            w.Do(main =>
            {
                Assert.True(Command(main, 1020).Checked);
                Assert.False(Command(main, 1018).Checked);
            });
        }

        [Fact]
        public void ShortcutKeysRunTheirCommands()
        {
            Window w = Start(TestApp.CopyOfSample());
            // The same shortcut shows the Search pane and then hides it again.
            w.Keys("ctrl+f");
            w.Do(main => Assert.True(main.SearchPane.Visible));
            w.Keys("ctrl+f");
            w.Do(main => Assert.False(main.SearchPane.Visible));
        }

        [Fact]
        public void FindAndAttachmentsShowAndHideTheirPanesDockedRightAndBottom()
        {
            Window w = Start(TestApp.CopyOfSample());
            w.Do(main =>
            {
                Button(main, "Search", "Find").PerformClick();
                Assert.True(main.SearchPane.Visible);
                // Two levels up from the pane form is the container whose Dock side shows where
                // the pane sits.
                Assert.Equal(DockStyle.Right, main.SearchPane.Parent.Parent.Dock);
                Button(main, "Attach", "Attachments").PerformClick();
                Form attachments = (Form)Ui.Get<object>(main, "frmPaneAttachments");
                Assert.True(attachments.Visible);
                Assert.Equal(DockStyle.Bottom, attachments.Parent.Parent.Dock);
                Button(main, "Search", "Find").PerformClick();
                Assert.False(main.SearchPane.Visible);
            });
        }

        [Fact]
        public void GoToPageShowsThePageBoxAndEnterInItGoesToThePageTyped()
        {
            Window w = Start(TestApp.CopyOfSample());
            TextBox box = null;
            w.Do(main =>
            {
                Button go = Button(main, "Navigation", "Go To Page");
                // The page box is the first TextBox in the Go To Page button's own group, hidden
                // until the button is clicked.
                box = Find<TextBox>(go.Parent, t => true);
                Assert.False(box.Visible);
                go.PerformClick();
                Assert.True(box.Visible);
                box.Text = "3";
                // Focus lets the Return typed through xdotool land in the box; its handler goes to
                // page 3 and rewrites the text as current of total, 3 of 3.
                box.Focus();
            });
            w.Keys("Return");
            w.Do(main =>
            {
                Assert.Equal(3, main.GetCurrentView().GetCurrentPage());
                Assert.Equal("3 of 3", box.Text);
            });
        }

        [Fact]
        public void TextToolsShowTheFontGroupWhoseSizeBoldAndColourReachTheView()
        {
            Window w = Start(TestApp.CopyOfSample());
            GroupBox font = null;
            w.Do(main =>
            {
                Button(main, "Text", "Insert").PerformClick();
                // Insert switches the contextual groups: Font appears and Clipboard hides, and
                // Select in the last batch reverses this.
                font = Find<GroupBox>(main, g => g.Text == "&Font");
                Assert.True(font.Visible);
                Assert.False(Find<GroupBox>(main, g => g.Text == "&Clipboard").Visible);
                // The size box is the last ComboBox in the Font group; 24 is committed by the
                // Return sent after this batch, and the view's TextFontSize must then read 24.
                ComboBox size = font.Controls.OfType<ComboBox>().Last();
                size.Text = "24";
                size.Focus();
            });
            w.Keys("Return");
            w.Do(main =>
            {
                Assert.Equal(24, ((MyPDFView)Ui.Get<object>(main.GetCurrentView(), "_pdfview")).TextFontSize);
                // The first Font button must turn bold on, seen both in the view and in command
                // 3024's checked state after the update pass.
                font.Controls.OfType<Button>().First().PerformClick();
            });
            w.Do(main =>
            {
                Assert.True(main.GetCurrentView().GetTextBold());
                Assert.True(Command(main, 3024).Checked);
                // The last Font button opens a colour popup; four Down presses and Return pick the
                // entry the test expects to be red.
                font.Controls.OfType<Button>().Last().PerformClick();
            });
            w.Keys("Down Down Down Down Return");
            w.Do(main =>
            {
                Assert.Equal(System.Drawing.Color.Red.ToArgb(), main.GetCurrentView().GetTextColor().ToArgb());
                Button(main, "Text", "Select").PerformClick();
                Assert.False(font.Visible);
                Assert.True(Find<GroupBox>(main, g => g.Text == "&Clipboard").Visible);
            });
        }

        [Fact]
        public void TheZoomLabelPopupZoomsAndTheSliderZoomsAndFollowsTheZoom()
        {
            Window w = Start(TestApp.CopyOfSample());
            XComponent.SliderBar.MACTrackBar slider = null;
            w.Do(main =>
            {
                slider = (XComponent.SliderBar.MACTrackBar)Ui.Get<object>(main, "TBarZoom");
                // The slider starts at 20. Choosing the second entry down in the zoom label's
                // popup sets zoom 2 and moves the slider to 46; setting the slider to 60 gives
                // zoom 2.5 and the label 250%.
                Assert.Equal(20, slider.Value);
                typeof(FrmMain).GetMethod("LblZoom_Click", Private).Invoke(main, new object[] { null, EventArgs.Empty });
            });
            w.Keys("Down Down Return");
            w.Do(main =>
            {
                Assert.Equal(2, main.GetCurrentView().GetZoom());
                Assert.Equal(46, slider.Value);
                slider.Value = 60;
                Assert.Equal(2.5, main.GetCurrentView().GetZoom());
                Assert.Equal("250%", ((Label)Ui.Get<object>(main, "LblZoom")).Text);
            });
        }

        [Fact]
        public void OpenDocumentsShowAsTabsAndChoosingATabActivatesItsDocument()
        {
            Window w = Start(TestApp.CopyOfSample());
            w.Do(main =>
            {
                Open(main, TestApp.CopyOfSample());
                // A path that does not exist must add no tab: two opened samples give exactly two
                // pages, matching the visible MDI children in order.
                Open(main, "/no/such/file.pdf");
                TabControl tabs = Find<TabControl>(main, t => t.TabPages.Count == 2);
                Assert.True(tabs.Visible);
                Assert.Equal(main.MdiChildren.Where(f => f.Visible).Select(f => f.Text), tabs.TabPages.Cast<TabPage>().Select(p => p.Text));
                // Selecting tab 0 must activate the first MDI child; command 1004 then leaves the
                // status-bar page box at 1 of 3.
                tabs.SelectedIndex = 0;
                Assert.Same(main.MdiChildren[0], main.ActiveMdiChild);
                Ui.Execute(main, 1004);
                Assert.Equal("1 of 3", Ui.Get<TextBox>(main, "TxtSBPageNumber").Text);
            });
        }

        [Fact]
        public void TheViewsRightClickMenuOffersCopyAll()
        {
            Window w = Start(TestApp.CopyOfSample());
            w.Do(main =>
            {
                // Cleared first, so text left on the clipboard cannot satisfy the final check.
                Clipboard.Clear();
                object view = Ui.Get<object>(main.GetCurrentView(), "_pdfview");
                // OnMouseUp is private on MyPDFView and is called with a right-button release at
                // (100,100) to raise the context menu; Down and Return in the next step choose
                // Copy All, which must put the page text on the clipboard.
                typeof(MyPDFView).GetMethod("OnMouseUp", Private).Invoke(view, new object[] { new MouseEventArgs(MouseButtons.Right, 1, 100, 100, 0) });
            });
            w.Keys("Down Return");
            w.Do(main => Assert.Contains("Page one", Clipboard.GetText()));
        }
    }
}
