/*
 * Declares the single parameter a program license needs. The parameter name and the base program
 * id both come from the license details, and the description is built from the common program
 * name.
 */
using elmeTia.Utilities.Parameter;
using elmeTia.Utilities.Parameter.Utilities;
using elmeTia.Utilities.Utilities;

namespace elmeTia.Utilities
{
    internal class Cl_ProgramLicenseParameters : Cl_ParameterBase
    {
        private readonly I_Common vrcCommon;
        private readonly I_LicenseDetails vrcLicenseType;

        public Cl_ProgramLicenseParameters(I_Common vrpCommon, I_LicenseDetails vrpLicenseType): base(vrpLicenseType)
        {
            vrcCommon = vrpCommon;
            vrcLicenseType = vrpLicenseType;
        }

        protected override void Init()
        {
            InitParam(vrcLicenseType.LicenseName, string.Format("Licencja programu {0}.", vrcCommon.ProgramName));
        }
    }
}
