/*
 * Loads and saves menu module records through SQL Server stored procedures, turning result rows
 * into ClE_Module objects and ClE_Module properties into procedure parameters. Each public static
 * method reads Cl_Connection.ConnectionType and forwards to one of two private twins. One twin
 * builds, opens and closes its own SqlConnection from Cl_Connection.ConnectionString; the other
 * runs on the shared Cl_Connection.Connection, which it neither opens nor closes. Both saves also
 * send the current user taken from the static Cl_ProgramProperties. The OrderObjectId, ParentId,
 * Position and flag values filled by the full load are the same values the order save later sends
 * back as mo_ parameters.
 */
using System;
using System.Collections.Generic;
using System.Data.Sql;
using System.Data;
using System.Data.SqlClient;
using elmeTia.Controls.MenuManager.Entity;
using elmeTia.Utilities;

namespace elmeTia.Controls.MenuManager.Business
{
    //Lista statyczna modułów
    internal class ClM_Modules
    {
        #region Metody statyczne
        /// <summary>
        /// Chooses the overload by Cl_Connection.ConnectionType: ConnectionString opens and closes a
        /// connection per call from the connection string, anything else reuses the shared
        /// Cl_Connection.Connection.
        /// </summary>
        public static List<ClE_Module> ModulesGet(int vrpProgramId, int vrpUserId)
        {
            if (Cl_Connection.ConnectionType == E_ConnectionType.ConnectionString)
            {
                return sp_men_ModulesGet(Cl_Connection.ConnectionString, vrpProgramId, vrpUserId);
            }
            else
            {
                // Any ConnectionType other than ConnectionString lands here, and the twin used
                // never calls Open, so Cl_Connection.Connection must already be open before this
                // is called.
                return sp_men_ModulesGet(Cl_Connection.Connection, vrpProgramId, vrpUserId);
            }
        }

        public static void ModuleSave(ClE_Module vrpModule)
        {
            if (Cl_Connection.ConnectionType == E_ConnectionType.ConnectionString)
            {
                sp_men_ModuleSave(Cl_Connection.ConnectionString, vrpModule);
            }
            else
            {
                sp_men_ModuleSave(Cl_Connection.Connection, vrpModule);
            }
        }

        /// <summary>
        /// Writes the module's order entry (the mo_ values) rather than its definition. The user
        /// sent to the procedure is vrpVariantUserId, not vrpModule.VariantUserId. Nothing is read
        /// back, so vrpModule is left unchanged.
        /// </summary>
        public static void ModuleOrderSave(ClE_Module vrpModule, int vrpVariantUserId)
        {
            if (Cl_Connection.ConnectionType == E_ConnectionType.ConnectionString)
            {
                sp_men_ModuleOrderSave(Cl_Connection.ConnectionString, vrpModule, vrpVariantUserId);
            }
            else
            {
                sp_men_ModuleOrderSave(Cl_Connection.Connection, vrpModule,vrpVariantUserId);
            }
        }

        /// <summary>
        /// Lighter load keyed only by program: rows come from sp_men_ModulesNamesGet and carry just
        /// Id, Name and Type. No user, order or position data is returned, so modules from this
        /// overload have no OrderObjectId to pass to ModuleOrderSave.
        /// </summary>
        public static List<ClE_Module> ModulesGet(int vrpProgramId)
        {
            if (Cl_Connection.ConnectionType == E_ConnectionType.ConnectionString)
            {
                return sp_men_ModulesNamesGet(Cl_Connection.ConnectionString, vrpProgramId);
            }
            else
            {
                return sp_men_ModulesNamesGet(Cl_Connection.Connection, vrpProgramId);
            }
        }
        #endregion
        #region Procedury
        /// <summary>
        /// Connection-string variant of the full load. The connection exists only for this call,
        /// and the using block disposes it when the method leaves, whether it returns or throws.
        /// </summary>
        private static List<ClE_Module> sp_men_ModulesGet(String vrpConnectionString, int vrpProgramId, int vrpUserId)
        {
            List<ClE_Module> vlLista = new List<ClE_Module>();
            ClE_Module vlModule = null;

            // With CommandType.StoredProcedure, SqlClient sends the parameters to the procedure by
            // name, so each name must match the procedure's own parameter name exactly.
            SqlCommand cmd = new SqlCommand("sp_men_ModulesGet");
            cmd.CommandType = CommandType.StoredProcedure;

            SqlParameter pr_id = new SqlParameter("@pr_id", SqlDbType.Int);
            pr_id.Direction = ParameterDirection.Input;

            // @variantuserid receives the caller's vrpUserId; @pr_id receives vrpProgramId.
            SqlParameter variantuserid = new SqlParameter("@variantuserid", SqlDbType.Int);
            variantuserid.Direction = ParameterDirection.Input;

            cmd.Parameters.Add(pr_id);
            cmd.Parameters.Add(variantuserid);

            using (SqlConnection conn = new SqlConnection(vrpConnectionString))
            {
                try
                {
                    cmd.Connection = conn;
                    conn.Open();

                    // Values are only read when ExecuteReader runs, so filling them after Open
                    // rather than at creation makes no difference to what is sent.
                    pr_id.Value = vrpProgramId;
                    variantuserid.Value = vrpUserId;

                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        // One ClE_Module per row, in the order the procedure returns them. The
                        // list is created before the query, so an empty result set gives an empty
                        // list, not null.
                        while (reader.Read())
                        {
                            vlModule = new ClE_Module();
                            // Each column is copied only when it is not DBNull, so a NULL column
                            // leaves the property at whatever ClE_Module starts with. Every column
                            // named here must be in the result set, because the reader's name
                            // indexer throws IndexOutOfRangeException for an unknown column.
                            if (reader["md_id"] != DBNull.Value) vlModule.Id = Convert.ToInt32(reader["md_id"]);
                            // ParentId, Position and Available come from the mo_ order columns,
                            // not from md_ definition columns. So a module's parent and place are
                            // those stored with its order entry.
                            if (reader["mo_parentid"] != DBNull.Value) vlModule.ParentId = Convert.ToInt32(reader["mo_parentid"]);
                            if (reader["md_name"] != DBNull.Value) vlModule.Name = Convert.ToString(reader["md_name"]);
                            if (reader["md_desc"] != DBNull.Value) vlModule.Description = Convert.ToString(reader["md_desc"]);
                            // Convert.ToInt16 throws OverflowException if md_type holds a value
                            // outside -32768 to 32767.
                            if (reader["md_type"] != DBNull.Value) vlModule.Type = Convert.ToInt16(reader["md_type"]);
                            if (reader["md_control"] != DBNull.Value) vlModule.ControlName = Convert.ToString(reader["md_control"]);
                            if (reader["md_sql"] != DBNull.Value) vlModule.SQL = Convert.ToString(reader["md_sql"]);
                            if (reader["md_data"] != DBNull.Value) vlModule.Data = Convert.ToString(reader["md_data"]);
                            if (reader["md_icon"] != DBNull.Value) vlModule.Icon = Convert.ToInt32(reader["md_icon"]);
                            if (reader["md_pr_id"] != DBNull.Value) vlModule.ProgramId = Convert.ToInt32(reader["md_pr_id"]);
                            if (reader["mo_position"] != DBNull.Value) vlModule.Position = Convert.ToInt32(reader["mo_position"]);
                            // The column name is spelled mo_avaliable in the result set, and the
                            // same spelling is used for the @mo_avaliable parameter of the order
                            // save, so both have to change together.
                            if (reader["mo_avaliable"] != DBNull.Value) vlModule.Available = Convert.ToBoolean(reader["mo_avaliable"]);
                            //Dodatkowe parametry
                            if (reader["mo_id"] != DBNull.Value) vlModule.OrderObjectId = Convert.ToInt32(reader["mo_id"]);
                            // VariantUserId, Default and DefaultForModule are kept on the module,
                            // but ModuleOrderSave takes the variant user from its own argument
                            // instead of from VariantUserId.
                            if (reader["mo_variantuserid"] != DBNull.Value) vlModule.VariantUserId = Convert.ToInt32(reader["mo_variantuserid"]);
                            if (reader["mo_default"] != DBNull.Value) vlModule.Default = Convert.ToBoolean(reader["mo_default"]);
                            if (reader["mo_defaultformodule"] != DBNull.Value) vlModule.DefaultForModule = Convert.ToBoolean(reader["mo_defaultformodule"]);
                            // Edit and Delete are not columns. Both start false, so a loaded
                            // module passed straight to ModuleSave sends 0 for @edit and @delete
                            // unless the caller sets them first.
                            vlModule.Edit = false;
                            vlModule.Delete = false;
                            vlLista.Add(vlModule);
                        }
                        reader.Close();
                    }
                }
                catch (Exception err)
                {
                    throw err;
                }
                finally
                {
                    // Close is skipped when the state is already Closed, as when Open itself
                    // threw; the using block still disposes the connection afterwards.
                    if (conn.State != ConnectionState.Closed) conn.Close();
                }
            }
            return vlLista;
        }

        /// <summary>
        /// Shared-connection variant: it runs the same procedure with the same row mapping as the
        /// connection-string overload, so a change to one column mapping must be made in both.
        /// vrpConnection must be open on entry; it is left open on return because this method does
        /// not own it.
        /// </summary>
        private static List<ClE_Module> sp_men_ModulesGet(SqlConnection vrpConnection, int vrpProgramId, int vrpUserId)
        {
            List<ClE_Module> vlLista = new List<ClE_Module>();
            ClE_Module vlModule = null;

            SqlCommand cmd = new SqlCommand("sp_men_ModulesGet");
            cmd.CommandType = CommandType.StoredProcedure;

            SqlParameter pr_id = new SqlParameter("@pr_id", SqlDbType.Int);
            pr_id.Direction = ParameterDirection.Input;

            SqlParameter variantuserid = new SqlParameter("@variantuserid", SqlDbType.Int);
            variantuserid.Direction = ParameterDirection.Input;

            cmd.Parameters.Add(pr_id);
            cmd.Parameters.Add(variantuserid);

            try
            {
                cmd.Connection = vrpConnection;

                pr_id.Value = vrpProgramId;
                variantuserid.Value = vrpUserId;

                // The reader is disposed before the method returns. Without MARS a SqlConnection
                // allows only one open reader, so a reader left open on the shared connection
                // would make the next command on it fail.
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        vlModule = new ClE_Module();
                        if (reader["md_id"] != DBNull.Value) vlModule.Id = Convert.ToInt32(reader["md_id"]);
                        if (reader["mo_parentid"] != DBNull.Value) vlModule.ParentId = Convert.ToInt32(reader["mo_parentid"]);
                        if (reader["md_name"] != DBNull.Value) vlModule.Name = Convert.ToString(reader["md_name"]);
                        if (reader["md_desc"] != DBNull.Value) vlModule.Description = Convert.ToString(reader["md_desc"]);
                        if (reader["md_type"] != DBNull.Value) vlModule.Type = Convert.ToInt16(reader["md_type"]);
                        if (reader["md_control"] != DBNull.Value) vlModule.ControlName = Convert.ToString(reader["md_control"]);
                        if (reader["md_sql"] != DBNull.Value) vlModule.SQL = Convert.ToString(reader["md_sql"]);
                        if (reader["md_data"] != DBNull.Value) vlModule.Data = Convert.ToString(reader["md_data"]);
                        if (reader["md_icon"] != DBNull.Value) vlModule.Icon = Convert.ToInt32(reader["md_icon"]);
                        if (reader["md_pr_id"] != DBNull.Value) vlModule.ProgramId = Convert.ToInt32(reader["md_pr_id"]);
                        if (reader["mo_position"] != DBNull.Value) vlModule.Position = Convert.ToInt32(reader["mo_position"]);
                        if (reader["mo_avaliable"] != DBNull.Value) vlModule.Available = Convert.ToBoolean(reader["mo_avaliable"]);
                        //Dodatkowe
                        if (reader["mo_id"] != DBNull.Value) vlModule.OrderObjectId = Convert.ToInt32(reader["mo_id"]);
                        if (reader["mo_variantuserid"] != DBNull.Value) vlModule.VariantUserId = Convert.ToInt32(reader["mo_variantuserid"]);
                        if (reader["mo_default"] != DBNull.Value) vlModule.Default = Convert.ToBoolean(reader["mo_default"]);
                        if (reader["mo_defaultformodule"] != DBNull.Value) vlModule.DefaultForModule = Convert.ToBoolean(reader["mo_defaultformodule"]);
                        vlModule.Edit = false;
                        vlModule.Delete = false;
                        vlLista.Add(vlModule);
                    }
                    reader.Close();
                }
            }
            catch (Exception err)
            {
                throw err;
            }
            // Returns the filled list. Nothing closes vrpConnection, so its state is the same as
            // on entry.
            return vlLista;
        }

        private static void sp_men_ModuleSave(String vrpConnectionString, ClE_Module vrpModule)
        {
            SqlCommand cmd = new SqlCommand("sp_men_ModuleSave");
            cmd.CommandType = CommandType.StoredProcedure;

            SqlParameter md_id = new SqlParameter("@md_id", SqlDbType.Int);
            md_id.Direction = ParameterDirection.InputOutput;

            // The VarChar parameters are created without a Size, so SqlClient takes the length
            // from the string assigned at execution.
            SqlParameter md_name = new SqlParameter("@md_name", SqlDbType.VarChar);
            md_name.Direction = ParameterDirection.Input;

            SqlParameter md_desc = new SqlParameter("@md_desc", SqlDbType.VarChar);
            md_desc.Direction = ParameterDirection.Input;

            SqlParameter md_type = new SqlParameter("@md_type", SqlDbType.SmallInt);
            md_type.Direction = ParameterDirection.Input;

            SqlParameter md_control = new SqlParameter("@md_control", SqlDbType.VarChar);
            md_control.Direction = ParameterDirection.Input;

            SqlParameter md_sql = new SqlParameter("@md_sql", SqlDbType.VarChar);
            md_sql.Direction = ParameterDirection.Input;

            // @md_data is sent as Text, unlike the other string fields, which go as VarChar.
            SqlParameter md_data = new SqlParameter("@md_data", SqlDbType.Text);
            md_data.Direction = ParameterDirection.Input;

            SqlParameter md_icon = new SqlParameter("@md_icon", SqlDbType.Int);
            md_icon.Direction = ParameterDirection.Input;

            SqlParameter md_pr_id = new SqlParameter("@md_pr_id", SqlDbType.Int);
            md_pr_id.Direction = ParameterDirection.Input;

            // @md_userid and @md_username come from the static Cl_ProgramProperties.vrsUserId and
            // vrsUserName, not from vrpModule. Those statics must hold the current user before any
            // save.
            SqlParameter md_userid = new SqlParameter("@md_userid", SqlDbType.Int);
            md_userid.Direction = ParameterDirection.Input;

            SqlParameter md_username = new SqlParameter("@md_username", SqlDbType.VarChar);
            md_username.Direction = ParameterDirection.Input;

            // @parentid has no md_ prefix. It is filled from ParentId, which the full load reads
            // from mo_parentid.
            SqlParameter parentid = new SqlParameter("@parentid", SqlDbType.Int);
            parentid.Direction = ParameterDirection.Input;

            // @edit and @delete pass the Edit and Delete flags as bits; the full load sets both to
            // false.
            SqlParameter edit = new SqlParameter("@edit", SqlDbType.Bit);
            edit.Direction = ParameterDirection.Input;

            SqlParameter delete = new SqlParameter("@delete", SqlDbType.Bit);
            delete.Direction = ParameterDirection.Input;

            cmd.Parameters.Add(md_id);
            cmd.Parameters.Add(md_name);
            cmd.Parameters.Add(md_desc);
            cmd.Parameters.Add(md_type);
            cmd.Parameters.Add(md_control);
            cmd.Parameters.Add(md_sql);
            cmd.Parameters.Add(md_data);
            cmd.Parameters.Add(md_icon);
            cmd.Parameters.Add(md_pr_id);
            cmd.Parameters.Add(md_userid);
            cmd.Parameters.Add(md_username);
            cmd.Parameters.Add(parentid);
            cmd.Parameters.Add(edit);
            cmd.Parameters.Add(delete);

            using (SqlConnection conn = new SqlConnection(vrpConnectionString))
            {
                try
                {
                    cmd.Connection = conn;
                    conn.Open();

                    // The Id sent in is the module's current Id; the value it holds after
                    // ExecuteNonQuery is whatever the procedure assigns to @md_id.
                    md_id.Value = vrpModule.Id;
                    md_name.Value = vrpModule.Name;
                    md_desc.Value = vrpModule.Description;
                    md_type.Value = vrpModule.Type;
                    md_control.Value = vrpModule.ControlName;
                    md_sql.Value = vrpModule.SQL;
                    md_data.Value = vrpModule.Data;
                    md_icon.Value = vrpModule.Icon;
                    md_pr_id.Value = vrpModule.ProgramId;
                    md_userid.Value = Cl_ProgramProperties.vrsUserId;
                    md_username.Value = Cl_ProgramProperties.vrsUserName;
                    parentid.Value = vrpModule.ParentId;
                    edit.Value = vrpModule.Edit;
                    delete.Value = vrpModule.Delete;

                    cmd.ExecuteNonQuery();
                    // The output @md_id replaces vrpModule.Id. If the procedure leaves it NULL,
                    // Convert.ToInt32 on DBNull throws InvalidCastException after the procedure
                    // has already run, and Id keeps its old value.
                    vrpModule.Id = Convert.ToInt32(md_id.Value);
                }
                catch
                {
                    throw;
                }
                finally
                {
                    // Runs on both success and failure, so the per-call connection is not left
                    // open after an exception.
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Shared-connection save: the same fourteen parameters and the same Id write-back, run on
        /// vrpConnection. That connection must already be open and is left open.
        /// </summary>
        private static void sp_men_ModuleSave(SqlConnection vrpConnection, ClE_Module vrpModule)
        {
            SqlCommand cmd = new SqlCommand("sp_men_ModuleSave");
            cmd.CommandType = CommandType.StoredProcedure;

            SqlParameter md_id = new SqlParameter("@md_id", SqlDbType.Int);
            md_id.Direction = ParameterDirection.InputOutput;

            SqlParameter md_name = new SqlParameter("@md_name", SqlDbType.VarChar);
            md_name.Direction = ParameterDirection.Input;

            SqlParameter md_desc = new SqlParameter("@md_desc", SqlDbType.VarChar);
            md_desc.Direction = ParameterDirection.Input;

            SqlParameter md_type = new SqlParameter("@md_type", SqlDbType.SmallInt);
            md_type.Direction = ParameterDirection.Input;

            SqlParameter md_control = new SqlParameter("@md_control", SqlDbType.VarChar);
            md_control.Direction = ParameterDirection.Input;

            SqlParameter md_sql = new SqlParameter("@md_sql", SqlDbType.VarChar);
            md_sql.Direction = ParameterDirection.Input;

            SqlParameter md_data = new SqlParameter("@md_data", SqlDbType.Text);
            md_data.Direction = ParameterDirection.Input;

            SqlParameter md_icon = new SqlParameter("@md_icon", SqlDbType.Int);
            md_icon.Direction = ParameterDirection.Input;

            SqlParameter md_pr_id = new SqlParameter("@md_pr_id", SqlDbType.Int);
            md_pr_id.Direction = ParameterDirection.Input;

            SqlParameter md_userid = new SqlParameter("@md_userid", SqlDbType.Int);
            md_userid.Direction = ParameterDirection.Input;

            SqlParameter md_username = new SqlParameter("@md_username", SqlDbType.VarChar);
            md_username.Direction = ParameterDirection.Input;

            SqlParameter parentid = new SqlParameter("@parentid", SqlDbType.Int);
            parentid.Direction = ParameterDirection.Input;

            SqlParameter edit = new SqlParameter("@edit", SqlDbType.Bit);
            edit.Direction = ParameterDirection.Input;

            SqlParameter delete = new SqlParameter("@delete", SqlDbType.Bit);
            delete.Direction = ParameterDirection.Input;

            cmd.Parameters.Add(md_id);
            cmd.Parameters.Add(md_name);
            cmd.Parameters.Add(md_desc);
            cmd.Parameters.Add(md_type);
            cmd.Parameters.Add(md_control);
            cmd.Parameters.Add(md_sql);
            cmd.Parameters.Add(md_data);
            cmd.Parameters.Add(md_icon);
            cmd.Parameters.Add(md_pr_id);
            cmd.Parameters.Add(md_userid);
            cmd.Parameters.Add(md_username);
            cmd.Parameters.Add(parentid);
            cmd.Parameters.Add(edit);
            cmd.Parameters.Add(delete);

            try
            {
                // Nothing here opens vrpConnection; ExecuteNonQuery on a closed connection throws
                // InvalidOperationException.
                cmd.Connection = vrpConnection;

                md_id.Value = vrpModule.Id;
                md_name.Value = vrpModule.Name;
                md_desc.Value = vrpModule.Description;
                md_type.Value = vrpModule.Type;
                md_control.Value = vrpModule.ControlName;
                md_sql.Value = vrpModule.SQL;
                md_data.Value = vrpModule.Data;
                md_icon.Value = vrpModule.Icon;
                md_pr_id.Value = vrpModule.ProgramId;
                md_userid.Value = Cl_ProgramProperties.vrsUserId;
                md_username.Value = Cl_ProgramProperties.vrsUserName;
                parentid.Value = vrpModule.ParentId;
                edit.Value = vrpModule.Edit;
                delete.Value = vrpModule.Delete;

                cmd.ExecuteNonQuery();
                // Same write-back as the connection-string twin: after this line the caller's
                // module object holds the Id the procedure returned.
                vrpModule.Id = Convert.ToInt32(md_id.Value);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Writes one order entry. OrderObjectId (the mo_id read by the full load) identifies the
        /// row and Id links it to the module definition. ParentId, Position and the three flags
        /// supply the stored placement values for the user given by vrpVariantUserId.
        /// </summary>
        private static void sp_men_ModuleOrderSave(String vrpConnectionString, ClE_Module vrpModule, int vrpVariantUserId)
        {
            SqlCommand cmd = new SqlCommand("sp_men_ModuleOrderSave");
            cmd.CommandType = CommandType.StoredProcedure;

            // Local names such as vlpr_id don't follow the parameter names: vlpr_id carries
            // @mo_id, and vlpr_pr_id carries @mo_pr_id.
            SqlParameter vlpr_id = new SqlParameter("@mo_id", SqlDbType.Int);
            vlpr_id.Direction = ParameterDirection.Input;

            SqlParameter vlpr_md_id = new SqlParameter("@mo_md_id", SqlDbType.Int);
            vlpr_md_id.Direction = ParameterDirection.Input;

            SqlParameter vlpr_parentid = new SqlParameter("@mo_parentid", SqlDbType.Int);
            vlpr_parentid.Direction = ParameterDirection.Input;

            SqlParameter vlpr_variantuserid = new SqlParameter("@mo_variantuserid", SqlDbType.Int);
            vlpr_variantuserid.Direction = ParameterDirection.Input;

            SqlParameter vlpr_avaliable = new SqlParameter("@mo_avaliable", SqlDbType.Bit);
            vlpr_avaliable.Direction = ParameterDirection.Input;

            SqlParameter vlpr_default = new SqlParameter("@mo_default", SqlDbType.Bit);
            vlpr_default.Direction = ParameterDirection.Input;

            SqlParameter vlpr_position = new SqlParameter("@mo_position", SqlDbType.Int);
            vlpr_position.Direction = ParameterDirection.Input;

            SqlParameter vlpr_defaultformodule = new SqlParameter("@mo_defaultformodule", SqlDbType.Bit);
            vlpr_defaultformodule.Direction = ParameterDirection.Input;

            SqlParameter vlpr_pr_id = new SqlParameter("@mo_pr_id", SqlDbType.Int);
            vlpr_pr_id.Direction = ParameterDirection.Input;

            SqlParameter vlpr_userid = new SqlParameter("@mo_userid", SqlDbType.Int);
            vlpr_userid.Direction = ParameterDirection.Input;

            SqlParameter vlpr_username = new SqlParameter("@mo_username", SqlDbType.VarChar);
            vlpr_username.Direction = ParameterDirection.Input;

            cmd.Parameters.Add(vlpr_id);
            cmd.Parameters.Add(vlpr_md_id);
            cmd.Parameters.Add(vlpr_parentid);
            cmd.Parameters.Add(vlpr_variantuserid);
            cmd.Parameters.Add(vlpr_avaliable);
            cmd.Parameters.Add(vlpr_default);
            // @mo_defaultformodule is added before @mo_position, which is not the order they are
            // declared in. Stored-procedure parameters bind by name, so the Add order does not
            // change which value reaches which parameter.
            cmd.Parameters.Add(vlpr_defaultformodule);
            cmd.Parameters.Add(vlpr_position);
            cmd.Parameters.Add(vlpr_pr_id);
            cmd.Parameters.Add(vlpr_userid);
            cmd.Parameters.Add(vlpr_username);

            using (SqlConnection conn = new SqlConnection(vrpConnectionString))
            {
                try
                {
                    cmd.Connection = conn;
                    conn.Open();

                    vlpr_id.Value = vrpModule.OrderObjectId;
                    vlpr_md_id.Value = vrpModule.Id;
                    vlpr_parentid.Value = vrpModule.ParentId;
                    // The variant user comes from the argument, so the same module object can be
                    // written into the order of a different user than the one it was loaded for.
                    vlpr_variantuserid.Value = vrpVariantUserId;
                    vlpr_avaliable.Value = vrpModule.Available;
                    vlpr_default.Value = vrpModule.Default;
                    vlpr_defaultformodule.Value = vrpModule.DefaultForModule;
                    vlpr_position.Value = vrpModule.Position;
                    vlpr_pr_id.Value = vrpModule.ProgramId;
                    // The audit user again comes from Cl_ProgramProperties, as in the module save,
                    // and not from vrpVariantUserId.
                    vlpr_userid.Value = Cl_ProgramProperties.vrsUserId;
                    vlpr_username.Value = Cl_ProgramProperties.vrsUserName;

                    cmd.ExecuteNonQuery();
                }
                catch
                {
                    throw;
                }
                finally
                {
                    // Closes the per-call connection on both success and failure; no value is read
                    // back from the command.
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Shared-connection order save: the same eleven parameters and values as the
        /// connection-string twin, run on an already open vrpConnection that is left open.
        /// </summary>
        private static void sp_men_ModuleOrderSave(SqlConnection vrpConnection, ClE_Module vrpModule, int vrpVariantUserId)
        {
            SqlCommand cmd = new SqlCommand("sp_men_ModuleOrderSave");
            cmd.CommandType = CommandType.StoredProcedure;

            SqlParameter vlpr_id = new SqlParameter("@mo_id", SqlDbType.Int);
            vlpr_id.Direction = ParameterDirection.Input;

            SqlParameter vlpr_md_id = new SqlParameter("@mo_md_id", SqlDbType.Int);
            vlpr_md_id.Direction = ParameterDirection.Input;

            SqlParameter vlpr_parentid = new SqlParameter("@mo_parentid", SqlDbType.Int);
            vlpr_parentid.Direction = ParameterDirection.Input;

            SqlParameter vlpr_variantuserid = new SqlParameter("@mo_variantuserid", SqlDbType.Int);
            vlpr_variantuserid.Direction = ParameterDirection.Input;

            SqlParameter vlpr_avaliable = new SqlParameter("@mo_avaliable", SqlDbType.Bit);
            vlpr_avaliable.Direction = ParameterDirection.Input;

            SqlParameter vlpr_default = new SqlParameter("@mo_default", SqlDbType.Bit);
            vlpr_default.Direction = ParameterDirection.Input;

            SqlParameter vlpr_position = new SqlParameter("@mo_position", SqlDbType.Int);
            vlpr_position.Direction = ParameterDirection.Input;

            SqlParameter vlpr_defaultformodule = new SqlParameter("@mo_defaultformodule", SqlDbType.Bit);
            vlpr_defaultformodule.Direction = ParameterDirection.Input;

            SqlParameter vlpr_pr_id = new SqlParameter("@mo_pr_id", SqlDbType.Int);
            vlpr_pr_id.Direction = ParameterDirection.Input;

            SqlParameter vlpr_userid = new SqlParameter("@mo_userid", SqlDbType.Int);
            vlpr_userid.Direction = ParameterDirection.Input;

            SqlParameter vlpr_username = new SqlParameter("@mo_username", SqlDbType.VarChar);
            vlpr_username.Direction = ParameterDirection.Input;

            cmd.Parameters.Add(vlpr_id);
            cmd.Parameters.Add(vlpr_md_id);
            cmd.Parameters.Add(vlpr_parentid);
            cmd.Parameters.Add(vlpr_variantuserid);
            cmd.Parameters.Add(vlpr_avaliable);
            cmd.Parameters.Add(vlpr_default);
            cmd.Parameters.Add(vlpr_defaultformodule);
            cmd.Parameters.Add(vlpr_position);
            cmd.Parameters.Add(vlpr_pr_id);
            cmd.Parameters.Add(vlpr_userid);
            cmd.Parameters.Add(vlpr_username);

            try
            {
                // Only the command is bound to the shared connection; opening and closing stay
                // with whoever owns Cl_Connection.Connection.
                cmd.Connection = vrpConnection;

                vlpr_id.Value = vrpModule.OrderObjectId;
                vlpr_md_id.Value = vrpModule.Id;
                vlpr_parentid.Value = vrpModule.ParentId;
                vlpr_variantuserid.Value = vrpVariantUserId;
                vlpr_avaliable.Value = vrpModule.Available;
                vlpr_default.Value = vrpModule.Default;
                vlpr_defaultformodule.Value = vrpModule.DefaultForModule;
                vlpr_position.Value = vrpModule.Position;
                vlpr_pr_id.Value = vrpModule.ProgramId;
                vlpr_userid.Value = Cl_ProgramProperties.vrsUserId;
                vlpr_username.Value = Cl_ProgramProperties.vrsUserName;

                cmd.ExecuteNonQuery();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Procedura zwracająca liste nazw modułów dla podanego programu
        /// </summary>
        private static List<ClE_Module> sp_men_ModulesNamesGet(String vrpConnectionString, int vrpProgramId)
        {
            // Only md_id, md_name and md_type are read per row. Every other ClE_Module property,
            // including Edit and Delete, keeps its starting value, because this loop never sets
            // them.
            List<ClE_Module> vlLista = new List<ClE_Module>();
            ClE_Module vlModule = null;

            SqlCommand cmd = new SqlCommand("sp_men_ModulesNamesGet");
            cmd.CommandType = CommandType.StoredProcedure;

            // @pr_id is the only parameter; no user is sent, so the result does not depend on any
            // variant user.
            SqlParameter vlpr_id = new SqlParameter("@pr_id", SqlDbType.Int);
            vlpr_id.Direction = ParameterDirection.Input;

            cmd.Parameters.Add(vlpr_id);

            using (SqlConnection conn = new SqlConnection(vrpConnectionString))
            {
                try
                {
                    cmd.Connection = conn;
                    conn.Open();

                    vlpr_id.Value = vrpProgramId;

                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            vlModule = new ClE_Module();
                            if (reader["md_id"] != DBNull.Value) vlModule.Id = Convert.ToInt32(reader["md_id"]);
                            if (reader["md_name"] != DBNull.Value) vlModule.Name = Convert.ToString(reader["md_name"]);
                            // md_type goes through Convert.ToInt16, so here too a value outside
                            // the short range throws OverflowException.
                            if (reader["md_type"] != DBNull.Value) vlModule.Type = Convert.ToInt16(reader["md_type"]);
                            vlLista.Add(vlModule);
                        }
                        reader.Close();
                    }
                }
                catch (Exception err)
                {
                    throw err;
                }
                finally
                {
                    // Skips Close when Open failed and the connection never left the Closed state.
                    if (conn.State != ConnectionState.Closed) conn.Close();
                }
            }
            return vlLista;
        }

        /// <summary>
        /// Procedura zwracająca liste nazw modułów dla podanego programu
        /// </summary>
        private static List<ClE_Module> sp_men_ModulesNamesGet(SqlConnection vrpConnection, int vrpProgramId)
        {
            // Shared-connection twin of the name load: the same procedure and three-column
            // mapping, run on an open vrpConnection that this method does not close.
            List<ClE_Module> vlLista = new List<ClE_Module>();
            ClE_Module vlModule = null;

            SqlCommand cmd = new SqlCommand("sp_men_ModulesNamesGet");
            cmd.CommandType = CommandType.StoredProcedure;

            SqlParameter vlpr_id = new SqlParameter("@pr_id", SqlDbType.Int);
            vlpr_id.Direction = ParameterDirection.Input;

            cmd.Parameters.Add(vlpr_id);

            try
            {
               cmd.Connection = vrpConnection;

               vlpr_id.Value = vrpProgramId;

               // Disposing the reader before returning frees the shared connection for the next
               // command.
               using (SqlDataReader reader = cmd.ExecuteReader())
               {
                    while (reader.Read())
                    {
                        vlModule = new ClE_Module();
                        if (reader["md_id"] != DBNull.Value) vlModule.Id = Convert.ToInt32(reader["md_id"]);
                        if (reader["md_name"] != DBNull.Value) vlModule.Name = Convert.ToString(reader["md_name"]);
                        if (reader["md_type"] != DBNull.Value) vlModule.Type = Convert.ToInt16(reader["md_type"]);
                        vlLista.Add(vlModule);
                    }
                    reader.Close();
                }
            }
            catch (Exception err)
            {
                throw err;
            }
            // The list is never null; with no matching rows it is simply empty.
            return vlLista;
        }
        #endregion
    }
}
