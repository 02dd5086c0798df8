namespace elmeTia.Controls.MenuManager.Interface
{
    /// <summary>
    /// Moduł lub submoduł menu, który da się otworzyć.
    /// </summary>
    public interface I_Module
    {
        short Type { get; }
        bool Default { get; }
        int GetModuleId();
        string GetControlName();
        IDXControl CreateControl();
    }
}
