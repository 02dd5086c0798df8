namespace elmeTia.Controls.BaseForms.Utilities
{
    /// <summary>
    /// Kontrolka, która sama obsługuje swoje zablokowanie.
    /// </summary>
    public interface I_CustomBlockableControl
    {
        void BlockMe();
    }
}
