using System.Windows.Forms;
using elmeTia.Utilities.Reflection;

namespace KomunikacjaZEDI.Administration
{
    #region Lista słownikowa - typ

    #region Numer identyfikacyjny klienta

    /// <summary>
    /// Numer identyfikacyjny kontrahenta
    /// </summary>
    internal static class Cl_CustomerIdentify
    {
        /// <summary>
        /// NIP
        /// </summary>
        public readonly static Cl_DictionaryType cnsVatNumber = new Cl_DictionaryType(0, "NIP");
        /// <summary>
        /// REGON
        /// </summary>
        public readonly static Cl_DictionaryType cnsILN = new Cl_DictionaryType(1, "REGON (ILN)");
    }

    #endregion

    #endregion
}
