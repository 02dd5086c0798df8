/*
 * Reads and writes program parameters through SQL Server stored procedures. The overloads without
 * a connection open a Cl_Connection in a using block and pass its SqlConnection to the matching
 * overload, so each such call has its own connection, disposed afterwards. The SqlConnection
 * overloads leave opening and closing to the caller. Loading runs sp_par_ParameterLoad and maps
 * each returned row to a ClE_Parameter. Saving picks an insert or update procedure by whether Id
 * is zero, and writes the generated id and timestamps back onto the same object.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace elmeTia.Utilities.Parameter.Business
{
    using elmeTia.Utilities.Parameter.Entity;
    public class ClM_Parameter
    {
        /// <summary>
        /// LoadParameters returns a list that has already been read in full, so the results stay
        /// usable after the connection is disposed.
        /// </summary>
        public IEnumerable<ClE_Parameter> LoadParameters(Int32 vrpParameterId, Int32 vrpPrId, String vrpName)
        {
            using (Cl_Connection vrlConnection = new Cl_Connection())
            {
                return LoadParameters(vrlConnection.GetConnection(), vrpParameterId, vrpPrId, vrpName);
            }
        }

        /// <summary>
        /// Same per-call connection pattern; returns null when no row matches.
        /// </summary>
        public ClE_Parameter LoadParameter(Int32 vrpParameterId, Int32 vrpPrId, String vrpName)
        {
            using (Cl_Connection vrlConnection = new Cl_Connection())
            {
                return LoadParameter(vrlConnection.GetConnection(), vrpParameterId, vrpPrId, vrpName);
            }
        }

        /// <summary>
        /// Saves on a fresh connection and changes the passed object in place: Id, dates and user
        /// fields.
        /// </summary>
        public void UpdateParameter(ClE_Parameter vrpParameter)
        {
            using (Cl_Connection vrlConnection = new Cl_Connection())
            {
                UpdateParameter(vrlConnection.GetConnection(), vrpParameter);
            }
        }

        public ClE_Parameter LoadParameter(SqlConnection vrpConnection, Int32 vrpParameterId, Int32 vrpProgramId, String vrpName)
        {
            // SingleOrDefault gives null for zero rows and throws InvalidOperationException when
            // the procedure returns two or more.
            return LoadParameters(vrpConnection, vrpParameterId, vrpProgramId, vrpName).SingleOrDefault();
        }

        public IEnumerable<ClE_Parameter> LoadParameters(SqlConnection vrpConnection, Int32 vrpParameterId, Int32 vrpPrId, String vrpName)
        {
            // Rows are collected into a list rather than yielded, so the reader is finished before
            // the caller enumerates.
            List<ClE_Parameter> vrlParameters = new List<ClE_Parameter>();

            // Runs on the caller's connection, which must already be open for ExecuteReader to
            // succeed.
            SqlCommand vrlLoadCMD = new SqlCommand("sp_par_ParameterLoad");
            vrlLoadCMD.CommandType = CommandType.StoredProcedure;
            SqlParameter vrlIdParameter = new SqlParameter("@pa_id", SqlDbType.Int);
            vrlIdParameter.Direction = ParameterDirection.Input;
            SqlParameter vrlPrIdParameter = new SqlParameter("@pa_prid", SqlDbType.Int);
            vrlPrIdParameter.Direction = ParameterDirection.Input;
            // All three filters are always sent; which rows a value such as id 0 selects is
            // decided inside the stored procedure.
            SqlParameter vrlNameParameter = new SqlParameter("@pa_name", SqlDbType.VarChar);
            vrlNameParameter.Direction = ParameterDirection.Input;

            vrlLoadCMD.Parameters.Add(vrlIdParameter);
            vrlLoadCMD.Parameters.Add(vrlPrIdParameter);
            vrlLoadCMD.Parameters.Add(vrlNameParameter);

            vrlLoadCMD.Connection = vrpConnection;
            vrlIdParameter.Value = vrpParameterId;
            vrlPrIdParameter.Value = vrpPrId;
            vrlNameParameter.Value = vrpName;
            using(SqlDataReader vrlReader = vrlLoadCMD.ExecuteReader())
            {
                while (vrlReader.Read())
                {
                    var vrlParameter = new ClE_Parameter();

                    // Each column is copied only when it is not DBNull, so a NULL leaves the
                    // property at the value a new ClE_Parameter starts with.
                    if (vrlReader["pa_id"] != DBNull.Value)
                        vrlParameter.Id = Convert.ToInt32(vrlReader["pa_id"]);
                    if (vrlReader["pa_name"] != DBNull.Value)
                        vrlParameter.Name = Convert.ToString(vrlReader["pa_name"]);
                    if (vrlReader["pa_defaultvalue"] != DBNull.Value)
                        vrlParameter.DefaultValue = Convert.ToString(vrlReader["pa_defaultvalue"]);
                    if (vrlReader["pa_desc"] != DBNull.Value)
                        vrlParameter.Description = Convert.ToString(vrlReader["pa_desc"]);
                    if (vrlReader["pa_prid"] != DBNull.Value)
                        vrlParameter.ProgramId = Convert.ToInt32(vrlReader["pa_prid"]);
                    // Type, level and value type are kept as bytes; a stored value such as 300
                    // makes Convert.ToByte throw OverflowException.
                    if (vrlReader["pa_type"] != DBNull.Value)
                        vrlParameter.Type = Convert.ToByte(vrlReader["pa_type"]);
                    if (vrlReader["pa_level"] != DBNull.Value)
                        vrlParameter.Level = Convert.ToByte(vrlReader["pa_level"]);
                    if (vrlReader["pa_valuetype"] != DBNull.Value)
                        vrlParameter.ValueType = Convert.ToByte(vrlReader["pa_valuetype"]);
                    if (vrlReader["pa_validationrule"] != DBNull.Value)
                        vrlParameter.ValidationRule = Convert.ToString(vrlReader["pa_validationrule"]);
                    if (vrlReader["pa_us_idins"] != DBNull.Value)
                        vrlParameter.UserIdInsert = Convert.ToInt32(vrlReader["pa_us_idins"]);
                    if (vrlReader["pa_usnameins"] != DBNull.Value)
                        vrlParameter.UserNameInsert = Convert.ToString(vrlReader["pa_usnameins"]);
                    if (vrlReader["pa_dateins"] != DBNull.Value)
                        vrlParameter.DateInsert = Convert.ToDateTime(vrlReader["pa_dateins"]);
                    if (vrlReader["pa_us_idupd"] != DBNull.Value)
                        vrlParameter.UserIdUpdate = Convert.ToInt32(vrlReader["pa_us_idupd"]);
                    if (vrlReader["pa_usnameupd"] != DBNull.Value)
                        vrlParameter.UserNameUpdate = Convert.ToString(vrlReader["pa_usnameupd"]);
                    if (vrlReader["pa_dateupd"] != DBNull.Value)
                        vrlParameter.DateUpdate = Convert.ToDateTime(vrlReader["pa_dateupd"]);

                    vrlParameters.Add(vrlParameter);
                }
                vrlReader.Close();
            }
            return vrlParameters;
        }

        /// <summary>
        /// Fills the audit fields, then runs sp_par_ParameterSave when Id is 0 and
        /// sp_par_ParameterUpdate otherwise. Both get the same eight inputs and differ only in the
        /// id and audit parameters added afterwards.
        /// </summary>
        public void UpdateParameter(SqlConnection vrpConnection, ClE_Parameter vrpParameter)
        {
            // The insert user is set only when none is recorded yet, as on a new parameter with
            // UserIdInsert 0; an existing insert user is kept.
            if (vrpParameter.UserIdInsert == 0)
            {
                vrpParameter.UserIdInsert = Cl_ProgramProperties.vrsUserId;
                vrpParameter.UserNameInsert = Cl_ProgramProperties.vrsUserName;
            }
            // The update user is always replaced by the current user, before the procedure is
            // chosen.
            vrpParameter.UserIdUpdate = Cl_ProgramProperties.vrsUserId;
            vrpParameter.UserNameUpdate = Cl_ProgramProperties.vrsUserName;
            SqlCommand vrlSaveCMD = null;
            if (vrpParameter.Id == 0) vrlSaveCMD = new SqlCommand("sp_par_ParameterSave");
            else vrlSaveCMD = new SqlCommand("sp_par_ParameterUpdate");

            vrlSaveCMD.CommandType = CommandType.StoredProcedure;
            SqlParameter vrlNameParameter = new SqlParameter("@pa_name", SqlDbType.VarChar);
            vrlNameParameter.Direction = ParameterDirection.Input;
            SqlParameter vrlDefaultValueParameter = new SqlParameter("@pa_defaultvalue", SqlDbType.VarChar);
            vrlDefaultValueParameter.Direction = ParameterDirection.Input;
            SqlParameter vrlDescParameter = new SqlParameter("@pa_desc", SqlDbType.VarChar);
            vrlDescParameter.Direction = ParameterDirection.Input;
            SqlParameter vrlPrIDParameter = new SqlParameter("@pa_prid", SqlDbType.Int);
            vrlPrIDParameter.Direction = ParameterDirection.Input;
            SqlParameter vrlTypeParameter = new SqlParameter("@pa_type", SqlDbType.TinyInt);
            vrlTypeParameter.Direction = ParameterDirection.Input;
            SqlParameter vrlLevelParameter = new SqlParameter("@pa_level", SqlDbType.TinyInt);
            vrlLevelParameter.Direction = ParameterDirection.Input;
            SqlParameter vrlValueTypeParameter = new SqlParameter("@pa_valuetype", SqlDbType.TinyInt);
            vrlValueTypeParameter.Direction = ParameterDirection.Input;
            SqlParameter vrlValidationRuleParameter = new SqlParameter("@pa_validationrule", SqlDbType.VarChar);
            vrlValidationRuleParameter.Direction = ParameterDirection.Input;

            vrlSaveCMD.Parameters.Add(vrlNameParameter);
            vrlSaveCMD.Parameters.Add(vrlDefaultValueParameter);
            vrlSaveCMD.Parameters.Add(vrlDescParameter);
            vrlSaveCMD.Parameters.Add(vrlPrIDParameter);
            vrlSaveCMD.Parameters.Add(vrlTypeParameter);
            vrlSaveCMD.Parameters.Add(vrlLevelParameter);
            vrlSaveCMD.Parameters.Add(vrlValueTypeParameter);
            vrlSaveCMD.Parameters.Add(vrlValidationRuleParameter);
            vrlSaveCMD.Connection = vrpConnection;
            vrlNameParameter.Value = vrpParameter.Name;
            // A null DefaultValue or ValidationRule is sent as DBNull and stored as NULL, whereas
            // a null Description is sent as an empty string.
            if (vrpParameter.DefaultValue == null)
                vrlDefaultValueParameter.Value = DBNull.Value;
            else
                vrlDefaultValueParameter.Value = vrpParameter.DefaultValue;
            vrlDescParameter.Value = vrpParameter.Description ?? String.Empty;
            vrlPrIDParameter.Value = vrpParameter.ProgramId;
            vrlTypeParameter.Value = vrpParameter.Type;
            vrlLevelParameter.Value = vrpParameter.Level;
            // ValueType is nullable; its value is sent only when present, otherwise DBNull.
            if (vrpParameter.ValueType != null)
                vrlValueTypeParameter.Value = vrpParameter.ValueType.Value;
            else
                vrlValueTypeParameter.Value = DBNull.Value;
            if (vrpParameter.ValidationRule == null)
                vrlValidationRuleParameter.Value = DBNull.Value;
            else
                vrlValidationRuleParameter.Value = vrpParameter.ValidationRule;

            // Insert branch: adds the insert-user inputs and copies the new ID and DateInsert from
            // the first returned row back onto the object. Saving the same object again therefore
            // takes the update branch.
            if (vrpParameter.Id == 0)
            {
                SqlParameter vrlUserIdInsertParameter = new SqlParameter("@pa_us_idins", SqlDbType.Int);
                vrlUserIdInsertParameter.Direction = ParameterDirection.Input;
                SqlParameter vrlUserNameInsertParameter = new SqlParameter("@pa_usnameins", SqlDbType.VarChar);
                vrlUserNameInsertParameter.Direction = ParameterDirection.Input;

                vrlSaveCMD.Parameters.Add(vrlUserIdInsertParameter);
                vrlSaveCMD.Parameters.Add(vrlUserNameInsertParameter);
                vrlUserIdInsertParameter.Value = vrpParameter.UserIdInsert;
                vrlUserNameInsertParameter.Value = vrpParameter.UserNameInsert;

                using (SqlDataReader vrlReader = vrlSaveCMD.ExecuteReader())
                {
                    vrlReader.Read();
                    vrpParameter.Id = Convert.ToInt32(vrlReader["ID"]);
                    vrpParameter.DateInsert = Convert.ToDateTime(vrlReader["DateInsert"]);
                }
            }
            else
            {
                // Update branch: identifies the row by Id, sends the update user and reads
                // DateUpdate from the procedure's first returned row.
                SqlParameter vrlIdParameter = new SqlParameter("@pa_id", SqlDbType.Int);
                vrlIdParameter.Direction = ParameterDirection.Input;
                SqlParameter vrlUserIdUpdateParameter = new SqlParameter("@pa_us_idupd", SqlDbType.Int);
                vrlUserIdUpdateParameter.Direction = ParameterDirection.Input;
                SqlParameter vrlUserNameUpdateParameter = new SqlParameter("@pa_usnameupd", SqlDbType.VarChar);
                vrlUserNameUpdateParameter.Direction = ParameterDirection.Input;

                vrlSaveCMD.Parameters.Add(vrlIdParameter);
                vrlSaveCMD.Parameters.Add(vrlUserIdUpdateParameter);
                vrlSaveCMD.Parameters.Add(vrlUserNameUpdateParameter);
                vrlIdParameter.Value = vrpParameter.Id;
                vrlUserIdUpdateParameter.Value = vrpParameter.UserIdUpdate;
                vrlUserNameUpdateParameter.Value = vrpParameter.UserNameUpdate;

                using (SqlDataReader vrlReader = vrlSaveCMD.ExecuteReader())
                {
                    vrlReader.Read();
                    vrpParameter.DateUpdate = Convert.ToDateTime(vrlReader["DateUpdate"]);
                }
            }
        }
    }
}
