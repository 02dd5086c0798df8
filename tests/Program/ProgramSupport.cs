using System;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using elmeTia.Controls.SelectDatabase.Utilities;
using elmeTia.Utilities;
using KomunikacjaZEDICommon;
using Tests.Support;

namespace Tests.Program
{
    /// <summary>A company database with the program's scripts, as the first start installs them, and its data.</summary>
    internal static class Zedi
    {
        public static readonly string[] Scripts = { "elmeTia.Utilities/Scripts/elmeTia.Utilities.sql", "elmeTia.Controls/Scripts/elmeTia.Controls.sql",
            "elmeTia.Product/Scripts/elmeTia.Product.sql", "KomunikacjaZEDI/Scripts/KomunikacjaZEDI.sql" };

        /// <summary>New database; the licence set on the common object (tests begin behind the check) or cleared; parameters read from it.</summary>
        public static string Database(bool vrpLicensed = true)
        {
            string vrlConnectionString = TestDatabase.Create(Scripts);
            ((I_Common)Cl_Common.Common).CurrentLicense = vrpLicensed ? new Cl_LicenseDetails() : null;
            Cl_Common.Parameter.ReloadParameters();
            return vrlConnectionString;
        }

        /// <summary>The program's config file pointing at the database (null deletes it).</summary>
        public static void Config(string vrpConnectionString)
        {
            Cl_Config vrlConfig = new Cl_Config { ProgramVersion = Cl_Common.Common.ProgramVersion, ConnectionString = vrpConnectionString };
            if (vrpConnectionString == null) File.Delete(vrlConfig.ConfigPath); else vrlConfig.Save();
        }

        /// <summary>Runs SQL with the values as parameters @p0, @p1, ...; returns the first column of the first row.</summary>
        public static object Sql(string vrpSql, params object[] vrpValues)
        {
            using (SqlConnection vrlConnection = new SqlConnection(Cl_Connection.ConnectionString))
            using (SqlCommand vrlCommand = new SqlCommand(vrpSql, vrlConnection))
            {
                for (int i = 0; i < vrpValues.Length; i++) vrlCommand.Parameters.AddWithValue("@p" + i, vrpValues[i]);
                vrlConnection.Open();
                return vrlCommand.ExecuteScalar();
            }
        }

        public static string Folder()
        {
            string vrlFolder = Path.Combine(Path.GetTempPath(), "zedi-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(vrlFolder);
            return vrlFolder;
        }

        public static T Field<T>(object vrpObject, string vrpName)
        {
            for (Type vrlType = vrpObject.GetType(); vrlType != null; vrlType = vrlType.BaseType)
            {
                var vrlField = vrlType.GetField(vrpName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public);
                if (vrlField != null) return (T)vrlField.GetValue(vrpObject);
            }
            throw new ArgumentException(vrpName);
        }
    }
}
