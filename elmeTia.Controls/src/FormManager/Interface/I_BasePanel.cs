using DevExpress.XtraBars;
using elmeTia.Controls.MenuManager.Entity;

namespace elmeTia.Controls.FormManager.Interface
{
    /// <summary>
    /// Panel modułu widziany przez menedżera paneli i prezenter panelu.
    /// </summary>
    public interface I_BasePanel
    {
        BarManager PanelBarManager { get; }
        bool IsBeingRestored { set; }
        ClE_Module Module { get; }
    }
}
