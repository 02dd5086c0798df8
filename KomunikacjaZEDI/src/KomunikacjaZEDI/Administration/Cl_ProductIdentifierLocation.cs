/*
 * Static read-only Cl_DictionaryType values pair the integer codes 0 to 3 with display labels for
 * the possible product identifier locations.
 */
using InsERT;
using elmeTia.Utilities.Reflection;

namespace KomunikacjaZEDI.Administration
{
    static class Cl_ProductIdentifierLocation
    {
        /// <summary>
        /// Codes run consecutively from zero, and the labels are literal Polish strings rather than
        /// resource lookups.
        /// </summary>
        public static readonly Cl_DictionaryType cnsSymbol = new Cl_DictionaryType(0, "Symbol");
        public static readonly Cl_DictionaryType cnsName = new Cl_DictionaryType(1, "Nazwa");
        public static readonly Cl_DictionaryType cnsSymbolBySupplier = new Cl_DictionaryType(2, "Symbol wg dostawcy");
        public static readonly Cl_DictionaryType cnsBasicBarcode = new Cl_DictionaryType(3, "Podstawowy kod kreskowy");
    }
}
