// Stands in for the status bar and the MDI tab workspace of the XtremeCommandBars ActiveX type
// library: a panel along the bottom of the form hosting controls by window handle, and a tab
// strip with one tab per shown MDI child.
using System;
using System.Windows.Forms;

namespace XtremeCommandBars
{
    public class StatusBar
    {
        internal readonly StatusBarView View = new StatusBarView();

        public bool Visible
        {
            get { return View.Visible; }
            set { View.Visible = value; }
        }

        public int MinHeight
        {
            get { return View.Height; }
            set { View.Height = value; }
        }

        public StatusBarPane AddPane(int id)
        {
            return new StatusBarPane(View);
        }
    }

    internal class StatusBarView : Panel, IDockRank
    {
        internal StatusBarView()
        {
            Dock = DockStyle.Bottom;
            Height = 24;
            Visible = false;
        }

        public int DockRank { get { return 3; } }
    }

    /// <summary>A pane of the status bar; Handle names the control it hosts.</summary>
    public class StatusBarPane
    {
        readonly StatusBarView bar;
        Control hosted;
        int handle;
        XTPStatusPaneStyle style;

        internal StatusBarPane(StatusBarView bar)
        {
            this.bar = bar;
        }

        public int Handle
        {
            get { return handle; }
            set
            {
                handle = value;
                hosted = Control.FromHandle(new IntPtr(value));
                hosted.Dock = DockStyle.Left;
                bar.Controls.Add(hosted);
                hosted.Visible = true;
                hosted.SendToBack();
            }
        }

        /// <summary>SBPS_STRETCH makes the pane fill the width the other panes leave.</summary>
        public XTPStatusPaneStyle Style
        {
            get { return style; }
            set
            {
                style = value;
                if (hosted != null)
                    hosted.Dock = (value & XTPStatusPaneStyle.SBPS_STRETCH) != 0 ? DockStyle.Fill : DockStyle.Left;
            }
        }
    }

    /// <summary>A tab strip over the MDI area: one tab per shown MDI child; choosing a tab activates it.</summary>
    public class TabWorkspace
    {
        internal readonly WorkspaceTabs View = new WorkspaceTabs();
        readonly Form form;
        bool syncing;

        internal TabWorkspace(Form form, MdiClient client)
        {
            this.form = form;
            form.MdiChildActivate += delegate { Sync(); };
            client.ControlAdded += delegate { Sync(); };
            client.ControlRemoved += delegate { Sync(); };
            View.SelectedIndexChanged += delegate
            {
                if (!syncing && View.SelectedTab != null)
                    ((Form)View.SelectedTab.Tag).Activate();
            };
            Sync();
        }

        public XTPWorkspaceButtons Flags { get; set; }

        void Sync()
        {
            syncing = true;
            Form[] children = Array.FindAll(form.MdiChildren, child => child.Visible);
            while (View.TabPages.Count > children.Length)
                View.TabPages.RemoveAt(View.TabPages.Count - 1);
            for (int i = 0; i < children.Length; i++)
            {
                if (i == View.TabPages.Count)
                    View.TabPages.Add(new TabPage());
                TabPage page = View.TabPages[i];
                if (page.Tag != children[i])
                {
                    Form child = children[i];
                    page.Tag = child;
                    child.TextChanged -= ChildTextChanged;
                    child.TextChanged += ChildTextChanged;
                }
                page.Text = children[i].Text;
                if (children[i] == form.ActiveMdiChild)
                    View.SelectedTab = page;
            }
            View.Visible = children.Length > 0;
            syncing = false;
        }

        void ChildTextChanged(object sender, EventArgs e)
        {
            Sync();
        }
    }

    internal class WorkspaceTabs : TabControl, IDockRank
    {
        internal WorkspaceTabs()
        {
            Dock = DockStyle.Top;
            Height = 24;
            Visible = false;
        }

        public int DockRank { get { return 2; } }
    }
}
