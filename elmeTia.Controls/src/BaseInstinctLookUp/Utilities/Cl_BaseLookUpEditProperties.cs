/*
 * Registers a DevExpress popup-container editor that pairs these properties with
 * Cl_BaseInstinctLookUp<T>, using the popup container view info and a button-edit painter. The
 * static constructor calls Register once for each closed generic type, before that type is first
 * used.
 */
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;
using System.Windows.Forms;
using DevExpress.XtraBars.Docking2010.Customization.WindowsUI;
using elmeTia.Controls.BaseInstinctLookUp.View;
using DevExpress.XtraEditors;

namespace elmeTia.Controls.BaseInstinctLookUp.Utilities
{
    [UserRepositoryItem("Register")]
    public class Cl_BaseLookUpEditProperties<T> : RepositoryItemPopupContainerEdit where T : class
    {
        /// <summary>
        /// Every T registers under this same editor name.
        /// </summary>
        internal const string vrcEditorTypeName = "BaseInstinctLookUpProperties";

        public Cl_BaseLookUpEditProperties()
        {

        }

        /// <summary>
        /// Running Register here means merely touching a closed type, such as constructing it, adds
        /// its registration entry.
        /// </summary>
        static Cl_BaseLookUpEditProperties()
        {
            Cl_BaseLookUpEditProperties<T>.Register();
        }

        public static void Register()
        {

            EditorRegistrationInfo.Default.Editors.Add(new EditorClassInfo(vrcEditorTypeName, typeof(Cl_BaseInstinctLookUp<T>),typeof(Cl_BaseLookUpEditProperties<T>),
                typeof(DevExpress.XtraEditors.ViewInfo.PopupContainerEditViewInfo), new DevExpress.XtraEditors.Drawing.ButtonEditPainter(), true));
        }

    }
}
