using System;
using System.Data.SqlClient;
using System.Text;
using elmeTia.Utilities.Utilities;
using InsERT;
using ADODB;

namespace elmeTia.Utilities
{
    /// <summary>
    /// Gives out the SQL connection matching ConnectionType; only a connection this instance opened
    /// itself is disposed by Dispose.
    /// </summary>
    public class Cl_Connection : IDisposable
    {
        private SqlConnection vrcConnectionToDispose;

        /// <summary>
        /// Zwraca dostepne połączenie
        /// </summary>
        /// <returns></returns>
        public SqlConnection GetConnection()
        {
            if (ConnectionType == E_ConnectionType.ConnectionString)
            {
                // The connection is opened once per instance and reused on later calls, whatever
                // its current state.
                if (vrcConnectionToDispose != null)
                {
                    return vrcConnectionToDispose;
                }
                else
                {
                    vrcConnectionToDispose = new SqlConnection(ConnectionString);
                    vrcConnectionToDispose.Open();
                    return vrcConnectionToDispose;
                }
            }
            else
            {
                // The shared static Connection belongs to the program, so Dispose does not touch
                // it; DisposeConnection closes it.
                return Connection;
            }
        }

        /// <summary>
        /// Kasuje połączenia i zwalnia pamięć pod obiektami klasy
        /// </summary>
        public void Dispose()
        {
            // Only the connection this instance created is disposed; calling Dispose twice is
            // harmless.
            if (vrcConnectionToDispose != null)
            {
                vrcConnectionToDispose.Dispose();

                vrcConnectionToDispose = null;
            }
        }

        /// <summary>
        /// Sprawdza ustawienia i kasuje połączenia
        /// </summary>
        public static void DisposeConnection()
        {
            try
            {
                // Only the shared connection in SqlConnection mode is closed; the ConnectionString
                // mode is handled per instance by Dispose.
                if (ConnectionType == E_ConnectionType.SqlConnection && Connection != null)
                {
                    if (Connection.State != System.Data.ConnectionState.Closed)
                    {
                        Connection.Close();
                    }

                    // The static property still refers to the disposed object afterwards.
                    Connection.Dispose();
                }
            }
            catch (Exception ex)
            {
                // Errors on closing are logged rather than thrown, so shutdown can continue.
                Cl_Log.Log.HandleException(ex);
            }
        }

        /// <summary>
        /// Konwertuje informacje wewnętrzne InsERT na zewnętrzny obiekt connection
        /// </summary>
        /// <param name="vrpNavireo">Obiekt programu Navireo (obiekt w pracy)</param>
        /// <param name="vrpMultipleActiveResultSets">MultipleActiveResultSets=True</param>
        /// <returns>String zawierający informacje do połączenia się baza danych - UWAGA nie posiada "Data Provider"</returns>
        [Obsolete("1.0.1.5 - należy korzystać z metod i klas znajdujących się w bibliotece elmeTia.Navireo")]
        public static string ConvertConnString(Navireo vrpNavireo, bool vrpMultipleActiveResultSets)
        {
            // Reads the ADODB connection string of the open Navireo database and splits it into
            // key=value parts.
            string[] vrlConnectionStringElements = ((_Connection)((_Baza)vrpNavireo.Baza).Polaczenie).ConnectionString.Split(';');
            StringBuilder vrlNewConnectionString = new StringBuilder();
            foreach (var vrlConnectionStringElement in vrlConnectionStringElements)
            {
                // Only the server, database and credential parts are kept; ADO-specific keys such
                // as Provider are dropped so SqlConnection can accept the result.
                if (vrlConnectionStringElement.Contains("Data Source")
                    || vrlConnectionStringElement.Contains("Initial Catalog")
                    || vrlConnectionStringElement.Contains("User ID")
                    || vrlConnectionStringElement.Contains("Password"))
                {
                    vrlNewConnectionString.Append(vrlConnectionStringElement).Append(';');
                }
            }

            // Without a User ID the connection is assumed to use Windows authentication.
            if (!vrlNewConnectionString.ToString().Contains("User ID")) { vrlNewConnectionString.Append("Integrated Security=True;"); }
            if (vrpMultipleActiveResultSets) { vrlNewConnectionString.Append("MultipleActiveResultSets=True"); }

            // Example: "Provider=X;Data Source=S;Initial Catalog=D" gives "Data Source=S;Initial
            // Catalog=D;Integrated Security=True;MultipleActiveResultSets=True".
            return vrlNewConnectionString.ToString().TrimEnd(';');
        }

        /// <summary>
        /// Konwertuje informacje wewnętrzne InsERT na zewnętrzny obiekt connection
        /// </summary>
        /// <param name="vrpNavireo">Obiekt programu Navireo (obiekt w pracy)</param>
        /// <returns>String zawierający informacje do połączenia się baza danych - UWAGA nie posiada "Data Provider"</returns>
        [Obsolete("1.0.1.5 - należy korzystać z metod i klas znajdujących się w bibliotece elmeTia.Navireo")]
        public static string ConvertConnString(Navireo vrpNavireo)
        {
            // Defaults to enabling MultipleActiveResultSets.
            return ConvertConnString(vrpNavireo, true);
        }

        /// <summary>
        /// Ustawienie połączenia
        /// </summary>
        public static E_ConnectionType ConnectionType { get; set; }

        /// <summary>
        /// Takie połączenia jakie mamy do serwera SQL przy okazji uruchamiania naszego programu
        /// </summary>
        public static string ConnectionString 
        {
            get;
            set;
        }

        /// <summary>
        /// Takie połączenia jakie mamy do serwera SQL przy okazji uruchamiania naszego programu
        /// </summary>
        public static SqlConnection Connection
        {
            get;
            set;
        }
    }
}
