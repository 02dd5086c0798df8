/*
 * Kind of module variant save, read from I_SaveModule.SaveType.
 */
namespace elmeTia.Controls.FormManager.Utilities
{
    public enum E_SaveVariant
    {
        Save,
        SaveAs
    }
}
