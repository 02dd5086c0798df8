using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using elmeTia.Controls.ViewControl.Entity;
using elmeTia.Utilities;

namespace elmeTia.Controls.ViewControl.Manager
{
    /// <summary>
    /// Data access for saved module views, run through the sp_vwi_ModuleViewSave and
    /// sp_vwi_ModuleViewLoad stored procedures.
    /// </summary>
    public class ClM_ModuleView
    {
        private readonly string vrcConnectionString;

        /// <summary>
        /// Constructor.
        /// Loads conection string from Cl_Connection class
        /// <seealso cref="Utilities.Cl_Connection"/>
        /// </summary>
        public ClM_ModuleView()
        {
            // An empty connection string tells the save and load methods to fall back to the
            // settings held in Cl_Connection.
            vrcConnectionString = string.Empty;
        }

        /// <summary>
        /// Constructor.
        /// Loads conection string from parameter
        /// </summary>
        /// <param name="vrpConnectionString">Connection string</param>
        public ClM_ModuleView(string vrpConnectionString)
        {
            // A non-empty string here takes precedence over Cl_Connection in every call.
            vrcConnectionString = vrpConnectionString;
        }

        /// <summary>
        /// Saves ModuleView to database with connection dependent on the configuration file
        /// <seealso cref="elmeTia.Utilities.Cl_Connection"/>
        /// </summary>
        /// <param name="vrpModuleView">Saved object</param>
        public void ModuleViewSave(ClE_ModuleView vrpModuleView)
        {
            // The fallback test is a plain equality with string.Empty, so only an empty string
            // selects Cl_Connection; a null one is passed on to SqlConnection as it stands.
            if (vrcConnectionString == string.Empty)
            {
                // For the ConnectionString connection type a new connection is opened from the shared
                // connection string; any other type reuses the shared Cl_Connection.Connection
                // object.
                if (Cl_Connection.ConnectionType == E_ConnectionType.ConnectionString)
                    ModuleViewSave(Cl_Connection.ConnectionString, vrpModuleView);
                else
                    ModuleViewSave(Cl_Connection.Connection, vrpModuleView);
            }
            else
            {
                ModuleViewSave(vrcConnectionString, vrpModuleView);
            }
        }

        /// <summary>
        /// Saves ModuleView to database
        /// </summary>
        /// <param name="vrpConnectionString">Connection string</param>
        /// <param name="vrpModuleView">Saved object</param>
        public void ModuleViewSave(string vrpConnectionString, ClE_ModuleView vrpModuleView)
        {
            // The connection is opened and disposed within this call, so the save does not run
            // inside any caller's transaction.
            using (var _Connection = new SqlConnection(vrpConnectionString))
            {
                _Connection.Open();
                ModuleViewSave(_Connection, vrpModuleView);
            }
        }

        /// <summary>
        /// Saves ModuleView to database with opened database connection
        /// </summary>
        /// <param name="vrpConnection">Opened connection to Sql Server Db</param>
        /// <param name="vrpModuleView">Saved object</param>
        public void ModuleViewSave(SqlConnection vrpConnection, ClE_ModuleView vrpModuleView)
        {
            // The command is given no transaction, so it runs on the connection alone; the
            // connection passed in must already be open.
            var _Cmd = new SqlCommand("sp_vwi_ModuleViewSave")
                       {
                           CommandType = CommandType.StoredProcedure
                       };

            // The save procedure receives the id and sends back the id of an inserted row, which is
            // copied back into the entity after the call.
            var _LnkMv_Id = new SqlParameter("@mv_id", SqlDbType.Int)
                                {
                                    Direction = ParameterDirection.InputOutput
                                };

            var _LnkMdId = new SqlParameter("@mv_md_id", SqlDbType.Int)
                                {
                                    Direction = ParameterDirection.Input
                                };

            var _LnkParentName = new SqlParameter("@mv_parentname", SqlDbType.VarChar)
                                     {
                                         Direction = ParameterDirection.Input
                                     };

            var _LnkGridControlName = new SqlParameter("@mv_gridcontrolname", SqlDbType.VarChar)
                                          {
                                              Direction = ParameterDirection.Input
                                          };

            var _LnkName = new SqlParameter("@mv_name", SqlDbType.VarChar)
                               {
                                   Direction = ParameterDirection.Input
                               };

            var _LnkDefaultData = new SqlParameter("@mv_defaultdata", SqlDbType.VarBinary)
                                      {
                                          Direction = ParameterDirection.Input
                                      };

            var _LnkUserId = new SqlParameter("@mv_userid", SqlDbType.Int)
                                 {
                                     Direction = ParameterDirection.Input
                                 };

            // The edit flag is derived from the id, not set by the caller: Id 0 means insert and
            // any other value means update, so an Id of 5 sends 1 and an Id of 0 sends 0.
            var _LnkEdit = new SqlParameter("@edit", SqlDbType.Bit)
                               {
                                   Direction = ParameterDirection.Input
                               };

            _Cmd.Parameters.Add(_LnkMv_Id);
            _Cmd.Parameters.Add(_LnkMdId);
            _Cmd.Parameters.Add(_LnkParentName);
            _Cmd.Parameters.Add(_LnkGridControlName);
            _Cmd.Parameters.Add(_LnkName);
            _Cmd.Parameters.Add(_LnkDefaultData);
            _Cmd.Parameters.Add(_LnkUserId);
            _Cmd.Parameters.Add(_LnkEdit);
            _Cmd.Connection = vrpConnection;
 
            // A null ParentName, GridControlName or Name is placed on the parameter without
            // conversion to DBNull.
            _LnkMv_Id.Value = vrpModuleView.Id;
            _LnkMdId.Value = vrpModuleView.ModuleId;
            _LnkParentName.Value = vrpModuleView.ParentName;
            _LnkGridControlName.Value = vrpModuleView.GridControlName;
            _LnkName.Value = vrpModuleView.Name;
            _LnkDefaultData.Value = vrpModuleView.DefaultData;
            _LnkUserId.Value = vrpModuleView.UserId;
            _LnkEdit.Value = vrpModuleView.Id != 0;

            _Cmd.ExecuteNonQuery();

            // The entity's Id is overwritten with the value held by @mv_id after the procedure has
            // run.
            vrpModuleView.Id = System.Convert.ToInt32(_LnkMv_Id.Value);
 
        }

        /// <summary>
        /// Loads ModuleView from database 
        /// with connection dependent on the configuration file and filter
        /// <seealso cref="elmeTia.Utilities.Cl_Connection"/>
        /// </summary>
        /// <param name="vrpId">Loaded objects Id - pass value greater than 0 to load only one object</param>
        /// <param name="vrpModuleId">Module assigned to objects Id - pass -1 to load all objects</param>
        /// <param name="vrpParentName">ParentName - pass null to load all objects</param>
        /// <param name="vrpGridControlName">GridControlName - pass null to load all objects</param>
        /// <param name="vrpName">Object Name, pass null to load all objects</param>
        /// <returns></returns>
        public List<ClE_ModuleView> ModuleViewLoad(int vrpId, int vrpModuleId, string vrpParentName, string vrpGridControlName, string vrpName)
        {
            // Uses the same connection fallback rules as ModuleViewSave.
            if (vrcConnectionString == string.Empty)
            {
                if (Cl_Connection.ConnectionType == E_ConnectionType.ConnectionString)
                    return ModuleViewLoad(Cl_Connection.ConnectionString, vrpId, vrpModuleId, vrpParentName, vrpGridControlName, vrpName);
                // When the connection type is not ConnectionString, the shared connection is used and stays
                // open afterwards.
                return ModuleViewLoad(Cl_Connection.Connection, vrpId, vrpModuleId, vrpParentName, vrpGridControlName, vrpName);
            }
            return ModuleViewLoad(vrcConnectionString, vrpId, vrpModuleId, vrpParentName, vrpGridControlName, vrpName);
        }

        /// <summary>
        /// Loads ModuleView from database
        /// </summary>
        /// <param name="vrpConnectionString">Database connection string</param>
        /// <param name="vrpId">Loaded objects Id - pass value greater than 0 to load only one object</param>
        /// <param name="vrpModuleId">Module assigned to objects Id - pass -1 to load all objects</param>
        /// <param name="vrpParentName">ParentName - pass null to load all objects</param>
        /// <param name="vrpGridControlName">GridControlName - pass null to load all objects</param>
        /// <param name="vrpName">Object Name, pass null to load all objects</param>
        /// <returns></returns>
        public List<ClE_ModuleView> ModuleViewLoad(string vrpConnectionString, int vrpId, int vrpModuleId, string vrpParentName, string vrpGridControlName, string vrpName)
        {
            // The returned list is filled completely before the connection is disposed, so it
            // stays usable after this method returns.
            using (var _Connection = new SqlConnection(vrpConnectionString))
            {
                _Connection.Open();
                return ModuleViewLoad(_Connection, vrpId, vrpModuleId, vrpParentName, vrpGridControlName, vrpName);
            }
        }

        /// <summary>
        /// Loads ModuleView from database with already opened connection
        /// </summary>
        /// <param name="vrpConnection">Opened connection to Sql Server Db</param>
        /// <param name="vrpId">Loaded objects Id - pass value greater than 0 to load only one object</param>
        /// <param name="vrpModuleId">Module assigned to objects Id - pass -1 to load all objects</param>
        /// <param name="vrpParentName">ParentName - pass null to load all objects</param>
        /// <param name="vrpGridControlName">GridControlName - pass null to load all objects</param>
        /// <param name="vrpName">Object Name, pass null to load all objects</param>
        public List<ClE_ModuleView> ModuleViewLoad(SqlConnection vrpConnection, int vrpId, int vrpModuleId, string vrpParentName, string vrpGridControlName, string vrpName)
        {
            // The filter conventions come from the parameter docs: an id above 0 selects one row,
            // a module id of -1 matches any module, and null names match any name. The stored
            // procedure applies them.
            var _List = new List<ClE_ModuleView>();

            ClE_ModuleView _Fill = null;

            var _Cmd = new SqlCommand("sp_vwi_ModuleViewLoad");
            _Cmd.CommandType = CommandType.StoredProcedure;

            var _LnkMv_Id = new SqlParameter("@mv_id", SqlDbType.Int);
            _LnkMv_Id.Direction = ParameterDirection.Input;

            var _LnkMdId = new SqlParameter("@mv_md_id", SqlDbType.Int);
            _LnkMdId.Direction = ParameterDirection.Input;

            var _LnkParentName = new SqlParameter("@mv_parentname", SqlDbType.VarChar);
            _LnkParentName.Direction = ParameterDirection.Input;

            var _LnkGridControlName = new SqlParameter("@mv_gridcontrolname", SqlDbType.VarChar);
            _LnkGridControlName.Direction = ParameterDirection.Input;

            var _LnkName = new SqlParameter("@mv_name", SqlDbType.VarChar);
            _LnkName.Direction = ParameterDirection.Input;

            _Cmd.Parameters.Add(_LnkMv_Id);
            _Cmd.Parameters.Add(_LnkMdId);
            _Cmd.Parameters.Add(_LnkParentName);
            _Cmd.Parameters.Add(_LnkGridControlName);
            _Cmd.Parameters.Add(_LnkName);

            _Cmd.Connection = vrpConnection;

            _LnkMv_Id.Value = vrpId;
            _LnkMdId.Value = vrpModuleId;
            _LnkParentName.Value = vrpParentName;
            _LnkGridControlName.Value = vrpGridControlName;
            _LnkName.Value = vrpName;

            using (SqlDataReader _Reader = _Cmd.ExecuteReader())
            {
                while (_Reader.Read())
                {
                    // A new entity is created for each row. Properties whose columns hold DBNull
                    // keep their defaults, for example an Id of 0 and null strings.
                    _Fill = new ClE_ModuleView();

                    if (_Reader["mv_id"] != System.DBNull.Value)
                        _Fill.Id = System.Convert.ToInt32(_Reader["mv_id"]);

                    if (_Reader["mv_md_id"] != System.DBNull.Value)
                        _Fill.ModuleId = System.Convert.ToInt32(_Reader["mv_md_id"]);

                    if (_Reader["mv_parentname"] != System.DBNull.Value)
                        _Fill.ParentName = System.Convert.ToString(_Reader["mv_parentname"]);

                    if (_Reader["mv_gridcontrolname"] != System.DBNull.Value)
                        _Fill.GridControlName = System.Convert.ToString(_Reader["mv_gridcontrolname"]);

                    if (_Reader["mv_name"] != System.DBNull.Value)
                        _Fill.Name = System.Convert.ToString(_Reader["mv_name"]);

                    // The layout blob is stored by reference as the byte array returned by the
                    // reader.
                    if (_Reader["mv_defaultdata"] != System.DBNull.Value)
                        _Fill.DefaultData = (byte[])_Reader["mv_defaultdata"];

                    if (_Reader["mv_userid"] != System.DBNull.Value)
                        _Fill.UserId = System.Convert.ToInt32(_Reader["mv_userid"]);

                    _List.Add(_Fill);
                }

                _Reader.Close();
            }

            return _List;
        }

    }
}
