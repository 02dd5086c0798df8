using System.Windows.Forms;
using elmeTia.Utilities.Reflection;

namespace KomunikacjaZEDI.Administration
{
    #region Lista słownikowa - typ

    #region Identyfikator produktu

    /// <summary>
    /// Identyfikator produktu
    /// </summary>
    internal static class Cl_ProductIdentification
    {
        /// <summary>
        /// EAN
        /// </summary>
        public readonly static Cl_DictionaryType cnsEAN = new Cl_DictionaryType(0, "EAN");
        /// <summary>
        /// Kod wg dostawcy
        /// </summary>
        public readonly static Cl_DictionaryType cnsSupplierItemCode = new Cl_DictionaryType(1, "Kod wg dostawcy");
    }

    #endregion

    #endregion
}
