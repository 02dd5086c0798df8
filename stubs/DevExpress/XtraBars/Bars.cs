// Stands in for DevExpress.XtraBars: a BarManager that shows its bars as tool strips on its form, with clickable items and popup menus.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars
{
    public class BarManager : Component, ISupportInitialize
    {
        Control vrcForm;
        int vrcInit;
        internal readonly List<ToolStripDropDown> OpenMenus = new List<ToolStripDropDown>();

        public BarManager()
        {
            Bars = new Bars(this);
            Items = new BarManagerItems(this);
        }

        public BarManager(IContainer container) : this() { container?.Add(this); }

        public Bars Bars { get; }
        public BarManagerItems Items { get; }
        public Collection<BarDockControl> DockControls { get; } = new Collection<BarDockControl>();
        public object Images { get; set; }
        public int MaxItemId { get; set; }
        Bar vrcStatusBar;
        public Bar StatusBar
        {
            get => vrcStatusBar;
            set { var old = vrcStatusBar; vrcStatusBar = value; old?.Replace(); value?.Replace(); }
        }

        /// <summary>The bars show once the form has a handle (or on EndInit / ForceInitialize), when the designer has set them up.</summary>
        public Control Form
        {
            get => vrcForm;
            set
            {
                vrcForm = value;
                if (value == null) return;
                if (value.IsHandleCreated) Build();
                else value.HandleCreated += (s, e) => { if (s == vrcForm) Build(); };
            }
        }

        void ISupportInitialize.BeginInit() => vrcInit++;
        void ISupportInitialize.EndInit() { vrcInit--; Build(); }
        public void ForceInitialize() => Build();

        public void CloseMenus()
        {
            foreach (var m in OpenMenus.ToList()) m.Close();
            foreach (var bar in Bars) bar.CloseMenus();
        }

        /// <summary>Shows each bar as a tool strip in the form's dock control on the bar's side.</summary>
        internal void Build()
        {
            if (vrcInit > 0 || vrcForm == null) return;
            foreach (var bar in Bars) bar.Show();
        }

        internal BarDockControl DockControlFor(Bar bar)
        {
            // A bar with DockStyle None or Standalone is docked at the top here; in DevExpress a
            // None bar floats and a Standalone bar sits in its own standalone dock control.
            var side = bar.DockStyle == BarDockStyle.Bottom ? DockStyle.Bottom : bar.DockStyle == BarDockStyle.Left ? DockStyle.Left : bar.DockStyle == BarDockStyle.Right ? DockStyle.Right : DockStyle.Top;
            var dock = DockControls.FirstOrDefault(d => d.Dock == side);
            if (dock == null)
            {
                dock = new BarDockControl { Dock = side };
                DockControls.Add(dock);
                vrcForm.Controls.Add(dock);
            }
            return dock;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) foreach (var bar in Bars) bar.Hide();
            base.Dispose(disposing);
        }
    }

    public class Bars : Collection<Bar>
    {
        readonly BarManager vrcManager;
        internal Bars(BarManager manager) { vrcManager = manager; }

        /// <summary>The bar of that name, or null.</summary>
        public Bar this[string barName] => this.FirstOrDefault(b => b.BarName == barName);

        public void AddRange(Bar[] bars) { foreach (var b in bars) Add(b); }

        protected override void InsertItem(int index, Bar item)
        {
            base.InsertItem(index, item);
            item.Manager = vrcManager;
            vrcManager.Build();
        }
    }

    public class BarManagerItems : Collection<BarItem>
    {
        readonly BarManager vrcManager;
        internal BarManagerItems(BarManager manager) { vrcManager = manager; }
        public void AddRange(BarItem[] items) { foreach (var i in items) if (!Contains(i)) Add(i); }
        protected override void InsertItem(int index, BarItem item) { base.InsertItem(index, item); item.Manager = vrcManager; }
    }

    public class BarDockControl : Control
    {
        internal void UpdateSize()
        {
            var shown = Controls.Cast<Control>().Where(c => c.Visible).ToList();
            if (Dock == DockStyle.Left || Dock == DockStyle.Right) Width = shown.Sum(c => c.PreferredSize.Width);
            else Height = shown.Sum(c => c.PreferredSize.Height);
        }
    }

    #region Bars

    public class Bar : Component
    {
        ToolStrip vrcStrip;
        Bar vrcMerged, vrcMergedInto;
        bool vrcVisible = true;

        public Bar()
        {
            ItemLinks = new BarItemLinkCollection(Refresh);
            LinksPersistInfo = new LinksInfo(ItemLinks);
        }

        public BarManager Manager { get; set; }
        public string BarName { get; set; } = "";
        public string Text { get; set; } = "";
        /// <summary>
        /// DockCol and DockRow are stored but play no part in placing the bar; bars are stacked in
        /// the order they are shown, whereas DevExpress orders docked bars by row and column.
        /// </summary>
        public int DockCol { get; set; }
        public int DockRow { get; set; }
        BarDockStyle vrcDockStyle = BarDockStyle.Top;
        public BarDockStyle DockStyle { get => vrcDockStyle; set { vrcDockStyle = value; Replace(); } }
        /// <summary>
        /// Stored only; the user cannot drag or redock a bar here, so this value limits nothing,
        /// unlike DevExpress.
        /// </summary>
        public BarCanDockStyle CanDockStyle { get; set; } = BarCanDockStyle.All;
        public BarOptions OptionsBar { get; } = new BarOptions();
        public BarItemLinkCollection ItemLinks { get; }
        public LinksInfo LinksPersistInfo { get; }

        public bool Visible
        {
            get => vrcVisible;
            set
            {
                vrcVisible = value;
                if (vrcStrip == null) return;
                vrcStrip.Visible = value;
                (vrcStrip.Parent as BarDockControl)?.UpdateSize();
            }
        }

        /// <summary>Shows the other bar's links after this bar's own, until UnMerge.</summary>
        public void Merge(Bar bar)
        {
            UnMerge();
            vrcMerged = bar;
            bar.vrcMergedInto = this;
            Refresh();
        }

        public void UnMerge()
        {
            if (vrcMerged == null) return;
            vrcMerged.vrcMergedInto = null;
            vrcMerged = null;
            Refresh();
        }

        internal void Show()
        {
            if (vrcStrip == null)
            {
                vrcStrip = this == Manager.StatusBar ? new StatusStrip { SizingGrip = false } : new ToolStrip { GripStyle = ToolStripGripStyle.Hidden };
                vrcStrip.Text = Text;
                vrcStrip.Dock = System.Windows.Forms.DockStyle.Top;
                vrcStrip.Visible = vrcVisible;
                var dock = Manager.DockControlFor(this);
                dock.Controls.Add(vrcStrip);
                vrcStrip.BringToFront();
                dock.UpdateSize();
            }
            Refresh();
        }

        internal void Hide()
        {
            var dock = vrcStrip?.Parent as BarDockControl;
            vrcStrip?.Dispose();
            vrcStrip = null;
            dock?.UpdateSize();
        }

        /// <summary>A bar already shown moves to its new side or kind of strip.</summary>
        internal void Replace()
        {
            if (vrcStrip == null) return;
            Hide();
            Show();
        }

        internal void CloseMenus()
        {
            foreach (var item in vrcStrip?.Items.OfType<ToolStripDropDownItem>() ?? Enumerable.Empty<ToolStripDropDownItem>()) item.HideDropDown();
        }

        void Refresh()
        {
            if (vrcStrip != null)
            {
                foreach (var item in vrcStrip.Items.Cast<ToolStripItem>().ToList()) item.Dispose();
                BarItemLinkCollection.Fill(vrcStrip.Items, ItemLinks.Concat(vrcMerged?.ItemLinks ?? Enumerable.Empty<BarItemLink>()), true);
                (vrcStrip.Parent as BarDockControl)?.UpdateSize();
            }
            vrcMergedInto?.Refresh();
        }
    }

    public class BarOptions
    {
        /// <summary>
        /// UseWholeRow is stored only; DevExpress stretches such a bar across its whole dock row.
        /// </summary>
        public bool UseWholeRow { get; set; }
        /// <summary>
        /// These two are stored only; the tool strip has no grip and no customization button.
        /// </summary>
        public bool AllowQuickCustomization { get; set; } = true;
        public bool DrawDragBorder { get; set; } = true;
    }

    public enum BarDockStyle { None, Left, Top, Right, Bottom, Standalone }

    [Flags]
    public enum BarCanDockStyle { Floating = 1, Left = 2, Top = 4, Right = 8, Bottom = 16, Standalone = 32, All = 63 }

    public enum BarItemPaintStyle { Standard, Caption, CaptionInMenu, CaptionGlyph }

    [Flags]
    public enum BarLinkUserDefines { None = 0, Caption = 1, Glyph = 2, PaintStyle = 4, Width = 8, KeyTip = 16 }

    #endregion

    #region Links

    public class BarItemLink
    {
        internal BarItemLink(BarItem item) { Item = item; }
        public BarItem Item { get; }
        public bool BeginGroup { get; set; }
    }

    public class BarItemLinkCollection : IEnumerable<BarItemLink>
    {
        readonly List<BarItemLink> vrcLinks = new List<BarItemLink>();
        readonly Action vrcChanged;
        internal BarItemLinkCollection(Action changed) { vrcChanged = changed; }

        public int Count => vrcLinks.Count;
        public BarItemLink this[int index] => vrcLinks[index];

        public BarItemLink Add(BarItem item) => Insert(vrcLinks.Count, item);
        public BarItemLink Add(BarItem item, bool beginGroup)
        {
            var link = Add(item);
            link.BeginGroup = beginGroup;
            vrcChanged?.Invoke();
            return link;
        }

        public BarItemLink Insert(int index, BarItem item)
        {
            var link = new BarItemLink(item);
            vrcLinks.Insert(index, link);
            vrcChanged?.Invoke();
            return link;
        }

        public void Remove(BarItemLink link)
        {
            vrcLinks.Remove(link);
            vrcChanged?.Invoke();
        }

        internal int IndexOf(BarItemLink link) => vrcLinks.IndexOf(link);

        public IEnumerator<BarItemLink> GetEnumerator() => vrcLinks.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        /// <summary>Adds one tool strip item per link, a separator before each link that begins a group.</summary>
        internal static void Fill(ToolStripItemCollection items, IEnumerable<BarItemLink> links, bool onBar)
        {
            foreach (var link in links)
            {
                if (link.BeginGroup && items.Count > 0) items.Add(new ToolStripSeparator());
                items.Add(link.Item.CreateToolStripItem(link, onBar));
            }
        }
    }

    /// <summary>The links as the designer lists them; adding them makes links.</summary>
    public class LinksInfo : IEnumerable<LinkPersistInfo>
    {
        readonly BarItemLinkCollection vrcLinks;
        internal LinksInfo(BarItemLinkCollection links) { vrcLinks = links; }

        public void AddRange(LinkPersistInfo[] infos)
        {
            foreach (var i in infos) vrcLinks.Add(i.Item, i.BeginGroup);
        }

        public IEnumerator<LinkPersistInfo> GetEnumerator() => vrcLinks.Select(l => new LinkPersistInfo(l.Item, l.BeginGroup)).GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item) : this(item, false) { }
        public LinkPersistInfo(BarItem item, bool beginGroup) { Item = item; BeginGroup = beginGroup; }
        /// <summary>
        /// The user-defined settings and paint style are dropped; only the item reaches the link,
        /// unlike in DevExpress.
        /// </summary>
        public LinkPersistInfo(BarLinkUserDefines userDefine, BarItem item, BarItemPaintStyle paintStyle) : this(item, false) { }
        /// <summary>
        /// Key tip, visibility, width, glyph, paint style and user-defined flags are dropped, so a
        /// link the designer marks as not visible still shows; DevExpress honours these settings on
        /// the link.
        /// </summary>
        public LinkPersistInfo(BarLinkUserDefines userDefine, BarItem item, string keyTip, bool beginGroup, bool visible, bool mostRecentlyUsed, int width, Image glyph, BarItemPaintStyle paintStyle)
            : this(item, beginGroup) { }

        public BarItem Item { get; }
        public bool BeginGroup { get; }
    }

    #endregion

    #region Items

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item, BarItemLink link) { Item = item; Link = link; }
        public BarItem Item { get; }
        public BarItemLink Link { get; }
    }

    public abstract class BarItem : Component
    {
        BarManager vrcManager;
        string vrcCaption = "", vrcHint = "";
        bool vrcEnabled = true;
        readonly List<ToolStripItem> vrcViews = new List<ToolStripItem>();

        public BarManager Manager
        {
            get => vrcManager;
            set
            {
                vrcManager = value;
                if (value != null && !value.Items.Contains(this)) value.Items.Add(this);
            }
        }

        public string Caption { get => vrcCaption; set { vrcCaption = value ?? ""; UpdateViews(); } }
        public string Hint { get => vrcHint; set { vrcHint = value ?? ""; UpdateViews(); } }
        public bool Enabled { get => vrcEnabled; set { vrcEnabled = value; UpdateViews(); } }
        public int Id { get; set; }
        public string Name { get; set; } = "";
        /// <summary>
        /// The index is stored, but no image is put on the tool strip item; DevExpress shows the
        /// manager's image at this index as the item's glyph.
        /// </summary>
        public int ImageIndex { get; set; } = -1;

        public event ItemClickEventHandler ItemClick;

        public void PerformClick() => OnClick(null);

        internal virtual void OnClick(BarItemLink link) => ItemClick?.Invoke(this, new ItemClickEventArgs(this, link));

        internal ToolStripItem CreateToolStripItem(BarItemLink link, bool onBar)
        {
            var view = CreateView(onBar);
            view.Tag = link;
            vrcViews.Add(view);
            view.Disposed += (s, e) => vrcViews.Remove(view);
            UpdateView(view);
            return view;
        }

        protected virtual ToolStripItem CreateView(bool onBar)
        {
            var view = onBar ? (ToolStripItem)new ToolStripButton() : new ToolStripMenuItem();
            view.Click += (s, e) => OnClick((BarItemLink)view.Tag);
            return view;
        }

        protected virtual void UpdateView(ToolStripItem view)
        {
            view.Text = Caption;
            view.ToolTipText = Hint;
            view.Enabled = Enabled;
        }

        protected void UpdateViews() { foreach (var v in vrcViews.ToList()) UpdateView(v); }
    }

    public class BarButtonItem : BarItem
    {
        public BarButtonItem() { }
        public BarButtonItem(BarManager manager, string caption) { Manager = manager; Caption = caption; }
    }

    public class BarCheckItem : BarItem
    {
        bool vrcChecked;
        public BarCheckItem() { }
        public BarCheckItem(BarManager manager, bool check) { Manager = manager; vrcChecked = check; }

        public bool Checked { get => vrcChecked; set { vrcChecked = value; UpdateViews(); } }

        /// <summary>A click turns the check over before ItemClick is raised.</summary>
        internal override void OnClick(BarItemLink link)
        {
            Checked = !Checked;
            base.OnClick(link);
        }

        protected override void UpdateView(ToolStripItem view)
        {
            base.UpdateView(view);
            if (view is ToolStripButton b) b.Checked = Checked;
            if (view is ToolStripMenuItem m) m.Checked = Checked;
        }
    }

    public class BarSubItem : BarItem
    {
        public BarSubItem()
        {
            ItemLinks = new BarItemLinkCollection(null);
            LinksPersistInfo = new LinksInfo(ItemLinks);
        }

        public BarSubItem(BarManager manager, string caption) : this() { Manager = manager; Caption = caption; }

        public BarItemLinkCollection ItemLinks { get; }
        public LinksInfo LinksPersistInfo { get; }

        public BarItemLink AddItem(BarItem item) => ItemLinks.Add(item);

        /// <summary>Puts the item before the given link, or at the end when there is none.</summary>
        public BarItemLink InsertItem(BarItemLink beforeLink, BarItem item) =>
            ItemLinks.Insert(beforeLink == null ? ItemLinks.Count : ItemLinks.IndexOf(beforeLink), item);

        public void RemoveLink(BarItemLink link) => ItemLinks.Remove(link);

        /// <summary>A drop-down whose entries are built from the links each time it opens.</summary>
        protected override ToolStripItem CreateView(bool onBar)
        {
            var view = onBar ? (ToolStripDropDownItem)new ToolStripDropDownButton() : new ToolStripMenuItem();
            view.DropDownItems.Add(new ToolStripSeparator());
            view.DropDownOpening += (s, e) =>
            {
                foreach (var item in view.DropDownItems.Cast<ToolStripItem>().ToList()) item.Dispose();
                BarItemLinkCollection.Fill(view.DropDownItems, ItemLinks, false);
            };
            view.Click += (s, e) => OnClick((BarItemLink)view.Tag);
            return view;
        }
    }

    public class BarEditItem : BarItem
    {
        /// <summary>
        /// The repository item is only held; the item appears as a plain button or menu item,
        /// whereas DevExpress shows an editor built from it on the bar.
        /// </summary>
        public RepositoryItem Edit { get; set; }
    }

    #endregion

    public class PopupMenu : Component
    {
        public PopupMenu() { ItemLinks = new BarItemLinkCollection(null); }
        public PopupMenu(BarManager manager) : this() { Manager = manager; }

        public BarManager Manager { get; set; }
        public BarItemLinkCollection ItemLinks { get; }

        public BarItemLink AddItem(BarItem item) => ItemLinks.Add(item);

        /// <summary>Shows the links as a context menu at the given screen point.</summary>
        public void ShowPopup(Point p)
        {
            var menu = new ContextMenuStrip();
            BarItemLinkCollection.Fill(menu.Items, ItemLinks, false);
            Manager?.OpenMenus.Add(menu);
            menu.Closed += (s, e) => { Manager?.OpenMenus.Remove(menu); menu.BeginInvoke((Action)menu.Dispose); };
            menu.Show(p);
        }
    }
}

namespace DevExpress.XtraBars.Docking2010.Customization.WindowsUI
{
    /// <summary>
    /// An empty class here; the DevExpress FlyoutAction carries a caption, a description and the
    /// commands of a flyout dialog.
    /// </summary>
    public class FlyoutAction { }
}
