namespace elmeTia.Controls.PeriodEdit.Entity
{
  using System;

  /// <summary>
  /// Reprezentuje dane na temat okresu obrachunkowego.
  /// </summary>
  public class ClE_Accounting
  {
    /// <summary>
    /// Określa datę rozpoczęcia roku obrachunkowego.
    /// </summary>
    public DateTime DateFrom { get; set; }

    /// <summary>
    /// Określa datę zakończenia roku obrachunkowego.
    /// </summary>
    public DateTime DateTo { get; set; }
  }
}
