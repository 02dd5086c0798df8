/*
 * View contract for the menu editor: it receives a user list and exposes the modules being edited
 * and the chosen user id.
 */
using System.Collections.Generic;
using elmeTia.Controls.MenuManager.Entity;

namespace elmeTia.Controls.MenuManager.Interface
{
    /// <summary>
    /// Widok edytora menu.
    /// </summary>
    public interface I_MenuManager
    {
        List<ClE_User> UserList { set; }
        IEnumerable<ClE_Module> ModulesDataSource { get; }
        int UserId { get; }
    }
}
