/*
 * Loads and saves records that tie a view control, a view and a user together, through
 * sp_vwi_ViewUserLoad and sp_vwi_ViewUserSave. Loading opens a connection per call from the
 * constructor's string. Saving runs in the caller's transaction and copies the id returned by the
 * procedure back into the entity.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using elmeTia.Controls.ViewControl.Entity;

namespace elmeTia.Controls.ViewControl.Manager
{
    public class ClM_ViewUser
    {
        private readonly string vrcConnectionString;

        public ClM_ViewUser(string vrpConnectionString)
        {
            vrcConnectionString = vrpConnectionString;
        }

        /// <summary>
        /// Returns the matching rows as new ClE_ViewUser objects in the order the procedure yields
        /// them, or an empty list when none match. All four ids are sent as filters whose meaning
        /// the procedure decides.
        /// </summary>
        public IEnumerable<ClE_ViewUser> SelectedViewLoad(int vrpSelectedViewId, int vrpViewControlId, int vrpViewId, int vrpUserId)
        {
            var _List = new List<ClE_ViewUser>();

            ClE_ViewUser _Fill = null;

            var _Cmd = new SqlCommand("sp_vwi_ViewUserLoad");
            _Cmd.CommandType = CommandType.StoredProcedure;

            var _LnkVu_Id = new SqlParameter("@vu_id", SqlDbType.Int);
            _LnkVu_Id.Direction = ParameterDirection.Input;

            var _LnkVu_vc_Id = new SqlParameter("@vu_vc_id", SqlDbType.Int);
            _LnkVu_vc_Id.Direction = ParameterDirection.Input;

            var _LnkVu_vw_Id = new SqlParameter("@vu_vw_id", SqlDbType.Int);
            _LnkVu_vc_Id.Direction = ParameterDirection.Input;

            var _LnkVu_UserId = new SqlParameter("@vu_userid", SqlDbType.Int);
            _LnkVu_vc_Id.Direction = ParameterDirection.Input;


            _Cmd.Parameters.Add(_LnkVu_Id);
            _Cmd.Parameters.Add(_LnkVu_vc_Id);
            _Cmd.Parameters.Add(_LnkVu_vw_Id);
            _Cmd.Parameters.Add(_LnkVu_UserId);

            // The connection is opened only after all values are set, and the using block closes
            // it even if reading throws.
            using (var _Connection = new SqlConnection(vrcConnectionString))
            {
                _Cmd.Connection = _Connection;

                _LnkVu_Id.Value = vrpSelectedViewId;
                _LnkVu_vc_Id.Value = vrpViewControlId;
                _LnkVu_vw_Id.Value = vrpViewId;
                _LnkVu_UserId.Value = vrpUserId;

                _Connection.Open();

                using (SqlDataReader _Reader = _Cmd.ExecuteReader())
                {
                    while (_Reader.Read())
                    {
                        _Fill = new ClE_ViewUser();

                        // DBNull columns are skipped, so those properties keep the values the new
                        // entity started with.
                        if (_Reader["vu_id"] != System.DBNull.Value)
                            _Fill.Id = System.Convert.ToInt32(_Reader["vu_id"]);

                        if (_Reader["vu_vc_id"] != System.DBNull.Value)
                            _Fill.ViewControlId = System.Convert.ToInt32(_Reader["vu_vc_id"]);

                        if (_Reader["vu_vw_id"] != System.DBNull.Value)
                            _Fill.ViewId = System.Convert.ToInt32(_Reader["vu_vw_id"]);

                        if (_Reader["vu_userid"] != System.DBNull.Value)
                            _Fill.UserId = System.Convert.ToInt32(_Reader["vu_userid"]);

                        _List.Add(_Fill);
                    }

                    _Reader.Close();
                }
            }

            return _List;
        }

        public void SelectedViewSave(ClE_ViewUser vrpSelectView, SqlTransaction vrpTransaction)
        {
            var _Cmd = new SqlCommand("sp_vwi_ViewUserSave");
            _Cmd.CommandType = CommandType.StoredProcedure;

            var _LnkVu_Id = new SqlParameter("@vu_id", SqlDbType.Int);
            _LnkVu_Id.Direction = ParameterDirection.InputOutput;

            var _LnkVu_vc_Id = new SqlParameter("@vu_vc_id", SqlDbType.Int);
            _LnkVu_vc_Id.Direction = ParameterDirection.Input;

            var _LnkVu_vw_Id = new SqlParameter("@vu_vw_id", SqlDbType.VarChar);
            _LnkVu_vw_Id.Direction = ParameterDirection.Input;

            var _LnkVu_UserId = new SqlParameter("@vu_userid", SqlDbType.VarChar);
            _LnkVu_UserId.Direction = ParameterDirection.Input;

            var _LnkEdit = new SqlParameter("@edit", SqlDbType.Bit);
            _LnkEdit.Direction = ParameterDirection.Input;

            _Cmd.Parameters.Add(_LnkVu_Id);
            _Cmd.Parameters.Add(_LnkVu_vc_Id);
            _Cmd.Parameters.Add(_LnkVu_vw_Id);
            _Cmd.Parameters.Add(_LnkVu_UserId);
            _Cmd.Parameters.Add(_LnkEdit);

            // Joins the caller's open transaction; commit, rollback and closing the connection
            // stay with the caller.
            _Cmd.Connection = vrpTransaction.Connection;
            _Cmd.Transaction = vrpTransaction;
 
            _LnkVu_Id.Value = vrpSelectView.Id;
            _LnkVu_vc_Id.Value = vrpSelectView.ViewControlId;
            _LnkVu_vw_Id.Value = vrpSelectView.ViewId;
            _LnkVu_UserId.Value = vrpSelectView.UserId;
            _LnkEdit.Value = (vrpSelectView.Id > 0);
            
            _Cmd.ExecuteNonQuery();

            // Reached only when ExecuteNonQuery succeeds; a DBNull in the output would make
            // Convert.ToInt32 throw InvalidCastException.
            vrpSelectView.Id = System.Convert.ToInt32(_LnkVu_Id.Value);
        }
    }
}
