// Stands in for DevExpress.XtraNavBar: a navigation bar drawing its groups' headers and item links, with link clicks and link drag and drop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraNavBar.ViewInfo;

namespace DevExpress.XtraNavBar
{
    public class NavBarControl : Control, ISupportInitialize
    {
        const int GroupHeight = 24, LinkHeight = 20;
        NavBarItemLink vrcPressed;
        Point vrcPressPoint;
        NavBarDragDrop vrcDragDropFlags;

        public NavBarControl()
        {
            Groups = new NavBarGroupCollection(this);
            Items = new NavItemCollection(this);
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
            BackColor = SystemColors.Window;
        }

        public NavBarGroupCollection Groups { get; }
        public NavItemCollection Items { get; }
        public NavBarDragDrop DragDropFlags { get => vrcDragDropFlags; set { vrcDragDropFlags = value; AllowDrop = value != NavBarDragDrop.None; } }

        public event NavBarDragDropEventHandler NavDragDrop;

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() => Invalidate();

        /// <summary>Group headers and, under each expanded group, its links, top to bottom.</summary>
        IEnumerable<(Rectangle Bounds, NavBarGroup Group, NavBarItemLink Link)> Layout()
        {
            int y = 0;
            foreach (var g in Groups.Where(g => g.Visible))
            {
                yield return (new Rectangle(0, y, ClientSize.Width, GroupHeight), g, null);
                y += GroupHeight;
                if (!g.Expanded) continue;
                foreach (var l in g.ItemLinks)
                {
                    yield return (new Rectangle(0, y, ClientSize.Width, LinkHeight), g, l);
                    y += LinkHeight;
                }
            }
        }

        /// <summary>
        /// Returns only None, GroupCaption or LinkCaption. DevExpress also tells apart the group's
        /// expand button, a link's image and other parts.
        /// </summary>
        public NavBarHitInfo CalcHitInfo(Point pt)
        {
            var hit = Layout().FirstOrDefault(e => e.Bounds.Contains(pt));
            return new NavBarHitInfo
            {
                Group = hit.Group,
                Link = hit.Link,
                HitTest = hit.Group == null ? NavBarHitTest.None : hit.Link == null ? NavBarHitTest.GroupCaption : NavBarHitTest.LinkCaption
            };
        }

        /// <summary>
        /// Draws only flat headers and caption text; the image indexes, GroupStyle,
        /// GroupCaptionUseImage and Hint are ignored. DevExpress draws group and link images from
        /// its image lists, paints in its view's style and shows hints as tooltips.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (var bold = new Font(Font, FontStyle.Bold))
            foreach (var (bounds, group, link) in Layout())
            {
                if (link == null)
                {
                    e.Graphics.FillRectangle(SystemBrushes.Control, bounds);
                    e.Graphics.DrawRectangle(SystemPens.ControlDark, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
                    TextRenderer.DrawText(e.Graphics, (group.Expanded ? "▾ " : "▸ ") + group.Caption, bold, bounds, SystemColors.ControlText, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
                }
                else
                    TextRenderer.DrawText(e.Graphics, link.Item.Caption, Font, new Rectangle(bounds.X + 16, bounds.Y, bounds.Width - 16, bounds.Height), SystemColors.HotTrack, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            vrcPressed = e.Button == MouseButtons.Left ? CalcHitInfo(e.Location).Link : null;
            vrcPressPoint = e.Location;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            var hit = CalcHitInfo(e.Location);
            Cursor = hit.HitTest == NavBarHitTest.None ? Cursors.Default : Cursors.Hand;
            if (vrcPressed != null && AllowDrop && e.Button == MouseButtons.Left &&
                (Math.Abs(e.X - vrcPressPoint.X) > SystemInformation.DragSize.Width || Math.Abs(e.Y - vrcPressPoint.Y) > SystemInformation.DragSize.Height))
            {
                var link = vrcPressed;
                vrcPressed = null;
                DoDragDrop(new DataObject(link), DragDropEffects.Move);
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            var hit = CalcHitInfo(e.Location);
            if (e.Button == MouseButtons.Left && hit.Link != null && hit.Link == vrcPressed) hit.Link.Item.OnLinkClicked(hit.Link);
            else if (e.Button == MouseButtons.Left && hit.Link == null && hit.Group != null) hit.Group.Expanded = !hit.Group.Expanded;
            vrcPressed = null;
        }

        protected override void OnDragOver(DragEventArgs e)
        {
            base.OnDragOver(e);
            e.Effect = e.Data.GetDataPresent(typeof(NavBarItemLink)) ? DragDropEffects.Move : DragDropEffects.None;
        }

        /// <summary>Raises NavDragDrop with the group and the place among its links where the link is dropped; unless handled, the link moves there.</summary>
        protected override void OnDragDrop(DragEventArgs e)
        {
            base.OnDragDrop(e);
            var link = e.Data.GetData(typeof(NavBarItemLink)) as NavBarItemLink;
            var pt = PointToClient(new Point(e.X, e.Y));
            var hit = Layout().LastOrDefault(l => l.Bounds.Top <= pt.Y);
            if (link == null || hit.Group == null) return;
            int position = hit.Link == null ? 0 : hit.Group.ItemLinks.IndexOf(hit.Link) + (pt.Y > hit.Bounds.Top + hit.Bounds.Height / 2 ? 1 : 0);
            var args = new NavBarDragDropEventArgs(hit.Group, position, e);
            NavDragDrop?.Invoke(this, args);
            if (args.Handled || link.Group != hit.Group) return;
            int old = hit.Group.ItemLinks.IndexOf(link);
            hit.Group.ItemLinks.Move(link, position > old ? position - 1 : position);
        }
    }

    public enum NavBarDragDrop { None = 0, AllowDrag = 1, AllowDrop = 2, AllowOutsideDrop = 4, Default = 3 }
    public enum NavBarGroupStyle { Default, LargeIconsText, SmallIconsText, LargeIconsList, SmallIconsList, ControlContainer }
    public enum NavBarImage { Default, Large, Small }

    public abstract class NavElement : Component
    {
        string vrcCaption = "";
        internal NavBarControl NavBar;
        public string Caption { get => vrcCaption; set { vrcCaption = value ?? ""; NavBar?.Invalidate(); } }
        public string Hint { get; set; } = "";
        public int SmallImageIndex { get; set; } = -1;
        public int LargeImageIndex { get; set; } = -1;
    }

    public class NavBarGroup : NavElement
    {
        bool vrcVisible = true, vrcExpanded;
        public NavBarGroup() { ItemLinks = new NavLinkCollection(this); }
        public NavLinkCollection ItemLinks { get; }
        public NavBarGroupStyle GroupStyle { get; set; }
        public NavBarImage GroupCaptionUseImage { get; set; }
        public bool Visible { get => vrcVisible; set { vrcVisible = value; NavBar?.Invalidate(); } }
        public bool Expanded { get => vrcExpanded; set { vrcExpanded = value; NavBar?.Invalidate(); } }
    }

    public class NavBarItem : NavElement
    {
        public event NavBarLinkEventHandler LinkClicked;
        internal void OnLinkClicked(NavBarItemLink link) => LinkClicked?.Invoke(this, new NavBarLinkEventArgs(link));
    }

    public class NavBarItemLink
    {
        internal NavBarItemLink(NavBarItem item, NavBarGroup group) { Item = item; Group = group; }
        public NavBarItem Item { get; }
        public NavBarGroup Group { get; }
    }

    /// <summary>
    /// Groups, items and links can only be added in this stub; the DevExpress collections also let
    /// them be removed.
    /// </summary>
    public class NavBarGroupCollection : IEnumerable<NavBarGroup>
    {
        readonly List<NavBarGroup> vrcGroups = new List<NavBarGroup>();
        readonly NavBarControl vrcNavBar;
        internal NavBarGroupCollection(NavBarControl navBar) { vrcNavBar = navBar; }
        public int Count => vrcGroups.Count;
        public NavBarGroup this[int index] => vrcGroups[index];
        public NavBarGroup Add() => Add(new NavBarGroup());
        public NavBarGroup Add(NavBarGroup group)
        {
            group.NavBar = vrcNavBar;
            vrcGroups.Add(group);
            vrcNavBar.Invalidate();
            return group;
        }
        public IEnumerator<NavBarGroup> GetEnumerator() => vrcGroups.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class NavItemCollection : IEnumerable<NavBarItem>
    {
        readonly List<NavBarItem> vrcItems = new List<NavBarItem>();
        readonly NavBarControl vrcNavBar;
        internal NavItemCollection(NavBarControl navBar) { vrcNavBar = navBar; }
        public int Count => vrcItems.Count;
        public NavBarItem this[int index] => vrcItems[index];
        public NavBarItem Add() => Add(new NavBarItem());
        public NavBarItem Add(NavBarItem item)
        {
            item.NavBar = vrcNavBar;
            vrcItems.Add(item);
            return item;
        }
        public IEnumerator<NavBarItem> GetEnumerator() => vrcItems.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class NavLinkCollection : IEnumerable<NavBarItemLink>
    {
        readonly List<NavBarItemLink> vrcLinks = new List<NavBarItemLink>();
        readonly NavBarGroup vrcGroup;
        internal NavLinkCollection(NavBarGroup group) { vrcGroup = group; }
        public int Count => vrcLinks.Count;
        public NavBarItemLink this[int index] => vrcLinks[index];
        public NavBarItemLink Add(NavBarItem item)
        {
            var link = new NavBarItemLink(item, vrcGroup);
            vrcLinks.Add(link);
            vrcGroup.NavBar?.Invalidate();
            return link;
        }
        public int IndexOf(NavBarItemLink link) => vrcLinks.IndexOf(link);
        internal void Move(NavBarItemLink link, int index)
        {
            vrcLinks.Remove(link);
            vrcLinks.Insert(Math.Min(index, vrcLinks.Count), link);
            vrcGroup.NavBar?.Invalidate();
        }
        public IEnumerator<NavBarItemLink> GetEnumerator() => vrcLinks.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public delegate void NavBarLinkEventHandler(object sender, NavBarLinkEventArgs e);

    public class NavBarLinkEventArgs : EventArgs
    {
        public NavBarLinkEventArgs(NavBarItemLink link) { Link = link; }
        public NavBarItemLink Link { get; }
    }

    public delegate void NavBarDragDropEventHandler(object sender, NavBarDragDropEventArgs e);

    public class NavBarDragDropEventArgs : DragEventArgs
    {
        public NavBarDragDropEventArgs(NavBarGroup group, int insertPosition, DragEventArgs e)
            : base(e.Data, e.KeyState, e.X, e.Y, e.AllowedEffect, e.Effect) { Group = group; InsertPosition = insertPosition; }
        public NavBarGroup Group { get; }
        public int InsertPosition { get; }
        public bool Handled { get; set; }
    }
}

namespace DevExpress.XtraNavBar.ViewInfo
{
    public enum NavBarHitTest { None, GroupCaption, GroupCaptionButton, Link, LinkImage, LinkCaption }

    public class NavBarHitInfo
    {
        public NavBarHitTest HitTest { get; internal set; }
        public NavBarGroup Group { get; internal set; }
        public NavBarItemLink Link { get; internal set; }
    }
}
