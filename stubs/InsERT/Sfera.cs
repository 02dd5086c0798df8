// Stands in for the ERP's COM API (namespace InsERT): the session objects GT, Subiekt, Navireo and Dodatki, over the company database.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Data.SqlClient;
using System.Text;

namespace InsERT
{
    public enum AutentykacjaEnum { gtaAutentykacjaWindows, gtaAutentykacjaMieszana }

    [Flags]
    public enum UruchomEnum { gtaUruchomNowy = 2, gtaUruchomWTle = 4 }

    public interface GT
    {
        string Serwer { get; set; }
        string Baza { get; set; }
        string Uzytkownik { get; set; }
        string UzytkownikHaslo { get; set; }
        string Operator { get; set; }
        string OperatorHaslo { get; set; }
        AutentykacjaEnum Autentykacja { get; set; }
        object Uruchom(int vrpProduct, int vrpMode);
    }

    public class GTClass : GT
    {
        public string Serwer { get; set; }
        public string Baza { get; set; }
        public string Uzytkownik { get; set; }
        public string UzytkownikHaslo { get; set; }
        public string Operator { get; set; }
        public string OperatorHaslo { get; set; }
        public AutentykacjaEnum Autentykacja { get; set; }

        /// <summary>Starts Subiekt (product 0) on the database, as the operator; no window is shown.</summary>
        public object Uruchom(int vrpProduct, int vrpMode)
        {
            if (vrpProduct != 0) throw new ArgumentException("Nieobsługiwany produkt: " + vrpProduct);
            SubiektClass vrlSubiekt = new SubiektClass();
            // UzytkownikHaslo is read as Base64 of UTF-8, the form DodatkiClass.Szyfruj gives, and
            // any other text throws FormatException. OperatorHaslo and vrpMode are never used.
            vrlSubiekt.Otworz(Serwer, Autentykacja, Uzytkownik, Encoding.UTF8.GetString(Convert.FromBase64String(UzytkownikHaslo ?? "")), Baza,
                "uz_Identyfikator", Operator);
            return vrlSubiekt;
        }
    }

    /// <summary>An open session on a company database; the managers work through it until Zakoncz.</summary>
    public abstract class Sfera
    {
        private string vrcConnectionString;

        public object MagazynId { get; set; }
        public SuDokumentyManager SuDokumentyManager => new SuDokumentyManager(this);
        public InwentaryzacjaManager InwentaryzacjaManager => new InwentaryzacjaManager(this);
        public KontrahenciManager KontrahenciManager => new KontrahenciManager(this);
        public TowaryManager TowaryManager => new TowaryManager(this);

        internal void Otworz(string vrpServer, AutentykacjaEnum vrpAuthentication, string vrpUser, string vrpPassword, string vrpDatabase,
            string vrpOperatorColumn, object vrpOperator)
        {
            SqlConnectionStringBuilder vrlBuilder = new SqlConnectionStringBuilder { DataSource = vrpServer, InitialCatalog = vrpDatabase };
            if (vrpAuthentication == AutentykacjaEnum.gtaAutentykacjaWindows) vrlBuilder.IntegratedSecurity = true;
            else { vrlBuilder.UserID = vrpUser; vrlBuilder.Password = vrpPassword; }
            vrcConnectionString = vrlBuilder.ConnectionString;
            if (Czytaj("SELECT uz_Id FROM pd_Uzytkownik WHERE " + vrpOperatorColumn + " = @op", "@op", vrpOperator).Rows.Count == 0)
            {
                vrcConnectionString = null;
                throw new UnauthorizedAccessException("Nieprawidłowy operator: " + vrpOperator);
            }
            MagazynId = Convert.ToInt32(Czytaj("SELECT ISNULL(MIN(mag_Id), 0) FROM sl_Magazyn").Rows[0][0]);
        }

        public void Zakoncz() { vrcConnectionString = null; }

        internal string ConnectionString => vrcConnectionString ?? throw new InvalidOperationException("Sesja została zakończona.");

        internal void Transakcja(Action<SqlTransaction> vrpAction)
        {
            using (SqlConnection vrlConnection = new SqlConnection(ConnectionString))
            {
                vrlConnection.Open();
                using (SqlTransaction vrlTransaction = vrlConnection.BeginTransaction())
                {
                    vrpAction(vrlTransaction);
                    vrlTransaction.Commit();
                }
            }
        }

        /// <summary>Inserts (vrpId null) or updates a row; returns its id.</summary>
        internal static int Zapisz(SqlTransaction vrpTransaction, string vrpTable, string vrpIdColumn, object vrpId, Dictionary<string, object> vrpValues)
        {
            object vrlNewId = Sql(vrpTransaction, vrpId == null
                ? "INSERT INTO " + vrpTable + " (" + string.Join(", ", vrpValues.Keys) + ") VALUES (" + string.Join(", ", vrpValues.Keys.Select(k => "@" + k)) + "); SELECT SCOPE_IDENTITY()"
                : "UPDATE " + vrpTable + " SET " + string.Join(", ", vrpValues.Keys.Select(k => k + " = @" + k)) + " WHERE " + vrpIdColumn + " = @id",
                new Dictionary<string, object>(vrpValues) { ["id"] = vrpId });
            return Convert.ToInt32(vrpId ?? vrlNewId);
        }

        internal static object Sql(SqlTransaction vrpTransaction, string vrpSql, Dictionary<string, object> vrpParameters)
        {
            using (SqlCommand vrlCommand = new SqlCommand(vrpSql, vrpTransaction.Connection, vrpTransaction))
            {
                foreach (KeyValuePair<string, object> vrlParameter in vrpParameters) vrlCommand.Parameters.AddWithValue("@" + vrlParameter.Key, vrlParameter.Value ?? DBNull.Value);
                return vrlCommand.ExecuteScalar();
            }
        }

        /// <summary>Runs a query with parameters given as name, value, name, value, ...</summary>
        internal DataTable Czytaj(string vrpSql, params object[] vrpParameters)
        {
            using (SqlDataAdapter vrlAdapter = new SqlDataAdapter(vrpSql, ConnectionString))
            {
                for (int i = 0; i < vrpParameters.Length; i += 2) vrlAdapter.SelectCommand.Parameters.AddWithValue((string)vrpParameters[i], vrpParameters[i + 1] ?? DBNull.Value);
                DataTable vrlTable = new DataTable();
                vrlAdapter.Fill(vrlTable);
                return vrlTable;
            }
        }
    }

    public interface Subiekt
    {
        void Zakoncz();
        object MagazynId { get; set; }
        SuDokumentyManager SuDokumentyManager { get; }
        InwentaryzacjaManager InwentaryzacjaManager { get; }
        KontrahenciManager KontrahenciManager { get; }
        TowaryManager TowaryManager { get; }
    }

    internal class SubiektClass : Sfera, Subiekt { }

    public interface _Navireo
    {
        void Zakoncz();
    }

    public interface Navireo : _Navireo
    {
        void Zaloguj(string vrpServer, AutentykacjaEnum vrpAuthentication, string vrpUser, string vrpPassword, string vrpDatabase,
            string vrpReserved1, string vrpReserved2, AutentykacjaEnum vrpOperatorAuthentication, int vrpOperatorId, string vrpOperatorPassword);
        object Baza { get; }
        object MagazynId { get; set; }
        SuDokumentyManager SuDokumentyManager { get; }
        InwentaryzacjaManager InwentaryzacjaManager { get; }
        KontrahenciManager KontrahenciManager { get; }
        TowaryManager TowaryManager { get; }
        SzanseSprzedazyManager SzanseSprzedazyManager { get; }
    }

    public class NavireoClass : Sfera, Navireo, _Baza, ADODB._Connection
    {
        public void Zaloguj(string vrpServer, AutentykacjaEnum vrpAuthentication, string vrpUser, string vrpPassword, string vrpDatabase,
            string vrpReserved1, string vrpReserved2, AutentykacjaEnum vrpOperatorAuthentication, int vrpOperatorId, string vrpOperatorPassword)
            => Otworz(vrpServer, vrpAuthentication, vrpUser, vrpPassword, vrpDatabase, "uz_Id", vrpOperatorId);

        /// <summary>The open database; its Polaczenie is the ADO connection.</summary>
        public object Baza => this;
        object _Baza.Polaczenie => this;
        string ADODB._Connection.ConnectionString => "Provider=SQLOLEDB.1;" + ConnectionString;
        public SzanseSprzedazyManager SzanseSprzedazyManager => new SzanseSprzedazyManager();
    }

    public interface _Baza
    {
        object Polaczenie { get; }
    }

    public interface Dodatki
    {
        string Szyfruj(string vrpText);
    }

    /// <summary>Szyfruj gives the form of a password that GT.UzytkownikHaslo takes.</summary>
    public class DodatkiClass : Dodatki
    {
        /// <summary>
        /// This is Base64 only, with no encryption, and it must stay the inverse of the decoding in
        /// GTClass.Uruchom.
        /// </summary>
        public string Szyfruj(string vrpText) => Convert.ToBase64String(Encoding.UTF8.GetBytes(vrpText ?? ""));
    }
}
