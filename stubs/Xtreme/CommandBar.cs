// Stands in for the XtremeCommandBars ActiveX type library (command bars, their controls and
// popups) on plain Windows Forms: only the members the editor calls.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using AxXtremeCommandBars;

namespace XtremeCommandBars
{
    public enum XTPControlType { xtpControlButton, xtpControlEdit, xtpControlComboBox, xtpControlGallery, xtpControlSplitButtonPopup, xtpControlLabel }
    public enum XTPBarPosition { xtpBarPopup, xtpBarComboBoxDropDown }
    public enum XTPImageState { xtpImageNormal }
    public enum XTPToolTipStyle { xtpToolTipOffice2007 }
    public enum XTPToolTipIcon { xtpToolTipIconNone }
    public enum XTPToolBarFlags { xtpFlagStretched }
    public enum XTPCommandBarEditStyle { xtpCommandBarEditStyleDelayed }
    public enum XTPButtonStyle { xtpButtonIcon }
    [Flags]
    public enum XTPStatusPaneStyle { SBPS_NOBORDERS = 1, SBPS_STRETCH = 2 }
    public enum XTPWorkspaceButtons { xtpWorkspaceShowCloseSelectedTab }

    public interface CommandBarsGlobalSettings
    {
        string Office2007Images { get; set; }
    }

    public class CommandBarsGlobalSettingsClass : CommandBarsGlobalSettings
    {
        /// <summary>
        /// Only stored here; the control loads its Office 2007 theme images from this setting.
        /// </summary>
        public string Office2007Images { get; set; }
    }

    /// <summary>
    /// A bar of controls. Popup bars show as a context menu; the ribbon is a RibbonBar.
    /// </summary>
    public class CommandBar
    {
        internal AxCommandBars Owner;
        internal XTPBarPosition Position;
        string title;
        CommandBarControls controls;

        internal CommandBar(AxCommandBars owner, string title)
        {
            Owner = owner;
            this.title = title;
            controls = new CommandBarControls(this);
        }

        public string Title { get { return title; } }
        public CommandBarControls Controls { get { return controls; } }

        public void SetPopupToolBar(bool popupToolBar) { }

        /// <summary>Shows the bar as a context menu at the screen point (x, y).</summary>
        public void ShowPopup(object flags, int x, int y)
        {
            // The flags argument is ignored here and the menu always opens at (x, y), while the
            // control reads flags as alignment and tracking options for the popup.
            BuildMenu().Show(new Point(x, y));
        }

        internal ContextMenuStrip BuildMenu()
        {
            ContextMenuStrip menu = new ContextMenuStrip();
            foreach (CommandBarControl c in controls.List)
            {
                Owner.RaiseUpdate(c);
                c.AddMenuItems(menu.Items);
            }
            return menu;
        }
    }

    public class CommandBarControls
    {
        internal readonly List<CommandBarControl> List = new List<CommandBarControl>();
        readonly CommandBar bar;
        readonly Action<CommandBarControl> added;

        internal CommandBarControls(CommandBar bar, Action<CommandBarControl> added = null)
        {
            this.bar = bar;
            this.added = added;
        }

        /// <summary>
        /// before and temporary are ignored, here and in AddControl, so each control is appended at
        /// the end of List, where the control library inserts it ahead of the position before
        /// gives.
        /// </summary>
        public CommandBarControl Add(XTPControlType type, int id, string caption, object before, bool temporary)
        {
            return AddControl(CommandBarControl.Create(bar.Owner, type, id, caption), before);
        }

        public CommandBarControl AddControl(CommandBarControl control, object before)
        {
            control.Parent = bar;
            List.Add(control);
            if (added != null)
                added(control);
            return control;
        }
    }

    /// <summary>
    /// One command. In a ribbon group or the quick-access row it is one Windows Forms control
    /// (Widget); in a popup it becomes a menu item each time the popup opens.
    /// </summary>
    public class CommandBarControl
    {
        internal AxCommandBars Owner;
        internal XTPControlType Type;
        internal string Caption;
        internal Control Widget;
        /// <summary>The line before the control when it begins a group.</summary>
        internal Panel Separator;
        internal RibbonGroup Group;
        int id;
        bool enabled = true, isChecked, visible = true, beginGroup;
        int width;
        string descriptionText;

        internal static CommandBarControl Create(AxCommandBars owner, XTPControlType type, int id, string caption)
        {
            CommandBarControl c;
            switch (type)
            {
                case XTPControlType.xtpControlEdit: c = new CommandBarEdit(); break;
                case XTPControlType.xtpControlComboBox: c = new CommandBarComboBox(); break;
                case XTPControlType.xtpControlGallery: c = new CommandBarGallery(); break;
                case XTPControlType.xtpControlSplitButtonPopup: c = new CommandBarPopup(); break;
                default: c = new CommandBarControl(); break;
            }
            c.Init(owner, type, id, caption);
            return c;
        }

        internal void Init(AxCommandBars owner, XTPControlType type, int id, string caption)
        {
            Owner = owner;
            Type = type;
            this.id = id;
            Caption = caption;
            if (this is CommandBarPopup && ((CommandBarPopup)this).CommandBar == null)
                ((CommandBarPopup)this).CommandBar = new CommandBar(owner, caption);
        }

        public int Id { get { return id; } set { id = value; } }
        public CommandBar Parent { get; internal set; }
        public RibbonGroup RibbonGroup { get { return Group; } }
        /// <summary>
        /// Stored only: widgets here always put the image above the caption, whereas the control
        /// draws an xtpButtonIcon button with its icon alone.
        /// </summary>
        public XTPButtonStyle Style { get; set; }
        /// <summary>
        /// Setting IconId changes nothing here, since CreateWidget and AddMenuItems look images up
        /// by Id, while the control picks the icon by IconId.
        /// </summary>
        public int IconId { get; set; }
        /// <summary>
        /// Here only CommandBarPopupColor shows this text, as its button's tooltip; other widgets
        /// show DescriptionText instead, while the control uses TooltipText as the tooltip of any
        /// control.
        /// </summary>
        public string TooltipText { get; set; }

        public string DescriptionText
        {
            get { return descriptionText; }
            set
            {
                descriptionText = value;
                if (Widget != null)
                    Owner.Ribbon.View.ToolTip.SetToolTip(Widget, value);
            }
        }

        public bool Enabled
        {
            get { return enabled; }
            set
            {
                if (enabled == value)
                    return;
                enabled = value;
                if (Widget != null)
                    Widget.Enabled = value;
            }
        }

        public bool Checked
        {
            get { return isChecked; }
            set
            {
                if (isChecked == value)
                    return;
                isChecked = value;
                if (Widget != null)
                    ShowChecked();
            }
        }

        public bool Visible
        {
            get { return visible; }
            set
            {
                if (visible == value)
                    return;
                visible = value;
                Relayout();
            }
        }

        public bool BeginGroup
        {
            get { return beginGroup; }
            set { beginGroup = value; Relayout(); }
        }

        public int Width
        {
            get { return width; }
            set { width = value; Relayout(); }
        }

        void Relayout()
        {
            if (Group != null)
                Group.Layout();
        }

        internal virtual void Clicked(Control widget)
        {
            RaiseExecute();
        }

        internal void RaiseExecute()
        {
            Owner.RaiseExecute(this);
        }

        internal void ShowChecked()
        {
            if (Widget is Button)
                Widget.BackColor = isChecked ? Color.LightSteelBlue : SystemColors.Control;
        }

        /// <summary>The Windows Forms control that shows this command in a ribbon group.</summary>
        internal virtual Control CreateWidget()
        {
            if (Type == XTPControlType.xtpControlLabel)
                return new Label { Text = Caption, Size = new Size(width, 20) };
            Button b = new Button();
            b.Text = Caption;
            b.Image = Owner.Icons.Get(id);
            b.TextImageRelation = TextImageRelation.ImageAboveText;
            b.Click += delegate { Clicked(b); };
            int w = Math.Max(TextRenderer.MeasureText(Caption.Replace("&", ""), b.Font).Width + 12, 40);
            if (b.Image != null)
                w = Math.Max(w, b.Image.Width + 12);
            b.Size = new Size(width > 0 ? width : w, 62);
            return b;
        }

        internal virtual void AddMenuItems(ToolStripItemCollection items)
        {
            ToolStripMenuItem item = new ToolStripMenuItem(Caption, Owner.Icons.Get(id));
            item.Checked = isChecked;
            item.Enabled = enabled;
            item.Visible = visible;
            item.Click += delegate { RaiseExecute(); };
            items.Add(item);
        }

        internal void AttachWidget(RibbonGroup group)
        {
            Group = group;
            Widget = CreateWidget();
            Widget.Enabled = enabled;
            ShowChecked();
            if (descriptionText != null)
                Owner.Ribbon.View.ToolTip.SetToolTip(Widget, descriptionText);
        }
    }

    /// <summary>A button that opens its CommandBar as a menu below it.</summary>
    public class CommandBarPopup : CommandBarControl
    {
        public CommandBar CommandBar { get; set; }

        internal override Control CreateWidget()
        {
            Button b = (Button)base.CreateWidget();
            b.Text = Caption + " \u25BE";
            return b;
        }

        internal override void Clicked(Control widget)
        {
            OpenBelow(widget);
        }

        internal void OpenBelow(Control widget)
        {
            CommandBar.BuildMenu().Show(widget, new Point(0, widget.Height));
        }
    }

    /// <summary>An edit box: Enter raises Execute with the typed Text.</summary>
    public class CommandBarEdit : CommandBarControl
    {
        string text = "";

        public XTPCommandBarEditStyle EditStyle { get; set; }

        public string Text
        {
            get { return text; }
            set
            {
                text = value;
                if (Widget != null)
                    Widget.Text = value;
            }
        }

        internal override Control CreateWidget()
        {
            TextBox box = new TextBox();
            box.Width = Width > 0 ? Width : 90;
            box.Text = text;
            box.TextChanged += delegate { text = box.Text; };
            box.KeyDown += delegate(object sender, KeyEventArgs e)
            {
                if (e.KeyCode == Keys.Enter)
                {
                    e.SuppressKeyPress = true;
                    RaiseExecute();
                }
            };
            return box;
        }
    }

    /// <summary>
    /// An editable combo box listing its drop-down bar's gallery items; picking an item or Enter
    /// raises Execute with Text set.
    /// </summary>
    public class CommandBarComboBox : CommandBarControl
    {
        string text = "";
        CommandBar commandBar;

        /// <summary>
        /// Both are stored only: CreateWidget always makes an editable DropDown box with no
        /// auto-complete, whereas the control makes a drop-down list that cannot be typed in when
        /// DropDownListStyle is set.
        /// </summary>
        public bool DropDownListStyle { get; set; }
        public bool AutoComplete { get; set; }

        public string Text
        {
            get { return text; }
            set
            {
                text = value;
                if (Widget != null)
                    Widget.Text = value;
            }
        }

        public CommandBar CommandBar
        {
            get { return commandBar; }
            set
            {
                commandBar = value;
                FillList();
            }
        }

        void FillList()
        {
            ComboBox box = Widget as ComboBox;
            if (box == null || commandBar == null)
                return;
            box.Items.Clear();
            foreach (CommandBarControl c in commandBar.Controls.List)
            {
                CommandBarGallery gallery = c as CommandBarGallery;
                if (gallery != null && gallery.Items != null)
                    box.Items.AddRange(gallery.Items.Texts.ToArray());
            }
            box.Text = text;
        }

        internal override Control CreateWidget()
        {
            ComboBox box = new ComboBox();
            box.DropDownStyle = ComboBoxStyle.DropDown;
            box.Width = Width > 0 ? Width : 100;
            box.Text = text;
            box.TextChanged += delegate { text = box.Text; };
            box.SelectionChangeCommitted += delegate
            {
                if (box.SelectedItem == null)
                    return;
                text = box.SelectedItem.ToString();
                RaiseExecute();
            };
            box.KeyDown += delegate(object sender, KeyEventArgs e)
            {
                if (e.KeyCode == Keys.Enter)
                {
                    e.SuppressKeyPress = true;
                    RaiseExecute();
                }
            };
            Widget = box;
            FillList();
            return box;
        }
    }

    public class CommandBarGallery : CommandBarControl
    {
        /// <summary>
        /// Height here, and ItemWidth and ItemHeight of the items, are stored only: the gallery is
        /// never drawn as a grid and its item captions only fill a combo box's list.
        /// </summary>
        public int Height { get; set; }
        public CommandBarGalleryItems Items { get; set; }
    }

    public class CommandBarGalleryItems
    {
        internal readonly List<string> Texts = new List<string>();

        public int ItemWidth { get; set; }
        public int ItemHeight { get; set; }

        /// <summary>A heading in the gallery; it is not a choice, so the combo list leaves it out.</summary>
        public void AddLabel(string caption) { }

        public void AddItem(int id, string caption)
        {
            Texts.Add(caption);
        }
    }

    /// <summary>
    /// A colour button: it opens its CommandBar (here an Auto button and a palette) below it.
    /// Color is an OLE colour.
    /// </summary>
    public class CommandBarPopupColor : CommandBarPopup
    {
        uint color;

        public uint Color
        {
            get { return color; }
            set
            {
                color = value;
                if (Widget != null)
                    Widget.Invalidate();
            }
        }

        internal override Control CreateWidget()
        {
            Button b = new Button();
            b.Image = Owner.Icons.Get(Id);
            b.Text = b.Image == null ? "A" : "";
            b.Size = new Size(40, 62);
            b.Click += delegate { OpenBelow(b); };
            b.Paint += delegate(object sender, PaintEventArgs e)
            {
                using (SolidBrush brush = new SolidBrush(ColorTranslator.FromOle((int)color)))
                    e.Graphics.FillRectangle(brush, 8, b.Height - 12, b.Width - 16, 4);
            };
            if (TooltipText != null)
                Owner.Ribbon.View.ToolTip.SetToolTip(b, TooltipText);
            return b;
        }
    }

    /// <summary>
    /// The colours of a popup, one menu item each with its swatch; choosing one sets Color and
    /// raises Execute.
    /// </summary>
    public class CommandBarControlColorSelector : CommandBarControl
    {
        static readonly Color[] Colors = {
            System.Drawing.Color.Black, System.Drawing.Color.White, System.Drawing.Color.Red, System.Drawing.Color.Green,
            System.Drawing.Color.Blue, System.Drawing.Color.Yellow, System.Drawing.Color.Orange, System.Drawing.Color.Purple,
            System.Drawing.Color.Brown, System.Drawing.Color.Gray, System.Drawing.Color.Navy, System.Drawing.Color.Teal,
            System.Drawing.Color.Olive, System.Drawing.Color.Maroon, System.Drawing.Color.Silver, System.Drawing.Color.Magenta };

        public uint Color { get; set; }

        internal override void AddMenuItems(ToolStripItemCollection items)
        {
            foreach (Color swatch in Colors)
            {
                Color chosen = swatch;
                Bitmap image = new Bitmap(16, 16);
                using (Graphics g = Graphics.FromImage(image))
                {
                    g.Clear(chosen);
                    g.DrawRectangle(Pens.Gray, 0, 0, 15, 15);
                }
                ToolStripMenuItem item = new ToolStripMenuItem(chosen.Name, image);
                item.Click += delegate
                {
                    Color = (uint)ColorTranslator.ToOle(chosen);
                    RaiseExecute();
                };
                items.Add(item);
            }
        }
    }

    public class ToolTipContext
    {
        public XTPToolTipStyle Style { get; set; }
        public int MaxTipWidth { get; set; }
        /// <summary>
        /// These three are empty here, so tooltips are plain Windows Forms tooltips set from
        /// DescriptionText, whatever this context's style, margins or images say.
        /// </summary>
        public void ShowTitleAndDescription(bool show, XTPToolTipIcon icon) { }
        public void SetMargin(int left, int top, int right, int bottom) { }
        public void ShowImage(bool show, int imageBase) { }
    }

    public class CommandBarsOptions
    {
        public bool UseSharedImageList { get; set; }
        /// <summary>
        /// Empty here: menu icons keep the size of the loaded images.
        /// </summary>
        public void SetPopupIconSize(int cx, int cy) { }
    }

    public class CommandBarsPaintManager
    {
        /// <summary>
        /// Empty here, while the control's paint manager re-reads its colours and metrics.
        /// </summary>
        public void RefreshMetrics() { }
    }

    /// <summary>Images by command id, cut from strips.</summary>
    public class CommandBarsIcons
    {
        readonly Dictionary<int, Image> images = new Dictionary<int, Image>();

        /// <summary>
        /// Cuts the strip into square images (its height wide) given to the ids in order; 9000
        /// only fills a slot. The caller builds the path with backslashes.
        /// </summary>
        public void LoadBitmap(string path, int[] ids, XTPImageState state)
        {
            path = path.Replace('\\', '/');
            if (!System.IO.File.Exists(path))
                return;
            using (Bitmap strip = new Bitmap(path))
            {
                int size = strip.Height;
                for (int i = 0; i < ids.Length && (i + 1) * size <= strip.Width; i++)
                {
                    if (ids[i] != 9000)
                        images[ids[i]] = strip.Clone(new Rectangle(i * size, 0, size, size), strip.PixelFormat);
                }
            }
        }

        internal Image Get(int id)
        {
            Image image;
            images.TryGetValue(id, out image);
            return image;
        }
    }

    /// <summary>Shortcut keys of the form, raising Execute for their command id.</summary>
    public class CommandBarsKeyBindings : IMessageFilter
    {
        readonly AxCommandBars owner;
        readonly Dictionary<Keys, int> bindings = new Dictionary<Keys, int>();

        internal CommandBarsKeyBindings(AxCommandBars owner)
        {
            this.owner = owner;
        }

        public void AddShortcut(int id, string keys)
        {
            Keys k = Keys.None;
            foreach (string part in keys.Split('+'))
            {
                if (part == "Ctrl") k |= Keys.Control;
                else if (part == "Shift") k |= Keys.Shift;
                else k |= (Keys)Enum.Parse(typeof(Keys), part);
            }
            if (bindings.Count == 0)
                Application.AddMessageFilter(this);
            bindings[k] = id;
        }

        internal void Remove()
        {
            Application.RemoveMessageFilter(this);
        }

        /// <summary>Runs the command bound to the key when it went to a window of this form.</summary>
        bool IMessageFilter.PreFilterMessage(ref Message m)
        {
            const int WM_KEYDOWN = 0x100;
            int id;
            if (m.Msg != WM_KEYDOWN)
                return false;
            Control target = Control.FromChildHandle(m.HWnd);
            Keys keyData = (Keys)(int)m.WParam & Keys.KeyCode | Control.ModifierKeys;
            if (target == null || target.TopLevelControl != owner.TopLevelControl || !bindings.TryGetValue(keyData, out id))
                return false;
            owner.Ribbon.FindControl(null, id, null, null).RaiseExecute();
            return true;
        }
    }
}
