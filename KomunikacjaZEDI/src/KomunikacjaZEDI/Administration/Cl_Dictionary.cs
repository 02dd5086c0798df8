using System.Windows.Forms;
using System.Xml.Serialization;
using elmeTia.Controls.DictionaryEnumLookUpEdit.View;
using elmeTia.Utilities.Reflection;

namespace KomunikacjaZEDI.Administration
{
    #region Lista słownikowa

    #region DictionaryEnumLookUpEdit

    /// <summary>
    /// Pole wyboru z listy słownikowej - DictionaryEnumLookUpEdit
    /// </summary>
    public class Cl_Dictionary : elmeTia.Controls.DictionaryEnumLookUpEdit.View.Cl_DictionaryEnumLookUpEdit
    {
        /// <summary>
        /// Konstruktor
        /// </summary>
        public Cl_Dictionary()
        {
        }
    }

    #endregion

    #endregion
}
