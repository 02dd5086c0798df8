namespace elmeTia.Controls.ViewControl.Entity
{
    /// <summary>
    /// Rodzaj widoku (vw_type): prywatny użytkownika albo publiczny.
    /// </summary>
    public enum E_ViewType : byte
    {
        Private = 0,
        Public = 1
    }
}
