namespace elmeTia.Controls.MenuManager.Utilities
{
    /// <summary>
    /// Rodzaj elementu menu (md_type).
    /// </summary>
    public enum E_Module : short
    {
        Group = 0,
        Module = 1,
        Submodule = 2
    }
}
