// Stands in for the docking pane ActiveX control (AxXtremeDockingPane wrapper, XtremeDockingPane
// type library): panes docked on a side of the form, each with its title and a close button,
// showing the window the host attaches by handle.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using XtremeCommandBars;
using XtremeDockingPane;

namespace XtremeDockingPane
{
    public enum DockingDirection { xtpPaneDockLeft, xtpPaneDockRight, xtpPaneDockTop, xtpPaneDockBottom }
    public enum VisualTheme { ThemeOffice2007 }
    public enum XTPTabClientFrame { xtpTabFrameNone }

    public interface DockingPaneGlobalSettings
    {
        string Office2007Images { get; set; }
    }

    public class DockingPaneGlobalSettingsClass : DockingPaneGlobalSettings
    {
        public string Office2007Images { get; set; }
    }

    public class DockingPaneOptions
    {
        public bool ThemedFloatingFrames { get; set; }
        public bool LunaColors { get; set; }
        public bool ShowDockingContextStickers { get; set; }
        public bool AlphaDockingContext { get; set; }
        public bool ShowCaptionMaximizeButton { get; set; }
        public bool CloseGroupOnButtonClick { get; set; }
        public bool HideGroupOnButtonClick { get; set; }
    }

    public class DockingPanePaintManager
    {
        public bool OneNoteColors { get; set; }
        public XTPTabClientFrame ClientFrame { get; set; }
    }

    public class Pane
    {
        internal readonly PaneHost Host;
        bool closed;

        internal Pane(int id, int width, int height, DockingDirection direction)
        {
            Id = id;
            Host = new PaneHost(this);
            switch (direction)
            {
                case DockingDirection.xtpPaneDockLeft: Host.Dock = DockStyle.Left; break;
                case DockingDirection.xtpPaneDockRight: Host.Dock = DockStyle.Right; break;
                case DockingDirection.xtpPaneDockTop: Host.Dock = DockStyle.Top; break;
                default: Host.Dock = DockStyle.Bottom; break;
            }
            Host.Size = new Size(width, height);
        }

        public int Id { get; private set; }

        /// <summary>Window handle of the control shown inside the pane.</summary>
        public int Handle { get; set; }

        internal bool Attached;

        public string Title
        {
            get { return Host.Caption.Text; }
            set { Host.Caption.Text = value; }
        }

        public bool Closed { get { return closed; } }

        public void Close()
        {
            closed = true;
            Host.Visible = false;
        }

        internal void Open()
        {
            closed = false;
            Host.Visible = true;
        }
    }

    internal class PaneHost : Panel, IDockRank
    {
        internal readonly Label Caption = new Label();
        internal readonly Panel Content = new Panel();

        internal PaneHost(Pane pane)
        {
            Panel titleBar = new Panel { Dock = DockStyle.Top, Height = 22, BackColor = SystemColors.ActiveCaption };
            Caption.Dock = DockStyle.Fill;
            Caption.TextAlign = ContentAlignment.MiddleLeft;
            Caption.ForeColor = SystemColors.ActiveCaptionText;
            Button close = new Button { Text = "x", Dock = DockStyle.Right, Width = 22 };
            close.Click += delegate { pane.Close(); };
            titleBar.Controls.Add(Caption);
            titleBar.Controls.Add(close);
            Content.Dock = DockStyle.Fill;
            Controls.Add(Content);
            Controls.Add(titleBar);
            BorderStyle = BorderStyle.FixedSingle;
        }

        public int DockRank { get { return 1; } }
    }
}

namespace AxXtremeDockingPane
{
    public class _DDockingPaneEvents_AttachPaneEvent
    {
        public Pane item;

        public _DDockingPaneEvents_AttachPaneEvent(Pane item)
        {
            this.item = item;
        }
    }

    public class _DDockingPaneEvents_PanePopupMenuEvent
    {
    }

    public delegate void _DDockingPaneEvents_AttachPaneEventHandler(object sender, _DDockingPaneEvents_AttachPaneEvent e);
    public delegate void _DDockingPaneEvents_PanePopupMenuEventHandler(object sender, _DDockingPaneEvents_PanePopupMenuEvent e);

    public class AxDockingPane : Control, ISupportInitialize
    {
        readonly Dictionary<int, Pane> panes = new Dictionary<int, Pane>();
        readonly DockingPaneOptions options = new DockingPaneOptions();
        readonly DockingPanePaintManager tabPaintManager = new DockingPanePaintManager();
        readonly DockingPanePaintManager panelPaintManager = new DockingPanePaintManager();

        /// <summary>
        /// PanePopupMenu is never raised here, while the control raises it for a pane's context
        /// menu.
        /// </summary>
        public event _DDockingPaneEvents_AttachPaneEventHandler AttachPaneEvent;
        public event _DDockingPaneEvents_PanePopupMenuEventHandler PanePopupMenu;

        public AxDockingPane()
        {
            Visible = false;
        }

        public AxHost.State OcxState { get; set; }
        public void BeginInit() { }
        public void EndInit() { }

        public DockingPaneOptions Options { get { return options; } }
        public XtremeDockingPane.VisualTheme VisualTheme { get; set; }
        public DockingPanePaintManager TabPaintManager { get { return tabPaintManager; } }
        public DockingPanePaintManager PanelPaintManager { get { return panelPaintManager; } }

        /// <summary>
        /// Both do nothing here, while the control uses them to lay panes out around the MDI client
        /// and the command bars.
        /// </summary>
        public void SetMDIClient(int hwnd) { }
        public void SetCommandBars(object commandBars) { }

        /// <summary>Makes a pane docked on that side of the form and shows it.</summary>
        public Pane CreatePane(int id, int width, int height, DockingDirection direction, object neighbour)
        {
            // neighbour is ignored, so each pane docks on its own against that side of the form,
            // where the control docks it next to the given pane.
            Pane pane = new Pane(id, width, height, direction);
            panes[id] = pane;
            Parent.Controls.Add(pane.Host);
            DockOrder.Arrange(Parent);
            ShowPane(id);
            return pane;
        }

        public Pane get_Panes(int id)
        {
            return panes[id];
        }

        /// <summary>
        /// Shows the pane; the first time, AttachPaneEvent lets the host name the window to show
        /// inside it by its handle.
        /// </summary>
        public void ShowPane(int id)
        {
            Pane pane = panes[id];
            if (!pane.Attached)
            {
                pane.Attached = true;
                if (AttachPaneEvent != null)
                    AttachPaneEvent(this, new _DDockingPaneEvents_AttachPaneEvent(pane));
                if (pane.Handle != 0)
                {
                    Control c = Control.FromHandle(new IntPtr(pane.Handle));
                    Form f = c as Form;
                    if (f != null)
                    {
                        f.TopLevel = false;
                        f.FormBorderStyle = FormBorderStyle.None;
                    }
                    c.Dock = DockStyle.Fill;
                    pane.Host.Content.Controls.Add(c);
                    c.Visible = true;
                }
            }
            pane.Open();
        }
    }
}
