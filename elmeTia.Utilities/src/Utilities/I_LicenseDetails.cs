using System.Collections.Generic;

namespace elmeTia.Utilities.Utilities
{
    /// <summary>
    /// Licencjonowany program: nazwa z pierwszej linii licencji, identyfikator, system i skrypty SQL.
    /// </summary>
    public interface I_LicenseDetails
    {
        string LicenseName { get; }
        int ProgramId { get; }
        E_SystemType System { get; }
        IEnumerable<string> Scripts { get; }
    }

    /// <summary>
    /// System InsERT, z którym pracuje program.
    /// </summary>
    public enum E_SystemType
    {
        Navireo,
        Subiekt
    }
}
