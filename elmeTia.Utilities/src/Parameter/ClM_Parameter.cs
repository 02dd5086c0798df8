/*
 * Loads and saves parameter rows for a program id and name through three stored procedures. Each
 * step comes in two forms: one opens and closes its own connection from a connection string, and
 * the other runs on the caller's connection and leaves it open. The public LoadParameter(int,
 * string) and UpdateParameter(ClE_Parameter) read the static Cl_Connection settings on every call
 * to choose the form. Loads copy the columns of sp_prm_ParameterLoad onto a new ClE_Parameter and
 * skip DBNull columns. Saves stamp audit users from Cl_ProgramProperties, insert when Id is 0 and
 * update otherwise, and an insert writes the new key back into the caller's entity.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;

namespace elmeTia.Utilities.Parameter
{
    /// <summary>
    /// Static data access for the obsolete parameter entity, calling the stored procedures
    /// sp_prm_ParameterLoad, sp_prm_ParameterUpdate and sp_prm_ParameterInsert.
    /// </summary>
    [Obsolete("1.0.1.3 - korzystać z elmeTia.Utilities.Cl_ParameterBase")]
    public static class ClM_Parameter
    {
        #region Publiczne metody
        /// <summary>
        /// Pobiera parametr
        /// </summary>
        /// <param name="vrpPrId">Identyfikator listwy</param>
        public static ClE_Parameter LoadParameter(int vrpPrId, string vrpName)
        {
            // Both branches below assign this, and both loaders return a new entity, never null.
            ClE_Parameter vrlParameter;

            // Any ConnectionType other than ConnectionString, including SqlConnection, uses the
            // shared Cl_Connection.Connection, which must already be open because that overload
            // never calls Open.
            if (Cl_Connection.ConnectionType == E_ConnectionType.ConnectionString)
            {
                // Opens a short-lived connection from the stored string, which is closed again
                // before this call returns.
                vrlParameter = LoadParameter(Cl_Connection.ConnectionString, vrpPrId, vrpName);
            }
            else
            {
                // The shared connection is used as it is and stays open afterwards; this class
                // never opens or closes it.
                vrlParameter = LoadParameter(Cl_Connection.Connection, vrpPrId, vrpName);
            }

            // The loaders always return a new entity, so an Id of 0 is what "no row" looks like
            // here. A stored row with pa_id 0 would also be reported as missing.
            if (vrlParameter.Id == 0)
            {
                vrlParameter = null;
            }

            // Callers must check for null; when a row was found, the entity holds the values of
            // the first returned row only.
            return vrlParameter;
        }

        /// <summary>
        /// Saves through the same connection choice as LoadParameter. A parameter with Id 0 is
        /// inserted, and any other Id is updated.
        /// </summary>
        public static void UpdateParameter(ClE_Parameter vrpParameter)
        {
            // Uses the same branch rule as LoadParameter, so loads and saves in one session go
            // through the same kind of connection.
            if (Cl_Connection.ConnectionType == E_ConnectionType.ConnectionString)
            {
                UpdateParameter(Cl_Connection.ConnectionString, vrpParameter);
            }
            else
            {
                UpdateParameter(Cl_Connection.Connection, vrpParameter);
            }
        }
        #endregion

        #region Prywatne metody

        /// <summary>
        /// Opens and closes its own connection. Only the first row returned is read, and every
        /// column that holds DBNull keeps the entity's default value.
        /// </summary>
        public static ClE_Parameter LoadParameter(string vrpConnectionString, int vrpPrId, string vrpName)
        {
            // With no rows every field keeps its default, and LoadParameter(int, string) then
            // reports null when Id is 0.
            ClE_Parameter vrlParameter = new ClE_Parameter();

            // The command is built before the connection exists and is attached to it inside the
            // try below.
            SqlCommand vrlCommand = new SqlCommand("sp_prm_ParameterLoad");
            vrlCommand.CommandType = CommandType.StoredProcedure;

            SqlParameter vrlPrId = new SqlParameter("@pa_prid", SqlDbType.Int);
            vrlPrId.Direction = ParameterDirection.Input;

            SqlParameter vrlName = new SqlParameter("@pa_name", SqlDbType.VarChar);
            vrlName.Direction = ParameterDirection.Input;          

            vrlCommand.Parameters.Add(vrlPrId);
            vrlCommand.Parameters.Add(vrlName);

            // The using block disposes the connection even when Open or the query throws.
            using (SqlConnection vrlConnection = new SqlConnection(vrpConnectionString))
            {
                try
                {
                    vrlCommand.Connection = vrlConnection;
                    vrlConnection.Open();
                    // The values are set after Open, so a failed open never reaches ExecuteReader.
                    // The procedure receives the program id and the name as given.
                    vrlPrId.Value = vrpPrId;
                    vrlName.Value = vrpName;

                    // Columns are read by name, so the procedure's result must contain every pa_
                    // column used below; an unknown name makes the reader's indexer throw.
                    using (SqlDataReader vrlReader = vrlCommand.ExecuteReader())
                    {
                        while (vrlReader.Read())
                        {
                            // Example: a row with pa_id 7 and pa_opis NULL gives Id 7 and leaves
                            // Description at its default.
                            if (vrlReader["pa_id"] != DBNull.Value)
                            {
                                vrlParameter.Id = Convert.ToInt32(vrlReader["pa_id"]);
                            }

                            // The output column names differ from the input names, so pa_nazwa
                            // fills Name although the procedure is called with @pa_name.
                            if (vrlReader["pa_nazwa"] != DBNull.Value)
                            {
                                vrlParameter.Name = Convert.ToString(vrlReader["pa_nazwa"]);
                            }

                            if (vrlReader["pa_wartosc"] != DBNull.Value)
                            {
                                // The value is stored as the raw provider object with no
                                // conversion, so its runtime type depends on the column type.
                                vrlParameter.Value = vrlReader["pa_wartosc"];
                            }

                            if (vrlReader["pa_opis"] != DBNull.Value)
                            {
                                vrlParameter.Description = Convert.ToString(vrlReader["pa_opis"]);
                            }

                            // PrId is taken from the row, not from vrpPrId, so the entity carries
                            // the program id the procedure returned.
                            if (vrlReader["pa_prid"] != DBNull.Value)
                            {
                                vrlParameter.PrId = Convert.ToInt32(vrlReader["pa_prid"]);
                            }

                            // UpdateParameter fills the insert user only while UserIdInsert is
                            // null, so an insert user loaded here survives later saves.
                            if (vrlReader["pa_uz_idins"] != DBNull.Value)
                            {
                                vrlParameter.UserIdInsert = Convert.ToInt32(vrlReader["pa_uz_idins"]);
                            }

                            if (vrlReader["pa_uznazwains"] != DBNull.Value)
                            {
                                vrlParameter.UserNameInsert = Convert.ToString(vrlReader["pa_uznazwains"]);
                            }

                            // With no stored dates, DataInsert and DataUpdate keep their defaults.
                            if (vrlReader["pa_datains"] != DBNull.Value)
                            {
                                vrlParameter.DataInsert = Convert.ToDateTime(vrlReader["pa_datains"]);
                            }

                            if (vrlReader["pa_uz_idupd"] != DBNull.Value)
                            {
                                vrlParameter.UserIdUpdate = Convert.ToInt32(vrlReader["pa_uz_idupd"]);
                            }

                            if (vrlReader["pa_uznazwaupd"] != DBNull.Value)
                            {
                                vrlParameter.UserNameUpdate = Convert.ToString(vrlReader["pa_uznazwaupd"]);
                            }

                            if (vrlReader["pa_dataupd"] != DBNull.Value)
                            {
                                vrlParameter.DataUpdate = Convert.ToDateTime(vrlReader["pa_dataupd"]);
                            }
                            // Stops after the first row, so any further matching rows are ignored.
                            // LoadParameters returns all of them.
                            break;
                        }

                        // The reader is closed before the finally closes the connection; the using
                        // block would close it as well.
                        vrlReader.Close();
                    }
                }
                finally
                {
                    // The using block would also dispose the connection. This check only avoids
                    // closing a connection that is already closed.
                    if (vrlConnection.State != ConnectionState.Closed)
                    {
                        vrlConnection.Close();
                    }
                }
            }

            // Returned after the connection is closed, but every field was read into the entity
            // before that.
            return vrlParameter;
        }

        /// <summary>
        /// Uses the caller's connection, which must already be open, and leaves it open. The
        /// one-row rule and the DBNull rule match the connection-string overload.
        /// </summary>
        public static ClE_Parameter LoadParameter(SqlConnection vrpConnection, int vrpPrId, string vrpName)
        {
            // When no row matches, the defaults come back here as well, and this overload does not
            // turn them into null.
            ClE_Parameter vrlParameter = new ClE_Parameter();

            SqlCommand vrlCommand = new SqlCommand("sp_prm_ParameterLoad");
            vrlCommand.CommandType = CommandType.StoredProcedure;

            SqlParameter vrlPrId = new SqlParameter("@pa_prid", SqlDbType.Int);
            vrlPrId.Direction = ParameterDirection.Input;

            SqlParameter vrlName = new SqlParameter("@pa_name", SqlDbType.VarChar);
            vrlName.Direction = ParameterDirection.Input;

            vrlCommand.Parameters.Add(vrlPrId);
            vrlCommand.Parameters.Add(vrlName);

            // Open is never called here, so ExecuteReader throws if vrpConnection is not already
            // open.
            vrlCommand.Connection = vrpConnection;
            vrlPrId.Value = vrpPrId;
            vrlName.Value = vrpName;

            // The using block ensures the reader is closed, so the caller's connection can run its
            // next command.
            using (SqlDataReader vrlReader = vrlCommand.ExecuteReader())
            {
                while (vrlReader.Read())
                {
                    if (vrlReader["pa_id"] != DBNull.Value)
                    {
                        vrlParameter.Id = Convert.ToInt32(vrlReader["pa_id"]);
                    }

                    if (vrlReader["pa_nazwa"] != DBNull.Value)
                    {
                        vrlParameter.Name = Convert.ToString(vrlReader["pa_nazwa"]);
                    }

                    if (vrlReader["pa_wartosc"] != DBNull.Value)
                    {
                        vrlParameter.Value = vrlReader["pa_wartosc"];
                    }

                    if (vrlReader["pa_opis"] != DBNull.Value)
                    {
                        vrlParameter.Description = Convert.ToString(vrlReader["pa_opis"]);
                    }

                    if (vrlReader["pa_prid"] != DBNull.Value)
                    {
                        vrlParameter.PrId = Convert.ToInt32(vrlReader["pa_prid"]);
                    }

                    if (vrlReader["pa_uz_idins"] != DBNull.Value)
                    {
                        vrlParameter.UserIdInsert = Convert.ToInt32(vrlReader["pa_uz_idins"]);
                    }

                    if (vrlReader["pa_uznazwains"] != DBNull.Value)
                    {
                        vrlParameter.UserNameInsert = Convert.ToString(vrlReader["pa_uznazwains"]);
                    }

                    if (vrlReader["pa_datains"] != DBNull.Value)
                    {
                        vrlParameter.DataInsert = Convert.ToDateTime(vrlReader["pa_datains"]);
                    }

                    if (vrlReader["pa_uz_idupd"] != DBNull.Value)
                    {
                        vrlParameter.UserIdUpdate = Convert.ToInt32(vrlReader["pa_uz_idupd"]);
                    }

                    if (vrlReader["pa_uznazwaupd"] != DBNull.Value)
                    {
                        vrlParameter.UserNameUpdate = Convert.ToString(vrlReader["pa_uznazwaupd"]);
                    }

                    if (vrlReader["pa_dataupd"] != DBNull.Value)
                    {
                        vrlParameter.DataUpdate = Convert.ToDateTime(vrlReader["pa_dataupd"]);
                    }
                    // Only the first row is used; any later rows are never read and are discarded
                    // when the reader closes.
                    break;
                }

                vrlReader.Close();
            }

            // An entity with Id 0 means no row was found; only LoadParameter(int, string) converts
            // that to null.
            return vrlParameter;
        }

        /// <summary>
        /// Returns one entity per row that the procedure returns for this program id and name. An
        /// empty result gives an empty list, never null.
        /// </summary>
        public static IEnumerable<ClE_Parameter> LoadParameters(SqlConnection vrpConnection, int vrpPrId, string vrpName)
        {
            // The list keeps rows in the order the procedure returns them.
            List<ClE_Parameter> vrlList = new List<ClE_Parameter>();

            SqlCommand vrlCommand = new SqlCommand("sp_prm_ParameterLoad");
            vrlCommand.CommandType = CommandType.StoredProcedure;

            SqlParameter vrlPrId = new SqlParameter("@pa_prid", SqlDbType.Int);
            vrlPrId.Direction = ParameterDirection.Input;

            SqlParameter vrlName = new SqlParameter("@pa_name", SqlDbType.VarChar);
            vrlName.Direction = ParameterDirection.Input;

            vrlCommand.Parameters.Add(vrlPrId);
            vrlCommand.Parameters.Add(vrlName);

            // Like the other overload on a caller's connection, this one neither opens nor closes
            // vrpConnection.
            vrlCommand.Connection = vrpConnection;
            vrlPrId.Value = vrpPrId;
            vrlName.Value = vrpName;

            using (SqlDataReader vrlReader = vrlCommand.ExecuteReader())
            {
                while (vrlReader.Read())
                {
                    // Each row gets a fresh entity, so a DBNull column keeps its default instead
                    // of the previous row's value.
                    ClE_Parameter vrlParameter = new ClE_Parameter();
                    if (vrlReader["pa_id"] != DBNull.Value)
                    {
                        vrlParameter.Id = Convert.ToInt32(vrlReader["pa_id"]);
                    }

                    if (vrlReader["pa_nazwa"] != DBNull.Value)
                    {
                        vrlParameter.Name = Convert.ToString(vrlReader["pa_nazwa"]);
                    }

                    if (vrlReader["pa_wartosc"] != DBNull.Value)
                    {
                        vrlParameter.Value = vrlReader["pa_wartosc"];
                    }

                    if (vrlReader["pa_opis"] != DBNull.Value)
                    {
                        vrlParameter.Description = Convert.ToString(vrlReader["pa_opis"]);
                    }

                    if (vrlReader["pa_prid"] != DBNull.Value)
                    {
                        vrlParameter.PrId = Convert.ToInt32(vrlReader["pa_prid"]);
                    }

                    if (vrlReader["pa_uz_idins"] != DBNull.Value)
                    {
                        vrlParameter.UserIdInsert = Convert.ToInt32(vrlReader["pa_uz_idins"]);
                    }

                    if (vrlReader["pa_uznazwains"] != DBNull.Value)
                    {
                        vrlParameter.UserNameInsert = Convert.ToString(vrlReader["pa_uznazwains"]);
                    }

                    if (vrlReader["pa_datains"] != DBNull.Value)
                    {
                        vrlParameter.DataInsert = Convert.ToDateTime(vrlReader["pa_datains"]);
                    }

                    if (vrlReader["pa_uz_idupd"] != DBNull.Value)
                    {
                        vrlParameter.UserIdUpdate = Convert.ToInt32(vrlReader["pa_uz_idupd"]);
                    }

                    if (vrlReader["pa_uznazwaupd"] != DBNull.Value)
                    {
                        vrlParameter.UserNameUpdate = Convert.ToString(vrlReader["pa_uznazwaupd"]);
                    }

                    if (vrlReader["pa_dataupd"] != DBNull.Value)
                    {
                        vrlParameter.DataUpdate = Convert.ToDateTime(vrlReader["pa_dataupd"]);
                    }

                    // A row with a NULL pa_id is still added, keeping the default Id.
                    vrlList.Add(vrlParameter);
                }

                vrlReader.Close();
            }

            return vrlList;
        }

        /// <summary>
        /// Fills in audit data from Cl_ProgramProperties before saving. Insert data is set only
        /// while UserIdInsert is null, and update data is overwritten on every call.
        /// </summary>
        public static void UpdateParameter(string vrpConnectionString, ClE_Parameter vrpParameter)
        {
            // UserIdInsert is nullable. Example: a loaded entity with insert user 5, saved by
            // current user 9, keeps insert user 5 and gets update user 9.
            if (vrpParameter.UserIdInsert == null)
            {
                vrpParameter.UserIdInsert = Cl_ProgramProperties.vrsUserId;
                vrpParameter.UserNameInsert = Cl_ProgramProperties.vrsUserName;
            }

            vrpParameter.UserIdUpdate = Cl_ProgramProperties.vrsUserId;
            vrpParameter.UserNameUpdate = Cl_ProgramProperties.vrsUserName;

            // Id 0 marks a new row. After the insert, Id holds the key the procedure returned, so
            // a later call updates that row.
            if (vrpParameter.Id == 0)
            {
                // InsertParameter opens its own connection from the same string and writes the new
                // key into vrpParameter.Id.
                InsertParameter(vrpConnectionString, vrpParameter);
            }
            else
            {
                // Update branch: seven inputs are built, and @pa_id selects the row to change.
                SqlCommand vrlCommand = new SqlCommand("sp_prm_ParameterUpdate");
                vrlCommand.CommandType = CommandType.StoredProcedure;

                SqlParameter vrlId = new SqlParameter("@pa_id", SqlDbType.Int);
                vrlId.Direction = ParameterDirection.Input;

                SqlParameter vrlName = new SqlParameter("@pa_name", SqlDbType.VarChar);
                vrlName.Direction = ParameterDirection.Input;

                // The value is typed as SQL Text whatever the runtime type of Value, and the
                // provider converts it when the command runs.
                SqlParameter vrlValue = new SqlParameter("@pa_value", SqlDbType.Text);
                vrlValue.Direction = ParameterDirection.Input;

                SqlParameter vrlDescription = new SqlParameter("@pa_description", SqlDbType.VarChar);
                vrlDescription.Direction = ParameterDirection.Input;

                SqlParameter vrlPrId = new SqlParameter("@pa_prid", SqlDbType.Int);
                vrlPrId.Direction = ParameterDirection.Input;

                // Only the update user is sent; the insert user fields are not passed to the
                // update procedure.
                SqlParameter vrlUserId = new SqlParameter("@uz_id", SqlDbType.Int);
                vrlUserId.Direction = ParameterDirection.Input;

                SqlParameter vrlUserName = new SqlParameter("@uzname", SqlDbType.VarChar);
                vrlUserName.Direction = ParameterDirection.Input;

                vrlCommand.Parameters.Add(vrlId);
                vrlCommand.Parameters.Add(vrlName);
                vrlCommand.Parameters.Add(vrlValue);
                vrlCommand.Parameters.Add(vrlDescription);
                vrlCommand.Parameters.Add(vrlPrId);
                vrlCommand.Parameters.Add(vrlUserId);
                vrlCommand.Parameters.Add(vrlUserName);

                using (SqlConnection vrlConnection = new SqlConnection(vrpConnectionString))
                {
                    try
                    {
                        vrlCommand.Connection = vrlConnection;
                        vrlConnection.Open();
                        vrlId.Value = vrpParameter.Id;
                        vrlName.Value = vrpParameter.Name;
                        // The value is passed as text; a null Value or Description is sent as NULL.
                        vrlValue.Value = vrpParameter.Value ?? DBNull.Value;
                        // The cast to object lets ?? combine a string with DBNull.Value, since the
                        // two operands have no common type otherwise.
                        vrlDescription.Value = (object)vrpParameter.Description ?? DBNull.Value;
                        vrlPrId.Value = vrpParameter.PrId;
                        // @uz_id and @uzname carry the update user set from Cl_ProgramProperties
                        // at the top of the method.
                        vrlUserId.Value = vrpParameter.UserIdUpdate;
                        vrlUserName.Value = vrpParameter.UserNameUpdate;
                        // Nothing is read back, so DataUpdate on the entity is not refreshed by
                        // this call.
                        vrlCommand.ExecuteNonQuery();

                    }
                    catch
                    {
                        // Rethrows with the original stack trace, and the finally still closes the
                        // connection.
                        throw;
                    }
                    finally
                    {
                        // The connection is closed on success and on failure, and the using block
                        // then disposes it.
                        vrlConnection.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Same rules as the connection-string overload, but it runs on the caller's connection,
        /// which must be open, and never closes it.
        /// </summary>
        public static void UpdateParameter(SqlConnection vrpConnection, ClE_Parameter vrpParameter)
        {
            if (vrpParameter.UserIdInsert == null)
            {
                vrpParameter.UserIdInsert = Cl_ProgramProperties.vrsUserId;
                vrpParameter.UserNameInsert = Cl_ProgramProperties.vrsUserName;
            }

            vrpParameter.UserIdUpdate = Cl_ProgramProperties.vrsUserId;
            vrpParameter.UserNameUpdate = Cl_ProgramProperties.vrsUserName;

            if (vrpParameter.Id == 0)
            {
                // The insert runs on the same caller connection, which stays open afterwards.
                InsertParameter(vrpConnection, vrpParameter);
            }
            else
            {
                SqlCommand vrlCommand = new SqlCommand("sp_prm_ParameterUpdate");
                vrlCommand.CommandType = CommandType.StoredProcedure;

                SqlParameter vrlId = new SqlParameter("@pa_id", SqlDbType.Int);
                vrlId.Direction = ParameterDirection.Input;

                SqlParameter vrlName = new SqlParameter("@pa_name", SqlDbType.VarChar);
                vrlName.Direction = ParameterDirection.Input;

                SqlParameter vrlValue = new SqlParameter("@pa_value", SqlDbType.Text);
                vrlValue.Direction = ParameterDirection.Input;

                SqlParameter vrlDescription = new SqlParameter("@pa_description", SqlDbType.VarChar);
                vrlDescription.Direction = ParameterDirection.Input;

                SqlParameter vrlPrId = new SqlParameter("@pa_prid", SqlDbType.Int);
                vrlPrId.Direction = ParameterDirection.Input;

                SqlParameter vrlUserId = new SqlParameter("@uz_id", SqlDbType.Int);
                vrlUserId.Direction = ParameterDirection.Input;

                SqlParameter vrlUserName = new SqlParameter("@uzname", SqlDbType.VarChar);
                vrlUserName.Direction = ParameterDirection.Input;

                vrlCommand.Parameters.Add(vrlId);
                vrlCommand.Parameters.Add(vrlName);
                vrlCommand.Parameters.Add(vrlValue);
                vrlCommand.Parameters.Add(vrlDescription);
                vrlCommand.Parameters.Add(vrlPrId);
                vrlCommand.Parameters.Add(vrlUserId);
                vrlCommand.Parameters.Add(vrlUserName);

                // vrpConnection must already be open, because ExecuteNonQuery does not open it.
                vrlCommand.Connection = vrpConnection;
                vrlId.Value = vrpParameter.Id;
                vrlName.Value = vrpParameter.Name;
                vrlValue.Value = vrpParameter.Value ?? DBNull.Value;
                vrlDescription.Value = (object)vrpParameter.Description ?? DBNull.Value;
                vrlPrId.Value = vrpParameter.PrId;
                vrlUserId.Value = vrpParameter.UserIdUpdate;
                vrlUserName.Value = vrpParameter.UserNameUpdate;
                // No result is read back, and the connection is left open for the caller's next
                // command.
                vrlCommand.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Called only from UpdateParameter when Id is 0. It runs sp_prm_ParameterInsert with one
        /// output key and six inputs on a connection it opens and closes itself.
        /// </summary>
        private static void InsertParameter(string vrpConnectionString, ClE_Parameter vrpParameter)
        {
            SqlCommand vrlCommand = new SqlCommand("sp_prm_ParameterInsert");
            vrlCommand.CommandType = CommandType.StoredProcedure;

            SqlParameter vrlId = new SqlParameter("@pa_id", SqlDbType.Int);
            // The output direction lets the procedure return the new key, which is read after the
            // command finishes.
            vrlId.Direction = ParameterDirection.Output;

            SqlParameter vrlName = new SqlParameter("@pa_name", SqlDbType.VarChar);
            vrlName.Direction = ParameterDirection.Input;

            SqlParameter vrlValue = new SqlParameter("@pa_value", SqlDbType.Text);
            vrlValue.Direction = ParameterDirection.Input;

            SqlParameter vrlDescription = new SqlParameter("@pa_description", SqlDbType.VarChar);
            vrlDescription.Direction = ParameterDirection.Input;

            SqlParameter vrlPrId = new SqlParameter("@pa_prid", SqlDbType.Int);
            vrlPrId.Direction = ParameterDirection.Input;

            SqlParameter vrlUserId = new SqlParameter("@uz_id", SqlDbType.Int);
            vrlUserId.Direction = ParameterDirection.Input;

            SqlParameter vrlUserName = new SqlParameter("@uzname", SqlDbType.VarChar);
            vrlUserName.Direction = ParameterDirection.Input;

            vrlCommand.Parameters.Add(vrlId);
            vrlCommand.Parameters.Add(vrlName);
            vrlCommand.Parameters.Add(vrlValue);
            vrlCommand.Parameters.Add(vrlDescription);
            vrlCommand.Parameters.Add(vrlPrId);
            vrlCommand.Parameters.Add(vrlUserId);
            vrlCommand.Parameters.Add(vrlUserName);

            using (SqlConnection vrlConnection = new SqlConnection(vrpConnectionString))
            {
                try
                {
                    vrlCommand.Connection = vrlConnection;
                    vrlConnection.Open();
                    // The parameter is output-only, so the Id assigned here is not sent to the
                    // procedure.
                    vrlId.Value = vrpParameter.Id;
                    vrlName.Value = vrpParameter.Name;
                    vrlValue.Value = vrpParameter.Value ?? DBNull.Value;
                    vrlDescription.Value = (object)vrpParameter.Description ?? DBNull.Value;
                    vrlPrId.Value = vrpParameter.PrId;
                    // Sends the insert user, which UpdateParameter filled from
                    // Cl_ProgramProperties if it was null.
                    vrlUserId.Value = vrpParameter.UserIdInsert;
                    vrlUserName.Value = vrpParameter.UserNameInsert;
                    // Output parameter values are available only after the command has completed,
                    // so the key is read after this call.
                    vrlCommand.ExecuteNonQuery();

                    // Copies the new key into the caller's entity, so the same object can be
                    // passed to UpdateParameter next.
                    vrpParameter.Id = Convert.ToInt32(vrlId.Value);
                }
                catch
                {
                    throw;
                }
                finally
                {
                    // Closed on success and on failure; the using block then disposes it.
                    vrlConnection.Close();
                }
            }
        }

        /// <summary>
        /// Runs on the caller's open connection and leaves it open. The new key is written back to
        /// vrpParameter.Id in the same way.
        /// </summary>
        private static void InsertParameter(SqlConnection vrpConnection, ClE_Parameter vrpParameter)
        {
            SqlCommand vrlCommand = new SqlCommand("sp_prm_ParameterInsert");
            vrlCommand.CommandType = CommandType.StoredProcedure;

            SqlParameter vrlId = new SqlParameter("@pa_id", SqlDbType.Int);
            vrlId.Direction = ParameterDirection.Output;

            SqlParameter vrlName = new SqlParameter("@pa_name", SqlDbType.VarChar);
            vrlName.Direction = ParameterDirection.Input;

            SqlParameter vrlValue = new SqlParameter("@pa_value", SqlDbType.Text);
            vrlValue.Direction = ParameterDirection.Input;

            SqlParameter vrlDescription = new SqlParameter("@pa_description", SqlDbType.VarChar);
            vrlDescription.Direction = ParameterDirection.Input;

            SqlParameter vrlPrId = new SqlParameter("@pa_prid", SqlDbType.Int);
            vrlPrId.Direction = ParameterDirection.Input;

            SqlParameter vrlUserId = new SqlParameter("@uz_id", SqlDbType.Int);
            vrlUserId.Direction = ParameterDirection.Input;

            SqlParameter vrlUserName = new SqlParameter("@uzname", SqlDbType.VarChar);
            vrlUserName.Direction = ParameterDirection.Input;

            vrlCommand.Parameters.Add(vrlId);
            vrlCommand.Parameters.Add(vrlName);
            vrlCommand.Parameters.Add(vrlValue);
            vrlCommand.Parameters.Add(vrlDescription);
            vrlCommand.Parameters.Add(vrlPrId);
            vrlCommand.Parameters.Add(vrlUserId);
            vrlCommand.Parameters.Add(vrlUserName);

            // Open is not called, so the caller's connection must already be open.
            vrlCommand.Connection = vrpConnection;

            try
            {
                // As in the other overload, @pa_id is output-only, so this Id is not sent to the
                // procedure.
                vrlId.Value = vrpParameter.Id;
                vrlName.Value = vrpParameter.Name;
                vrlValue.Value = vrpParameter.Value ?? DBNull.Value;
                vrlDescription.Value = (object)vrpParameter.Description ?? DBNull.Value;
                vrlPrId.Value = vrpParameter.PrId;
                vrlUserId.Value = vrpParameter.UserIdInsert;
                vrlUserName.Value = vrpParameter.UserNameInsert;
                vrlCommand.ExecuteNonQuery();

                // If the procedure leaves @pa_id unset, its value is DBNull and Convert.ToInt32
                // throws here.
                vrpParameter.Id = Convert.ToInt32(vrlId.Value);
            }
            catch
            {
                // Rethrows unchanged, and the caller's connection stays open in either case.
                throw;
            }
        }
        #endregion
    } 
}
