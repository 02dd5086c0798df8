/*
 * Pivot grid view editor: the base form gets a fresh Cl_ViewPivotGrid preview, and a
 * ClP_ViewPivotGrid presenter loads the layout into it.
 */
using DevExpress.Utils.Serializing;
using elmeTia.Controls.ViewControl.Entity;
using elmeTia.Controls.ViewControl.Presenter;

namespace elmeTia.Controls.ViewControl.View
{
    /// <summary>
    /// Kreator widoku tabeli przestawnej.
    /// </summary>
    public class Frm_ViewPivotGrid : Frm_View
    {
        public Frm_ViewPivotGrid(ClE_View vrpView, ISupportXtraSerializer vrpGrid, byte[] vrpDefaultData, bool vrpCanEditRange, byte[] vrpDataToLoad)
            : base(vrpView, new Cl_ViewPivotGrid { IsViewControl = false }, vrpCanEditRange)
        {
            vrcPresenter = new ClP_ViewPivotGrid(this, vrpDefaultData, vrpView);
            Presenter.InitView(vrpGrid, vrpDataToLoad);
        }

        protected override bool[] GetOptionValues()
        {
            var vrlOptions = (GridControl as Cl_ViewPivotGrid).OptionsCustomization;
            // Only slots 0, 4 and 6 map to pivot options (customization form, drag, sort); the
            // other seven are fixed at false so that the array keeps ten entries.
            return new[] { vrlOptions.AllowCustomizationForm, false, false, false, vrlOptions.AllowDrag, false, vrlOptions.AllowSort, false, false, false };
        }
    }
}
