namespace elmeTia.Controls.PeriodEdit.Entity
{
  /// <summary>
  /// Reprezentuje dane na temat okresu.
  /// </summary>
  public class ClE_PeriodType
  {
    /// <summary>
    /// Inicjuje nową instancję klasy <see cref="ClE_PeriodType"/>.
    /// </summary>
    public ClE_PeriodType()
    {
      // Id 0 matches no period type. The view also uses 0 to mean that nothing is selected.
      this.Id = 0;
      this.Name = string.Empty;
      this.Description = string.Empty;
    }

    /// <summary>
    /// Inicjuje nową instancję klasy <see cref="ClE_PeriodType"/> przypisując pola klasy
    /// </summary>
    /// <param name="vrpId">Id</param>
    /// <param name="vrpName">Nazwa</param>
    /// <param name="vrpDescription">Opis</param>
    public ClE_PeriodType(int vrpId, string vrpName, string vrpDescription)
    {
      this.Id = vrpId;
      this.Name = vrpName;
      // Description is the text shown in the edit box and is overwritten for the month and range
      // choices. Name stays as listed and is what the drop-down shows.
      this.Description = vrpDescription;
    }

    /// <summary>
    /// Określa id typu okresu.
    /// </summary>
    public int Id { get; set; }

    /// <summary>
    /// Określa nazwę typu okresu.
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// Określa opis typu okresu.
    /// </summary>
    public string Description { get; set; }
  }
}
