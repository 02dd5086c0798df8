/*
 * Drives Frm_SelectDatabase, the dialog that picks a SQL Server and a database, both through
 * Cl_DatabaseSelection and directly. Choose fills the open dialog with a SQL login and clicks
 * connect, then optionally selects a database by name and approves. The main test checks three
 * things: approving runs the license scripts, the saved config is read back by
 * ClP_MainBaseForm.SetBaseData, and reopening the dialog keeps the login. The other two tests
 * create the form directly, one to fill its fields from a connection string and one to show the
 * failure message for a server that cannot be reached.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using elmeTia.Controls.FormManager.Interface;
using elmeTia.Controls.FormManager.Presenter;
using elmeTia.Controls.SelectDatabase.Utilities;
using elmeTia.Controls.SelectDatabase.View;
using elmeTia.Utilities;
using elmeTia.Utilities.Utilities;
using Tests.Support;
using Xunit;

namespace Tests.Controls
{
    public class SelectDatabaseTests
    {
        /// <summary>
        /// A minimal presenter that supplies only the common object and one test license, which is
        /// all SetBaseData is given here.
        /// </summary>
        private class Presenter : ClP_MainBaseForm
        {
            public Presenter() : base(null) { }
            public override I_Common GetCommonObject() { return Setup.Common(); }
            public override IEnumerable<I_LicenseDetails> GetLicenses() { return new[] { new Cl_TestLicense() }; }
        }

        private static void Choose(string vrpServer, string vrpDatabase)
        {
            // The dialog is looked up by name among the open forms, because Choose runs from
            // Ui.OnDialog's timer while the dialog is shown modally.
            Frm_SelectDatabase vrlForm = (Frm_SelectDatabase)Application.OpenForms["Frm_SelectDatabase"];
            vrlForm.ServerText = vrpServer;
            vrlForm.AuthorizationChecked = false;
            vrlForm.UserText = "sa";
            vrlForm.UserPassword = "sa";
            Ui.Click(vrlForm, "btnConnect");
            // A null database ends the choice after connecting, which the failed-connection test
            // relies on.
            if (vrpDatabase == null) return;
            // The list index is found by matching the name in DatabasesDataSource.
            Ui.Find<ListBoxControl>(vrlForm, "lstFirm").SelectedIndex = vrlForm.DatabasesDataSource.FindIndex(d => d.Name == vrpDatabase);
            Ui.Click(vrlForm, "btnApprove");
        }

        [Fact]
        public void Approve_InstallsLicenceScriptsAndSavesConfigThatStartReadsBack()
        {
            // Only the catalog name is kept, and the global connection string is cleared, so the
            // selection has to set it.
            string vrlDatabase = new SqlConnectionStringBuilder(TestDatabase.Create()).InitialCatalog;
            Cl_Connection.ConnectionString = null;
            List<string> vrlExecuted = new List<string>();
            bool vrlSelected = false;
            using (MessageBoxes vrlBoxes = new MessageBoxes(DialogResult.OK))
            {
                // The script callback records each file name passed to it, and the test then
                // expects exactly one, elmeTia.Controls.sql.
                Ui.OnDialog<Frm_SelectDatabase>(() => vrlSelected = new Cl_DatabaseSelection().SelectDatabase(true, false, new[] { new Cl_TestLicense() },
                    Setup.Common(), (f, c) => vrlExecuted.Add(f), true, ""), f => Choose(TestDatabase.Server, vrlDatabase));
                Assert.Contains("Zapisano ustawienia.", vrlBoxes.Texts);
            }

            Assert.True(vrlSelected);
            Assert.Equal(new[] { "elmeTia.Controls.sql" }, vrlExecuted);
            Assert.True(new Cl_DatabaseManager().IsTableExists("tb_men_Module"));

            Cl_Connection.ConnectionString = null;
            // The connection string is cleared again so that SetBaseData has to rebuild it from
            // the saved config; a false result means no setup is needed.
            bool vrlSetupNeeded = new Presenter().SetBaseData(Setup.Common());
            Cl_Config vrlConfig = new Cl_Config();
            File.Delete(vrlConfig.ConfigPath);
            Assert.False(vrlSetupNeeded);
            Assert.Equal("1.0", vrlConfig.ProgramVersion);
            Assert.Contains(vrlDatabase, Cl_Connection.ConnectionString);

            // Opened again, the dialog keeps the SQL login, and "Połącz" with it lists the databases.
            using (new MessageBoxes(DialogResult.OK))
                Ui.OnDialog<Frm_SelectDatabase>(() => new Cl_DatabaseSelection().SelectDatabase(true, true, new[] { new Cl_TestLicense() }, Setup.Common(), null, true, ""), f =>
                {
                    Assert.False(f.AuthorizationChecked);
                    Assert.Equal("sa", f.UserText);
                    Ui.Click(f, "btnConnect");
                    Assert.Contains(f.DatabasesDataSource, d => d.Name == vrlDatabase);
                });
        }

        [Fact]
        public void Open_FillsTheFieldsFromASqlLoginConnectionString()
        {
            // The connection string uses a SQL login, so the integrated authorization box is
            // expected to be unchecked and the user and catalog filled in.
            using (Frm_SelectDatabase vrlForm = new Frm_SelectDatabase("Data Source=127.0.0.1,1;Integrated Security=False; Initial Catalog=Firma; User ID=sa; Password=x",
                true, false, new[] { new Cl_TestLicense() }, Setup.Common()))
            {
                vrlForm.Show();
                Assert.False(vrlForm.AuthorizationChecked);
                Assert.Equal("sa", vrlForm.UserText);
                Assert.Equal("Firma", vrlForm.SelectedDatabase.Name);
            }
        }

        [Fact]
        public void Connect_ToWrongServer_ShowsConnectionFailedMessage()
        {
            using (Frm_SelectDatabase vrlForm = new Frm_SelectDatabase(null, true, false, new[] { new Cl_TestLicense() }, Setup.Common()))
            using (MessageBoxes vrlBoxes = new MessageBoxes(DialogResult.OK))
            {
                // ShowDialog is answered from the timer with a server that cannot be reached.
                // Choose stops after connect, and the form stays not connected.
                Ui.OnDialog<Frm_SelectDatabase>(() => vrlForm.ShowDialog(), f => Choose("127.0.0.1,1", null));
                Assert.Contains("Nie udało się połączyć z bazą danych.", vrlBoxes.Texts);
                Assert.False(vrlForm.Connected);
            }
        }
    }
}
