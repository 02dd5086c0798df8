namespace elmeTia.Product.Entity
{
    /// <summary>
    /// Poziom ceny towaru (nazwa ceny, narzut, waluta).
    /// </summary>
    public class ClE_ProductPriceLevel
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public decimal Markup { get; set; }

        public string Currency { get; set; }
    }
}
