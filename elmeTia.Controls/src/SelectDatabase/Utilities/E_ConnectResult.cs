/*
 * Result of a connection step: nothing, a database chosen, or a license chosen.
 */
namespace elmeTia.Controls.SelectDatabase.Utilities
{
    public enum E_ConnectResult
    {
        None,
        DatabaseSelected,
        LicenseSelected
    }
}
