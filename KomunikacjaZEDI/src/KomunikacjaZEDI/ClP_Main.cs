using System.Collections.Generic;
using elmeTia.Controls.FormManager.Presenter;
using elmeTia.Utilities;
using elmeTia.Utilities.Utilities;
using KomunikacjaZEDICommon;

namespace KomunikacjaZEDI
{
    /// <summary>
    /// Prezenter formy głównej: dane programu i jego licencje
    /// </summary>
    public class ClP_Main : ClP_MainBaseForm
    {
        #region Constructors

        public ClP_Main(Frm_Main vrpView) : base(vrpView)
        {
        }

        #endregion

        #region Methods

        public override I_Common GetCommonObject()
        {
            return Cl_Common.Common;
        }

        public override IEnumerable<I_LicenseDetails> GetLicenses()
        {
            return new I_LicenseDetails[] { new Cl_LicenseDetails() };
        }

        /// <summary>
        /// Po sprawdzeniu licencji: operator systemu ERP z parametrów programu
        /// </summary>
        public override void ProgramLoaded()
        {
            Cl_Common.SetSphereOperator();
        }

        #endregion
    }
}
