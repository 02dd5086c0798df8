/*
 * Runs SQL script files from one folder over a single shared connection, splitting each file into
 * batches at GO lines. The connection opens on the first ExecuteFile call, stays open across files
 * and is released on Dispose.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Text.RegularExpressions;

namespace elmeTia.Utilities.Database
{
    /// <summary>
    /// Wykonuje pliki SQL z folderu skryptów, partiami rozdzielonymi liniami GO, na jednym połączeniu.
    /// </summary>
    public class Cl_ScriptsExecuter : IDisposable
    {
        private readonly string vrcFolder;
        private readonly SqlConnection vrcConnection;

        public Cl_ScriptsExecuter(string vrpConnectionString, string vrpFolder)
        {
            vrcFolder = vrpFolder;
            vrcConnection = new SqlConnection(vrpConnectionString);
        }

        /// <summary>
        /// Wykonuje plik SQL o podanej nazwie z folderu skryptów.
        /// </summary>
        public void ExecuteFile(string fileName)
        {
            if (vrcConnection.State != System.Data.ConnectionState.Open)
            {
                vrcConnection.Open();
            }

            string vrlScript = File.ReadAllText(Path.Combine(vrcFolder, fileName));
            // Multiline makes ^ and $ match at each line, so only a line holding GO alone (any
            // case, spaces allowed) splits the script. For example, lines A, GO, B give two
            // batches.
            foreach (string vrlBatch in Regex.Split(vrlScript, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
            {
                // Whitespace-only pieces, such as the one after a trailing GO, are skipped.
                if (vrlBatch.Trim().Length == 0)
                {
                    continue;
                }

                using (SqlCommand vrlCommand = new SqlCommand(vrlBatch, vrcConnection))
                {
                    vrlCommand.ExecuteNonQuery();
                }
            }
        }

        public void Dispose()
        {
            vrcConnection.Dispose();
        }
    }
}
