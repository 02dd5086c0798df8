/*
 * Main form contract with a call that opens administration, implemented by Frm_MainBaseForm as
 * database selection.
 */
namespace elmeTia.Controls.FormManager.Interface
{
    public interface I_MainBaseForm
    {
        void ShowAdministration();
    }
}
