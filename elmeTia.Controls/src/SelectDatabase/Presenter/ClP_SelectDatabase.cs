/*
 * Presenter for choosing a database. Connect lists the user databases on the server typed into the
 * view. Approve then builds a connection string for the chosen database, optionally runs the
 * license scripts with progress shown through a Cl_Loader, and stores the result in the view, in
 * Cl_Connection and in Config.xml. Approve requires a successful Connect, which it checks through
 * the view's Connected flag. Both methods build their connection strings from the view's current
 * server, sign-in mode and credentials.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using elmeTia.Controls.Loader.Utilities;
using elmeTia.Controls.SelectDatabase.Entity;
using elmeTia.Controls.SelectDatabase.Interface;
using elmeTia.Controls.SelectDatabase.Utilities;
using elmeTia.Controls.Utilities;
using elmeTia.Utilities;
using elmeTia.Utilities.Database;
using elmeTia.Utilities.Files;

namespace elmeTia.Controls.SelectDatabase.Presenter
{
    /// <summary>
    /// Wybór serwera i bazy danych: połączenie, lista baz, zatwierdzenie (skrypty licencji, zapis konfiguracji).
    /// </summary>
    public class ClP_SelectDatabase
    {
        private readonly I_SelectDatabase vrcView;

        public ClP_SelectDatabase(I_SelectDatabase vrpView)
        {
            vrcView = vrpView;
        }

        #region Public methods

        /// <summary>
        /// Starts out disconnected, so Approve refuses to continue until Connect succeeds.
        /// </summary>
        public void Load()
        {
            vrcView.Connected = false;
        }

        /// <summary>
        /// Łączy się z serwerem i pobiera listę jego baz danych.
        /// </summary>
        public void Connect()
        {
            List<ClE_Database> vrlDatabases = new List<ClE_Database>();
            // Cleared first, so a failed attempt leaves the view marked as disconnected.
            vrcView.Connected = false;
            try
            {
                // Queries master, skips the four system databases and returns the names in
                // alphabetical order.
                using (SqlConnection vrlConnection = new SqlConnection(GetConnectionString("master")))
                using (SqlCommand vrlCommand = new SqlCommand("SELECT name FROM sys.databases WHERE name NOT IN ('master', 'tempdb', 'model', 'msdb') ORDER BY name", vrlConnection))
                {
                    vrlConnection.Open();
                    using (SqlDataReader vrlReader = vrlCommand.ExecuteReader())
                        while (vrlReader.Read()) vrlDatabases.Add(new ClE_Database { Name = vrlReader.GetString(0) });
                }
            }
            catch (SqlException vrlException)
            {
                // SQL errors come out as an ApplicationException with a fixed warning text and the
                // original error as its inner exception, while Connected stays false. Other
                // exceptions pass through unchanged.
                throw new ApplicationException(Cl_SelectDatabaseUtilities.vrsConnectionFailedWarning, vrlException);
            }
            // The list and the Connected flag are set only after the reader has finished, so the
            // view never sees a partial list.
            vrcView.DatabasesDataSource = vrlDatabases;
            vrcView.Connected = true;
        }

        /// <summary>
        /// Ustawia połączenie z wybraną bazą, wykonuje skrypty licencji i zapisuje konfigurację.
        /// </summary>
        public bool Approve(Cl_Loader vrpLoader, bool vrpExecuteSqlFiles, string vrpScriptsFolder)
        {
            if (!vrcView.Connected)
            {
                Cl_Message.Messages.Warning(Cl_SelectDatabaseUtilities.vrsConnectToServer, E_WhitespaceCharacterType.None);
                return false;
            }

            // SelectedDatabase is read without a null check, so a database must be chosen before
            // calling this.
            string vrlConnectionString = GetConnectionString(vrcView.SelectedDatabase.Name);
            // The first license the view offers is selected, or null when it offers none.
            vrcView.SelectedLicense = vrcView.Licenses.FirstOrDefault();
            // A script error propagates out of Approve, so nothing below runs and no configuration
            // is saved.
            if (vrpExecuteSqlFiles) ExecuteScripts(vrpLoader, vrlConnectionString, vrpScriptsFolder);

            // The same string goes to the view, to the shared Cl_Connection and to the config
            // file, together with the view's program version.
            vrcView.ConnectionString = vrlConnectionString;
            Cl_Connection.ConnectionString = vrlConnectionString;
            Cl_Config vrlConfig = new Cl_Config();
            vrlConfig.ProgramVersion = vrcView.ProgramVersion;
            vrlConfig.ConnectionString = vrlConnectionString;
            vrlConfig.Save();
            Cl_Message.Messages.Message(Cl_SelectDatabaseUtilities.vrsSettingsSaved, E_WhitespaceCharacterType.None);
            return true;
        }

        #endregion

        #region Private methods

        private string GetConnectionString(string vrpDatabase)
        {
            SqlConnectionStringBuilder vrlBuilder = new SqlConnectionStringBuilder();
            // Spaces around the server name are trimmed, while the user name and password are used
            // exactly as typed.
            vrlBuilder.DataSource = vrcView.ServerText.Trim();
            vrlBuilder.InitialCatalog = vrpDatabase;
            // Frm_SelectDatabase ticks Windows sign-in when the key is present at all, so it is written only when ticked.
            if (vrcView.AuthorizationChecked) vrlBuilder.IntegratedSecurity = true;
            // Mono's System.Transactions rolls back a committed TransactionScope (Cl_ParameterBase.SaveParameters).
            vrlBuilder.Enlist = false;
            // A SQL login and password are added only when Windows sign-in is not ticked.
            if (!vrcView.AuthorizationChecked)
            {
                vrlBuilder.UserID = vrcView.UserText;
                vrlBuilder.Password = vrcView.UserPassword;
            }
            return vrlBuilder.ConnectionString;
        }

        private void ExecuteScripts(Cl_Loader vrpLoader, string vrpConnectionString, string vrpScriptsFolder)
        {
            // Scripts run in order: the selected license's list first, then the optional custom
            // file last.
            List<string> vrlScripts = vrcView.SelectedLicense != null ? vrcView.SelectedLicense.Scripts.ToList() : new List<string>();
            if (!String.IsNullOrEmpty(vrcView.CustomActionSqlFileName)) vrlScripts.Add(vrcView.CustomActionSqlFileName);

            // The scripts folder is resolved from the directory that holds this assembly's file.
            string vrlPath = new Cl_ScriptsPath(vrpScriptsFolder).GetPath(Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath));
            // The progress range equals the number of scripts; three scripts give 0..3 and the bar
            // reaches 3 after the last one. With no scripts, the loop does not run.
            vrpLoader.CreateProgress(0, vrlScripts.Count);
            using (Cl_ScriptsExecuter vrlExecuter = new Cl_ScriptsExecuter(vrpConnectionString, vrlPath))
            {
                for (int vrlIndex = 0; vrlIndex < vrlScripts.Count; vrlIndex++)
                {
                    vrpLoader.SetText(String.Format("Wykonywanie pliku SQL: {0}", vrlScripts[vrlIndex]));
                    vrlExecuter.ExecuteFile(vrlScripts[vrlIndex]);
                    // The view is told about each file only after it runs without error, and
                    // before the progress advances.
                    vrcView.OnSqlFilesExecution(vrlScripts[vrlIndex], vrpConnectionString);
                    vrpLoader.ReportProgress(vrlIndex + 1);
                }
            }
        }

        #endregion
    }
}
