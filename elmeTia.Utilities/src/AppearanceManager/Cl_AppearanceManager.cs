/*
 * Maps named colour presets onto a DevExpress AppearanceObject by setting its first and second
 * background colours and its text colour. The preset overload turns each enum value into a fixed
 * colour triple and passes it to the colour overload, which writes the three properties directly.
 * A preset value without a case here leaves the appearance unchanged.
 */
using System.Drawing;
using DevExpress.Utils;

namespace elmeTia.Utilities.AppearanceManager
{
    /// <summary>
    /// Klasa obsługująca wygląd obiektów
    /// </summary>
    public static class Cl_AppearanceManager
    {
        /// <summary>
        /// Ustaw gotowy wyglad obiektu
        /// </summary>
        /// <param name="vrpAppearance">Obiekt do ustawienia wyglądu</param>
        /// <param name="vrpPreset">Gotowy wyglad do wyboru</param>
        public static void SetAppearance(AppearanceObject vrpAppearance, E_AppearancePreset vrpPreset)
        {
            // Each case picks a colour triple in the order: first background, second background,
            // text.
            switch (vrpPreset)
            {
                // Gold, Green and Red start from a dark shade and move to a lighter one; Gold uses
                // black text, while Green and Red use white.
                case E_AppearancePreset.Gold:
                    SetAppearance(vrpAppearance, Color.Goldenrod, Color.Gold, Color.Black);
                    break;
                case E_AppearancePreset.Green:
                    SetAppearance(vrpAppearance, Color.DarkGreen, Color.LimeGreen, Color.White);
                    break;
                case E_AppearancePreset.Red:
                    SetAppearance(vrpAppearance, Color.DarkRed, Color.Red, Color.White);
                    break;
                // The light presets all start from white and use black text, differing only in the
                // second background colour.
                case E_AppearancePreset.LightGreen:
                    SetAppearance(vrpAppearance, Color.White, Color.LightGreen, Color.Black);
                    break;
                case E_AppearancePreset.LightYellow:
                    SetAppearance(vrpAppearance, Color.White, Color.LightYellow, Color.Black);
                    break;
                case E_AppearancePreset.Yellow:
                    SetAppearance(vrpAppearance, Color.White, Color.Yellow, Color.Black);
                    break;
                case E_AppearancePreset.LightBlue:
                    SetAppearance(vrpAppearance, Color.White, Color.LightBlue, Color.Black);
                    break;
                // LightRed uses LightPink, not a red shade, as its second background colour.
                case E_AppearancePreset.LightRed:
                    SetAppearance(vrpAppearance, Color.White, Color.LightPink, Color.Black);
                    break;
                // Any other enum value reaches this branch, so the appearance is left as it was
                // and no exception is raised.
                default:
                    break;
            }
        }

        /// <summary>
        /// Ustaw wyglad obiektu
        /// </summary>
        /// <param name="vrpAppearance">Obiekt do ustawienia wyglądu</param>
        /// <param name="vrpBackColor">Kolor wstępny</param>
        /// <param name="vrpBackColor2">Kolor docelowy</param>
        /// <param name="vrpForeColor">Kolor czcionki</param>
        public static void SetAppearance(AppearanceObject vrpAppearance, Color vrpBackColor, Color vrpBackColor2, Color vrpForeColor)
        {
            // There is no null check, so a null vrpAppearance throws here before any colour is
            // set.
            vrpAppearance.BackColor = vrpBackColor;
            vrpAppearance.BackColor2 = vrpBackColor2;
            vrpAppearance.ForeColor = vrpForeColor;
        }
    }
}
