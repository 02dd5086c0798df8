// Stand-in for DevExpress XtraLayout: LayoutControl with its groups and items; the items' controls flow top to bottom, hidden items leave no gap.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout.Utils;

namespace DevExpress.XtraLayout.Utils
{
    public enum LayoutVisibility { Always, Never, OnlyInCustomization, OnlyInRuntime }

    public struct Padding
    {
        public Padding(int left, int right, int top, int bottom) { Left = left; Right = right; Top = top; Bottom = bottom; }
        public int Left { get; set; }
        public int Right { get; set; }
        public int Top { get; set; }
        public int Bottom { get; set; }
    }
}

namespace DevExpress.XtraLayout
{
    public enum SizeConstraintsType { Default, SupportHorzAlignment, Custom }

    public class OptionsCustomizationForm
    {
        public Rectangle DesignTimeCustomizationFormPositionAndSize { get; set; }
    }

    public abstract class BaseLayoutItem : Component, ISupportInitialize
    {
        private LayoutVisibility vrcVisibility;

        public string Name { get; set; }
        /// <summary>
        /// No caption label is drawn here. DevExpress shows Text beside the item's control while
        /// TextVisible is true.
        /// </summary>
        public string Text { get; set; }
        public string CustomizationFormText { get; set; }
        public Point Location { get; set; }
        public Size Size { get; set; }
        public Size TextSize { get; set; }
        public bool TextVisible { get; set; } = true;
        public bool AllowHotTrack { get; set; }
        public Utils.Padding Padding { get; set; } = new Utils.Padding(2, 2, 2, 2);

        public LayoutVisibility Visibility
        {
            get { return vrcVisibility; }
            set { vrcVisibility = value; OnVisibilityChanged(); }
        }

        internal bool IsShown { get { return vrcVisibility == LayoutVisibility.Always || vrcVisibility == LayoutVisibility.OnlyInRuntime; } }

        protected virtual void OnVisibilityChanged() { }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class LayoutControlItem : BaseLayoutItem
    {
        private Control vrcControl;

        /// <summary>Where the control stood when it was given to the item: the order of the flow.</summary>
        internal int OrderKey;

        public Control Control
        {
            get { return vrcControl; }
            set
            {
                vrcControl = value;
                if (value == null) return;
                OrderKey = value.Top;
                (value.Parent as LayoutControl)?.AddItem(this);
                OnVisibilityChanged();
            }
        }

        public Size MaxSize { get; set; }
        public Size MinSize { get; set; }
        public SizeConstraintsType SizeConstraintsType { get; set; }
        public int TextToControlDistance { get; set; }

        protected override void OnVisibilityChanged()
        {
            if (vrcControl == null) return;
            vrcControl.Visible = IsShown;
            vrcControl.Parent?.PerformLayout();
        }
    }

    /// <summary>
    /// Takes no room in this stub. In DevExpress, an empty space item fills its own area of the
    /// layout.
    /// </summary>
    public class EmptySpaceItem : BaseLayoutItem { }

    public class LayoutGroupItemCollection : CollectionWithChanges<BaseLayoutItem> { }

    public class LayoutControlGroup : BaseLayoutItem
    {
        public LayoutGroupItemCollection Items { get; } = new LayoutGroupItemCollection();
        public DefaultBoolean EnableIndentsWithoutBorders { get; set; }
        public bool GroupBordersVisible { get; set; } = true;

        internal IEnumerable<LayoutControlItem> ControlItems()
        {
            foreach (BaseLayoutItem vrlItem in Items)
            {
                if (vrlItem is LayoutControlItem) yield return (LayoutControlItem)vrlItem;
                else if (vrlItem is LayoutControlGroup && ((LayoutControlGroup)vrlItem).IsShown)
                    foreach (LayoutControlItem vrlChild in ((LayoutControlGroup)vrlItem).ControlItems()) yield return vrlChild;
            }
        }
    }

    public class LayoutControl : Panel, ISupportInitialize, IStyleController
    {
        private readonly List<LayoutControlItem> vrcItems = new List<LayoutControlItem>();

        public LayoutControlGroup Root { get; set; } = new LayoutControlGroup();
        public OptionsCustomizationForm OptionsCustomizationForm { get; } = new OptionsCustomizationForm();

        internal void AddItem(LayoutControlItem vrpItem)
        {
            if (!vrcItems.Contains(vrpItem)) vrcItems.Add(vrpItem);
            PerformLayout();
        }

        /// <summary>Places the shown items' controls one under another, each at the width of the control less the item's padding.</summary>
        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            if (Root == null) return;
            int vrlTop = 0;
            // Items are stacked in the order of the Top their control had when it was assigned,
            // each at full width. The DevExpress LayoutControl instead places controls by its tree
            // of groups and item bounds. In this stub, Location, Size, MinSize and MaxSize move
            // nothing.
            foreach (LayoutControlItem vrlItem in Root.ControlItems().Union(vrcItems).Where(i => i.Control != null && i.Control.Parent == this)
                                                      .OrderBy(i => i.OrderKey).ToList())
            {
                if (!vrlItem.IsShown) continue;
                Utils.Padding vrlPadding = vrlItem.Padding;
                vrlItem.Control.SetBounds(vrlPadding.Left, vrlTop + vrlPadding.Top, ClientSize.Width - vrlPadding.Left - vrlPadding.Right, vrlItem.Control.Height);
                vrlTop += vrlPadding.Top + vrlItem.Control.Height + vrlPadding.Bottom;
            }
        }

        public void BeginInit() { }
        public void EndInit() { PerformLayout(); }
    }
}
