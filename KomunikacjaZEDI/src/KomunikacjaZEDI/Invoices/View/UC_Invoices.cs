/*
 * Lists invoices read from XML files in the configured folder in a DevExpress grid and turns the
 * ticked ones into documents through the sphere's COM objects. LoadInvoices clears the shared
 * _Document_Invoice dataset, reads each *.xml file of the cnsKF folder into it, stamps every
 * header with its source file path and resets the import ticks; the grid load, RefreshPanel, the
 * FTP download and the end of Import all call it. Import walks the ticked headers, finds the
 * supplier by tax number or REGON, finds or lets the user pick each product, fills and saves the
 * document, moves the file to the cnsKFZ folder and writes a report log. The SQL helpers each open
 * their own connection and return 0 or false when a query fails, which Import reads as not found.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.IO;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraEditors;
using System.Xml.Linq;
using elmeTia.Controls.FormManager.Helper;
using KomunikacjaZEDICommon;
using InsERT;
using elmeTia.Utilities;
using KomunikacjaZEDI.Administration;
using KomunikacjaZEDI.Ftp;
using System.Data.SqlClient;

namespace KomunikacjaZEDI.Invoices.View
{
    public partial class UC_Invoices : elmeTia.Controls.FormManager.View.UC_Panel, elmeTia.Controls.FormManager.Interface.I_Panel
    {
        #region Fields

        // Obsługa QA
        DS_SubiektTableAdapters.QueriesTableAdapter vrcQueriesAdapter = null;

        // Lokalna zmienna przechowująca numer bierzącego dokumentu
        string vrcDocName = null;

        #endregion

        #region Public Methods

        /// <summary>
        /// The designer layout is built first, so the dataset, binding source, grid and bars exist
        /// before anything touches them; the grid's Load event, wired there, is what fills the
        /// dataset through LoadInvoices. The query adapter is prepared afterwards because Import
        /// needs it for supplier tax-number lookups and for the product id lookup after a new
        /// product is added.
        /// </summary>
        public UC_Invoices()
        {
            InitializeComponent();
            // Any failure inside is caught and logged there, so the panel still opens; if the
            // adapter constructor itself throws, the field stays null and the first lookup that
            // uses it fails inside Import's outer try.
            CreateQueriesAdapter();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Utworzenie adaptera zapytań do bazy Subiekta
        /// </summary>
        private void CreateQueriesAdapter()
        {
            // Creating the adapter and handing it to the shared helper are kept in one try so that
            // a failure in either is logged without leaving the constructor.
            try
            {
                // Wywołanie obsługi QA
                vrcQueriesAdapter = new DS_SubiektTableAdapters.QueriesTableAdapter();
                // The adapter is passed by reference so the helper can set it up or replace it. If
                // this throws, the error is logged and vrcQueriesAdapter keeps the adapter created above.
                Cl_Utilities.GetInstanceQueriesAdapter(ref vrcQueriesAdapter);
            }
            catch (Exception vrlExcep)
            {
                // Only logged: the constructor and the user see nothing, and Import later runs
                // with whatever adapter the field holds.
                Cl_Common.Log.HandleException(vrlExcep);
            }
        }

        /// <summary>
        /// Wygenerowanie listy faktur na podstawie plików xml
        /// </summary>
        private void Import()
        {
            // Tworzymy logowanie wywołania
            StringBuilder stbLog = new StringBuilder();
            // Tworzymy zmienną informującą o powodzeniu importu
            int vrlIloscBledowFaktury = 0;
            // Błędy faktur przetworzonych wcześniej w tym imporcie
            int vrlIloscBledowPoprzednichFaktur = 0;

            // Sprawdzamy czy dokonano konfiguracji aplikacji
            if (Convert.ToString(Cl_Common.Parameter[Cl_ParameterName.cnsKFZ]) == null || Convert.ToString(Cl_Common.Parameter[Cl_ParameterName.cnsKFZ]) == string.Empty || Cl_Common.Parameter[Cl_ParameterName.cnsSKUTEK] == null)
            {
                // Wiadomość dla użytkownika - zapytanie o konfigurację
                if (Cl_Common.Messages.Question("Nie ustawiono poprawnie parametrów aplikacji. Czy zrobić to teraz?"))
                {
                    // Pzrejście do ekranu konfiguracji
                    Administration.View.Frm_Administration vrlFrmAdministrator = new KomunikacjaZEDI.Administration.View.Frm_Administration();
                    // After the settings form closes the method ends without importing; the user
                    // has to start Import again. The check above requires a non-empty cnsKFZ, the
                    // folder imported files are moved to, and a set cnsSKUTEK, which chooses the
                    // document status later.
                    vrlFrmAdministrator.ShowDialog();
                }
            }
            else
            {
                // Ustalamy kursor jako klepsydra
                Cursor = Cursors.WaitCursor;


                // Obsługa sfery
                InsERT.SuDokumentyManager vrcSuDokumentyManager = null;
                // All COM references live outside the try so the finally at the end can release
                // whatever is still held when an exception leaves the loops. Every inner release
                // sets its variable back to null, which keeps the final finally from releasing the
                // same object twice.
                InsERT.SuDokument vrcSuDokument = null;
                InsERT.TowaryManager vrcTowaryManager = null;
                InsERT.Towar vrcTowar = null;
                InsERT.SuPozycja vrcSuPozycja = null;
                InsERT.TowaryLista vrcTowaryListaProduktow = null;
                InsERT.TwZakupy vrcTwZakupy = null;
                // Holds the product purchase record read with Wczytaj(12); its Wartosc is the
                // previous price that each added line is compared with for the report.
                InsERT.TwZakup vrcTwZakup = null;
                InsERT.SuPozycje vrcSuPozycje = null;
                // Holds the position being inspected by the reuse loop when a product is found by
                // the stored procedure.
                InsERT.SuPozycja vrcIstnejacaSuPozycja = null;

                // Exceptions from anywhere in the dialog or the sphere work are logged by the
                // outer catch; execution then still reaches the cursor reset and the report file
                // below, so a partial log is written.
                try
                {
                    // Dialog z formatkami faktury
                    Frm_ParametryFaktur vrlFrmDialog = new Frm_ParametryFaktur();
                    // Only OK continues; any other result goes to the else at the end, which
                    // restores the cursor and returns without opening the sphere or writing a
                    // report. The dialog supplies the payment number and type used after Przelicz,
                    // the warehouse id for the sphere and the flag that narrows the order lookup
                    // by date.
                    if (vrlFrmDialog.ShowDialog() == DialogResult.OK)
                    {
                        // Parametry formatek

                        // Sposób płatności
                        int vrlNumerPlatnosci = vrlFrmDialog.FormaPlatnosci;

                        // Typ płatności
                        int vrlTypPlatnosci = vrlFrmDialog.TypPlatnosci;

                        // Drukuj dokument
                        bool vrlDrukuj = vrlFrmDialog.Drukuj;

                        // Id Magazynu
                        int vrlMagazynId = vrlFrmDialog.Warehouse;

                        // Parametry drukowania
                        bool vrlParamDruk = vrlFrmDialog.ParametryDrukowania;

                        // Weryfikacja daty zamówienia dla dokumentu powiązanego
                        bool vrlVerifyDate = vrlFrmDialog.VerifyDate;

                        // Dodatkowa zmienna sprawdzająca zaznaczenie
                        bool vrlIsChecked = false;

                        // Zeruj pole nazwy dokumentu
                        vrcDocName = "";

                        // Komenda startująca sferę
                        using (elmeTia.Utilities.Sphere.Cl_Sphere vrcSphere = new elmeTia.Utilities.Sphere.Cl_Sphere(Cl_Common.Common.LicenseDetails.System))
                        {
                            // Ustawienie parametru Id Magazynu
                            vrcSphere.WarehouseID = vrlMagazynId;

                            // Inicjalizacja menadżerów
                            vrcSuDokumentyManager = vrcSphere.SuDokumentyManager;
                            // WarehouseID is set on the sphere before both managers are taken from
                            // it, and the same two managers serve every invoice of the run; they
                            // are released only in the outer finally.
                            vrcTowaryManager = vrcSphere.TowaryManager;

                            // Pętla poprzez Header Faktury
                            foreach (Faktury._Document_Invoice._Invoice_HeaderRow vrlInvoiceHeader in this._Document_Invoice._Invoice_Header)
                            {
                                // Sprawdzamy czy dokument został wybrany
                                if (vrlInvoiceHeader.importuj == true)
                                {
                                    // Badge
                                    vrlIsChecked = true;

                                    // Only headers whose importuj flag is true reach this point;
                                    // the flag is set by the grid checkbox or the select-all
                                    // button and cleared by LoadInvoices and the clear button.
                                    stbLog.Append("Rozpoczynam import faktury o numerze " + vrlInvoiceHeader.InvoiceNumber + ". \r\n");

                                    // Zlicza błędne pozycje faktury
                                    vrlIloscBledowPoprzednichFaktur += vrlIloscBledowFaktury;
                                    // Example: the first invoice ends with 2 errors, so when the
                                    // second starts the running total becomes 0 + 2 = 2 and the
                                    // counter restarts at 0; if the second ends with 1 error, the
                                    // final check sees 1 + 2 = 3.
                                    vrlIloscBledowFaktury = 0;

                                    // Identyfikator Kontrahenta w bazie danych (dla FA)
                                    int vrlKontrahentId = 0;

                                    // Both identifiers are kept at invoice scope so the not-found
                                    // warnings can show them; they stay empty when no Seller row
                                    // matches the parties row.
                                    string vrlStrNIP = "";
                                    string vrlStrILN = "";

                                    // Wypełnia nazwę dokumentu dla okienka na dole formy
                                    vrcDocName = vrlInvoiceHeader.InvoiceNumber;

                                    // Sprawdza czy istnieje dokument o takim numerze oryginalnym
                                    if (CheckIfDocumentExist(vrlInvoiceHeader.InvoiceNumber) > 0)
                                    {
                                        // Answering yes counts an error and the break below leaves
                                        // the header loop, so this invoice and every later ticked
                                        // invoice stay unimported in this run; answering no only
                                        // logs the duplicate and the invoice is imported again.
                                        if (Cl_Common.Messages.Question("W bazie danych znajduje się już dokument o numerze oryginalnym: " + vrlInvoiceHeader.InvoiceNumber + ". Czy przerwać import?"))
                                        {
                                            vrlIloscBledowFaktury = vrlIloscBledowFaktury + 1;
                                            stbLog.Append("Przerwano import dokumentu o numerze " + vrlInvoiceHeader.InvoiceNumber + " ponieważ występuje on już w bazie danych. \r\n");
                                            // After this break the sphere is closed and the report
                                            // written, and the counted error makes the final
                                            // message report errors.
                                            break;
                                        }
                                        else
                                        {
                                            // The duplicate is logged and the import of this
                                            // invoice continues normally.
                                            stbLog.Append("Dokument o numerze oryginalnym: " + vrlInvoiceHeader.InvoiceNumber + " występuje już w bazie danych. Został zaimportowany ponownie. \r\n");
                                        }
                                    }

                                    // Seller
                                    Faktury._Document_Invoice._Invoice_PartiesRow vrlDataRowDanychKontrahenta = (Faktury._Document_Invoice._Invoice_PartiesRow)this._Document_Invoice._Invoice_Parties.Select("id = " + vrlInvoiceHeader.id.ToString()).ElementAt(0);

                                    // Dane o dostawie
                                    Faktury._Document_Invoice.DeliveryRow vrlDataRowDanychDostawy = null;
                                    // The delivery row is optional and stays null when the invoice
                                    // has no Delivery element; it is checked again before the
                                    // custom fields are written after saving. The parties row
                                    // above and the lines row below are taken with ElementAt(0),
                                    // which throws when none exists, and that exception reaches
                                    // the outer catch and ends the whole run.
                                    if (this._Document_Invoice.Delivery.Select("id = " + vrlInvoiceHeader.id.ToString()).Length > 0)
                                    {
                                        // The same filter is run a second time to take the first
                                        // matching row.
                                        vrlDataRowDanychDostawy = (Faktury._Document_Invoice.DeliveryRow)this._Document_Invoice.Delivery.Select("id = " + vrlInvoiceHeader.id.ToString()).ElementAt(0);
                                    }

                                    // Linie faktury
                                    Faktury._Document_Invoice._Invoice_LinesRow vrlDataRowLiniiFaktury = (Faktury._Document_Invoice._Invoice_LinesRow)this._Document_Invoice._Invoice_Lines.Select("id = " + vrlInvoiceHeader.id.ToString()).ElementAt(0);

                                    // Identyfikacja kontrahenta

                                    // SQL
                                    if (Convert.ToInt32(Cl_Common.Parameter[Cl_ParameterName.cnsTypKon]) == Cl_CustomerIdentify.cnsVatNumber.TypeValue)
                                    {
                                        #region Identyfikacja kontrahenta wg NIP

                                        // Parametr wyszukiwania kontrahenta na podstawie NIP
                                        foreach (Faktury._Document_Invoice.SellerRow vrlRowDanychKontrahenta in this._Document_Invoice.Seller)
                                        {
                                            // Seller rows are tied to the invoice's parties row
                                            // through _Invoice_Parties_Id; the first match
                                            // supplies the tax number and the loop stops.
                                            if (vrlRowDanychKontrahenta._Invoice_Parties_Id == vrlDataRowDanychKontrahenta._Invoice_Parties_Id)
                                            {
                                                // The dashes are removed before the lookup, so a
                                                // TaxID written as 123-45-67-890 is searched as
                                                // 1234567890.
                                                vrlStrNIP = vrlRowDanychKontrahenta.TaxID;

                                                // Pobieramy ID Kontrahety na podstawie wzięetego z Faktury NIP (Part Identifier)
                                                vrlKontrahentId = Convert.ToInt32(vrcQueriesAdapter.PobierzIdKontrahenta(vrlStrNIP.Replace("-", "")));

                                                // Only the first matching Seller row is used, even
                                                // if more rows share the parties id.
                                                break;
                                            }
                                        }

                                        // Czy istnieje Kontrahent o podanym NIPie
                                        if (vrlKontrahentId == 0)
                                        {
                                            // The warning is shown once per unmatched invoice and
                                            // the same text goes to the report.
                                            Cl_Common.Messages.Warning("Nie odnaleziono kontrahenta o numerze NIP: " + vrlStrNIP + ".");
                                            stbLog.Append("Nie odnaleziono kontrahenta o numerze NIP: " + vrlStrNIP + ".");
                                            // An invoice whose supplier is not found is skipped
                                            // and counted as an error.
                                            vrlIloscBledowFaktury = vrlIloscBledowFaktury + 1;
                                            // No document has been created for this invoice yet,
                                            // so continue moves to the next header with nothing to
                                            // release.
                                            continue;
                                        }


                                        #endregion
                                    }
                                    else
                                    {
                                        #region Identyfikacja kontrahenta wg REGONu

                                        // The REGON branch opens its own connection per invoice
                                        // instead of using the query adapter; the connection is
                                        // closed in the finally below.
                                        SqlConnection conn = new SqlConnection(Cl_Connection.ConnectionString);

                                        // A query failure is logged and leaves the supplier id at
                                        // 0, so it ends in the same not-found warning as a missing
                                        // supplier.
                                        try
                                        {
                                            // Open connection
                                            if (conn.State != ConnectionState.Open) conn.Open();

                                            // Parametr wyszukiwania kontrahenta na podstawie NIP
                                            foreach (Faktury._Document_Invoice.SellerRow vrlRowDanychKontrahenta in this._Document_Invoice.Seller)
                                            {
                                                // Same parties-id match as in the tax-number branch;
                                                // the first matching Seller row decides.
                                                if (vrlRowDanychKontrahenta._Invoice_Parties_Id == vrlDataRowDanychKontrahenta._Invoice_Parties_Id)
                                                {
                                                    // The seller's ILN value is the one compared with
                                                    // the REGON column in the query.
                                                    vrlStrILN = vrlRowDanychKontrahenta.ILN;

                                                    // An empty ILN skips the query, so the supplier id
                                                    // stays 0 and the warning below shows an empty
                                                    // REGON.
                                                    if (vrlStrILN.Equals(""))
                                                    {
                                                        break;
                                                    }

                                                    SqlCommand cmd = new SqlCommand();
                                                    cmd.Connection = conn;
                                                    cmd.CommandType = CommandType.Text;
                                                    // LIKE with a parameter treats any % or _ in the ILN
                                                    // value as wildcards. When no row matches,
                                                    // ExecuteScalar returns null and Convert.ToInt32
                                                    // turns it into 0, the not-found value.
                                                    cmd.CommandText = "SELECT ISNULL(kh_id, 0) AS Expr1 FROM kh__Kontrahent WHERE kh_REGON LIKE @Regon";
                                                    cmd.Parameters.AddWithValue("@Regon", vrlStrILN);

                                                    // Pobieramy ID Kontrahety na podstawie wzięetego z Faktury REGON (Part Identifier)
                                                    vrlKontrahentId = Convert.ToInt32(cmd.ExecuteScalar());
                                                    // Only the first matching Seller row is queried.
                                                    break;
                                                }
                                            }
                                        }
                                        catch (Exception vrlExcep)
                                        {
                                            // Logged only; the id stays at 0 and the check below
                                            // reports the supplier as not found.
                                            Cl_Common.Log.HandleException(vrlExcep);
                                        }
                                        finally
                                        {
                                            // Close connection
                                            if (conn != null && conn.State != ConnectionState.Closed) conn.Close();
                                        }


                                        // Czy istnieje Kontrahent o podanym REGONie
                                        if (vrlKontrahentId == 0)
                                        {
                                            // Same handling as the tax-number branch: warning,
                                            // report line, one error, and the next header.
                                            Cl_Common.Messages.Warning("Nie odnaleziono kontrahenta o numerze REGON: " + vrlStrILN + ".");
                                            stbLog.Append("Nie odnaleziono kontrahenta o numerze REGON: " + vrlStrILN + ".");
                                            vrlIloscBledowFaktury = vrlIloscBledowFaktury + 1;
                                            continue;
                                        }

                                        #endregion
                                    }

                                    // Numer kontrahenta
                                    stbLog.Append("Dodaje dokument przez sfere: " + vrlInvoiceHeader.InvoiceNumber + ". \r\n");

                                    // Wybierz typ dokumentu
                                    if (Convert.ToInt32(Cl_Common.Parameter[Cl_ParameterName.cnsDokTyp]) == Cl_DocumentType.cnsPurchaseInvoice.TypeValue)
                                    {
                                        // When cnsDokTyp equals the purchase-invoice type value a
                                        // DodajFZ document is created; the payment split after
                                        // Przelicz is applied only to this type.
                                        vrcSuDokument = vrcSuDokumentyManager.DodajFZ();
                                        stbLog.Append("Dodaje kontrahenta do dokumentu: " + vrlInvoiceHeader.InvoiceNumber + ". \r\n");
                                        // The supplier id found above is set right after creation,
                                        // before the order link and positions are added.
                                        vrcSuDokument.KontrahentId = vrlKontrahentId;
                                    }
                                    else
                                    {
                                        // Any other cnsDokTyp value creates a DodajPZv document.
                                        vrcSuDokument = vrcSuDokumentyManager.DodajPZv();
                                        stbLog.Append("Dodaje kontrahenta do dokumentu: " + vrlInvoiceHeader.InvoiceNumber + ". \r\n");
                                        // For this document type the same id is set both as
                                        // KontrahentId and as OdbiorcaId.
                                        vrcSuDokument.KontrahentId = vrlKontrahentId; vrcSuDokument.OdbiorcaId = vrlKontrahentId;
                                    }

                                    // Zerowanie pozycji
                                    // Sprawdzam czy istnieje wartość / jeżeli nie to omijam ten punkt
                                    if (vrlInvoiceHeader.BuyerOrderNumber != null &&
                                        vrlInvoiceHeader.BuyerOrderNumber != ""
                                        )
                                    {
                                        // Data dodawanego dokumentu
                                        DateTime vrlDataDodawanegoDokumentu = System.DateTime.Now;
                                        // Sprawdzam czy podano datę zamówienia
                                        if (vrlInvoiceHeader.BuyerOrderDate != null &&
                                            vrlInvoiceHeader.BuyerOrderDate != ""
                                            )
                                        {
                                            // The order date string is parsed with the current
                                            // culture; without a date the current time is used,
                                            // which matters only when the date check of the lookup
                                            // is on. A parse failure reaches the outer catch and
                                            // ends the run.
                                            vrlDataDodawanegoDokumentu = Convert.ToDateTime(vrlInvoiceHeader.BuyerOrderDate);
                                        }

                                        // Identyfikator dokumentu powiązane
                                        int vrlIdDokumentuPowiazanego = this.GetDocumentByOriginalNumber(
                                            vrlInvoiceHeader.BuyerOrderNumber,
                                            vrlDataDodawanegoDokumentu,
                                            vrlVerifyDate);
                                        // Sprawdzam czy dokument istnieje
                                        if (vrlIdDokumentuPowiazanego != 0)
                                        {
                                            // NaPodstawie links the new document to the order
                                            // found by its original number; a result of 0, meaning
                                            // none found or a failed query, leaves the document
                                            // unlinked. The zeroing step below runs whenever an
                                            // order number is present, linked or not.
                                            vrcSuDokument.NaPodstawie(vrlIdDokumentuPowiazanego);
                                        }
                                        // Dodaje kategorie powiązanego dokumentu 
                                        int vrlIdKategoriiPowiazanego = this.GetDocumentCategoryByOriginalNumber(
                                            vrlInvoiceHeader.BuyerOrderNumber);
                                        // The category comes from a top 1 query without ORDER BY
                                        // and without the date filter, so it may come from a
                                        // different document than the one linked above; 0 leaves
                                        // the category unchanged.
                                        if (vrlIdKategoriiPowiazanego != 0)
                                        {
                                            // Assigned only when a category id other than 0 was
                                            // found.
                                            vrcSuDokument.KategoriaId = vrlIdKategoriiPowiazanego;
                                        }

                                        // Zerujemy Ilość wszyskich pozycji
                                        InsERT.SuPozycje vrcSuPozycjeForUpdate = null;
                                        // The empty catch below lets the document go on even if
                                        // zeroing fails part way; the finally still releases the
                                        // collection and the current position.
                                        try
                                        {
                                            // Every position already on the document gets quantity
                                            // 0 here, so later lines can fill them through the
                                            // reuse loop, which looks for positions of the same
                                            // product with quantity 0.
                                            stbLog.Append("Wchodzę do zerowania pozycji. \r\n");
                                            // Pobieranie pozycji faktury
                                            vrcSuPozycjeForUpdate = (InsERT.SuPozycje)vrcSuDokument.Pozycje;
                                            // Przechodzę wszystkie pozycje i zeruję je
                                            for (int vrlPozycjaIndex = 1; vrlPozycjaIndex <= vrcSuPozycjeForUpdate.Liczba; ++vrlPozycjaIndex)
                                            {
                                                // The collection is 1-based: indexes run from 1 to
                                                // Liczba.
                                                vrcSuPozycja = (InsERT.SuPozycja)vrcSuPozycjeForUpdate.get_Element(vrlPozycjaIndex);
                                                stbLog.Append("Zeruje pozycje: " + vrcSuPozycja.TowarSymbol + ". \r\n");
                                                vrcSuPozycja.IloscJm = 0;
                                                // Each position is released inside the loop right
                                                // after zeroing, so only one position reference is
                                                // held at a time.
                                                if (vrcSuPozycja != null)
                                                {
                                                    elmeTia.Utilities.Cl_ComObjectManager.ReleaseObject(vrcSuPozycja);
                                                    vrcSuPozycja = null;
                                                }
                                            }
                                        }
                                        catch { }
                                        finally
                                        {
                                            // COM release not used objects
                                            if (vrcSuPozycja != null)
                                            {
                                                // Releases the position left over when an exception
                                                // stopped the loop between fetching and releasing
                                                // it.
                                                elmeTia.Utilities.Cl_ComObjectManager.ReleaseObject(vrcSuPozycja);
                                                vrcSuPozycja = null;
                                            }
                                            if (vrcSuPozycjeForUpdate != null)
                                            {
                                                // The positions collection taken for zeroing is
                                                // released here; the one used for adding lines is
                                                // taken again from Pozycje later.
                                                elmeTia.Utilities.Cl_ComObjectManager.ReleaseObject(vrcSuPozycjeForUpdate);
                                                vrcSuPozycjeForUpdate = null;
                                            }
                                        }

                                    }

                                    // Transakcja
                                    vrcSuDokument.AutoPrzeliczanie = false;
                                    // With AutoPrzeliczanie switched off just above, totals are
                                    // computed only by the explicit Przelicz after all positions
                                    // are added, and the payment split reads WartoscBrutto after
                                    // that call.
                                    vrcSuDokument.MiejsceWystawienia = Cl_Common.Parameter[Cl_ParameterName.cnsCity];
                                    // CheckIfDocumentExist looks up this same invoice number in
                                    // dok_NrPelnyOryg on later imports.
                                    vrcSuDokument.NumerOryginalny = vrlInvoiceHeader.InvoiceNumber;

                                    // Data wystawienia
                                    if (vrlInvoiceHeader.SalesDate != null)
                                    {
                                        // SalesDate is preferred and InvoiceDate is the fallback;
                                        // both are strings parsed with the current culture.
                                        vrcSuDokument.DataWystawienia = Convert.ToDateTime(vrlInvoiceHeader.SalesDate);
                                    }
                                    else
                                    {
                                        vrcSuDokument.DataWystawienia = Convert.ToDateTime(vrlInvoiceHeader.InvoiceDate);
                                    }

                                    // Czy ustawić datę dostawy równą dacie dokumentu
                                    if (Convert.ToBoolean(Cl_Common.Parameter[Cl_ParameterName.cnsOneDate]))
                                    {
                                        // When cnsOneDate is true, both the receipt date and the
                                        // delivery end date take the invoice date, not the sales
                                        // date used for the issue date.
                                        vrcSuDokument.DataOtrzymania = Convert.ToDateTime(vrlInvoiceHeader.InvoiceDate);
                                        vrcSuDokument.DataZakonczeniaDostawy = Convert.ToDateTime(vrlInvoiceHeader.InvoiceDate);
                                    }

                                    // Waluta dokumentu
                                    if (vrlInvoiceHeader.InvoiceCurrency != "PLN")
                                    {
                                        // Only the exact text PLN counts as domestic; any other
                                        // code, including a differently cased one, is treated as a
                                        // foreign currency.
                                        vrcSuDokument.WalutaSymbol = vrlInvoiceHeader.InvoiceCurrency;
                                        // The rate date is the day before the invoice date.
                                        vrcSuDokument.WalutaDataKursu = Convert.ToDateTime(vrlInvoiceHeader.InvoiceDate).AddDays(-1);
                                        vrcSuDokument.PobierzKursWalutyWgParametrow();
                                        // The rate date is set again before the price rate is
                                        // fetched, so both fetches use the day before the invoice
                                        // date whatever the first fetch left in the field.
                                        vrcSuDokument.WalutaDataKursu = Convert.ToDateTime(vrlInvoiceHeader.InvoiceDate).AddDays(-1);
                                        vrcSuDokument.PobierzKursCenyWgParametrow();
                                    }

                                    // Ustawienie komenatrza do dokumentu jako numer dokumentu powiązanego
                                    vrcSuDokument.Uwagi = vrlInvoiceHeader.BuyerOrderNumber;

                                    // Ustawienie statusu dokumentu
                                    stbLog.Append("Ustawiam status dokumentu: " + vrlInvoiceHeader.InvoiceNumber + ". \r\n");
                                    // cnsSKUTEK picks the document status; a value matching none
                                    // of the three branches leaves the status the new document
                                    // already had.
                                    if (Convert.ToInt32(Cl_Common.Parameter[Cl_ParameterName.cnsSKUTEK]) == Cl_WarehouseEffect.cnsCalledWarehouseEffect.TypeValue)
                                    {
                                        vrcSuDokument.StatusDokumentu = InsERT.SubiektDokumentStatusEnum.subDokumentZatwierdzony;
                                    }
                                    else if (Convert.ToInt32(Cl_Common.Parameter[Cl_ParameterName.cnsSKUTEK]) == Cl_WarehouseEffect.cnsPostponedWarehouseEffect.TypeValue)
                                    {
                                        vrcSuDokument.StatusDokumentu = InsERT.SubiektDokumentStatusEnum.subDokumentZrealizowany;
                                    }
                                    else if (Convert.ToInt32(Cl_Common.Parameter[Cl_ParameterName.cnsSKUTEK]) == Cl_WarehouseEffect.cnsWithdrawnWarehouseEffect.TypeValue)
                                    {
                                        // Niezatwierdzony
                                        vrcSuDokument.StatusDokumentu = InsERT.SubiektDokumentStatusEnum.subDokumentNiezatwierdzony;
                                    }

                                    // Pozycje dokumentu
                                    vrcSuPozycje = (InsERT.SuPozycje)vrcSuDokument.Pozycje;

                                    // Dodawanie pozycji
                                    stbLog.Append("Rozpoczynam dodawanie pozycji do dokumentu: " + vrlInvoiceHeader.InvoiceNumber + ". \r\n");

                                    // Same lookup as the one before supplier identification; that
                                    // earlier one would already have thrown if no lines row
                                    // existed.
                                    vrlDataRowLiniiFaktury = (Faktury._Document_Invoice._Invoice_LinesRow)this._Document_Invoice._Invoice_Lines.Select("id = " + vrlInvoiceHeader.id.ToString()).ElementAt(0);

                                    // The whole Line and Line_Item tables are scanned for every
                                    // invoice, because the dataset holds the rows of every loaded
                                    // file; the ids below select the rows of this invoice. The
                                    // handling branches end with break, which leaves the Line_Item
                                    // loop after the first matching item of a Line.
                                    foreach (Faktury._Document_Invoice.LineRow vrcLineHeader in this._Document_Invoice.Line)
                                    {
                                        // Line rows without a parent lines id are skipped; reading
                                        // the typed property of a null column would throw.
                                        if (!vrcLineHeader.Is_Invoice_Lines_IdNull())
                                        {
                                            // Joins the Line row to this invoice's lines row.
                                            if (vrcLineHeader._Invoice_Lines_Id == vrlDataRowLiniiFaktury._Invoice_Lines_Id)
                                            {
                                                // Line_Item rows are joined to their Line through
                                                // Line_Id.
                                                foreach (Faktury._Document_Invoice._Line_ItemRow vrlLineDetail in this._Document_Invoice._Line_Item)
                                                {
                                                    if (vrlLineDetail.Line_Id == vrcLineHeader.Line_Id)
                                                    {

                                                        string vrlStrIdentifier = string.Empty;
                                                        // cnsFieldIdent chooses the identifier: 0 takes the
                                                        // EAN, 1 the supplier item code, and any other value
                                                        // gives an empty string that lands in the
                                                        // missing-identifier path.
                                                        vrlStrIdentifier = FieldIdentifier(vrlLineDetail);

                                                        int vrlIntTowarId = 0;

                                                        // An empty identifier can only be resolved by hand
                                                        // when products are identified by EAN and matched by
                                                        // basic barcode; under other settings the line
                                                        // counts as an error.
                                                        if (vrlStrIdentifier == "")
                                                        {
                                                            if (Convert.ToInt32(Cl_Common.Parameter[Cl_ParameterName.cnsFieldIdent]) == Cl_ProductIdentification.cnsEAN.TypeValue &&
                                                                Convert.ToInt32(Cl_Common.Parameter[Cl_ParameterName.cnsMatchFieldBy]) == Cl_ProductIdentifierLocation.cnsBasicBarcode.TypeValue)
                                                            {

                                                                // Yes opens the product list to link or create a
                                                                // product; no counts an error and leaves the item.
                                                                if (Cl_Common.Messages.Question("Nie podano kodu " + IdentifyProductBy() + " dla towaru \"" + vrlLineDetail.ItemDescription + "\".\nDodać towar do bazy danych lub powiązać go z istniejącym towarem?"))
                                                                {
                                                                    try
                                                                    {
                                                                        // The list's DialogResult decides: OK links the
                                                                        // selected existing product, Yes creates a new one,
                                                                        // Cancel gives up; any other result matches none of
                                                                        // the three checks and no break is reached.
                                                                        Frm_ProductList vrlProductList = new Frm_ProductList();
                                                                        vrlProductList.Text = "Wybór towaru - " + vrlLineDetail.ItemDescription + " kod " + IdentifyProductBy() + ": " + FieldIdentifier(vrlLineDetail);

                                                                        vrlProductList.ShowDialog();

                                                                        if (vrlProductList.DialogResult == DialogResult.OK)
                                                                        {
                                                                            // The chosen product is loaded by the id from the
                                                                            // list's selected object.
                                                                            vrcTowar = vrcTowaryManager.WczytajTowar(vrlProductList.SelectedObject.Id);
                                                                            // The id used for the position is the chosen product's
                                                                            // own id, also when it has no basic barcode.
                                                                            vrlStrIdentifier = (vrcTowar.KodyKreskowe.Podstawowy).ToString();

                                                                            // The product id for the position comes from
                                                                            // Identyfikator, not from a barcode lookup.
                                                                            vrlIntTowarId = Convert.ToInt32(vrcTowar.Identyfikator);
                                                                            // The loaded product is saved before the blocked
                                                                            // check and before the position is added.
                                                                            vrcTowar.Zapisz();
                                                                            // A blocked product counts an error and no position
                                                                            // is added for this line.
                                                                            if (!CheckIfBlocked(vrlIntTowarId))
                                                                            {
                                                                                stbLog.Append("Dodaje pozycje do dokumentu: " + vrlInvoiceHeader.InvoiceNumber + " (linia " + vrlLineDetail.LineNumber + "). \r\n");
                                                                                // Dodaj creates a new position for the product; this
                                                                                // path does not look for a zeroed order position to
                                                                                // reuse.
                                                                                vrcSuPozycja = (InsERT.SuPozycja)vrcSuPozycje.Dodaj(vrlIntTowarId);

                                                                                // Only this path sets the unit: KMG becomes kg and
                                                                                // LTR becomes l, and any other or missing code
                                                                                // leaves the unit Dodaj gave the position. The other
                                                                                // paths that add positions do not touch Jm.
                                                                                if (!vrlLineDetail.IsUnitOfMeasureNull())
                                                                                {
                                                                                    if (vrlLineDetail.UnitOfMeasure == "KMG")
                                                                                    {
                                                                                        vrcSuPozycja.Jm = "kg";
                                                                                    }
                                                                                    else if (vrlLineDetail.UnitOfMeasure == "LTR")
                                                                                    {
                                                                                        vrcSuPozycja.Jm = "l";
                                                                                    }
                                                                                }

                                                                                // The dot is swapped for a comma and the text is
                                                                                // parsed with the current culture, so a culture with
                                                                                // a comma decimal separator is expected: 12.50
                                                                                // becomes 12,50 and reads as 12.5.
                                                                                vrcSuPozycja.IloscJm = Convert.ToDecimal(vrlLineDetail.InvoiceQuantity.Replace(".", ","));
                                                                                vrcSuPozycja.CenaNettoPrzedRabatem = Convert.ToDecimal(vrlLineDetail.InvoiceUnitNetPrice.Replace(".", ","));

                                                                                // The purchase collection of the product is read
                                                                                // with the fixed argument 12 to get the record
                                                                                // holding the previous price.
                                                                                vrcTwZakupy = (InsERT.TwZakupy)vrcTowar.Zakupy;
                                                                                vrcTwZakup = (InsERT.TwZakup)vrcTwZakupy.Wczytaj(12);
                                                                                stbLog.Append("Towar z faktury o kodzie " + IdentifyProductBy() + ": " + FieldIdentifier(vrlLineDetail) + " (" + vrlLineDetail.ItemDescription + ") powiązano z towarem o " + MatchProductBy() + "\"" + vrlStrIdentifier + "\" (" + vrcTowar.Nazwa + ") znajdującym się w bazie (linia " + vrlLineDetail.LineNumber + ").\r\n");

                                                                                // A price that differs from the previous purchase
                                                                                // price is only reported; it does not count as an
                                                                                // error.
                                                                                if (Convert.ToDecimal(vrcTwZakup.Wartosc) != Convert.ToDecimal(vrlLineDetail.InvoiceUnitNetPrice.Replace(".", ",")))
                                                                                {
                                                                                    stbLog.Append("Cena towaru o kodzie " + IdentifyProductBy() + ": " + vrlStrIdentifier + "(" + vrcTowar.Nazwa + ") różni się od ostatniej ceny zakupu. Poprzednia cena: " + Convert.ToDecimal(vrcTwZakup.Wartosc).ToString("#0.00#") + ". Obecna cena: " + vrlLineDetail.InvoiceUnitNetPrice.Replace(".", ",") + " (linia " + vrlLineDetail.LineNumber + ").\r\n");
                                                                                }

                                                                                // The break inside the try still runs the finally
                                                                                // below, so the position and product references are
                                                                                // released before the Line_Item loop is left.
                                                                                break;
                                                                            }
                                                                            else
                                                                            {
                                                                                // The blocked product counts against this invoice
                                                                                // and the line gets no position.
                                                                                vrlIloscBledowFaktury = vrlIloscBledowFaktury + 1;
                                                                                stbLog.Append("Towar o kodzie " + IdentifyProductBy() + ": " + vrlStrIdentifier + "(" + vrcTowar.Nazwa + ") został zablokowany (linia " + vrlLineDetail.LineNumber + ").\r\n");
                                                                                break;
                                                                            }
                                                                        }

                                                                        // Dodanie nowego towaru do bazy danych
                                                                        if (vrlProductList.DialogResult == DialogResult.Yes)
                                                                        {
                                                                            // A new product record is filled from the line item:
                                                                            // supplier code as symbol, description as name, and
                                                                            // the net unit price as the card price, parsed the
                                                                            // same way as quantities.
                                                                            vrcTowar = vrcTowaryManager.DodajTowar();
                                                                            if (!vrlLineDetail.IsSupplierItemCodeNull())
                                                                            {
                                                                                vrcTowar.Symbol = vrlLineDetail.SupplierItemCode;
                                                                            }
                                                                            if (!vrlLineDetail.IsItemDescriptionNull())
                                                                            {
                                                                                vrcTowar.Nazwa = vrlLineDetail.ItemDescription;
                                                                            }
                                                                            vrcTowar.CenaKartotekowa = Convert.ToDecimal(vrlLineDetail.InvoiceUnitNetPrice.Replace(".", ","));
                                                                            // After Wyswietl(false) returns, an empty
                                                                            // Identyfikator string is taken as a cancelled add.
                                                                            vrcTowar.Wyswietl(false);

                                                                            if (vrcTowar.Identyfikator.ToString() == "")
                                                                            {
                                                                                // The cancellation is shown to the user, counted as
                                                                                // an error and reported, and the item is left.
                                                                                Cl_Common.Messages.Message("Anulowano dodawanie towaru.");
                                                                                vrlIloscBledowFaktury = vrlIloscBledowFaktury + 1;
                                                                                stbLog.Append("Nie udało się pobrać towaru o kodzie " + IdentifyProductBy() + ": " + vrlLineDetail.EAN + "(" + vrlLineDetail.ItemDescription + ") (linia " + vrlLineDetail.LineNumber + ").\r\n");
                                                                                break;
                                                                            }
                                                                            else
                                                                            {
                                                                                // The barcode read here is used only in the report
                                                                                // lines below.
                                                                                vrlStrIdentifier = (vrcTowar.KodyKreskowe.Podstawowy).ToString();

                                                                                // As with linked products, the position takes the new
                                                                                // product's own id; it may have no basic barcode.
                                                                                vrlIntTowarId = Convert.ToInt32(vrcTowar.Identyfikator);

                                                                                stbLog.Append("Dodaje do bazy danych towar o  kodzie " + IdentifyProductBy() + ": " + vrlStrIdentifier + "(" + vrcTowar.Nazwa + ") (linia " + vrlLineDetail.LineNumber + ").\r\n");

                                                                                // The product object is closed before the blocked
                                                                                // check and before the position is added.
                                                                                vrcTowar.Zamknij();

                                                                                // The same blocked check as for linked products; a
                                                                                // blocked new product gets no position.
                                                                                if (!CheckIfBlocked(vrlIntTowarId))
                                                                                {
                                                                                    stbLog.Append("Dodaje pozycje do dokumentu: " + vrlInvoiceHeader.InvoiceNumber + " (linia " + vrlLineDetail.LineNumber + "). \r\n");
                                                                                    // The new product's position gets quantity and net
                                                                                    // price from the line, with the default unit.
                                                                                    vrcSuPozycja = (InsERT.SuPozycja)vrcSuPozycje.Dodaj(vrlIntTowarId);

                                                                                    vrcSuPozycja.IloscJm = Convert.ToDecimal(vrlLineDetail.InvoiceQuantity.Replace(".", ","));
                                                                                    vrcSuPozycja.CenaNettoPrzedRabatem = Convert.ToDecimal(vrlLineDetail.InvoiceUnitNetPrice.Replace(".", ","));

                                                                                    // Leaving through break runs the finally, which
                                                                                    // releases the position and product.
                                                                                    break;
                                                                                }
                                                                                else
                                                                                {
                                                                                    vrlIloscBledowFaktury = vrlIloscBledowFaktury + 1;
                                                                                    stbLog.Append("Towar o kodzie EAN: " + vrlStrIdentifier + "(" + vrcTowar.Nazwa + ") został zablokowany (linia " + vrlLineDetail.LineNumber + ").\r\n");
                                                                                    break;
                                                                                }
                                                                            }
                                                                        }

                                                                        // Cancel in the list counts one error and the item
                                                                        // is left without a position.
                                                                        if (vrlProductList.DialogResult == DialogResult.Cancel)
                                                                        {
                                                                            vrlIloscBledowFaktury = vrlIloscBledowFaktury + 1;
                                                                            stbLog.Append("Nie udało się pobrać towaru o kodzie EAN: " + vrlLineDetail.EAN + "(" + vrlLineDetail.ItemDescription + ") (linia " + vrlLineDetail.LineNumber + ").\r\n");
                                                                            break;
                                                                        }
                                                                    }
                                                                    catch (Exception vrlExcep)
                                                                    {
                                                                        // The error is counted but there is no break, so
                                                                        // execution falls through to the stored-procedure
                                                                        // lookup with whatever identifier is set at this
                                                                        // point.
                                                                        Cl_Common.Log.HandleException(vrlExcep);
                                                                        vrlIloscBledowFaktury = vrlIloscBledowFaktury + 1;
                                                                    }
                                                                    finally
                                                                    {
                                                                        // COM release not used objects
                                                                        if (vrcSuPozycja != null)
                                                                        {
                                                                            // This finally releases every reference used in the
                                                                            // dialog path and sets it to null, whether it was
                                                                            // left by break, by an exception or normally.
                                                                            elmeTia.Utilities.Cl_ComObjectManager.ReleaseObject(vrcSuPozycja);
                                                                            vrcSuPozycja = null;
                                                                        }
                                                                        if (vrcTowar != null)
                                                                        {
                                                                            elmeTia.Utilities.Cl_ComObjectManager.ReleaseObject(vrcTowar);
                                                                            vrcTowar = null;
                                                                        }
                                                                        if (vrcTwZakup != null)
                                                                        {
                                                                            elmeTia.Utilities.Cl_ComObjectManager.ReleaseObject(vrcTwZakup);
                                                                            vrcTwZakup = null;
                                                                        }
                                                                        if (vrcTwZakupy != null)
                                                                        {
                                                                            elmeTia.Utilities.Cl_ComObjectManager.ReleaseObject(vrcTwZakupy);
                                                                            vrcTwZakupy = null;
                                                                        }
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    // Anulowano dodawanie towaru
                                                                    vrlIloscBledowFaktury = vrlIloscBledowFaktury + 1;
                                                                    // Declining the question counts the line as an error
                                                                    // and leaves the item.
                                                                    stbLog.Append("Nie podano kodu EAN dla towaru \"" + vrlLineDetail.ItemDescription + "\" (linia " + vrlLineDetail.LineNumber + ").\r\n");
                                                                    break;
                                                                }
                                                            }
                                                            else
                                                            {
                                                                // Under other identification settings a missing
                                                                // identifier is simply reported and counted.
                                                                vrlIloscBledowFaktury = vrlIloscBledowFaktury + 1;
                                                                stbLog.Append("Nie podano kodu " + IdentifyProductBy() + " dla towaru \"" + vrlLineDetail.ItemDescription + "\" (linia " + vrlLineDetail.LineNumber + ").\r\n");
                                                                break;
                                                            }
                                                        }

                                                        // The product id comes from the stored procedure
                                                        // zzs_ie_TowarIdPobierz through a new connection per
                                                        // line item; the connection is closed in the
                                                        // finally.
                                                        SqlConnection conn = new SqlConnection(Cl_Connection.ConnectionString);

                                                        try
                                                        {
                                                            // Open connection
                                                            if (conn.State != ConnectionState.Open) conn.Open();

                                                            SqlCommand cmd = new SqlCommand();
                                                            cmd.Connection = conn;
                                                            cmd.CommandType = CommandType.StoredProcedure;
                                                            cmd.CommandText = "zzs_ie_TowarIdPobierz";
                                                            // The identifier parameter is VarChar of length 50;
                                                            // the bit and int parameters carry the cnsDodKK and
                                                            // cnsMatchFieldBy settings unchanged.
                                                            cmd.Parameters.Add("@fieldvalue", SqlDbType.VarChar, 50);
                                                            cmd.Parameters.Add("@BracDodatkowe", SqlDbType.Bit);
                                                            cmd.Parameters.Add("@matchifield", SqlDbType.Int);
                                                            // SqlParameter with Size 50 cuts longer string
                                                            // values to 50 characters before they are sent.
                                                            cmd.Parameters["@fieldvalue"].Value = vrlStrIdentifier;
                                                            // The parameter values are taken straight from the
                                                            // settings store as objects.
                                                            cmd.Parameters["@BracDodatkowe"].Value = Cl_Common.Parameter[Cl_ParameterName.cnsDodKK];
                                                            cmd.Parameters["@matchifield"].Value = Cl_Common.Parameter[Cl_ParameterName.cnsMatchFieldBy];

                                                            // No result row gives null from ExecuteScalar, which
                                                            // Convert.ToInt32 turns into 0, the not-found value
                                                            // handled below.
                                                            vrlIntTowarId = Convert.ToInt32(cmd.ExecuteScalar());

                                                        }
                                                        catch (Exception vrlExcep)
                                                        {
                                                            // A failed lookup is logged and leaves the product
                                                            // id as it was, normally 0, so the line goes to the
                                                            // not-found handling.
                                                            Cl_Common.Log.HandleException(vrlExcep);
                                                        }
                                                        finally
                                                        {
                                                            // Close connection
                                                            if (conn != null && conn.State == ConnectionState.Open) conn.Close();
                                                        }


                                                        // A non-zero id means the product exists; 0 leads to
                                                        // the link-or-create path, which only the EAN and
                                                        // basic-barcode settings offer.
                                                        if (vrlIntTowarId != 0)
                                                        {
                                                            // Sprawdza czy towar nie jest zablokowany
                                                            if (!CheckIfBlocked(vrlIntTowarId))
                                                            {
                                                                // Logged before the position work; a failure inside
                                                                // the try is counted separately by its catch.
                                                                stbLog.Append("Dodaje pozycje do dokumentu: " + vrlInvoiceHeader.InvoiceNumber + " (linia " + vrlLineDetail.LineNumber + ").\r\n");

                                                                // vrcSuPozycja is expected to be null on entry;
                                                                // every finally that releases it sets it back to
                                                                // null, and the null check below depends on that.
                                                                try
                                                                {
                                                                    // Sprawdzam czy pozycja nie została już dodana
                                                                    // Only a position still at quantity 0 (taken from the order and zeroed)
                                                                    // is reused; a position filled by an earlier line stays as it is.
                                                                    for (Int32 vrlPozycjaIndex = 1; vrlPozycjaIndex <= vrcSuPozycje.Liczba; ++vrlPozycjaIndex)
                                                                    {
                                                                        // Each existing position is fetched in turn into
                                                                        // vrcIstnejacaSuPozycja; when several zeroed
                                                                        // positions match, the last one found is used.
                                                                        vrcIstnejacaSuPozycja = (InsERT.SuPozycja)vrcSuPozycje.get_Element(vrlPozycjaIndex);

                                                                        // Example: the order had product 17, zeroed earlier;
                                                                        // the first invoice line for 17 fills that position,
                                                                        // and a second line for 17 finds its quantity no
                                                                        // longer 0 and gets a new position from Dodaj.
                                                                        if ((Int32)vrcIstnejacaSuPozycja.TowarId == vrlIntTowarId && vrcIstnejacaSuPozycja.IloscJm == 0)
                                                                        {
                                                                            vrcSuPozycja = vrcIstnejacaSuPozycja;
                                                                        }
                                                                    }

                                                                    // Jeżeli nie została dodana tworzymy ją
                                                                    if (vrcSuPozycja == null)
                                                                    {
                                                                        // Dodaj is used when no zeroed position of the same
                                                                        // product exists.
                                                                        vrcSuPozycja = (InsERT.SuPozycja)vrcSuPozycje.Dodaj(vrlIntTowarId);
                                                                    }

                                                                    // Quantity and net price overwrite the values of a
                                                                    // reused position as well.
                                                                    vrcSuPozycja.IloscJm = Convert.ToDecimal(vrlLineDetail.InvoiceQuantity.Replace(".", ","));
                                                                    vrcSuPozycja.CenaNettoPrzedRabatem = Convert.ToDecimal(vrlLineDetail.InvoiceUnitNetPrice.Replace(".", ","));

                                                                    // The product is loaded only to compare its previous
                                                                    // purchase price with the invoice price.
                                                                    vrcTowar = vrcTowaryManager.WczytajTowar(vrlIntTowarId);

                                                                    vrcTwZakupy = (InsERT.TwZakupy)vrcTowar.Zakupy;
                                                                    vrcTwZakup = (InsERT.TwZakup)vrcTwZakupy.Wczytaj(12);

                                                                    // A price difference is only written to the report.
                                                                    if (Convert.ToDecimal(vrcTwZakup.Wartosc) != Convert.ToDecimal(vrlLineDetail.InvoiceUnitNetPrice.Replace(".", ",")))
                                                                    {
                                                                        stbLog.Append("Cena towaru o kodzie " + IdentifyProductBy() + ": " + vrlStrIdentifier + "(" + vrcTowar.Nazwa + ") różni się od ostatniej ceny zakupu. Poprzednia cena: " + Convert.ToDecimal(vrcTwZakup.Wartosc).ToString("#0.00#") + ". Obecna cena: " + vrlLineDetail.InvoiceUnitNetPrice.Replace(".", ",") + " (linia " + vrlLineDetail.LineNumber + ").\r\n");
                                                                    }
                                                                }
                                                                catch (Exception vrlExcep)
                                                                {
                                                                    // A line that failed half way counts as an error, like a line that was not added.
                                                                    Cl_Common.Log.HandleException(vrlExcep);
                                                                    vrlIloscBledowFaktury = vrlIloscBledowFaktury + 1;
                                                                }
                                                                finally
                                                                {
                                                                    // COM release not used objects
                                                                    if (vrcSuPozycja != null)
                                                                    {
                                                                        // This finally releases the position, product,
                                                                        // purchase objects and the last inspected position,
                                                                        // and nulls each reference.
                                                                        elmeTia.Utilities.Cl_ComObjectManager.ReleaseObject(vrcSuPozycja);
                                                                        vrcSuPozycja = null;
                                                                    }
                                                                    if (vrcTowar != null)
                                                                    {
                                                                        elmeTia.Utilities.Cl_ComObjectManager.ReleaseObject(vrcTowar);
                                                                        vrcTowar = null;
                                                                    }
                                                                    if (vrcTwZakup != null)
                                                                    {
                                                                        elmeTia.Utilities.Cl_ComObjectManager.ReleaseObject(vrcTwZakup);
                                                                        vrcTwZakup = null;
                                                                    }
                                                                    if (vrcTwZakupy != null)
                                                                    {
                                                                        elmeTia.Utilities.Cl_ComObjectManager.ReleaseObject(vrcTwZakupy);
                                                                        vrcTwZakupy = null;
                                                                    }
                                                                    if (vrcIstnejacaSuPozycja != null)
                                                                    {
                                                                        elmeTia.Utilities.Cl_ComObjectManager.ReleaseObject(vrcIstnejacaSuPozycja);
                                                                        vrcIstnejacaSuPozycja = null;
                                                                    }
                                                                }

                                                                // One Line_Item per Line is handled; break leaves
                                                                // the Line_Item loop after the finally has run.
                                                                break;
                                                            }
                                                            else
                                                            {
                                                                // A blocked product found by the lookup counts an
                                                                // error and gets no position.
                                                                vrlIloscBledowFaktury = vrlIloscBledowFaktury + 1;
                                                                stbLog.Append("Towar o kodzie " + IdentifyProductBy() + ": " + vrlStrIdentifier + " został zablokowany (linia " + vrlLineDetail.LineNumber + ").\r\n");
                                                                break;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // A product not found by the lookup can be linked or
                                                            // created by hand only under the EAN and
                                                            // basic-barcode settings; other settings report it
                                                            // and count an error.
                                                            if (Convert.ToInt32(Cl_Common.Parameter[Cl_ParameterName.cnsFieldIdent]) == Cl_ProductIdentification.cnsEAN.TypeValue &&
                                                                Convert.ToInt32(Cl_Common.Parameter[Cl_ParameterName.cnsMatchFieldBy]) == Cl_ProductIdentifierLocation.cnsBasicBarcode.TypeValue)
                                                            {

                                                                // Yes opens the product list; no counts an error and
                                                                // leaves the item.
                                                                if (Cl_Common.Messages.Question("Towar o kodzie EAN \"" + vrlStrIdentifier + "\" (" + vrlLineDetail.ItemDescription + ") nie istnieje.\nPowiązać go z istniejącym towarem?"))
                                                                {
                                                                    try
                                                                    {
                                                                        // The title shows the item description and its
                                                                        // identifier so the user knows which line is being
                                                                        // resolved.
                                                                        Frm_ProductList vrlProductList = new Frm_ProductList();
                                                                        vrlProductList.Text = "Wybór towaru - " + vrlLineDetail.ItemDescription + " kodzie " + IdentifyProductBy() + ": " + FieldIdentifier(vrlLineDetail);
                                                                        vrlProductList.ShowDialog();

                                                                        // OK links the selected existing product to this
                                                                        // EAN.
                                                                        if (vrlProductList.DialogResult == DialogResult.OK)
                                                                        {
                                                                            // The product is loaded by the id chosen in the
                                                                            // list.
                                                                            vrcTowar = vrcTowaryManager.WczytajTowar(vrlProductList.SelectedObject.Id);

                                                                            // The report records the invoice EAN and the basic
                                                                            // barcode the product had before any change below.
                                                                            stbLog.Append("Towar o kodzie EAN \"" + vrlStrIdentifier + "\" (" + vrlLineDetail.ItemDescription + ") powiązano z towarem o kodzie EAN \"" + (vrcTowar.KodyKreskowe.Podstawowy).ToString() + "\" (" + vrcTowar.Nazwa + ") znajdującym się w bazie (linia " + vrlLineDetail.LineNumber + ").\r\n");

                                                                            // A product without a basic barcode may take the
                                                                            // invoice EAN as its basic one; otherwise the EAN
                                                                            // can be added as an extra barcode. Either way,
                                                                            // Zapisz below stores the product, and the position
                                                                            // then takes the product's id.
                                                                            if ((vrcTowar.KodyKreskowe.Podstawowy).ToString() == "")
                                                                            {
                                                                                // The user decides whether the invoice EAN becomes
                                                                                // the product's basic barcode.
                                                                                if (Cl_Common.Messages.Question("Dodać kod EAN \"" + vrlStrIdentifier + "\" jako podstawowy kod kreskowy towaru?"))
                                                                                {
                                                                                    vrcTowar.KodyKreskowe.Podstawowy = vrlStrIdentifier;
                                                                                    stbLog.Append("Do towaru dodano podstawowy kod kreskowy \"" + vrlStrIdentifier + "\" (linia " + vrlLineDetail.LineNumber + ").\r\n");
                                                                                }
                                                                            }
                                                                            else
                                                                            {
                                                                                // For a product that already has a basic barcode,
                                                                                // the invoice EAN can only be added as an extra
                                                                                // barcode.
                                                                                if (Cl_Common.Messages.Question("Dodać kod EAN \"" + vrlStrIdentifier + "\" do listy dodatkowych kodów kreskowych towaru?"))
                                                                                {
                                                                                    vrcTowar.KodyKreskowe.Dodaj(vrlStrIdentifier);
                                                                                    stbLog.Append("Do towaru o kodzie EAN \"" + (vrcTowar.KodyKreskowe.Podstawowy).ToString() + "\" dodano dodatkowy kod kreskowy \"" + vrlStrIdentifier + "\" (linia " + vrlLineDetail.LineNumber + ").\r\n");
                                                                                }
                                                                            }

                                                                            // Saving stores any barcode change so the next
                                                                            // lookup of this EAN can find the product.
                                                                            vrcTowar.Zapisz();
                                                                            // After saving, the position uses the chosen product's
                                                                            // own id, also when it got no basic barcode.
                                                                            vrlStrIdentifier = (vrcTowar.KodyKreskowe.Podstawowy).ToString();

                                                                            // The product id comes from Identyfikator, as in the
                                                                            // other linking path.
                                                                            vrlIntTowarId = Convert.ToInt32(vrcTowar.Identyfikator);

                                                                            // A blocked product counts an error and gets no
                                                                            // position.
                                                                            if (!this.CheckIfBlocked(vrlIntTowarId))
                                                                            {
                                                                                stbLog.Append("Dodaje pozycje do dokumentu: " + vrlInvoiceHeader.InvoiceNumber + " (linia " + vrlLineDetail.LineNumber + "). \r\n");
                                                                                // The linked product gets a new position with the
                                                                                // line's quantity and net price.
                                                                                vrcSuPozycja = (InsERT.SuPozycja)vrcSuPozycje.Dodaj(vrlIntTowarId);

                                                                                vrcSuPozycja.IloscJm = Convert.ToDecimal(vrlLineDetail.InvoiceQuantity.Replace(".", ","));
                                                                                vrcSuPozycja.CenaNettoPrzedRabatem = Convert.ToDecimal(vrlLineDetail.InvoiceUnitNetPrice.Replace(".", ","));

                                                                                vrcTwZakupy = (InsERT.TwZakupy)vrcTowar.Zakupy;
                                                                                // The purchase record read with the fixed argument
                                                                                // 12 supplies the previous price for the comparison.
                                                                                vrcTwZakup = (InsERT.TwZakup)vrcTwZakupy.Wczytaj(12);

                                                                                // A different price is only reported.
                                                                                if (Convert.ToDecimal(vrcTwZakup.Wartosc) != Convert.ToDecimal(vrlLineDetail.InvoiceUnitNetPrice.Replace(".", ",")))
                                                                                {
                                                                                    stbLog.Append("Cena towaru o kodzie EAN: " + vrlStrIdentifier + "(" + vrcTowar.Nazwa + ") różni się od ostatniej ceny zakupu. Poprzednia cena: " + Convert.ToDecimal(vrcTwZakup.Wartosc).ToString("#0.00#") + ". Obecna cena: " + vrlLineDetail.InvoiceUnitNetPrice.Replace(".", ",") + " (linia " + vrlLineDetail.LineNumber + ").\r\n");
                                                                                }

                                                                                // break runs the finally below before the Line_Item
                                                                                // loop is left.
                                                                                break;
                                                                            }
                                                                            else
                                                                            {
                                                                                // The blocked product is reported with its basic
                                                                                // barcode and counted.
                                                                                vrlIloscBledowFaktury = vrlIloscBledowFaktury + 1;
                                                                                stbLog.Append("Towar o kodzie EAN: " + vrlStrIdentifier + "(" + vrcTowar.Nazwa + ") został zablokowany (linia " + vrlLineDetail.LineNumber + ").\r\n");
                                                                                break;
                                                                            }
                                                                        }

                                                                        // Jeżeli nie podpięliśmy do istniejącego towaru to dodajemy nowy towar do bazy danych
                                                                        if (vrlProductList.DialogResult == DialogResult.Yes)
                                                                        {
                                                                            // A new product is created with the invoice EAN as
                                                                            // its basic barcode, so the id can be looked up by
                                                                            // that barcode once it is stored.
                                                                            vrcTowar = vrcTowaryManager.DodajTowar();

                                                                            if (!vrlLineDetail.IsSupplierItemCodeNull())
                                                                            {
                                                                                vrcTowar.Symbol = vrlLineDetail.SupplierItemCode;
                                                                            }
                                                                            // The EAN is set unconditionally on this path,
                                                                            // unlike the symbol and name, which are guarded.
                                                                            vrcTowar.KodyKreskowe.Podstawowy = vrlLineDetail.EAN;
                                                                            // A name that is null, empty or only spaces is not
                                                                            // copied, so the product keeps whatever name it
                                                                            // already has.
                                                                            if (!vrlLineDetail.IsItemDescriptionNull() && vrlLineDetail.ItemDescription.Trim().Length > 0)
                                                                            {
                                                                                vrcTowar.Nazwa = vrlLineDetail.ItemDescription;
                                                                            }
                                                                            vrcTowar.CenaKartotekowa = Convert.ToDecimal(vrlLineDetail.InvoiceUnitNetPrice.Replace(".", ","));
                                                                            // As in the other create path, an empty
                                                                            // Identyfikator after Wyswietl(false) counts as a
                                                                            // cancelled add.
                                                                            vrcTowar.Wyswietl(false);

                                                                            if (vrcTowar.Identyfikator.ToString() == "")
                                                                            {
                                                                                // The cancellation is shown, counted as an error and
                                                                                // reported.
                                                                                Cl_Common.Messages.Message("Anulowano dodawanie towaru.");
                                                                                vrlIloscBledowFaktury = vrlIloscBledowFaktury + 1;
                                                                                stbLog.Append("Nie udało się pobrać towaru o kodzie EAN: " + vrlLineDetail.EAN + "(" + vrlLineDetail.ItemDescription + ") (linia " + vrlLineDetail.LineNumber + ").\r\n");
                                                                                break;
                                                                            }
                                                                            else
                                                                            {
                                                                                vrlStrIdentifier = (vrcTowar.KodyKreskowe.Podstawowy).ToString();

                                                                                // Here the product id is looked up by the stored
                                                                                // basic barcode through the query adapter, while the
                                                                                // create path for a missing identifier takes
                                                                                // Identyfikator directly.
                                                                                vrlIntTowarId = Convert.ToInt32(vrcQueriesAdapter.PobierzIdTowaru(vrlStrIdentifier));

                                                                                stbLog.Append("Dodaje do bazy danych towar o  kodzie EAN: " + vrlStrIdentifier + "(" + vrcTowar.Nazwa + ") (linia " + vrlLineDetail.LineNumber + ").\r\n");

                                                                                // The product object is closed before the blocked
                                                                                // check and the position.
                                                                                vrcTowar.Zamknij();

                                                                                // A blocked new product counts an error and gets no
                                                                                // position.
                                                                                if (!CheckIfBlocked(vrlIntTowarId))
                                                                                {
                                                                                    stbLog.Append("Dodaje pozycje do dokumentu: " + vrlInvoiceHeader.InvoiceNumber + " (linia " + vrlLineDetail.LineNumber + "). \r\n");
                                                                                    // Quantity and net price are set as on the other
                                                                                    // paths; the unit stays the default.
                                                                                    vrcSuPozycja = (InsERT.SuPozycja)vrcSuPozycje.Dodaj(vrlIntTowarId);

                                                                                    vrcSuPozycja.IloscJm = Convert.ToDecimal(vrlLineDetail.InvoiceQuantity.Replace(".", ","));
                                                                                    vrcSuPozycja.CenaNettoPrzedRabatem = Convert.ToDecimal(vrlLineDetail.InvoiceUnitNetPrice.Replace(".", ","));

                                                                                    break;
                                                                                }
                                                                                else
                                                                                {
                                                                                    vrlIloscBledowFaktury = vrlIloscBledowFaktury + 1;
                                                                                    stbLog.Append("Towar o kodzie EAN: " + vrlStrIdentifier + "(" + vrcTowar.Nazwa + ") został zablokowany (linia " + vrlLineDetail.LineNumber + ").\r\n");
                                                                                    break;
                                                                                }
                                                                            }
                                                                        }

                                                                        // Cancel in the list counts one error and leaves the
                                                                        // item.
                                                                        if (vrlProductList.DialogResult == DialogResult.Cancel)
                                                                        {
                                                                            vrlIloscBledowFaktury = vrlIloscBledowFaktury + 1;
                                                                            stbLog.Append("Nie udało się pobrać towaru o kodzie EAN: " + vrlLineDetail.EAN + "(" + vrlLineDetail.ItemDescription + ") (linia " + vrlLineDetail.LineNumber + ").\r\n");
                                                                            break;
                                                                        }
                                                                    }
                                                                    catch (Exception vrlExcep)
                                                                    {
                                                                        // The error is counted without a break, so the
                                                                        // Line_Item loop goes on with the next item of the
                                                                        // table.
                                                                        Cl_Common.Log.HandleException(vrlExcep);
                                                                        vrlIloscBledowFaktury = vrlIloscBledowFaktury + 1;
                                                                    }
                                                                    finally
                                                                    {
                                                                        // COM release not used objects
                                                                        if (vrcSuPozycja != null)
                                                                        {
                                                                            // Releases and nulls every reference used by this
                                                                            // dialog path, however the try was left.
                                                                            elmeTia.Utilities.Cl_ComObjectManager.ReleaseObject(vrcSuPozycja);
                                                                            vrcSuPozycja = null;
                                                                        }
                                                                        if (vrcTowar != null)
                                                                        {
                                                                            elmeTia.Utilities.Cl_ComObjectManager.ReleaseObject(vrcTowar);
                                                                            vrcTowar = null;
                                                                        }
                                                                        if (vrcTwZakup != null)
                                                                        {
                                                                            elmeTia.Utilities.Cl_ComObjectManager.ReleaseObject(vrcTwZakup);
                                                                            vrcTwZakup = null;
                                                                        }
                                                                        if (vrcTwZakupy != null)
                                                                        {
                                                                            elmeTia.Utilities.Cl_ComObjectManager.ReleaseObject(vrcTwZakupy);
                                                                            vrcTwZakupy = null;
                                                                        }
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    // Declining to link counts an error and leaves the
                                                                    // item.
                                                                    vrlIloscBledowFaktury = vrlIloscBledowFaktury + 1;
                                                                    stbLog.Append("Nie udało się pobrać towaru o kodzie EAN: " + vrlLineDetail.EAN + "(" + vrlLineDetail.ItemDescription + ") (linia " + vrlLineDetail.LineNumber + ").\r\n");
                                                                    break;
                                                                }

                                                            }
                                                            else
                                                            {
                                                                // Under other settings the unknown product is
                                                                // reported with its identifier and counted.
                                                                vrlIloscBledowFaktury = vrlIloscBledowFaktury + 1;
                                                                stbLog.Append("Nie udało się pobrać towaru o kodzie " + IdentifyProductBy() + ": " + FieldIdentifier(vrlLineDetail) + "(" + vrlLineDetail.ItemDescription + ") (linia " + vrlLineDetail.LineNumber + ").\r\n");
                                                                break;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    // Przeliczenie
                                    stbLog.Append("Przeliczam dokument: " + vrlInvoiceHeader.InvoiceNumber + ". \r\n");
                                    // With automatic recalculation off, this call computes the
                                    // totals, and WartoscBrutto read below depends on it.
                                    vrcSuDokument.Przelicz();

                                    // The payment split applies only to the purchase-invoice type;
                                    // the other type keeps whatever payment amounts Przelicz left.
                                    if (Convert.ToInt32(Cl_Common.Parameter[Cl_ParameterName.cnsDokTyp]) == Cl_DocumentType.cnsPurchaseInvoice.TypeValue)
                                    {
                                        // Payment type values other than -1, 0 and 2 leave the
                                        // amounts as Przelicz set them.
                                        if (vrlTypPlatnosci == -1)   // Gotówka
                                        {
                                            // The whole gross value goes to cash and the other
                                            // three amounts are cleared.
                                            vrcSuDokument.PlatnoscGotowkaKwota = vrcSuDokument.WartoscBrutto;
                                            vrcSuDokument.PlatnoscKartaKwota = 0;
                                            vrcSuDokument.PlatnoscRatyKwota = 0;
                                            vrcSuDokument.PlatnoscKredytKwota = 0;
                                        }
                                        else if (vrlTypPlatnosci == 0)   // Przelew
                                        {
                                            vrcSuDokument.PlatnoscGotowkaKwota = 0;
                                            vrcSuDokument.PlatnoscKartaKwota = 0;
                                            vrcSuDokument.PlatnoscRatyKwota = 0;
                                            // The whole gross value goes to credit.
                                            vrcSuDokument.PlatnoscKredytKwota = vrcSuDokument.WartoscBrutto;
                                            // The payment number chosen in the dialog becomes the
                                            // credit payment id.
                                            vrcSuDokument.PlatnoscKredytId = vrlNumerPlatnosci;
                                        }
                                        else if (vrlTypPlatnosci == 2)   // Karta
                                        {
                                            vrcSuDokument.PlatnoscGotowkaKwota = 0;
                                            // The whole gross value goes to card.
                                            vrcSuDokument.PlatnoscKartaKwota = vrcSuDokument.WartoscBrutto;
                                            // For card payment the same dialog number is used as
                                            // the card payment id.
                                            vrcSuDokument.PlatnoscKartaId = vrlNumerPlatnosci;
                                            vrcSuDokument.PlatnoscRatyKwota = 0;
                                            vrcSuDokument.PlatnoscKredytKwota = 0;
                                        }
                                    }

                                    // This runs for both document types and after the split above.
                                    // Whenever a due date is present, the credit term is set and
                                    // the credit amount becomes the part of the gross value not
                                    // paid in cash or by card.
                                    if (vrlInvoiceHeader.InvoicePaymentDueDate != null)
                                    {
                                        vrcSuDokument.PlatnoscKredytTermin = vrlInvoiceHeader.InvoicePaymentDueDate;
                                        // Example: gross 1230.00 with the card split gives 1230.00
                                        // − 0 − 1230.00 = 0 on credit; with the transfer split it
                                        // gives 1230.00 − 0 − 0 = 1230.00.
                                        vrcSuDokument.PlatnoscKredytKwota = vrcSuDokument.WartoscBrutto - vrcSuDokument.PlatnoscGotowkaKwota - vrcSuDokument.PlatnoscKartaKwota;
                                    }

                                    // The document is saved when cnsBladTow is true or the invoice
                                    // had no errors. Example: cnsBladTow false and 1 error, so
                                    // nothing is saved, the user is told, and the unsaved document
                                    // is only released below.
                                    if (Convert.ToBoolean(Cl_Common.Parameter[Cl_ParameterName.cnsBladTow]) || vrlIloscBledowFaktury == 0)
                                    {
                                        // Import dokumentu
                                        stbLog.Append("Zapisuje dokument: " + vrlInvoiceHeader.InvoiceNumber + ". \r\n");
                                        // Saving must come before the custom fields, which need
                                        // the saved document's Identyfikator.
                                        vrcSuDokument.Zapisz();

                                        // Custom fields are written only for invoices that had a
                                        // Delivery row.
                                        if (vrlDataRowDanychDostawy != null)
                                        {
                                            // Only the name setting for the despatch number field
                                            // is checked; the advice number is written under
                                            // whatever name cnsDespatchAdviceNumberField holds.
                                            if (Cl_Common.Parameter[Cl_ParameterName.cnsDespatchNumberField] != "")
                                            {
                                                // Both values are stored against the new document id
                                                // through SaveCustomField, which reports its own
                                                // errors as warnings.
                                                SaveCustomField(Convert.ToString(Cl_Common.Parameter[Cl_ParameterName.cnsDespatchNumberField]), vrlDataRowDanychDostawy.DespatchNumber, (int)vrcSuDokument.Identyfikator);
                                                SaveCustomField(Convert.ToString(Cl_Common.Parameter[Cl_ParameterName.cnsDespatchAdviceNumberField]), vrlDataRowDanychDostawy.DespatchAdviceNumber, (int)vrcSuDokument.Identyfikator);
                                            }
                                        }

                                        // A document saved despite errors is reported as imported
                                        // with errors.
                                        if (vrlIloscBledowFaktury == 0)
                                        {
                                            stbLog.Append("Zaimportowano fakturę o numerze " + vrlInvoiceHeader.InvoiceNumber + ". \r\n");
                                        }
                                        else
                                        {
                                            stbLog.Append("Zaimportowano fakturę o numerze " + vrlInvoiceHeader.InvoiceNumber + " z błędami. \r\n");
                                        }

                                        #region Przenoszenie pliku

                                        // plik holds the path LoadInvoices stamped on this header,
                                        // so the file this invoice came from is the one moved.
                                        FileInfo vrcFile = new FileInfo(vrlInvoiceHeader.plik);

                                        // Moving the file into the cnsKFZ folder removes it from
                                        // the cnsKF folder that LoadInvoices reads, so it is not
                                        // listed again. A file with the same name already there
                                        // blocks the move; the user is told and the source file
                                        // stays, so it is listed again after the reload.
                                        if (!System.IO.File.Exists(Convert.ToString(Cl_Common.Parameter[Cl_ParameterName.cnsKFZ])
                                            + "\\" + vrcFile.Name))
                                        {
                                            // MoveTo keeps the file name and changes only the
                                            // folder.
                                            vrcFile.MoveTo(Convert.ToString(Cl_Common.Parameter[Cl_ParameterName.cnsKFZ])
                                            + "\\" + vrcFile.Name);
                                        }
                                        else
                                        {
                                            // The document was still saved; only the file move is
                                            // skipped.
                                            Cl_Common.Messages.Message("W podanej lokalizacji istnieje już plik : " + vrlInvoiceHeader.plik + ".");
                                        }

                                        #endregion
                                    }
                                    else
                                    {
                                        // The report and a message name the invoice that was not
                                        // saved.
                                        stbLog.Append("Przerwano import faktury o numerze " + vrlInvoiceHeader.InvoiceNumber + " z powodu błędów. \r\n");
                                        Cl_Common.Messages.Message("Faktura o numerze " + vrlInvoiceHeader.InvoiceNumber + " nie została zaimportowana z powodu błędów.");
                                    }

                                    // COM release not used objects
                                    if (vrcSuDokument != null)
                                    {
                                        // The document and its positions are released at the end
                                        // of every processed invoice, saved or not, so the next
                                        // invoice starts with both references null.
                                        elmeTia.Utilities.Cl_ComObjectManager.ReleaseObject(vrcSuDokument);
                                        vrcSuDokument = null;
                                    }
                                    if (vrcSuPozycje != null)
                                    {
                                        // The positions collection taken for adding lines is
                                        // released together with its document.
                                        elmeTia.Utilities.Cl_ComObjectManager.ReleaseObject(vrcSuPozycje);
                                        vrcSuPozycje = null;
                                    }
                                }
                            }

                            // No ticked header means nothing was done: the user is told and the
                            // method returns without a report or the closing message.
                            if (!vrlIsChecked)
                            {
                                Cl_Common.Messages.Message("Brak wybranych dokumentów.");

                                // Ustalamy kursor jako domyślny
                                this.Cursor = Cursors.Default;
                                // Returning here leaves the using block, which disposes the
                                // sphere, and then the outer finally releases the managers.
                                return;
                            }

                            // Informacja o działaniu sfery
                            stbLog.Append("Kończe działanie sfery. \r\n");

                            // Zamykamy sferę
                            vrcSphere.Dispose();
                        }
                    }
                    else
                    {
                        // Ustalamy kursor jako domyślny
                        this.Cursor = Cursors.Default;
                        // The dialog was not confirmed, so nothing was processed and no report is
                        // written.
                        return;
                    }
                }
                catch (Exception vrlExcep)
                {
                    // An exception ends the whole run; invoices not yet reached are skipped, and
                    // the report below holds the log up to the failure.
                    Cl_Common.Log.HandleException(vrlExcep);
                }
                finally
                {
                    // COM release not used objects
                    if (vrcSuDokumentyManager != null)
                    {
                        // Managers and any objects left over by an exception are released only
                        // after the sphere's using block has ended.
                        elmeTia.Utilities.Cl_ComObjectManager.ReleaseObject(vrcSuDokumentyManager);
                        vrcSuDokumentyManager = null;
                    }
                    if (vrcSuDokument != null)
                    {
                        elmeTia.Utilities.Cl_ComObjectManager.ReleaseObject(vrcSuDokument);
                        vrcSuDokument = null;
                    }
                    if (vrcTowaryManager != null)
                    {
                        elmeTia.Utilities.Cl_ComObjectManager.ReleaseObject(vrcTowaryManager);
                        vrcTowaryManager = null;
                    }
                    if (vrcTowar != null)
                    {
                        elmeTia.Utilities.Cl_ComObjectManager.ReleaseObject(vrcTowar);
                        vrcTowar = null;
                    }
                    if (vrcTowaryListaProduktow != null)
                    {
                        elmeTia.Utilities.Cl_ComObjectManager.ReleaseObject(vrcTowaryListaProduktow);
                        vrcTowaryListaProduktow = null;
                    }
                    if (vrcTwZakupy != null)
                    {
                        elmeTia.Utilities.Cl_ComObjectManager.ReleaseObject(vrcTwZakupy);
                        vrcTwZakupy = null;
                    }
                    if (vrcTwZakup != null)
                    {
                        elmeTia.Utilities.Cl_ComObjectManager.ReleaseObject(vrcTwZakup);
                        vrcTwZakup = null;
                    }
                    if (vrcSuPozycje != null)
                    {
                        elmeTia.Utilities.Cl_ComObjectManager.ReleaseObject(vrcSuPozycje);
                        vrcSuPozycje = null;
                    }
                    if (vrcSuPozycja != null)
                    {
                        elmeTia.Utilities.Cl_ComObjectManager.ReleaseObject(vrcSuPozycja);
                        vrcSuPozycja = null;
                    }
                }

                // The cursor is restored both after a normal run and after an exception logged
                // above.
                this.Cursor = Cursors.Default;

                // The report name takes the number of the last invoice that started processing;
                // invalid file-name characters become underscores, so FV/12/A gives
                // Raport_Importu_FV_12_A.log, and no started invoice gives Raport_Importu_.log.
                string vrlReportDocName = vrcDocName ?? string.Empty;
                foreach (char vrlInvalidChar in Path.GetInvalidFileNameChars())
                {
                    vrlReportDocName = vrlReportDocName.Replace(vrlInvalidChar, '_');
                }

                // The report goes to the cnsKF source folder, and FileMode.Create overwrites an
                // earlier report with the same name.
                FileStream fileReport = new FileStream(Convert.ToString(Cl_Common.Parameter[Cl_ParameterName.cnsKF]) + "\\Raport_Importu_" + vrlReportDocName + ".log", FileMode.Create, FileAccess.Write);
                // Code page 1250 is used for the report text.
                StreamWriter srSw = new StreamWriter(fileReport, Encoding.GetEncoding(1250));
                srSw.Write(stbLog.ToString());
                srSw.Flush();
                // Closing the writer also closes the file stream.
                srSw.Close();

                // The counter is reset for each invoice, after adding its errors to those of the
                // earlier invoices, so this message reflects every invoice processed.
                if (vrlIloscBledowFaktury + vrlIloscBledowPoprzednichFaktur == 0)
                    Cl_Common.Messages.Message("Zakończono import faktur.");
                else
                    Cl_Common.Messages.Message("Podczas importu pojawiły się błędy. Szczegóły znajdują się w raporcie w katalogu z fakturami.");

                // The reload reads the files left in the source folder and resets every tick to
                // false.
                grcInvoices_Load(null, null);

            }
        }

        /// <summary>
        /// Sprawdza czy towar jest zablokowany
        /// </summary>
        /// <returns>True jeżeli tak ; false jeżeli nie</returns>
        private bool CheckIfBlocked(int vrpTwId)
        {
            // The query returns a row only when the product is blocked; no row gives null, which
            // Convert.ToBoolean turns into false.
            bool vrlStatus = false;

            // A new connection per call; it is opened inside the try and closed in the finally.
            SqlConnection vrlConn = new SqlConnection();
            vrlConn.ConnectionString = Cl_Connection.ConnectionString;

            SqlCommand vrlCommand = new SqlCommand();
            // The product id is an int, so the text built here holds only its digits.
            vrlCommand.CommandText = "select tw_Zablokowany from tw__Towar WHERE tw_Id = " + vrpTwId + " AND tw_Zablokowany = 1";
            vrlCommand.CommandType = CommandType.Text;

            try
            {
                // The connection opens inside the try, so an open failure is logged like a query
                // failure.
                vrlConn.Open();
                vrlCommand.Connection = vrlConn;

                // Pobieramy wymaganą wartość
                vrlStatus = Convert.ToBoolean(vrlCommand.ExecuteScalar());
            }
            catch (Exception vrlExcep)
            {
                // A failure is logged and the product is treated as not blocked.
                Cl_Common.Log.HandleException(vrlExcep);
            }
            finally
            {
                if (vrlConn != null)
                {
                    // Only an opened connection is closed.
                    if (vrlConn.State == ConnectionState.Open)

                        vrlConn.Close();
                }
            }

            // True means blocked; Import then counts an error and adds no position.
            return vrlStatus;
        }

        /// <summary>
        /// Sprawdza czy dokument istnieje
        /// </summary>
        /// <param name="vrpNrDok">Oryginalny numer dokumentu</param>
        /// <returns>Liczba dokumentów o podanym numerze oryginalnym</returns>
        private int CheckIfDocumentExist(string vrpNrDok)
        {
            // Counts the documents whose full original number equals the invoice number; Import
            // treats any count above 0 as a duplicate.
            int vrlCountOfDocumentsWithInvoiceNumber = 0;

            SqlConnection vrlConn = new SqlConnection();
            vrlConn.ConnectionString = Cl_Connection.ConnectionString;

            SqlCommand vrlCommand = new SqlCommand();
            // COUNT always returns one row, so a number absent from the database gives 0.
            vrlCommand.CommandText = "select COUNT(dok_id) from dok__Dokument where dok_NrPelnyOryg = @NrDok";
            vrlCommand.CommandType = CommandType.Text;
            // A null number is sent as an empty string.
            vrlCommand.Parameters.AddWithValue("@NrDok", vrpNrDok ?? string.Empty);

            try
            {
                // The open happens inside the try, so a connection failure is logged too.
                vrlConn.Open();
                vrlCommand.Connection = vrlConn;

                // Pobieramy wymaganą wartość
                vrlCountOfDocumentsWithInvoiceNumber = Convert.ToInt32(vrlCommand.ExecuteScalar());
            }
            catch (Exception vrlExcep)
            {
                // A failure is logged and leaves the count at 0, so Import goes on as if no
                // duplicate existed.
                Cl_Common.Log.HandleException(vrlExcep);
            }
            finally
            {
                // Closes the connection only if it was opened.
                if (vrlConn != null)
                {
                    if (vrlConn.State == ConnectionState.Open)
                        vrlConn.Close();
                }
            }

            // The count, or 0 after an error.
            return vrlCountOfDocumentsWithInvoiceNumber;
        }

        /// <summary>
        /// Pobiera identyfikator kategorii dokumentu oryginalnego
        /// </summary>
        /// <param name="vrpNrDok">Oryginalny numer dokumentu</param>
        /// <returns>ID kategorii dokumentu</returns>
        private int GetDocumentCategoryByOriginalNumber(string vrpNrDok)
        {
            // Returns the category of the first document with the given original number, or 0 when
            // none is found.
            int vrlIdDocumentCategory = 0;

            SqlConnection vrlConn = new SqlConnection();
            vrlConn.ConnectionString = Cl_Connection.ConnectionString;

            SqlCommand vrlCommand = new SqlCommand();
            // top 1 without ORDER BY: when several documents share the number, the row returned is
            // not fixed.
            vrlCommand.CommandText = "select top 1 dok_KatId from dok__Dokument where dok_NrPelnyOryg = @NrDok";
            vrlCommand.CommandType = CommandType.Text;
            // A null number is sent as an empty string.
            vrlCommand.Parameters.AddWithValue("@NrDok", vrpNrDok ?? string.Empty);

            try
            {
                // Opened inside the try so open failures are logged as well.
                vrlConn.Open();
                vrlCommand.Connection = vrlConn;

                // Pobieramy wymaganą wartość
                vrlIdDocumentCategory = Convert.ToInt32(vrlCommand.ExecuteScalar());
            }
            catch (Exception vrlExcep)
            {
                // No row gives null and 0; a row with a NULL category gives DBNull, which
                // Convert.ToInt32 rejects, so it ends here logged and 0 is returned.
                Cl_Common.Log.HandleException(vrlExcep);
            }
            finally
            {
                // Closes only an opened connection.
                if (vrlConn != null)
                {
                    if (vrlConn.State == ConnectionState.Open)
                        vrlConn.Close();
                }
            }

            // 0 means no category; Import then leaves the document's category unchanged.
            return vrlIdDocumentCategory;
        }

        /// <summary>
        /// Pobiera na podstawie numeru oryginalnego najnowszy dokument
        /// </summary>
        /// <param name="vrpNrDok">Oryginalny numer dokumentu</param>
        /// <param name="vrpOrderDate">Data zamówienia, stąd pochodzi dokument nowy</param>
        /// <param name="vrpVerifyByDate">Zezwolenie na weryfikację daty</param>
        /// <returns>Identyfikator dokumenatu referencyjnego</returns>
        private int GetDocumentByOriginalNumber(string vrpNrDok, DateTime vrpOrderDate, bool vrpVerifyByDate)
        {
            // Returns the id of the newest document with the given original number, highest dok_id
            // first, or 0 when none matches or the query fails.
            int vrlIdDocument = 0;

            // A new connection per call.
            SqlConnection vrlConn = new SqlConnection();
            vrlConn.ConnectionString = Cl_Connection.ConnectionString;

            // The query text depends on whether the date check is on.
            SqlCommand vrlCommand = new SqlCommand();
            // Sprawdzanie z dodatkowym parametrem daty dokumentu
            if (vrpVerifyByDate)
            {
                // BETWEEN includes both ends of the window.
                vrlCommand.CommandText = "select top 1 dok_id from dok__Dokument where " +
                    "dok_NrPelnyOryg = @NrDok " +
                    "and dok_DataWyst between @DataOd and @DataDo " +
                    "order by dok_id desc";
                // The window runs from midnight two days before the order date to midnight two
                // days after it. Example: an order time on day 10 at 14:30 gives day 8 00:00 to
                // day 12 00:00, so a document issued later on day 12 falls outside when
                // dok_DataWyst holds a time.
                vrlCommand.Parameters.Add("@DataOd", SqlDbType.DateTime).Value = vrpOrderDate.AddDays(-2).Date;
                // .Date drops the time, so the upper bound is the start of the second day after
                // the order date.
                vrlCommand.Parameters.Add("@DataDo", SqlDbType.DateTime).Value = vrpOrderDate.AddDays(2).Date;
            }
            else
            {
                // Without the date check any document with this original number qualifies, newest
                // id first.
                vrlCommand.CommandText = "select top 1 dok_id from dok__Dokument where dok_NrPelnyOryg = @NrDok " +
                    "order by dok_id desc";
            }
            // Text command for both variants.
            vrlCommand.CommandType = CommandType.Text;
            // The number parameter is added for both variants; null is sent as an empty string.
            vrlCommand.Parameters.AddWithValue("@NrDok", vrpNrDok ?? string.Empty);

            try
            {
                // Opened inside the try so open failures are logged.
                vrlConn.Open();
                vrlCommand.Connection = vrlConn;

                // Pobieramy wymaganą wartość
                vrlIdDocument = Convert.ToInt32(vrlCommand.ExecuteScalar());
            }
            catch (Exception vrlExcep)
            {
                // A failure is logged and 0 is returned, so the new document is not linked.
                Cl_Common.Log.HandleException(vrlExcep);
            }
            finally
            {
                if (vrlConn != null)
                {
                    // Closes only an opened connection.
                    if (vrlConn.State == ConnectionState.Open)
                        vrlConn.Close();
                }
            }

            // 0 means no linked document.
            return vrlIdDocument;
        }

        /// <summary>
        /// Załadowanie faktur
        /// </summary>
        private void LoadInvoices()
        {
            // Czyścimy DataSeta
            _Document_Invoice.Clear();

            // Sprawdzamy czy dokonano konfiguracji aplikacji
            if (Cl_Common.Parameter[Cl_ParameterName.cnsKF] == null || Cl_Common.Parameter[Cl_ParameterName.cnsKF] == string.Empty)
            {
                // Wiadomość dla użytkownika - zapytanie o konfigurację
                if (Cl_Common.Messages.Question("Nie ustawiono poprawnie parametrów aplikacji. Czy zrobić to teraz?"))
                {
                    // Pzrejście do ekranu konfiguracji
                    using (Administration.View.Frm_Administration vrlFrmAdministrator = new KomunikacjaZEDI.Administration.View.Frm_Administration())
                    {
                        // The settings form is disposed by the using block; the list stays empty
                        // until the next load.
                        vrlFrmAdministrator.ShowDialog();
                    }
                }
            }
            else
            {
                // The wait cursor is shown while files are read and restored at the end even after
                // an error.
                this.Cursor = Cursors.WaitCursor;

                // A failure outside the per-file handling, such as a missing folder or too few
                // Seller rows, is logged and the load stops there.
                try
                {
                    // Pobieramy wszystkie pliki xml z katalogu
                    DirectoryInfo vrcDirectoryInfo = new DirectoryInfo(Convert.ToString(Cl_Common.Parameter[Cl_ParameterName.cnsKF]));

                    // Wyczyszczenie DataSet'u
                    _Document_Invoice.Clear();

                    // Pętla przez wszystkie pliki *.xml w katalogu
                    foreach (FileInfo fileInfoItem in vrcDirectoryInfo.GetFiles("*.xml"))
                    {
                        // Each file has its own try, so a bad file shows a message box and the
                        // next file is still read.
                        try
                        {
                            // The stream holds the cleaned bytes of the current file for ReadXml.
                            MemoryStream vrcStreamMemory = null;

                            // Otwieranie pliku
                            // ISO-8859-1 maps each byte to one character and back, so the bytes reach
                            // ReadXml unchanged and it decodes them in the file's own encoding (byte order
                            // mark or XML declaration, else UTF-8).
                            using (StreamReader vrcSr = new StreamReader(fileInfoItem.FullName, Encoding.GetEncoding(28591), false))
                            {
                                // Naprawiamy plik
                                string vrcFileContent = vrcSr.ReadToEnd();
                                // Every '&' that does not begin an entity or character reference is removed
                                // before parsing, so a stray unescaped ampersand cannot make ReadXml reject
                                // the whole file.
                                vrcFileContent = Regex.Replace(vrcFileContent, "&(?!#?[A-Za-z0-9_.:-]+;)", "");
                                // Turning the cleaned text back into bytes with the same encoding
                                // restores the original bytes minus the removed ampersands.
                                byte[] vrcByte = Encoding.GetEncoding(28591).GetBytes(vrcFileContent);

                                // Tworzymy z powstałego Stringa Memory Stream
                                vrcStreamMemory = new MemoryStream(vrcByte);

                                // Wczytujemy do dataset'a
                                _Document_Invoice.ReadXml(vrcStreamMemory, XmlReadMode.IgnoreSchema);

                                // ReadXml adds each file's rows to the same dataset, so after
                                // every file only the headers without a path get the current
                                // file's path; earlier headers keep theirs, and each header ends
                                // up pointing at the file it came from.
                                foreach (Faktury._Document_Invoice._Invoice_HeaderRow vrcLineHeader in this._Document_Invoice._Invoice_Header)
                                {
                                    if (vrcLineHeader.IsplikNull())
                                    {
                                        // This path is what Import later moves into the cnsKFZ
                                        // folder.
                                        vrcLineHeader.plik = fileInfoItem.FullName;
                                    }
                                }
                            }
                        }
                        // Wyświetlanie informacji o błędzie
                        catch (Exception vrlExcep)
                        {
                            // The file is skipped and the user sees the exception message.
                            MessageBox.Show(vrlExcep.Message);
                        }
                    }

                    // Sprawdzanie czy załadowany jest parametr wyszukiwania
                    int vrlNrDostawcy = 0;
                    // Header and Seller rows are paired by position: header n gets the name of
                    // Seller row n. Fewer Seller rows than headers make the indexer throw, and the
                    // outer catch logs it, leaving the remaining headers unchanged.
                    foreach (Faktury._Document_Invoice._Invoice_HeaderRow vrcLineHeader in this._Document_Invoice._Invoice_Header)
                    {
                        // Every loaded header starts unticked, so a reload clears earlier ticks.
                        vrcLineHeader.importuj = false;
                        // Nazwa is the field shown in the grid's supplier column.
                        vrcLineHeader.Nazwa = _Document_Invoice.Seller[vrlNrDostawcy].Name;
                        vrlNrDostawcy++;
                    }
                }
                catch (Exception vrlExcep)
                {
                    // Logged only; the rows loaded so far stay in the grid.
                    Cl_Common.Log.HandleException(vrlExcep);
                }

                // Restored here, outside the try, so it runs after a logged error as well.
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Dostosowanie tekstu w ustawieniach do tekstu GUI - kod towaru
        /// </summary>
        /// <returns>EAN albo wg dostawcy</returns>
        private string IdentifyProductBy()
        {
            // Returns the wording for the identifier type used in messages and report lines; it
            // does not affect matching.
            string identyfikator = string.Empty;

            switch (Convert.ToInt32(Cl_Common.Parameter[Cl_ParameterName.cnsFieldIdent]))
            {
                // cnsFieldIdent 0 is worded as EAN, matching the EAN choice in FieldIdentifier.
                case 0:
                    {
                        identyfikator = "EAN";
                    }
                    break;
                // cnsFieldIdent 1 matches the supplier item code in FieldIdentifier.
                case 1:
                    {
                        identyfikator = "wg dostawcy";
                    }
                    break;
                // Other values give an empty string, so the messages show no code type.
                default: { } break;
            }

            return identyfikator;
        }

        /// <summary>
        /// Zapisuje wartość w pole tekstowe
        /// </summary>
        /// <param name="vrpFieldName">Nazwa pola</param>
        /// <param name="vrpValue">Wartość pola</param>
        /// <param name="vrpDokId">Identyfikator dokumentu docelowego</param>
        private void SaveCustomField(string vrpFieldName, string vrpValue, int vrpDokId)
        {
            // Połączenie do zapisu pola własnego dokumentu
            SqlConnection vrcCn = new SqlConnection(Cl_Connection.ConnectionString);

            // The connection is created before the try, and the finally closes it whether or not
            // it was opened.
            try
            {
                vrcCn.Open();

                SqlCommand vrcSqlCmd = new SqlCommand();
                vrcSqlCmd.Connection = vrcCn;
                // Writes one custom field value through the stored procedure
                // zzs_edi_CustomFieldSave.
                vrcSqlCmd.CommandType = CommandType.StoredProcedure;
                vrcSqlCmd.CommandText = "zzs_edi_CustomFieldSave";
                vrcSqlCmd.Parameters.Add("@pwd_Type", SqlDbType.Int);
                vrcSqlCmd.Parameters.Add("@pwd_ObjectId", SqlDbType.Int);
                // Name and value are VarChar of length 100.
                vrcSqlCmd.Parameters.Add("@pwd_FieldName", SqlDbType.VarChar, 100);
                vrcSqlCmd.Parameters.Add("@pwd_FieldValue", SqlDbType.VarChar, 100);
                // The type parameter is fixed at -1 for every call from this panel.
                vrcSqlCmd.Parameters["@pwd_Type"].Value = -1;
                // The object id is the Identyfikator of the saved document, so this must run after
                // Zapisz.
                vrcSqlCmd.Parameters["@pwd_ObjectId"].Value = vrpDokId;
                vrcSqlCmd.Parameters["@pwd_FieldName"].Value = vrpFieldName;
                vrcSqlCmd.Parameters["@pwd_FieldValue"].Value = vrpValue;
                vrcSqlCmd.ExecuteNonQuery();
            }
            catch (Exception vrlExcep)
            {
                // Failures are shown as a warning instead of being logged, and Import goes on with
                // the next step.
                Cl_Common.Messages.Warning(vrlExcep.Message);
            }
            finally
            {
                // Closing a connection that never opened does nothing.
                vrcCn.Close();
            }
        }

        /// <summary>
        /// Dostosowanie tekstu w ustawieniach do tekstu GUI - kod towaru
        /// </summary>
        /// <returns>Symbol, Nazwa, Kod wg dostawcy albo EAN</returns>
        private string MatchProductBy()
        {
            // Returns the wording for the match field, used only in the report line written when a
            // product is linked by hand.
            string identyfikator = string.Empty;

            switch (Convert.ToInt32(Cl_Common.Parameter[Cl_ParameterName.cnsMatchFieldBy]))
            {
                // cnsMatchFieldBy values 0 to 3 each have a wording.
                case 0:
                    {
                        identyfikator = "symbolu";
                    }
                    break;
                case 1:
                    {
                        identyfikator = "nazwie";
                    }
                    break;
                case 2:
                    {
                        identyfikator = "kodzie wg dostawcy";
                    }
                    break;
                case 3:
                    {
                        identyfikator = "kodzie EAN";
                    }
                    break;
                // Other values give an empty string, so the report line names no field.
                default: { } break;
            }

            return identyfikator;
        }

        /// <summary>
        /// Pobranie EAN/Symbolu/Kodu wg dostawcy
        /// </summary>
        /// <param name="vrpLineDetail">Row z detalami</param>
        /// <returns>String z wybranym indentyfikatorem</returns>
        private string FieldIdentifier(Faktury._Document_Invoice._Line_ItemRow vrpLineDetail)
        {
            // Picks the line item's EAN or supplier item code according to cnsFieldIdent; Import
            // treats an empty result as a missing identifier.
            string vrlStrField = string.Empty;

            switch (Convert.ToInt32(Cl_Common.Parameter[Cl_ParameterName.cnsFieldIdent]))
            {
                case 0:
                    {
                        // cnsFieldIdent 0 takes the EAN.
                        vrlStrField = vrpLineDetail.EAN;
                    }
                    break;
                case 1:
                    {
                        // cnsFieldIdent 1 takes the supplier item code.
                        vrlStrField = vrpLineDetail.SupplierItemCode;
                    }
                    break;
                // Any other setting returns an empty string, which sends every line to the
                // missing-identifier path.
                default: { } break;
            }

            return vrlStrField;
        }

        #endregion

        #region Events

        /// <summary>
        /// Wywołanie procedury importu
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">ItemClickEventArgs</param>
        private void ttbImport_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // The whole import, including its dialogs, runs on the UI thread of this click.
            this.Import();
        }

        /// <summary>
        /// Czyszczenie zaznaczeń
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">ItemClickEventArgs</param>
        private void ttbClear_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Removing checked faktury field 
            foreach (Faktury._Document_Invoice._Invoice_HeaderRow vrlInvoiceHeader in this._Document_Invoice._Invoice_Header)
            {
                // Flags are changed on the dataset rows directly, so the grid is told to refresh
                // afterwards.
                vrlInvoiceHeader.importuj = false;
            }

            // Refreshing data of grid view
            grvInvoices.RefreshData();
        }

        /// <summary>
        /// Event obsługujący zasadę zaznaczenia koloumny kontrolki import
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">CellValueChangedEventArgs</param>
        private void grvInvoices_CellValueChanging(object sender, CellValueChangedEventArgs e)
        {
            // Checkbox
            if (e.Column == colImport)
            {
                ((Faktury._Document_Invoice._Invoice_HeaderRow)((DataRowView)invoiceHeaderBindingSource.Current).Row).importuj = !((Faktury._Document_Invoice._Invoice_HeaderRow)((DataRowView)invoiceHeaderBindingSource.Current).Row).importuj;
            }
        }

        /// <summary>
        /// Pobieranie z ftp
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">ItemClickEventArgs</param>
        private void ttbLoadFromFtp_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Downloading needs four settings filled; if any is empty the user is offered the
            // settings form and nothing is downloaded.
            if (string.IsNullOrEmpty(Convert.ToString(Cl_Common.Parameter[Cl_ParameterName.cnsFTKF])) ||
                string.IsNullOrEmpty(Convert.ToString(Cl_Common.Parameter[Cl_ParameterName.cnsLOG])) ||
                string.IsNullOrEmpty(Convert.ToString(Cl_Common.Parameter[Cl_ParameterName.cnsHAS])) ||
                string.IsNullOrEmpty(Convert.ToString(Cl_Common.Parameter[Cl_ParameterName.cnsADFT])))
            {
                if (Cl_Common.Messages.Question("Nie ustawiono poprawnie parametrów aplikacji. Czy zrobić to teraz?"))
                {
                    Administration.View.Frm_Administration vrlFrmAdministration = new Administration.View.Frm_Administration();
                    // The download does not start after the settings form closes; the user has to
                    // click again.
                    vrlFrmAdministration.ShowDialog();
                }
            }
            else
            {
                // The FTP form does the download; its result, message, error count and report are
                // read after it closes.
                Frm_FTP vrlFrmFtp = new Frm_FTP(false);

                // Display form
                if (vrlFrmFtp.ShowDialog() == DialogResult.Cancel)
                {
                    // Cancel shows the form's message as an error; the invoice list is still
                    // reloaded below.
                    Cl_Common.Messages.Error(vrlFrmFtp.Komunikat);
                }
                else if (vrlFrmFtp.IloscBledow != 0)
                {
                    try
                    {
                        // The FTP report is written to the cnsKF folder under a fixed name,
                        // overwriting the previous one, in code page 1250.
                        FileStream fileReport = new FileStream(Convert.ToString(Cl_Common.Parameter[Cl_ParameterName.cnsKF]) + "\\Raport_Importu_Z_Ftp.log", FileMode.Create, FileAccess.Write);
                        StreamWriter srSw = new StreamWriter(fileReport, Encoding.GetEncoding(1250));
                        srSw.Write(vrlFrmFtp.Raport);
                        srSw.Flush();
                        srSw.Close();

                        // Shown only after the report was written; a failure to write it is logged
                        // instead.
                        Cl_Common.Messages.Error("Błędy zostały zapisane w raporcie.");
                    }
                    catch (Exception vrlExcep)
                    {
                        Cl_Common.Log.HandleException(vrlExcep);
                    }
                }
                // Reloads after every download attempt, so new files appear and all ticks are
                // reset.
                LoadInvoices();
            }
        }

        /// <summary>
        /// Załadowanie panelu
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">EventArgs</param>
        private void grcInvoices_Load(object sender, EventArgs e)
        {
            // Also called by Import with null arguments; neither argument is used.
            LoadInvoices();
        }

        #endregion

        #region I_Panel Members

        /// <summary>
        /// Does nothing; the export button is hidden in this panel's designer settings.
        /// </summary>
        public void Export()
        {
        }

        public DevExpress.XtraBars.BarManager GetBarManager()
        {
            // Hands out the panel's bar manager, which holds the top tools bar and the bottom bar
            // with the select-all button.
            return this.barManager1;
        }

        public XElement GetModuleFilters()
        {
            // The panel has no filters to report.
            return null;
        }

        public XElement GetModuleLayout()
        {
            // The panel has no saved layout to report.
            return null;
        }

        public int GetRecordsNumber()
        {
            // Uses the view's row count, which follows the auto-filter row rather than the dataset
            // size.
            return this.grvInvoices.RowCount;
        }

        public void RefreshPanel()
        {
            // Refreshing rereads the files and clears all ticks.
            LoadInvoices();
        }

        public DevExpress.XtraEditors.GroupControl GetFiltersGroup()
        {
            // The panel has no filter group.
            return null;
        }

        #endregion

        /// <summary>
        /// Zaznacza wszystkie wiersze w grid view
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">ItemClickEventArgs</param>
        private void mmiChoiceAll_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Row handles 0 to DataRowCount − 1 are the data rows in view order, so the loop
            // covers the rows that pass the current filter.
            DataRow vrlSelectedRow;
            //Returns the DataRow object associated with the specified visible row handle. 
            for (int i = 0; i < grvInvoices.DataRowCount; i++)
            {
                vrlSelectedRow = grvInvoices.GetDataRow(i);
                // Only rows for which IsRowVisible reports Visible are ticked.
                RowVisibleState isSelectedRowVisible = grvInvoices.IsRowVisible(i);
                if (isSelectedRowVisible == RowVisibleState.Visible)
                {
                    // 1 is stored in the boolean importuj column and is read as true by Import's
                    // check.
                    vrlSelectedRow["importuj"] = 1;
                }
            }
        }
    }
}
