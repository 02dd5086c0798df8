/*
 * Holds the warehouse dictionary of the ERP database: the constructor builds the typed sl_Magazyn
 * table from the embedded DS_Administracja.xsd schema, and sl_MagazynTableAdapter.Fill loads the
 * identifier and symbol of every warehouse into it.
 */
using System.Data;

namespace KomunikacjaZEDI.Administracja
{
    /// <summary>
    /// DataSet typowany słowników administracji (schemat: DS_Administracja.xsd)
    /// </summary>
    public class DS_Administracja : DataSet
    {
        public DS_Administracja()
        {
            Cl_TypedDataSet.ReadSchema(this, "DS_Administracja.xsd", sl_Magazyn = new sl_MagazynDataTable());
        }

        public sl_MagazynDataTable sl_Magazyn { get; }

        public class sl_MagazynDataTable : Cl_TypedTable<sl_MagazynRow>
        {
            public sl_MagazynDataTable() : base("sl_Magazyn", vrpBuilder => new sl_MagazynRow(vrpBuilder)) { }
        }

        /// <summary>
        /// Magazyn (kolumny mag_Id, mag_Symbol czytane przez powiązanie danych)
        /// </summary>
        public class sl_MagazynRow : DataRow
        {
            internal sl_MagazynRow(DataRowBuilder vrpBuilder) : base(vrpBuilder) { }
        }
    }
}

namespace KomunikacjaZEDI.Administracja.DS_AdministracjaTableAdapters
{
    /// <summary>
    /// Magazyny Subiekta
    /// </summary>
    public class sl_MagazynTableAdapter : Cl_TableAdapter
    {
        public int Fill(DS_Administracja.sl_MagazynDataTable vrpTable)
        {
            // Rows arrive sorted by symbol. ClearBeforeFill defaults to true, so the table is
            // emptied first and calling Fill again replaces the warehouses rather than duplicating
            // them.
            return Fill(vrpTable, "SELECT mag_Id, mag_Symbol FROM sl_Magazyn ORDER BY mag_Symbol");
        }
    }
}
