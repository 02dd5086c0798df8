/*
 * Reads and writes view-control records through the sp_vwi_ControlLoad and sp_vwi_ControlSave
 * stored procedures. ViewControlLoad opens and closes its own connection from the string given to
 * the constructor and maps each result row to a new ClE_ViewControl. ViewControlSave runs on the
 * connection of a transaction the caller has already begun and leaves commit or rollback to that
 * caller. It writes the id returned by the procedure back into the entity, so a newly inserted
 * record knows its id after the call.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using elmeTia.Controls.ViewControl.Entity;

namespace elmeTia.Controls.ViewControl.Manager
{
    public class ClM_Control
    {
        /// <summary>
        /// Only ViewControlLoad uses this connection string; the save runs on the transaction's
        /// connection instead.
        /// </summary>
        private readonly string vrcConnectionString;

        public ClM_Control(string vrpConnectionString)
        {
            vrcConnectionString = vrpConnectionString;
        }

        /// <summary>
        /// Returns every row the procedure yields, in that order, as a new list, which is empty
        /// when nothing matches. The six arguments are passed unchanged as filters, and the
        /// procedure decides how each one narrows the result.
        /// </summary>
        public IEnumerable<ClE_ViewControl> ViewControlLoad(int vrpViewControlId, int vrpModuleId, string vrpParentName, 
            string vrpGridControlName, string vrpName, int vrpProgramId)
        {
            var _List = new List<ClE_ViewControl>();

            ClE_ViewControl _Fill = null;

            var _Cmd = new SqlCommand("sp_vwi_ControlLoad");
            _Cmd.CommandType = CommandType.StoredProcedure;

            var _LnkVc_Id = new SqlParameter("@vc_id", SqlDbType.Int);
            _LnkVc_Id.Direction = ParameterDirection.Input;

            var _LnkMdId = new SqlParameter("@vc_md_id", SqlDbType.Int);
            _LnkMdId.Direction = ParameterDirection.Input;

            var _LnkParentName = new SqlParameter("@vc_parentname", SqlDbType.VarChar);
            _LnkParentName.Direction = ParameterDirection.Input;

            var _LnkGridControlName = new SqlParameter("@vc_gridcontrolname", SqlDbType.VarChar);
            _LnkGridControlName.Direction = ParameterDirection.Input;

            var _LnkName = new SqlParameter("@vc_name", SqlDbType.VarChar);
            _LnkName.Direction = ParameterDirection.Input;

            var _LnkPrId = new SqlParameter("@vc_prid", SqlDbType.Int);
            _LnkPrId.Direction = ParameterDirection.Input;
 

            _Cmd.Parameters.Add(_LnkVc_Id);
            _Cmd.Parameters.Add(_LnkMdId);
            _Cmd.Parameters.Add(_LnkParentName);
            _Cmd.Parameters.Add(_LnkGridControlName);
            _Cmd.Parameters.Add(_LnkName);
            _Cmd.Parameters.Add(_LnkPrId);

            // The using block closes the connection even when opening, executing or mapping
            // throws; the exception then propagates and no list is returned.
            using (var _Connection = new SqlConnection(vrcConnectionString))
            {
                _Cmd.Connection = _Connection;
                
                _LnkVc_Id.Value = vrpViewControlId;
                _LnkMdId.Value = vrpModuleId;
                // A null string is assigned as is, not as DBNull.Value; a parameter whose Value is
                // null is sent without a value, so the procedure's own default for it applies.
                _LnkParentName.Value = vrpParentName;
                _LnkGridControlName.Value = vrpGridControlName;
                _LnkName.Value = vrpName;
                _LnkPrId.Value = vrpProgramId;

                _Connection.Open();

                using (SqlDataReader _Reader = _Cmd.ExecuteReader())
                {
                    while (_Reader.Read())
                    {
                        _Fill = new ClE_ViewControl();

                        // Each column is copied only when it is not DBNull, so a null column
                        // leaves that property as the new entity was constructed.
                        if (_Reader["vc_id"] != System.DBNull.Value)
                            _Fill.Id = System.Convert.ToInt32(_Reader["vc_id"]);

                        if (_Reader["vc_md_id"] != System.DBNull.Value)
                            _Fill.ModuleId = System.Convert.ToInt32(_Reader["vc_md_id"]);

                        if (_Reader["vc_parentname"] != System.DBNull.Value)
                            _Fill.ParentControlName = System.Convert.ToString(_Reader["vc_parentname"]);

                        if (_Reader["vc_gridcontrolname"] != System.DBNull.Value)
                            _Fill.GridControlName = System.Convert.ToString(_Reader["vc_gridcontrolname"]);

                        if (_Reader["vc_name"] != System.DBNull.Value)
                            _Fill.Name = System.Convert.ToString(_Reader["vc_name"]);

                        if (_Reader["vc_prid"] != System.DBNull.Value)
                            _Fill.ProgramId = System.Convert.ToInt32(_Reader["vc_prid"]);

                        _List.Add(_Fill);
                    }

                    _Reader.Close();
                }
            }

            return _List;
        }

        public void ViewControlSave(ClE_ViewControl vrpViewControl, SqlTransaction vrpTransaction)
        {
            var _Cmd = new SqlCommand("sp_vwi_ControlSave");
            _Cmd.CommandType = CommandType.StoredProcedure;

            var _LnkVc_Id = new SqlParameter("@vc_id", SqlDbType.Int);
            _LnkVc_Id.Direction = ParameterDirection.InputOutput;

            var _LnkMdId = new SqlParameter("@vc_md_id", SqlDbType.Int);
            _LnkMdId.Direction = ParameterDirection.Input;

            var _LnkParentName = new SqlParameter("@vc_parentname", SqlDbType.VarChar);
            _LnkParentName.Direction = ParameterDirection.Input;

            var _LnkGridControlName = new SqlParameter("@vc_gridcontrolname", SqlDbType.VarChar);
            _LnkGridControlName.Direction = ParameterDirection.Input;

            var _LnkName = new SqlParameter("@vc_name", SqlDbType.VarChar);
            _LnkName.Direction = ParameterDirection.Input;

            var _LnkPrId = new SqlParameter("@vc_prid", SqlDbType.Int);
            _LnkPrId.Direction = ParameterDirection.Input;

            var _LnkEdit = new SqlParameter("@edit", SqlDbType.Bit);
            _LnkEdit.Direction = ParameterDirection.Input;


            _Cmd.Parameters.Add(_LnkVc_Id);
            _Cmd.Parameters.Add(_LnkMdId);
            _Cmd.Parameters.Add(_LnkParentName);
            _Cmd.Parameters.Add(_LnkGridControlName);
            _Cmd.Parameters.Add(_LnkName);
            _Cmd.Parameters.Add(_LnkPrId);
            _Cmd.Parameters.Add(_LnkEdit);
            // The command joins the caller's transaction and its connection, which must already be
            // open; this method neither opens, commits, rolls back nor closes anything.
            _Cmd.Connection = vrpTransaction.Connection;
            _Cmd.Transaction = vrpTransaction;

            _LnkVc_Id.Value = vrpViewControl.Id;
            _LnkMdId.Value = vrpViewControl.ModuleId;
            _LnkParentName.Value = vrpViewControl.ParentControlName;
            _LnkGridControlName.Value = vrpViewControl.GridControlName;
            _LnkName.Value = vrpViewControl.Name;
            _LnkPrId.Value = vrpViewControl.ProgramId;
            _LnkEdit.Value = (vrpViewControl.Id > 0);
            
            _Cmd.ExecuteNonQuery();

            // Runs only after ExecuteNonQuery succeeds, so if the call throws the entity keeps its
            // old id; a DBNull output would make Convert.ToInt32 throw InvalidCastException.
            vrpViewControl.Id = System.Convert.ToInt32(_LnkVc_Id.Value);
        }

    }
}
