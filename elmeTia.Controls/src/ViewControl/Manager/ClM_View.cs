/*
 * Handles saved grid views through the sp_vwi_ViewLoad, sp_vwi_ViewSave and sp_vwi_ViewDelete
 * stored procedures. Loading and deleting each open a short-lived connection from the
 * constructor's string. Saving joins a transaction supplied by the caller and leaves commit or
 * rollback to it. ViewSave writes the id returned by the procedure back into the entity, while
 * ViewDelete sends only the entity id and leaves the entity untouched.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using elmeTia.Controls.ViewControl.Entity;
using elmeTia.Controls.ViewControl.Utilities;

namespace elmeTia.Controls.ViewControl.Manager
{
    public class ClM_View
    {
        /// <summary>
        /// Used by ViewLoad and ViewDelete only; ViewSave runs on the transaction's connection.
        /// </summary>
        private readonly string vrcConnectionString;

        public ClM_View(string vrpConnectionString)
        {
            vrcConnectionString = vrpConnectionString;
        }

        /// <summary>
        /// Returns all rows from sp_vwi_ViewLoad mapped to new ClE_View objects, or an empty list
        /// when none match. The four arguments are passed unchanged as filters, and the procedure
        /// sets their meaning.
        /// </summary>
        public IEnumerable<ClE_View> ViewLoad(int vrpViewId, int vrpViewControlId, int vrpUserId, E_ViewType vrpViewType)
        {
            var _List = new List<ClE_View>();

            ClE_View _Fill = null;

            var _Cmd = new SqlCommand("sp_vwi_ViewLoad");
            _Cmd.CommandType = CommandType.StoredProcedure;

            var _LnkVw_Id = new SqlParameter("@vw_id", SqlDbType.Int);
            _LnkVw_Id.Direction = ParameterDirection.Input;

            var _LnkVcId = new SqlParameter("@vw_vc_id", SqlDbType.Int);
            _LnkVcId.Direction = ParameterDirection.Input;

            var _LnkUserId = new SqlParameter("@vw_userid", SqlDbType.Int);
            _LnkUserId.Direction = ParameterDirection.Input;

            var _LnkType = new SqlParameter("@vw_type", SqlDbType.TinyInt);
            _LnkType.Direction = ParameterDirection.Input;

            _Cmd.Parameters.Add(_LnkVw_Id);
            _Cmd.Parameters.Add(_LnkVcId);
            _Cmd.Parameters.Add(_LnkUserId);
            _Cmd.Parameters.Add(_LnkType);

            using (var _Connection = new SqlConnection(vrcConnectionString))
            {
                _Cmd.Connection = _Connection;

                _LnkVw_Id.Value = vrpViewId;
                _LnkVcId.Value = vrpViewControlId;
                _LnkUserId.Value = vrpUserId;
                // The enum is sent as its integer value to a TinyInt parameter, matching the byte
                // read back from vw_type below, so only values from 0 to 255 fit that parameter
                // type.
                _LnkType.Value = (int)vrpViewType;

                _Connection.Open();

                using (SqlDataReader _Reader = _Cmd.ExecuteReader())
                {
                    while (_Reader.Read())
                    {
                        _Fill = new ClE_View();

                        // Columns holding DBNull are skipped, leaving each such property as the
                        // new ClE_View was constructed.
                        if (_Reader["vw_id"] != System.DBNull.Value)
                            _Fill.Id = System.Convert.ToInt32(_Reader["vw_id"]);

                        if (_Reader["vw_vc_id"] != System.DBNull.Value)
                            _Fill.ViewControlId = System.Convert.ToInt32(_Reader["vw_vc_id"]);

                        if (_Reader["vw_name"] != System.DBNull.Value)
                            _Fill.Name = System.Convert.ToString(_Reader["vw_name"]);

                        if (_Reader["vw_desc"] != System.DBNull.Value)
                            _Fill.Description = System.Convert.ToString(_Reader["vw_desc"]);

                        // vw_data comes back from the reader as a byte array and is cast directly;
                        // it holds the bytes ClP_View took from the grid control's GetGridData
                        // before saving.
                        if (_Reader["vw_data"] != System.DBNull.Value)
                            _Fill.Data = (byte[])_Reader["vw_data"];

                        if (_Reader["vw_userid"] != System.DBNull.Value)
                            _Fill.UserId = System.Convert.ToInt32(_Reader["vw_userid"]);

                        if (_Reader["vw_type"] != System.DBNull.Value)
                            _Fill.Type = System.Convert.ToByte(_Reader["vw_type"]);

                        if (_Reader["vw_default"] != System.DBNull.Value)
                            _Fill.Default = System.Convert.ToBoolean(_Reader["vw_default"]);

                        _List.Add(_Fill);
                    }

                    _Reader.Close();
                }
            }

            return _List;
        }

        public void ViewSave(ClE_View vrpView, SqlTransaction vrpTransaction)
        {
            var _Cmd = new SqlCommand("sp_vwi_ViewSave");
            _Cmd.CommandType = CommandType.StoredProcedure;

            var _LnkVw_Id = new SqlParameter("@vw_id", SqlDbType.Int);
            _LnkVw_Id.Direction = ParameterDirection.InputOutput;

            var _LnkVcId = new SqlParameter("@vw_vc_id", SqlDbType.Int);
            _LnkVcId.Direction = ParameterDirection.Input;

            var _LnkName = new SqlParameter("@vw_name", SqlDbType.VarChar);
            _LnkName.Direction = ParameterDirection.Input;

            var _LnkDesc = new SqlParameter("@vw_desc", SqlDbType.VarChar);
            _LnkVw_Id.Direction = ParameterDirection.InputOutput;

            var _LnkData = new SqlParameter("@vw_data", SqlDbType.VarBinary);
            _LnkVcId.Direction = ParameterDirection.Input;

            var _LnkUserId = new SqlParameter("@vw_userid", SqlDbType.Int);
            _LnkUserId.Direction = ParameterDirection.Input;

            var _LnkType = new SqlParameter("@vw_type", SqlDbType.TinyInt);
            _LnkType.Direction = ParameterDirection.Input;

            var _LnkDefault = new SqlParameter("@vw_default", SqlDbType.Bit);
            _LnkDefault.Direction = ParameterDirection.Input;

            var _LnkEdit = new SqlParameter("@edit", SqlDbType.Bit);
            _LnkEdit.Direction = ParameterDirection.Input;

            _Cmd.Parameters.Add(_LnkVw_Id);
            _Cmd.Parameters.Add(_LnkVcId);
            _Cmd.Parameters.Add(_LnkName);
            _Cmd.Parameters.Add(_LnkDesc);
            _Cmd.Parameters.Add(_LnkData);
            _Cmd.Parameters.Add(_LnkUserId);
            _Cmd.Parameters.Add(_LnkType);
            _Cmd.Parameters.Add(_LnkDefault);
            _Cmd.Parameters.Add(_LnkEdit);

            // The transaction's connection must already be open; this method neither opens it nor
            // commits or rolls back.
            _Cmd.Connection = vrpTransaction.Connection;
            _Cmd.Transaction = vrpTransaction;

            _LnkVw_Id.Value = vrpView.Id;
            _LnkVcId.Value = vrpView.ViewControlId;
            _LnkName.Value = vrpView.Name;
            _LnkDesc.Value = vrpView.Description;
            _LnkData.Value = vrpView.Data;
            _LnkUserId.Value = vrpView.UserId;
            _LnkType.Value = vrpView.Type;
            _LnkDefault.Value = vrpView.Default;
            _LnkEdit.Value = (vrpView.Id > 0);

            _Cmd.ExecuteNonQuery();

            // Reached only after a successful ExecuteNonQuery, so on an exception the entity keeps
            // its previous id.
            vrpView.Id = System.Convert.ToInt32(_LnkVw_Id.Value);
        }

        /// <summary>
        /// Deletes by id alone on a separate connection that is not part of any caller transaction;
        /// the passed entity, including its Id, is left unchanged.
        /// </summary>
        public void ViewDelete(ClE_View vrpView)
        {
            var _Cmd = new SqlCommand("sp_vwi_ViewDelete");
            _Cmd.CommandType = CommandType.StoredProcedure;

            var _LnkVw_Id = new SqlParameter("@vw_id", SqlDbType.Int);
            _LnkVw_Id.Direction = ParameterDirection.Input;

            _Cmd.Parameters.Add(_LnkVw_Id);

            using (var _Connection = new SqlConnection(vrcConnectionString))
            {
                _Cmd.Connection = _Connection;

                _LnkVw_Id.Value = vrpView.Id;

                _Connection.Open();

                _Cmd.ExecuteNonQuery();
            }
        }

    }
}
