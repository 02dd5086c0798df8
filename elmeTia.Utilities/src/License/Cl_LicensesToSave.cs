using System.Collections.Generic;

namespace elmeTia.Utilities.License
{
    /// <summary>
    /// Licencje wczytane przed utworzeniem tabeli parametrów; zapisywane po wykonaniu skryptów.
    /// </summary>
    public static class Cl_LicensesToSave
    {
        public static readonly List<ClE_LicenseToSave> Licenses = new List<ClE_LicenseToSave>();
    }

    /// <summary>
    /// Licencja programu oczekująca na zapis.
    /// </summary>
    public class ClE_LicenseToSave
    {
        public ClE_LicenseToSave(int vrpProgramId, string vrpProgramName, string vrpLicense)
        {
            ProgramId = vrpProgramId;
            ProgramName = vrpProgramName;
            License = vrpLicense;
        }

        public int ProgramId { get; private set; }
        public string ProgramName { get; private set; }
        public string License { get; private set; }
    }
}
