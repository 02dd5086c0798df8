using System;

namespace elmeTia.Controls.PeriodEdit.Utilities
{
    /// <summary>
    /// Obliczenia dat dla okresów.
    /// </summary>
    internal static class Cl_DateCalculator
    {
        /// <summary>
        /// Numer dnia tygodnia od poniedziałku (1) do niedzieli (7).
        /// </summary>
        internal static int CalculateDayOfWeek(DayOfWeek vrpDayOfWeek)
        {
            return vrpDayOfWeek == DayOfWeek.Sunday ? 7 : (int)vrpDayOfWeek;
        }

        /// <summary>
        /// Pierwszy dzień kwartału daty.
        /// </summary>
        internal static DateTime CalculateQuarterFrom(DateTime vrpDate)
        {
            return new DateTime(vrpDate.Year, (vrpDate.Month - 1) / 3 * 3 + 1, 1);
        }

        /// <summary>
        /// Pierwszy dzień następnego kwartału (koniec przedziału otwarty).
        /// </summary>
        internal static DateTime CalculateQuarterTo(DateTime vrpDate)
        {
            return CalculateQuarterFrom(vrpDate).AddMonths(3);
        }
    }
}
