using System.Collections.Generic;
using System.Windows.Forms;

namespace elmeTia.Controls.FormManager.Helper
{
    public static class Cl_ControlHelper
    {
        /// <summary>
        /// Zwraca kontrolki typu T zagnieżdżone w kontrolce (w głąb drzewa kontrolek).
        /// </summary>
        public static IEnumerable<T> GetControls<T>(Control vrpParent)
        {
            foreach (Control vrlControl in vrpParent.Controls)
            {
                if (vrlControl is T) yield return (T)(object)vrlControl;
                foreach (T vrlChild in GetControls<T>(vrlControl)) yield return vrlChild;
            }
        }
    }
}
