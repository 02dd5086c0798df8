/*
 * Supplies the period types for the accounting period control and reads accounting years from the
 * stored procedure sp_af_Accounting. One GetFinancialYear overload opens and closes its own
 * connection from a connection string. The other uses a connection passed in by the caller and
 * leaves it open. The presenter's LoadAccountingData picks the overload by connection type, and
 * CalculatePeriod case 10 takes the first returned row as the current accounting year.
 */
namespace elmeTia.Controls.PeriodEdit.Business
{
  using System;
  using System.Collections.Generic;
  using System.Data;
  using System.Data.SqlClient;

  using elmeTia.Controls.PeriodEdit.Entity;

  /// <summary>
  /// Metody biznesowe dla kontrolki okresu obrachunkowego.
  /// </summary>
  internal static class ClM_PeriodEditAccounting
  {
    /// <summary>
    /// Wczytuje listę dostępnych okresów.
    /// </summary>
    /// <returns>Lista okresów.</returns>
    internal static List<ClE_PeriodType> GetPeriodTypesList()
    {
      // The nine general types plus Id 10, which CalculatePeriod serves from the database. Ids
      // stay consecutive from 1, so the control's PeriodDescription, which indexes by Id − 1,
      // lands on the matching item.
      return new List<ClE_PeriodType>()
      {
        new ClE_PeriodType(1, "Bieżący dzień", "Bieżący dzień"),
        new ClE_PeriodType(2, "Bieżący tydzień", "Bieżący tydzień"),
        new ClE_PeriodType(3, "Bieżący miesiąc", "Bieżący miesiąc"),
        new ClE_PeriodType(4, "Bieżący kwartał", "Bieżący kwartał"),
        new ClE_PeriodType(5, "Bieżący rok", "Bieżący rok"),
        new ClE_PeriodType(6, "Ostatnie 7 dni", "Ostatnie 7 dni"),
        new ClE_PeriodType(7, "Ostatnie 30 dni", "Ostatnie 30 dni"),
        new ClE_PeriodType(8, "Dowolny miesiąc", "Dowolny miesiąc"),
        new ClE_PeriodType(9, "Dowolny okres", "Dowolny okres"),
        new ClE_PeriodType(10, "Bieżący rok obrotowy", "Bieżący rok obrotowy"),
      };
    }

    /// <summary>
    /// Pobiera listę lat obrachunkowych dla podanej definicji połączenia DLL.
    /// </summary>
    /// <param name="vrpConnectionString">Definicja połączenia DLL.</param>
    /// <returns>Lista lat obrachunkowych z bazy danych.</returns>
    internal static List<ClE_Accounting> GetFinancialYear(string vrpConnectionString)
    {
      // With no rows the list stays empty, and CalculatePeriod case 10 then throws
      // ArgumentOutOfRangeException when it reads item 0.
      List<ClE_Accounting> vrlListAccounting = new List<ClE_Accounting>();
      ClE_Accounting vrlAccounting = null;

      SqlCommand vrlCommand = new SqlCommand("sp_af_Accounting");
      // StoredProcedure makes the command text run as a procedure name rather than as SQL text.
      vrlCommand.CommandType = CommandType.StoredProcedure;

      using (SqlConnection vrlConnection = new SqlConnection(vrpConnectionString))
      {
        try
        {
          vrlCommand.Connection = vrlConnection;
          // The connection must be open before ExecuteReader, or the reader call throws.
          vrlConnection.Open();
          using (SqlDataReader vrlReader = vrlCommand.ExecuteReader())
          {
            while (vrlReader.Read())
            {
              vrlAccounting = new ClE_Accounting();

              // A NULL date leaves the property at DateTime.MinValue, 0001-01-01.
              if (vrlReader["robr_DataOd"] != DBNull.Value)
                vrlAccounting.DateFrom = Convert.ToDateTime(vrlReader["robr_DataOd"]);

              if (vrlReader["robr_DataDo"] != DBNull.Value)
                vrlAccounting.DateTo = Convert.ToDateTime(vrlReader["robr_DataDo"]);

              // Rows are added in the order the procedure returns them; case 10 relies on the
              // first one.
              vrlListAccounting.Add(vrlAccounting);
            }

            vrlReader.Close();
          }
        }
        catch (Exception ex)
        {
          throw ex;
        }
        finally
        {
          // This runs on both success and failure, so the connection is closed before any
          // exception reaches the caller.
          if (vrlConnection.State != ConnectionState.Closed)
            vrlConnection.Close();
        }
      }

      return vrlListAccounting;
    }

    /// <summary>
    /// Pobiera listę lat obrachunkowych dla podanego połączenia SQL.
    /// </summary>
    /// <param name="vrpConnection">Połączenie SQL.</param>
    /// <returns>Lista lat obrachunkowych z bazy danych.</returns>
    internal static List<ClE_Accounting> GetFinancialYear(SqlConnection vrpConnection)
    {
      // The caller owns vrpConnection. It must already be open, since it is never opened here, and
      // it stays open afterwards.
      List<ClE_Accounting> vrlListAccounting = new List<ClE_Accounting>();
      ClE_Accounting vrlAccounting = null;

      SqlCommand vrlCommand = new SqlCommand("sp_af_Accounting");
      vrlCommand.CommandType = CommandType.StoredProcedure;

      try
      {
        vrlCommand.Connection = vrpConnection;
        using (SqlDataReader vrlReader = vrlCommand.ExecuteReader())
        {
          while (vrlReader.Read())
          {
            vrlAccounting = new ClE_Accounting();

            if (vrlReader["robr_DataOd"] != DBNull.Value)
              vrlAccounting.DateFrom = Convert.ToDateTime(vrlReader["robr_DataOd"]);

            if (vrlReader["robr_DataDo"] != DBNull.Value)
              vrlAccounting.DateTo = Convert.ToDateTime(vrlReader["robr_DataDo"]);

            // Rows are mapped exactly as in the string overload, so both paths give the same list
            // for the same data.
            vrlListAccounting.Add(vrlAccounting);
          }

          vrlReader.Close();
        }
      }
      catch (Exception ex)
      {
        throw ex;
      }

      return vrlListAccounting;
    }
  }
}
