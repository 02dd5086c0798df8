/*
 * View contract for the server and database selection screen. It covers the typed server,
 * credentials and sign-in mode, the list of databases and the chosen one, and the resulting
 * connection string and SQL connection. It also holds the connection state, the available and
 * selected licenses, the program id and version, an optional extra SQL file, and a callback run
 * after each SQL file.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using elmeTia.Controls.SelectDatabase.Entity;
using elmeTia.Utilities.Utilities;

namespace elmeTia.Controls.SelectDatabase.Interface
{
    /// <summary>
    /// Widok wyboru serwera i bazy danych.
    /// </summary>
    public interface I_SelectDatabase
    {
        List<ClE_Database> DatabasesDataSource { get; set; }
        String ConnectionString { get; set; }
        I_LicenseDetails SelectedLicense { get; set; }
        Boolean Start { get; set; }
        Boolean RestartApplication { get; set; }
        String ServerText { get; set; }
        String UserText { get; set; }
        String UserPassword { get; set; }
        Boolean AuthorizationChecked { get; set; }
        SqlConnection SQLConnection { get; set; }
        Boolean Connected { get; set; }
        ClE_Database SelectedDatabase { get; }
        Int32 ProgramId { get; set; }
        String ProgramVersion { get; set; }
        String CustomActionSqlFileName { get; set; }
        IEnumerable<I_LicenseDetails> Licenses { get; }
        void OnSqlFilesExecution(String vrpSqlFileName, String vrpConnectionString);
    }
}
