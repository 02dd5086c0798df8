namespace elmeTia.Product.Entity
{
    /// <summary>
    /// Cecha towaru (pozycja słownika cech).
    /// </summary>
    public class ClE_ProdAttribute
    {
        public int Id { get; set; }

        public string Name { get; set; }
    }
}
