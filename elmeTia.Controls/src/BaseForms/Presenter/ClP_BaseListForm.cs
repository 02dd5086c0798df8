/*
 * Presenter for list forms that passes its view to ClP_BaseForm and overrides LoadDataSources with
 * an empty body, so it loads no data itself.
 */
using elmeTia.Controls.BaseForms.Interface;

namespace elmeTia.Controls.BaseForms.Presenter
{
    /// <summary>
    /// Klasa bazowa dla list programu.
    /// </summary>
    public class ClP_BaseListForm : ClP_BaseForm
    {
        public ClP_BaseListForm(I_BaseForm vrpView)
            : base(vrpView)
        { }

        public override void LoadDataSources()
        {
        }
    }
}
