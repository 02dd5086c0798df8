// Stands in for the ERP's COM API (namespace InsERT): the managers of a session, contractors and products (tw__Towar).
using System;
using System.Collections.Generic;
using System.Data;

namespace InsERT
{
    public class SuDokumentyManager
    {
        private readonly Sfera vrcSfera;
        internal SuDokumentyManager(Sfera vrpSfera) { vrcSfera = vrpSfera; }

        private SuDokument Dodaj(string vrpSymbol, int vrpTyp, int vrpPodtyp = 0) => new SuDokument(vrcSfera, vrpSymbol, vrpTyp, vrpPodtyp);
        public SuDokument DodajFZ() => Dodaj("FZ", 1);
        public SuDokument DodajFS() => Dodaj("FS", 2);
        public SuDokument DodajMM() => Dodaj("MM", 9);
        public SuDokument DodajPZ() => Dodaj("PZ", 10);
        public SuDokument DodajPZv() => Dodaj("PZv", 10, 1);
        public SuDokument DodajWZ() => Dodaj("WZ", 11);
        public SuDokument DodajPW() => Dodaj("PW", 12);
        public SuDokument DodajRW() => Dodaj("RW", 13);
        public SuDokument DodajZD() => Dodaj("ZD", 15);
        public SuDokument DodajZK() => Dodaj("ZK", 16);
        public SuDokument DodajPA() => Dodaj("PA", 21);
        public SuDokument DodajPAi() => Dodaj("PAi", 21, 1);
    }

    public class InwentaryzacjaManager
    {
        private readonly Sfera vrcSfera;
        internal InwentaryzacjaManager(Sfera vrpSfera) { vrcSfera = vrpSfera; }

        public IWcDokument Dodaj(DateTime vrpDate) => new IWcDokument(vrcSfera, vrpDate);
    }

    public class KontrahenciManager
    {
        private readonly Sfera vrcSfera;
        internal KontrahenciManager(Sfera vrpSfera) { vrcSfera = vrpSfera; }

        /// <summary>The contractor with its main address.</summary>
        public Kontrahent WczytajKontrahenta(int vrpId)
        {
            DataTable vrlTable = vrcSfera.Czytaj("SELECT adr_Nazwa, kh_REGON, adr_Miejscowosc, adr_Kod, adr_Ulica, adr_NrDomu FROM kh__Kontrahent " +
                "LEFT JOIN adr__Ewid ON adr_IdObiektu = kh_Id AND adr_TypAdresu = 1 WHERE kh_Id = @id", "@id", vrpId);
            if (vrlTable.Rows.Count == 0) throw new ArgumentException("Nie znaleziono kontrahenta o identyfikatorze " + vrpId + ".");
            Func<string, string> vrlText = c => Convert.ToString(vrlTable.Rows[0][c]);
            return new Kontrahent { Nazwa = vrlText("adr_Nazwa"), REGON = vrlText("kh_REGON"), Miejscowosc = vrlText("adr_Miejscowosc"),
                KodPocztowy = vrlText("adr_Kod"), Ulica = vrlText("adr_Ulica"), NrDomu = vrlText("adr_NrDomu") };
        }
    }

    public class Kontrahent
    {
        public string Nazwa { get; internal set; }
        public string REGON { get; internal set; }
        public string Miejscowosc { get; internal set; }
        public string KodPocztowy { get; internal set; }
        public string Ulica { get; internal set; }
        public string NrDomu { get; internal set; }
    }

    public class TowaryManager
    {
        private readonly Sfera vrcSfera;
        internal TowaryManager(Sfera vrpSfera) { vrcSfera = vrpSfera; }

        public Towar WczytajTowar(int vrpId)
        {
            DataTable vrlTable = vrcSfera.Czytaj("SELECT tw_Symbol, tw_Nazwa, tw_PodstKodKresk, tc_CenaNetto0 FROM tw__Towar LEFT JOIN tw_Cena ON tc_IdTowar = tw_Id " +
                "WHERE tw_Id = @id", "@id", vrpId);
            if (vrlTable.Rows.Count == 0) throw new ArgumentException("Nie znaleziono towaru o identyfikatorze " + vrpId + ".");
            DataRow vrlRow = vrlTable.Rows[0];
            Towar vrlTowar = new Towar(vrcSfera, vrpId) { Symbol = (string)vrlRow["tw_Symbol"], Nazwa = (string)vrlRow["tw_Nazwa"],
                CenaKartotekowa = vrlRow["tc_CenaNetto0"] == DBNull.Value ? 0 : Convert.ToDecimal(vrlRow["tc_CenaNetto0"]) };
            vrlTowar.KodyKreskowe.Podstawowy = Convert.ToString(vrlRow["tw_PodstKodKresk"]);
            return vrlTowar;
        }

        /// <summary>A new product card, not saved until Zapisz.</summary>
        public Towar DodajTowar() => new Towar(vrcSfera, null);
    }

    public class Towar
    {
        private readonly Sfera vrcSfera;
        private object vrcId;

        internal Towar(Sfera vrpSfera, object vrpId) { vrcSfera = vrpSfera; vrcId = vrpId; }

        /// <summary>The product's id, or "" while it is not saved.</summary>
        public object Identyfikator => vrcId ?? "";
        public string Nazwa { get; set; }
        public string Symbol { get; set; }
        public decimal CenaKartotekowa { get; set; }
        public TwKodyKreskowe KodyKreskowe { get; } = new TwKodyKreskowe();
        public object Zakupy => new TwZakupy(vrcSfera, vrcId);

        /// <summary>The host's product card window is not rebuilt here: none is shown and nothing is saved.</summary>
        public void Wyswietl(bool vrpModal) { }

        public void Zamknij() { }

        /// <summary>Writes the card (tw__Towar), its card price (tw_Cena) and the barcodes added.</summary>
        public void Zapisz()
        {
            vrcSfera.Transakcja(vrlTransaction =>
            {
                vrcId = Sfera.Zapisz(vrlTransaction, "tw__Towar", "tw_Id", vrcId,
                    new Dictionary<string, object> { ["tw_Symbol"] = Symbol, ["tw_Nazwa"] = Nazwa, ["tw_PodstKodKresk"] = KodyKreskowe.Podstawowy });
                // The card price row is updated when one exists for the product and inserted
                // otherwise; only tc_CenaNetto0 is written.
                Sfera.Zapisz(vrlTransaction, "tw_Cena", "tc_Id", Sfera.Sql(vrlTransaction, "SELECT tc_Id FROM tw_Cena WHERE tc_IdTowar = @id", new Dictionary<string, object> { ["id"] = vrcId }),
                    new Dictionary<string, object> { ["tc_IdTowar"] = vrcId, ["tc_CenaNetto0"] = CenaKartotekowa });
                foreach (string vrlKod in KodyKreskowe.vrcDodane)
                    Sfera.Zapisz(vrlTransaction, "tw_KodKreskowy", "kk_Id", null, new Dictionary<string, object> { ["kk_IdTowar"] = vrcId, ["kk_Kod"] = vrlKod });
            });
            // This is reached only after the commit, so barcodes from a failed save stay queued
            // and are written on the next one.
            KodyKreskowe.vrcDodane.Clear();
        }
    }

    public class TwKodyKreskowe
    {
        internal readonly List<string> vrcDodane = new List<string>();

        public string Podstawowy { get; set; } = "";

        /// <summary>Adds an additional barcode.</summary>
        public void Dodaj(string vrpKod) { vrcDodane.Add(vrpKod); }
    }

    /// <summary>The product's purchases.</summary>
    public class TwZakupy
    {
        private readonly Sfera vrcSfera;
        private readonly object vrcTowarId;
        internal TwZakupy(Sfera vrpSfera, object vrpTowarId) { vrcSfera = vrpSfera; vrcTowarId = vrpTowarId; }

        /// <summary>The last purchase (FZ, PZ) of the product in the given number of months; its value is the net unit price, 0 when there is none.</summary>
        public object Wczytaj(int vrpMonths)
        {
            DataTable vrlTable = vrcSfera.Czytaj("SELECT TOP 1 ob_CenaNetto FROM dok_Pozycja INNER JOIN dok__Dokument ON dok_Id = ob_DokHanId " +
                "WHERE ob_TowId = @id AND dok_Typ IN (1, 10) AND dok_DataWyst >= @od ORDER BY dok_DataWyst DESC, dok_Id DESC",
                "@id", vrcTowarId, "@od", DateTime.Today.AddMonths(-vrpMonths));
            return new TwZakup { Wartosc = vrlTable.Rows.Count == 0 ? 0 : Convert.ToDecimal(vrlTable.Rows[0][0]) };
        }
    }

    public class TwZakup
    {
        public decimal Wartosc { get; internal set; }
    }

    public class TowaryLista { }

    public class SzanseSprzedazyManager { }
}
