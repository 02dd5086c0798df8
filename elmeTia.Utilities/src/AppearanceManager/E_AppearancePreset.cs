namespace elmeTia.Utilities.AppearanceManager
{
    /// <summary>
    /// Gotowe wyglądy obiektów.
    /// </summary>
    public enum E_AppearancePreset
    {
        Gold,
        Green,
        Red,
        LighGreen,
        LightYellow,
        Yellow,
        LightBlue,
        LightRed
    }
}
