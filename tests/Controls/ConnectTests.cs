/*
 * Drives the database connection control's licence and script buttons against a freshly created
 * test database. The first test feeds a file that is not a licence through the open-file dialog.
 * It expects a failure message, Result left at None, no licence details on the common object and
 * no licence.txt beside the program. The second sets a licence whose Scripts names two SQL files
 * and presses btnExecuteScripts. It checks the files run in that order, then that the pending
 * licence queued in Cl_LicensesToSave is stored as a parameter and removed from the queue.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using elmeTia.Controls.SelectDatabase.Utilities;
using elmeTia.Controls.SelectDatabase.View;
using elmeTia.Utilities;
using elmeTia.Utilities.License;
using elmeTia.Utilities.Parameter.Business;
using Tests.Support;
using Xunit;

namespace Tests.Controls
{
    public class ConnectTests
    {
        /// <summary>
        /// Implements Scripts explicitly, so through the interface this licence lists two scripts
        /// instead of the one Cl_TestLicense gives.
        /// </summary>
        private class NavireoLicense : Cl_TestLicense, elmeTia.Utilities.Utilities.I_LicenseDetails
        {
            System.Collections.Generic.IEnumerable<string> elmeTia.Utilities.Utilities.I_LicenseDetails.Scripts
            {
                get { return new[] { "elmeTia.Utilities.sql", "elmeTia.Controls.sql" }; }
            }
        }

        [Fact]
        public void LoadLicenseFile_InvalidFileIsRejected()
        {
            TestDatabase.Create();
            string vrlFile = Path.GetTempFileName();
            File.WriteAllText(vrlFile, "to nie jest licencja");
            Cl_TestCommon vrlCommon = new Cl_TestCommon();
            using (Form vrlHost = new Form())
            using (MessageBoxes vrlBoxes = new MessageBoxes(DialogResult.No))
            {
                UC_Connect vrlConnect = new UC_Connect { CommonProperties = vrlCommon, LicenseTypes = new[] { new Cl_TestLicense() } };
                vrlHost.Controls.Add(vrlConnect);
                vrlHost.Show();
                // Clicks the button and, once the file dialog opens, types the temporary file's
                // path into it and confirms.
                FileDialogs.Answer(() => Ui.Click(vrlConnect, "btnLoadLicense"), vrlFile);

                Assert.Equal(E_ConnectResult.None, vrlConnect.Result);
                Assert.Contains(vrlBoxes.Texts, t => t.StartsWith("Nie udało się"));
            }
            // The file is deleted only after the form is gone, so the control has finished with
            // it.
            File.Delete(vrlFile);
            Assert.Null(vrlCommon.LicenseDetails);
            Assert.False(File.Exists(Path.Combine(Application.StartupPath, "licencja.txt")));
        }

        [Fact]
        public void ExecuteScripts_RunsLicenceScriptsThenSavesPendingLicence()
        {
            TestDatabase.Create();
            Cl_ProgramProperties.vrsUserId = 1;
            // Queues a licence for program 7 named "Test"; the script run is expected to save and
            // dequeue it.
            Cl_LicensesToSave.Licenses.Add(new ClE_LicenseToSave(7, "Test", "treść licencji"));
            using (Form vrlHost = new Form())
            {
                UC_ConnectNavireo vrlConnect = new UC_ConnectNavireo(Setup.Common());
                System.Collections.Generic.List<string> vrlExecuted = new System.Collections.Generic.List<string>();
                // Records each executed script file name, so the order of execution can be
                // checked.
                vrlConnect.AfterSqlFileExecutionCustomEvent += (f, c) => vrlExecuted.Add(f);
                vrlHost.Controls.Add(vrlConnect);
                vrlHost.Show();
                vrlConnect.SetLicense(new NavireoLicense());
                Ui.Click(vrlConnect, "btnExecuteScripts");

                Assert.Equal(new[] { "elmeTia.Utilities.sql", "elmeTia.Controls.sql" }, vrlExecuted);
            }
            // The module table exists only if the scripts actually ran against the database.
            Assert.True(new Cl_DatabaseManager().IsTableExists("tb_men_Module"));
            Assert.Empty(Cl_LicensesToSave.Licenses);
            // The saved licence text is read back as the default value of the parameter for
            // program 7 named "Test".
            Assert.Equal("treść licencji", new ClM_Parameter().LoadParameters(0, 7, "Test").Single().DefaultValue);
        }
    }
}
