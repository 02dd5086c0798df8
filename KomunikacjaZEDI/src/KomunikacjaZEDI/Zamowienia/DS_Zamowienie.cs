/*
 * Holds orders in a typed DataSet shaped by DS_Zamowienie.xsd, with one table of order headers and
 * one of order positions. Each table adds New and Add helpers that hand out and accept the typed
 * row classes. Callers create a row with New…Row, fill its settable properties, then add it with
 * Add…Row; a new row stays detached until that last step. Every column is read and written under a
 * name equal to its property name through nameof.
 */
using System;
using System.Data;

namespace KomunikacjaZEDI.Zamowienia
{
    /// <summary>
    /// DataSet typowany zamówień eksportowanych do plików XML (schemat: DS_Zamowienie.xsd)
    /// </summary>
    public class DS_Zamowienie : DataSet
    {
        public DS_Zamowienie()
        {
            // Both tables are constructed inside the argument list, so the get-only properties are
            // set before ReadSchema receives them.
            Cl_TypedDataSet.ReadSchema(this, "DS_Zamowienie.xsd", zamowienie = new zamowienieDataTable(), zamowieniePozycja = new zamowieniePozycjaDataTable());
        }

        #region Tabele

        public zamowienieDataTable zamowienie { get; }
        public zamowieniePozycjaDataTable zamowieniePozycja { get; }

        /// <summary>
        /// Subclass that adds typed New and Add helpers over Cl_TypedTable; the factory passed to
        /// base wraps each DataRowBuilder in a zamowienieRow.
        /// </summary>
        public class zamowienieDataTable : Cl_TypedTable<zamowienieRow>
        {
            public zamowienieDataTable() : base("zamowienie", vrpBuilder => new zamowienieRow(vrpBuilder)) { }

            /// <summary>
            /// The cast holds only while NewRow returns a row built by that factory. The row is
            /// detached until AddzamowienieRow puts it into Rows.
            /// </summary>
            public zamowienieRow NewzamowienieRow() => (zamowienieRow)NewRow();

            /// <summary>
            /// Rows.Add throws ArgumentException for a row that already sits in a table or was
            /// created by another table, so pass only rows from NewzamowienieRow of this table.
            /// </summary>
            public void AddzamowienieRow(zamowienieRow vrpRow) => Rows.Add(vrpRow);
        }

        public class zamowieniePozycjaDataTable : Cl_TypedTable<zamowieniePozycjaRow>
        {
            public zamowieniePozycjaDataTable() : base("zamowieniePozycja", vrpBuilder => new zamowieniePozycjaRow(vrpBuilder)) { }

            /// <summary>
            /// Follows the same pattern as the header table: create the row here, set zp_za_id to
            /// the header's za_id, then add it with AddzamowieniePozycjaRow.
            /// </summary>
            public zamowieniePozycjaRow NewzamowieniePozycjaRow() => (zamowieniePozycjaRow)NewRow();

            public void AddzamowieniePozycjaRow(zamowieniePozycjaRow vrpRow) => Rows.Add(vrpRow);
        }

        #endregion

        #region Wiersze

        /// <summary>
        /// Nagłówek zamówienia: kupujący, sprzedawca, miejsce dostawy i ostateczny odbiorca
        /// </summary>
        public class zamowienieRow : DataRow
        {
            internal zamowienieRow(DataRowBuilder vrpBuilder) : base(vrpBuilder) { }

            /// <summary>
            /// The int, DateTime and decimal properties unbox the stored object, so reading one
            /// throws InvalidCastException when the column is DBNull or holds another type, such as
            /// a double where a decimal is expected. The string properties return null instead.
            /// </summary>
            public int za_id { get => (int)this[nameof(za_id)]; set => this[nameof(za_id)] = value; }
            public int doc_id { get => (int)this[nameof(doc_id)]; set => this[nameof(doc_id)] = value; }
            public string za_nr_zam { get => this[nameof(za_nr_zam)] as string; set => this[nameof(za_nr_zam)] = value; }
            /// <summary>
            /// Order and requested delivery dates are typed DateTime, so setting one needs a real
            /// DateTime, and reading one that was never set throws.
            /// </summary>
            public DateTime za_data_zam { get => (DateTime)this[nameof(za_data_zam)]; set => this[nameof(za_data_zam)] = value; }
            public DateTime za_zadana_data_dost { get => (DateTime)this[nameof(za_zadana_data_dost)]; set => this[nameof(za_zadana_data_dost)] = value; }
            public string za_uwagi { get => this[nameof(za_uwagi)] as string; set => this[nameof(za_uwagi)] = value; }
            public string za_waluta { get => this[nameof(za_waluta)] as string; set => this[nameof(za_waluta)] = value; }
            /// <summary>
            /// The buyer, seller and delivery-place columns are plain text with setters, and the
            /// row checks neither their format nor their length.
            /// </summary>
            public string za_gln_kupujacego { get => this[nameof(za_gln_kupujacego)] as string; set => this[nameof(za_gln_kupujacego)] = value; }
            public string za_nip_kupujacego { get => this[nameof(za_nip_kupujacego)] as string; set => this[nameof(za_nip_kupujacego)] = value; }
            public string za_nazwa_kupujacego { get => this[nameof(za_nazwa_kupujacego)] as string; set => this[nameof(za_nazwa_kupujacego)] = value; }
            public string za_ulica_kupujacego { get => this[nameof(za_ulica_kupujacego)] as string; set => this[nameof(za_ulica_kupujacego)] = value; }
            public string za_miasto_kupujacego { get => this[nameof(za_miasto_kupujacego)] as string; set => this[nameof(za_miasto_kupujacego)] = value; }
            public string za_kod_poczt_kup { get => this[nameof(za_kod_poczt_kup)] as string; set => this[nameof(za_kod_poczt_kup)] = value; }
            public string za_kraj_kupujacego { get => this[nameof(za_kraj_kupujacego)] as string; set => this[nameof(za_kraj_kupujacego)] = value; }
            public string za_krs_kupujacego { get => this[nameof(za_krs_kupujacego)] as string; set => this[nameof(za_krs_kupujacego)] = value; }
            public string za_kod_sprzed_wg_kup { get => this[nameof(za_kod_sprzed_wg_kup)] as string; set => this[nameof(za_kod_sprzed_wg_kup)] = value; }
            public string za_gln_sprzedawcy { get => this[nameof(za_gln_sprzedawcy)] as string; set => this[nameof(za_gln_sprzedawcy)] = value; }
            public string za_nip_sprzedawcy { get => this[nameof(za_nip_sprzedawcy)] as string; set => this[nameof(za_nip_sprzedawcy)] = value; }
            public string za_nazwa_sprzedawcy { get => this[nameof(za_nazwa_sprzedawcy)] as string; set => this[nameof(za_nazwa_sprzedawcy)] = value; }
            public string za_ulica_sprzedawcy { get => this[nameof(za_ulica_sprzedawcy)] as string; set => this[nameof(za_ulica_sprzedawcy)] = value; }
            public string za_miasto_sprzedawcy { get => this[nameof(za_miasto_sprzedawcy)] as string; set => this[nameof(za_miasto_sprzedawcy)] = value; }
            public string za_kod_poczt_sprzed { get => this[nameof(za_kod_poczt_sprzed)] as string; set => this[nameof(za_kod_poczt_sprzed)] = value; }
            public string za_kraj_sprzedawcy { get => this[nameof(za_kraj_sprzedawcy)] as string; set => this[nameof(za_kraj_sprzedawcy)] = value; }
            public string za_gln_miejsca_dost { get => this[nameof(za_gln_miejsca_dost)] as string; set => this[nameof(za_gln_miejsca_dost)] = value; }
            /// <summary>
            /// Unlike the za_ prefixed columns, these columns have English names; each one is still
            /// looked up under exactly its property name.
            /// </summary>
            public string UltimateCustomerName { get => this[nameof(UltimateCustomerName)] as string; set => this[nameof(UltimateCustomerName)] = value; }
            public string UltimateCustomerILN { get => this[nameof(UltimateCustomerILN)] as string; set => this[nameof(UltimateCustomerILN)] = value; }
            public string UltimateCustomerCity { get => this[nameof(UltimateCustomerCity)] as string; set => this[nameof(UltimateCustomerCity)] = value; }
            public string UltimateCustomerStreet { get => this[nameof(UltimateCustomerStreet)] as string; set => this[nameof(UltimateCustomerStreet)] = value; }
            public string UltimateCustomerCountry { get => this[nameof(UltimateCustomerCountry)] as string; set => this[nameof(UltimateCustomerCountry)] = value; }
            public string UltimateCustomerCode { get => this[nameof(UltimateCustomerCode)] as string; set => this[nameof(UltimateCustomerCode)] = value; }
            /// <summary>
            /// These are stored values only: nothing in the row recomputes the line count or
            /// quantity total when positions are added or removed.
            /// </summary>
            public int za_ilosc_linii { get => (int)this[nameof(za_ilosc_linii)]; set => this[nameof(za_ilosc_linii)] = value; }
            public decimal za_suma_zam_ilosci { get => (decimal)this[nameof(za_suma_zam_ilosci)]; set => this[nameof(za_suma_zam_ilosci)] = value; }
        }

        /// <summary>
        /// Pozycja zamówienia (zp_za_id wskazuje nagłówek)
        /// </summary>
        public class zamowieniePozycjaRow : DataRow
        {
            internal zamowieniePozycjaRow(DataRowBuilder vrpBuilder) : base(vrpBuilder) { }

            /// <summary>
            /// zp_za_id is a plain settable int, so no code here checks that it matches an existing
            /// za_id when the position is added.
            /// </summary>
            public int zp_za_id { get => (int)this[nameof(zp_za_id)]; set => this[nameof(zp_za_id)] = value; }
            public int zp_nr_linii { get => (int)this[nameof(zp_nr_linii)]; set => this[nameof(zp_nr_linii)] = value; }
            public string zp_nazwa_prod { get => this[nameof(zp_nazwa_prod)] as string; set => this[nameof(zp_nazwa_prod)] = value; }
            /// <summary>
            /// The setters take decimal, so callers convert quantities, prices and discounts before
            /// assignment, and reading an unset one throws.
            /// </summary>
            public decimal zp_zam_ilosc { get => (decimal)this[nameof(zp_zam_ilosc)]; set => this[nameof(zp_zam_ilosc)] = value; }
            public decimal zp_cena_netto { get => (decimal)this[nameof(zp_cena_netto)]; set => this[nameof(zp_cena_netto)] = value; }
            public decimal zp_rabat { get => (decimal)this[nameof(zp_rabat)]; set => this[nameof(zp_rabat)] = value; }
            public string zp_jedn_miary { get => this[nameof(zp_jedn_miary)] as string; set => this[nameof(zp_jedn_miary)] = value; }
            /// <summary>
            /// EAN, seller product code and buyer product code are separate text columns, so a
            /// position can carry any of them and leave the others null.
            /// </summary>
            public string zp_ean_prod { get => this[nameof(zp_ean_prod)] as string; set => this[nameof(zp_ean_prod)] = value; }
            public string zp_kod_prod_sprzed { get => this[nameof(zp_kod_prod_sprzed)] as string; set => this[nameof(zp_kod_prod_sprzed)] = value; }
            public string zp_kod_prod_kup { get => this[nameof(zp_kod_prod_kup)] as string; set => this[nameof(zp_kod_prod_kup)] = value; }
        }

        #endregion
    }
}
