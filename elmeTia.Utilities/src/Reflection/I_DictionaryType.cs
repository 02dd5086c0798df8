namespace elmeTia.Utilities.Reflection
{
    /// <summary>
    /// Typ słownikowy: wartość i nazwa.
    /// </summary>
    public interface I_DictionaryType
    {
        int TypeValue { get; }
        string TypeName { get; }
    }
}
