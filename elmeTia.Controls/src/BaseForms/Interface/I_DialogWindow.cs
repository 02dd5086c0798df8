/*
 * Contract for a modal window that reports its outcome as E_DialogResult values.
 */
namespace elmeTia.Controls.BaseForms.Interface
{
    /// <summary>
    /// Okno modalne.
    /// </summary>
    public interface I_DialogWindow
    {
        E_DialogResult FormDialogResult { get; }

        E_DialogResult ShowDialogWindow();

        void CloseDialogWindow();
    }
}
