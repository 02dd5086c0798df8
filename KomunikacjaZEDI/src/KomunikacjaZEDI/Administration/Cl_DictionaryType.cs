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

    #region Typ dokumentu

    /// <summary>
    /// Typy dokumentów
    /// </summary>
    internal static class Cl_DocumentType
    {
        /// <summary>
        /// Faktura zakupu
        /// </summary>
        public readonly static Cl_DictionaryType cnsPurchaseInvoice = new Cl_DictionaryType(0, "FZ");
        /// <summary>
        /// Przyjęcie zewnętrzne (z VAT)
        /// </summary>
        public readonly static Cl_DictionaryType cnsWarehouseReceiptWithVat = new Cl_DictionaryType(1, "PZv");
    }

    #endregion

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
