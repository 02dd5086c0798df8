/*
 * Keeps the saved layouts ("views") of one grid and the current user's choice among them. Load
 * first finds or creates the grid's record, keyed by parent, control and view names plus program
 * and module ids. It then loads the user's selected-view record and the views, applies the chosen
 * layout and builds the menu; every other member depends on the state Load sets. Views holds the
 * user's private views, the public views and one in-memory default view. Save writes new grid
 * records, private views and the selection in a single SQL transaction. Layout bytes move through
 * the grid control cast to I_ViewControl.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using elmeTia.Controls.ViewControl.Entity;
using elmeTia.Controls.ViewControl.Interface;
using elmeTia.Controls.ViewControl.Manager;
using elmeTia.Utilities;
using DevExpress.Utils.Serializing;

namespace elmeTia.Controls.ViewControl.Utilities
{
    public class Cl_GridContainer
    {
        /// <summary>
        /// Used for marshalling onto the UI thread, for building menus, and, through ViewControl,
        /// for reading and applying layouts.
        /// </summary>
        private Control vrcGridControl;
        /// <summary>
        /// All four managers are built with the same connection string that Save uses for its own
        /// connection.
        /// </summary>
        private readonly ClM_Control vrcViewControlManager = new ClM_Control(Cl_Connection.ConnectionString);
        private readonly ClM_View vrcViewManager = new ClM_View(Cl_Connection.ConnectionString);
        private readonly ClM_ViewUser vrcViewUserManager = new ClM_ViewUser(Cl_Connection.ConnectionString);
        private readonly ClM_ModuleView vrcModuleViewManager = new ClM_ModuleView(Cl_Connection.ConnectionString);
        /// <summary>
        /// Per-instance lock taken by both Load and LoadViews. Load calls LoadViews while holding
        /// it, which works only because C# locks are re-entrant on the same thread.
        /// </summary>
        private object vrcSyncObject = new object();

        internal Cl_GridContainer(ISupportXtraSerializer vrpGridView, Control vrpGridControl, I_AllowChangeProperties vrpAllowChangeProperties)
        {
            GridView = vrpGridView;
            vrcGridControl = vrpGridControl;
            // Views starts empty, and Selected, Menu, ViewControlEntity and SelectedView stay null
            // until Load runs.
            Views = new List<ClE_View>();
            vrcAllowChangeProperties = vrpAllowChangeProperties;
        }

        /// <summary>
        /// Builds an unsaved grid record whose Id is not assigned here. Save inserts the record
        /// only when ViewControlEntity.Id is zero or below.
        /// </summary>
        public ClE_ViewControl CreateDefaultViewControl(string vrpParentName, string vrpGridControlName, string vrpGridViewName, int vrpProgramId, int vrpModuleId)
        {
            return new ClE_ViewControl
                       {
                           GridControlName = vrpGridControlName,
                           ParentControlName = vrpParentName,
                           Name = vrpGridViewName,
                           ProgramId = vrpProgramId,
                           ModuleId = vrpModuleId
                       };
        }

        /// <summary>
        /// Order matters. LoadViewControl sets ViewControlEntity, which LoadSelectedView and
        /// LoadViews read. LoadSelectedView sets SelectedView, which LoadViews reads. The menu is
        /// built last because it needs the finished Views.
        /// </summary>
        public void Load(string vrpParentName, string vrpGridControlName, string vrpGridViewName, int vrpProgramId, int vrpModuleId)
        {
            lock (vrcSyncObject)
            {
                LoadViewControl(vrpParentName, vrpGridControlName, vrpGridViewName, vrpProgramId, vrpModuleId);
                LoadSelectedView();
                LoadViews(true);
                Menu = new Cl_MenuHelper(this, vrcAllowChangeProperties);

                try
                {
                    // Menus are built on the control's UI thread. The IsDisposed check inside the
                    // delegate and the swallowed ObjectDisposedException both cover a grid that is
                    // closed while loading runs on another thread.
                    if (vrcGridControl.InvokeRequired)
                        vrcGridControl.Invoke((MethodInvoker) delegate
                                                                  {
                                                                      if (!vrcGridControl.IsDisposed)
                                                                          Menu.CreateMenus(vrcGridControl);
                                                                  });
                    else
                        Menu.CreateMenus(vrcGridControl);
                }
                catch (ObjectDisposedException)
                {
                }
            }
        }

        /// <summary>
        /// Reloads the views without applying a layout, since LoadViews gets false. It then keeps
        /// the previous selection by Id if that view still exists, or else falls back to the first
        /// private view. After that it applies the layout itself and rebuilds the menus.
        /// </summary>
        public void RefreshViews()
        {
            var vrlSelectedId = Selected.Id;

            LoadViews(false);

            var vrlNewSelected = Views.SingleOrDefault(v => v.Id == vrlSelectedId);
            if (vrlNewSelected != null)
                Selected = vrlNewSelected;
            else
                Selected = Views.First(v => v.TypeEnum == E_ViewType.Private);

            ViewControl.RestoreViewControlData(GridView, Selected.Data);
            Menu.CreateMenus(vrcGridControl);
        }

        public void StoreLayout()
        {
            // Only updates the in-memory view. Save writes it to the database just when the
            // selected view is private and not the default.
            Selected.Data = ViewControl.GetGridData(GridView);
        }

        public void AddView(ClE_View vrpView)
        {
            // Views is replaced with a new list rather than changed in place, so code still
            // holding the old sequence sees no change. The menu is then updated to match.
            var vrlViews = Views.ToList();
            vrlViews.Add(vrpView);
            Views = vrlViews;

            Menu.AddView(vrpView);
        }

        public void RemoveView(ClE_View vrpView)
        {
            var vrlViews = Views.ToList();
            vrlViews.Remove(vrpView);
            Views = vrlViews;

            Menu.RemoveView(vrpView);
        }

        /// <summary>
        /// Static, so Save calls from every container instance run one at a time, including the
        /// Save that LoadViews triggers.
        /// </summary>
        private static readonly object vrsSaveSyncObject = new object();
        public void Save()
        {
            lock (vrsSaveSyncObject)
                using (var vrlConnection = new SqlConnection(Cl_Connection.ConnectionString))
                {
                    SqlTransaction vrlTransaction = null;
                    try
                    {
                        vrlConnection.Open();
                        vrlTransaction = vrlConnection.BeginTransaction();
                        // The grid record is inserted only when it is new. The views and the
                        // selection below take ViewControlEntity.Id after this call.
                        if (ViewControlEntity.Id <= 0)
                            vrcViewControlManager.ViewControlSave(ViewControlEntity, vrlTransaction);
                        // Only the user's private, non-default views are written. Public views and
                        // the in-memory default view are never saved here.
                        foreach (var vrlView in Views.Where(v => !v.Default && v.TypeEnum == E_ViewType.Private))
                        {
                            vrlView.ViewControlId = ViewControlEntity.Id;
                            vrcViewManager.ViewSave(vrlView, vrlTransaction);
                        }

                        // The selection record points at the current grid record and at whichever
                        // view is selected now.
                        SelectedView.ViewControlId = ViewControlEntity.Id;
                        SelectedView.ViewId = Selected.Id;
                        vrcViewUserManager.SelectedViewSave(SelectedView, vrlTransaction);

                        vrlTransaction.Commit();
                    }
                    catch
                    {
                        // The transaction is null when Open or BeginTransaction failed, so
                        // rollback is attempted only when one exists. The exception is then
                        // rethrown unchanged.
                        if (vrlTransaction != null)
                            vrlTransaction.Rollback();
                        throw;
                    }
                }
        }

        internal ClE_ViewControl ViewControlEntity { get; private set; }
        internal IEnumerable<ClE_View> Views { get; private set; }
        internal ClE_View Selected { get; private set; }

        public I_ViewControl ViewControl
        {
            // Null when the grid control does not implement I_ViewControl.
            get { return vrcGridControl as I_ViewControl; }
        }

        public bool AllowChangeShowGroupPanel { get; set; }
        public bool AllowChangeShowGroupedColumns { get; set; }
        public bool AllowChangeAutoExpandAllRows { get; set; }
        public bool AllowChangeAllowColumnMoving { get; set; }
        public bool AllowChangeShowAutoFilterRow { get; set; }
        public bool AllowChangeAllowSort { get; set; }
        public bool AllowChangeShowFooter { get; set; }
        public bool AllowChangeFooterMenu { get; set; }
        public bool AllowChangeCheckColumnsAutoWidth { get; set; }

        public void ChangeSelected(ClE_View vrpNewSelected)
        {
            Selected = vrpNewSelected;
            ViewControl.RestoreViewControlData(GridView, Selected.Data);
        }

        /// <summary>
        /// Prefers the module's stored default when the grid belongs to a module and such a record
        /// exists. Otherwise it uses the data of the view marked Default. Single throws unless
        /// exactly one view in Views has Default set; LoadViews appends the cached default view.
        /// </summary>
        public byte[] GetDefaultData()
        {
            byte[] vrlData = null;
            if (ViewControl.ModuleId > 0)
                vrlData = GetDefaultModuleView();
            if (vrlData == null)
                vrlData = Views.Single(v => v.Default).Data;
            return vrlData;
        }

        internal Cl_MenuHelper Menu { get; private set; }
        private ClE_ViewUser SelectedView { get; set; }

        internal ISupportXtraSerializer GridView { get; private set; }

        /// <summary>
        /// Built once, on the first LoadViews, from the module default or from the grid's layout at
        /// that moment. It therefore keeps the layout the grid had before any saved view was
        /// applied.
        /// </summary>
        private ClE_View vrcDefaultView;
        private I_AllowChangeProperties vrcAllowChangeProperties;

        //tworzy ustawienia widoku domyślnego
        private ClE_View CreateDefaultView(byte[] vrpData)
        {
            // Only the first call uses vrpData. Later calls return the cached view and ignore the
            // argument.
            if (vrcDefaultView == null)
                vrcDefaultView = new ClE_View
                                     {
                                         Name = "Domyślny",
                                         TypeEnum = E_ViewType.Public,
                                         Default = true,
                                         Data = vrpData
                                     };
            return vrcDefaultView;
        }

        //tworzy ustawienia widoku głównego
        private ClE_View CreateMainView(byte[] vrpData)
        {
            // The main view is private, not default, and owned by the current user, so Save writes
            // it.
            return new ClE_View
                       {
                           Name = "Podstawowy",
                           TypeEnum = E_ViewType.Private,
                           Default = false,
                           Data = vrpData,
                           UserId = Cl_ProgramProperties.vrsUserId
                       };
        }

        //pobiera z bazy spis widoków dla danej kontrolki lub tworzy nowy
        private void LoadViewControl(string vrpParentName, string vrpGridControlName, string vrpGridViewName, int vrpProgramId, int vrpModuleId)
        {
            // At most one matching record is expected. More throws, and none yields a new unsaved
            // record.
            var vrlViewControls = vrcViewControlManager.ViewControlLoad(0, vrpModuleId, vrpParentName, vrpGridControlName, vrpGridViewName, vrpProgramId);

            if (vrlViewControls.Count() > 1)
                throw new ArgumentException("Istnieją 2 te same gridy w tabeli.");

            if (vrlViewControls.Count() == 1)
                ViewControlEntity = vrlViewControls.First();
            else
                ViewControlEntity = CreateDefaultViewControl(vrpParentName, vrpGridControlName, vrpGridViewName, vrpProgramId, vrpModuleId);
        }

        private byte[] GetDefaultModuleView()
        {
            byte[] vrlData = null;
            // SingleOrDefault throws if several module records match. A null result lets callers
            // fall back to other layout data.
            var vrlModuleView = vrcModuleViewManager.ModuleViewLoad(0, ViewControl.ModuleId, ViewControlEntity.ParentControlName, ViewControlEntity.GridControlName,
                                                                    ViewControlEntity.Name).SingleOrDefault();
            if (vrlModuleView != null)
                vrlData = vrlModuleView.DefaultData;
            return vrlData;
        }

        //pobiera z bazy spis widoków publicznych i prywatnych z uwzględnieniem domyślnego widoku
        //jeżeli nie istnieje główny widok to zostanie utworzony
        //jeżeli nie istnieje zapamiętany widok to zostanie wybrany główny
        private void LoadViews(bool vrpRestoreViewControlData)
        {
            lock (vrcSyncObject)
            {
                byte[] vrlData = null;
                // The first call captures the default layout. Later calls reuse it, so a refresh
                // does not replace it with the grid's current, possibly customised, layout.
                if (vrcDefaultView == null)
                {
                    if (ViewControl.ModuleId > 0)
                        vrlData = GetDefaultModuleView();
                    if (vrlData == null)
                        vrlData = ViewControl.GetGridData(GridView);
                    vrcDefaultView = CreateDefaultView(vrlData);
                }
                else
                    vrlData = vrcDefaultView.Data;

                var vrlSaveOnChange = false;
                var vrlViews = new List<ClE_View>();
                // Views are read only for a grid already stored. Private views are filtered by the
                // current user's id; public views are loaded with user id 0.
                if (ViewControlEntity.Id > 0)
                {
                    vrlViews = vrcViewManager.ViewLoad(0, ViewControlEntity.Id, Cl_ProgramProperties.vrsUserId, E_ViewType.Private).ToList();
                    vrlViews.AddRange(vrcViewManager.ViewLoad(0, ViewControlEntity.Id, 0, E_ViewType.Public));
                }

                // A user without private views gets a main view built from the default data. It
                // becomes the selected view and is marked so that it is saved once Views is set.
                if (vrlViews.Where(v => v.TypeEnum == E_ViewType.Private).Count() == 0)
                {
                    var vrlMainView = CreateMainView(vrlData);
                    vrlViews.Insert(0, vrlMainView);
                    Selected = vrlViews.First();
                    vrlSaveOnChange = true;
                }
                else
                {
                    byte[] vrlSelectedViewData = null;
                    // A selection record with Id above zero came from the database. A newly
                    // created one from CreateDefaultSelectedView is skipped here.
                    if (SelectedView.Id > 0)
                    {
                        var vrlSelectedViews = vrlViews.Where(v => v.Id == SelectedView.ViewId);
                        if (vrlSelectedViews != null && vrlSelectedViews.Any())
                        {
                            if (vrlSelectedViews.Count() == 2)
                                throw new ArgumentException("Istnieją 2 domyślne widoki");

                            vrlSelectedViewData = vrlSelectedViews.First().Data;
                            Selected = vrlSelectedViews.First();
                        }
                    }

                    // Without a usable saved selection, the first loaded view is selected.
                    if (vrlSelectedViewData == null)
                    {
                        vrlSelectedViewData = vrlViews.First(c => !c.Default).Data;
                        Selected = vrlViews.First();
                    }

                    vrlData = vrlSelectedViewData;
                }

                // RefreshViews passes false and applies the selected layout on its own after
                // adjusting Selected.
                if (vrpRestoreViewControlData)
                    try
                    {
                        if (vrcGridControl.InvokeRequired)
                            vrcGridControl.Invoke((MethodInvoker) delegate
                                                                      {
                                                                          if (!vrcGridControl.IsDisposed)
                                                                              ViewControl.RestoreViewControlData(GridView, vrlData);
                                                                      });
                        else
                            ViewControl.RestoreViewControlData(GridView, vrlData);
                    }
                    catch (ObjectDisposedException)
                    {
                    }

                // The default view always goes last in the list, after the loaded and created
                // views.
                vrlViews.Add(vrcDefaultView);

                Views = vrlViews;

                // Save runs only after Views is assigned, because it iterates Views. It takes the
                // static save lock, not vrcSyncObject.
                if (vrlSaveOnChange)
                    Save();
            }
        }

        //pobiera z bazy wybrany widok dla użytkownika i danej kontrolki
        //jeżeli nie istnieje, stworzony zostanie domyślny dla użytkownika logowania
        private void LoadSelectedView()
        {
            // An unsaved grid has no selection records, so the list stays empty and a new
            // selection is created.
            var vrlViewsUsers = new List<ClE_ViewUser>();
            if (ViewControlEntity.Id > 0)
                vrlViewsUsers = vrcViewUserManager.SelectedViewLoad(0, ViewControlEntity.Id, 0, Cl_ProgramProperties.vrsUserId).ToList();

            if (vrlViewsUsers.Count > 1)
                throw new ArgumentException("Zbyt wiele wybranych widoków w tabeli dla danego użytkownika.");
            var vrlViewUser = vrlViewsUsers.FirstOrDefault();
            if (vrlViewUser == null)
                SelectedView = CreateDefaultSelectedView();
            else
                SelectedView = vrlViewUser;
        }

        //tworzy ustawienia wybranego widoku dla aktualnego użytkownika
        private ClE_ViewUser CreateDefaultSelectedView()
        {
            // Only the user id is set. LoadViews treats this record as having no saved choice
            // because its Id is not above zero.
            return new ClE_ViewUser {UserId = Cl_ProgramProperties.vrsUserId};
        }
    }
}
