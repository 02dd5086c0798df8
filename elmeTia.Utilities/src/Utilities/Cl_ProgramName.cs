using System.Windows.Forms;

namespace elmeTia.Utilities.Utilities
{
    /// <summary>
    /// Domyślna nazwa programu: nazwa produktu uruchomionej aplikacji.
    /// </summary>
    public class Cl_ProgramName : I_ProgramName
    {
        public string ProgramName
        {
            get { return Application.ProductName; }
        }
    }
}
