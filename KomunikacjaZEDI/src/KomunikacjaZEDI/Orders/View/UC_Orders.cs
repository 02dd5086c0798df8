/*
 * Lists the documents dated inside a chosen date range, lets the user tick them in the "eksportuj"
 * grid column, and writes each ticked document as one Document-Order XML file into the folder held
 * in parameter cnsKZ. The dS_Subiekt tables are the shared state: dok__DokumentTableAdapter fills
 * dok__Document for the grid, and the export handler reads the ticked rows from it into ds_Order,
 * together with their positions, the own-company row and extended fields. The export handler then
 * writes one file per order and records every file it wrote through SetAsExported. UC_Orders_Load
 * sets today's range before the first RefreshPanel. The FTP button passes the transfer to Frm_FTP
 * and saves its error report beside the XML files.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using elmeTia.Controls.FormManager.Interface;
using elmeTia.Controls.FormManager.View;
using elmeTia.Utilities;
using elmeTia.Utilities.Parameter;
using KomunikacjaZEDICommon;
using System.Xml.Linq;
using DevExpress.XtraGrid.Columns;
using System.Data.SqlClient;
using elmeTia.Utilities.Sphere;
using DS_Subiekt = KomunikacjaZEDI.DS_Subiekt;
using dok_PozycjaTableAdapter = KomunikacjaZEDI.DS_SubiektTableAdapters.dok_PozycjaTableAdapter;
using XmlTextWriter = System.Xml.XmlTextWriter;
using KomunikacjaZEDI.Administration.View;
using KomunikacjaZEDI.Ftp;
using KomunikacjaZEDI.Zamowienia;
using System.IO;


namespace KomunikacjaZEDI.Orders.View
{
    public partial class UC_Orders : UC_Panel, I_Panel
    {
        #region Variables Declaration
        /// <summary>
        /// Queries adapter whose KRS() value fills the buyer's za_krs_kupujacego during export; the
        /// constructor passes it by ref to Cl_Utilities.GetInstanceQueriesAdapter, so the helper
        /// may swap the instance.
        /// </summary>
        private DS_SubiektTableAdapters.QueriesTableAdapter vrcQueriesAdapter;
        /// <summary>
        /// Holds the orders and order lines built by the export click. Both tables are cleared at
        /// the start of each click, and lines link to their order through zp_za_id equal to za_id.
        /// </summary>
        private DS_Zamowienie ds_Order;

        #endregion

        #region Class Constructor
        public UC_Orders()
        {
            // Must run before the next lines: it creates dok__DokumentTableAdapter, which the
            // constructor then points at the application's connection.
            InitializeComponent();
            vrcQueriesAdapter = new DS_SubiektTableAdapters.QueriesTableAdapter();
            Cl_Utilities.GetInstanceQueriesAdapter<DS_SubiektTableAdapters.QueriesTableAdapter>(ref vrcQueriesAdapter);

            ds_Order = new DS_Zamowienie();
            // Every Fill on this adapter, from FilterData and grcOrders_Load, uses the connection
            // string from Cl_Connection.
            dok__DokumentTableAdapter.Connection.ConnectionString = Cl_Connection.ConnectionString;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Pobranie wartości pola w danych rozszerzonych
        /// </summary>
        /// <returns>Zwraca wartość pola</returns>
        private string PobierzPoleWlasneRozszerzone( int vrpDokId, string vrpNazwaPola, int vrpType)
        {
            // Reads one column of pw_Dane, named by vrpNazwaPola, for the object of type vrpType
            // with id vrpDokId, and returns it as text. It returns "" when the name is empty, when
            // no row matches, or when the column is NULL, because DBNull.ToString gives "". When
            // an exception is logged it also falls through to the final return "". The export
            // calls it with type -7 and the field name from cnsInvoiceFieldIdent.
            SqlConnection vrlCn = null;
            bool exThrown = false;
            try
            {
                string vrlValue = "";


                // An empty field name skips the database altogether, and the method returns "".
                if (vrpNazwaPola != "")
                {
                    vrlCn = new SqlConnection(Cl_Connection.ConnectionString);
                    vrlCn.Open();
                    SqlCommand vrlCm = new SqlCommand();
                    vrlCm.Connection = vrlCn;
                    vrlCm.CommandType = CommandType.Text;
                    // The column name can't be a parameter, so it goes into the text in brackets
                    // with each "]" doubled, so that a name such as a]b becomes [a]]b] and stays
                    // one identifier. The key values go in as parameters.
                    vrlCm.CommandText = "SELECT [" + vrpNazwaPola.Replace("]", "]]") + "] from pw_Dane WHERE pwd_typObiektu = @pwd_typObiektu AND pwd_IdObiektu = @pwd_IdObiektu";
                    vrlCm.Parameters.AddWithValue("@pwd_typObiektu", vrpType);
                    vrlCm.Parameters.AddWithValue("@pwd_IdObiektu", vrpDokId);
                    SqlDataReader vrlDr = vrlCm.ExecuteReader();
                    // Only the first matching row is read. The value is looked up by the same
                    // column name that was put into the query.
                    if (vrlDr.HasRows)
                    {
                        vrlDr.Read();
                        vrlValue = vrlDr[vrpNazwaPola].ToString();
                    }

                    vrlCm.Dispose();
                }

                return vrlValue;
            }
            catch (Exception vrlE)
            {
                Cl_Common.Log.HandleException(vrlE);
            }
            finally
            {
                // Closes the connection on both the return path and the logged-exception path,
                // provided it got as far as Open.
                if (!exThrown)
                {
                    if (vrlCn != null && vrlCn.State == ConnectionState.Open)
                    {
                        vrlCn.Close(); 
                    }
                }
                    
            }
            // Reached only after an exception was logged in the catch above.
            return "";
        }

        /// <summary>
        /// Filtrowanie danych
        /// </summary>
        private void FilterData()
        {
            // Reloads dok__Dokument with the documents between frdatDateFrom and frdatDateTo. The
            // adapter has ClearBeforeFill set, so old rows and their eksportuj ticks are replaced.
            // The cursor is reset on both the success and the failure path.
            try
            {
                this.Cursor = Cursors.WaitCursor;

                dok__DokumentTableAdapter.Fill(dS_Subiekt.dok__Dokument, frdatDateFrom.DateTime, frdatDateTo.DateTime);

                this.Cursor = Cursors.Default;
            }
            catch (Exception vrlE)
            {
                this.Cursor = Cursors.Default;
                Cl_Common.Log.HandleException(vrlE);
            }
        }

        /// <summary>
        /// Zapisanie wyeksportowanego dokumentu w bz
        /// </summary>
        /// <param name="vrpDocumentId">Id dokumentu</param>
        private void SetAsExported(int vrpDocumentId)
        {
            // Inserts a row holding the document id into zzt_kze_DokumentEksport. The export calls
            // it only after an order's XML file has been closed. Id 0 skips the database entirely.
            SqlConnection vrlCn = null;

            if (vrpDocumentId != 0)
            {
                try
                {
                    vrlCn = new SqlConnection(Cl_Connection.ConnectionString);
                    vrlCn.Open();
                    SqlCommand vrlCm = new SqlCommand();
                    vrlCm.Connection = vrlCn;
                    vrlCm.CommandType = CommandType.Text;
                    vrlCm.CommandText = "INSERT INTO zzt_kze_DokumentEksport  (dok_id) VALUES ( @dok_id )";
                    vrlCm.Parameters.AddWithValue("@dok_id", vrpDocumentId);

                    vrlCm.ExecuteNonQuery();
                }
                catch (Exception vrlE)
                {
                    Cl_Common.Log.HandleException(vrlE);
                }
                finally
                {
                    vrlCn.Close();
                    vrlCn = null;
                }
            }
        }

        /// <summary>
        /// Pobranie id kontrahenta na które jest wystawiona faktura w FV
        /// </summary>
        /// <returns>Zwraca wartość pola</returns>
        private int GetCustomerId(string vrpAddressId)
        {
            // Looks up adr_IdObiektu for the address with the given adr_id and adr_TypAdresu 1. It
            // returns 0 when the id string is empty, when no row matches, when the value is NULL
            // or empty, or when an exception was logged.
            int vrlCustomerId = 0;
            SqlConnection vrlCn = null;
            if (vrpAddressId != "")
            {

                try
                {
                    vrlCn = new SqlConnection(Cl_Connection.ConnectionString);
                    vrlCn.Open();
                    SqlCommand vrlCm = new SqlCommand();
                    vrlCm.Connection = vrlCn;
                    vrlCm.CommandType = CommandType.Text;
                    vrlCm.CommandText = "SELECT adr_IdObiektu FROM adr__Ewid WHERE adr_TypAdresu = 1 AND adr_id = @adr_id";
                    vrlCm.Parameters.AddWithValue("@adr_id", vrpAddressId);
                    SqlDataReader vrlDr = vrlCm.ExecuteReader();
                    if (vrlDr.HasRows)
                    {
                        vrlDr.Read();
                        // Convert.ToString of a NULL column gives "", so a NULL adr_IdObiektu
                        // leaves the result at 0 instead of failing in Convert.ToInt32.
                        if (Convert.ToString(vrlDr["adr_IdObiektu"]) != "")
                        {
                            vrlCustomerId = Convert.ToInt32(vrlDr["adr_IdObiektu"]);
                        }
                    }
                    vrlDr.Close();
                }
                catch (Exception vrlE)
                {
                    Cl_Common.Log.HandleException(vrlE);
                }
                finally
                {
                    vrlCn.Close();
                    vrlCn = null;
                }
            }

            return vrlCustomerId;
        }

        #endregion

        #region Events Handling

        #region Toolbars

        /// <summary>
        /// Obsługa kliknięcia przycisku Eksportuj
        /// </summary>
        private void ttbExport_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            
            // Export needs the output folder (cnsKZ, non-empty) and the order-number setting
            // (cnsOrderNumeberLocation, present). If either is missing the user may open
            // Frm_Administration, and the click ends either way, so after the dialog export must
            // be started again.
            if (Cl_Common.Parameter[Cl_ParameterName.cnsKZ] == null || Cl_Common.Parameter[Cl_ParameterName.cnsOrderNumeberLocation] == null
                || Cl_Common.Parameter[Cl_ParameterName.cnsKZ].ToString() == string.Empty)
            {
                if (Cl_Common.Messages.Question("Nie ustawiono poprawnie parametrów aplikacji. Czy zrobić to teraz?",
                                                E_WhitespaceCharacterType.Line))
                {
                    Frm_Administration vrlFrm_Administration = new Frm_Administration();
                    vrlFrm_Administration.ShowDialog();
                    return;
                }
                return;
            }
            this.Cursor = Cursors.WaitCursor;

            try
            {
                // Clears orders and lines left from an earlier click, so no order is written twice
                // in one run.
                ds_Order.zamowienie.Clear();
                ds_Order.zamowieniePozycja.Clear();
                // Loads the podmiot table. Its first row supplies the buyer data for every
                // exported order, so at least one row must come back.
                DS_SubiektTableAdapters.podmiotTableAdapter vrlPodmiotAdapter = new DS_SubiektTableAdapters.podmiotTableAdapter();
                vrlPodmiotAdapter.Connection.ConnectionString = Cl_Connection.ConnectionString;
                vrlPodmiotAdapter.Fill(dS_Subiekt.podmiot);
                // Walks every loaded document, but builds an order only for rows whose eksportuj
                // flag is set.
                foreach (var itemDocument in dS_Subiekt.dok__Dokument)
                {
                    if (itemDocument.eksportuj)
	                {
                        bool vrlValutaDoc = false;

                        // The order row is filled first and added to the table only after its
                        // lines are built, further down.
                        DS_Zamowienie.zamowienieRow vrlOrder =  ds_Order.zamowienie.NewzamowienieRow();

                        // True selects the original number dok_NrPelnyOryg, false the document
                        // number dok_NrPelny. The chosen number becomes both OrderNumber and the
                        // file name.
                        if (Convert.ToBoolean(Cl_Common.Parameter[Cl_ParameterName.cnsOrderNumeberLocation]))
                        {
                            vrlOrder.za_nr_zam = itemDocument.dok_NrPelnyOryg;
                        }
                        else
                        {
                            vrlOrder.za_nr_zam = itemDocument.dok_NrPelny;
                        }
                        
                        vrlOrder.doc_id = itemDocument.dok_Id;
                        vrlOrder.za_data_zam = itemDocument.dok_DataWyst;
                        vrlOrder.za_zadana_data_dost = itemDocument.dok_TerminRealizacji;
                        vrlOrder.za_uwagi = itemDocument.dok_Uwagi;
                        vrlOrder.za_waluta = itemDocument.dok_Waluta;
                        // Any currency other than the exact text "PLN" marks the document as
                        // foreign-currency, which switches line prices to ob_CenaWaluta.
                        if (vrlOrder.za_waluta != "PLN")
                        {
                            vrlValutaDoc = true;
                        }
                        
                        //Kupujacy
                        DS_Subiekt.podmiotRow vrlPodmiot = (DS_Subiekt.podmiotRow)dS_Subiekt.podmiot.Rows[0];
                        // Checked for each ticked document. If the GLN parameter is missing, the
                        // whole method returns before any file is written, and the orders already
                        // built stay in ds_Order until the next click clears them.
                        if (Cl_Common.Parameter[Cl_ParameterName.cnsGLND] == null || Cl_Common.Parameter[Cl_ParameterName.cnsGLND].ToString() == string.Empty)
                        {
                            this.Cursor = Cursors.Default;
                            if (Cl_Common.Messages.Question("Nie ustawiono poprawnie parametrów aplikacji. Czy zrobić to teraz?",
                                                            E_WhitespaceCharacterType.Line))
                            {
                                Frm_Administration vrlFrm_Administration = new Frm_Administration();
                                vrlFrm_Administration.ShowDialog();
                                return;
                            }
                            return;
                        }
                        // The same GLN parameter is also used as the delivery-point ILN a few
                        // lines below.
                        vrlOrder.za_gln_kupujacego = Cl_Common.Parameter[Cl_ParameterName.cnsGLND].ToString();
                        vrlOrder.za_nip_kupujacego = vrlPodmiot.adr_NIP;
                        vrlOrder.za_nazwa_kupujacego = vrlPodmiot.adr_NazwaPelna;
                        vrlOrder.za_ulica_kupujacego = vrlPodmiot.adr_Adres;
                        vrlOrder.za_miasto_kupujacego = vrlPodmiot.adr_Miejscowosc;
                        vrlOrder.za_kod_poczt_kup = vrlPodmiot.adr_Kod;
                        vrlOrder.za_kraj_kupujacego = vrlPodmiot.pa_KodPanstwaUE;
                        vrlOrder.za_krs_kupujacego = vrcQueriesAdapter.KRS().ToString();
                        // The seller's code as known to the buyer is the document contractor's
                        // adr_Symbol.
                        vrlOrder.za_kod_sprzed_wg_kup = itemDocument.adr_Symbol;


                        //Dostawca
                        vrlOrder.za_gln_sprzedawcy = itemDocument.kh_REGON;
                        // Seller data comes from the document's own address columns, and the
                        // seller ILN a line above comes from kh_REGON.
                        vrlOrder.za_nip_sprzedawcy = itemDocument.adr_NIP;
                        vrlOrder.za_nazwa_sprzedawcy = itemDocument.adr_NazwaPelna;
                        vrlOrder.za_ulica_sprzedawcy = itemDocument.adr_Adres;
                        vrlOrder.za_miasto_sprzedawcy = itemDocument.adr_Miejscowosc;
                        vrlOrder.za_kod_poczt_sprzed = itemDocument.adr_Kod;
                        vrlOrder.za_kraj_sprzedawcy = itemDocument.pa_KodPanstwaUE;

                        //Dostawa
                        vrlOrder.za_gln_miejsca_dost = Cl_Common.Parameter[Cl_ParameterName.cnsGLND].ToString();

                        //Ostateczny odbiorca
                        string vrlAddressId = PobierzPoleWlasneRozszerzone(itemDocument.dok_Id, Convert.ToString(Cl_Common.Parameter[Cl_ParameterName.cnsInvoiceFieldIdent]), -7);
                        // The extended field holds an address id. Only when it is non-empty is the
                        // contractor loaded through Cl_Sphere to fill the UltimateCustomer fields;
                        // otherwise those fields are not set here.
                        if (vrlAddressId != "")
                        {
                            // The using block disposes the sphere after the contractor data has
                            // been copied out.
                            using (Cl_Sphere vrlSphere = new Cl_Sphere(Cl_Common.Common.LicenseDetails.System))
                            {
                                InsERT.KontrahenciManager vrlKontrahenciManager = vrlSphere.KontrahenciManager;
                                // Turns the address id into a contractor id through adr__Ewid. If
                                // that lookup fails it yields 0, which is then passed to
                                // WczytajKontrahenta.
                                int vrlKontrahentId = GetCustomerId(vrlAddressId);
                                InsERT.Kontrahent vrlKontrahent = vrlKontrahenciManager.WczytajKontrahenta(vrlKontrahentId);

                                vrlOrder.UltimateCustomerName = vrlKontrahent.Nazwa.ToString();
                                vrlOrder.UltimateCustomerILN = vrlKontrahent.REGON.ToString();
                                vrlOrder.UltimateCustomerCity = vrlKontrahent.Miejscowosc.ToString();
                                // Street and house number are joined with one space, so "Polna"
                                // and "5" become "Polna 5".
                                vrlOrder.UltimateCustomerStreet = vrlKontrahent.Ulica + " " + vrlKontrahent.NrDomu;
                                // The ultimate customer's country is always written as "PL",
                                // whatever the contractor record holds.
                                vrlOrder.UltimateCustomerCountry = "PL";
                                vrlOrder.UltimateCustomerCode = vrlKontrahent.KodPocztowy.ToString();
                                // The COM objects are released explicitly, while still inside the
                                // using block, before the sphere is disposed.
                                if (vrlKontrahenciManager != null)
                                {
                                    elmeTia.Utilities.Cl_ComObjectManager.ReleaseObject(vrlKontrahenciManager);
                                    vrlKontrahenciManager = null;
                                }

                                if (vrlKontrahent != null)
                                {
                                    elmeTia.Utilities.Cl_ComObjectManager.ReleaseObject(vrlKontrahent);
                                    vrlKontrahent = null;
                                }
                            }
                        }
                       

                    //Linie
                        decimal vrlQuantity = 0;
                        // Counters for this order only. Line numbers start at 1, and the quantity
                        // total feeds TotalOrderedAmount.
                        Int32 vrlNumLines = 0;
                        dok_PozycjaTableAdapter vrlPositionsAdapter = new dok_PozycjaTableAdapter();
                        vrlPositionsAdapter.Connection.ConnectionString = Cl_Connection.ConnectionString;
                        // Loads the positions of the current document into dok_Pozycja, which the
                        // loop below turns into order lines.
                        vrlPositionsAdapter.Fill(dS_Subiekt.dok_Pozycja, itemDocument.dok_Id);
                        foreach (var itemPosition in dS_Subiekt.dok_Pozycja)
                        {
                            DS_Zamowienie.zamowieniePozycjaRow vrlZamowieniePozycja = ds_Order.zamowieniePozycja.NewzamowieniePozycjaRow();
                            // Links the line to its order by copying za_id. The XML writer later
                            // selects lines by comparing against this same value.
                            vrlZamowieniePozycja.zp_za_id = vrlOrder.za_id;
                            vrlNumLines ++;
                            vrlZamowieniePozycja.zp_nr_linii =vrlNumLines;

                            vrlZamowieniePozycja.zp_nazwa_prod = itemPosition.tw_Nazwa;
                            vrlZamowieniePozycja.zp_zam_ilosc = itemPosition.ob_Ilosc;
                            if (!vrlValutaDoc)
                            {
                                vrlZamowieniePozycja.zp_cena_netto = itemPosition.ob_CenaNetto;
                            }
                            else
                            {
                                vrlZamowieniePozycja.zp_cena_netto= itemPosition.ob_CenaWaluta;
                            }
                            
                            vrlZamowieniePozycja.zp_rabat = itemPosition.ob_Rabat;
                            // Maps units by exact, case-sensitive text: "m" gives MTR, "km" gives
                            // KMT, and anything else, including "M" or "szt", gives PCE.
                            if (itemPosition.ob_Jm == "m")
                            {
                                vrlZamowieniePozycja.zp_jedn_miary = "MTR";
                            }
                            else if (itemPosition.ob_Jm == "km")
                            {
                                vrlZamowieniePozycja.zp_jedn_miary = "KMT";
                            }

                            else
                            {
                                vrlZamowieniePozycja.zp_jedn_miary = "PCE";
                            }
                            // The product's main barcode fills both EAN and the buyer item code.
                            // The supplier code comes from tw_DostSymbol.
                            vrlZamowieniePozycja.zp_ean_prod = itemPosition.tw_PodstKodKresk;
                            vrlZamowieniePozycja.zp_kod_prod_sprzed = itemPosition.tw_DostSymbol; 
                            vrlZamowieniePozycja.zp_kod_prod_kup = itemPosition.tw_PodstKodKresk;

                            // Sums raw quantities across lines. For example, 2.5 and 3 give 5.5,
                            // written later as "5.500".
                            vrlQuantity += itemPosition.ob_Ilosc;
                            ds_Order.zamowieniePozycja.AddzamowieniePozycjaRow(vrlZamowieniePozycja);
                        }
                        vrlOrder.za_ilosc_linii = vrlNumLines;
                        vrlOrder.za_suma_zam_ilosci = vrlQuantity;
                        ds_Order.zamowienie.AddzamowienieRow(vrlOrder);
                        
	                }
                    
                }
            }
            catch (Exception vrlE)
            {
                // Any failure while building orders aborts the click before any file is written,
                // and no document is marked as exported.
                this.Cursor = Cursors.Default;
                Cl_Common.Log.HandleException(vrlE);
                return;
            }

            // Writes one XML file per built order. A failure on one order is logged, and the loop
            // goes on to the next order.
            foreach (Zamowienia.DS_Zamowienie.zamowienieRow itemOrder in ds_Order.zamowienie)
            {
                StreamWriter vrlFileStream = null;

                try
                {
                    // The file name is the order number with "/" and spaces replaced by "_", so
                    // "ZK 12/A" becomes ZK_12_A.xml in the cnsKZ folder. Passing false overwrites
                    // an existing file, and Encoding.UTF8 writes a byte-order mark.
                    vrlFileStream = new StreamWriter(Cl_Common.Parameter[Cl_ParameterName.cnsKZ] + "\\" + itemOrder.za_nr_zam.Replace("/", "_").Replace(' ', '_') + ".xml", false, Encoding.UTF8);
                    // The writer does no formatting of its own. All indentation is written by hand
                    // with WriteWhitespace, so the tab depth must match the nesting level when
                    // elements are added.
                    XmlTextWriter vrlXmlWriter = new XmlTextWriter(vrlFileStream);
                    vrlXmlWriter.WriteStartDocument();
                    vrlXmlWriter.WriteWhitespace("\r\n");

                    // Root element; it is closed by the last WriteEndElement, after Order-Summary.
                    vrlXmlWriter.WriteStartElement("Document-Order");
                    vrlXmlWriter.WriteWhitespace("\r\n");

                    vrlXmlWriter.WriteStartElement("Order-Header");
                    vrlXmlWriter.WriteWhitespace("\r\n");
                    vrlXmlWriter.WriteWhitespace("\t");
                    vrlXmlWriter.WriteElementString("OrderNumber", itemOrder.za_nr_zam);
                    vrlXmlWriter.WriteWhitespace("\r\n");
                    vrlXmlWriter.WriteWhitespace("\t");
                    // Dates are written as yyyy-MM-dd with no time part.
                    vrlXmlWriter.WriteElementString("OrderDate", XmlConvert.ToString(itemOrder.za_data_zam, "yyyy-MM-dd"));
                    vrlXmlWriter.WriteWhitespace("\r\n");
                    vrlXmlWriter.WriteWhitespace("\t");
                    vrlXmlWriter.WriteElementString("ExpectedDeliveryDate", XmlConvert.ToString(itemOrder.za_zadana_data_dost, "yyyy-MM-dd"));
                    vrlXmlWriter.WriteWhitespace("\r\n");
                    vrlXmlWriter.WriteWhitespace("\t");
                    // A fixed value; it does not depend on the order's data.
                    vrlXmlWriter.WriteElementString("DocumentFunctionCode", "O");
                    vrlXmlWriter.WriteWhitespace("\r\n");
                    vrlXmlWriter.WriteWhitespace("\t");
                    vrlXmlWriter.WriteElementString("Remarks", itemOrder.za_uwagi);
                    vrlXmlWriter.WriteWhitespace("\r\n");
                    vrlXmlWriter.WriteEndElement();
                    vrlXmlWriter.WriteWhitespace("\r\n");


                    //Paries
                    vrlXmlWriter.WriteStartElement("Order-Parties");
                    // Order-Parties holds Buyer, BuyerHeadquarters, Seller, DeliveryPoint and,
                    // optionally, UltimateCustomer. It is closed after the optional block.
                    vrlXmlWriter.WriteWhitespace("\r\n");

                    //Dane kupujacego
                    vrlXmlWriter.WriteWhitespace("\t");
                    vrlXmlWriter.WriteStartElement("Buyer");
                    vrlXmlWriter.WriteWhitespace("\r\n");
                    vrlXmlWriter.WriteWhitespace("\t\t");
                    vrlXmlWriter.WriteElementString("ILN", itemOrder.za_gln_kupujacego);
                    vrlXmlWriter.WriteWhitespace("\r\n");
                    vrlXmlWriter.WriteWhitespace("\t\t");
                    vrlXmlWriter.WriteElementString("TaxID", itemOrder.za_nip_kupujacego);
                    vrlXmlWriter.WriteWhitespace("\r\n");
                    vrlXmlWriter.WriteWhitespace("\t\t");
                    vrlXmlWriter.WriteElementString("Name", itemOrder.za_nazwa_kupujacego);
                    vrlXmlWriter.WriteWhitespace("\r\n");
                    vrlXmlWriter.WriteWhitespace("\t\t");
                    vrlXmlWriter.WriteElementString("StreetAndNumber", itemOrder.za_ulica_kupujacego);
                    vrlXmlWriter.WriteWhitespace("\r\n");
                    vrlXmlWriter.WriteWhitespace("\t\t");
                    vrlXmlWriter.WriteElementString("CityName", itemOrder.za_miasto_kupujacego);
                    vrlXmlWriter.WriteWhitespace("\r\n");
                    vrlXmlWriter.WriteWhitespace("\t\t");
                    vrlXmlWriter.WriteElementString("PostalCode", itemOrder.za_kod_poczt_kup);
                    vrlXmlWriter.WriteWhitespace("\r\n");
                    vrlXmlWriter.WriteWhitespace("\t\t");
                    vrlXmlWriter.WriteElementString("Country", itemOrder.za_kraj_kupujacego);
                    vrlXmlWriter.WriteWhitespace("\r\n");
                    // The KRS element is skipped only when the value is exactly two spaces. Any
                    // other value, an empty string included, is written.
                    if (itemOrder.za_krs_kupujacego != "  ")
                    {
                        vrlXmlWriter.WriteWhitespace("\t\t");
                        vrlXmlWriter.WriteElementString("CourtAndCapitalInformation", itemOrder.za_krs_kupujacego);
                        vrlXmlWriter.WriteWhitespace("\r\n");
                    }

                    vrlXmlWriter.WriteWhitespace("\t");
                    vrlXmlWriter.WriteEndElement();
                    vrlXmlWriter.WriteWhitespace("\r\n");
                    
                    //Dane kupujacego
                    vrlXmlWriter.WriteWhitespace("\t");
                    // Repeats the buyer's identity and address, without TaxID and KRS.
                    vrlXmlWriter.WriteStartElement("BuyerHeadquarters");
                    vrlXmlWriter.WriteWhitespace("\r\n");
                    vrlXmlWriter.WriteWhitespace("\t\t");
                    vrlXmlWriter.WriteElementString("ILN", itemOrder.za_gln_kupujacego);
                    vrlXmlWriter.WriteWhitespace("\r\n");
                    vrlXmlWriter.WriteWhitespace("\t\t");
                    vrlXmlWriter.WriteElementString("Name", itemOrder.za_nazwa_kupujacego);
                    vrlXmlWriter.WriteWhitespace("\r\n");
                    vrlXmlWriter.WriteWhitespace("\t\t");
                    vrlXmlWriter.WriteElementString("StreetAndNumber", itemOrder.za_ulica_kupujacego);
                    vrlXmlWriter.WriteWhitespace("\r\n");
                    vrlXmlWriter.WriteWhitespace("\t\t");
                    vrlXmlWriter.WriteElementString("CityName", itemOrder.za_miasto_kupujacego);
                    vrlXmlWriter.WriteWhitespace("\r\n");
                    vrlXmlWriter.WriteWhitespace("\t\t");
                    vrlXmlWriter.WriteElementString("PostalCode", itemOrder.za_kod_poczt_kup);
                    vrlXmlWriter.WriteWhitespace("\r\n");
                    vrlXmlWriter.WriteWhitespace("\t\t");
                    vrlXmlWriter.WriteElementString("Country", itemOrder.za_kraj_kupujacego);
                    vrlXmlWriter.WriteWhitespace("\r\n");
                    vrlXmlWriter.WriteWhitespace("\t");
                    vrlXmlWriter.WriteEndElement();
                    vrlXmlWriter.WriteWhitespace("\r\n");
                    
                    //Dane sprzedawcy
                    vrlXmlWriter.WriteWhitespace("\t");
                    vrlXmlWriter.WriteStartElement("Seller");
                    vrlXmlWriter.WriteWhitespace("\r\n");
                    vrlXmlWriter.WriteWhitespace("\t\t");
                    vrlXmlWriter.WriteElementString("ILN", itemOrder.za_gln_sprzedawcy);
                    vrlXmlWriter.WriteWhitespace("\r\n");
                    vrlXmlWriter.WriteWhitespace("\t\t");
                    vrlXmlWriter.WriteElementString("Name", itemOrder.za_nazwa_sprzedawcy);
                    vrlXmlWriter.WriteWhitespace("\r\n");
                    vrlXmlWriter.WriteWhitespace("\t\t");
                    vrlXmlWriter.WriteElementString("StreetAndNumber", itemOrder.za_ulica_sprzedawcy);
                    vrlXmlWriter.WriteWhitespace("\r\n");
                    vrlXmlWriter.WriteWhitespace("\t\t");
                    vrlXmlWriter.WriteElementString("CityName", itemOrder.za_miasto_sprzedawcy);
                    vrlXmlWriter.WriteWhitespace("\r\n");
                    vrlXmlWriter.WriteWhitespace("\t\t");
                    vrlXmlWriter.WriteElementString("PostalCode", itemOrder.za_kod_poczt_sprzed);
                    vrlXmlWriter.WriteWhitespace("\r\n");
                    vrlXmlWriter.WriteWhitespace("\t\t");
                    vrlXmlWriter.WriteElementString("Country", itemOrder.za_kraj_sprzedawcy);
                    vrlXmlWriter.WriteWhitespace("\r\n");
                    vrlXmlWriter.WriteWhitespace("\t\t");
                    vrlXmlWriter.WriteElementString("CodeByBuyer", itemOrder.za_kod_sprzed_wg_kup);
                    vrlXmlWriter.WriteWhitespace("\r\n");
                    vrlXmlWriter.WriteWhitespace("\t");
                    vrlXmlWriter.WriteEndElement();
                    vrlXmlWriter.WriteWhitespace("\r\n");

                    //Dane dostawy
                    vrlXmlWriter.WriteWhitespace("\t");
                    // The delivery point carries only an ILN, the GLN parameter.
                    vrlXmlWriter.WriteStartElement("DeliveryPoint");
                    vrlXmlWriter.WriteWhitespace("\r\n");
                    vrlXmlWriter.WriteWhitespace("\t\t");
                    vrlXmlWriter.WriteElementString("ILN", itemOrder.za_gln_miejsca_dost);
                    vrlXmlWriter.WriteWhitespace("\r\n");
                    vrlXmlWriter.WriteWhitespace("\t");
                    vrlXmlWriter.WriteEndElement();
                    vrlXmlWriter.WriteWhitespace("\r\n");

                    //Ostateczny odbiorca
                    if (itemOrder.UltimateCustomerILN != "")
                    {
                        // Written only when the ultimate customer ILN is non-empty, that is, when
                        // the contractor lookup above filled it.
                        vrlXmlWriter.WriteWhitespace("\t");
                        vrlXmlWriter.WriteStartElement("UltimateCustomer");
                        vrlXmlWriter.WriteWhitespace("\r\n");
                        vrlXmlWriter.WriteWhitespace("\t\t");
                        vrlXmlWriter.WriteElementString("ILN", itemOrder.UltimateCustomerILN);
                        vrlXmlWriter.WriteWhitespace("\r\n");
                        vrlXmlWriter.WriteWhitespace("\t\t");
                        vrlXmlWriter.WriteElementString("Name", itemOrder.UltimateCustomerName);
                        vrlXmlWriter.WriteWhitespace("\r\n");
                        vrlXmlWriter.WriteWhitespace("\t\t");
                        vrlXmlWriter.WriteElementString("StreetAndNumber", itemOrder.UltimateCustomerStreet);
                        vrlXmlWriter.WriteWhitespace("\r\n");
                        vrlXmlWriter.WriteWhitespace("\t\t");
                        vrlXmlWriter.WriteElementString("CityName", itemOrder.UltimateCustomerCity);
                        vrlXmlWriter.WriteWhitespace("\r\n");
                        vrlXmlWriter.WriteWhitespace("\t\t");
                        vrlXmlWriter.WriteElementString("PostalCode", itemOrder.UltimateCustomerCode);
                        vrlXmlWriter.WriteWhitespace("\r\n");
                        vrlXmlWriter.WriteWhitespace("\t\t");
                        vrlXmlWriter.WriteElementString("Country", itemOrder.UltimateCustomerCountry);
                        vrlXmlWriter.WriteWhitespace("\r\n");
                        vrlXmlWriter.WriteWhitespace("\t");
                        vrlXmlWriter.WriteEndElement();
                        vrlXmlWriter.WriteWhitespace("\r\n");
                    }
                    

                    // Closes Order-Parties.
                    vrlXmlWriter.WriteEndElement();
                    vrlXmlWriter.WriteWhitespace("\r\n");

                    //Pozycje zamowienia
                    vrlXmlWriter.WriteStartElement("Order-Lines");
                    vrlXmlWriter.WriteWhitespace("\r\n");

                    // Scans every line in ds_Order and keeps only those of the current order, so
                    // the cost grows with orders times lines.
                    foreach (var itemPosition in ds_Order.zamowieniePozycja)
                    {
                        if (itemPosition.zp_za_id == itemOrder.za_id)
                        {
                            vrlXmlWriter.WriteWhitespace("\t");
                            vrlXmlWriter.WriteStartElement("Line");
                            vrlXmlWriter.WriteWhitespace("\r\n");
                            vrlXmlWriter.WriteWhitespace("\t\t");
                            vrlXmlWriter.WriteStartElement("Line-Item");
                            vrlXmlWriter.WriteWhitespace("\r\n");

                            vrlXmlWriter.WriteWhitespace("\t\t\t");
                            // LineNumber is the 1-based counter assigned while the order was
                            // built.
                            vrlXmlWriter.WriteElementString("LineNumber", XmlConvert.ToString(itemPosition.zp_nr_linii));

                            vrlXmlWriter.WriteWhitespace("\r\n");
                            vrlXmlWriter.WriteWhitespace("\t\t\t");
                            vrlXmlWriter.WriteElementString("EAN", itemPosition.zp_ean_prod);
                            vrlXmlWriter.WriteWhitespace("\r\n");
                            vrlXmlWriter.WriteWhitespace("\t\t\t");
                            vrlXmlWriter.WriteElementString("BuyerItemCode", itemPosition.zp_kod_prod_kup);
                            vrlXmlWriter.WriteWhitespace("\r\n");
                            vrlXmlWriter.WriteWhitespace("\t\t\t");
                            vrlXmlWriter.WriteElementString("SupplierItemCode", itemPosition.zp_kod_prod_sprzed);
                            vrlXmlWriter.WriteWhitespace("\r\n");
                            vrlXmlWriter.WriteWhitespace("\t\t\t");
                            vrlXmlWriter.WriteElementString("ItemDescription", itemPosition.zp_nazwa_prod);
                            vrlXmlWriter.WriteWhitespace("\r\n");
                            vrlXmlWriter.WriteWhitespace("\t\t\t");
                            // Fixed item type; every line carries the same value.
                            vrlXmlWriter.WriteElementString("ItemType", "CU");
                            vrlXmlWriter.WriteWhitespace("\r\n");
                            vrlXmlWriter.WriteWhitespace("\t\t\t");
                            // Three decimals, with any comma turned into a dot, so the value
                            // doesn't depend on the culture's decimal separator. For example, 2.5
                            // under a comma culture gives "2,500" and then "2.500".
                            vrlXmlWriter.WriteElementString("OrderedQuantity", itemPosition.zp_zam_ilosc.ToString("f3").Replace(",", "."));
                            vrlXmlWriter.WriteWhitespace("\r\n");
                            vrlXmlWriter.WriteWhitespace("\t\t\t");
                            // Pack size is always written as "1.000".
                            vrlXmlWriter.WriteElementString("OrderedUnitPacksize", "1.000");
                            vrlXmlWriter.WriteWhitespace("\r\n");
                            vrlXmlWriter.WriteWhitespace("\t\t\t");
                            vrlXmlWriter.WriteElementString("UnitOfMeasure", itemPosition.zp_jedn_miary);
                            vrlXmlWriter.WriteWhitespace("\r\n");
                            vrlXmlWriter.WriteWhitespace("\t\t\t");
                            // Price with two decimals and a dot separator, so 12.3 becomes
                            // "12.30". It is ob_CenaNetto or ob_CenaWaluta, as chosen when the
                            // line was built.
                            vrlXmlWriter.WriteElementString("OrderedUnitNetPrice", itemPosition.zp_cena_netto.ToString("f2").Replace(",", "."));
                            vrlXmlWriter.WriteWhitespace("\r\n");
                            vrlXmlWriter.WriteWhitespace("\t\t\t");
                            // Each line repeats the header's expected delivery date.
                            vrlXmlWriter.WriteElementString("ExpectedDeliveryDate", XmlConvert.ToString(itemOrder.za_zadana_data_dost, "yyyy-MM-dd"));
                            vrlXmlWriter.WriteWhitespace("\r\n");

                            vrlXmlWriter.WriteWhitespace("\t\t");
                            vrlXmlWriter.WriteEndElement();
                            vrlXmlWriter.WriteWhitespace("\r\n");
                            vrlXmlWriter.WriteWhitespace("\t");
                            vrlXmlWriter.WriteEndElement();
                            vrlXmlWriter.WriteWhitespace("\r\n");
                        }
                    }
                    vrlXmlWriter.WriteEndElement();
                    vrlXmlWriter.WriteWhitespace("\r\n");

                    //Podusumowanie zamowienia
                    vrlXmlWriter.WriteStartElement("Order-Summary");
                    vrlXmlWriter.WriteWhitespace("\r\n");
                    vrlXmlWriter.WriteWhitespace("\t");
                    // Number of lines built for this order, which equals the highest LineNumber.
                    vrlXmlWriter.WriteElementString("TotalLines", XmlConvert.ToString(itemOrder.za_ilosc_linii));
                    vrlXmlWriter.WriteWhitespace("\r\n");
                    vrlXmlWriter.WriteWhitespace("\t");
                    vrlXmlWriter.WriteElementString("TotalOrderedAmount", itemOrder.za_suma_zam_ilosci.ToString("f3").Replace(",", "."));
                    vrlXmlWriter.WriteWhitespace("\r\n");

                    vrlXmlWriter.WriteEndElement();
                    vrlXmlWriter.WriteWhitespace("\r\n");

                    // Closes Document-Order. Nothing may be written after this point.
                    vrlXmlWriter.WriteEndElement();

                    vrlXmlWriter.Close();
                    // The file is complete and closed before the document is marked as exported on
                    // the next line, so a failed write never reaches SetAsExported.
                    vrlFileStream.Close();

                    //Zapisanie eksportu w bazie                    
                    SetAsExported(itemOrder.doc_id);
                }
                catch (DirectoryNotFoundException vrlE)
                {
                    // The folder doesn't exist, so no file was created and there is nothing to
                    // delete; the stream is closed only if it was opened.
                    if (vrlFileStream != null)
                    {
                        vrlFileStream.Close();
                    }
                    Cl_Common.Log.HandleException(vrlE);
                }
                catch (Exception vrlE)
                {
                    if (vrlFileStream != null)
                    {
                        vrlFileStream.Close();
                    }

                    // Deletes the half-written file so no partial XML stays in the export folder.
                    // FileInfo.Delete does not throw when the file is absent. The loop goes on
                    // with the next order, also after an order with no number.
                    FileInfo vrlFileInfo = new FileInfo(Cl_Common.Parameter[Cl_ParameterName.cnsKZ] + "\\" + (itemOrder.za_nr_zam ?? String.Empty).Replace("/", "_").Replace(' ', '_') + ".xml");
                    vrlFileInfo.Delete();
                    Cl_Common.Log.HandleException(vrlE);
                }
            }

            // The completion message appears even when some orders failed; those failures were
            // only logged.
            this.Cursor = Cursors.Default;
            Cl_Common.Messages.Message("Zakończono eksport zamówień.", E_WhitespaceCharacterType.None);
        }

        /// <summary>
        /// Obsługa kliknięcia przycisku ttbClear
        /// </summary>
        private void ttbClear_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Unticks every loaded document, redraws the grid, and then reloads the data through
            // RefreshPanel.
            foreach (var itemDocument in dS_Subiekt.dok__Dokument)
            {
                itemDocument.eksportuj = false;
            }
            grvOrders.RefreshData();
            RefreshPanel();
        }

        #endregion

        #region Grid View Events

        /// <summary>
        /// Odswiezaenie wiersza dla pola eksportuj
        /// </summary>
        private void grvOrders_CellValueChanging(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            // Only the Eksport column reacts. Rather than using the new value in the event, it
            // inverts the flag on the binding source's current row, so each change event flips the
            // stored value once.
            if (e.Column == colEksport)
            {
                ((DS_Subiekt.dok__DokumentRow)((DataRowView)dokDokumentBindingSource1.Current).Row).eksportuj = !((DS_Subiekt.dok__DokumentRow)((DataRowView)dokDokumentBindingSource1.Current).Row).eksportuj;
            }
        }

        #endregion

        #region Grid Control Events

        /// <summary>
        /// Obsługa zdarzenia załadowania danych do kontrolki
        /// </summary>
        private void grcOrders_Load(object sender, EventArgs e)
        {
            // Without an output folder the grid is left empty, and the user may open
            // Frm_Administration. Otherwise the documents for the current date range are loaded.
            if (Cl_Common.Parameter[Cl_ParameterName.cnsKZ] == null || Cl_Common.Parameter[Cl_ParameterName.cnsKZ].ToString() == "")
            {
                if (Cl_Common.Messages.Question("Nie ustawiono poprawnie parametrów aplikacji. Czy zrobić to teraz?",
                                                E_WhitespaceCharacterType.Line))
                {
                    Frm_Administration vrlFrm_Administration = new Frm_Administration();
                    vrlFrm_Administration.ShowDialog();
                }
            }
            else
            {
                this.Cursor = Cursors.WaitCursor;

                try
                {
                    // RefreshPanel below runs FilterData, which fills the same table again with
                    // the same dates.
                    dok__DokumentTableAdapter.Fill(dS_Subiekt.dok__Dokument, frdatDateFrom.DateTime, frdatDateTo.DateTime);
                }
                catch (Exception vrlE)
                {
                    Cl_Common.Log.HandleException(vrlE);
                }

                this.Cursor = Cursors.Default;
                RefreshPanel();
            }
        }



        #endregion

        #region Controls Handling

        //Przycisk filtracji
        private void btnFilter_Click(object sender, EventArgs e)
        {
            // Reloads with the dates now in the two date editors.
            FilterData();
        }

        /// <summary>
        /// Ustawienie domyślnych parametrów widoku.
        /// </summary>
        private void UC_Orders_Load(object sender, EventArgs e)
        {
            try
            {
                // DateTime.Now.Date is already midnight, so subtracting its zero hour, minute and
                // second leaves it unchanged: at 14:30 the start is today at 00:00:00.
                frdatDateFrom.DateTime = DateTime.Now.Date.AddHours(-DateTime.Now.Date.Hour).AddMinutes(-DateTime.Now.Date.Minute).AddSeconds(-DateTime.Now.Date.Second);
                // One day minus one second after the start, that is, today at 23:59:59, so the
                // default range covers exactly today.
                frdatDateTo.DateTime = frdatDateFrom.DateTime.AddDays(1).AddSeconds(-1);
                // Loads today's documents with the dates just set.
                RefreshPanel();
            }
            catch (Exception vrlE)
            {
                Cl_Common.Log.HandleException(vrlE);
            }
            
        }
        #endregion

        private void ttbEksportNaFtp_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {

                // All four FTP parameters must be non-empty. A parameter that is null makes
                // ToString throw, and the outer catch logs that error.
                if (String.IsNullOrEmpty(Cl_Common.Parameter[Cl_ParameterName.cnsFTKZ].ToString())
                        ||
                    String.IsNullOrEmpty(Cl_Common.Parameter[Cl_ParameterName.cnsLOG].ToString())
                        ||
                    String.IsNullOrEmpty(Cl_Common.Parameter[Cl_ParameterName.cnsHAS].ToString())
                        ||
                    String.IsNullOrEmpty(Cl_Common.Parameter[Cl_ParameterName.cnsADFT].ToString()))
                    {
                        if (
                            Cl_Common.Messages.Question(
                                "Nie ustawiono poprawnie parametrów aplikacji. Czy zrobić to teraz?",
                                E_WhitespaceCharacterType.Line))
                        {
                            var frmAdministration = new Frm_Administration();
                            frmAdministration.ShowDialog();
                            return;
                        }
                        return;
                    }


                // Frm_FTP does the transfer. Cancel shows its Komunikat as an error; otherwise a
                // non-zero IloscBledow leads to its Raport being saved.
                var frmftp = new Frm_FTP(true);
                if (frmftp.ShowDialog() == DialogResult.Cancel)
                    Cl_Common.Messages.Error(frmftp.Komunikat, E_WhitespaceCharacterType.None);
                else if (frmftp.IloscBledow != 0)
                {
                    // The report goes to Raport_Eksportu_Na_Ftp.log in the cnsKZ folder.
                    // FileMode.Create overwrites the previous report.
                    using (
                        var stream = new FileStream(
                            Convert.ToString(Cl_Common.Parameter[Cl_ParameterName.cnsKZ]) +
                            @"\Raport_Eksportu_Na_Ftp.log",
                            FileMode.Create, FileAccess.Write))
                    {
                        // The report is written in code page 1250. Closing the writer also closes
                        // the underlying stream.
                        var writer = new StreamWriter(stream, Encoding.GetEncoding(1250));
                        writer.Write(frmftp.Raport);
                        writer.Flush();
                        writer.Close();
                    }
                    Cl_Common.Messages.Error("Błędy zostały zapisane w raporcie.", E_WhitespaceCharacterType.None);
                }
            }
            catch (Exception ex)
            {
                Cl_Common.Log.HandleException(ex);
            }
        }

        #endregion

        #region I_Panel Members

        /// <summary>
        /// The host's export button is hidden (ShowExportButton is false in InitializeComponent);
        /// XML export runs through the toolbar handler instead.
        /// </summary>
        public void Export()
        {

        }

        /// <summary>
        /// Gives the host, through I_Panel, the bar manager that owns this panel's toolbar and
        /// status bar.
        /// </summary>
        public DevExpress.XtraBars.BarManager GetBarManager()
        {
            return barManager1;
        }

        /// <summary>
        /// The panel supplies no filter XML, so callers receive null.
        /// </summary>
        public XElement GetModuleFilters()
        {
            return null;
        }

        /// <summary>
        /// No layout is stored for this panel, so callers receive null.
        /// </summary>
        public XElement GetModuleLayout()
        {
            return null;
        }

        /// <summary>
        /// Reports the row count of the grid view for the loaded documents.
        /// </summary>
        public int GetRecordsNumber()
        {
            return grvOrders.RowCount;
        }

        /// <summary>
        /// Reloads the grid from the database using the current date range. It is called on load,
        /// after clearing and after the grid loads.
        /// </summary>
        public void RefreshPanel()
        {
            FilterData();
        }

        /// <summary>
        /// The date filters live in gpcFilters, but it is not exposed; callers receive null.
        /// </summary>
        public DevExpress.XtraEditors.GroupControl GetFiltersGroup()
        {
            return null;
        }
        #endregion
    }
}
