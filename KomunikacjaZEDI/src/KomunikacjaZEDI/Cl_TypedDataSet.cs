/*
 * Shared plumbing for the hand-written typed DataSets. A DataSet constructor creates its
 * Cl_TypedTable instances and hands them to ReadSchema, which shapes them from an embedded .xsd. A
 * Cl_TableAdapter subclass then loads rows into them with parameterised SQL over a connection
 * owned by each adapter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using elmeTia.Utilities;

namespace KomunikacjaZEDI
{
    #region Typowane DataSety

    /// <summary>
    /// Wczytanie schematu DataSetu typowanego z pliku .xsd (zasób programu)
    /// </summary>
    internal static class Cl_TypedDataSet
    {
        /// <summary>
        /// Tabele typowane dostają kolumny, klucze i relacje ze schematu
        /// </summary>
        public static void ReadSchema(DataSet vrpDataSet, string vrpSchemaName, params DataTable[] vrpTables)
        {
            DataSet vrlSchema = new DataSet();
            using (Stream vrlStream = typeof(Cl_TypedDataSet).Assembly.GetManifestResourceStream(vrpSchemaName))
            {
                vrlSchema.ReadXmlSchema(vrlStream);
            }

            vrpDataSet.DataSetName = vrlSchema.DataSetName;
            vrpDataSet.Locale = vrlSchema.Locale;
            // The typed tables are added before the merge so that Merge finds them by name and
            // extends these instances. Merging first would create plain DataTables under the same
            // names, and AddRange would then fail on the duplicates.
            vrpDataSet.Tables.AddRange(vrpTables);
            vrpDataSet.Merge(vrlSchema, false, MissingSchemaAction.Add);
        }
    }

    /// <summary>
    /// Tabela typowana: wiersze typu TRow, przeglądane przez foreach
    /// </summary>
    public class Cl_TypedTable<TRow> : DataTable, IEnumerable<TRow> where TRow : DataRow
    {
        private readonly Func<DataRowBuilder, TRow> vrcNewRow;

        public Cl_TypedTable(string vrpTableName, Func<DataRowBuilder, TRow> vrpNewRow) : base(vrpTableName)
        {
            vrcNewRow = vrpNewRow;
        }

        public TRow this[int vrpIndex] => (TRow)Rows[vrpIndex];

        /// <summary>
        /// Every row the table creates, through NewRow, an adapter Fill or a Merge, passes through
        /// this factory. That is what makes the TRow casts in the indexer and enumerator hold.
        /// </summary>
        protected override DataRow NewRowFromBuilder(DataRowBuilder vrpBuilder) => vrcNewRow(vrpBuilder);

        protected override Type GetRowType() => typeof(TRow);

        public IEnumerator<TRow> GetEnumerator() => Rows.Cast<TRow>().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    #endregion

    #region TableAdapter

    /// <summary>
    /// TableAdapter: zapytania do bazy Subiekta przez własne połączenie, wartości jako parametry
    /// </summary>
    public class Cl_TableAdapter : Component
    {
        /// <summary>
        /// Each adapter instance gets its own connection, built from Cl_Connection.ConnectionString
        /// when the adapter is created.
        /// </summary>
        private readonly SqlConnection vrcConnection = new SqlConnection(Cl_Connection.ConnectionString);

        public bool ClearBeforeFill { get; set; } = true;

        internal SqlConnection Connection => vrcConnection;

        protected int Fill(DataTable vrpTable, string vrpCommandText, params SqlParameter[] vrpParameters)
        {
            using (SqlCommand vrlCommand = CreateCommand(vrpCommandText, vrpParameters))
            using (SqlDataAdapter vrlAdapter = new SqlDataAdapter(vrlCommand))
            {
                if (ClearBeforeFill)
                {
                    vrpTable.Clear();
                }
                // SqlDataAdapter opens the closed connection itself and closes it afterwards. With
                // ClearBeforeFill false, the rows are added to those already present; the return
                // value is the number of rows filled.
                return vrlAdapter.Fill(vrpTable);
            }
        }

        protected object ExecuteScalar(string vrpCommandText, params SqlParameter[] vrpParameters)
        {
            using (SqlCommand vrlCommand = CreateCommand(vrpCommandText, vrpParameters))
            {
                vrcConnection.Open();
                try
                {
                    // Brak wartości (NULL) zwracany jest jako null
                    object vrlValue = vrlCommand.ExecuteScalar();
                    // A query that returns no row also yields null, so callers cannot tell that
                    // case from a NULL value.
                    return vrlValue == DBNull.Value ? null : vrlValue;
                }
                finally
                {
                    // Closing in finally leaves the connection closed even when the query throws,
                    // so the next Open does not fail on an already open connection.
                    vrcConnection.Close();
                }
            }
        }

        private SqlCommand CreateCommand(string vrpCommandText, SqlParameter[] vrpParameters)
        {
            SqlCommand vrlCommand = new SqlCommand(vrpCommandText, vrcConnection);
            vrlCommand.Parameters.AddRange(vrpParameters);
            return vrlCommand;
        }
    }

    #endregion
}
