/*
 * Handles the list of saved views of one grid container. Edit, Add and Duplicate open the editor
 * through the container's ViewControl.ShowView, and Remove deletes after the user confirms. After
 * a change, the container reloads its views and the list shows only those whose Default is false.
 * The last private view cannot be removed, and the flag passed to the editor is false for it and
 * for a public view owned by another user.
 */
namespace elmeTia.Controls.ViewControl.Presenter
{
    #region Using Directives

    using System;
    using System.Linq;

    using elmeTia.Controls.BaseForms.Presenter;
    using elmeTia.Controls.Utilities;
    using elmeTia.Controls.ViewControl.Entity;
    using elmeTia.Controls.ViewControl.Interface;
    using elmeTia.Controls.ViewControl.Manager;
    using elmeTia.Controls.ViewControl.Utilities;
    using elmeTia.Utilities;

    #endregion

    internal class ClP_ViewList : ClP_FilterableBaseList<ClE_View>
    {
        #region Properties

        /// <summary>
        /// Casts the base view field to I_ViewList; it is null when the view does not implement it.
        /// </summary>
        private I_ViewList View
        {
            get
            {
                return this.vrcView as I_ViewList;
            }
        }

        #endregion

        #region Constructors

        internal ClP_ViewList(I_ViewList vrpView)
            : base(vrpView)
        {
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// For a private view, the flag is true only when more than one private view exists: two
        /// private views give true and one gives false. For a public view, the flag is true only
        /// when its UserId equals the current user's id.
        /// </summary>
        public override Boolean Edit(ClE_View vrpChoosedObject)
        {
            Boolean vrlReadOnly =
                vrpChoosedObject.TypeEnum == E_ViewType.Private && View.GridContainer.Views.
                Where(v => v.TypeEnum == E_ViewType.Private).Count() == 1;

            if (vrpChoosedObject.TypeEnum == E_ViewType.Public)
            {
                vrlReadOnly = vrpChoosedObject.UserId != Cl_ProgramProperties.vrsUserId;
            }

            return ShowView(vrpChoosedObject, this.View.GridContainer.GridView,
                this.View.GridContainer.GetDefaultData(), !vrlReadOnly, vrpChoosedObject.Data);
        }

        /// <summary>
        /// Returns false with a warning for the last private view, and false when the user
        /// declines. It returns true only after the deletion, the reload of the views and the
        /// rebinding of the list.
        /// </summary>
        public override Boolean Remove(ClE_View vrpChoosedObject)
        {
            if (vrpChoosedObject.TypeEnum == E_ViewType.Private)
            {
                if (View.GridContainer.Views.Where(v => v.TypeEnum == E_ViewType.Private).Count() == 1)
                {
                    Cl_Message.Messages.Warning("Nie można usunąć ostatniego prywatnego widoku.");
                    return false;
                }
            }

            if (
                Cl_Message.Messages.Question("Czy na pewno chcesz usunąć wybrany widok?"))
            {
                ClM_View vrlRepository = new ClM_View(Cl_Connection.ConnectionString);
                vrlRepository.ViewDelete(vrpChoosedObject);
                View.GridContainer.RefreshViews();
                View.DataSource = View.GridContainer.Views.Where(v => v.Default == false).ToList();

                return true;
            }

            return false;
        }

        /// <summary>
        /// The new entity is only tied to the container's view-control id. The default layout is
        /// passed both as the default and as the data to load, and the editor gets the flag set to
        /// true.
        /// </summary>
        public override Boolean Add()
        {
            ClE_View vrlView = new ClE_View() { ViewControlId = this.View.GridContainer.ViewControlEntity.Id };
            return this.ShowView(vrlView, this.View.GridContainer.GridView,
                this.View.GridContainer.GetDefaultData(), true, this.View.GridContainer.GetDefaultData());
        }

        /// <summary>
        /// Copies the current view's bytes into a new array, so edits to the copy leave the
        /// original's Data alone. The owner becomes the current user and Id is not copied. The
        /// editor's result is not returned.
        /// </summary>
        public void Duplicate()
        {
            ClE_View vrlOriginal = View.GetCurrentObject() as ClE_View;
            ClE_View vrlDuplicate = new ClE_View();
            
            vrlDuplicate.Data = new Byte[vrlOriginal.Data.Length];
            Array.Copy(vrlOriginal.Data, vrlDuplicate.Data, vrlOriginal.Data.Length);
            vrlDuplicate.Description = vrlOriginal.Description;
            vrlDuplicate.Name = vrlOriginal.Name;
            vrlDuplicate.TypeEnum = vrlOriginal.TypeEnum;
            vrlDuplicate.UserId = Cl_ProgramProperties.vrsUserId;
            vrlDuplicate.ViewControlId = vrlOriginal.ViewControlId;

            this.ShowView(vrlDuplicate, this.View.GridContainer.GridView,
                this.View.GridContainer.GetDefaultData(), true, vrlDuplicate.Data);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Returns true only when the editor reports success. Only then are the views reloaded, the
        /// list rebound to the non-default views and the data source refreshed.
        /// </summary>
        private Boolean ShowView(ClE_View vrpView, DevExpress.Utils.Serializing.ISupportXtraSerializer vrpGrid,
            Byte[] vrpDefaultData, Boolean vrpCanEditRange, Byte[] vrpDataToLoad)
        {
            Boolean vrlResult = false;
            if (View.GridContainer.ViewControl.ShowView(vrpView, vrpGrid, vrpDefaultData, vrpCanEditRange, vrpDataToLoad))
            {
                View.GridContainer.RefreshViews();
                View.DataSource = View.GridContainer.Views.Where(v => v.Default == false).ToList();
                RefreshDataSource();
                vrlResult = true;
            }
            return vrlResult;
        }

        /// <summary>
        /// Left empty because the methods above set DataSource themselves after each change.
        /// </summary>
        protected internal override void LoadDataSource()
        {
        }

        #endregion
    }
}
