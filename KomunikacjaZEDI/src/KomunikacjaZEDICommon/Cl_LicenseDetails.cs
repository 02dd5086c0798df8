using System.Collections.Generic;
using elmeTia.Utilities.Utilities;

namespace KomunikacjaZEDICommon
{
    /// <summary>
    /// Licencja programu dla Subiekta: identyfikator programu i skrypty SQL instalowane w bazie
    /// </summary>
    public class Cl_LicenseDetails : I_LicenseDetails
    {
        public const int cnsProgramId = 4;

        public string LicenseName => "KomunikacjaZEDI";

        public int ProgramId => cnsProgramId;

        public E_SystemType System => E_SystemType.Subiekt;

        public IEnumerable<string> Scripts => new[]
        {
            "elmeTia.Utilities.sql", "elmeTia.Controls.sql", "elmeTia.Product.sql", "KomunikacjaZEDI.sql"
        };
    }
}
