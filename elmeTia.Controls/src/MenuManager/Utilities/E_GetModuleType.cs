/*
 * Which kinds of menu items to fetch: modules, submodules, or both.
 */
namespace elmeTia.Controls.MenuManager.Utilities
{
    public enum E_GetModuleType
    {
        Module,
        Submodule,
        Both
    }
}
