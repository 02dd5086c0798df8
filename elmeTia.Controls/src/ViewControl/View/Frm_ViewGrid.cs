/*
 * Grid view editor: it hands the base form a fresh Cl_ViewGrid preview, then creates a
 * ClP_ViewGrid presenter and has it load the grid layout into that preview. The values of the base
 * form's option checkboxes come from the preview's GridView options.
 */
using DevExpress.Utils.Serializing;
using DevExpress.XtraGrid.Views.Grid;
using elmeTia.Controls.ViewControl.Entity;
using elmeTia.Controls.ViewControl.Presenter;

namespace elmeTia.Controls.ViewControl.View
{
    /// <summary>
    /// Kreator widoku grida (GridView).
    /// </summary>
    public class Frm_ViewGrid : Frm_View
    {
        public Frm_ViewGrid(ClE_View vrpView, ISupportXtraSerializer vrpGrid, byte[] vrpDefaultData, bool vrpCanEditRange, byte[] vrpDataToLoad)
            : base(vrpView, new Cl_ViewGrid { IsViewControl = false }, vrpCanEditRange)
        {
            vrcPresenter = new ClP_ViewGrid(this, vrpDefaultData, vrpView);
            Presenter.InitView(vrpGrid, vrpDataToLoad);
        }

        protected override bool[] GetOptionValues()
        {
            GridView vrlView = (GridControl as Cl_ViewGrid).MainView as GridView;
            // If the main view is not a GridView, ten false values keep indices 0 to 9 valid for
            // the base form.
            if (vrlView == null) return new bool[10];
            return new[]
            {
                vrlView.OptionsMenu.EnableColumnMenu, vrlView.OptionsView.ShowGroupPanel, vrlView.OptionsView.ShowGroupedColumns,
                vrlView.OptionsBehavior.AutoExpandAllGroups, vrlView.OptionsCustomization.AllowColumnMoving, vrlView.OptionsView.ShowAutoFilterRow,
                vrlView.OptionsCustomization.AllowSort, vrlView.OptionsView.ShowFooter, vrlView.OptionsMenu.EnableFooterMenu, vrlView.OptionsView.ColumnAutoWidth
            };
        }
    }
}
