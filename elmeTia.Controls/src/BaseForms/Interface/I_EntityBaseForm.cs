namespace elmeTia.Controls.BaseForms.Interface
{
    /// <summary>
    /// Widok formatki edytującej jeden obiekt.
    /// </summary>
    public interface I_EntityBaseForm : I_BaseForm
    {
    }
}
