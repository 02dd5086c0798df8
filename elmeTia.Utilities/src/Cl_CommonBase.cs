using elmeTia.Utilities.Utilities;

namespace elmeTia.Utilities
{
    /// <summary>
    /// Klasa bazowa ułatwiająca implementacje interfejsu z metodami komunikatów
    /// </summary>
    public abstract class Cl_CommonBase : I_Common, I_ProgramName
    {
        /// <summary>
        /// Set only through the explicit I_Common.CurrentLicense setter; LicenseDetails stays null
        /// until then.
        /// </summary>
        private I_LicenseDetails vrcLicenseDetails;

        /// <summary>
        /// Aktualna wersja programu. Np.: 1.0.0.9
        /// </summary>
        public abstract string ProgramVersion { get; }

        /// <summary>
        /// Aktualna nazwa programu. Używana w systemie m.in. do wyświetlania komunikatów użytkownikowi
        /// </summary>
        public abstract string ProgramName { get; }

        /// <summary>
        /// Obiekt do odczytu informacji z pliku licencyjnegos
        /// </summary>
        public I_LicenseDetails LicenseDetails
        {
            get { return vrcLicenseDetails; }
        }

        /// <summary>
        /// Explicit implementation hides the setter from ordinary users of the class while still
        /// letting I_Common callers assign it.
        /// </summary>
        I_LicenseDetails I_Common.CurrentLicense
        {
            get { return vrcLicenseDetails; }
            set { vrcLicenseDetails = value; }
        }
    }
}
