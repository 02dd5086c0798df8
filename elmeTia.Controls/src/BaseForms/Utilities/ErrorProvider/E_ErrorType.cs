namespace elmeTia.Controls.BaseForms.Utilities.ErrorProvider
{
    /// <summary>
    /// Rodzaj błędu walidacji (nazwy jak w DXErrorProvider.ErrorType).
    /// </summary>
    public enum E_ErrorType
    {
        None,
        Default,
        Information,
        Warning,
        Critical
    }
}
