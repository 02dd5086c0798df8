namespace elmeTia.Product.Entity
{
    /// <summary>
    /// Powiązanie towaru z cechą.
    /// </summary>
    public class ClE_ProductAttributeLink
    {
        public int Id { get; set; }

        public int ProductId { get; set; }

        public int AttributeId { get; set; }
    }
}
