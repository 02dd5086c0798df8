using System.Collections.Generic;

namespace elmeTia.Product.Utilities
{
    /// <summary>
    /// Filtr towarów dla sp_pro_ProductLoad; 0 lub pusty zbiór oznacza brak warunku.
    /// </summary>
    public class Cl_ProductFiltr
    {
        public Cl_ProductFiltr()
        {
            AttributeIds = new List<int>();
            CategoryIds = new List<int>();
        }

        public int ProductId { get; set; }

        /// <summary>
        /// Rodzaj towaru (tw_Rodzaj).
        /// </summary>
        public int Type { get; set; }

        public int AttributeId { get; set; }

        public int CategoryId { get; set; }

        public int WarehouseId { get; set; }

        /// <summary>
        /// Stan magazynowy: 0 - dowolny, 1 - na stanie, 2 - brak na stanie.
        /// </summary>
        public int State { get; set; }

        public IEnumerable<int> AttributeIds { get; set; }

        public IEnumerable<int> CategoryIds { get; set; }
    }
}
