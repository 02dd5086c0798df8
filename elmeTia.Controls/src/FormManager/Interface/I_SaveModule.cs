/*
 * Data exposed by a window that saves module variants: the save kind, current and new module,
 * panel, program id and existing modules.
 */
using System.Collections.Generic;
using elmeTia.Controls.FormManager.Utilities;
using elmeTia.Controls.FormManager.View;
using elmeTia.Controls.MenuManager.Entity;

namespace elmeTia.Controls.FormManager.Interface
{
    /// <summary>
    /// Okno zapisu wariantu modułu.
    /// </summary>
    public interface I_SaveModule
    {
        E_SaveVariant SaveType { get; }
        ClE_Module Module { get; }
        ClE_Module NewModule { get; }
        UC_Panel Panel { get; }
        int ProgramId { get; }
        IEnumerable<ClE_Module> ModuleList { get; }
    }
}
