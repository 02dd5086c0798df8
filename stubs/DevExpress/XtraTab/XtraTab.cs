// Stand-in for DevExpress XtraTab: XtraTabControl and XtraTabPage on TabControl and TabPage; a page that is not PageVisible leaves the tab strip.
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraTab
{
    public class XtraTabPage : TabPage
    {
        private bool vrcPageVisible = true;
        internal XtraTabControl Owner;

        public bool PageVisible
        {
            get { return vrcPageVisible; }
            set { vrcPageVisible = value; Owner?.ShowPages(); }
        }
    }

    /// <summary>All pages of the control, the hidden ones too, in their order.</summary>
    public class XtraTabPageCollection : CollectionWithChanges<XtraTabPage>
    {
        private readonly XtraTabControl vrcOwner;
        internal XtraTabPageCollection(XtraTabControl owner) { vrcOwner = owner; Changed = owner.ShowPages; }

        protected override void InsertItem(int index, XtraTabPage item) { item.Owner = vrcOwner; base.InsertItem(index, item); }

        public void Move(int newPosition, XtraTabPage page)
        {
            Items.Remove(page);
            Items.Insert(System.Math.Max(0, System.Math.Min(newPosition, Count)), page);
            OnChanged();
        }
    }

    public class XtraTabControl : TabControl, ISupportInitialize
    {
        private XtraTabPage vrcSelected;

        public XtraTabControl() { TabPages = new XtraTabPageCollection(this); }

        public new XtraTabPageCollection TabPages { get; }

        public XtraTabPage SelectedTabPage
        {
            get { return SelectedTab as XtraTabPage ?? vrcSelected; }
            set
            {
                vrcSelected = value;
                if (value != null && base.TabPages.Contains(value)) SelectedTab = value;
            }
        }

        /// <summary>Puts the visible pages on the tab strip in the collection's order.</summary>
        internal void ShowPages()
        {
            XtraTabPage vrlSelected = SelectedTab as XtraTabPage ?? vrcSelected;
            XtraTabPage[] vrlVisible = TabPages.Where(p => p.PageVisible).ToArray();
            if (!base.TabPages.Cast<TabPage>().SequenceEqual(vrlVisible))
            {
                SuspendLayout();
                base.TabPages.Clear();
                base.TabPages.AddRange(vrlVisible);
                ResumeLayout();
            }
            if (vrlSelected != null && vrlVisible.Contains(vrlSelected)) SelectedTab = vrlSelected;
        }

        /// <summary>
        /// Both calls are empty in this stub, so pages added or hidden between them reach the tab
        /// strip at once through ShowPages, whereas the DevExpress control holds back its updates
        /// until EndInit.
        /// </summary>
        public void BeginInit() { }
        public void EndInit() { }
    }
}
