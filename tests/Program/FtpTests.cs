/*
 * Drives the FTP send and receive buttons of the orders and invoices panels against a local FTP
 * server. The server's root is also reachable as a local folder, so uploads and downloads are
 * checked by listing directories. Settings must run first in each test: it creates the database
 * and writes the server address, login and password parameters that the panels read when clicked.
 * Message boxes are answered by a MessageBoxes recorder, and its Texts are then asserted.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using elmeTia.Controls.FormManager.Interface;
using KomunikacjaZEDI.Administration.View;
using KomunikacjaZEDI.Invoices.View;
using KomunikacjaZEDI.Orders.View;
using KomunikacjaZEDICommon;
using Tests.Controls;
using Tests.Support;
using Xunit;

namespace Tests.Program
{
    public class FtpTests
    {
        /// <summary>New database; FTP settings pointing at the local server; returns a new folder on it as "ftp://..." (its local path in vrpLocal).</summary>
        private static string Settings(out string vrpLocal)
        {
            Zedi.Database();
            Cl_Common.Parameter[Cl_ParameterName.cnsADFT] = FtpServer.Host + ":" + FtpServer.Port;
            Cl_Common.Parameter[Cl_ParameterName.cnsLOG] = FtpServer.User;
            Cl_Common.Parameter[Cl_ParameterName.cnsHAS] = FtpServer.Password;
            return ServerFolder(out vrpLocal);
        }

        private static string ServerFolder(out string vrpLocal)
        {
            // The N format gives 32 hex digits without dashes. Each test therefore gets its own
            // folder, and the name can go straight into a URL.
            string vrlName = Guid.NewGuid().ToString("N");
            // The folder is created under FtpServer.Root, so the URL returned and vrpLocal name
            // the same directory.
            vrpLocal = Directory.CreateDirectory(Path.Combine(FtpServer.Root, vrlName)).FullName;
            return "ftp://" + FtpServer.Host + ":" + FtpServer.Port + "/" + vrlName;
        }

        /// <summary>
        /// The names are sorted so that assertions do not depend on the order in which the file
        /// system lists files.
        /// </summary>
        private static string[] Names(string vrpFolder) => Directory.GetFiles(vrpFolder).Select(Path.GetFileName).OrderBy(n => n).ToArray();

        /// <summary>
        /// Presses a toolbar item found by its Name, as a user click would; First throws if the
        /// panel has no item of that name.
        /// </summary>
        private static void Click(I_Panel vrpPanel, string vrpItem) => vrpPanel.GetBarManager().Items.First(i => i.Name == vrpItem).PerformClick();

        [Fact]
        public void SendToFtp_UploadsOrderFilesUnchangedAndDeletesLocal_RefusedLoginWritesReport()
        {
            // The orders FTP parameter gets the URL, while vrlServer keeps the local path of the
            // same folder for checking uploads.
            Cl_Common.Parameter[Cl_ParameterName.cnsFTKZ] = Settings(out string vrlServer);
            string vrlFolder = Zedi.Folder();
            Cl_Common.Parameter[Cl_ParameterName.cnsKZ] = vrlFolder;
            Cl_Common.Parameter[Cl_ParameterName.cnsEPU] = "True";
            File.WriteAllText(Path.Combine(vrlFolder, "ZD_1_2024.xml"), "<Document-Order>1</Document-Order>");
            // This order is written as windows-1250 bytes with Polish letters, so the byte
            // comparison below proves the upload does not re-encode the file.
            byte[] vrlOrder = Encoding.GetEncoding(1250).GetBytes("<?xml version=\"1.0\" encoding=\"windows-1250\"?><Document-Order>Zażółć</Document-Order>");
            File.WriteAllBytes(Path.Combine(vrlFolder, "ZD_2_2024.xml"), vrlOrder);
            // A non-XML file sits in the same folder and must be neither sent nor deleted.
            File.WriteAllText(Path.Combine(vrlFolder, "notatka.txt"), "-");
            using (UC_Orders vrlOrders = new UC_Orders())
            using (MessageBoxes vrlBoxes = new MessageBoxes(DialogResult.OK))
            {
                Click(vrlOrders, "ttbEksportNaFtp");
                Assert.Equal(new[] { "ZD_1_2024.xml", "ZD_2_2024.xml" }, Names(vrlServer));
                Assert.Equal(vrlOrder, File.ReadAllBytes(Path.Combine(vrlServer, "ZD_2_2024.xml")));
                // Sent files are removed locally, which leaves only the text file.
                Assert.Equal(new[] { "notatka.txt" }, Names(vrlFolder));
                Assert.Empty(vrlBoxes.Texts);

                // A wrong password makes the next send fail at login.
                Cl_Common.Parameter[Cl_ParameterName.cnsHAS] = "zle-haslo";
                File.WriteAllText(Path.Combine(vrlFolder, "ZD_3_2024.xml"), "<Document-Order>3</Document-Order>");
                Click(vrlOrders, "ttbEksportNaFtp");
                Assert.Equal(new[] { "Błędy zostały zapisane w raporcie." }, vrlBoxes.Texts);
                // On failure the order stays in the local folder, and the server still holds only
                // the two earlier files.
                Assert.Contains("ZD_3_2024.xml", Names(vrlFolder));
                Assert.Equal(2, Names(vrlServer).Length);
                // The report is written next to the orders in windows-1250 and names both the file
                // and the connection error.
                string vrlReport = File.ReadAllText(Path.Combine(vrlFolder, "Raport_Eksportu_Na_Ftp.log"), Encoding.GetEncoding(1250));
                Assert.Contains("ZD_3_2024.xml", vrlReport);
                Assert.Contains("Błąd połączenia z serwerem", vrlReport);
            }
        }

        [Fact]
        public void LoadFromFtp_FetchesInvoicesFolderListsAndDeletesOnServer_EmptySettingOffersSettings()
        {
            // Invoices and orders get separate server folders, so the test can show that loading
            // invoices leaves the orders folder alone.
            Cl_Common.Parameter[Cl_ParameterName.cnsFTKF] = Settings(out string vrlInvoices);
            Cl_Common.Parameter[Cl_ParameterName.cnsFTKZ] = ServerFolder(out string vrlOrders);
            string vrlInbox = Zedi.Folder();
            Cl_Common.Parameter[Cl_ParameterName.cnsKF] = vrlInbox;
            Cl_Common.Parameter[Cl_ParameterName.cnsIPU] = "True";
            File.WriteAllText(Path.Combine(vrlInvoices, "FV_1.xml"), InvoicesTests.Invoice("FV 1/2024", "2024-03-05", "Hurtownia A"));
            File.WriteAllText(Path.Combine(vrlInvoices, "FV_2.xml"), InvoicesTests.Invoice("FV 2/2024", "2024-03-06", "Hurtownia B"));
            File.WriteAllText(Path.Combine(vrlOrders, "ZD_1_2024.xml"), "<Document-Order />");
            // The panel is placed on a shown form so that its grid exists and can be filled after
            // the load.
            using (Form vrlHost = new Form())
            using (UC_Invoices vrlPanel = new UC_Invoices())
            using (MessageBoxes vrlBoxes = new MessageBoxes(DialogResult.Yes))
            {
                vrlHost.Controls.Add(vrlPanel);
                vrlHost.Show();
                Click(vrlPanel, "ttbLoadFromFtp");
                // Both invoices land in the inbox and are deleted from the server, while the order
                // file stays where it was.
                Assert.Equal(new[] { "FV_1.xml", "FV_2.xml" }, Names(vrlInbox));
                Assert.Empty(Names(vrlInvoices));
                Assert.Equal(new[] { "ZD_1_2024.xml" }, Names(vrlOrders));
                GridView vrlGrid = Zedi.Field<GridView>(vrlPanel, "grvInvoices");
                // Grid rows are sorted before comparing, because their order is not what this test
                // checks.
                Assert.Equal(new object[] { "FV 1/2024", "FV 2/2024" }, Enumerable.Range(0, vrlGrid.RowCount).Select(i => vrlGrid.GetDataRow(i)["InvoiceNumber"]).OrderBy(n => n));
                Assert.Empty(vrlBoxes.Texts);

                // With an empty invoices folder setting, loading asks whether to set the
                // parameters now; answering Yes must open the administration form.
                Cl_Common.Parameter[Cl_ParameterName.cnsFTKF] = "";
                bool vrlOffered = false;
                Ui.OnDialog<Frm_Administration>(() => Click(vrlPanel, "ttbLoadFromFtp"), f => vrlOffered = true);
                Assert.True(vrlOffered);
                Assert.Equal(new[] { "Nie ustawiono poprawnie parametrów aplikacji. Czy zrobić to teraz?" }, vrlBoxes.Texts);
            }
        }
    }
}
