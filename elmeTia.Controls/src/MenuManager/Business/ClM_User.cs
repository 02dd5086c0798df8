/*
 * Reads the user rows returned by the stored procedure sp_men_UserList into a list of ClE_User
 * objects. The two overloads map rows the same way. One builds, opens and closes its own
 * connection from a connection string. The other runs on a connection owned by the caller, which
 * must already be open, and leaves that connection as it found it.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using elmeTia.Controls.MenuManager.Entity;

namespace elmeTia.Controls.MenuManager.Business
{
    public static class ClM_User
    {
        #region Lista
        /// <summary>
        /// Lista użytkowników
        /// </summary>
        /// <param name="vrpConnectionString">connection string (sobie sam stworz)</param>
        /// <returns>Lista użytkowników</returns>
        public static System.Collections.Generic.List<elmeTia.Controls.MenuManager.Entity.ClE_User> sp_men_UserList
            (string vrpConnectionString)
        {
            // The result list stays empty if the procedure returns no rows.
            System.Collections.Generic.List<elmeTia.Controls.MenuManager.Entity.ClE_User> vrlUsers =
                new System.Collections.Generic.List<elmeTia.Controls.MenuManager.Entity.ClE_User>();
            // Each loop pass assigns a new instance here, so every list entry is a separate object
            // even though the variable is reused.
            elmeTia.Controls.MenuManager.Entity.ClE_User vrlUser = null;
            // The command calls the procedure by name and sends no parameters.
            SqlCommand CmdSQL = new SqlCommand("sp_men_UserList");
            CmdSQL.CommandType = CommandType.StoredProcedure;
            // The using block disposes the connection even when reading throws.
            using (System.Data.SqlClient.SqlConnection CnnSQL = new System.Data.SqlClient.SqlConnection(vrpConnectionString))
            {
                try
                {
                    CmdSQL.Connection = CnnSQL;
                    CnnSQL.Open();
                    using (System.Data.SqlClient.SqlDataReader DtrSQL = CmdSQL.ExecuteReader())
                    {
                        while (DtrSQL.Read())
                        {
                            vrlUser = new elmeTia.Controls.MenuManager.Entity.ClE_User();
                            // A NULL column is skipped, so that property keeps whatever value a
                            // new ClE_User gives it.
                            if (DtrSQL["uz_Id"] != DBNull.Value)
                                vrlUser.Id = Convert.ToInt32(DtrSQL["uz_Id"]);
                            if (DtrSQL["UserName"] != DBNull.Value)
                                vrlUser.Name = Convert.ToString(DtrSQL["UserName"]);
                            if (DtrSQL["uz_Identyfikator"] != DBNull.Value)
                                vrlUser.Identity = Convert.ToString(DtrSQL["uz_Identyfikator"]);
                            vrlUsers.Add(vrlUser);
                        }
                        // The reader is closed before the finally block closes the connection.
                        DtrSQL.Close();
                    }
                }
                catch (Exception ex)
                {
                    // Any error goes back to the caller, and no partial list is returned.
                    throw ex;
                }
                finally
                {
                    // The connection is closed if it is still open, which covers a failure after
                    // Open succeeded.
                    if (CnnSQL.State != System.Data.ConnectionState.Closed)
                        CnnSQL.Close();       
                }
            }
            // The list is fully built by this point, so it does not depend on the closed
            // connection.
            return vrlUsers;
        }

        /// <summary>
        /// Lista użytkowników
        /// </summary>
        /// <param name="vrpConnection">połączenie</param>
        /// <returns>Lista użytkowników</returns>
        public static System.Collections.Generic.List<elmeTia.Controls.MenuManager.Entity.ClE_User> sp_men_UserList
            (System.Data.SqlClient.SqlConnection vrpConnection)
        {
            System.Collections.Generic.List<elmeTia.Controls.MenuManager.Entity.ClE_User> vrlUsers =
                new System.Collections.Generic.List<elmeTia.Controls.MenuManager.Entity.ClE_User>();
            elmeTia.Controls.MenuManager.Entity.ClE_User vrlUser = null;
                SqlCommand CmdSQL = new SqlCommand("sp_men_UserList");
                CmdSQL.CommandType = CommandType.StoredProcedure;
                try
                {
                    // This overload never opens or closes the connection. If the connection is
                    // closed, ExecuteReader throws.
                    CmdSQL.Connection = vrpConnection;
                    using (System.Data.SqlClient.SqlDataReader DtrSQL = CmdSQL.ExecuteReader())
                    {
                        while (DtrSQL.Read())
                        {
                            vrlUser = new elmeTia.Controls.MenuManager.Entity.ClE_User();
                            if (DtrSQL["uz_Id"] != DBNull.Value)
                                vrlUser.Id = Convert.ToInt32(DtrSQL["uz_Id"]);
                            if (DtrSQL["UserName"] != DBNull.Value)
                                vrlUser.Name = Convert.ToString(DtrSQL["UserName"]);
                            if (DtrSQL["uz_Identyfikator"] != DBNull.Value)
                                vrlUser.Identity = Convert.ToString(DtrSQL["uz_Identyfikator"]);
                            vrlUsers.Add(vrlUser);
                        }
                        // Closing the reader frees the caller's connection for its next command.
                        DtrSQL.Close();
                    }
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            
            // The connection is returned to the caller still open.
            return vrlUsers;
        }
        #endregion
    }
}
