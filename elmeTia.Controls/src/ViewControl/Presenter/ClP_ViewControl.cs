/*
 * Loads, keeps and saves the layouts of all serializable views of one host control, with one
 * Cl_GridContainer per view. LoadData either runs Load on the calling thread, or runs it on a
 * background thread while the control is disabled and shows a progress bar. The menu-merge methods
 * each start a thread that joins that loading thread and then takes vrcSyncRoot. Save stores
 * private layouts on the calling thread, then writes every container on a low-priority thread
 * under the same lock. Containers are matched to a caller's view by the value of its reflected
 * Name property.
 */
namespace elmeTia.Controls.ViewControl.Presenter
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.Threading;
    using System.Windows.Forms;

    using DevExpress.Utils.Serializing;
    using DevExpress.XtraBars;
    using DevExpress.XtraGrid;
    using DevExpress.XtraGrid.Views.Grid;
    using DevExpress.XtraPivotGrid;

    using elmeTia.Controls.BaseForms.Presenter;
    using elmeTia.Controls.Utilities;
    using elmeTia.Controls.ViewControl.Entity;
    using elmeTia.Controls.ViewControl.Interface;
    using elmeTia.Controls.ViewControl.Manager;
    using elmeTia.Controls.ViewControl.Utilities;
    using elmeTia.Utilities;
   
    #endregion

    /// <summary>
    /// Coordinates saved layouts for every serializable view of one host control; the list of
    /// containers is only replaced while holding vrcSyncRoot, never changed in place, so a reader
    /// on the window thread sees a whole list without waiting for the loading thread.
    /// </summary>
    public class ClP_ViewControl : IDisposable
    {
        #region Variables

        /// <summary>
        /// The host control; every entry point checks its IsViewControl first and does nothing when
        /// it is false.
        /// </summary>
        private readonly I_ViewControl vrcView;
        /// <summary>
        /// Volatile because Save and Dispose read it without the lock, so they must see the newest
        /// list reference that Load has published.
        /// </summary>
        private volatile List<Cl_GridContainer> vrcGridContainers = new List<Cl_GridContainer>();
        /// <summary>
        /// Serializes Load, the two menu merges, ShowContextMenu and the background save, so none
        /// of them runs while another is working on the containers.
        /// </summary>
        private object vrcSyncRoot = new object();
        /// <summary>
        /// Set only when LoadData starts a background load and null otherwise; in that case the
        /// merge threads skip the Join. After the load ends it still refers to the finished thread,
        /// and Join on that thread returns at once.
        /// </summary>
        private Thread vrcLoadingThread;

        #endregion

        #region Constructors

        /// <summary>
        /// Only stores the view; nothing is loaded until LoadData is called.
        /// </summary>
        internal ClP_ViewControl(I_ViewControl vrpView)
        {
            this.vrcView = vrpView;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// A ProgramId of zero is rejected with an ArgumentException that names the control, before
        /// any thread is started.
        /// </summary>
        public void LoadData()
        {
            if (vrcView.IsViewControl)
            {
                if (vrcView.ProgramId == 0)
                {
                    throw new ArgumentException("Ustaw program ID w kontrolce grida: " + this.vrcView.Name);
                }

                if (vrcView.LoadInThread)
                {
                    // The control is disabled and the progress bar shown until Load sets IsEnabled
                    // back to true at its end, or until a failed load does.
                    IsEnabled = false;

                    vrcLoadingThread = new Thread(() =>
                    {
                        // An exception left on this thread would end the program, so a failed
                        // load is shown to the user instead; a control closed while loading is
                        // left as it is.
                        try
                        {
                            Load();
                        }
                        catch (Exception vrlException)
                        {
                            if (!vrcView.IsControlDisposed)
                            {
                                IsEnabled = true;
                                Cl_Message.Messages.Error(vrlException.Message);
                            }
                        }
                    });
                    // A background thread, so an unfinished load does not keep the process alive
                    // when the program exits.
                    vrcLoadingThread.IsBackground = true;
                    vrcLoadingThread.Start();
                }
                else
                {
                    // On this path the control was never disabled, so the IsEnabled = true at the
                    // end of Load only keeps it enabled and keeps the progress bar hidden.
                    Load();
                }
            }
        }

        /// <summary>
        /// Gets the parent name and, when there is one, builds a container for each entry of
        /// GetViewsToSave. Each container loads its layout by parent name, control name, view key,
        /// program id and module id. With two views the published list goes from 0 to 1 to 2
        /// entries, and each step is a new List.
        /// </summary>
        private void Load()
        {
            lock (vrcSyncRoot)
            {
                Cl_GridHelper vrlGridHelper = new Cl_GridHelper();
                String vrlGridParentName = vrlGridHelper.GetParentName(vrcView as Control);

                if (vrlGridParentName != null)
                {
                    IDictionary<String, ISupportXtraSerializer> vrlViews = vrcView.GetViewsToSave();
                    foreach (KeyValuePair<String, ISupportXtraSerializer> vrlGrid in vrlViews)
                    {
                        Cl_GridContainer vrlContainer = new Cl_GridContainer(vrlGrid.Value, vrcView as Control, vrcView);
                        vrlContainer.Load(vrlGridParentName, vrcView.Name, vrlGrid.Key, vrcView.ProgramId, vrcView.ModuleId);
                        // A reader that took the reference after the first view sees one
                        // container, later two, never a list that is in the middle of Add.
                        vrcGridContainers = new List<Cl_GridContainer>(vrcGridContainers) { vrlContainer };
                    }
                }

                // Also reached when the parent name is null and no container was built. A throw in
                // the loop skips this line, and the catch in LoadData's thread then re-enables the
                // control.
                IsEnabled = true;
            }
        }

        /// <summary>
        /// The bar manager is merged into the menu of the single container whose view has the same
        /// Name as vrpGridView; if none matches, nothing happens, and if more than one matches,
        /// SingleOrDefault throws.
        /// </summary>
        public void MergeBarManager(ISupportXtraSerializer vrpGridView, BarManager vrpBarManager)
        {
            if (vrcView.IsViewControl)
            {
                // This runs on its own thread so the caller does not block while a background Load
                // holds the lock; it waits for that Load, which may not have taken the lock yet.
                new Thread(() =>
                {
                    if (vrcLoadingThread != null)
                    {
                        vrcLoadingThread.Join();
                    }

                    lock (vrcSyncRoot)
                    {
                        Cl_GridContainer vrlContainer =
                            vrcGridContainers.SingleOrDefault(c => GetName(c.GridView) == GetName(vrpGridView));
                        if (vrlContainer != null)
                        {
                            vrlContainer.Menu.MergeMenu(vrpBarManager);
                        }
                    }
                }).Start();
            }
        }

        /// <summary>
        /// Same join-then-lock pattern as MergeBarManager; the params array goes to MergePopup as
        /// given, even when it is empty.
        /// </summary>
        public void MergePopupMenu(ISupportXtraSerializer vrpGridView, params PopupMenu[] vrpPopupMenus)
        {
            if (vrcView.IsViewControl)
            {
                new Thread(() =>
                {
                    if (vrcLoadingThread != null)
                    {
                        vrcLoadingThread.Join();
                    }

                    lock (vrcSyncRoot)
                    {
                        Cl_GridContainer vrlContainer =
                            vrcGridContainers.SingleOrDefault(c => GetName(c.GridView) == GetName(vrpGridView));
                        if (vrlContainer != null)
                        {
                            vrlContainer.Menu.MergePopup(vrpPopupMenus);
                        }
                    }
                }).Start();
            }
        }

        public void Save()
        {
            if (vrcView.IsViewControl && !vrcView.SaveAs)
            {
                //Ogólne przeglądy użytkownika nie zapisują danych
                IEnumerable<Cl_GridContainer> vrlPrivateContainers = vrcGridContainers
                    .Where(c => c.Selected.TypeEnum == E_ViewType.Private);
                // Layouts are stored here, on the caller's thread and before the save thread
                // starts, so that thread writes what was stored at this call.
                foreach (var vrlContainer in vrlPrivateContainers)
                {
                    vrlContainer.StoreLayout();
                }

                Action vrlCall = () =>
                {
                    lock (vrcSyncRoot)
                    {
                        // An exception left on this thread would end the program, so a failed save
                        // is shown to the user instead.
                        try
                        {
                            foreach (Cl_GridContainer vrlContainer in vrcGridContainers)
                            {
                                vrlContainer.Save();
                            }
                        }
                        catch (Exception vrlException)
                        {
                            Cl_Message.Messages.Error(vrlException.Message);
                        }
                    }
                };
                // Unlike the loading thread, this one is not marked background, so the process
                // waits for a started save to finish.
                new Thread(vrlCall.Invoke) { Priority = ThreadPriority.BelowNormal }.Start();
            }
        }

        /// <summary>
        /// Runs on the calling thread and blocks while a Load or a background save holds the lock.
        /// </summary>
        protected internal void ShowContextMenu(ISupportXtraSerializer vrpGridView)
        {
            if (vrcView.IsViewControl)
            {
                lock (vrcSyncRoot)
                {
                    Cl_GridContainer vrlContainer =
                        vrcGridContainers.SingleOrDefault(c => GetName(c.GridView) == GetName(vrpGridView));
                    if (vrlContainer != null)
                    {
                        vrlContainer.Menu.ShowMenu();
                    }
                }
            }
        }

        /// <summary>
        /// Saves before the menu helpers are disposed; Save only starts the write thread and does
        /// not wait for it.
        /// </summary>
        public void Dispose()
        {
            if (vrcView.IsViewControl)
            {
                Save();
                IEnumerable<Cl_MenuHelper> vrlMenuHelpers = vrcGridContainers.Select(c => c.Menu);
                foreach (Cl_MenuHelper vrlHelper in vrlMenuHelpers)
                {
                    vrlHelper.Dispose();
                }
            }
        }

        /// <summary>
        /// Saves on each change reported while IsRestored is false, so changes made while the view
        /// is restored cause no save.
        /// </summary>
        public void GridChanged(Object sender, EventArgs e)
        {
            if (!vrcView.IsRestored)
            {
                Save();
            }
        }

        #endregion

        #region Private Methods


        /// <summary>
        /// Works for any view type, grid or pivot, by reading the public property named Name
        /// through reflection and calling ToString on its value. Single throws when the type has no
        /// such property.
        /// </summary>
        private String GetName(ISupportXtraSerializer vrpControl)
        {
            String vrlName = String.Empty;
            Type vrlType = vrpControl.GetType();

            List<PropertyInfo> vrlProperties = vrlType.GetProperties().ToList();
            PropertyInfo vrlNameProperty = vrlProperties.Single(x => x.Name == "Name");

            if (vrlNameProperty != null)
            {
                vrlName = vrlNameProperty.GetValue(vrpControl, null).ToString();
            }
            else
            {
                throw new ArgumentException("Nie udało się załadować nazwy widoku.");
            }
            return vrlName;
        }

        /// <summary>
        /// Write-only: true enables the control and hides the progress bar, and false does the
        /// reverse.
        /// </summary>
        private Boolean IsEnabled
        {
            set
            {
                // An ObjectDisposedException from a control closed during the call is ignored, so
                // a late load or error path ends quietly.
                try
                {
                    // From the loading thread both changes are marshalled with Invoke. Each
                    // delegate checks disposal again, because the control can close between the
                    // two calls.
                    if (vrcView.InvokeRequired)
                    {
                        vrcView.Invoke(
                            (MethodInvoker)delegate
                            {
                                if (!vrcView.IsControlDisposed)
                                {
                                    vrcView.Enabled = value;
                                }
                            });
                        vrcView.Invoke((MethodInvoker)delegate
                        {
                            if (!vrcView.IsControlDisposed)
                            {
                                vrcView.ViewControlManager.ProgressBar.Visible = !value;
                            }
                        });

                    }
                    else
                    {
                        vrcView.Enabled = value;
                        vrcView.ViewControlManager.ProgressBar.Visible = !value;
                    }
                }
                catch (ObjectDisposedException)
                {
                }


            }
        }

        #endregion
    }
}
