/*
 * Plain data holder for one product, with no logic. It holds identity and status, text
 * descriptions, eight free text fields, category and producer ids, eleven net and eleven gross
 * prices, stock quantities, warehouse and VAT ids, unit, weight and an attribute list. Attributes
 * is not created here, so it stays null until something assigns it.
 */
using System.Collections.Generic;

namespace elmeTia.Product.Entity
{
    /// <summary>
    /// Towar z cenami i stanem magazynowym.
    /// </summary>
    public class ClE_Product
    {
        #region Properties

        public int Id { get; set; }
        public bool Active { get; set; }
        public int Type { get; set; }
        public string Symbol { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string SupplierSymbol { get; set; }
        public string DeviceName { get; set; }
        public string BasicBarCode { get; set; }
        /// <summary>
        /// Eight generic text fields, with no fixed meaning in this class.
        /// </summary>
        public string Field1 { get; set; }
        public string Field2 { get; set; }
        public string Field3 { get; set; }
        public string Field4 { get; set; }
        public string Field5 { get; set; }
        public string Field6 { get; set; }
        public string Field7 { get; set; }
        public string Field8 { get; set; }
        public string Remarks { get; set; }
        public int CategoryId { get; set; }
        public int ProducerId { get; set; }
        /// <summary>
        /// Prices come in levels numbered 0 to 10, and NetPriceN pairs with GrossPriceN; nothing
        /// here computes one from the other.
        /// </summary>
        public decimal NetPrice0 { get; set; }
        public decimal NetPrice1 { get; set; }
        public decimal NetPrice2 { get; set; }
        public decimal NetPrice3 { get; set; }
        public decimal NetPrice4 { get; set; }
        public decimal NetPrice5 { get; set; }
        public decimal NetPrice6 { get; set; }
        public decimal NetPrice7 { get; set; }
        public decimal NetPrice8 { get; set; }
        public decimal NetPrice9 { get; set; }
        public decimal NetPrice10 { get; set; }
        public decimal GrossPrice0 { get; set; }
        public decimal GrossPrice1 { get; set; }
        public decimal GrossPrice2 { get; set; }
        public decimal GrossPrice3 { get; set; }
        public decimal GrossPrice4 { get; set; }
        public decimal GrossPrice5 { get; set; }
        public decimal GrossPrice6 { get; set; }
        public decimal GrossPrice7 { get; set; }
        public decimal GrossPrice8 { get; set; }
        public decimal GrossPrice9 { get; set; }
        public decimal GrossPrice10 { get; set; }
        public string PKWiU { get; set; }
        public string SWW { get; set; }
        /// <summary>
        /// These quantities are decimal, so fractional amounts fit, and none of them is derived
        /// from the others in this class.
        /// </summary>
        public decimal State { get; set; }
        public decimal Reservation { get; set; }
        public decimal Available { get; set; }
        public int WarehouseId { get; set; }
        /// <summary>
        /// Sale and purchase use separate VAT ids.
        /// </summary>
        public int SaleVatId { get; set; }
        public int PurchaseVatId { get; set; }
        public string UOM { get; set; }
        public decimal Weight { get; set; }

        /// <summary>
        /// Cechy towaru (wczytywane przez ClM_Product.LoadAttributesToProduct(s)).
        /// </summary>
        public List<ClE_ProdAttribute> Attributes { get; set; }

        #endregion
    }
}
