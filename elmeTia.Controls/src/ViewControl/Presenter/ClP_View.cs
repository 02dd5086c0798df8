/*
 * Presenter for editing one saved grid view. It keeps the grid data given at construction so the
 * default can be restored. On save it copies the grid control's current data into the entity and
 * writes it through ClM_View, inside a transaction it opens and commits itself. The option methods
 * are empty virtual hooks for derived presenters.
 */
using System.Data.SqlClient;
using elmeTia.Controls.BaseForms.Presenter;
using elmeTia.Controls.ViewControl.Entity;
using elmeTia.Controls.ViewControl.Interface;
using elmeTia.Controls.ViewControl.Manager;
using elmeTia.Utilities;

namespace elmeTia.Controls.ViewControl.Presenter
{
    public class ClP_View : ClP_EntityBaseFormGeneric<ClE_View>
    {
        #region Private

        /// <summary>
        /// Holds the grid data given at construction; RestoreDefault reloads the grid from it, and
        /// nothing here changes it.
        /// </summary>
        private byte[] vrcDefaultData;

        #endregion Private

        #region Constructors

        public ClP_View(I_View vrpView, byte[] vrpDefaultData, ClE_View vrpEntity)
            : base(vrpView, vrpEntity)
        {
            vrcDefaultData = vrpDefaultData;
        }

        #endregion Constructors

        #region Metody

        public override void LoadDataSources()
        { }

        /// <summary>
        /// Przygotowuje podgląd edytowanego widoku na kontrolce widoku edytora.
        /// </summary>
        public virtual void InitView(DevExpress.Utils.Serializing.ISupportXtraSerializer vrpOriginalView, byte[] vrpDataToLoad)
        { }

        /// <summary>
        /// View.GridControl must implement I_ViewControl; otherwise the as-cast gives null and the
        /// call throws NullReferenceException.
        /// </summary>
        public virtual void RestoreDefault()
        {
            (View.GridControl as I_ViewControl).RestoreGridData(vrcDefaultData);
        }

        /// <summary>
        /// This method and the option methods after it do nothing here and exist to be overridden.
        /// </summary>
        public virtual void CheckFooterMenu(bool vrpCheck)
        { }

        public virtual void CheckColumnsAutoWidth(bool vrpCheck)
        { }

        public virtual void ShowFooter(bool vrpShow)
        { }

        public virtual void AllowColumnMoving(bool vrpAllow)
        { }

        public virtual void ShowAutoFilterRow(bool vrpShow)
        { }

        public virtual void AutoExpandAllRows(bool vrpExpand)
        { }

        public virtual void AllowSort(bool vrpAllowSort)
        { }

        public virtual void ShowColumnMenu(bool vrpShow)
        { }

        public virtual void ShowGroupPanel(bool vrpShow)
        { }

        public virtual void ShowGroupedColumns(bool vrpShow)
        { }

        protected virtual void FillDataSource()
        { }

        #endregion Metody

        #region Protected

        /// <summary>
        /// Saving goes ahead only when the base OnSaving returns true; otherwise nothing is written
        /// and false is returned.
        /// </summary>
        protected internal override bool OnSaving()
        {
            if (base.OnSaving())
            {
                // The grid's current data is copied into the entity first, so the saved record
                // reflects what the grid shows at this moment.
                Entity.Data = (View.GridControl as I_ViewControl).GetGridData();

                var _CM_View = new ClM_View(Cl_Connection.ConnectionString);

                using (var _Connection = new SqlConnection(Cl_Connection.ConnectionString))
                {
                    _Connection.Open();

                    SqlTransaction _Transaction = _Connection.BeginTransaction();
                    try
                    {
                        _CM_View.ViewSave(Entity, _Transaction);

                        _Transaction.Commit();
                    }
                    catch
                    {
                        if (_Transaction != null)
                            _Transaction.Rollback();

                        // After the rollback the exception is rethrown, so a failed save never
                        // returns true.
                        throw;
                    }
                }

                return true;
            }

            return false;
        }

        #endregion Protected

        #region Properties

        /// <summary>
        /// Gives null when the base view object does not implement I_View.
        /// </summary>
        protected I_View View
        {
            get
            {
                return vrcView as I_View;
            }
        }

        #endregion Properties
    }
}
