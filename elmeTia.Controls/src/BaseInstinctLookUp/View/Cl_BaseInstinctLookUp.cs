using System.Runtime.CompilerServices;
using DevExpress.XtraEditors;
using elmeTia.Controls.BaseInstinctLookUp.Utilities;

namespace elmeTia.Controls.BaseInstinctLookUp.View
{
    /// <summary>
    /// Edytor z listą wyszukiwania, zarejestrowany przez Cl_BaseLookUpEditProperties&lt;T&gt;.
    /// </summary>
    public class Cl_BaseInstinctLookUp<T> : PopupContainerEdit where T : class
    {
        static Cl_BaseInstinctLookUp()
        {
            // Konstruktor statyczny właściwości rejestruje edytor.
            RuntimeHelpers.RunClassConstructor(typeof(Cl_BaseLookUpEditProperties<T>).TypeHandle);
        }

        public override string EditorTypeName
        {
            get { return Cl_BaseLookUpEditProperties<T>.vrcEditorTypeName; }
        }
    }
}
