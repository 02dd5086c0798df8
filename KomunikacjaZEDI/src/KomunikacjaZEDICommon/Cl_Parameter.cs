/*
 * Registers the program's settings under the license program id, declaring each parameter in Init
 * by its Cl_ParameterName key and a description. Entries fall into three groups: some passed with
 * only name and description, on/off switches given false as their default, and entries that may
 * stay empty, routed through InitOptionalParam. Cl_Common.Parameter creates one instance lazily on
 * first access, and SetSphereOperator reads the operator and password from it.
 */
using System;
using elmeTia.Utilities.Parameter;
using elmeTia.Utilities.Parameter.Utilities;

namespace KomunikacjaZEDICommon
{
    /// <summary>
    /// Parametry programu
    /// </summary>
    public class Cl_Parameter : Cl_ParameterBase
    {
        /// <summary>
        /// Passes Cl_LicenseDetails.cnsProgramId (4) to the base, the same value the license
        /// reports as ProgramId.
        /// </summary>
        public Cl_Parameter() : base(Cl_LicenseDetails.cnsProgramId)
        {
        }

        /// <summary>
        /// Every key comes from a Cl_ParameterName constant, so adding a setting needs a constant
        /// there and a call in the matching group here.
        /// </summary>
        protected override void Init()
        {
            // Wymagane: katalogi, GLN i wybory ze słowników
            InitParam(Cl_ParameterName.cnsKZ, "Katalog plików zamówień");
            InitParam(Cl_ParameterName.cnsKF, "Katalog plików faktur do importu");
            InitParam(Cl_ParameterName.cnsKFZ, "Katalog zaimportowanych plików faktur");
            InitParam(Cl_ParameterName.cnsGLND, "Numer GLN firmy");
            InitParam(Cl_ParameterName.cnsTypKon, "Identyfikacja dostawcy");
            InitParam(Cl_ParameterName.cnsDokTyp, "Typ tworzonego dokumentu");
            InitParam(Cl_ParameterName.cnsFieldIdent, "Kod towaru z faktury");
            InitParam(Cl_ParameterName.cnsMatchFieldBy, "Pole towaru porównywane z kodem");
            InitParam(Cl_ParameterName.cnsSKUTEK, "Skutek magazynowy dokumentu");

            // Przełączniki
            InitParam(Cl_ParameterName.cnsEPU, "Usuwanie pliku zamówienia po wysłaniu na FTP", false);
            // Each of these switches is registered with false as its starting value.
            InitParam(Cl_ParameterName.cnsIPU, "Usuwanie pliku faktury z FTP po pobraniu", false);
            InitParam(Cl_ParameterName.cnsOrderNumeberLocation, "Numer zamówienia z numeru oryginalnego", false);
            InitParam(Cl_ParameterName.cnsDodKK, "Wyszukiwanie w dodatkowych kodach kreskowych", false);
            InitParam(Cl_ParameterName.cnsOneDate, "Data dostawy równa dacie faktury", false);
            InitParam(Cl_ParameterName.cnsBladTow, "Zapis dokumentu mimo błędnych pozycji", false);
            InitParam(Cl_ParameterName.cnsDefultPaymentType, "Domyślna forma płatności", false);

            // Nieobowiązkowe: FTP, pola własne, miejsce wystawienia i operator systemu ERP
            InitOptionalParam(Cl_ParameterName.cnsADFT, "Adres serwera FTP");
            // The default passed for optional entries is String.Empty, so they start as empty text
            // rather than without a value.
            InitOptionalParam(Cl_ParameterName.cnsLOG, "Login FTP");
            InitOptionalParam(Cl_ParameterName.cnsHAS, "Hasło FTP");
            InitOptionalParam(Cl_ParameterName.cnsFTKZ, "Katalog zamówień na serwerze FTP");
            InitOptionalParam(Cl_ParameterName.cnsFTKF, "Katalog faktur na serwerze FTP");
            InitOptionalParam(Cl_ParameterName.cnsInvoiceFieldIdent, "Pole własne zamówienia z adresem ostatecznego odbiorcy");
            InitOptionalParam(Cl_ParameterName.cnsDespatchNumberField, "Pole własne na numer dokumentu dostawy");
            InitOptionalParam(Cl_ParameterName.cnsDespatchAdviceNumberField, "Pole własne na numer awizo dostawy");
            InitOptionalParam(Cl_ParameterName.cnsCity, "Miejsce wystawienia dokumentu");
            InitOptionalParam(Cl_ParameterName.cnsOperator, "Operator systemu ERP");
            InitOptionalParam(Cl_ParameterName.cnsOperatorPassword, "Hasło operatora systemu ERP");
        }

        /// <summary>
        /// Parametr, który może zostać pusty; domyślnie pusty tekst
        /// </summary>
        private void InitOptionalParam(String vrpParamName, String vrpDescription)
        {
            // Fixes the other arguments for every optional entry: String.Empty as default,
            // E_DefaultValueType.Global and a final flag of true. Changing them here changes all
            // eleven optional parameters at once.
            InitParam(vrpParamName, String.Empty, E_DefaultValueType.Global, vrpDescription, true);
        }
    }
}
