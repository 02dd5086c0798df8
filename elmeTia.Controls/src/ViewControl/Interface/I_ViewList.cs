/*
 * Contract for a list of ClE_View items that also exposes the grid container it works on.
 */
using elmeTia.Controls.BaseForms.Interface;
using elmeTia.Controls.ViewControl.Entity;
using elmeTia.Controls.ViewControl.Utilities;

namespace elmeTia.Controls.ViewControl.Interface
{
    public interface I_ViewList : I_BaseList<ClE_View>
    {
        Cl_GridContainer GridContainer { get; }
    }
}
