/*
 * Prepares a saved grid layout for editing. InitView puts a new GridView on the host GridControl,
 * copies the original view's settings into it, applies either the default layout or the given
 * bytes, and then binds a one-row table so that the columns show. Each option override changes the
 * main view only when the host is a GridControl whose MainView is a GridView, and otherwise does
 * nothing.
 */
namespace elmeTia.Controls.ViewControl.Presenter
{
    #region Using Directives

    using System;
    using System.Windows.Forms;

    using DevExpress.XtraGrid;
    using DevExpress.XtraGrid.Views.Grid;

    using elmeTia.Controls.ViewControl.Entity;
    using elmeTia.Controls.ViewControl.Interface;
    using elmeTia.Controls.ViewControl.Utilities;

using DevExpress.Utils.Serializing;

    #endregion

    public class ClP_ViewGrid : ClP_View
    {
        #region Constructors

        /// <summary>
        /// Passes everything to the ClP_View base, which exposes View and Entity.
        /// </summary>
        public ClP_ViewGrid(I_View vrpView, Byte[] vrpDefaultData, ClE_View vrpEntity)
            : base(vrpView, vrpDefaultData, vrpEntity)
        {
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Views that are not GridViews are ignored. Whether Entity.Data is null chooses the
        /// branch, while the bytes that are restored come from vrpDataToLoad.
        /// </summary>
        public override void InitView(ISupportXtraSerializer vrpOriginalView, Byte[] vrpDataToLoad)
        {
            if (vrpOriginalView is GridView)
            {
                // The new view becomes MainView before Assign, so the settings are copied onto a
                // view that is already attached to the control; false means the original view's
                // events are not copied.
                GridView vrlView = new GridView();
                (View.GridControl as GridControl).MainView = vrlView;
                vrlView.Assign(vrpOriginalView as GridView, false);

                if (Entity.Data == null)
                {
                    RestoreDefault();
                }
                else
                {
                    Cl_GridControlSaver vrlGridControlSaver = new Cl_GridControlSaver();
                    vrlGridControlSaver.RestoreGridData(vrlView, vrpDataToLoad);
                }

                // Runs after the restore, so the table gets the columns of the restored layout.
                FillDataSource(vrlView);
            }
        }

        public override void CheckFooterMenu(Boolean vrpCheck)
        {
            if (View.GridControl is GridControl && (View.GridControl as GridControl).MainView is GridView)
            {
                ((View.GridControl as GridControl).MainView as GridView).OptionsMenu.EnableFooterMenu = vrpCheck;
            }
        }

        public override void CheckColumnsAutoWidth(Boolean vrpCheck)
        {
            if (View.GridControl is GridControl && (View.GridControl as GridControl).MainView is GridView)
            {
                ((View.GridControl as GridControl).MainView as GridView).OptionsView.ColumnAutoWidth = vrpCheck;
            }
        }

        public override void ShowFooter(Boolean vrpShow)
        {
            if (View.GridControl is GridControl && (View.GridControl as GridControl).MainView is GridView)
            {
                ((View.GridControl as GridControl).MainView as GridView).OptionsView.ShowFooter = vrpShow;
            }
        }

        public override void AllowColumnMoving(Boolean vrpAllow)
        {
            if (View.GridControl is GridControl && (View.GridControl as GridControl).MainView is GridView)
            {
                ((View.GridControl as GridControl).MainView as GridView).OptionsCustomization.AllowColumnMoving = vrpAllow;
            }
        }

        /// <summary>
        /// Showing the auto-filter row also allows filtering, and hiding it forbids filtering, so
        /// the two options always stay equal.
        /// </summary>
        public override void ShowAutoFilterRow(Boolean vrpShow)
        {
            if (View.GridControl is GridControl && (View.GridControl as GridControl).MainView is GridView)
            {
                ((View.GridControl as GridControl).MainView as GridView).OptionsView.ShowAutoFilterRow = vrpShow;
                ((View.GridControl as GridControl).MainView as GridView).OptionsCustomization.AllowFilter = vrpShow;
            }
        }

        /// <summary>
        /// Besides setting the option, this expands or collapses the groups now, so the current
        /// groups match the new setting at once.
        /// </summary>
        public override void AutoExpandAllRows(Boolean vrpExpand)
        {
            if (View.GridControl is GridControl && (View.GridControl as GridControl).MainView is GridView)
            {
                ((View.GridControl as GridControl).MainView as GridView).OptionsBehavior.AutoExpandAllGroups = vrpExpand;
                if (vrpExpand)
                {
                    ((View.GridControl as GridControl).MainView as GridView).ExpandAllGroups();
                }
                else
                {
                    ((View.GridControl as GridControl).MainView as GridView).CollapseAllGroups();
                }
            }
        }

        public override void AllowSort(Boolean vrpAllowSort)
        {
            if (View.GridControl is GridControl && (View.GridControl as GridControl).MainView is GridView)
            {
                ((View.GridControl as GridControl).MainView as GridView).OptionsCustomization.AllowSort = vrpAllowSort;
            }
        }

        public override void ShowColumnMenu(Boolean vrpShow)
        {
            if (View.GridControl is GridControl && (View.GridControl as GridControl).MainView is GridView)
            {
                ((View.GridControl as GridControl).MainView as GridView).OptionsMenu.EnableColumnMenu = vrpShow;
            }
        }

        /// <summary>
        /// The group panel and permission to group are switched together, so grouping cannot be
        /// done without the panel.
        /// </summary>
        public override void ShowGroupPanel(Boolean vrpShow)
        {
            if (View.GridControl is GridControl && (View.GridControl as GridControl).MainView is GridView)
            {
                ((View.GridControl as GridControl).MainView as GridView).OptionsView.ShowGroupPanel = vrpShow;
                ((View.GridControl as GridControl).MainView as GridView).OptionsCustomization.AllowGroup = vrpShow;
            }
        }

        public override void ShowGroupedColumns(Boolean vrpShow)
        {
            if (View.GridControl is GridControl && (View.GridControl as GridControl).MainView is GridView)
            {
                ((View.GridControl as GridControl).MainView as GridView).OptionsView.ShowGroupedColumns = vrpShow;
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Builds one text column per distinct FieldName and adds a single row in which every cell
        /// holds the same text. For grid columns with the field names A, A and B, it makes two
        /// columns and one row. A grid with no columns gives a table with no columns and one empty
        /// row.
        /// </summary>
        private void FillDataSource(GridView vrpGrid)
        {
            System.Data.DataTable vrlDataSource = new System.Data.DataTable("test");
            for (int vrlIndex = 0; vrlIndex < vrpGrid.Columns.Count; vrlIndex++)
            {
                if (!vrlDataSource.Columns.Contains(vrpGrid.Columns[vrlIndex].FieldName))
                {
                    vrlDataSource.Columns.Add(vrpGrid.Columns[vrlIndex].FieldName);
                }
            }

            object[] vrlValues = new object[vrlDataSource.Columns.Count];
            for (int vrlIndex = 0; vrlIndex < vrlDataSource.Columns.Count; vrlIndex++)
            {
                vrlValues[vrlIndex] = "Dane";
            }

            vrlDataSource.Rows.Add(vrlValues);

            // A host that is not a GridControl gets no data source and makes this method throw an
            // ArgumentException.
            if (View.GridControl is GridControl)
            {
                (View.GridControl as GridControl).DataSource = vrlDataSource;
            }
            else
            {
                throw new ArgumentException("Wybrano zły typ kontrolki.");
            }
        }

        #endregion
    }
}
