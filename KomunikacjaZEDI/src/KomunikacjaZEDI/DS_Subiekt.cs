/*
 * Typed view of the ERP database for orders and payment forms. The constructor builds four tables
 * from the embedded DS_Subiekt.xsd, and the row classes read columns by name into typed
 * properties. The adapters below fill these tables with the supplier orders of a date range, the
 * items of one order, the own company's address and the payment forms. QueriesTableAdapter adds
 * single-value lookups for company registration text, a contractor by tax number and a product by
 * barcode.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace KomunikacjaZEDI
{
    /// <summary>
    /// DataSet typowany danych Subiekta (schemat: DS_Subiekt.xsd)
    /// </summary>
    public partial class DS_Subiekt
    {
        /// <summary>
        /// The properties are assigned inside the argument list, so all four tables exist and are
        /// reachable through them before ReadSchema adds them to the DataSet and merges in the
        /// schema.
        /// </summary>
        public DS_Subiekt()
        {
            Cl_TypedDataSet.ReadSchema(this, "DS_Subiekt.xsd",
                dok__Dokument = new dok__DokumentDataTable(),
                dok_Pozycja = new dok_PozycjaDataTable(),
                podmiot = new podmiotDataTable(),
                sl_FormaPlatnosci = new sl_FormaPlatnosciDataTable());
        }

        #region Tabele

        /// <summary>
        /// Get-only: each table is set once in the constructor and that instance is kept
        /// afterwards.
        /// </summary>
        public dok__DokumentDataTable dok__Dokument { get; }
        public dok_PozycjaDataTable dok_Pozycja { get; }
        public podmiotDataTable podmiot { get; }
        public sl_FormaPlatnosciDataTable sl_FormaPlatnosci { get; }

        public class dok__DokumentDataTable : Cl_TypedTable<dok__DokumentRow>
        {
            public dok__DokumentDataTable() : base("dok__Dokument", vrpBuilder => new dok__DokumentRow(vrpBuilder)) { }

            /// <summary>
            /// Each accessor looks the column up by name on every call. DataColumnCollection
            /// returns null rather than throwing when the schema has no column of that name.
            /// </summary>
            internal DataColumn adr_AdresColumn => Columns["adr_Adres"];
            internal DataColumn dok_CenyDataKursuColumn => Columns["dok_CenyDataKursu"];
            internal DataColumn dok_CenyIdBankuColumn => Columns["dok_CenyIdBanku"];
            internal DataColumn dok_CenyKursColumn => Columns["dok_CenyKurs"];
            internal DataColumn dok_CenyPoziomColumn => Columns["dok_CenyPoziom"];
            internal DataColumn dok_CenyRodzajKursuColumn => Columns["dok_CenyRodzajKursu"];
            internal DataColumn dok_CenyTypColumn => Columns["dok_CenyTyp"];
            internal DataColumn dok_DataOtrzymColumn => Columns["dok_DataOtrzym"];
            internal DataColumn dok_DoDokDataWystColumn => Columns["dok_DoDokDataWyst"];
            internal DataColumn dok_DoDokIdColumn => Columns["dok_DoDokId"];
            internal DataColumn dok_KartaIdColumn => Columns["dok_KartaId"];
            internal DataColumn dok_KatIdColumn => Columns["dok_KatId"];
            internal DataColumn dok_KodRodzajuTransakcjiColumn => Columns["dok_KodRodzajuTransakcji"];
            internal DataColumn dok_KredytIdColumn => Columns["dok_KredytId"];
            internal DataColumn dok_KwDoZaplatyColumn => Columns["dok_KwDoZaplaty"];
            internal DataColumn dok_KwGotowkaColumn => Columns["dok_KwGotowka"];
            internal DataColumn dok_KwKartaColumn => Columns["dok_KwKarta"];
            internal DataColumn dok_KwKredytColumn => Columns["dok_KwKredyt"];
            internal DataColumn dok_KwResztaColumn => Columns["dok_KwReszta"];
            internal DataColumn dok_KwWartoscColumn => Columns["dok_KwWartosc"];
            internal DataColumn dok_ObiektGTColumn => Columns["dok_ObiektGT"];
            internal DataColumn dok_OdbiorcaAdreshIdColumn => Columns["dok_OdbiorcaAdreshId"];
            internal DataColumn dok_OdbiorcaIdColumn => Columns["dok_OdbiorcaId"];
            internal DataColumn dok_PersonelIdColumn => Columns["dok_PersonelId"];
            internal DataColumn dok_PlatIdColumn => Columns["dok_PlatId"];
            internal DataColumn dok_PlatTerminColumn => Columns["dok_PlatTermin"];
            internal DataColumn dok_PlatnikAdreshIdColumn => Columns["dok_PlatnikAdreshId"];
            internal DataColumn dok_PlatnikIdColumn => Columns["dok_PlatnikId"];
            internal DataColumn dok_RejIdColumn => Columns["dok_RejId"];
            internal DataColumn dok_StatusExColumn => Columns["dok_StatusEx"];
            internal DataColumn dok_TerminRealizacjiColumn => Columns["dok_TerminRealizacji"];
            internal DataColumn dok_WalutaColumn => Columns["dok_Waluta"];
            internal DataColumn dok_WalutaDataKursuColumn => Columns["dok_WalutaDataKursu"];
            internal DataColumn dok_WalutaIdBankuColumn => Columns["dok_WalutaIdBanku"];
            internal DataColumn dok_WalutaRodzajKursuColumn => Columns["dok_WalutaRodzajKursu"];
            internal DataColumn eksportujColumn => Columns["eksportuj"];
        }

        public class dok_PozycjaDataTable : Cl_TypedTable<dok_PozycjaRow>
        {
            public dok_PozycjaDataTable() : base("dok_Pozycja", vrpBuilder => new dok_PozycjaRow(vrpBuilder)) { }
        }

        public class podmiotDataTable : Cl_TypedTable<podmiotRow>
        {
            public podmiotDataTable() : base("podmiot", vrpBuilder => new podmiotRow(vrpBuilder)) { }
        }

        public class sl_FormaPlatnosciDataTable : Cl_TypedTable<sl_FormaPlatnosciRow>
        {
            public sl_FormaPlatnosciDataTable() : base("sl_FormaPlatnosci", vrpBuilder => new sl_FormaPlatnosciRow(vrpBuilder)) { }
        }

        #endregion

        #region Wiersze

        /// <summary>
        /// Zamówienie wraz z adresem kontrahenta (dostawcy)
        /// </summary>
        public partial class dok__DokumentRow
        {
            private readonly dok__DokumentDataTable tabledok__Dokument;

            internal dok__DokumentRow(DataRowBuilder vrpBuilder) : base(vrpBuilder)
            {
                tabledok__Dokument = (dok__DokumentDataTable)Table;
            }

            /// <summary>
            /// Value-type properties cast directly, so reading one whose cell holds DBNull throws
            /// InvalidCastException; dok_Id and dok_DataWyst need a value in every row.
            /// </summary>
            public int dok_Id => (int)this[nameof(dok_Id)];
            /// <summary>
            /// String properties use as, which turns DBNull into null. The contractor, address and
            /// country columns come from LEFT JOINs and are DBNull when no match was found.
            /// </summary>
            public string dok_NrPelny => this[nameof(dok_NrPelny)] as string;
            public string dok_NrPelnyOryg => this[nameof(dok_NrPelnyOryg)] as string;
            public DateTime dok_DataWyst => (DateTime)this[nameof(dok_DataWyst)];
            /// <summary>
            /// Throws when the document has no completion date, since DBNull cannot be cast to
            /// DateTime.
            /// </summary>
            public DateTime dok_TerminRealizacji => (DateTime)this[nameof(dok_TerminRealizacji)];
            public string dok_Uwagi => this[nameof(dok_Uwagi)] as string;
            public string dok_Waluta => this[nameof(dok_Waluta)] as string;
            public string adr_Symbol => this[nameof(adr_Symbol)] as string;
            public string kh_REGON => this[nameof(kh_REGON)] as string;
            public string adr_NIP => this[nameof(adr_NIP)] as string;
            public string adr_NazwaPelna => this[nameof(adr_NazwaPelna)] as string;
            public string adr_Adres => this[nameof(adr_Adres)] as string;
            public string adr_Miejscowosc => this[nameof(adr_Miejscowosc)] as string;
            public string adr_Kod => this[nameof(adr_Kod)] as string;
            public string pa_KodPanstwaUE => this[nameof(pa_KodPanstwaUE)] as string;
            /// <summary>
            /// The query always selects this column as 0, so every row starts false. The setter
            /// only changes the row in memory, and nothing in the adapters writes it back.
            /// </summary>
            public bool eksportuj { get => (bool)this[nameof(eksportuj)]; set => this[nameof(eksportuj)] = value; }
        }

        /// <summary>
        /// Pozycja zamówienia z danymi towaru
        /// </summary>
        public class dok_PozycjaRow : DataRow
        {
            internal dok_PozycjaRow(DataRowBuilder vrpBuilder) : base(vrpBuilder) { }

            public string tw_Nazwa => this[nameof(tw_Nazwa)] as string;
            /// <summary>
            /// These decimal casts throw on DBNull, so quantity, prices and discount must be
            /// present on every item row.
            /// </summary>
            public decimal ob_Ilosc => (decimal)this[nameof(ob_Ilosc)];
            public decimal ob_CenaNetto => (decimal)this[nameof(ob_CenaNetto)];
            public decimal ob_CenaWaluta => (decimal)this[nameof(ob_CenaWaluta)];
            public decimal ob_Rabat => (decimal)this[nameof(ob_Rabat)];
            public string ob_Jm => this[nameof(ob_Jm)] as string;
            /// <summary>
            /// Barcode and supplier symbol are strings and come back as null when the product has
            /// none.
            /// </summary>
            public string tw_PodstKodKresk => this[nameof(tw_PodstKodKresk)] as string;
            public string tw_DostSymbol => this[nameof(tw_DostSymbol)] as string;
        }

        /// <summary>
        /// Podmiot (własna firma) - kupujący w zamówieniu
        /// </summary>
        public class podmiotRow : DataRow
        {
            internal podmiotRow(DataRowBuilder vrpBuilder) : base(vrpBuilder) { }

            /// <summary>
            /// The same address columns as the supplier fields of the document row, read the same
            /// way, with null for DBNull.
            /// </summary>
            public string adr_NIP => this[nameof(adr_NIP)] as string;
            public string adr_NazwaPelna => this[nameof(adr_NazwaPelna)] as string;
            public string adr_Adres => this[nameof(adr_Adres)] as string;
            public string adr_Miejscowosc => this[nameof(adr_Miejscowosc)] as string;
            public string adr_Kod => this[nameof(adr_Kod)] as string;
            public string pa_KodPanstwaUE => this[nameof(pa_KodPanstwaUE)] as string;
        }

        /// <summary>
        /// Forma płatności (kolumny fp_Id, fp_Nazwa, fp_Typ czytane przez powiązanie danych)
        /// </summary>
        public class sl_FormaPlatnosciRow : DataRow
        {
            internal sl_FormaPlatnosciRow(DataRowBuilder vrpBuilder) : base(vrpBuilder) { }
        }

        #endregion
    }
}

namespace KomunikacjaZEDI.DS_SubiektTableAdapters
{
    #region TableAdapters

    /// <summary>
    /// Zamówienia do dostawców wystawione w podanym okresie, z adresem i krajem dostawcy
    /// </summary>
    public class dok__DokumentTableAdapter : Cl_TableAdapter
    {
        /// <summary>
        /// Typ dokumentu Subiekta: zamówienie do dostawcy (ZD)
        /// </summary>
        private const int cnsOrderToSupplier = 15;

        /// <summary>
        /// BETWEEN includes both bounds, so a document issued exactly at vrpDateTo is returned. One
        /// issued later that same day is not, when vrpDateTo carries no time part. LEFT JOINs keep
        /// a document whose recipient has no contractor, no address of type 1 or no country row.
        /// Sorting by issue date and then id gives a fixed order for documents issued at the same
        /// moment.
        /// </summary>
        public int Fill(DS_Subiekt.dok__DokumentDataTable vrpTable, DateTime vrpDateFrom, DateTime vrpDateTo)
        {
            return Fill(vrpTable,
                "SELECT dok_Id, dok_NrPelny, dok_NrPelnyOryg, dok_DataWyst, dok_DataMag, dok_TerminRealizacji, dok_Uwagi, dok_Waluta, dok_WartBrutto, dok_KatId, " +
                "adr_Nazwa, adr_NazwaPelna, adr_Symbol, adr_NIP, adr_Adres, adr_Miejscowosc, adr_Kod, pa_KodPanstwaUE, kh_REGON, CAST(0 AS bit) AS eksportuj " +
                "FROM dok__Dokument " +
                "LEFT JOIN kh__Kontrahent ON kh_Id = dok_OdbiorcaId " +
                "LEFT JOIN adr__Ewid ON adr_IdObiektu = dok_OdbiorcaId AND adr_TypAdresu = @adr_TypAdresu " +
                "LEFT JOIN sl_Panstwo ON pa_Id = adr_IdPanstwo " +
                "WHERE dok_Typ = @dok_Typ AND dok_DataWyst BETWEEN @DataOd AND @DataDo " +
                "ORDER BY dok_DataWyst, dok_Id",
                new SqlParameter("@adr_TypAdresu", 1),
                new SqlParameter("@dok_Typ", cnsOrderToSupplier),
                new SqlParameter("@DataOd", vrpDateFrom),
                new SqlParameter("@DataDo", vrpDateTo));
        }
    }

    /// <summary>
    /// Pozycje jednego dokumentu z danymi towaru
    /// </summary>
    public class dok_PozycjaTableAdapter : Cl_TableAdapter
    {
        /// <summary>
        /// The INNER JOIN drops any item whose product row is missing, so the returned count can be
        /// lower than the document's item count. Items keep their ob_Id order.
        /// </summary>
        public int Fill(DS_Subiekt.dok_PozycjaDataTable vrpTable, int vrpDocumentId)
        {
            return Fill(vrpTable,
                "SELECT tw_Nazwa, ob_Ilosc, ob_CenaNetto, ob_CenaWaluta, ob_Rabat, ob_Jm, tw_PodstKodKresk, tw_DostSymbol " +
                "FROM dok_Pozycja INNER JOIN tw__Towar ON tw_Id = ob_TowId " +
                "WHERE ob_DokHanId = @dok_Id ORDER BY ob_Id",
                new SqlParameter("@dok_Id", vrpDocumentId));
        }
    }

    /// <summary>
    /// Dane podmiotu (własnej firmy)
    /// </summary>
    public class podmiotTableAdapter : Cl_TableAdapter
    {
        /// <summary>
        /// Returns every address row of type 8 with its country code. No ORDER BY is given, so with
        /// several such rows their order is not fixed.
        /// </summary>
        public int Fill(DS_Subiekt.podmiotDataTable vrpTable)
        {
            return Fill(vrpTable,
                "SELECT adr_NIP, adr_NazwaPelna, adr_Adres, adr_Miejscowosc, adr_Kod, pa_KodPanstwaUE " +
                "FROM adr__Ewid LEFT JOIN sl_Panstwo ON pa_Id = adr_IdPanstwo WHERE adr_TypAdresu = @adr_TypAdresu",
                new SqlParameter("@adr_TypAdresu", 8));
        }
    }

    /// <summary>
    /// Formy płatności
    /// </summary>
    public class sl_FormaPlatnosciTableAdapter : Cl_TableAdapter
    {
        public int Fill(DS_Subiekt.sl_FormaPlatnosciDataTable vrpTable)
        {
            // All payment forms, sorted by name; nothing is filtered by fp_Typ.
            return Fill(vrpTable, "SELECT fp_Id, fp_Nazwa, fp_Typ FROM sl_FormaPlatnosci ORDER BY fp_Nazwa");
        }
    }

    /// <summary>
    /// Zapytania skalarne do bazy Subiekta
    /// </summary>
    public class QueriesTableAdapter : Cl_TableAdapter
    {
        /// <summary>
        /// KRS, sąd rejestrowy i kapitał podmiotu rozdzielone spacją
        /// </summary>
        public object KRS()
        {
            // ISNULL turns each missing part into an empty string, because adding NULL to a string
            // in SQL Server gives NULL. With KRS 'A', no court and capital 'C', the result is 'A
            // C' with two spaces. An empty pd__Podmiot table yields null.
            return ExecuteScalar("SELECT TOP 1 ISNULL(pd_KRS, '') + ' ' + ISNULL(pd_SadRejestrowy, '') + ' ' + ISNULL(pd_Kapital, '') FROM pd__Podmiot");
        }

        /// <summary>
        /// Id kontrahenta o podanym NIP (bez myślników)
        /// </summary>
        public object PobierzIdKontrahenta(string vrpNip)
        {
            // Dashes are stripped only from the stored value, so the caller must pass the number
            // without dashes: a stored '123-456-78-90' matches '1234567890'. Only addresses of
            // type 1 are searched, the lowest adr_IdObiektu wins on duplicates, and null means no
            // match.
            return ExecuteScalar("SELECT TOP 1 adr_IdObiektu FROM adr__Ewid WHERE adr_TypAdresu = @adr_TypAdresu AND REPLACE(adr_NIP, '-', '') = @nip ORDER BY adr_IdObiektu",
                new SqlParameter("@adr_TypAdresu", 1), new SqlParameter("@nip", vrpNip));
        }

        /// <summary>
        /// Id towaru o podanym podstawowym kodzie kreskowym
        /// </summary>
        public object PobierzIdTowaru(string vrpBarcode)
        {
            // Exact match on the primary barcode only. When several products share it the lowest
            // tw_Id is returned, and null means none was found.
            return ExecuteScalar("SELECT TOP 1 tw_Id FROM tw__Towar WHERE tw_PodstKodKresk = @kod ORDER BY tw_Id",
                new SqlParameter("@kod", vrpBarcode));
        }
    }

    #endregion
}
