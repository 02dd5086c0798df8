/*
 * Builds a filterable list presenter for any reference type T by passing the view to
 * ClP_FilterableBaseList.
 */
using elmeTia.Controls.BaseForms.Interface;

namespace elmeTia.Controls.BaseForms.Presenter
{
    public partial class ClP_SimpleFilterableList<T> : ClP_FilterableBaseList<T>
        where T : class
    {
        public ClP_SimpleFilterableList(I_BaseList<T> vrpView)
            : base(vrpView) { }
    }
}
