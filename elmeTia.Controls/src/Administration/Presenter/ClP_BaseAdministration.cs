/*
 * Presenter for the settings window that hands every parameter operation to Binder, which the
 * caller assigns. With Binder left null, binding and saving silently do nothing. LoadDataSources
 * is empty, since no dictionaries are loaded here.
 */
using System.Windows.Forms;
using elmeTia.Controls.Administration.PropertyBinder;
using elmeTia.Controls.BaseForms.Interface;
using elmeTia.Controls.BaseForms.Presenter;
using elmeTia.Utilities;

namespace elmeTia.Controls.Administration.Presenter
{
    /// <summary>
    /// Prezenter okna ustawień: parametry programu powiązane z kontrolkami.
    /// </summary>
    public class ClP_BaseAdministration : ClP_BaseForm
    {
        public ClP_BaseAdministration(I_BaseForm vrpView)
            : base(vrpView)
        {
        }

        /// <summary>
        /// Assign this before calling BindToControls, BindToParameters or Save, or those calls have
        /// no effect.
        /// </summary>
        public I_Bindable<Control> Binder { get; set; }

        public override void LoadDataSources()
        {
        }

        public void BindToParameters()
        {
            if (Binder != null) Binder.ConnectControlValuesToParameters();
        }

        public void BindToControls()
        {
            if (Binder != null) Binder.ConnectParameterValuesToControls();
        }

        protected internal override void Save()
        {
            // Save only calls SaveParameters and does not copy control values itself;
            // BindToParameters does that copying.
            if (Binder != null) Binder.SaveParameters();
        }

        public bool IsParamTableExists()
        {
            // Lets the caller check whether the parameter table exists before binding to it.
            return new Cl_DatabaseManager().IsTableExists("tb_par_Parameter");
        }
    }
}
