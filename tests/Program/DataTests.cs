/*
 * Checks two things without the user interface. The first is that the typed invoice dataset keeps
 * documents apart when several XML files are read into it one after another. The second is that
 * the ERP connection class builds its login from a SQL-login connection string. The first test
 * joins rows only through the dataset's generated key columns. The second reaches a non-public
 * class and its private GT field through reflection.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text;
using InsERT;
using KomunikacjaZEDI.Faktury;
using Tests.Support;
using Xunit;

namespace Tests.Program
{
    public class DataTests
    {
        /// <summary>
        /// Builds the smallest invoice the dataset reads: a buyer order number, a seller name and
        /// one line per EAN. The Delivery element is left out entirely when vrpDelivery is null, so
        /// a header without any delivery row can be checked.
        /// </summary>
        private static string Invoice(string vrpNumber, string vrpSeller, string vrpDelivery, params string[] vrpEans)
        {
            return "<Document-Invoice><Invoice-Header><InvoiceNumber>" + vrpNumber + "</InvoiceNumber><BuyerOrderNumber>ZD 1</BuyerOrderNumber>" +
                (vrpDelivery == null ? "" : "<Delivery><DespatchNumber>" + vrpDelivery + "</DespatchNumber></Delivery>") +
                "</Invoice-Header><Invoice-Parties><Buyer><Name>My</Name></Buyer><Seller><Name>" + vrpSeller + "</Name></Seller></Invoice-Parties><Invoice-Lines>" +
                string.Concat(vrpEans.Select(e => "<Line><Line-Item><EAN>" + e + "</EAN></Line-Item></Line>")) + "</Invoice-Lines></Document-Invoice>";
        }

        [Fact]
        public void DocumentInvoice_FilesReadOneAfterAnother_EachHeaderFindsItsOwnPartiesDeliveryAndLines()
        {
            _Document_Invoice vrlData = new _Document_Invoice();
            // Both documents go into the same dataset, so their rows share tables and only the
            // generated id columns tell them apart. FV 2 has two lines and a delivery; FV 1 has
            // one line and no delivery.
            foreach (string vrlXml in new[] { Invoice("FV 1", "A", null, "111"), Invoice("FV 2", "B", "WZ 2", "222", "333") })
            {
                // IgnoreSchema keeps the dataset's typed schema and drops anything in the XML that
                // the schema does not define.
                vrlData.ReadXml(new MemoryStream(Encoding.ASCII.GetBytes(vrlXml)), XmlReadMode.IgnoreSchema);
            }

            _Document_Invoice._Invoice_HeaderRow vrlHeader = vrlData._Invoice_Header.Single(h => h.InvoiceNumber == "FV 2");
            // Parties and lines hang off the header through the same id value, so filtering by the
            // header's id picks the rows of FV 2 only.
            var vrlParties = (_Document_Invoice._Invoice_PartiesRow)vrlData._Invoice_Parties.Select("id = " + vrlHeader.id)[0];
            var vrlLines = (_Document_Invoice._Invoice_LinesRow)vrlData._Invoice_Lines.Select("id = " + vrlHeader.id)[0];

            Assert.Equal("ZD 1", vrlHeader.BuyerOrderNumber);
            // The XML has no SalesDate, so the typed column stays null instead of taking a value
            // from the other file.
            Assert.Null(vrlHeader.SalesDate);
            Assert.Equal("B", vrlData.Seller.Single(s => s._Invoice_Parties_Id == vrlParties._Invoice_Parties_Id).Name);
            Assert.Equal("WZ 2", ((_Document_Invoice.DeliveryRow)vrlData.Delivery.Select("id = " + vrlHeader.id).Single()).DespatchNumber);
            // FV 1 was written without a Delivery element, so its id must find no delivery row,
            // even though FV 2's delivery sits in the same table.
            Assert.Empty(vrlData.Delivery.Select("id = " + vrlData._Invoice_Header.Single(h => h.InvoiceNumber == "FV 1").id));
            // Each Line links to its Invoice-Lines row and each Line-Item links to its Line, so
            // the EANs come back in file order: 222, then 333.
            Assert.Equal(new[] { "222", "333" }, vrlData.Line.Where(l => l._Invoice_Lines_Id == vrlLines._Invoice_Lines_Id)
                .Select(l => vrlData._Line_Item.Single(i => i.Line_Id == l.Line_Id).EAN));
        }

        [Fact]
        public void SferaGT_SqlLoginConnectionString_BothOverloadsLogInWithItsDatabaseUserAndPassword()
        {
            // Only the catalog name of the fresh test database is kept; the connection string
            // below is rebuilt around a SQL login.
            string vrlDatabase = new SqlConnectionStringBuilder(TestDatabase.Create()).InitialCatalog;
            Zedi.Sql("INSERT INTO pd_Uzytkownik (uz_Imie, uz_Nazwisko, uz_Identyfikator) VALUES ('Jan', 'Nowak', 'Szef'); INSERT INTO sl_Magazyn (mag_Symbol) VALUES ('MAG')");
            string vrlConnection = "Data Source=" + TestDatabase.Server + ";User ID=Edi;Password=TajneHaslo;Initial Catalog=" + vrlDatabase;
            Type vrlType = typeof(KomunikacjaZEDI.Ftp.Frm_FTP).Assembly.GetType("elmeTia.Sfera.Cl_SferaGT");
            // The two argument sets pick the two Polacz overloads by runtime type: (string,
            // string, string), and the same with an extra int.
            foreach (object[] vrlArguments in new[] { new object[] { vrlConnection, "Szef", "" }, new object[] { vrlConnection, "Szef", "", 1 } })
            {
                // The constructor is non-public, hence the true flag. Each pass gets a new
                // instance, which is disposed after its checks.
                using (IDisposable vrlSfera = (IDisposable)Activator.CreateInstance(vrlType, true))
                {
                    // A result of zero is what a successful connect is expected to return.
                    Assert.Equal(0, vrlType.GetMethod("Polacz", vrlArguments.Select(a => a.GetType()).ToArray()).Invoke(vrlSfera, vrlArguments));
                    GT vrlGT = Zedi.Field<GT>(vrlSfera, "ogt");
                    // The GT object must carry the catalog and user from the connection string,
                    // the password encrypted by Szyfruj rather than in plain text, and mixed
                    // authentication.
                    Assert.Equal(new object[] { vrlDatabase, "Edi", new DodatkiClass().Szyfruj("TajneHaslo"), AutentykacjaEnum.gtaAutentykacjaMieszana },
                        new object[] { vrlGT.Baza, vrlGT.Uzytkownik, vrlGT.UzytkownikHaslo, vrlGT.Autentykacja });
                }
            }
        }
    }
}
