namespace elmeTia.Controls.PeriodEdit.Entity
{
  /// <summary>
  /// Reprezentuje dane na temat miesiąca.
  /// </summary>
  internal class ClE_Month
  {
    /// <summary>
    /// Inicjuje nową instancję klasy <see cref="ClE_Month"/>.
    /// </summary>
    public ClE_Month()
    {
      // Id 0 matches no month in GetMonthsList, and the name is empty rather than null.
      this.Id = 0;
      this.Name = string.Empty;
    }

    /// <summary>
    /// Inicjuje nową instancję klasy <see cref="ClE_Month"/> przypisując pola klasy
    /// </summary>
    /// <param name="vrpId">Id</param>
    /// <param name="vrpName">Nazwa</param>
    public ClE_Month(int vrpId, string vrpName)
    {
      this.Id = vrpId;
      this.Name = vrpName;
    }

    /// <summary>
    /// Określa id miesiąca.
    /// </summary>
    public int Id { get; set; }

    /// <summary>
    /// Określa nazwę miesiąca.
    /// </summary>
    public string Name { get; set; }
  }
}
