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
        /// <param name="vrpWorkstationId">Workstation identifier</param>
        /// carrega o parametro
        /// <param name="vrpId">identificador do parametro</param>
        /// <param name="vrpParameterId">identificador do parametro do objeto</param>
        /// <param name="vrpUserId">identificador do usuario</param>
        /// <param name="vrpWorkstationId">identificador da estacao</param>
        public ClE_ParameterValue LoadParameter ( Int32 vrpId, Int32 vrpParameterId, Int32 vrpUserId, String vrpWorkstationId )
        {
            ClE_ParameterValue vrs = null;
            // The connection from Cl_Connection is used only inside this using block. The loaded
            // object is fully built before the block ends.
            using(Cl_Connection vrsDatabase = new Cl_Connection())
            {
                vrs =  this.LoadParameter(vrsDatabase.GetConnection(),vrpId, vrpParameterId, vrpUserId, vrpWorkstationId);
            }
            // A record whose Id is 0 counts as not found, so null is returned. The reader leaves
            // Id at 0 when pv_id comes back as DBNull, so such a row is handled the same as no row
            // at all.
            if (vrs!=null && vrs.Id == 0)
            {
                 return null;
            }
            return vrs;
        }

        /// <summary>
        /// Updates a parameter
        /// </summary>
        /// <param name="vrpParameter">Parameter</param>
        /// atualiza o parametro
        /// <param name="vrpParameter">Parametro</param>
        public void UpdateParameter(ClE_ParameterValue vrpParameter)
        {
            // This uses the same connection-mode split as LoadParameters. The shared connection
            // must already be open, and this method does not close it.
            if (Cl_Connection.ConnectionType == E_ConnectionType.ConnectionString)
            {
                using (SqlConnection vrsConnection = new SqlConnection(Cl_Connection.ConnectionString))
                {
                    vrsConnection.Open();
                    this.UpdateParameter(vrsConnection, vrpParameter);
                }

            }
            else
            {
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
        /// <param name="vrpWorkstationId">Workstation identifier</param>
        /// carrega o parametro
        /// <param name="vrpConnection">conexao de dados</param>
        /// <param name="vrpId">identificador do parametro</param>
        /// <param name="vrpParameterId">identificador do parametro do objeto</param>
        /// <param name="vrpUserId">identificador do usuario</param>
        /// <param name="vrpWorkstationId">identificador da estacao</param>
        public ClE_ParameterValue LoadParameter(SqlConnection vrpConnection, Int32 vrpId, Int32 vrpParameterId, Int32 vrpUserId, String vrpWorkstationId)
        {
            // SingleOrDefault returns null when the procedure returns no rows. It throws
            // InvalidOperationException when it returns more than one, so the id, parameter, user
            // and workstation arguments must narrow the result to at most one row.
            return LoadParameters(vrpConnection, vrpId, vrpParameterId, vrpUserId, vrpWorkstationId).SingleOrDefault();
        }

        /// <summary>
        /// Loads a parameter
        /// </summary>
        /// <param name="vrpId">Parameter identifier</param>
        /// <param name="vrpParameterId">Object parameter identifier</param>
        /// <param name="vrpUserId">User identifier</param>
        /// <param name="vrpWorkstationId">Workstation identifier</param>
        /// carrega o parametro
        /// <param name="vrpId">identificador do parametro</param>
        /// <param name="vrpParameterId">identificador do parametro do objeto</param>
        /// <param name="vrpUserId">identificador do usuario</param>
        /// <param name="vrpWorkstationId">identificador da estacao</param>
        public IEnumerable<ClE_ParameterValue> LoadParameters(Int32 vrpId, Int32 vrpParameterId, Int32 vrpUserId, String vrpWorkstationId)
        {
            // In ConnectionString mode each call opens its own connection and disposes it. In any
            // other mode the shared Cl_Connection.Connection is used as it is, so it must already
            // be open, and it is not closed here.
            if (Cl_Connection.ConnectionType == E_ConnectionType.ConnectionString)
            {
                using (SqlConnection vrsConnection = new SqlConnection(Cl_Connection.ConnectionString))
                {
                    vrsConnection.Open();
                    // Returning from inside the using block works because the list is read to the
                    // end before the connection is disposed. A lazily read sequence would fail
                    // once the connection is gone.
                    return this.LoadParameters(vrsConnection, vrpId, vrpParameterId, vrpUserId, vrpWorkstationId);
                    
                }

            }
            else
            {
                return this.LoadParameters(Cl_Connection.Connection,  vrpId, vrpParameterId, vrpUserId, vrpWorkstationId );
            }
            
        }
        /// <summary>
        /// Loads a parameter
        /// </summary>
        /// <param name="vrpConnection">Database connection</param>
        /// <param name="vrpId">Parameter identifier</param>
        /// <param name="vrpParameterId">Object parameter identifier</param>
        /// <param name="vrpUserId">User identifier</param>
        /// <param name="vrpWorkstationId">Workstation identifier</param>
        /// carrega o parametro
        /// <param name="vrpConnection">conexao de dados</param>
        /// <param name="vrpId">identificador do parametro</param>
        /// <param name="vrpParameterId">identificador do parametro do objeto</param>
        /// <param name="vrpUserId">identificador do usuario</param>
        /// <param name="vrpWorkstationId">identificador da estacao</param>
        public IEnumerable<ClE_ParameterValue> LoadParameters(SqlConnection vrpConnection,Int32 vrpId, Int32 vrpParameterId,Int32 vrpUserId, String vrpWorkstationId )
        {
            // All rows are copied into this list before returning, so the reader never outlives
            // the call.
            List<ClE_ParameterValue> vrsReturn = new List<ClE_ParameterValue>();
            SqlCommand vrsCommand = new SqlCommand("sp_par_ParameterValueLoad");
            // Parameters are bound by name for a stored procedure, so the order of the Add calls
            // does not matter.
            vrsCommand.CommandType = System.Data.CommandType.StoredProcedure;
            SqlParameter vrsParameterId = new SqlParameter("@pv_id", System.Data.SqlDbType.Int);
            vrsParameterId.Direction = System.Data.ParameterDirection.Input;
            SqlParameter vrsParameterParameterId = new SqlParameter("@pv_pa_id", System.Data.SqlDbType.Int);
            vrsParameterParameterId.Direction = System.Data.ParameterDirection.Input;
            SqlParameter vrsParameterUserId = new SqlParameter("@pv_userid", System.Data.SqlDbType.Int);
            vrsParameterUserId.Direction = System.Data.ParameterDirection.Input;
            SqlParameter vrsParameterWorkstation = new SqlParameter("@pv_workstation", System.Data.SqlDbType.VarChar);
            vrsParameterWorkstation.Direction = System.Data.ParameterDirection.Input;

            vrsCommand.Parameters.Add(vrsParameterId);
            vrsCommand.Parameters.Add(vrsParameterParameterId);
            vrsCommand.Parameters.Add(vrsParameterUserId);
            vrsCommand.Parameters.Add(vrsParameterWorkstation);

            vrsCommand.Connection = vrpConnection;

            vrsParameterId.Value = vrpId;
            vrsParameterParameterId.Value = vrpParameterId;
            vrsParameterUserId.Value = vrpUserId;
            vrsParameterWorkstation.Value = vrpWorkstationId;

            // Each row becomes a new ClE_ParameterValue. A DBNull column leaves that property at
            // its default, for example 0 for ids or null for strings.
            using (SqlDataReader vrsDataReader = vrsCommand.ExecuteReader())
            {
                while (vrsDataReader.Read())
                {
                    ClE_ParameterValue vrsValue = new ClE_ParameterValue();
                    if (vrsDataReader["pv_id"] != System.DBNull.Value)
                        vrsValue.Id = Convert.ToInt32(vrsDataReader["pv_id"]);

                    if (vrsDataReader["pv_pa_id"] != System.DBNull.Value)
                        vrsValue.ParameterId = Convert.ToInt32(vrsDataReader["pv_pa_id"]);

                    if (vrsDataReader["pv_value"] != System.DBNull.Value)
                        vrsValue.Value = Convert.ToString(vrsDataReader["pv_value"]);

                    if (vrsDataReader["pv_userid"] != System.DBNull.Value)
                        vrsValue.UserId = Convert.ToInt32(vrsDataReader["pv_userid"]);

                    if (vrsDataReader["pv_workstation"] != System.DBNull.Value)
                        vrsValue.Workstation = Convert.ToString(vrsDataReader["pv_workstation"]);

                    if (vrsDataReader["pv_us_idins"] != System.DBNull.Value)
                        vrsValue.UserIdInsert = Convert.ToInt32(vrsDataReader["pv_us_idins"]);

                    if (vrsDataReader["pv_usnameins"] != System.DBNull.Value)
                        vrsValue.UserNameInsert = Convert.ToString(vrsDataReader["pv_usnameins"]);

                    if (vrsDataReader["pv_dateins"] != System.DBNull.Value)
                        vrsValue.DateInsert = Convert.ToDateTime(vrsDataReader["pv_dateins"]);

                    if (vrsDataReader["pv_us_idupd"] != System.DBNull.Value)
                        vrsValue.UserIdUpdate =  Convert.ToInt32(vrsDataReader["pv_us_idupd"]);

                    if (vrsDataReader["pv_usnameupd"] != System.DBNull.Value)
                        vrsValue.UserNameUpdate = Convert.ToString(vrsDataReader["pv_usnameupd"]);

                    if (vrsDataReader["pv_dateupd"] != System.DBNull.Value)
                        vrsValue.DateUpdate =  Convert.ToDateTime(vrsDataReader["pv_dateupd"]);

                    vrsReturn.Add(vrsValue);

                }
                vrsDataReader.Close();
            }

            return vrsReturn;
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
            
            // The insert audit fields are filled from the current program user only when they are
            // still empty (UserIdInsert 0). A record that was loaded keeps its original creator.
            if (vrpParameter.UserIdInsert == 0)
            {
                vrpParameter.UserIdInsert = Cl_ProgramProperties.vrsUserId;
                vrpParameter.UserNameInsert = Cl_ProgramProperties.vrsUserName;
            }
            // The update audit fields are always overwritten with the current program user, even
            // for a new record.
            vrpParameter.UserIdUpdate = Cl_ProgramProperties.vrsUserId;
            vrpParameter.UserNameUpdate = Cl_ProgramProperties.vrsUserName;
            
            SqlCommand vrsSqlCommand = null;
            // Id 0 marks a record not yet stored, so sp_par_ParameterValueSave inserts it. Any
            // other Id goes to sp_par_ParameterValueUpdate for that row.
            if (vrpParameter.Id == 0)
            {
                vrsSqlCommand = new SqlCommand("sp_par_ParameterValueSave");
            }
            else
            {
                vrsSqlCommand = new SqlCommand("sp_par_ParameterValueUpdate");
            }
            vrsSqlCommand.CommandType = System.Data.CommandType.StoredProcedure;

            // These four parameters are sent to both procedures. The insert-only or update-only
            // ones are added further down.
            SqlParameter vrsParameterParameterId = new SqlParameter("@pv_pa_id", System.Data.SqlDbType.Int);
            vrsParameterParameterId.Direction = System.Data.ParameterDirection.Input;
            SqlParameter vrsParameterValue = new SqlParameter("@pv_value", System.Data.SqlDbType.VarChar);
            vrsParameterValue.Direction = System.Data.ParameterDirection.Input;
            SqlParameter vrsParameterUserId = new SqlParameter("@pv_userid", System.Data.SqlDbType.Int);
            vrsParameterUserId.Direction = System.Data.ParameterDirection.Input;
            SqlParameter vrsParameterWorkstation = new SqlParameter("@pv_workstation", System.Data.SqlDbType.VarChar);
            vrsParameterWorkstation.Direction = System.Data.ParameterDirection.Input;

            vrsSqlCommand.Parameters.Add(vrsParameterParameterId);
            vrsSqlCommand.Parameters.Add(vrsParameterValue);
            vrsSqlCommand.Parameters.Add(vrsParameterUserId);
            vrsSqlCommand.Parameters.Add(vrsParameterWorkstation);

            vrsSqlCommand.Connection = vrpConnection;
            vrsParameterParameterId.Value = vrpParameter.ParameterId;
            vrsParameterValue.Value = vrpParameter.Value;
            vrsParameterUserId.Value = vrpParameter.UserId;
            vrsParameterWorkstation.Value = vrpParameter.Workstation;

            // This branch must test the same condition as the procedure choice above. Otherwise
            // the parameters sent would not match the procedure being called.
            if (vrpParameter.Id == 0)
            {
                SqlParameter vrsParameterUserIdInsert = new SqlParameter("@pv_us_idins", System.Data.SqlDbType.Int);
                vrsParameterUserIdInsert.Direction = System.Data.ParameterDirection.Input;
                SqlParameter vrsParameterUserNameInsert = new SqlParameter("@pv_usnameins", System.Data.SqlDbType.VarChar);
                vrsParameterUserNameInsert.Direction = System.Data.ParameterDirection.Input;

                vrsSqlCommand.Parameters.Add(vrsParameterUserIdInsert);
                vrsSqlCommand.Parameters.Add(vrsParameterUserNameInsert);

                vrsParameterUserIdInsert.Value = vrpParameter.UserIdInsert;
                vrsParameterUserNameInsert.Value = vrpParameter.UserNameInsert;

                // The insert procedure is expected to return one row with the columns ID and
                // DateInsert. Both are written back into vrpParameter, so after the call the
                // caller's object carries its new Id, and a second call on it goes down the update
                // path.
                using (SqlDataReader vrsDataReader = vrsSqlCommand.ExecuteReader())
                {
                    // The result of Read is not checked. If no row comes back, reading the columns
                    // throws instead of leaving Id at 0.
                    vrsDataReader.Read();
                    vrpParameter.Id = Convert.ToInt32(vrsDataReader["ID"]);
                    vrpParameter.DateInsert = Convert.ToDateTime(vrsDataReader["DateInsert"]);
                }
            }
            else
            {
                SqlParameter vrsParameterId = new SqlParameter("@pv_id", System.Data.SqlDbType.Int);
                vrsParameterId.Direction = System.Data.ParameterDirection.Input;
                SqlParameter vrsParameterUserIdUpdate = new SqlParameter("@pv_us_idupd", System.Data.SqlDbType.Int);
                vrsParameterUserIdUpdate.Direction = System.Data.ParameterDirection.Input;
                SqlParameter vrsParameterUserNameUpdate = new SqlParameter("@pv_usnameupd", System.Data.SqlDbType.VarChar);
                vrsParameterUserNameUpdate.Direction = System.Data.ParameterDirection.Input;

                vrsSqlCommand.Parameters.Add(vrsParameterId);
                vrsSqlCommand.Parameters.Add(vrsParameterUserIdUpdate);
                vrsSqlCommand.Parameters.Add(vrsParameterUserNameUpdate);

                // Id identifies the row to change, while ParameterId, UserId and Workstation above
                // are sent as new values for that row.
                vrsParameterId.Value = vrpParameter.Id;
                vrsParameterUserIdUpdate.Value = vrpParameter.UserIdUpdate;
                vrsParameterUserNameUpdate.Value = vrpParameter.UserNameUpdate;

                // The update procedure is expected to return one row with a DateUpdate column.
                // That value is written back so the caller's object shows the new change time.
                using (SqlDataReader vrsDataReader = vrsSqlCommand.ExecuteReader())
                {
                    vrsDataReader.Read();
                    vrpParameter.DateUpdate = Convert.ToDateTime(vrsDataReader["DateUpdate"]);
                }

            }

        }
    }
}
