/*
 * Tests that the orders panel lists documents by date and type, and exports the ticked ones as
 * Document-Order XML into the cnsKZ folder. They also check that each export is recorded in the
 * database, that Clear unticks rows, and that the settings form is offered when the folder is not
 * set. Seed inserts rows with Zedi.Sql into the database that Zedi.Database has just created. The
 * literal ids (adr_IdPanstwo 1, dok_OdbiorcaId 1, ob_DokHanId 1, ob_TowId 1 and 2, dok_id IN (1,
 * 2)) assume rows are numbered 1, 2, ... in insertion order, so reordering the inserts changes
 * which rows they point to.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using KomunikacjaZEDI.Administration.View;
using KomunikacjaZEDI.Orders.View;
using KomunikacjaZEDICommon;
using Tests.Controls;
using Xunit;

namespace Tests.Program
{
    public class OrdersTests
    {
        /// <summary>Own company, a supplier, two products; orders to the supplier (ZD) in March with 2 and 0 lines, one in April, one other document.</summary>
        private static void Seed()
        {
            Zedi.Sql("INSERT INTO sl_Panstwo (pa_Nazwa, pa_KodPanstwaUE) VALUES ('Polska', 'PL')");
            Zedi.Sql("INSERT INTO pd__Podmiot (pd_KRS, pd_SadRejestrowy, pd_Kapital) VALUES ('0000123456', 'SR Kraków', '50000')");
            Zedi.Sql("INSERT INTO adr__Ewid (adr_IdObiektu, adr_TypAdresu, adr_NazwaPelna, adr_NIP, adr_Adres, adr_Miejscowosc, adr_Kod, adr_IdPanstwo) VALUES (1, 8, 'Nasza Firma', '111-222-33-44', 'Długa 1', 'Kraków', '30-001', 1)");
            Zedi.Sql("INSERT INTO kh__Kontrahent (kh_Symbol, kh_REGON) VALUES ('DOST', '5901234567890')");
            Zedi.Sql("INSERT INTO adr__Ewid (adr_IdObiektu, adr_TypAdresu, adr_Symbol, adr_Nazwa, adr_NazwaPelna, adr_NIP, adr_Adres, adr_Miejscowosc, adr_Kod, adr_IdPanstwo) VALUES (1, 1, 'DOST', 'Dostawca', 'Dostawca S.A.', '5556667788', 'Krótka 2', 'Warszawa', '00-001', 1)");
            Zedi.Sql("INSERT INTO tw__Towar (tw_Symbol, tw_Nazwa, tw_PodstKodKresk, tw_DostSymbol) VALUES ('KAB', 'Kabel', '5900000000011', 'K-1')");
            Zedi.Sql("INSERT INTO tw__Towar (tw_Symbol, tw_Nazwa, tw_PodstKodKresk, tw_DostSymbol) VALUES ('SRU', 'Śruba', '5900000000028', 'S-1')");
            // One template serves every document: @p2 fills both the issue and warehouse dates,
            // and @p3, the completion term, is what the export writes as ExpectedDeliveryDate
            // (2024-03-20 for ZD 1/2024).
            string vrlOrder = "INSERT INTO dok__Dokument (dok_Typ, dok_NrPelny, dok_DataWyst, dok_DataMag, dok_TerminRealizacji, dok_OdbiorcaId, dok_Waluta, dok_Uwagi) VALUES (@p0, @p1, @p2, @p2, @p3, 1, 'PLN', 'pilne')";
            Zedi.Sql(vrlOrder, 15, "ZD 1/2024", new DateTime(2024, 3, 10), new DateTime(2024, 3, 20));
            Zedi.Sql(vrlOrder, 15, "ZD 2/2024", new DateTime(2024, 3, 11), new DateTime(2024, 3, 21));
            // Dated in April, so the March range leaves it out.
            Zedi.Sql(vrlOrder, 15, "ZD 3/2024", new DateTime(2024, 4, 1), new DateTime(2024, 4, 5));
            // Dated in March but with a different dok_Typ, so its absence from the list shows that
            // filtering uses the type as well as the date.
            Zedi.Sql(vrlOrder, 16, "ZK 1/2024", new DateTime(2024, 3, 12), new DateTime(2024, 3, 22));
            // Every line belongs to document 1, so ZD 2/2024 is exported with no lines.
            string vrlLine = "INSERT INTO dok_Pozycja (ob_DokHanId, ob_TowId, ob_Ilosc, ob_Jm, ob_CenaNetto, ob_CenaWaluta) VALUES (1, @p0, @p1, @p2, @p3, 0)";
            // These values drive the asserted output: quantity 2.5 becomes "2.500", price 10.456
            // is rounded to "10.46", unit "m" becomes "MTR" and "szt." becomes "PCE".
            Zedi.Sql(vrlLine, 1, 2.5m, "m", 10.456m);
            Zedi.Sql(vrlLine, 2, 3m, "szt.", 4m);
        }

        private static void Click(UC_Orders vrpOrders, string vrpItem)
        {
            vrpOrders.GetBarManager().Items.First(i => i.Name == vrpItem).PerformClick();
        }

        [Fact]
        public void Orders_ListsRange_ExportsTickedAsDocumentOrder_RecordsExport_ClearUnticks()
        {
            Zedi.Database();
            Seed();
            string vrlFolder = Zedi.Folder();
            Cl_Common.Parameter[Cl_ParameterName.cnsKZ] = vrlFolder;
            Cl_Common.Parameter[Cl_ParameterName.cnsGLND] = "5909999999999";
            Cl_Common.Parameter[Cl_ParameterName.cnsInvoiceFieldIdent] = null;   // no field for the ultimate customer
            using (Form vrlHost = new Form())
            using (UC_Orders vrlOrders = new UC_Orders())
            using (MessageBoxes vrlBoxes = new MessageBoxes(DialogResult.OK))
            {
                vrlHost.Controls.Add(vrlOrders);
                vrlHost.Show();
                Zedi.Field<DateEdit>(vrlOrders, "frdatDateFrom").DateTime = new DateTime(2024, 3, 1);
                // The end time 23:59:59 keeps every document dated 31 March inside the range.
                Zedi.Field<DateEdit>(vrlOrders, "frdatDateTo").DateTime = new DateTime(2024, 3, 31, 23, 59, 59);
                Zedi.Field<SimpleButton>(vrlOrders, "btnFilter").PerformClick();
                GridView vrlGrid = Zedi.Field<GridView>(vrlOrders, "grvOrders");
                Assert.Equal(new object[] { "ZD 1/2024", "ZD 2/2024" }, Enumerable.Range(0, vrlGrid.RowCount).Select(i => vrlGrid.GetDataRow(i)["dok_NrPelny"]));

                // Ticks are set on the DataRow directly, bypassing the check box.
                for (int i = 0; i < vrlGrid.RowCount; i++) vrlGrid.GetDataRow(i)["eksportuj"] = true;
                Click(vrlOrders, "ttbEksportuj");
                Assert.Contains("Zakończono eksport zamówień.", vrlBoxes.Texts);

                // The file name is the order number with spaces and slashes turned into
                // underscores: "ZD 1/2024" becomes ZD_1_2024.xml.
                XElement vrlOrder = XDocument.Load(Path.Combine(vrlFolder, "ZD_1_2024.xml")).Root;
                Assert.Equal("Document-Order", vrlOrder.Name.LocalName);
                Assert.Equal("ZD 1/2024", (string)vrlOrder.Element("Order-Header").Element("OrderNumber"));
                Assert.Equal("2024-03-20", (string)vrlOrder.Element("Order-Header").Element("ExpectedDeliveryDate"));
                XElement vrlParties = vrlOrder.Element("Order-Parties");
                Assert.Equal("5909999999999", (string)vrlParties.Element("Buyer").Element("ILN"));
                Assert.Equal("Nasza Firma", (string)vrlParties.Element("Buyer").Element("Name"));
                // The KRS number, registry court and capital are joined with single spaces.
                Assert.Equal("0000123456 SR Kraków 50000", (string)vrlParties.Element("Buyer").Element("CourtAndCapitalInformation"));
                // The seller's ILN comes from the contractor's kh_REGON, and CodeByBuyer comes
                // from its symbol.
                Assert.Equal("5901234567890", (string)vrlParties.Element("Seller").Element("ILN"));
                Assert.Equal("DOST", (string)vrlParties.Element("Seller").Element("CodeByBuyer"));
                Assert.Null(vrlParties.Element("UltimateCustomer"));
                XElement[] vrlLines = vrlOrder.Element("Order-Lines").Elements("Line").Select(l => l.Element("Line-Item")).ToArray();
                Assert.Equal(new[] { "5900000000011", "5900000000028" }, vrlLines.Select(l => (string)l.Element("EAN")));
                Assert.Equal(new[] { "2.500", "MTR", "10.46" }, new[] { "OrderedQuantity", "UnitOfMeasure", "OrderedUnitNetPrice" }.Select(n => (string)vrlLines[0].Element(n)));
                Assert.Equal("PCE", (string)vrlLines[1].Element("UnitOfMeasure"));
                // The summary's two elements hold the line count and the quantity total, 2.5 + 3 =
                // 5.5, written as "5.500".
                Assert.Equal(new[] { "2", "5.500" }, vrlOrder.Element("Order-Summary").Elements().Select(e => e.Value));

                XElement vrlEmpty = XDocument.Load(Path.Combine(vrlFolder, "ZD_2_2024.xml")).Root;
                Assert.Empty(vrlEmpty.Element("Order-Lines").Elements());
                Assert.Equal("0", (string)vrlEmpty.Element("Order-Summary").Element("TotalLines"));
                // One export record for each of the two exported documents.
                Assert.Equal(2, Convert.ToInt32(Zedi.Sql("SELECT COUNT(*) FROM zzt_kze_DokumentEksport WHERE dok_id IN (1, 2)")));

                vrlGrid.GetDataRow(0)["eksportuj"] = true;
                Click(vrlOrders, "ttbClear");
                Assert.All(Enumerable.Range(0, vrlGrid.RowCount), i => Assert.False((bool)vrlGrid.GetDataRow(i)["eksportuj"]));

                // Under its original number an order that has none fails alone, and the export still ends.
                Cl_Common.Parameter[Cl_ParameterName.cnsOrderNumeberLocation] = true;
                vrlGrid.GetDataRow(0)["eksportuj"] = true;
                Click(vrlOrders, "ttbEksportuj");
                // A second completion message shows that the export still finished after one order
                // failed.
                Assert.Equal(2, vrlBoxes.Texts.Count(t => t == "Zakończono eksport zamówień."));
            }
        }

        [Fact]
        public void Orders_WithoutOrdersFolder_OfferSettingsOnLoadAndExport()
        {
            // The fresh database has no folder parameters set.
            Zedi.Database();
            bool vrlOnLoad = false, vrlOnExport = false;
            using (Form vrlHost = new Form())
            using (UC_Orders vrlOrders = new UC_Orders())
            using (MessageBoxes vrlBoxes = new MessageBoxes(DialogResult.Yes))
            {
                vrlHost.Controls.Add(vrlOrders);
                // Message boxes are answered Yes, which leads to Frm_Administration opening both
                // when the panel is shown and on export. The count of two warnings confirms one
                // warning for each.
                Ui.OnDialog<Frm_Administration>(() => { vrlHost.Show(); Application.DoEvents(); }, f => vrlOnLoad = true);
                Ui.OnDialog<Frm_Administration>(() => Click(vrlOrders, "ttbEksportuj"), f => vrlOnExport = true);
                Assert.True(vrlOnLoad && vrlOnExport);
                Assert.Equal(2, vrlBoxes.Texts.Count(t => t.StartsWith("Nie ustawiono poprawnie parametrów aplikacji.")));
            }
        }
    }
}
