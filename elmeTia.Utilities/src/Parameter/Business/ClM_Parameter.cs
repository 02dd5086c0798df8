using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace elmeTia.Utilities.Parameter.Business
{
    using elmeTia.Utilities.Parameter.Entity;
    /// <summary>
    /// Reads and writes program parameters through stored procedures. The overloads without a
    /// connection open and dispose one per call.
    /// </summary>
    public class ClM_Parameter
    {
        public IEnumerable<ClE_Parameter> LoadParameters(Int32 vrpParameterId, Int32 vrpPrId, String vrpName)
        {
            using (Cl_Connection vrcConnection = new Cl_Connection())
            {
                // The overload called here returns a list that is already filled, so the results
                // stay usable after the connection is disposed.
                return LoadParameters(vrcConnection.GetConnection(), vrpParameterId, vrpPrId, vrpName);
            }
        }

        public ClE_Parameter LoadParameter(Int32 vrpParameterId, Int32 vrpPrId, String vrpName)
        {
            using (Cl_Connection vrcConnection = new Cl_Connection())
            {
                // Null when no row matches. Throws when more than one row matches, because of
                // SingleOrDefault.
                return LoadParameter(vrcConnection.GetConnection(), vrpParameterId, vrpPrId, vrpName);
            }
        }

        public void UpdateParameter(ClE_Parameter vrpParameter)
        {
            using (Cl_Connection vrcConnection = new Cl_Connection())
            {
                UpdateParameter(vrcConnection.GetConnection(), vrpParameter);
            }
        }

        public ClE_Parameter LoadParameter(SqlConnection vrpConnection, Int32 vrpParameterId, Int32 vrpProgramId, String vrpName)
        {
            // SingleOrDefault turns a duplicate row into an exception rather than silently picking
            // one.
            return LoadParameters(vrpConnection, vrpParameterId, vrpProgramId, vrpName).SingleOrDefault();
        }

        public IEnumerable<ClE_Parameter> LoadParameters(SqlConnection vrpConnection, Int32 vrpParameterId, Int32 vrpPrId, String vrpName)
        {
            List<ClE_Parameter> vrcParameters = new List<ClE_Parameter>();

            // The command is not disposed here; only the reader is closed.
            SqlCommand vrcLoadCMD = new SqlCommand("sp_par_ParameterLoad");
            vrcLoadCMD.CommandType = CommandType.StoredProcedure;
            SqlParameter vrpIdParameter = new SqlParameter("@pa_id", SqlDbType.Int);
            vrpIdParameter.Direction = ParameterDirection.Input;
            SqlParameter vrpPrIdParameter = new SqlParameter("@pa_prid", SqlDbType.Int);
            vrpPrIdParameter.Direction = ParameterDirection.Input;
            SqlParameter vrpNameParameter = new SqlParameter("@pa_name", SqlDbType.VarChar);
            vrpNameParameter.Direction = ParameterDirection.Input;

            vrcLoadCMD.Parameters.Add(vrpIdParameter);
            vrcLoadCMD.Parameters.Add(vrpPrIdParameter);
            vrcLoadCMD.Parameters.Add(vrpNameParameter);

            vrcLoadCMD.Connection = vrpConnection;
            vrpIdParameter.Value = vrpParameterId;
            vrpPrIdParameter.Value = vrpPrId;
            vrpNameParameter.Value = vrpName;
            // The rows are copied into a list before returning, so the caller does not depend on
            // the reader or connection staying open.
            using(SqlDataReader vrcReader = vrcLoadCMD.ExecuteReader())
            {
                while (vrcReader.Read())
                {
                    var vrpParameter = new ClE_Parameter();

                    // A column that is DBNull leaves the property at the default of a new
                    // ClE_Parameter.
                    if (vrcReader["pa_id"] != DBNull.Value)
                        vrpParameter.Id = Convert.ToInt32(vrcReader["pa_id"]);
                    if (vrcReader["pa_name"] != DBNull.Value)
                        vrpParameter.Name = Convert.ToString(vrcReader["pa_name"]);
                    if (vrcReader["pa_defaultvalue"] != DBNull.Value)
                        vrpParameter.DefaultValue = Convert.ToString(vrcReader["pa_defaultvalue"]);
                    if (vrcReader["pa_desc"] != DBNull.Value)
                        vrpParameter.Description = Convert.ToString(vrcReader["pa_desc"]);
                    if (vrcReader["pa_prid"] != DBNull.Value)
                        vrpParameter.ProgramId = Convert.ToInt32(vrcReader["pa_prid"]);
                    if (vrcReader["pa_type"] != DBNull.Value)
                        vrpParameter.Type = Convert.ToByte(vrcReader["pa_type"]);
                    if (vrcReader["pa_level"] != DBNull.Value)
                        vrpParameter.Level = Convert.ToByte(vrcReader["pa_level"]);
                    if (vrcReader["pa_valuetype"] != DBNull.Value)
                        vrpParameter.ValueType = Convert.ToByte(vrcReader["pa_valuetype"]);
                    if (vrcReader["pa_validationrule"] != DBNull.Value)
                        vrpParameter.ValidationRule = Convert.ToString(vrcReader["pa_validationrule"]);
                    if (vrcReader["pa_us_idins"] != DBNull.Value)
                        vrpParameter.UserIdInsert = Convert.ToInt32(vrcReader["pa_us_idins"]);
                    if (vrcReader["pa_usnameins"] != DBNull.Value)
                        vrpParameter.UserNameInsert = Convert.ToString(vrcReader["pa_usnameins"]);
                    if (vrcReader["pa_dateins"] != DBNull.Value)
                        vrpParameter.DateInsert = Convert.ToDateTime(vrcReader["pa_dateins"]);
                    if (vrcReader["pa_us_idupd"] != DBNull.Value)
                        vrpParameter.UserIdUpdate = Convert.ToInt32(vrcReader["pa_us_idupd"]);
                    if (vrcReader["pa_usnameupd"] != DBNull.Value)
                        vrpParameter.UserNameUpdate = Convert.ToString(vrcReader["pa_usnameupd"]);
                    if (vrcReader["pa_dateupd"] != DBNull.Value)
                        vrpParameter.DateUpdate = Convert.ToDateTime(vrcReader["pa_dateupd"]);

                    vrcParameters.Add(vrpParameter);
                }
                vrcReader.Close();
            }
            return vrcParameters;
        }

        public void UpdateParameter(SqlConnection vrpConnection, ClE_Parameter vrpParameter)
        {
            // The insert author is filled in only when none is set yet, so an existing author
            // survives updates.
            if (vrpParameter.UserIdInsert == 0)
            {
                vrpParameter.UserIdInsert = Cl_ProgramProperties.vrsUserId;
                vrpParameter.UserNameInsert = Cl_ProgramProperties.vrsUserName;
            }
            // The update author is always overwritten with the current user, whatever the caller
            // set beforehand.
            vrpParameter.UserIdUpdate = Cl_ProgramProperties.vrsUserId;
            vrpParameter.UserNameUpdate = Cl_ProgramProperties.vrsUserName;
            SqlCommand vrcSaveCMD = null;
            // Id 0 means the row is new and takes the save procedure. Any other Id updates the
            // existing row.
            if (vrpParameter.Id == 0) vrcSaveCMD = new SqlCommand("sp_par_ParameterSave");
            else vrcSaveCMD = new SqlCommand("sp_par_ParameterUpdate");

            vrcSaveCMD.CommandType = CommandType.StoredProcedure;
            SqlParameter vrpNameParameter = new SqlParameter("@pa_name", SqlDbType.VarChar);
            vrpNameParameter.Direction = ParameterDirection.Input;
            SqlParameter vrpDefaultValueParameter = new SqlParameter("@pa_defaultvalue", SqlDbType.VarChar);
            vrpDefaultValueParameter.Direction = ParameterDirection.Input;
            SqlParameter vrpDescParameter = new SqlParameter("@pa_desc", SqlDbType.VarChar);
            vrpDescParameter.Direction = ParameterDirection.Input;
            SqlParameter vrpPrIDParameter = new SqlParameter("@pa_prid", SqlDbType.Int);
            vrpPrIDParameter.Direction = ParameterDirection.Input;
            SqlParameter vrpTypeParameter = new SqlParameter("@pa_type", SqlDbType.TinyInt);
            vrpTypeParameter.Direction = ParameterDirection.Input;
            SqlParameter vrpLevelParameter = new SqlParameter("@pa_level", SqlDbType.TinyInt);
            vrpLevelParameter.Direction = ParameterDirection.Input;
            SqlParameter vrpValueTypeParameter = new SqlParameter("@pa_valuetype", SqlDbType.TinyInt);
            vrpValueTypeParameter.Direction = ParameterDirection.Input;
            SqlParameter vrpValidationRuleParameter = new SqlParameter("@pa_validationrule", SqlDbType.VarChar);
            vrpValidationRuleParameter.Direction = ParameterDirection.Input;

            vrcSaveCMD.Parameters.Add(vrpNameParameter);
            vrcSaveCMD.Parameters.Add(vrpDefaultValueParameter);
            vrcSaveCMD.Parameters.Add(vrpDescParameter);
            vrcSaveCMD.Parameters.Add(vrpPrIDParameter);
            vrcSaveCMD.Parameters.Add(vrpTypeParameter);
            vrcSaveCMD.Parameters.Add(vrpLevelParameter);
            vrcSaveCMD.Parameters.Add(vrpValueTypeParameter);
            vrcSaveCMD.Parameters.Add(vrpValidationRuleParameter);
            vrcSaveCMD.Connection = vrpConnection;
            vrpNameParameter.Value = vrpParameter.Name;
            // A null value is sent as SQL NULL rather than as an empty string.
            if (vrpParameter.DefaultValue == null)
                vrpDefaultValueParameter.Value = DBNull.Value;
            else
                vrpDefaultValueParameter.Value = vrpParameter.DefaultValue;
            // A null description is sent as an empty string, not as NULL.
            vrpDescParameter.Value = vrpParameter.Description ?? String.Empty;
            vrpPrIDParameter.Value = vrpParameter.ProgramId;
            vrpTypeParameter.Value = vrpParameter.Type;
            vrpLevelParameter.Value = vrpParameter.Level;
            // ValueType is nullable and is sent as SQL NULL when it has no value.
            if (vrpParameter.ValueType != null)
                vrpValueTypeParameter.Value = vrpParameter.ValueType.Value;
            else
                vrpValueTypeParameter.Value = DBNull.Value;
            if (vrpParameter.ValidationRule == null)
                vrpValidationRuleParameter.Value = DBNull.Value;
            else
                vrpValidationRuleParameter.Value = vrpParameter.ValidationRule;

            if (vrpParameter.Id == 0)
            {
                SqlParameter vrpUserIdInsertParameter = new SqlParameter("@pa_us_idins", SqlDbType.Int);
                vrpUserIdInsertParameter.Direction = ParameterDirection.Input;
                SqlParameter vrpUserNameInsertParameter = new SqlParameter("@pa_usnameins", SqlDbType.VarChar);
                vrpUserNameInsertParameter.Direction = ParameterDirection.Input;

                vrcSaveCMD.Parameters.Add(vrpUserIdInsertParameter);
                vrcSaveCMD.Parameters.Add(vrpUserNameInsertParameter);
                vrpUserIdInsertParameter.Value = vrpParameter.UserIdInsert;
                vrpUserNameInsertParameter.Value = vrpParameter.UserNameInsert;

                // The save procedure must return a row with ID and DateInsert. The new Id is
                // written back, so a later call on the same object updates instead of inserting
                // again.
                using (SqlDataReader vrcReader = vrcSaveCMD.ExecuteReader())
                {
                    vrcReader.Read();
                    vrpParameter.Id = Convert.ToInt32(vrcReader["ID"]);
                    vrpParameter.DateInsert = Convert.ToDateTime(vrcReader["DateInsert"]);
                }
            }
            else
            {
                SqlParameter vrpIdParameter = new SqlParameter("@pa_id", SqlDbType.Int);
                vrpIdParameter.Direction = ParameterDirection.Input;
                SqlParameter vrpUserIdUpdateParameter = new SqlParameter("@pa_us_idupd", SqlDbType.Int);
                vrpUserIdUpdateParameter.Direction = ParameterDirection.Input;
                SqlParameter vrpUserNameUpdateParameter = new SqlParameter("@pa_usnameupd", SqlDbType.VarChar);
                vrpUserNameUpdateParameter.Direction = ParameterDirection.Input;

                vrcSaveCMD.Parameters.Add(vrpIdParameter);
                vrcSaveCMD.Parameters.Add(vrpUserIdUpdateParameter);
                vrcSaveCMD.Parameters.Add(vrpUserNameUpdateParameter);
                vrpIdParameter.Value = vrpParameter.Id;
                vrpUserIdUpdateParameter.Value = vrpParameter.UserIdUpdate;
                vrpUserNameUpdateParameter.Value = vrpParameter.UserNameUpdate;

                using (SqlDataReader vrcReader = vrcSaveCMD.ExecuteReader())
                {
                    vrcReader.Read();
                    // The update procedure must return a row with DateUpdate. Read() is called
                    // without checking the result, so an empty result makes the column access
                    // throw.
                    vrpParameter.DateUpdate = Convert.ToDateTime(vrcReader["DateUpdate"]);
                }
            }
        }
    }
}
