/*
 * Builds a three-level menu of groups, modules and submodules from the module records for one
 * program and user, and shows it in two places: a toolbar of drop-downs and a side navigation bar
 * with a second flyout bar for submodules. The constructor loads the records and nests them into
 * vrcGroups. CreateMenu then builds the controls and stores links back to them on the group,
 * module and submodule objects (NavBarGroup, NavigationLink). The mouse handlers use those links
 * to show the hovered module's flyout group and to hide the flyout when the pointer leaves. When
 * the menu is editable, dragging a submodule inside the flyout renumbers the Position values of
 * that module's submodules and saves them for the user.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using elmeTia;
using elmeTia.Controls.MenuManager.Entity;
using System.Drawing;
using DevExpress.XtraNavBar;
using elmeTia.Controls.MenuManager.Utilities;
using elmeTia.Controls.MenuManager.Business;
using elmeTia.Controls.MenuManager.Interface;
using elmeTia.Utilities;
using System.Windows.Forms.VisualStyles;
using DevExpress.XtraNavBar.ViewInfo;
using DevExpress.XtraEditors;

namespace elmeTia.Controls
{
    public class Cl_MenuManager
    {
        private int vrcUserId;
        private List<Cl_Group> vrcGroups;  // Groups -> Modules -> Submodules
        /// <summary>
        /// Holds the flyout bar that ShowExpandedBar and the hide handlers toggle. It is assigned
        /// in CreateSideNavigationMenu before any handler is attached or any flyout group is added.
        /// </summary>
        private NavBarControl vrcNavigationBar;

        /// <summary>
        /// Supplies CurrentLicense.ProgramId, which is used both when loading the modules and when
        /// saving their order.
        /// </summary>
        private readonly I_Common vrcCommon;
        /// <summary>
        /// When true, only the flyout bar gets drag-and-drop reordering. The toolbar and the main
        /// bar are never editable.
        /// </summary>
        private bool vrcEditableMenu;

        public Cl_MenuManager(I_Common vrpCommon, bool vrpEditableMenu, int vrpUserId = 0)
        {
            vrcCommon = vrpCommon;
            vrcGroups = new List<Cl_Group>();
            // Set before LoadModulesData because that method reads UserId to fetch this user's
            // modules. Setting UserId later does not reload anything.
            UserId = vrpUserId;
            vrcEditableMenu = vrpEditableMenu;
            LoadModulesData(); // Wczytuje dane ze źródła do listy groups
        }

        /// <summary>
        /// The side menu is built before the toolbar, and both read vrcGroups. A second call adds
        /// another copy of every group and item and attaches the mouse handlers again.
        /// </summary>
        public void CreateMenu(NavBarControl vrpMainNavBar, NavBarControl vrpExpandedNavBar, Bar vrpToolbar)
        {
            CreateSideNavigationMenu(vrpMainNavBar, vrpExpandedNavBar); // Boczny navigation bar
            CreateToolBar(vrpToolbar); // Górne menu
        }

        /// <summary>
        /// Lazy iterator over all loaded modules and submodules, with no Available filter. With
        /// Both, each module's submodules come before the module itself, e.g. sub1, sub2, module A,
        /// then the next module's submodules.
        /// </summary>
        internal IEnumerable<I_Module> GetModules(E_GetModuleType vrpType)
        {
            foreach (var vrlGroup in vrcGroups)
                foreach (Cl_Module vrlModule in vrlGroup.Modules)
                {
                    if (vrpType == E_GetModuleType.Submodule || vrpType == E_GetModuleType.Both)
                        foreach (I_Module vrlSubmodule in vrlModule.Submodules)
                            yield return vrlSubmodule;

                    if (vrpType == E_GetModuleType.Module || vrpType == E_GetModuleType.Both)
                        yield return vrlModule;
                }
        }

        // *** ZBIERA DANE 
        private void LoadModulesData()
        {
            // Sorting by Type and then Position means the Where filters below keep Position order.
            // So the groups, and each list passed to AddModules and AddSubmodules, arrive in
            // Position order.
            List<ClE_Module> vrlModules = ClM_Modules.ModulesGet(vrcCommon.CurrentLicense.ProgramId, UserId)  // Wszystkie moduły.
                .OrderBy(vrlMod => vrlMod.Type).
                ThenBy(vrlMod => vrlMod.Position).ToList();

            // Only Group records become top-level entries. A module whose ParentId matches no
            // group is not kept, and neither is a submodule whose parent is not one of the kept
            // modules.
            foreach (ClE_Module vrlGroupEntity in vrlModules.Where(vrlItem => vrlItem.Type == (short)E_Module.Group))
            {
                Cl_Group vrlGroup = new Cl_Group(vrlGroupEntity); // Ładujemy wszystkie grupy do objektu i dodajemy je do listy
                vrlGroup.AddModules(vrlModules.Where(vrlMod => vrlMod.ParentId == vrlGroupEntity.Id && vrlMod.Type == (short)E_Module.Module).ToList());
                // Ładujemy do grupy moduły i dodajemy Id=ParentId dla modułów

                foreach (Cl_Module vrlModule in vrlGroup.Modules) // Ładujemy submoduły, gdy typeid == modułów
                    vrlModule.AddSubmodules(vrlModules.Where(vrlSubMod => vrlSubMod.ParentId == vrlModule.Module.Id && vrlSubMod.Type == (short)E_Module.Submodule).ToList());

                vrcGroups.Add(vrlGroup);
            }
        }

        // *** TOOLBAR ***

        private void CreateToolBar(Bar vrpToolbar)
        {
            // The first group's link is added with beginGroup true, which starts a new group in
            // the toolbar. Every later group's link is added with false.
            bool vrlIsBeginningOfGroup = true;

            // An unavailable group is skipped together with all its modules, so none of its items
            // reach the toolbar.
            foreach (Cl_Group vrlGroup in vrcGroups.Where(vrlItem => vrlItem.Group.Available))
            {
                BarSubItem vrlBarSubItem = new BarSubItem();
                vrlBarSubItem.Manager = vrpToolbar.Manager;
                vrlBarSubItem.Caption = vrlGroup.Group.Name;
                vrlBarSubItem.Hint = vrlGroup.Group.Description;
                AddToolbarItems(vrlBarSubItem, vrlGroup);
                vrpToolbar.ItemLinks.Add(vrlBarSubItem, vrlIsBeginningOfGroup);
                vrlIsBeginningOfGroup = false;
            }
        }

        private void AddToolbarItems(BarSubItem vrpBarSubItem, Cl_Group vrpGroup)
        {
            foreach (Cl_Module vrlModule in vrpGroup.Modules.Where(vrlItem => vrlItem.Module.Available))
            {
                // A module becomes a submenu only if at least one of its submodules is available.
                // A module with no submodules, or only unavailable ones, becomes a plain button.
                if (vrlModule.Submodules.Count(vrlItem => vrlItem.Submodule.Available) > 0)  //gdy sa submoduły dla module w grupie gdzie id grupy = parentid module
                {
                    BarSubItem vrlBarSubItem = new BarSubItem();
                    vrlBarSubItem.Caption = vrlModule.Module.Name;
                    vrlBarSubItem.Hint = vrlModule.Module.Description;
                    vrlBarSubItem.Manager = vrpBarSubItem.Manager;
                    vrlBarSubItem.ItemClick += vrlModule.BarSubItem_ItemClick;
                    // Overload resolution picks the Cl_Module version below because the argument
                    // is a module, not a group.
                    AddToolbarItems(vrlBarSubItem, vrlModule);  // ładujemy submoduły dla moduleu (które mogą być nie podpięte z id grupy)
                    vrpBarSubItem.ItemLinks.Add(vrlBarSubItem);
                }
                else
                {
                    BarButtonItem vrlBarButtonItem = new BarButtonItem();
                    vrlBarButtonItem.Caption = vrlModule.Module.Name;
                    vrlBarButtonItem.Hint = vrlModule.Module.Description;
                    vrlBarButtonItem.Manager = vrpBarSubItem.Manager;
                    vrlBarButtonItem.ItemClick += vrlModule.BarSubItem_ItemClick;
                    vrpBarSubItem.ItemLinks.Add(vrlBarButtonItem);
                }
            }
        }

        /// <summary>
        /// Adds one button per available submodule under the module's submenu. Each button is wired
        /// to that submodule's own click handler.
        /// </summary>
        private void AddToolbarItems(BarSubItem vrpBarSubItem, Cl_Module vrpModule)
        {
            foreach (Cl_Submodule vrlSubmodule in vrpModule.Submodules.Where(vrlItem => vrlItem.Submodule.Available))
            {
                BarButtonItem vrlBarButtonItem = new BarButtonItem();
                vrlBarButtonItem.Caption = vrlSubmodule.Submodule.Name;
                vrlBarButtonItem.Hint = vrlSubmodule.Submodule.Description;
                vrlBarButtonItem.Manager = vrpBarSubItem.Manager;
                vrlBarButtonItem.ItemClick += vrlSubmodule.BarButtonItem_ItemClick;
                vrpBarSubItem.ItemLinks.Add(vrlBarButtonItem);
            }
        }
      
  



        // *** BOCZNE NAWIGACYJNE OKNO ***
        private void CreateSideNavigationMenu(NavBarControl vrpMainNavBar, NavBarControl vrpExpandedNavBar)
        {
            // Must be stored before the group loop, because CreateExpandedNavBarGroup adds its
            // groups and items to vrcNavigationBar.
            vrcNavigationBar = vrpExpandedNavBar;

            vrpMainNavBar.MouseMove += MainNavBar_MouseMove;
            vrpExpandedNavBar.MouseLeave += ExpandedNavBar_MouseLeave;
            vrpExpandedNavBar.MouseMove += ExpandedNavBar_MouseMove;

            // Drag-and-drop is turned on for the flyout bar only, and only when the menu was
            // created as editable.
            if(vrcEditableMenu)
                {
                    vrpExpandedNavBar.DragDropFlags = DevExpress.XtraNavBar.NavBarDragDrop.Default;
                    vrpExpandedNavBar.NavDragDrop += ExpandedNavBar_NavDragDrop;
                }
            foreach (Cl_Group vrlGroup in vrcGroups.Where(vrlItem => vrlItem.Group.Available))
            {
                // Each available group gets one main-bar group. Unavailable groups keep a null
                // NavBarGroup, which ShowExpandedBar checks for.
                NavBarGroup vrlGroupNavBar = vrpMainNavBar.Groups.Add();
                vrlGroupNavBar.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.SmallIconsText;
                vrlGroupNavBar.GroupCaptionUseImage = DevExpress.XtraNavBar.NavBarImage.Small;
                vrlGroupNavBar.Caption = vrlGroup.Group.Name;
                vrlGroupNavBar.SmallImageIndex = vrlGroup.Group.Icon;
                vrlGroupNavBar.Hint = vrlGroup.Group.Description;
                // Has to be set before AddGroupItems, which adds the module links to
                // vrlGroup.NavBarGroup.
                vrlGroup.NavBarGroup = vrlGroupNavBar;
                AddGroupItems(vrlGroup, vrpMainNavBar);
            }
        }

        private void AddGroupItems(Cl_Group vrpGroup, NavBarControl vrpMainNavBar)
        {
            foreach (Cl_Module vrlModule in vrpGroup.Modules.Where(vrlItem => vrlItem.Module.Available))
            {
                // Every available module gets a main-bar item, even one without submodules. The
                // item is kept as NavigationLink so ShowExpandedBar can match the hovered item to
                // its module.
                NavBarItem vrlModuleItem = vrpMainNavBar.Items.Add();
                vrlModuleItem.Caption = vrlModule.Module.Name;
                vrlModuleItem.LargeImageIndex = vrlModule.Module.Icon;
                vrlModuleItem.Hint = vrlModule.Module.Description;
                vrlModuleItem.LinkClicked += vrlModule.NavBarItem_LinkClicked;
                vrlModule.NavigationLink = vrlModuleItem;
                CreateExpandedNavBarGroup(vrlModule);
                vrpGroup.NavBarGroup.ItemLinks.Add(vrlModuleItem);
            }
        }

        private void CreateExpandedNavBarGroup(Cl_Module vrpModule)
        {
            // Only a module with at least one available submodule gets a flyout group. For other
            // modules NavBarGroup is not assigned here, so ShowExpandedBar hides the flyout for
            // them.
            if (vrpModule.Submodules.Count(vrlItem => vrlItem.Submodule.Available) > 0) // tworzenie grupy tylko gdy ma submoduły
            {
                NavBarGroup vrlNavBarGroup = vrcNavigationBar.Groups.Add();
                vrlNavBarGroup.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.SmallIconsText;
                vrlNavBarGroup.GroupCaptionUseImage = DevExpress.XtraNavBar.NavBarImage.Small;
                vrlNavBarGroup.Caption = vrpModule.Module.Name;
                vrlNavBarGroup.Hint = vrpModule.Module.Description;
                vrlNavBarGroup.SmallImageIndex = vrpModule.Module.Icon;
                foreach (Cl_Submodule vrlSubmodule in vrpModule.Submodules.Where(vrlItem => vrlItem.Submodule.Available))
                {
                    NavBarItem vrlSubmoduleItem = vrcNavigationBar.Items.Add();
                    vrlSubmoduleItem.Caption = vrlSubmodule.Submodule.Name;
                    vrlSubmoduleItem.Hint = vrlSubmodule.Submodule.Description;
                    vrlSubmoduleItem.LargeImageIndex = vrlSubmodule.Submodule.Icon;
                    vrlSubmoduleItem.LinkClicked += vrlSubmodule.NavBarItem_LinkClicked;
                    vrlNavBarGroup.ItemLinks.Add(vrlSubmoduleItem);
                    vrlSubmodule.NavigationLink = vrlSubmoduleItem;
                }

                // This link back lets ShowExpandedBar show the right flyout group and lets
                // ExpandedNavBar_NavDragDrop find the module that owns a flyout group.
                vrpModule.NavBarGroup = vrlNavBarGroup;
            }
        }

        /// <summary>
        /// Hides every flyout group first. It then looks, in expanded main-bar groups only, for the
        /// module whose NavigationLink is the hovered item. If that module has a flyout group, the
        /// flyout and that one group become visible; otherwise the flyout is hidden. If no module
        /// matches, the groups stay hidden and the bar's visibility is left unchanged.
        /// </summary>
        private void ShowExpandedBar(NavBarItem vrpItem)
        {
            foreach (NavBarGroup vrlNavBarGroup in vrcNavigationBar.Groups)
                vrlNavBarGroup.Visible = false;

            foreach (var vrlGroup in vrcGroups) // Groups
            {
                if (vrlGroup.NavBarGroup != null && vrlGroup.NavBarGroup.Expanded)
                {
                    foreach (var vrlModule in vrlGroup.Modules) // Modules
                    {

                        if (vrlModule.NavigationLink == vrpItem) //pobiera moduły podpięte do grupy
                        {
                            if (vrlModule.NavBarGroup != null)
                            {
                                // Counts all submodules, available or not. A non-null NavBarGroup
                                // already means at least one available submodule was added.
                                if (vrlModule.Submodules.Count > 0)
                                {
                                    vrcNavigationBar.Visible = true;
                                    vrlModule.NavBarGroup.Visible = true; // Menu z submodulami tej grupy jest widoczne
                                }
                                else
                                    vrcNavigationBar.Visible = false;
                            }
                            else
                                vrcNavigationBar.Visible = false;
                        }
                    }
                }
            }
        }


        #region EventHandlers

        /// <summary>
        /// Hit-tests the pointer on the main bar. Over a link, its image or caption, or a group
        /// caption button, and with a link found, it shows that item's flyout. Any other hit kind
        /// hides the flyout. A matching hit kind with no link changes nothing.
        /// </summary>
        private void MainNavBar_MouseMove(object sender, MouseEventArgs e)
        {
            NavBarControl vrlMainNavBar = sender as NavBarControl;
            Point vrlMousePosition = e.Location;
            NavBarHitInfo vrlHitInfo = vrlMainNavBar.CalcHitInfo(vrlMousePosition);// info o grupie moduli

            if (vrlHitInfo.HitTest == NavBarHitTest.Link || vrlHitInfo.HitTest == NavBarHitTest.LinkImage || vrlHitInfo.HitTest == NavBarHitTest.LinkCaption || vrlHitInfo.HitTest == NavBarHitTest.GroupCaptionButton)
            {

                if (vrlHitInfo.Link != null) // Jeżeli punkt jest na przycisku
                {
                    ShowExpandedBar(vrlHitInfo.Link.Item); // wyświetla boczny nawigacyjny pasek z submodułami
                    return;
                }
            }
            else
                vrcNavigationBar.Visible = false;
        }

        /// <summary>
        /// e.Location is in the flyout's client coordinates. The flyout is hidden as soon as a
        /// reported point falls outside its client rectangle.
        /// </summary>
        private void ExpandedNavBar_MouseMove(object sender, MouseEventArgs e)
        {
            NavBarControl vrlExpandedNavBar = sender as NavBarControl;
            Point vrlMousePosition = e.Location;
            if (!vrlExpandedNavBar.ClientRectangle.Contains(vrlMousePosition))
            {
                vrlExpandedNavBar.Visible = false;
            }
        }

        /// <summary>
        /// MouseLeave has no position, so the screen cursor is converted to client coordinates. The
        /// flyout is hidden only if the pointer really is outside, so a leave reported while the
        /// pointer is still inside keeps it shown.
        /// </summary>
        private void ExpandedNavBar_MouseLeave(object sender, EventArgs e)
        {
            NavBarControl vrlExpandedNavBar = sender as NavBarControl;
            Point vrlMousePosition = Cursor.Position;
            Point vrlCurrentMousePosition = vrlExpandedNavBar.PointToClient(vrlMousePosition);
            if (!vrlExpandedNavBar.ClientRectangle.Contains(vrlCurrentMousePosition))
            {
                vrlExpandedNavBar.Visible = false;
            }
        }

        /// <summary>
        /// Works on visible flyout groups that have links. ShowExpandedBar leaves at most one group
        /// visible, and that group is mapped back to its module through NavBarGroup. A dragged link
        /// whose item is not one of that module's submodules changes nothing.
        /// </summary>
        private void ExpandedNavBar_NavDragDrop(object sender, NavBarDragDropEventArgs e)
        {
            NavBarControl vrlExpandedNavBar = sender as NavBarControl;

            foreach (NavBarGroup vrlNavBarGroup in vrlExpandedNavBar.Groups)
            {
                if (vrlNavBarGroup.Visible && vrlNavBarGroup.ItemLinks.Count > 0)
                {
                    // Pobiera moduł do którego należy przemieszczony submoduł
                    Cl_Module vrlModule = (Cl_Module)GetModules(E_GetModuleType.Module).First(x => ((Cl_Module)x).NavBarGroup == vrlNavBarGroup);

                    // The drag data is read as the NavBarItemLink that was dragged. Its Item is
                    // compared with each submodule's NavigationLink.
                    NavBarItemLink vrlMovedLink = (NavBarItemLink)e.Data.GetData(typeof(NavBarItemLink));
                    if (vrlModule.Submodules.Any(x => x.NavigationLink == vrlMovedLink.Item))
                    {
                        // Pobierz przesuwany Submodule
                        Cl_Submodule vrlSubmodule = vrlModule.Submodules.First(x => x.NavigationLink == vrlMovedLink.Item);
                        // InsertPosition counts the links of the flyout group, which shows only
                        // available submodules, while Position is kept over all submodules of the
                        // module. So the drop place is taken as the Position of the link just
                        // above it (0 at the top of the group).
                        int vrlInsertPosition = e.InsertPosition == 0 ? 0 : vrlModule.Submodules.First(x => x.NavigationLink == vrlNavBarGroup.ItemLinks[e.InsertPosition - 1].Item).Submodule.Position;
                        // Example: flyout links at Positions 1, 3 and 5 with InsertPosition 2 give
                        // vrlInsertPosition 3, the Position of the link at index 1. A drop that
                        // lands on the submodule's own Position saves nothing.
                        if (vrlSubmodule.Submodule.Position != vrlInsertPosition)
                        {
                            // Moving down: the submodules between the old and the new place each
                            // move up one slot. The moved one takes vrlInsertPosition. Example: move
                            // from 1 to 3, so 2→1, 3→2, moved→3.
                            if (vrlSubmodule.Submodule.Position < vrlInsertPosition)
                            {
                                foreach (Cl_Submodule vrlSub in vrlModule.Submodules.Where(x => x.Submodule.Position > vrlSubmodule.Submodule.Position
                                    && x.Submodule.Position <= vrlInsertPosition))
                                    vrlSub.Submodule.Position -= 1;
                                vrlSubmodule.Submodule.Position = vrlInsertPosition;
                            }
                            else
                            {
                                // Moving up: the submodules strictly between the drop point and
                                // the old place each move down one slot. The moved one lands just
                                // after vrlInsertPosition. Example: move from 4 with
                                // vrlInsertPosition 1, so 2→3, 3→4, moved→2.
                                foreach (Cl_Submodule vrlSub in vrlModule.Submodules.Where(x => x.Submodule.Position < vrlSubmodule.Submodule.Position
                                    && x.Submodule.Position > vrlInsertPosition))
                                    vrlSub.Submodule.Position += 1;
                                vrlSubmodule.Submodule.Position = vrlInsertPosition + 1;
                            }
                            // Saves every submodule of the module, including unavailable ones
                            // whose Position may have shifted.
                            SaveModulesOrder(vrlModule.Submodules);
                            // Stops after the first group that handled the drop, so the order is
                            // saved only once.
                            break;
                        }
                    }
                }
            }
        }

        private void SaveModulesOrder(List<Cl_Submodule> vrpSubmodules)
        {
            // Runs before the loop so that a user with no stored menu variant first gets one
            // copied from the global order. It works for Cl_ProgramProperties.vrsUserId, while the
            // loop below uses this instance's UserId.
            CreateVariantUserMenu(vrcCommon.CurrentLicense.ProgramId);
         
                foreach (Cl_Submodule vrlSubmodule in vrpSubmodules)
                {
                    // Saves under this instance's UserId, the user whose menu is shown.
                    ClM_Modules.ModuleOrderSave(vrlSubmodule.Submodule, UserId);
                }
        }

        #endregion EventHandlers
        #region PublicMethods
        /// <summary>
        /// Static overload, chosen over the instance iterator by its int parameter. It fetches the
        /// raw records for the static Cl_ProgramProperties.vrsUserId, not for an instance's UserId.
        /// </summary>
        public static List<ClE_Module> GetModules(int vrpProgramId)
        {

         return  ClM_Modules.ModulesGet(vrpProgramId, Cl_ProgramProperties.vrsUserId);
        }

        public static void CreateVariantUserMenu(int vrpProgramId)
        {  
            //Jeżeli użytkownik nie ma zapisanego wariantu menu w bazie to zapisuje wariant wszytkich przypisanych użytkowników w taki sam sposób, jak ma ustawione globalnie.
            List<ClE_Module> vrlModules = GetModules(vrpProgramId);
            // Only the first record is checked, and a VariantUserId of 0 is taken to mean no
            // variant is stored, so every record is then saved. An empty list makes First throw.
            if (vrlModules.First().VariantUserId == 0)
            {
                foreach (ClE_Module vrlModule in vrlModules)
                {
                    ClM_Modules.ModuleOrderSave(vrlModule, Cl_ProgramProperties.vrsUserId);

                }
            }
        }

        #endregion PublicMethods
        #region Properties

        /// <summary>
        /// Id użytkownika.
        /// </summary>
        public int UserId
        {
            // A plain field accessor. Setting it after construction changes the user that
            // drag-drop saves are written for, but not the modules already loaded.
            get { return vrcUserId; }
            set { vrcUserId = value; }
        }

        /// <summary>
        /// Returns the internal list itself, not a copy. Changes made through it are seen by
        /// GetModules and by any later menu building.
        /// </summary>
        public List<Cl_Group> Groups
        {
            get { return vrcGroups; }
        }

        #endregion Properties
    }
}
