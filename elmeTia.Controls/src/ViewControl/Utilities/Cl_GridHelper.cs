/*
 * Builds a name path for a control from the user controls and forms that contain it; plain
 * controls in between add nothing.
 */
using System.Windows.Forms;

namespace elmeTia.Controls.ViewControl.Utilities
{
    internal class Cl_GridHelper
    {
        public string GetParentName(Control vrpControl)
        {
            if (vrpControl == null)
                return null;
            var vrlIsContainer = vrpControl is UserControl || vrpControl is Form;
            // The outermost container is named by its full type name and assembly name. Each
            // nested container then appends "." and its Name.
            if (vrlIsContainer && vrpControl.Parent == null)
                return string.Format("{0}, {1}", vrpControl.GetType().FullName, vrpControl.GetType().Assembly.GetName().Name);
            if (vrlIsContainer)
                return GetParentName(vrpControl.Parent) + "." + vrpControl.Name;
            return GetParentName(vrpControl.Parent);
        }
    }
}
