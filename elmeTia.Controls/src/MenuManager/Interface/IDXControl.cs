using System.Windows.Forms;

namespace elmeTia.Controls.MenuManager.Interface
{
    /// <summary>
    /// Widok modułu tworzony z menu (panel albo forma).
    /// </summary>
    public interface IDXControl
    {
        Control Control { get; }
    }
}
