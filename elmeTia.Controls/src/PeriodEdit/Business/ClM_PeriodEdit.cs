/*
 * Supplies the fixed list of nine period types, from "current day" to "any period", as
 * ClE_PeriodType items with Id, Name and Description. A new list is built on every call, so items
 * changed by one caller do not show up in another.
 */
namespace elmeTia.Controls.PeriodEdit.Business
{
  using System.Collections.Generic;
  using System.Data.SqlClient;

  using elmeTia.Controls.PeriodEdit.Entity;

  /// <summary>
  /// Metody biznesowe dla kontrolki okresu.
  /// </summary>
  internal static class ClM_PeriodEdit
  {
    /// <summary>
    /// Wczytuje listę dostępnych okresów.
    /// </summary>
    /// <returns>Lista okresów.</returns>
    internal static List<ClE_PeriodType> GetPeriodTypesList()
    {
      // Ids run from 1 in list order, so the item with Id n sits at index n − 1. Name and
      // Description start equal; Description is the text a control may later overwrite with the
      // chosen dates.
      return new List<ClE_PeriodType>()
      {
        new ClE_PeriodType(1, "Bieżący dzień", "Bieżący dzień"),
        new ClE_PeriodType(2, "Bieżący tydzień", "Bieżący tydzień"),
        new ClE_PeriodType(3, "Bieżący miesiąc", "Bieżący miesiąc"),
        new ClE_PeriodType(4, "Bieżący kwartał", "Bieżący kwartał"),
        new ClE_PeriodType(5, "Bieżący rok", "Bieżący rok"),
        new ClE_PeriodType(6, "Ostatnie 7 dni", "Ostatnie 7 dni"),
        new ClE_PeriodType(7, "Ostatnie 30 dni", "Ostatnie 30 dni"),
        new ClE_PeriodType(8, "Dowolny miesiąc", "Dowolny miesiąc"),
        new ClE_PeriodType(9, "Dowolny okres", "Dowolny okres")
      };
    }
  }
}
