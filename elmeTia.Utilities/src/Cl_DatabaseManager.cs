using System;
using System.Linq;
using System.Data.SqlClient;

namespace elmeTia.Utilities
{
    /// <summary>
    /// Zawiera metody do zarządzania bazą danych.
    /// </summary>
    public class Cl_DatabaseManager
    {
        #region Deklaracje pól
        /// <summary>
        /// Przechowuje ciąg połączenia z bazą danych.
        /// </summary>
        private String vrcConnectionString;
        #endregion

        #region Konstruktory
        /// <summary>
        /// Konstruktor. Wykorzystywany gdy ciąg połączenia z bazą danych jest już zainicjalizowany.
        /// </summary>
        public Cl_DatabaseManager()
        {
            vrcConnectionString = Cl_Connection.ConnectionString;
        }

        /// <summary>
        /// Konstruktor.
        /// </summary>
        /// <param name="vrpConnectionString">Przekazywany ciąg połączenia.</param>
        public Cl_DatabaseManager(String vrpConnectionString)
        {
            vrcConnectionString = vrpConnectionString;
        }
        #endregion

        #region Metody publiczne
        /// <summary>
        /// Sprawdza czy istnieje tabela o wskazanej nazwie (case-insensitive search).
        /// </summary>
        /// <param name="vrpTableName">Nazwa tabeli do sprawdzenia.</param>
        /// <returns>true - tabela istnieje; false - tabela nie istnieje.</returns>
        public Boolean IsTableExists(String vrpTableName)
        {
            Boolean czyIstnieje;
            try
            {
                using (SqlCommand cmd = new SqlCommand(@"select case when exists((select * from information_schema.tables where table_name = @tableName)) then 1 else 0 end"))
                using (cmd.Connection = new SqlConnection(vrcConnectionString))
                {
                    cmd.Parameters.AddWithValue("@tableName", vrpTableName ?? String.Empty);

                    cmd.Connection.Open();
                    czyIstnieje = ((Int32)cmd.ExecuteScalar() == 1);
                    cmd.Connection.Close();
                }
            }
            catch
            {
                // awaryjnie zwróćmy false, w przypadku błędu (np. braku dostępu do bazy, itp)
                czyIstnieje = false;
            }

            return czyIstnieje;
        }

        /// <summary>
        /// Sprawdza czy w bazie danych istnieje wskazana wartość w przekazanej tabeli i w wybranej kolumnie. 
        /// Metoda traktuje vrpValue jako łańcuch wstawiany na pozycji apostrofów, czyli nie będzie mogła
        /// sprawdzić czy istnieje tabela o nazwie przekazanej w vrpValue.
        /// </summary>
        /// <param name="vrpTableName">Nazwa tabeli do sprawdzenia.</param>
        /// <param name="vrpColumnName">Nazwa kolumny tabeli do sprawdzenia.</param>
        /// <param name="vrpValue">Wartość, której istnienie trzeba sprawdzić w tabeli</param>
        /// <param name="vrpIgnoredIds">Argument opcjonalny. Lista identyfikatorów pomijanych podczas wyszukiwania jeżeli zachodzi przypadekz edycją danej wartości. Podawane ID powinno być identyfikatorem klucza podstawowego w przekazanej tablicy i zgodnego z odpowiednim schematem nazewnictwa kolumn.</param>
        /// <returns>Liczba wystąpień wartości w wybranej tablicy i kolumnie.</returns>
        public Int32 CheckValueExistsInDatabase(String vrpTableName, String vrpColumnName, Object vrpValue, params Int32[] vrpIgnoredIds)
        {
            Int32 result = 0;
            using (SqlConnection conn = new SqlConnection(vrcConnectionString))
            {
                using (SqlCommand command = conn.CreateCommand())
                {
                    command.CommandText = String.Format(@"select COUNT(*) from {0} where {1} = @val", vrpTableName, vrpColumnName);
                    command.Parameters.AddWithValue("@val", vrpValue);

                    if (vrpIgnoredIds != null && vrpIgnoredIds.Any())
                    {
                        // zakładamy że schemat nazewnictwa kluczy podstawowych tabel odpowiada przekazanej tabeli
                        // w przypadku kolumny "frt_nazwa" dla tabeli frakcje, przetwarzanie tej kolumny poniższym algorytmem zwróci "frt_id"
                        String idColumn = vrpColumnName.Substring(0, vrpColumnName.IndexOf('_')) + "_id";
                        command.CommandText += String.Format(@" AND {0} NOT IN ({1})", idColumn, String.Join(", ", vrpIgnoredIds.Select(i => i.ToString()).ToArray()));
                    }

                    conn.Open();
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            Int32.TryParse(reader[0].ToString(), out result);
                        }
                    }
                }
            }

            return result;
        }
        #endregion
    } 
}
