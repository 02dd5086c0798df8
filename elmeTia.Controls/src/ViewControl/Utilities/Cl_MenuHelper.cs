/*
 * Builds and runs a grid's right-click menu, which can save the current layout into the selected
 * view, switch between saved views, open the view editor, export the list to a file and copy it to
 * the clipboard. CreateMenus rebuilds every item on a new bar manager. It fills the "Widoki"
 * submenu from the container's non-default views through AddView, and re-applies any outside bar
 * manager that MergeMenu stored earlier. vrcButtonsViews links each view check item to its
 * ClE_View, and AddView and RemoveView keep that map and the submenu in step. Every action goes
 * through vrcGridContainer and its ViewControl, which supply the views, the selected view, the
 * grid and the exporters.
 */
namespace elmeTia.Controls.ViewControl.Utilities
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Windows.Forms;
    using DevExpress.Utils.Serializing;
    using DevExpress.XtraBars;
    using DevExpress.XtraPivotGrid;
    using elmeTia.Controls.ViewControl.Entity;
    using elmeTia.Controls.ViewControl.Interface;
    using elmeTia.Controls.ViewControl.View;
    using elmeTia.Utilities;

    // Klasa odpowiedzialna z obsługę menu tak też grida i kontroli widoków w każdej formie zawierającego kontrolkę typu I_MainViewControl
    public class Cl_MenuHelper : IDisposable
    {
        /// <summary>
        /// This manager is replaced by CreateMenus, which disposes the one it replaces; Dispose
        /// disposes the instance held here.
        /// </summary>
        protected BarManager vrcBarManager = new BarManager();
        /// <summary>
        /// Kept by MergeMenu so that CreateMenus can insert the same outside items again after a
        /// rebuild; null until MergeMenu is called.
        /// </summary>
        protected BarManager vrcMergedBarManager;

        /// <summary>
        /// Built by CreateMenus; ShowMenu, MergeMenu and MergePopup need it, so CreateMenus must
        /// run before any of them.
        /// </summary>
        protected PopupMenu vrcContextMenu;

        protected BarSubItem mciViewsSub,
                             mciExport,
                             mciListOperations;

        protected BarButtonItem mciViewControlCreator,
                                mciSetView,
                                mciExportAsPdf,
                                mciExportAsCsv,
                                mciExportAsTxt,
                                mciExportAsRtf,
                                mciExportAsXls,
                                mciCopyList;

        /// <summary>
        /// One entry per non-default view shown in the "Widoki" submenu; the key is the check item
        /// clicked, the value is the view it selects.
        /// </summary>
        protected Dictionary<BarCheckItem, ClE_View> vrcButtonsViews;

        protected Cl_GridContainer vrcGridContainer;

        private I_AllowChangeProperties vrcAllowChangeProperties;

        internal Cl_MenuHelper(Cl_GridContainer vrpGridContainer, I_AllowChangeProperties vrpAllowChangeProperties)
        {
            this.vrcGridContainer = vrpGridContainer;
            this.vrcAllowChangeProperties = vrpAllowChangeProperties;
        }

        /// <summary>
        /// Disposes the previous bar manager with its items and popup, and builds a fresh bar
        /// manager, view buttons and popup on each call; the popup holds "Ustaw
        /// widok", "Widoki" and "Operacje na liście" in that order.
        /// </summary>
        public virtual void CreateMenus(Control vrpGridControl)
        {
            if (this.vrcBarManager != null)
            {
                this.vrcBarManager.Dispose();
            }

            this.vrcBarManager = new BarManager();
            this.vrcBarManager.Form = vrpGridControl;
            // A new map is made because the old check items went away with the disposed manager;
            // CreateViewsMenu then fills it again.
            this.vrcButtonsViews = new Dictionary<BarCheckItem, ClE_View>();

            PopupMenu menu = new PopupMenu(this.vrcBarManager);

            this.mciSetView = new BarButtonItem(this.vrcBarManager, "Ustaw widok");
            this.mciSetView.ItemClick += this.mciSetView_ItemClick;

            this.mciExport = new BarSubItem(this.vrcBarManager, "Eksportuj jako");
            this.mciListOperations = new BarSubItem(this.vrcBarManager, "Operacje na liście");

            this.mciExportAsPdf = new BarButtonItem(this.vrcBarManager, "pdf");
            this.mciExportAsCsv = new BarButtonItem(this.vrcBarManager, "csv");
            this.mciExportAsRtf = new BarButtonItem(this.vrcBarManager, "rtf");
            this.mciExportAsTxt = new BarButtonItem(this.vrcBarManager, "txt");
            this.mciExportAsXls = new BarButtonItem(this.vrcBarManager, "xls");
            this.mciCopyList = new BarButtonItem(this.vrcBarManager, "Kopiuj listę");

            this.mciListOperations.AddItem(this.mciExport);
            this.mciListOperations.AddItem(this.mciCopyList);

            this.mciExport.AddItem(this.mciExportAsPdf);
            this.mciExport.AddItem(this.mciExportAsCsv);
            this.mciExport.AddItem(this.mciExportAsRtf);
            this.mciExport.AddItem(this.mciExportAsTxt);
            this.mciExport.AddItem(this.mciExportAsXls);

            this.mciExportAsPdf.ItemClick += this.mciExportAsPdf_ItemClick;
            this.mciExportAsCsv.ItemClick += this.mciExportAsCsv_ItemClick;
            this.mciExportAsRtf.ItemClick += this.mciExportAsRtf_ItemClick;
            this.mciExportAsTxt.ItemClick += this.mciExportAsTxt_ItemClick;
            this.mciExportAsXls.ItemClick += this.mciExportAsXls_ItemClick;

            this.mciCopyList.ItemClick += this.mciCopyList_ItemClick;

            this.mciViewControlCreator = new BarButtonItem(this.vrcBarManager, "Kreator widoków");
            this.mciViewControlCreator.ItemClick += this.mciViewControlCreator_ItemClick;

            this.mciViewsSub = new BarSubItem(this.vrcBarManager, "Widoki");
            this.CreateViewsMenu();

            menu.AddItem(this.mciSetView);
            menu.AddItem(this.mciViewsSub);
            menu.AddItem(this.mciListOperations);

            this.vrcContextMenu = menu;

            // Without this step, items merged from an outside manager would be lost each time the
            // menus are rebuilt.
            if (this.vrcMergedBarManager != null)
            {
                this.MergeMenu(this.vrcMergedBarManager);
            }
        }

        /// <summary>
        /// Adds every non-default view before the creator item. AddView inserts before the creator
        /// link, and while the creator is not yet in the submenu that link is null.
        /// </summary>
        private void CreateViewsMenu()
        {
            foreach (ClE_View v in this.vrcGridContainer.Views.Where(v => !v.Default))
            {
                this.AddView(v);
            }

            // The creator is added last with a group separator, so it stays below the view list;
            // AddView relies on finding it there.
            BarItemLink barItemCreator = this.mciViewsSub.AddItem(this.mciViewControlCreator);
            barItemCreator.BeginGroup = true;
        }

        /// <summary>
        /// Returns every item that is a child of a submenu in the given set; MergeMenu uses it to
        /// skip items that already appear through their parent.
        /// </summary>
        private IEnumerable<BarItem> GetBarItemsInMenu(IEnumerable<BarItem> vrpBarItems)
        {
            List<BarItem> vrlList = new List<BarItem>();

            foreach (BarSubItem item in vrpBarItems.OfType<BarSubItem>())
            {
                foreach (LinkPersistInfo info in item.LinksPersistInfo)
                {
                    vrlList.Add(info.Item);
                }
            }

            return vrlList;
        }

        /// <summary>
        /// Inserts the items of each popup at the top of the context menu. The popups are walked in
        /// reverse and each one is inserted from index 0, so their order is kept: for popups
        /// A(a1,a2) and B(b1) the menu begins a1, a2, b1. The separator flags of the source links
        /// are then copied onto the new links, and "Ustaw widok" always opens a new group.
        /// </summary>
        public void MergePopup(params PopupMenu[] vrpPopupMenus)
        {
            int index;
            
            foreach (PopupMenu menu in Enumerable.Reverse(vrpPopupMenus))
            {
                index = 0;
                foreach (BarItemLink link in menu.ItemLinks)
                {
                    this.vrcContextMenu.ItemLinks.Insert(index, link.Item);                    
                    index++;
                }

                foreach (BarItemLink l in this.vrcContextMenu.ItemLinks)
                {
                    if (l.Item == this.mciSetView)
                    {
                        l.BeginGroup = true;
                    }

                    foreach (var n in menu.ItemLinks.Cast<BarItemLink>())
                    {
                        if (l.Item == n.Item)
                        {
                            if (n.BeginGroup)
                            {
                                l.BeginGroup = true;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Puts the top-level items of another bar manager at the start of the context menu, in
        /// their Items order. Items nested in a submenu are left out. For example, Items [S
        /// (holding X), Y, X] gives S at 0 and Y at 1. "Ustaw widok" then starts a group that
        /// separates the merged items from this class's own items.
        /// </summary>
        public void MergeMenu(BarManager vrpBarManager)
        {
            this.vrcMergedBarManager = vrpBarManager;

            // The items are copied to an array so they can be indexed and passed to
            // GetBarItemsInMenu as one set.
            BarItem[] arrayItems = new BarItem[vrpBarManager.Items.Count];
            vrpBarManager.Items.CopyTo(arrayItems, 0);

            var vrlList = this.GetBarItemsInMenu(arrayItems);

            int index = 0;
            for (int i = 0; i < arrayItems.Length; i++)
            {
                if (!vrlList.Contains(arrayItems[i]))
                {
                    this.vrcContextMenu.ItemLinks.Insert(index, arrayItems[i]);
                    index++;
                }
            }

            foreach (BarItemLink item in this.vrcContextMenu.ItemLinks)
            {
                if (item.Item == this.mciSetView)
                {
                    item.BeginGroup = true;
                }
            }
        }

        private void mciViewControlCreator_ItemClick(object sender, ItemClickEventArgs e)
        {
            using (Frm_ViewList f = new Frm_ViewList(false, this.vrcGridContainer))
            {
                // Only non-default views are listed; the grid properties that may be changed are
                // copied onto the form before the modal dialog is shown.
                f.DataSource = this.vrcGridContainer.Views.Where(v => !v.Default);
                Cl_AllowChangeGridPropertiesHelper.Rewrite(this.vrcAllowChangeProperties, f);
                f.ShowDialog();
            }
        }

        private void mciSetView_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The range may be edited unless the selected view is private and is the only private
            // view, or it is public and owned by another user. For example, a public view whose
            // UserId differs from Cl_ProgramProperties.vrsUserId opens with vrpCanEditRange false.
            // For a public view the private rule is ignored.
            bool vrlChangedOwnerOrView = (this.vrcGridContainer.Selected.TypeEnum == E_ViewType.Private) && (this.vrcGridContainer.Views.Where(v => v.TypeEnum == E_ViewType.Private).Count() == 1);

            if (this.vrcGridContainer.Selected.TypeEnum == E_ViewType.Public)
            {
                vrlChangedOwnerOrView = (this.vrcGridContainer.Selected.UserId != Cl_ProgramProperties.vrsUserId);
            }

            // The live grid layout is passed as the data to load, so the dialog opens on what is
            // currently shown rather than on the stored view data.
            var vrlGridData = this.vrcGridContainer.ViewControl.GetGridData(this.vrcGridContainer.GridView);

            // The views are refreshed only when the dialog reports a change.
            if (this.ShowView(this.vrcGridContainer.Selected, this.vrcGridContainer.GridView, this.vrcGridContainer.GetDefaultData(), !vrlChangedOwnerOrView, vrlGridData))
            {
                this.vrcGridContainer.RefreshViews();
            }
        }

        /// <summary>
        /// Lets ViewControl show the edit dialog. Only when it returns true is the view's stored
        /// Data applied back to the grid, and the result is passed on.
        /// </summary>
        private bool ShowView(ClE_View vrpView, ISupportXtraSerializer vrpGrid, byte[] vrpDefaultData, bool vrpCanEditRange, byte[] vrpDataToLoad)
        {
            bool vrlReturn = false;
            if (this.vrcGridContainer.ViewControl.ShowView(vrpView, vrpGrid, vrpDefaultData, vrpCanEditRange, vrpDataToLoad))
            {
                this.vrcGridContainer.ViewControl.RestoreViewControlData(vrpGrid, vrpView.Data);
                vrlReturn = true;
            }

            return vrlReturn;
        }

        /// <summary>
        /// Switches views when a view item is clicked. If another item is checked, it is unchecked,
        /// the grid's current layout is saved into the outgoing selected view, and the clicked view
        /// becomes selected. SingleOrDefault expects at most one other checked item. If none is
        /// checked, the clicked item is checked again, so the current view stays marked.
        /// </summary>
        private void mciView_ItemClick(object sender, ItemClickEventArgs e)
        {
            BarCheckItem vrlCheckItem = e.Item as BarCheckItem;

            var vrlShowedItem = this.vrcButtonsViews.Where(c => c.Key != vrlCheckItem).Select(c => c.Key).SingleOrDefault(b => b.Checked);
            if (vrlShowedItem != null)
            {
                vrlShowedItem.Checked = false;
                this.vrcGridContainer.Selected.Data = this.vrcGridContainer.ViewControl.GetGridData(this.vrcGridContainer.GridView);
                this.vrcGridContainer.ChangeSelected(this.vrcButtonsViews[vrlCheckItem]);
            }
            else
            {
                vrlCheckItem.Checked = true;
            }
        }

        /// <summary>
        /// Returns the chosen path, or null on cancel; for "xls" the filter reads "Pliki *.xls |
        /// *.xls". The export handlers open the path with FileMode.Create, which overwrites an
        /// existing file.
        /// </summary>
        private string FileDialog(string vrpFileExt)
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Filter = string.Format("Pliki *.{0} | *.{0}", vrpFileExt);
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    return dialog.FileName;
                }
            }

            return null;
        }

        private void mciCopyList_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The list is exported as text into memory, rewound because writing left the position
            // at the end, decoded with the system default ANSI encoding and put on the clipboard
            // as Unicode text.
            using (Stream vrlStream = new MemoryStream())
            {
                this.vrcGridContainer.ViewControl.ExportToText(vrlStream);

                vrlStream.Position = 0;

                using (StreamReader reader = new StreamReader(vrlStream, Encoding.Default))
                {
                    string vrlData = reader.ReadToEnd();

                    Clipboard.SetText(vrlData, TextDataFormat.UnicodeText);
                }
            }
        }

        private void mciExportAsXls_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Nothing is written when the dialog is cancelled; the txt, rtf, csv and pdf handlers
            // below follow the same pattern with their own exporter.
            string fileName = this.FileDialog("xls");
            if (fileName != null)
            {
                using (Stream vrlStream = new FileStream(fileName, FileMode.Create))
                {
                    this.vrcGridContainer.ViewControl.ExportToXls(vrlStream);
                }
            }
        }

        private void mciExportAsTxt_ItemClick(object sender, ItemClickEventArgs e)
        {
            string fileName = this.FileDialog("txt");
            if (fileName != null)
            {
                using (Stream vrlStream = new FileStream(fileName, FileMode.Create))
                {
                    this.vrcGridContainer.ViewControl.ExportToText(vrlStream);
                }
            }
        }

        private void mciExportAsRtf_ItemClick(object sender, ItemClickEventArgs e)
        {
            string fileName = this.FileDialog("rtf");
            if (fileName != null)
            {
                using (Stream vrlStream = new FileStream(fileName, FileMode.Create))
                {
                    this.vrcGridContainer.ViewControl.ExportToRtf(vrlStream);
                }
            }
        }

        private void mciExportAsCsv_ItemClick(object sender, ItemClickEventArgs e)
        {
            string fileName = this.FileDialog("csv");
            if (fileName != null)
            {
                using (Stream vrlStream = new FileStream(fileName, FileMode.Create))
                {
                    this.vrcGridContainer.ViewControl.ExportToCsv(vrlStream);
                }
            }
        }

        private void mciExportAsPdf_ItemClick(object sender, ItemClickEventArgs e)
        {
            string fileName = this.FileDialog("pdf");
            if (fileName != null)
            {
                using (Stream vrlStream = new FileStream(fileName, FileMode.Create))
                {
                    this.vrcGridContainer.ViewControl.ExportToPdf(vrlStream);
                }
            }
        }

        /// <summary>
        /// Opens the menu at the current cursor position; CreateMenus must have run first.
        /// </summary>
        public virtual void ShowMenu()
        {
            this.vrcContextMenu.ShowPopup(Control.MousePosition);
        }

        /// <summary>
        /// The field is set to null so a second Dispose does nothing, and a later CreateMenus
        /// builds a new manager without disposing it again.
        /// </summary>
        public void Dispose()
        {
            if (this.vrcBarManager != null)
            {
                this.vrcBarManager.Dispose();
                this.vrcBarManager = null;
            }
        }
        
        /// <summary>
        /// Default views are never given an item. A new check item starts checked when its view is
        /// the container's selected view, and it is inserted just above "Kreator widoków" so the
        /// creator stays last.
        /// </summary>
        public void AddView(ClE_View vrpView)
        {
            if (!vrpView.Default)
            {
                BarCheckItem item = new BarCheckItem(this.vrcBarManager, false);
                item.Caption = vrpView.Name;
                if (vrpView == this.vrcGridContainer.Selected)
                {
                    item.Checked = true;
                }

                item.ItemClick += this.mciView_ItemClick;
                this.vrcButtonsViews.Add(item, vrpView);

                BarItemLink linkToPushBefore = null;
                foreach (BarItemLink link in this.mciViewsSub.ItemLinks)
                {
                    if (link.Item == this.mciViewControlCreator)
                    {
                        linkToPushBefore = link;
                        break;
                    }
                }

                this.mciViewsSub.InsertItem(linkToPushBefore, item);
            }
        }

        public void RemoveView(ClE_View vrpView)
        {
            // The menu link and the dictionary entry are both taken away, so the view can be added
            // and removed again.
            if (!vrpView.Default && this.vrcButtonsViews.ContainsValue(vrpView))
            {
                BarCheckItem vrlCheckItem = this.vrcButtonsViews.Single(c => c.Value == vrpView).Key;
                
                BarItemLink linkToRemove = null;
                foreach (BarItemLink link in this.mciViewsSub.ItemLinks)
                {
                    if (link.Item == vrlCheckItem)
                    {
                        linkToRemove = link;
                        break;
                    }
                }

                this.mciViewsSub.RemoveLink(linkToRemove);
                this.vrcButtonsViews.Remove(vrlCheckItem);
            }
        }
    }
}
