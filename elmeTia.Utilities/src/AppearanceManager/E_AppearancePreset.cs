/*
 * Named colour presets; they have no explicit values, so they are numbered 0 to 7 in declaration
 * order.
 */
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
        LightGreen,
        LightYellow,
        Yellow,
        LightBlue,
        LightRed
    }
}
