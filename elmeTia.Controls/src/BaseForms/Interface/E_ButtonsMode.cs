namespace elmeTia.Controls.BaseForms.Interface
{
    /// <summary>
    /// Zestaw przycisków formatki bazowej.
    /// </summary>
    public enum E_ButtonsMode
    {
        SaveAndCancel,
        CloseOnly,
        OkAndCancel,
        ChooseAndCancel,
        ChooseAndClose
    }
}
