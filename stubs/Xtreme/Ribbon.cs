// Stands in for the ribbon of the XtremeCommandBars ActiveX type library: a File (system) menu
// button and quick-access buttons in a row, under it a TabControl with one page per ribbon tab and
// one GroupBox per group, holding one Windows Forms control per command.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using AxXtremeCommandBars;

namespace XtremeCommandBars
{
    public class RibbonBar : CommandBar
    {
        internal readonly RibbonView View;
        internal readonly List<RibbonTab> Tabs = new List<RibbonTab>();
        readonly CommandBarControls quickAccess;

        internal RibbonBar(AxCommandBars owner, string title) : base(owner, title)
        {
            View = new RibbonView();
            quickAccess = new CommandBarControls(this, QuickAccessAdded);
        }

        public CommandBarControls QuickAccessControls { get { return quickAccess; } }

        /// <summary>
        /// Both methods have empty bodies in this stub: the flags are dropped and the form frame
        /// keeps its standard look. In the library, these calls set how the bar docks and let the
        /// ribbon draw into the window frame.
        /// </summary>
        public void EnableDocking(XTPToolBarFlags flags) { }
        public void EnableFrameTheme() { }

        public CommandBarPopup AddSystemButton()
        {
            CommandBarPopup popup = (CommandBarPopup)CommandBarControl.Create(Owner, XTPControlType.xtpControlSplitButtonPopup, 0, "File");
            popup.Parent = this;
            Button b = new Button { Text = "File \u25BE", AutoSize = true };
            b.Click += delegate { popup.OpenBelow(b); };
            popup.Widget = b;
            View.TopRow.Controls.Add(b);
            return popup;
        }

        public RibbonTab InsertTab(int index, string caption)
        {
            RibbonTab tab = new RibbonTab(this, caption);
            Tabs.Insert(index, tab);
            View.Tabs.TabPages.Insert(index, tab.Page);
            return tab;
        }

        /// <summary>The first control with this id in the ribbon's groups.</summary>
        public CommandBarControl FindControl(object type, int id, object visible, object recursive)
        {
            foreach (CommandBarControl c in AllControls())
                if (c.Id == id)
                    return c;
            return null;
        }

        /// <summary>The controls the update pass visits: every group's, then the quick-access row.</summary>
        internal IEnumerable<CommandBarControl> AllControls()
        {
            foreach (RibbonTab tab in Tabs)
                foreach (RibbonGroup g in tab.Groups.List)
                    foreach (CommandBarControl c in g.Controls)
                        yield return c;
            foreach (CommandBarControl c in quickAccess.List)
                yield return c;
        }

        void QuickAccessAdded(CommandBarControl c)
        {
            Button b = new Button { Text = c.Caption, Image = c.Owner.Icons.Get(c.Id), AutoSize = true };
            b.TextImageRelation = TextImageRelation.ImageBeforeText;
            if (b.Image != null)
                b.Image = new Bitmap(b.Image, 16, 16);
            b.Click += delegate { c.RaiseExecute(); };
            c.Widget = b;
            View.TopRow.Controls.Add(b);
        }
    }

    public class RibbonTab
    {
        internal readonly TabPage Page;
        readonly RibbonGroups groups;

        internal RibbonTab(RibbonBar bar, string caption)
        {
            Page = new TabPage(caption) { AutoScroll = true };
            groups = new RibbonGroups(bar, this);
        }

        public int Id { get; set; }
        public RibbonGroups Groups { get { return groups; } }

        /// <summary>Places the visible groups left to right.</summary>
        internal void Layout()
        {
            int x = 2;
            foreach (RibbonGroup g in groups.List)
            {
                if (!g.Visible)
                    continue;
                g.Box.Location = new Point(x + Page.AutoScrollPosition.X, 2);
                x += g.Box.Width + 2;
            }
        }
    }

    public class RibbonGroups
    {
        internal readonly List<RibbonGroup> List = new List<RibbonGroup>();
        readonly RibbonBar bar;
        readonly RibbonTab tab;

        internal RibbonGroups(RibbonBar bar, RibbonTab tab)
        {
            this.bar = bar;
            this.tab = tab;
        }

        public RibbonGroup AddGroup(string caption, int id)
        {
            RibbonGroup g = new RibbonGroup(bar, tab, caption);
            List.Add(g);
            tab.Page.Controls.Add(g.Box);
            tab.Layout();
            return g;
        }
    }

    public interface IRibbonGroup
    {
        bool Visible { get; set; }
    }

    public class RibbonGroup : IRibbonGroup
    {
        internal readonly GroupBox Box;
        internal readonly List<CommandBarControl> Controls = new List<CommandBarControl>();
        readonly RibbonBar bar;
        readonly RibbonTab tab;
        bool visible = true;

        internal RibbonGroup(RibbonBar bar, RibbonTab tab, string caption)
        {
            this.bar = bar;
            this.tab = tab;
            Box = new GroupBox { Text = caption, Height = 86 };
            Layout();
        }

        public bool Visible
        {
            get { return visible; }
            set
            {
                if (visible == value)
                    return;
                visible = value;
                Box.Visible = value;
                tab.Layout();
            }
        }

        public CommandBarControl Add(XTPControlType type, int id, string caption, object before, bool temporary)
        {
            // The before and temporary arguments are ignored in this stub: each control is
            // appended after the group's other controls. In the library, a control is inserted
            // ahead of the one at position before.
            return AddControl(CommandBarControl.Create(bar.Owner, type, id, caption), before);
        }

        public CommandBarControl AddControl(CommandBarControl control, object before)
        {
            control.Parent = bar;
            Controls.Add(control);
            control.AttachWidget(this);
            Box.Controls.Add(control.Widget);
            Layout();
            return control;
        }

        /// <summary>
        /// Places the visible controls left to right, a gap before each that begins a group, and
        /// sizes the box to them.
        /// </summary>
        internal void Layout()
        {
            int x = 6;
            foreach (CommandBarControl c in Controls)
            {
                c.Widget.Visible = c.Visible;
                if (c.Separator != null)
                    c.Separator.Visible = c.Visible && c.BeginGroup && x > 6;
                if (!c.Visible)
                    continue;
                if (c.BeginGroup && x > 6)
                {
                    if (c.Separator == null)
                    {
                        c.Separator = new Panel { BackColor = SystemColors.ControlDark, Size = new Size(1, 60) };
                        Box.Controls.Add(c.Separator);
                    }
                    c.Separator.Location = new Point(x + 3, 17);
                    x += 8;
                }
                if (c.Width > 0)
                    c.Widget.Width = c.Width;
                c.Widget.Location = new Point(x, c.Widget.Height >= 60 ? 16 : 20);
                x += c.Widget.Width + 2;
            }
            Box.Width = Math.Max(x + 4, TextRenderer.MeasureText(Box.Text, Box.Font).Width + 16);
            tab.Layout();
        }
    }

    /// <summary>The ribbon across the top of the form.</summary>
    internal class RibbonView : Panel, IDockRank
    {
        internal readonly FlowLayoutPanel TopRow = new FlowLayoutPanel();
        internal readonly TabControl Tabs = new TabControl();
        internal readonly ToolTip ToolTip = new ToolTip();

        internal RibbonView()
        {
            Dock = DockStyle.Top;
            Height = 164;
            TopRow.Dock = DockStyle.Top;
            TopRow.Height = 30;
            TopRow.WrapContents = false;
            Tabs.Dock = DockStyle.Fill;
            Controls.Add(Tabs);
            Controls.Add(TopRow);
        }

        public int DockRank { get { return 4; } }
    }

    /// <summary>
    /// Controls the stand-in docks on the form. The higher the rank, the further out it docks;
    /// the MDI area takes what is left.
    /// </summary>
    internal interface IDockRank
    {
        int DockRank { get; }
    }

    internal static class DockOrder
    {
        internal static void Arrange(Control form)
        {
            List<Control> docked = new List<Control>();
            foreach (Control c in form.Controls)
                if (c is IDockRank)
                    docked.Add(c);
            docked.Sort((a, b) => ((IDockRank)a).DockRank.CompareTo(((IDockRank)b).DockRank));
            foreach (Control c in docked)
                c.SendToBack();
        }
    }
}
