/*
 * Builds the fixed list of the twelve calendar months as ClE_Month items with Polish names. The
 * list is built on each call, and the presenter finds a month by its Id there to write the "month
 * year" description.
 */
namespace elmeTia.Controls.PeriodEdit.Business
{
  using System.Collections.Generic;
  using System.Data.SqlClient;

  using elmeTia.Controls.PeriodEdit.Entity;

  /// <summary>
  /// Metody biznesowe dla wyboru miesiąca.
  /// </summary>
  internal static class ClM_MonthSelect
  {
    /// <summary>
    /// Wczytuje listę miesięcy (Id, Name).
    /// </summary>
    /// <returns>Lista miesięcy.</returns>
    internal static List<ClE_Month> GetMonthsList()
    {
      // Ids 1 to 12 match DateTime.Month, so CreateDescription(int, int) finds a month with First
      // on Id. A month outside 1 to 12 makes First throw InvalidOperationException.
      return new List<ClE_Month>()
      {
        new ClE_Month(1, "Styczeń"),
        new ClE_Month(2, "Luty"),
        new ClE_Month(3, "Marzec"),
        new ClE_Month(4, "Kwiecień"),
        new ClE_Month(5, "Maj"),
        new ClE_Month(6, "Czerwiec"),
        new ClE_Month(7, "Lipiec"),
        new ClE_Month(8, "Sierpień"),
        new ClE_Month(9, "Wrzesień"),
        new ClE_Month(10, "Październik"),
        new ClE_Month(11, "Listopad"),
        new ClE_Month(12, "Grudzień")
      };
    }
  }
}
