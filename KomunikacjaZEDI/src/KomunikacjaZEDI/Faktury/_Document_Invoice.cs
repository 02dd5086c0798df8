/*
 * Exposes an EDI invoice read from XML as a typed DataSet whose row classes read and write columns
 * by name. The constructor creates seven Cl_TypedTable instances, each with a factory that wraps a
 * DataRowBuilder in the matching row class, and passes them with the schema name to
 * Cl_TypedDataSet.ReadSchema. Header, delivery, parties, seller, lines, line and line-item data
 * sit in separate tables. They connect only through shared key columns: Invoice-Parties_Id between
 * parties and seller, Invoice-Lines_Id between lines and line, and Line_Id between line and line
 * item.
 */
using System.Data;

namespace KomunikacjaZEDI.Faktury
{
    /// <summary>
    /// DataSet typowany faktur EDI (Document-Invoice) czytanych z plików XML (schemat: _Document_Invoice.xsd)
    /// </summary>
    public class _Document_Invoice : DataSet
    {
        public _Document_Invoice()
        {
            // The tables are constructed inside the argument list, so each get-only property is
            // assigned before ReadSchema receives them. Each lambda wraps the builder in its
            // table's row class, and the typed properties below depend on rows being built that
            // way.
            Cl_TypedDataSet.ReadSchema(this, "_Document_Invoice.xsd",
                _Invoice_Header = new Cl_TypedTable<_Invoice_HeaderRow>("Invoice-Header", vrpBuilder => new _Invoice_HeaderRow(vrpBuilder)),
                Delivery = new Cl_TypedTable<DeliveryRow>("Delivery", vrpBuilder => new DeliveryRow(vrpBuilder)),
                _Invoice_Parties = new Cl_TypedTable<_Invoice_PartiesRow>("Invoice-Parties", vrpBuilder => new _Invoice_PartiesRow(vrpBuilder)),
                Seller = new Cl_TypedTable<SellerRow>("Seller", vrpBuilder => new SellerRow(vrpBuilder)),
                _Invoice_Lines = new Cl_TypedTable<_Invoice_LinesRow>("Invoice-Lines", vrpBuilder => new _Invoice_LinesRow(vrpBuilder)),
                Line = new Cl_TypedTable<LineRow>("Line", vrpBuilder => new LineRow(vrpBuilder)),
                _Line_Item = new Cl_TypedTable<_Line_ItemRow>("Line-Item", vrpBuilder => new _Line_ItemRow(vrpBuilder)));
        }

        #region Tabele

        /// <summary>
        /// These properties are get-only and set once in the constructor, so the seven tables stay
        /// the same for the life of the DataSet.
        /// </summary>
        public Cl_TypedTable<_Invoice_HeaderRow> _Invoice_Header { get; }
        public Cl_TypedTable<DeliveryRow> Delivery { get; }
        public Cl_TypedTable<_Invoice_PartiesRow> _Invoice_Parties { get; }
        public Cl_TypedTable<SellerRow> Seller { get; }
        public Cl_TypedTable<_Invoice_LinesRow> _Invoice_Lines { get; }
        public Cl_TypedTable<LineRow> Line { get; }
        public Cl_TypedTable<_Line_ItemRow> _Line_Item { get; }

        #endregion

        #region Wiersze

        /// <summary>
        /// Nagłówek faktury wraz z polami listy: importuj, plik (ścieżka pliku) i Nazwa (dostawca)
        /// </summary>
        public class _Invoice_HeaderRow : DataRow
        {
            internal _Invoice_HeaderRow(DataRowBuilder vrpBuilder) : base(vrpBuilder) { }

            /// <summary>
            /// Unboxing throws InvalidCastException when the column is DBNull or not stored as
            /// Int32, whereas the string properties use as string and yield null for DBNull.
            /// </summary>
            public int id => (int)this[nameof(id)];
            /// <summary>
            /// importuj, plik and Nazwa are the only header columns with setters. Reading importuj
            /// throws on DBNull, so the column must hold a value before it is read.
            /// </summary>
            public bool importuj { get => (bool)this[nameof(importuj)]; set => this[nameof(importuj)] = value; }
            public string plik { get => this[nameof(plik)] as string; set => this[nameof(plik)] = value; }
            /// <summary>
            /// Use this instead of testing plik for null, because as string also returns null for
            /// any non-string value; only IsNull singles out DBNull.
            /// </summary>
            public bool IsplikNull() => IsNull(nameof(plik));
            public string Nazwa { get => this[nameof(Nazwa)] as string; set => this[nameof(Nazwa)] = value; }
            /// <summary>
            /// Dates, currency and order references stay as the raw text from the XML and nothing
            /// here parses them, so a missing element reads as null and a malformed date surfaces
            /// only where the text is converted.
            /// </summary>
            public string InvoiceNumber => this[nameof(InvoiceNumber)] as string;
            public string InvoiceDate => this[nameof(InvoiceDate)] as string;
            public string SalesDate => this[nameof(SalesDate)] as string;
            public string InvoiceCurrency => this[nameof(InvoiceCurrency)] as string;
            public string InvoicePaymentDueDate => this[nameof(InvoicePaymentDueDate)] as string;
            public string BuyerOrderNumber => this[nameof(BuyerOrderNumber)] as string;
            public string BuyerOrderDate => this[nameof(BuyerOrderDate)] as string;
        }

        public class DeliveryRow : DataRow
        {
            internal DeliveryRow(DataRowBuilder vrpBuilder) : base(vrpBuilder) { }

            public string DespatchNumber => this[nameof(DespatchNumber)] as string;
            public string DespatchAdviceNumber => this[nameof(DespatchAdviceNumber)] as string;
        }

        public class _Invoice_PartiesRow : DataRow
        {
            internal _Invoice_PartiesRow(DataRowBuilder vrpBuilder) : base(vrpBuilder) { }

            /// <summary>
            /// The column name contains a hyphen, which a C# identifier cannot, so the property
            /// takes a leading underscore and the lookup uses a literal instead of nameof.
            /// </summary>
            public int _Invoice_Parties_Id => (int)this["Invoice-Parties_Id"];
        }

        public class SellerRow : DataRow
        {
            internal SellerRow(DataRowBuilder vrpBuilder) : base(vrpBuilder) { }

            /// <summary>
            /// This is the same Invoice-Parties_Id column as in _Invoice_PartiesRow, so seller and
            /// parties rows are paired by comparing these values.
            /// </summary>
            public int _Invoice_Parties_Id => (int)this["Invoice-Parties_Id"];
            public string ILN => this[nameof(ILN)] as string;
            public string TaxID => this[nameof(TaxID)] as string;
            public string Name => this[nameof(Name)] as string;
        }

        public class _Invoice_LinesRow : DataRow
        {
            internal _Invoice_LinesRow(DataRowBuilder vrpBuilder) : base(vrpBuilder) { }

            public int _Invoice_Lines_Id => (int)this["Invoice-Lines_Id"];
        }

        public class LineRow : DataRow
        {
            internal LineRow(DataRowBuilder vrpBuilder) : base(vrpBuilder) { }

            public int Line_Id => (int)this[nameof(Line_Id)];
            public int _Invoice_Lines_Id => (int)this["Invoice-Lines_Id"];
            /// <summary>
            /// In this table Invoice-Lines_Id may be DBNull, so call this before _Invoice_Lines_Id,
            /// whose int cast would throw.
            /// </summary>
            public bool Is_Invoice_Lines_IdNull() => IsNull("Invoice-Lines_Id");
        }

        public class _Line_ItemRow : DataRow
        {
            internal _Line_ItemRow(DataRowBuilder vrpBuilder) : base(vrpBuilder) { }

            /// <summary>
            /// Line_Id matches LineRow.Line_Id, and LineRow carries Invoice-Lines_Id, which forms
            /// the chain from an item to its line and on to the lines element.
            /// </summary>
            public int Line_Id => (int)this[nameof(Line_Id)];
            public string LineNumber => this[nameof(LineNumber)] as string;
            public string EAN => this[nameof(EAN)] as string;
            public string SupplierItemCode => this[nameof(SupplierItemCode)] as string;
            /// <summary>
            /// SupplierItemCode, ItemDescription and UnitOfMeasure have IsNull checks. EAN and
            /// LineNumber have none and simply read as null when absent.
            /// </summary>
            public bool IsSupplierItemCodeNull() => IsNull(nameof(SupplierItemCode));
            public string ItemDescription => this[nameof(ItemDescription)] as string;
            public bool IsItemDescriptionNull() => IsNull(nameof(ItemDescription));
            /// <summary>
            /// Quantity and unit net price are text, so any conversion to numbers happens in the
            /// caller, and a missing value reads as null.
            /// </summary>
            public string InvoiceQuantity => this[nameof(InvoiceQuantity)] as string;
            public string InvoiceUnitNetPrice => this[nameof(InvoiceUnitNetPrice)] as string;
            public string UnitOfMeasure => this[nameof(UnitOfMeasure)] as string;
            public bool IsUnitOfMeasureNull() => IsNull(nameof(UnitOfMeasure));
        }

        #endregion
    }
}
