namespace elmeTia.Controls.BaseForms.Interface
{
    /// <summary>
    /// Widok formatki bazowej widziany przez prezenter.
    /// </summary>
    public interface I_BaseForm
    {
        bool IsLoading { get; }

        bool IsBlocked { get; }

        void BlockAllControls(bool vrpBlock);

        void ChangeButtonsMode(E_ButtonsMode vrpButtonsMode);
    }
}
