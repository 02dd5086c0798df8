// Stands in for the ERP's COM API (namespace InsERT): documents and their lines, saved as dok__Dokument and dok_Pozycja rows.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace InsERT
{
    public enum SubiektDokumentStatusEnum { subDokumentNiezatwierdzony, subDokumentZatwierdzony, subDokumentZrealizowany }

    public class SuDokument
    {
        private readonly Sfera vrcSfera;
        private readonly string vrcSymbol;
        private readonly int vrcTyp, vrcPodtyp;
        private readonly SuPozycje vrcPozycje;
        private int vrcPlatnikId, vrcDoDokId;
        private decimal vrcNetto, vrcVat, vrcBrutto;

        internal SuDokument(Sfera vrpSfera, string vrpSymbol, int vrpTyp, int vrpPodtyp)
        {
            vrcSfera = vrpSfera;
            vrcSymbol = vrpSymbol;
            vrcTyp = vrpTyp;
            vrcPodtyp = vrpPodtyp;
            // purchases and orders to suppliers take the purchase VAT rate of the products
            vrcPozycje = new SuPozycje(vrpSfera, vrpTyp == 1 || vrpTyp == 10 || vrpTyp == 15 ? "tw_IdVatZak" : "tw_IdVatSp");
            DataWystawienia = DataOtrzymania = DataZakonczeniaDostawy = WalutaDataKursu = DateTime.Today;
        }

        public int KontrahentId { get => vrcPlatnikId; set => vrcPlatnikId = OdbiorcaId = value; }
        public int OdbiorcaId { get; set; }
        public int KategoriaId { get; set; }
        public bool AutoPrzeliczanie { get; set; } = true;
        public object MiejsceWystawienia { get; set; }
        public string NumerOryginalny { get; set; }
        public string WalutaSymbol { get; set; } = "PLN";
        public string Uwagi { get; set; }
        public DateTime DataWystawienia { get; set; }
        public DateTime DataOtrzymania { get; set; }
        public DateTime DataZakonczeniaDostawy { get; set; }
        public DateTime WalutaDataKursu { get; set; }
        private DateTime? vrcWalutaDataKursu, vrcCenyDataKursu;
        public SubiektDokumentStatusEnum StatusDokumentu { get; set; }
        public decimal PlatnoscGotowkaKwota { get; set; }
        public decimal PlatnoscKartaKwota { get; set; }
        public decimal PlatnoscRatyKwota { get; set; }
        public decimal PlatnoscKredytKwota { get; set; }
        public int PlatnoscKredytId { get; set; }
        public int PlatnoscKartaId { get; set; }
        public object PlatnoscKredytTermin { get; set; }
        public object Pozycje => vrcPozycje;
        public object Identyfikator { get; private set; }
        public decimal WartoscBrutto { get { if (AutoPrzeliczanie) Przelicz(); return vrcBrutto; } }

        /// <summary>Takes the lines of the document with the given id (e.g. an order) and links to it.</summary>
        public void NaPodstawie(int vrpDokumentId)
        {
            foreach (DataRow vrlRow in vrcSfera.Czytaj("SELECT ob_TowId, tw_Symbol, ob_Jm, ob_Ilosc, ob_CenaNetto, ISNULL(ob_VatProc, 0) AS ob_VatProc " +
                "FROM dok_Pozycja INNER JOIN tw__Towar ON tw_Id = ob_TowId WHERE ob_DokHanId = @id ORDER BY ob_Id", "@id", vrpDokumentId).Rows)
                vrcPozycje.Dodaj(vrlRow);
            vrcDoDokId = vrpDokumentId;
        }

        /// <summary>The rates are taken as of WalutaDataKursu at the time each is fetched.</summary>
        public void PobierzKursWalutyWgParametrow() { vrcWalutaDataKursu = WalutaDataKursu; }
        public void PobierzKursCenyWgParametrow() { vrcCenyDataKursu = WalutaDataKursu; }

        public void Przelicz()
        {
            foreach (SuPozycja vrlPozycja in vrcPozycje.vrcLista)
            {
                // No discount is applied. A line's net is quantity times the price before
                // discount, rounded to 2 places with the default to-even rule: 3 × 1.335 = 4.005
                // gives 4.00.
                vrlPozycja.vrcNetto = Math.Round(vrlPozycja.IloscJm * vrlPozycja.CenaNettoPrzedRabatem, 2);
                vrlPozycja.vrcVat = Math.Round(vrlPozycja.vrcNetto * vrlPozycja.vrcVatProc / 100, 2);
            }
            vrcNetto = vrcPozycje.vrcLista.Sum(p => p.vrcNetto);
            vrcVat = vrcPozycje.vrcLista.Sum(p => p.vrcVat);
            vrcBrutto = vrcNetto + vrcVat;
        }

        /// <summary>Writes the document (numbered on its first save) and its lines.</summary>
        public void Zapisz()
        {
            if (AutoPrzeliczanie) Przelicz();
            int vrlDokId = 0;
            vrcSfera.Transakcja(vrlTransaction =>
            {
                Func<int, object> vrlId = v => v == 0 ? (object)null : v;
                Dictionary<string, object> vrlValues = new Dictionary<string, object>
                {
                    ["dok_MagId"] = vrlId(Convert.ToInt32(vrcSfera.MagazynId)), ["dok_NrPelnyOryg"] = NumerOryginalny, ["dok_DoDokId"] = vrlId(vrcDoDokId),
                    ["dok_DataWyst"] = DataWystawienia, ["dok_DataMag"] = DataZakonczeniaDostawy, ["dok_DataOtrzym"] = DataOtrzymania,
                    ["dok_PlatnikId"] = vrlId(vrcPlatnikId), ["dok_OdbiorcaId"] = vrlId(OdbiorcaId), ["dok_KatId"] = vrlId(KategoriaId),
                    ["dok_WartNetto"] = vrcNetto, ["dok_WartVat"] = vrcVat, ["dok_WartBrutto"] = vrcBrutto,
                    ["dok_KwGotowka"] = PlatnoscGotowkaKwota, ["dok_KwKarta"] = PlatnoscKartaKwota, ["dok_KwKredyt"] = PlatnoscKredytKwota,
                    ["dok_KartaId"] = vrlId(PlatnoscKartaId), ["dok_KredytId"] = vrlId(PlatnoscKredytId),
                    ["dok_PlatTermin"] = PlatnoscKredytTermin == null ? null : (object)Convert.ToDateTime(PlatnoscKredytTermin),
                    ["dok_Waluta"] = WalutaSymbol, ["dok_WalutaDataKursu"] = vrcWalutaDataKursu, ["dok_CenyDataKursu"] = vrcCenyDataKursu,
                    ["dok_Status"] = (int)StatusDokumentu, ["dok_Uwagi"] = Uwagi ?? ""
                };
                if (Identyfikator == null)
                {
                    DateTime vrlYear = new DateTime(DataWystawienia.Year, 1, 1);
                    // Numbers run from 1 for each type, subtype and year of issue, taken as MAX +
                    // 1 inside the save's transaction. The third PZ of a year becomes "PZ 3/"
                    // followed by the year.
                    int vrlNr = Convert.ToInt32(Sfera.Sql(vrlTransaction, "SELECT ISNULL(MAX(dok_Nr), 0) + 1 FROM dok__Dokument WHERE dok_Typ = @dok_Typ " +
                        "AND dok_Podtyp = @dok_Podtyp AND dok_DataWyst >= @od AND dok_DataWyst < @do",
                        new Dictionary<string, object> { ["dok_Typ"] = vrcTyp, ["dok_Podtyp"] = vrcPodtyp, ["od"] = vrlYear, ["do"] = vrlYear.AddYears(1) }));
                    vrlValues["dok_Typ"] = vrcTyp;
                    vrlValues["dok_Podtyp"] = vrcPodtyp;
                    vrlValues["dok_Nr"] = vrlNr;
                    vrlValues["dok_NrPelny"] = vrcSymbol + " " + vrlNr + "/" + DataWystawienia.Year;
                }
                vrlDokId = Sfera.Zapisz(vrlTransaction, "dok__Dokument", "dok_Id", Identyfikator, vrlValues);
                // Lines are rewritten on every save: the old rows are deleted and every current
                // line is inserted again, so their ob_Id values change.
                Sfera.Sql(vrlTransaction, "DELETE FROM dok_Pozycja WHERE ob_DokHanId = @id", new Dictionary<string, object> { ["id"] = vrlDokId });
                foreach (SuPozycja vrlPozycja in vrcPozycje.vrcLista)
                    Sfera.Zapisz(vrlTransaction, "dok_Pozycja", "ob_Id", null, new Dictionary<string, object>
                    {
                        ["ob_DokHanId"] = vrlDokId, ["ob_TowId"] = vrlPozycja.TowarId, ["ob_Ilosc"] = vrlPozycja.IloscJm, ["ob_IloscMag"] = vrlPozycja.IloscJm,
                        ["ob_Jm"] = vrlPozycja.Jm, ["ob_CenaNetto"] = vrlPozycja.CenaNettoPrzedRabatem,
                        ["ob_CenaBrutto"] = Math.Round(vrlPozycja.CenaNettoPrzedRabatem * (100 + vrlPozycja.vrcVatProc) / 100, 2),
                        ["ob_WartNetto"] = vrlPozycja.vrcNetto, ["ob_WartVat"] = vrlPozycja.vrcVat, ["ob_WartBrutto"] = vrlPozycja.vrcNetto + vrlPozycja.vrcVat,
                        ["ob_VatProc"] = vrlPozycja.vrcVatProc, ["ob_MagId"] = vrlValues["dok_MagId"]
                    });
            });
            Identyfikator = vrlDokId;
        }
    }

    /// <summary>A partial stocktaking document.</summary>
    public class IWcDokument : SuDokument
    {
        internal IWcDokument(Sfera vrpSfera, DateTime vrpDate) : base(vrpSfera, "IW", 29, 0) { DataWystawienia = DataZakonczeniaDostawy = vrpDate; }
    }

    public class SuPozycje
    {
        private readonly Sfera vrcSfera;
        private readonly string vrcVatColumn;
        internal readonly List<SuPozycja> vrcLista = new List<SuPozycja>();

        internal SuPozycje(Sfera vrpSfera, string vrpVatColumn) { vrcSfera = vrpSfera; vrcVatColumn = vrpVatColumn; }

        public int Liczba => vrcLista.Count;

        /// <summary>The line at the 1-based position.</summary>
        public object get_Element(int vrpIndex) => vrcLista[vrpIndex - 1];

        /// <summary>Adds one unit of the product at its card price.</summary>
        public object Dodaj(int vrpTowarId)
        {
            DataTable vrlTable = vrcSfera.Czytaj("SELECT tw_Id AS ob_TowId, tw_Symbol, tw_JednMiary AS ob_Jm, 1 AS ob_Ilosc, ISNULL(tc_CenaNetto0, 0) AS ob_CenaNetto, " +
                "ISNULL(vat_Stawka, 0) AS ob_VatProc FROM tw__Towar LEFT JOIN tw_Cena ON tc_IdTowar = tw_Id LEFT JOIN sl_StawkaVAT ON vat_Id = " + vrcVatColumn +
                " WHERE tw_Id = @id", "@id", vrpTowarId);
            if (vrlTable.Rows.Count == 0) throw new ArgumentException("Nie znaleziono towaru o identyfikatorze " + vrpTowarId + ".");
            return Dodaj(vrlTable.Rows[0]);
        }

        internal SuPozycja Dodaj(DataRow vrpRow)
        {
            SuPozycja vrlPozycja = new SuPozycja
            {
                TowarId = Convert.ToInt32(vrpRow["ob_TowId"]), TowarSymbol = (string)vrpRow["tw_Symbol"], Jm = vrpRow["ob_Jm"] as string,
                IloscJm = Convert.ToDecimal(vrpRow["ob_Ilosc"]), CenaNettoPrzedRabatem = Convert.ToDecimal(vrpRow["ob_CenaNetto"]), vrcVatProc = Convert.ToDecimal(vrpRow["ob_VatProc"])
            };
            vrcLista.Add(vrlPozycja);
            return vrlPozycja;
        }
    }

    public class SuPozycja
    {
        internal decimal vrcVatProc, vrcNetto, vrcVat;

        public object TowarId { get; internal set; }
        public string TowarSymbol { get; internal set; }
        public decimal IloscJm { get; set; }
        public string Jm { get; set; }
        public decimal CenaNettoPrzedRabatem { get; set; }
    }
}
