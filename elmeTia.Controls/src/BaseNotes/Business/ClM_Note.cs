/*
 * Static data access for notes attached to an owner given by ObjectId and ObjectType. Each method
 * opens its own Cl_Connection and runs one stored procedure. NotesLoad maps reader rows to
 * ClE_Note, NoteSave adds or updates a note, and the delete methods remove one note by Id or all
 * notes of an owner. ClP_BaseNotes calls these to load notes and to write its in-memory changes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using elmeTia.Controls.BaseNotes.Entity;
using elmeTia.Utilities;

namespace elmeTia.Controls.BaseNotes.Business
{
    /// <summary>
    /// Dostęp do uwag w bazie danych (tb_not_Note).
    /// </summary>
    internal static class ClM_Note
    {
        internal static List<ClE_Note> NotesLoad(int vrpObjectId, int vrpObjectType)
        {
            List<ClE_Note> vrlNotes = new List<ClE_Note>();
            // The using block disposes the connection after the reader is finished, so all rows
            // are read while it is still open.
            using (Cl_Connection vrlConnection = new Cl_Connection())
            {
                SqlCommand vrlCommand = CreateCommand(vrlConnection, "sp_not_NoteLoad");
                vrlCommand.Parameters.Add("@not_ObjectId", SqlDbType.Int).Value = vrpObjectId;
                vrlCommand.Parameters.Add("@not_ObjectType", SqlDbType.Int).Value = vrpObjectType;
                using (SqlDataReader vrlReader = vrlCommand.ExecuteReader())
                {
                    while (vrlReader.Read())
                    {
                        // not_dateins must not be NULL, because Convert.ToDateTime throws on
                        // DBNull. not_dateupd may be NULL and then gives a null Timestamp.
                        vrlNotes.Add(new ClE_Note
                        {
                            Id = Convert.ToInt32(vrlReader["not_Id"]),
                            ObjectId = Convert.ToInt32(vrlReader["not_ObjectId"]),
                            ObjectType = Convert.ToInt32(vrlReader["not_ObjectType"]),
                            Note = Convert.ToString(vrlReader["not_Note"]),
                            UserNameInsert = Convert.ToString(vrlReader["not_usnameins"]),
                            InsertDate = Convert.ToDateTime(vrlReader["not_dateins"]),
                            UserNameUpdate = Convert.ToString(vrlReader["not_usnameupd"]),
                            Timestamp = vrlReader["not_dateupd"] == DBNull.Value ? (DateTime?)null : Convert.ToDateTime(vrlReader["not_dateupd"])
                        });
                    }
                }
            }
            return vrlNotes;
        }

        /// <summary>
        /// Dodaje uwagę (Id = 0) lub zapisuje zmienioną.
        /// </summary>
        internal static void NoteSave(ClE_Note vrpNote)
        {
            using (Cl_Connection vrlConnection = new Cl_Connection())
            {
                SqlCommand vrlCommand = CreateCommand(vrlConnection, "sp_not_NoteSave");
                // ObjectId comes from the entity, so callers set it before saving;
                // ClP_BaseNotes.SaveNotes assigns it.
                vrlCommand.Parameters.Add("@not_Id", SqlDbType.Int).Value = vrpNote.Id;
                vrlCommand.Parameters.Add("@not_ObjectId", SqlDbType.Int).Value = vrpNote.ObjectId;
                vrlCommand.Parameters.Add("@not_ObjectType", SqlDbType.Int).Value = vrpNote.ObjectType;
                vrlCommand.Parameters.Add("@not_Note", SqlDbType.VarChar, 4000).Value = vrpNote.Note;
                // The user name comes from the program-wide value, not from the entity's
                // UserNameInsert or UserNameUpdate, so those properties are not sent.
                vrlCommand.Parameters.Add("@not_usname", SqlDbType.VarChar, 50).Value = Cl_ProgramProperties.vrsUserName;
                vrlCommand.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Deletes a single note by its database Id.
        /// </summary>
        internal static void NoteDelete(int vrpId)
        {
            using (Cl_Connection vrlConnection = new Cl_Connection())
            {
                SqlCommand vrlCommand = CreateCommand(vrlConnection, "sp_not_NoteDelete");
                vrlCommand.Parameters.Add("@not_Id", SqlDbType.Int).Value = vrpId;
                vrlCommand.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Deletes every note of one owner in one procedure call.
        /// </summary>
        internal static void NotesDelete(int vrpObjectId, int vrpObjectType)
        {
            using (Cl_Connection vrlConnection = new Cl_Connection())
            {
                SqlCommand vrlCommand = CreateCommand(vrlConnection, "sp_not_NotesDelete");
                vrlCommand.Parameters.Add("@not_ObjectId", SqlDbType.Int).Value = vrpObjectId;
                vrlCommand.Parameters.Add("@not_ObjectType", SqlDbType.Int).Value = vrpObjectType;
                vrlCommand.ExecuteNonQuery();
            }
        }

        private static SqlCommand CreateCommand(Cl_Connection vrpConnection, string vrpProcedure)
        {
            // Builds a stored procedure command on the connection's SqlConnection with no
            // parameters; callers add them.
            return new SqlCommand(vrpProcedure, vrpConnection.GetConnection()) { CommandType = CommandType.StoredProcedure };
        }
    }
}
