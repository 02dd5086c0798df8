namespace elmeTia.Utilities.License
{
    /// <summary>
    /// Wynik weryfikacji licencji.
    /// </summary>
    public enum E_LicenseVerification
    {
        LicenseOK,
        LicenseRejected,
        WrongVAT,
        explicitSelect
    }
}
