namespace elmeTia.Controls.SelectDatabase.Entity
{
    /// <summary>
    /// Baza danych (firma) na serwerze.
    /// </summary>
    public class ClE_Database
    {
        public string Name { get; set; }
    }
}
