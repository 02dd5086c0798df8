/*
 * Shows a modal server and database selection dialog built from the current connection string and
 * the static program icon. It reports whether the user confirmed the dialog and, on OK, keeps the
 * license the dialog selected.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using elmeTia.Controls.SelectDatabase.View;
using elmeTia.Utilities;
using elmeTia.Utilities.Utilities;

namespace elmeTia.Controls.SelectDatabase.Utilities
{
    /// <summary>
    /// Wybór serwera i bazy danych programu (okno Frm_SelectDatabase).
    /// </summary>
    public class Cl_DatabaseSelection
    {
        /// <summary>
        /// Ikona okien ustawień programu.
        /// </summary>
        public static Icon ProgramIcon { get; set; }

        public I_LicenseDetails SelectedLicense { get; private set; }

        /// <summary>
        /// Zwraca true, gdy wybrano bazę (skrypty wykonane, konfiguracja zapisana).
        /// </summary>
        public bool SelectDatabase(bool vrpStart, bool vrpRestart, IEnumerable<I_LicenseDetails> vrpLicenseTypes, I_Common vrpCommon,
            SqlFilesExecutionCustomEvent vrpSqlFileExecution, bool vrpExecuteSqlFiles, string vrpScriptsFolder)
        {
            using (Frm_SelectDatabase vrlForm = new Frm_SelectDatabase(Cl_Connection.ConnectionString, vrpStart, vrpRestart,
                vrpLicenseTypes, ProgramIcon, vrpCommon, vrpExecuteSqlFiles, vrpScriptsFolder))
            {
                // The caller's handler is attached before ShowDialog, so it is in place while the
                // dialog runs.
                if (vrpSqlFileExecution != null) vrlForm.SqlFileExecutionCustomEvent += vrpSqlFileExecution;
                // Any result other than OK, such as Cancel, returns false and leaves
                // SelectedLicense at its previous value.
                if (vrlForm.ShowDialog() != DialogResult.OK) return false;
                SelectedLicense = vrlForm.SelectedLicense;
                return true;
            }
        }
    }
}
