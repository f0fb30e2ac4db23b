// Stands in for the AxXtremeCommandBars wrapper of the command bars ActiveX control: the control
// FrmMain's designer places, which builds the ribbon, popups, status bar and MDI tab strip on the
// form with plain Windows Forms controls and raises Execute and UpdateEvent for its commands.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using XtremeCommandBars;

namespace AxXtremeCommandBars
{
    public class _DCommandBarsEvents_ExecuteEvent
    {
        public CommandBarControl control;

        public _DCommandBarsEvents_ExecuteEvent(CommandBarControl control)
        {
            this.control = control;
        }
    }

    public class _DCommandBarsEvents_UpdateEvent
    {
        public CommandBarControl control;

        public _DCommandBarsEvents_UpdateEvent(CommandBarControl control)
        {
            this.control = control;
        }
    }

    public class _DCommandBarsEvents_ResizeClientEvent
    {
    }

    public delegate void _DCommandBarsEvents_ExecuteEventHandler(object sender, _DCommandBarsEvents_ExecuteEvent e);
    public delegate void _DCommandBarsEvents_UpdateEventHandler(object sender, _DCommandBarsEvents_UpdateEvent e);
    public delegate void _DCommandBarsEvents_ResizeClientEventHandler(object sender, _DCommandBarsEvents_ResizeClientEvent e);

    public class AxCommandBars : Control, ISupportInitialize
    {
        internal RibbonBar Ribbon;
        readonly CommandBarsIcons icons = new CommandBarsIcons();
        readonly CommandBarsOptions options = new CommandBarsOptions();
        readonly CommandBarsPaintManager paintManager = new CommandBarsPaintManager();
        readonly ToolTipContext toolTipContext = new ToolTipContext();
        readonly CommandBarsKeyBindings keyBindings;
        XtremeCommandBars.StatusBar statusBar;
        TabWorkspace workspace;
        MdiClient mdiClient;
        /// <summary>Raises UpdateEvent for every ribbon control while the program runs.</summary>
        readonly Timer updateTimer = new Timer { Interval = 100 };

        public event _DCommandBarsEvents_ExecuteEventHandler Execute;
        public event _DCommandBarsEvents_UpdateEventHandler UpdateEvent;
        public event EventHandler ResizeEvent;
        public event _DCommandBarsEvents_ResizeClientEventHandler ResizeClient;

        public AxCommandBars()
        {
            Visible = false;
            keyBindings = new CommandBarsKeyBindings(this);
            updateTimer.Tick += delegate { UpdateAll(); };
        }

        public AxHost.State OcxState { get; set; }
        /// <summary>
        /// Both are empty here, while AxHost's BeginInit and EndInit defer and then create the
        /// ActiveX control around designer initialization; OcxState is likewise only stored here,
        /// not applied to any control.
        /// </summary>
        public void BeginInit() { }
        public void EndInit() { }

        public CommandBar ActiveMenuBar { get { return Ribbon; } }
        public CommandBarsIcons Icons { get { return icons; } }
        public CommandBarsOptions Options { get { return options; } }
        public CommandBarsPaintManager PaintManager { get { return paintManager; } }
        public ToolTipContext ToolTipContext { get { return toolTipContext; } }
        public CommandBarsKeyBindings KeyBindings { get { return keyBindings; } }

        public void EnableOffice2007FrameHandle(int hwnd) { }
        public void RecalcLayout() { }
        public object GetDispatch() { return this; }

        public void SetMDIClient(int hwnd)
        {
            mdiClient = (MdiClient)Control.FromHandle(new IntPtr(hwnd));
        }

        public RibbonBar AddRibbonBar(string title)
        {
            Ribbon = new RibbonBar(this, title);
            Parent.Controls.Add(Ribbon.View);
            DockOrder.Arrange(Parent);
            updateTimer.Start();
            return Ribbon;
        }

        public XtremeCommandBars.StatusBar StatusBar
        {
            get
            {
                if (statusBar == null)
                {
                    statusBar = new XtremeCommandBars.StatusBar();
                    Parent.Controls.Add(statusBar.View);
                    DockOrder.Arrange(Parent);
                }
                return statusBar;
            }
        }

        /// <summary>
        /// The show argument is ignored: the first call builds and adds the workspace and later
        /// calls return it, even for false, where the control hides its tab workspace.
        /// </summary>
        public TabWorkspace ShowTabWorkspace(bool show)
        {
            if (workspace == null)
            {
                workspace = new TabWorkspace((Form)Parent, mdiClient);
                Parent.Controls.Add(workspace.View);
                DockOrder.Arrange(Parent);
            }
            return workspace;
        }

        public CommandBar Add(string title, XTPBarPosition position)
        {
            return new CommandBar(this, title) { Position = position };
        }

        public CommandBarGalleryItems CreateGalleryItems(int id)
        {
            return new CommandBarGalleryItems();
        }

        /// <summary>Makes the controls the callers name: "CXTPControlPopupColor", "CXTPControlColorSelector".</summary>
        public CommandBarControl CreateCommandBarControl(string className)
        {
            CommandBarControl c;
            // Only these two class names get their own types here and any other gives a plain
            // button, while the control builds the class the name gives.
            if (className == "CXTPControlPopupColor")
                c = new CommandBarPopupColor();
            else if (className == "CXTPControlColorSelector")
                c = new CommandBarControlColorSelector();
            else
                c = new CommandBarControl();
            c.Init(this, XTPControlType.xtpControlButton, 0, "");
            return c;
        }

        internal void RaiseExecute(CommandBarControl c)
        {
            if (Execute != null)
                Execute(this, new _DCommandBarsEvents_ExecuteEvent(c));
        }

        internal void RaiseUpdate(CommandBarControl c)
        {
            if (UpdateEvent != null)
                UpdateEvent(this, new _DCommandBarsEvents_UpdateEvent(c));
        }

        void UpdateAll()
        {
            foreach (CommandBarControl c in Ribbon.AllControls())
                RaiseUpdate(c);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                updateTimer.Dispose();
                keyBindings.Remove();
            }
            base.Dispose(disposing);
        }
    }
}
