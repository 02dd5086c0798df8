/*
 * Opens a session through Cl_Sphere against a test database that is seeded with raw SQL: one
 * operator, one warehouse, and one item with a net price of 10. The first test shows an empty
 * operator name is rejected. Inside a using block it then saves an order and a partial stocktaking
 * document and checks their numbers, values and dates through SQL. After disposal the session
 * object is cleared and an unsaved document can no longer be saved. The second test shows login
 * still works when the connection string persists security info.
 */
using System;
using elmeTia.Utilities;
using elmeTia.Utilities.Sphere;
using elmeTia.Utilities.Sphere.Utilities;
using elmeTia.Utilities.Utilities;
using InsERT;
using Tests.Program;
using Tests.Support;
using Xunit;

namespace Tests.Utilities
{
    public class SphereTests
    {
        [Fact]
        public void Sphere_ConnectsAsOperator_AddsDocumentsAndStocktaking_DisposeEndsSession()
        {
            TestDatabase.Create();
            Zedi.Sql("INSERT INTO pd_Uzytkownik (uz_Imie, uz_Nazwisko, uz_Identyfikator) VALUES ('Jan', 'Nowak', 'Szef'); INSERT INTO sl_Magazyn (mag_Symbol) VALUES ('MAG'); " +
                "INSERT INTO tw__Towar (tw_Symbol, tw_Nazwa, tw_JednMiary) VALUES ('T1', 'Towar 1', 'szt.'); INSERT INTO tw_Cena (tc_IdTowar, tc_CenaNetto0) VALUES (1, 10)");
            // With an empty operator name the constructor throws ArgumentException before any
            // session is opened.
            Cl_ProgramProperties.vrsUserNameSub = "";
            Assert.Throws<ArgumentException>(() => new Cl_Sphere(E_SystemType.Subiekt));

            Cl_ProgramProperties.vrsUserNameSub = "Szef";
            SuDokument vrlUnsaved;
            Cl_Sphere vrlSphere;
            using (vrlSphere = new Cl_Sphere(E_SystemType.Subiekt))
            {
                // The only seeded warehouse has id 1, and the session picks it up as its
                // warehouse.
                Assert.Equal(1, vrlSphere.WarehouseID);
                SuDokument vrlOrder = vrlSphere.AddDocument(E_SphereDocumentType.SO);
                ((SuPozycja)((SuPozycje)vrlOrder.Pozycje).Dodaj(1)).IloscJm = 3;
                vrlOrder.Zapisz();
                vrlSphere.AddPartialStocktakingDocument(new DateTime(2024, 5, 6)).Zapisz();
                // Created but never saved, and kept beyond the using block so the test can try to
                // save it after the session has ended.
                vrlUnsaved = vrlSphere.AddDocument(E_SphereDocumentType.SI);

                Assert.Equal("ZK 1/" + DateTime.Today.Year + " 30", Zedi.Sql("SELECT dok_NrPelny + ' ' + CAST(CAST(ob_WartNetto AS int) AS varchar(10)) " +
                    "FROM dok__Dokument INNER JOIN dok_Pozycja ON ob_DokHanId = dok_Id WHERE dok_Id = @p0", vrlOrder.Identyfikator));
                Assert.Equal(new DateTime(2024, 5, 6), Zedi.Sql("SELECT dok_DataWyst FROM dok__Dokument WHERE dok_NrPelny = 'IW 1/2024'"));
            }
            // Dispose clears the Subiekt property, and the document created earlier then refuses
            // to save with InvalidOperationException.
            Assert.Null(vrlSphere.Subiekt);
            Assert.Throws<InvalidOperationException>(() => vrlUnsaved.Zapisz());
        }

        [Fact]
        public void Sphere_SqlLoginThatPersistsSecurityInfo_LogsInWithTheSqlLogin()
        {
            // Persist Security Info keeps the password in the connection string, and the session
            // must still log in with that SQL login.
            Cl_Connection.ConnectionString = TestDatabase.Create() + ";Persist Security Info=True";
            Zedi.Sql("INSERT INTO pd_Uzytkownik (uz_Imie, uz_Nazwisko, uz_Identyfikator) VALUES ('Jan', 'Nowak', 'Szef')");
            Cl_ProgramProperties.vrsUserNameSub = "Szef";

            using (Cl_Sphere vrlSphere = new Cl_Sphere(E_SystemType.Subiekt))
                Assert.NotNull(vrlSphere.Subiekt);
        }
    }
}
