/*
 * Runs whole invoice imports, and one order export, through the panels on a seeded ERP database
 * and checks the saved documents with plain SQL. Seed builds the shared data and sets the
 * operator, and Invoice and Line build the EDI invoice XML that each test writes into a temporary
 * inbox. Import drives the invoices panel: it ticks every invoice, presses import, fills the
 * parameters dialog and returns the recorded message boxes. Row then reads results back, flattened
 * into one array. Each test changes only the parameters, extra rows and answers its case needs.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using elmeTia.Controls.FormManager.Helper;
using elmeTia.Product.Entity;
using elmeTia.Utilities;
using KomunikacjaZEDI.Invoices.View;
using KomunikacjaZEDI.Orders.View;
using KomunikacjaZEDICommon;
using Tests.Controls;
using Xunit;

namespace Tests.Program
{
    /// <summary>The jobs that go through the ERP's COM API (Cl_Sphere): invoices imported, the ultimate customer of an order.</summary>
    public class ImportTests
    {
        /// <summary>Operator, warehouse, transfer payment, VAT 23%, a supplier (NIP 555-666-77-88, REGON 5901234567890) and two products.</summary>
        private static void Seed()
        {
            Zedi.Database();
            // Identity columns start at 1 here, so the supplier is contractor 1, the transfer is
            // payment form 1 and KAB and SRU are products 1 and 2; the expected rows in the tests
            // rely on these ids.
            Zedi.Sql("INSERT INTO pd_Uzytkownik (uz_Imie, uz_Nazwisko, uz_Identyfikator) VALUES ('Jan', 'Nowak', 'Szef'); INSERT INTO sl_Magazyn (mag_Symbol) VALUES ('MAG'); " +
                "INSERT INTO sl_FormaPlatnosci (fp_Nazwa, fp_Typ) VALUES ('Przelew', 0); INSERT INTO sl_StawkaVAT (vat_Nazwa, vat_Stawka) VALUES ('23', 23); " +
                "INSERT INTO kh__Kontrahent (kh_Symbol, kh_REGON) VALUES ('DOST', '5901234567890'); " +
                "INSERT INTO adr__Ewid (adr_IdObiektu, adr_TypAdresu, adr_Symbol, adr_Nazwa, adr_NIP) VALUES (1, 1, 'DOST', 'Dostawca', '555-666-77-88'); " +
                "INSERT INTO tw__Towar (tw_Symbol, tw_Nazwa, tw_PodstKodKresk, tw_IdVatZak) VALUES ('KAB', 'Kabel', '5900000000011', 1); " +
                "INSERT INTO tw__Towar (tw_Symbol, tw_Nazwa, tw_PodstKodKresk, tw_IdVatZak) VALUES ('SRU', 'Śruba', '5900000000028', 1)");
            // The operator is written to the parameters and then handed to the ERP API; the test
            // without an operator repeats both steps with an empty name.
            Cl_Common.Parameter[Cl_ParameterName.cnsOperator] = "Szef";
            Cl_Common.SetSphereOperator();
        }

        private static string Line(string vrpEan, string vrpQuantity, string vrpPrice)
        {
            // LineNumber is always 1, even when several lines are joined into one invoice.
            return "<Line><Line-Item><LineNumber>1</LineNumber><EAN>" + vrpEan + "</EAN><ItemDescription>Towar</ItemDescription><InvoiceQuantity>" + vrpQuantity +
                "</InvoiceQuantity><InvoiceUnitNetPrice>" + vrpPrice + "</InvoiceUnitNetPrice></Line-Item></Line>";
        }

        private static string Invoice(string vrpNumber, string vrpSeller, string vrpOrder, string vrpQuantity = "4", string vrpPrice = "12", string vrpLines = null)
        {
            // The seller value is written as both ILN and TaxID, so one file serves matching by
            // NIP or by REGON. Without vrpLines, a single KAB line is built from the quantity and
            // price, which default to 4 at 12. The due date 2024-04-14 is what the first test
            // expects as the payment term.
            return "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Document-Invoice><Invoice-Header><InvoiceNumber>" + vrpNumber + "</InvoiceNumber><InvoiceDate>2024-03-15</InvoiceDate>" +
                "<SalesDate>2024-03-14</SalesDate><InvoiceCurrency>PLN</InvoiceCurrency><InvoicePaymentDueDate>2024-04-14</InvoicePaymentDueDate><BuyerOrderNumber>" + vrpOrder +
                "</BuyerOrderNumber><BuyerOrderDate>2024-03-10</BuyerOrderDate><Delivery><DespatchNumber>WZ 11</DespatchNumber><DespatchAdviceNumber>AW 12</DespatchAdviceNumber></Delivery>" +
                "</Invoice-Header><Invoice-Parties><Seller><ILN>" + vrpSeller + "</ILN><TaxID>" + vrpSeller + "</TaxID><Name>Dostawca</Name></Seller></Invoice-Parties><Invoice-Lines>" +
                (vrpLines ?? Line("5900000000011", vrpQuantity, vrpPrice)) + "</Invoice-Lines></Document-Invoice>";
        }

        /// <summary>Ticks every invoice of the inbox in the panel and imports them with the dialog's warehouse and payment form (transfer unless given);
        /// message boxes get the answer (or the answers by text), a product list shown is handled by choose.</summary>
        private static MessageBoxes Import(string vrpInbox, string vrpImported, DialogResult vrpAnswer, int vrpPaymentForm = 1, Func<string, DialogResult> vrpAnswers = null,
            Action<Frm_ProductList> vrpChoose = null)
        {
            // The panel reads invoices from the KF folder, and the first test finds an imported
            // file moved into the KFZ folder.
            Cl_Common.Parameter[Cl_ParameterName.cnsKF] = vrpInbox;
            Cl_Common.Parameter[Cl_ParameterName.cnsKFZ] = vrpImported;
            Cl_Common.Parameter[Cl_ParameterName.cnsSKUTEK] = "0";
            Cl_Common.Parameter[Cl_ParameterName.cnsFieldIdent] = "0";
            Cl_Common.Parameter[Cl_ParameterName.cnsMatchFieldBy] = "3";
            // The despatch and despatch advice numbers from Delivery go into these custom fields,
            // which the first test reads back from pw_Dane.
            Cl_Common.Parameter[Cl_ParameterName.cnsDespatchNumberField] = "pwd_Tekst01";
            Cl_Common.Parameter[Cl_ParameterName.cnsDespatchAdviceNumberField] = "pwd_Tekst02";
            // When a per-text answer function is given, it replaces the single answer, so one
            // import can answer different questions differently.
            MessageBoxes vrlBoxes = new MessageBoxes(vrpAnswers ?? (t => vrpAnswer));
            using (Form vrlHost = new Form())
            using (UC_Invoices vrlInvoices = new UC_Invoices())
            {
                vrlHost.Controls.Add(vrlInvoices);
                vrlHost.Show();
                // DoEvents lets the newly shown panel handle its queued messages before all rows
                // are ticked.
                Application.DoEvents();
                vrlInvoices.GetBarManager().Items.First(i => i.Name == "mmiChoiceAll").PerformClick();
                // The import click opens Frm_ParametryFaktur. The handler picks warehouse 1, ticks
                // the other payment form, sets that form's id and confirms with OK.
                Action vrlImport = () => Ui.OnDialog<Frm_ParametryFaktur>(() => vrlInvoices.GetBarManager().Items.First(i => i.Name == "ttbImport").PerformClick(), f =>
                {
                    Zedi.Field<LookUpEdit>(f, "frintWarehouse").EditValue = 1;
                    Zedi.Field<CheckEdit>(f, "frbitInnaFormaPlatnosci").Checked = true;
                    Zedi.Field<LookUpEdit>(f, "frintTypPlatnosci").EditValue = vrpPaymentForm;
                    Zedi.Field<SimpleButton>(f, "btnOK").PerformClick();
                });
                // With a chooser, the whole import is wrapped in a second dialog handler, so the
                // product list that appears during import is answered by vrpChoose.
                if (vrpChoose == null) vrlImport(); else Ui.OnDialog(vrlImport, vrpChoose);
            }
            // The recorder is disposed only after the host form and panel are gone; callers read
            // its Texts afterwards.
            vrlBoxes.Dispose();
            return vrlBoxes;
        }

        private static object[] Row(string vrpSql)
        {
            using (SqlDataAdapter vrlAdapter = new SqlDataAdapter(vrpSql, Cl_Connection.ConnectionString))
            {
                DataTable vrlTable = new DataTable();
                vrlAdapter.Fill(vrlTable);
                // Rows are flattened one after another, so two rows of three columns come back as
                // six values, which is the shape the position checks expect.
                return vrlTable.Rows.Cast<DataRow>().SelectMany(r => r.ItemArray).ToArray();
            }
        }

        [Fact]
        public void Import_InvoiceAnsweringOrder_SavedAsFZBasedOnOrder_CustomFields_FileMoved_Report()
        {
            Seed();
            // The order ZD 1/2024 gets id 1. Its positions are 5 of product 1 at 10 and 2 of
            // product 2 at 4, and its original number ZAM/7 is what the invoice's BuyerOrderNumber
            // refers to.
            Zedi.Sql("INSERT INTO dok__Dokument (dok_Typ, dok_NrPelny, dok_NrPelnyOryg, dok_DataWyst, dok_DataMag, dok_OdbiorcaId, dok_KatId) VALUES (15, 'ZD 1/2024', 'ZAM/7', @p0, @p0, 1, 4); " +
                "INSERT INTO dok_Pozycja (ob_DokHanId, ob_TowId, ob_Ilosc, ob_Jm, ob_CenaNetto, ob_VatProc) VALUES (1, 1, 5, 'm', 10, 23); " +
                "INSERT INTO dok_Pozycja (ob_DokHanId, ob_TowId, ob_Ilosc, ob_Jm, ob_CenaNetto, ob_VatProc) VALUES (1, 2, 2, 'szt.', 4, 23)", new DateTime(2024, 3, 10));
            Cl_Common.Parameter[Cl_ParameterName.cnsTypKon] = "0";
            Cl_Common.Parameter[Cl_ParameterName.cnsDokTyp] = "0";
            string vrlInbox = Zedi.Folder(), vrlImported = Zedi.Folder();
            File.WriteAllText(Path.Combine(vrlInbox, "FV_7.xml"), Invoice("FV 7/2024", "555-666-77-88", "ZAM/7"));

            MessageBoxes vrlBoxes = Import(vrlInbox, vrlImported, DialogResult.OK);

            // The invoice becomes document 2, numbered FZ 1/2024. It is linked to the order
            // through dok_DoDokId 1 and takes the order's category 4. The gross 59.04 is 4 × 12 =
            // 48 net plus 23% VAT, all of it on credit, with the due date taken from the file.
            Assert.Equal(new object[] { 2, "FZ 1/2024", "FV 7/2024", 1, 4, 1, 1, 1, 59.04m, 59.04m, 1, new DateTime(2024, 4, 14) },
                Row("SELECT dok_Id, dok_NrPelny, dok_NrPelnyOryg, dok_PlatnikId, dok_KatId, dok_DoDokId, dok_MagId, dok_Status, dok_WartBrutto, dok_KwKredyt, dok_KredytId, dok_PlatTermin " +
                    "FROM dok__Dokument WHERE dok_Typ = 1"));
            // Positions follow the order. Product 1 takes the invoice's 4 at 12, while product 2,
            // which is absent from the invoice, stays with quantity 0 at the order's price of 4.
            Assert.Equal(new object[] { 1, 4, 12m, 2, 0, 4m }, Row("SELECT ob_TowId, CAST(ob_Ilosc AS int), ob_CenaNetto FROM dok_Pozycja WHERE ob_DokHanId = 2 ORDER BY ob_Id"));
            // Both Delivery numbers end up in the custom fields that Import configured.
            Assert.Equal(new object[] { "WZ 11", "AW 12" }, Row("SELECT pwd_Tekst01, pwd_Tekst02 FROM pw_Dane WHERE pwd_TypObiektu = -1 AND pwd_IdObiektu = 2"));
            // The report file is named after the invoice number with its slash replaced, and it is
            // written in windows-1250.
            Assert.Contains("Zaimportowano fakturę o numerze FV 7/2024.", File.ReadAllText(Path.Combine(vrlInbox, "Raport_Importu_FV 7_2024.log"), System.Text.Encoding.GetEncoding(1250)));
            Assert.Equal(new[] { "Zakończono import faktur." }, vrlBoxes.Texts);
            // After a successful import, the file is found in the imported folder.
            Assert.Equal(new[] { "FV_7.xml" }, Directory.GetFiles(vrlImported).Select(Path.GetFileName));
        }

        [Fact]
        public void Import_ByREGON_UnknownSupplierSkipped_ExistingNumberAskedThenImportedAsPZv_FractionalAmounts()
        {
            Seed();
            // An earlier document already carries FV 8/2024 as its original number, which triggers
            // the duplicate question.
            Zedi.Sql("INSERT INTO dok__Dokument (dok_Typ, dok_NrPelny, dok_NrPelnyOryg, dok_DataWyst, dok_DataMag) VALUES (10, 'PZ 1/2024', 'FV 8/2024', @p0, @p0)", new DateTime(2024, 3, 1));
            Cl_Common.Parameter[Cl_ParameterName.cnsTypKon] = "1";
            Cl_Common.Parameter[Cl_ParameterName.cnsDokTyp] = "1";
            string vrlInbox = Zedi.Folder();
            // FV 8 matches the seeded REGON and has 12.5 at 9.90, so its net value is 12.5 × 9.90
            // = 123.75. FV 9 uses a REGON that no contractor has.
            File.WriteAllText(Path.Combine(vrlInbox, "FV_8.xml"), Invoice("FV 8/2024", "5901234567890", "", "12.5", "9.90"));
            File.WriteAllText(Path.Combine(vrlInbox, "FV_9.xml"), Invoice("FV 9/2024", "5909999999999", ""));

            // Answering No to the question of whether to stop lets the duplicate import go ahead.
            MessageBoxes vrlBoxes = Import(vrlInbox, Zedi.Folder(), DialogResult.No);

            Assert.Contains("W bazie danych znajduje się już dokument o numerze oryginalnym: FV 8/2024. Czy przerwać import?", vrlBoxes.Texts);
            Assert.Contains("Nie odnaleziono kontrahenta o numerze REGON: 5909999999999.", vrlBoxes.Texts);
            // The imported document is the one selected by dok_Podtyp 1: it is numbered PZv
            // 1/2024, with contractor 1 as both payer and recipient.
            Assert.Equal(new object[] { "PZv 1/2024", 1, 1, 123.75m }, Row("SELECT dok_NrPelny, dok_PlatnikId, dok_OdbiorcaId, dok_WartNetto FROM dok__Dokument WHERE dok_Podtyp = 1"));
            // The fractional quantity and price come back unchanged.
            Assert.Equal(new object[] { 12.5m, 9.9m }, Row("SELECT ob_Ilosc, ob_CenaNetto FROM dok_Pozycja INNER JOIN dok__Dokument ON ob_DokHanId = dok_Id WHERE dok_Podtyp = 1"));
            Assert.Equal(0, Convert.ToInt32(Zedi.Sql("SELECT COUNT(*) FROM dok__Dokument WHERE dok_NrPelnyOryg = 'FV 9/2024'")));
            // The file of the skipped invoice stays in the inbox.
            Assert.True(File.Exists(Path.Combine(vrlInbox, "FV_9.xml")));
        }

        [Fact]
        public void Import_PaymentTypeOfTheChosenForm_CardPaidInvoiceWithDueDateHasNoCredit()
        {
            Seed();
            // The card payment form gets id 2, next to the transfer form 1 from Seed.
            Zedi.Sql("INSERT INTO sl_FormaPlatnosci (fp_Nazwa, fp_Typ) VALUES ('Karta', 2)");
            Cl_Common.Parameter[Cl_ParameterName.cnsTypKon] = "0";
            Cl_Common.Parameter[Cl_ParameterName.cnsDokTyp] = "0";
            string vrlInbox = Zedi.Folder();
            File.WriteAllText(Path.Combine(vrlInbox, "FV_7.xml"), Invoice("FV 7/2024", "555-666-77-88", ""));
            // Each invoice is imported on its own, the first with the transfer form and the second
            // with the card form.
            Import(vrlInbox, Zedi.Folder(), DialogResult.OK);
            File.WriteAllText(Path.Combine(vrlInbox, "FV_8.xml"), Invoice("FV 8/2024", "555-666-77-88", ""));
            Import(vrlInbox, Zedi.Folder(), DialogResult.OK, 2);

            // ISNULL reads whichever id is set. The transfer invoice puts 59.04 on credit with
            // form 1. The card invoice puts 59.04 on the card with form 2 and nothing on credit,
            // although its file has a due date.
            Assert.Equal(new object[] { "FV 7/2024", 0m, 59.04m, 1, "FV 8/2024", 59.04m, 0m, 2 },
                Row("SELECT dok_NrPelnyOryg, dok_KwKarta, dok_KwKredyt, ISNULL(dok_KredytId, dok_KartaId) FROM dok__Dokument ORDER BY dok_Id"));
        }

        [Fact]
        public void Import_TwoLinesOfOneProductKept_BlockedProductOrUnreadableQuantity_InvoiceNotSaved()
        {
            Seed();
            // Blocking SRU makes any invoice that carries its barcode fail.
            Zedi.Sql("UPDATE tw__Towar SET tw_Zablokowany = 1 WHERE tw_Symbol = 'SRU'");
            Cl_Common.Parameter[Cl_ParameterName.cnsTypKon] = "0";
            Cl_Common.Parameter[Cl_ParameterName.cnsDokTyp] = "0";
            string vrlInbox = Zedi.Folder();
            // FV 7 has two lines of the same product, 4 at 12 and 2 at 11. FV 8 uses the blocked
            // product, and FV 9 has a quantity that is not a number.
            File.WriteAllText(Path.Combine(vrlInbox, "FV_7.xml"), Invoice("FV 7/2024", "555-666-77-88", "", vrpLines: Line("5900000000011", "4", "12") + Line("5900000000011", "2", "11")));
            File.WriteAllText(Path.Combine(vrlInbox, "FV_8.xml"), Invoice("FV 8/2024", "555-666-77-88", "", vrpLines: Line("5900000000028", "1", "4")));
            File.WriteAllText(Path.Combine(vrlInbox, "FV_9.xml"), Invoice("FV 9/2024", "555-666-77-88", "", "cztery"));

            Import(vrlInbox, Zedi.Folder(), DialogResult.OK);

            // Only FV 7 is saved, and its two lines stay as two positions instead of being merged.
            Assert.Equal(new object[] { "FV 7/2024" }, Row("SELECT dok_NrPelnyOryg FROM dok__Dokument"));
            Assert.Equal(new object[] { 1, 4m, 12m, 1, 2m, 11m }, Row("SELECT ob_TowId, ob_Ilosc, ob_CenaNetto FROM dok_Pozycja ORDER BY ob_Id"));
        }

        [Fact]
        public void Import_UnknownEANLinkedToProductWithoutBarcode_EANNotMadeBasic_PositionOfThatProduct()
        {
            Seed();
            // Two products without barcodes are added as ids 3 and 4, so the chooser must pick ZAW
            // rather than the first row.
            Zedi.Sql("INSERT INTO tw__Towar (tw_Symbol, tw_Nazwa, tw_PodstKodKresk, tw_IdVatZak) VALUES ('AAA', 'Akcesoria', '', 1); " +
                "INSERT INTO tw__Towar (tw_Symbol, tw_Nazwa, tw_PodstKodKresk, tw_IdVatZak) VALUES ('ZAW', 'Zawias', '', 1)");
            Cl_Common.Parameter[Cl_ParameterName.cnsTypKon] = "0";
            Cl_Common.Parameter[Cl_ParameterName.cnsDokTyp] = "0";
            string vrlInbox = Zedi.Folder();
            // The barcode on this line belongs to no product.
            File.WriteAllText(Path.Combine(vrlInbox, "FV_7.xml"), Invoice("FV 7/2024", "555-666-77-88", "", vrpLines: Line("5900000000099", "3", "5")));

            // Questions about setting the code as basic are answered No and all others Yes. The
            // product list handler focuses the row of ZAW and presses Choose.
            Import(vrlInbox, Zedi.Folder(), DialogResult.OK, vrpAnswers: t => t.Contains("jako podstawowy") ? DialogResult.No : DialogResult.Yes, vrpChoose: f =>
            {
                GridView vrlGrid = Zedi.Field<GridView>(f, "grvProducts");
                vrlGrid.FocusedRowHandle = Enumerable.Range(0, vrlGrid.RowCount).First(i => ((ClE_Product)vrlGrid.GetRow(i)).Symbol == "ZAW");
                Zedi.Field<SimpleButton>(f, "btnChoose").PerformClick();
            });

            // The position goes to ZAW, product 4, with the line's quantity 3 at price 5.
            Assert.Equal(new object[] { 4, 3m, 5m }, Row("SELECT ob_TowId, ob_Ilosc, ob_CenaNetto FROM dok_Pozycja"));
        }

        [Fact]
        public void Import_WithoutOperatorInSettings_RefusedWithMessage_NothingImported()
        {
            Seed();
            // Clearing the operator and handing it to the API again leaves the API with an empty
            // user name.
            Cl_Common.Parameter[Cl_ParameterName.cnsOperator] = "";
            Cl_Common.SetSphereOperator();
            Cl_Common.Parameter[Cl_ParameterName.cnsTypKon] = "0";
            Cl_Common.Parameter[Cl_ParameterName.cnsDokTyp] = "0";
            string vrlInbox = Zedi.Folder();
            File.WriteAllText(Path.Combine(vrlInbox, "FV_7.xml"), Invoice("FV 7/2024", "555-666-77-88", ""));

            MessageBoxes vrlBoxes = Import(vrlInbox, Zedi.Folder(), DialogResult.OK);

            // The empty user name comes back inside a message. No document is saved, and the file
            // is left in the inbox.
            Assert.Contains(vrlBoxes.Texts, t => t.Contains("Cl_ProgramProperties.vrsUserNameSub nie może być pusta."));
            Assert.Equal(0, Convert.ToInt32(Zedi.Sql("SELECT COUNT(*) FROM dok__Dokument")));
            Assert.True(File.Exists(Path.Combine(vrlInbox, "FV_7.xml")));
        }

        [Fact]
        public void Orders_UltimateCustomerAddress_WritesUltimateCustomerFromContractor()
        {
            Seed();
            // Besides the company record, a second contractor ODB is added with its address, and
            // the order gets a custom field row. The export is expected to take UltimateCustomer
            // from ODB.
            Zedi.Sql("INSERT INTO pd__Podmiot (pd_KRS) VALUES ('0000123456'); INSERT INTO adr__Ewid (adr_IdObiektu, adr_TypAdresu, adr_NazwaPelna) VALUES (1, 8, 'Nasza Firma'); " +
                "INSERT INTO kh__Kontrahent (kh_Symbol, kh_REGON) VALUES ('ODB', '5907777777777'); " +
                "INSERT INTO adr__Ewid (adr_IdObiektu, adr_TypAdresu, adr_Nazwa, adr_Ulica, adr_NrDomu, adr_Miejscowosc, adr_Kod) VALUES (2, 1, 'Sklep', 'Polna', '5', 'Kraków', '30-002'); " +
                "INSERT INTO dok__Dokument (dok_Typ, dok_NrPelny, dok_DataWyst, dok_DataMag, dok_TerminRealizacji, dok_OdbiorcaId) VALUES (15, 'ZD 1/2024', @p0, @p0, @p0, 1); " +
                "INSERT INTO pw_Dane (pwd_TypObiektu, pwd_IdObiektu, pwd_Tekst03) VALUES (-7, 1, '3')", new DateTime(2024, 3, 10));
            string vrlFolder = Zedi.Folder();
            Cl_Common.Parameter[Cl_ParameterName.cnsKZ] = vrlFolder;
            // cnsInvoiceFieldIdent names the order custom field the export reads. cnsGLND is set
            // to a value different from the ILN expected below.
            Cl_Common.Parameter[Cl_ParameterName.cnsGLND] = "5909999999999";
            Cl_Common.Parameter[Cl_ParameterName.cnsInvoiceFieldIdent] = "pwd_Tekst03";
            using (Form vrlHost = new Form())
            using (UC_Orders vrlOrders = new UC_Orders())
            using (MessageBoxes vrlBoxes = new MessageBoxes(DialogResult.OK))
            {
                vrlHost.Controls.Add(vrlOrders);
                vrlHost.Show();
                Application.DoEvents();
                // The date filter covers March 2024, so the order dated 10 March is listed, and
                // ticking its eksportuj cell marks it for export.
                Zedi.Field<DateEdit>(vrlOrders, "frdatDateFrom").DateTime = new DateTime(2024, 3, 1);
                Zedi.Field<DateEdit>(vrlOrders, "frdatDateTo").DateTime = new DateTime(2024, 3, 31);
                Zedi.Field<SimpleButton>(vrlOrders, "btnFilter").PerformClick();
                Zedi.Field<GridView>(vrlOrders, "grvOrders").GetDataRow(0)["eksportuj"] = true;
                vrlOrders.GetBarManager().Items.First(i => i.Name == "ttbEksportuj").PerformClick();
                Assert.Contains("Zakończono eksport zamówień.", vrlBoxes.Texts);
            }
            // The ILN is the contractor's REGON, and street and house number are joined with a
            // space in a single element.
            XElement vrlCustomer = XDocument.Load(Path.Combine(vrlFolder, "ZD_1_2024.xml")).Root.Element("Order-Parties").Element("UltimateCustomer");
            Assert.Equal(new[] { "5907777777777", "Sklep", "Polna 5", "Kraków", "30-002" },
                new[] { "ILN", "Name", "StreetAndNumber", "CityName", "PostalCode" }.Select(n => (string)vrlCustomer.Element(n)));
        }
    }
}
