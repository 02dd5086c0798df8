/*
 * Holds the "Layout" name constant shared by presenters here.
 */
namespace elmeTia.Controls.FormManager.Presenter
{
    class Cl_Strings
    {
        public const string cnsLayout = "Layout";
    }
}
