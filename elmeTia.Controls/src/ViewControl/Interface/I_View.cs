using System.Windows.Forms;
using elmeTia.Controls.BaseForms.Interface;

namespace elmeTia.Controls.ViewControl.Interface
{
    /// <summary>
    /// Edytor widoku: podgląd grida, na którym prezenter ustawia opcje i układ.
    /// </summary>
    public interface I_View : I_EntityBaseForm
    {
        Control GridControl { get; }
    }
}
