/*
 * Prepares a saved pivot grid layout for editing. InitView works on the host PivotGridControl
 * itself, applies either the default layout or the given bytes, and then binds a one-row table
 * built from the pivot's fields. Only three options are overridden here, and each acts only when
 * the host is a PivotGridControl.
 */
namespace elmeTia.Controls.ViewControl.Presenter
{
    #region Using Directives

    using System;
    using System.Windows.Forms;

    using DevExpress.XtraGrid;
    using DevExpress.XtraGrid.Views.Grid;
    using DevExpress.XtraPivotGrid;

    using elmeTia.Controls.ViewControl.Entity;
    using elmeTia.Controls.ViewControl.Interface;
    using elmeTia.Controls.ViewControl.Utilities;

    using DevExpress.Utils.Serializing;
    using PivotGridField = DevExpress.XtraPivotGrid.PivotGridField;

    #endregion

    public class ClP_ViewPivotGrid : ClP_View
    {
        #region Constructors

        public ClP_ViewPivotGrid(I_View vrpView, Byte[] vrpDefaultData, ClE_View vrpEntity)
            : base(vrpView, vrpDefaultData, vrpEntity)
        {
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Unlike the grid version, no new view is made: vrlNewView is the host control, and
        /// vrpOriginalView is only used for the type check. Whether Entity.Data is null chooses
        /// between the default layout and vrpDataToLoad.
        /// </summary>
        public override void InitView(ISupportXtraSerializer vrpOriginalView, Byte[] vrpDataToLoad)
        {
            if (vrpOriginalView is PivotGridControl)
            {
                PivotGridControl vrlNewView = View.GridControl as PivotGridControl;

                if (Entity.Data == null)
                {
                    RestoreDefault();
                }
                else
                {
                    Cl_PivotGridSaver vrlSaver = new Cl_PivotGridSaver();
                    vrlSaver.RestoreGridData(vrlNewView, vrpDataToLoad);
                }

                FillPivotDataSource(vrlNewView);
            }
        }

        /// <summary>
        /// Column moving maps to the pivot's AllowDrag option.
        /// </summary>
        public override void AllowColumnMoving(Boolean vrpAllow)
        {
            if (View.GridControl is PivotGridControl)
            {
                (View.GridControl as PivotGridControl).OptionsCustomization.AllowDrag = vrpAllow;
            }
        }

        public override void AllowSort(Boolean vrpAllowSort)
        {
            if (View.GridControl is PivotGridControl)
            {
                (View.GridControl as PivotGridControl).OptionsCustomization.AllowSort = vrpAllowSort;
            }
        }

        /// <summary>
        /// The column menu setting maps to permission to open the pivot's customization form.
        /// </summary>
        public override void ShowColumnMenu(Boolean vrpShow)
        {
            if (View.GridControl is PivotGridControl)
            {
                (View.GridControl as PivotGridControl).OptionsCustomization.AllowCustomizationForm = vrpShow;
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// One text column per distinct field FieldName and a single row in which each cell holds
        /// the same text. Two fields sharing a FieldName give one column. A host that is not a
        /// PivotGridControl makes this method throw an ArgumentException.
        /// </summary>
        private void FillPivotDataSource(PivotGridControl vrpView)
        {
            System.Data.DataTable vrlDataSource = new System.Data.DataTable("test");
            for (int vrlIndex = 0; vrlIndex < vrpView.Fields.Count; vrlIndex++)
            {
                if (!vrlDataSource.Columns.Contains(vrpView.Fields[vrlIndex].FieldName))
                {
                    vrlDataSource.Columns.Add(vrpView.Fields[vrlIndex].FieldName);
                }
            }

            object[] vrlValues = new object[vrlDataSource.Columns.Count];
            for (int vrlIndex = 0; vrlIndex < vrlDataSource.Columns.Count; vrlIndex++)
            {
                vrlValues[vrlIndex] = "Dane";
            }

            vrlDataSource.Rows.Add(vrlValues);

            if (View.GridControl is PivotGridControl)
            {
                (View.GridControl as PivotGridControl).DataSource = vrlDataSource;
            }
            else
            {
                throw new ArgumentException("Wybrano zły typ kontrolki.");
            }
        }     
        
        #endregion
    }
}
