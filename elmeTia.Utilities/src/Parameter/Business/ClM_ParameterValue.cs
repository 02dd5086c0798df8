/*
 * Reads and writes parameter value rows on SQL Server through stored procedures. When
 * LoadParameters or UpdateParameter is called without a connection, it picks one from
 * Cl_Connection.ConnectionType: either a new SqlConnection that it opens and disposes, or the
 * shared Cl_Connection.Connection. The overloads that take a connection do the actual work.
 * LoadParameters maps every row of sp_par_ParameterValueLoad to a ClE_ParameterValue, and
 * LoadParameter narrows that list to a single item. UpdateParameter stamps audit fields from
 * Cl_ProgramProperties, inserts or updates depending on whether Id is zero, and writes the
 * returned identifier and timestamps back onto the same object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using elmeTia.Utilities.Parameter.Entity;
using System.Data.SqlClient;
using System.Windows.Forms;
using DevExpress.XtraPrinting;
using DevExpress.XtraEditors;

namespace elmeTia.Utilities.Parameter.Business
{
    /// <summary>
    /// DataAccess class for the Parameters
    /// </summary>
    /// classe DataAccess para os Parametros
    public class ClM_ParameterValue
    {
        /// <summary>
        /// Loads a parameter
        /// </summary>
        /// <param name="vrpId">Parameter identifier</param>
        /// <param name="vrpParameterId">Object parameter identifier</param>
        /// <param name="vrpUserId">User identifier</param>
        /// <param name="vrpWorkstation">Workstation identifier</param>
        /// carrega o parametro
        /// <param name="vrpId">identificador do parametro</param>
        /// <param name="vrpParameterId">identificador do parametro do objeto</param>
        /// <param name="vrpUserId">identificador do usuario</param>
        /// <param name="vrpWorkstation">identificador da estacao</param>
        public ClE_ParameterValue LoadParameter ( Int32 vrpId, Int32 vrpParameterId, Int32 vrpUserId, String vrpWorkstation )
        {
            // Declared outside the using block so the loaded value outlives the Cl_Connection that
            // is disposed when the block ends.
            ClE_ParameterValue vrlParameter = null;
            using(Cl_Connection vrlConnection = new Cl_Connection())
            {
                // The connection overload ends in SingleOrDefault, so more than one matching row
                // makes this call throw instead of returning.
                vrlParameter =  this.LoadParameter(vrlConnection.GetConnection(),vrpId, vrpParameterId, vrpUserId, vrpWorkstation);
            }
            // A row whose Id is zero is handled like a missing row, so callers get null in both
            // cases and only ever see a value with a non-zero Id.
            if (vrlParameter!=null && vrlParameter.Id == 0)
            {
                 return null;
            }
            return vrlParameter;
        }

        /// <summary>
        /// Updates a parameter
        /// </summary>
        /// <param name="vrpParameter">Parameter</param>
        /// atualiza o parametro
        /// <param name="vrpParameter">Parametro</param>
        public void UpdateParameter(ClE_ParameterValue vrpParameter)
        {
            // Connection-string mode uses a private connection for this call; any other mode
            // reuses the single shared connection.
            if (Cl_Connection.ConnectionType == E_ConnectionType.ConnectionString)
            {
                using (SqlConnection vrlConnection = new SqlConnection(Cl_Connection.ConnectionString))
                {
                    // The connection overload never opens its connection, so it has to be open
                    // before it is passed on.
                    vrlConnection.Open();
                    this.UpdateParameter(vrlConnection, vrpParameter);
                }

            }
            else
            {
                // The shared connection is neither opened nor disposed here, so it must already be
                // open for ExecuteReader to succeed, and it stays open afterwards.
                this.UpdateParameter(Cl_Connection.Connection, vrpParameter);
            }
        }

        /// <summary>
        /// Loads a parameter
        /// </summary>
        /// <param name="vrpConnection">Database connection</param>
        /// <param name="vrpId">Parameter identifier</param>
        /// <param name="vrpParameterId">Object parameter identifier</param>
        /// <param name="vrpUserId">User identifier</param>
        /// <param name="vrpWorkstation">Workstation identifier</param>
        /// carrega o parametro
        /// <param name="vrpConnection">conexao de dados</param>
        /// <param name="vrpId">identificador do parametro</param>
        /// <param name="vrpParameterId">identificador do parametro do objeto</param>
        /// <param name="vrpUserId">identificador do usuario</param>
        /// <param name="vrpWorkstation">identificador da estacao</param>
        public ClE_ParameterValue LoadParameter(SqlConnection vrpConnection, Int32 vrpId, Int32 vrpParameterId, Int32 vrpUserId, String vrpWorkstation)
        {
            // Returns null when no row matches and the item itself for exactly one row; two or
            // more rows make SingleOrDefault throw InvalidOperationException.
            return LoadParameters(vrpConnection, vrpId, vrpParameterId, vrpUserId, vrpWorkstation).SingleOrDefault();
        }

        /// <summary>
        /// Loads a parameter
        /// </summary>
        /// <param name="vrpId">Parameter identifier</param>
        /// <param name="vrpParameterId">Object parameter identifier</param>
        /// <param name="vrpUserId">User identifier</param>
        /// <param name="vrpWorkstation">Workstation identifier</param>
        /// carrega o parametro
        /// <param name="vrpId">identificador do parametro</param>
        /// <param name="vrpParameterId">identificador do parametro do objeto</param>
        /// <param name="vrpUserId">identificador do usuario</param>
        /// <param name="vrpWorkstation">identificador da estacao</param>
        public IEnumerable<ClE_ParameterValue> LoadParameters(Int32 vrpId, Int32 vrpParameterId, Int32 vrpUserId, String vrpWorkstation)
        {
            if (Cl_Connection.ConnectionType == E_ConnectionType.ConnectionString)
            {
                using (SqlConnection vrlConnection = new SqlConnection(Cl_Connection.ConnectionString))
                {
                    vrlConnection.Open();
                    // The result is a List that is fully filled before the using block disposes
                    // the connection, so callers can enumerate it after this returns.
                    return this.LoadParameters(vrlConnection, vrpId, vrpParameterId, vrpUserId, vrpWorkstation);
                    
                }

            }
            else
            {
                // The shared connection is passed on as is and must already be open.
                return this.LoadParameters(Cl_Connection.Connection,  vrpId, vrpParameterId, vrpUserId, vrpWorkstation );
            }
            
        }
        /// <summary>
        /// Loads a parameter
        /// </summary>
        /// <param name="vrpConnection">Database connection</param>
        /// <param name="vrpId">Parameter identifier</param>
        /// <param name="vrpParameterId">Object parameter identifier</param>
        /// <param name="vrpUserId">User identifier</param>
        /// <param name="vrpWorkstation">Workstation identifier</param>
        /// carrega o parametro
        /// <param name="vrpConnection">conexao de dados</param>
        /// <param name="vrpId">identificador do parametro</param>
        /// <param name="vrpParameterId">identificador do parametro do objeto</param>
        /// <param name="vrpUserId">identificador do usuario</param>
        /// <param name="vrpWorkstation">identificador da estacao</param>
        public IEnumerable<ClE_ParameterValue> LoadParameters(SqlConnection vrpConnection,Int32 vrpId, Int32 vrpParameterId,Int32 vrpUserId, String vrpWorkstation )
        {
            // Every row read is collected here, so a procedure that returns no rows gives an empty
            // list rather than null.
            List<ClE_ParameterValue> vrlValues = new List<ClE_ParameterValue>();
            // All four filters go to the procedure as typed input parameters, so the workstation
            // text is never concatenated into SQL.
            SqlCommand vrlCommand = new SqlCommand("sp_par_ParameterValueLoad");
            vrlCommand.CommandType = System.Data.CommandType.StoredProcedure;
            SqlParameter vrlParameterId = new SqlParameter("@pv_id", System.Data.SqlDbType.Int);
            vrlParameterId.Direction = System.Data.ParameterDirection.Input;
            SqlParameter vrlParameterParameterId = new SqlParameter("@pv_pa_id", System.Data.SqlDbType.Int);
            vrlParameterParameterId.Direction = System.Data.ParameterDirection.Input;
            SqlParameter vrlParameterUserId = new SqlParameter("@pv_userid", System.Data.SqlDbType.Int);
            vrlParameterUserId.Direction = System.Data.ParameterDirection.Input;
            SqlParameter vrlParameterWorkstation = new SqlParameter("@pv_workstation", System.Data.SqlDbType.VarChar);
            vrlParameterWorkstation.Direction = System.Data.ParameterDirection.Input;

            vrlCommand.Parameters.Add(vrlParameterId);
            vrlCommand.Parameters.Add(vrlParameterParameterId);
            vrlCommand.Parameters.Add(vrlParameterUserId);
            vrlCommand.Parameters.Add(vrlParameterWorkstation);

            vrlCommand.Connection = vrpConnection;

            // Values are set after the parameters are added. That order works because the
            // collection keeps references to these same SqlParameter objects.
            vrlParameterId.Value = vrpId;
            vrlParameterParameterId.Value = vrpParameterId;
            vrlParameterUserId.Value = vrpUserId;
            vrlParameterWorkstation.Value = vrpWorkstation;

            // The reader is disposed when the block ends, even if a conversion below throws
            // partway through the rows.
            using (SqlDataReader vrlDataReader = vrlCommand.ExecuteReader())
            {
                while (vrlDataReader.Read())
                {
                    ClE_ParameterValue vrlValue = new ClE_ParameterValue();
                    // Each column is checked against DBNull before converting, because Convert
                    // would throw on DBNull. A null column leaves that property at whatever a new
                    // ClE_ParameterValue starts with.
                    if (vrlDataReader["pv_id"] != System.DBNull.Value)
                        vrlValue.Id = Convert.ToInt32(vrlDataReader["pv_id"]);

                    if (vrlDataReader["pv_pa_id"] != System.DBNull.Value)
                        vrlValue.ParameterId = Convert.ToInt32(vrlDataReader["pv_pa_id"]);

                    if (vrlDataReader["pv_value"] != System.DBNull.Value)
                        vrlValue.Value = Convert.ToString(vrlDataReader["pv_value"]);

                    if (vrlDataReader["pv_userid"] != System.DBNull.Value)
                        vrlValue.UserId = Convert.ToInt32(vrlDataReader["pv_userid"]);

                    if (vrlDataReader["pv_workstation"] != System.DBNull.Value)
                        vrlValue.Workstation = Convert.ToString(vrlDataReader["pv_workstation"]);

                    // Insert and update audit columns are copied as well, so a loaded object can
                    // be passed back to UpdateParameter with its original inserter intact.
                    if (vrlDataReader["pv_us_idins"] != System.DBNull.Value)
                        vrlValue.UserIdInsert = Convert.ToInt32(vrlDataReader["pv_us_idins"]);

                    if (vrlDataReader["pv_usnameins"] != System.DBNull.Value)
                        vrlValue.UserNameInsert = Convert.ToString(vrlDataReader["pv_usnameins"]);

                    if (vrlDataReader["pv_dateins"] != System.DBNull.Value)
                        vrlValue.DateInsert = Convert.ToDateTime(vrlDataReader["pv_dateins"]);

                    if (vrlDataReader["pv_us_idupd"] != System.DBNull.Value)
                        vrlValue.UserIdUpdate =  Convert.ToInt32(vrlDataReader["pv_us_idupd"]);

                    if (vrlDataReader["pv_usnameupd"] != System.DBNull.Value)
                        vrlValue.UserNameUpdate = Convert.ToString(vrlDataReader["pv_usnameupd"]);

                    if (vrlDataReader["pv_dateupd"] != System.DBNull.Value)
                        vrlValue.DateUpdate =  Convert.ToDateTime(vrlDataReader["pv_dateupd"]);

                    // Each row gets its own new instance, so changing one returned item never
                    // affects another.
                    vrlValues.Add(vrlValue);

                }
                vrlDataReader.Close();
            }

            return vrlValues;
        }


        /// <summary>
        /// Função para atualizar os parâmetros
        /// </summary>
        /// <param name="vrpConnection">Database connection</param>
        /// <param name="vrpParameter">Parameter</param>
        /// função para atualizar os parâmetros
        /// <param name="vrpConnection">conexão com o banco de dados</param>
        /// <param name="vrpParameter">Parâmetro</param>
        public void UpdateParameter(SqlConnection vrpConnection, ClE_ParameterValue vrpParameter)
        {
            
            // A zero UserIdInsert marks an object whose inserter was never recorded. Only then is
            // the current program user stamped, so a loaded row with UserIdInsert 5 keeps 5 on
            // every later update.
            if (vrpParameter.UserIdInsert == 0)
            {
                vrpParameter.UserIdInsert = Cl_ProgramProperties.vrsUserId;
                vrpParameter.UserNameInsert = Cl_ProgramProperties.vrsUserName;
            }
            // The update stamp is always overwritten with the current user, even on the insert
            // path, which does not send these two fields.
            vrpParameter.UserIdUpdate = Cl_ProgramProperties.vrsUserId;
            vrpParameter.UserNameUpdate = Cl_ProgramProperties.vrsUserName;
            
            SqlCommand vrlSqlCommand = null;
            // Id zero selects the save procedure, and any other Id selects the update procedure.
            // The same test at the next branch decides which extra parameters are added and which
            // columns are read back.
            if (vrpParameter.Id == 0)
            {
                vrlSqlCommand = new SqlCommand("sp_par_ParameterValueSave");
            }
            else
            {
                vrlSqlCommand = new SqlCommand("sp_par_ParameterValueUpdate");
            }
            vrlSqlCommand.CommandType = System.Data.CommandType.StoredProcedure;

            // These four inputs are common to both procedures; the identifier and the audit
            // parameters are added per branch below.
            SqlParameter vrlParameterParameterId = new SqlParameter("@pv_pa_id", System.Data.SqlDbType.Int);
            vrlParameterParameterId.Direction = System.Data.ParameterDirection.Input;
            SqlParameter vrlParameterValue = new SqlParameter("@pv_value", System.Data.SqlDbType.VarChar);
            vrlParameterValue.Direction = System.Data.ParameterDirection.Input;
            SqlParameter vrlParameterUserId = new SqlParameter("@pv_userid", System.Data.SqlDbType.Int);
            vrlParameterUserId.Direction = System.Data.ParameterDirection.Input;
            SqlParameter vrlParameterWorkstation = new SqlParameter("@pv_workstation", System.Data.SqlDbType.VarChar);
            vrlParameterWorkstation.Direction = System.Data.ParameterDirection.Input;

            vrlSqlCommand.Parameters.Add(vrlParameterParameterId);
            vrlSqlCommand.Parameters.Add(vrlParameterValue);
            vrlSqlCommand.Parameters.Add(vrlParameterUserId);
            vrlSqlCommand.Parameters.Add(vrlParameterWorkstation);

            vrlSqlCommand.Connection = vrpConnection;
            vrlParameterParameterId.Value = vrpParameter.ParameterId;
            vrlParameterValue.Value = vrpParameter.Value;
            vrlParameterUserId.Value = vrpParameter.UserId;
            vrlParameterWorkstation.Value = vrpParameter.Workstation;

            // Insert branch: sends the inserting user, omits @pv_id, and expects the procedure to
            // return the new key.
            if (vrpParameter.Id == 0)
            {
                SqlParameter vrlParameterUserIdInsert = new SqlParameter("@pv_us_idins", System.Data.SqlDbType.Int);
                vrlParameterUserIdInsert.Direction = System.Data.ParameterDirection.Input;
                SqlParameter vrlParameterUserNameInsert = new SqlParameter("@pv_usnameins", System.Data.SqlDbType.VarChar);
                vrlParameterUserNameInsert.Direction = System.Data.ParameterDirection.Input;

                vrlSqlCommand.Parameters.Add(vrlParameterUserIdInsert);
                vrlSqlCommand.Parameters.Add(vrlParameterUserNameInsert);

                vrlParameterUserIdInsert.Value = vrpParameter.UserIdInsert;
                vrlParameterUserNameInsert.Value = vrpParameter.UserNameInsert;

                // The first returned row is expected to carry ID and DateInsert. Writing them onto
                // the same object means a second call with it takes the update branch instead of
                // inserting again.
                using (SqlDataReader vrlDataReader = vrlSqlCommand.ExecuteReader())
                {
                    vrlDataReader.Read();
                    vrpParameter.Id = Convert.ToInt32(vrlDataReader["ID"]);
                    vrpParameter.DateInsert = Convert.ToDateTime(vrlDataReader["DateInsert"]);
                }
            }
            else
            {
                // Update branch: the existing Id picks the row, and the update stamp from above is
                // sent with it.
                SqlParameter vrlParameterId = new SqlParameter("@pv_id", System.Data.SqlDbType.Int);
                vrlParameterId.Direction = System.Data.ParameterDirection.Input;
                SqlParameter vrlParameterUserIdUpdate = new SqlParameter("@pv_us_idupd", System.Data.SqlDbType.Int);
                vrlParameterUserIdUpdate.Direction = System.Data.ParameterDirection.Input;
                SqlParameter vrlParameterUserNameUpdate = new SqlParameter("@pv_usnameupd", System.Data.SqlDbType.VarChar);
                vrlParameterUserNameUpdate.Direction = System.Data.ParameterDirection.Input;

                vrlSqlCommand.Parameters.Add(vrlParameterId);
                vrlSqlCommand.Parameters.Add(vrlParameterUserIdUpdate);
                vrlSqlCommand.Parameters.Add(vrlParameterUserNameUpdate);

                vrlParameterId.Value = vrpParameter.Id;
                vrlParameterUserIdUpdate.Value = vrpParameter.UserIdUpdate;
                vrlParameterUserNameUpdate.Value = vrpParameter.UserNameUpdate;

                // Only DateUpdate is read back; Id and the insert fields on the object stay as
                // they were.
                using (SqlDataReader vrlDataReader = vrlSqlCommand.ExecuteReader())
                {
                    vrlDataReader.Read();
                    vrpParameter.DateUpdate = Convert.ToDateTime(vrlDataReader["DateUpdate"]);
                }

            }

        }
    }
}
