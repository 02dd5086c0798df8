namespace elmeTia.Utilities.Parameter.Utilities
{
    /// <summary>
    /// Dziedzina wartości parametru (pa_type).
    /// </summary>
    public enum E_DefaultValueType
    {
        Global = 1,
        User,
        Workstation,
        UserWorkstation,
        Definded = Global
    }

    /// <summary>
    /// Poziom zapisu parametru (pa_level, domyślnie 1).
    /// </summary>
    public enum E_ParameterLevel
    {
    }
}
