using System.Windows.Forms;
using elmeTia.Utilities.Reflection;

namespace KomunikacjaZEDI.Administration
{
    #region Lista słownikowa - typ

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

    #endregion
}
