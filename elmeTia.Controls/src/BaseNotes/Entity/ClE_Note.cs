using System;

namespace elmeTia.Controls.BaseNotes.Entity
{
    /// <summary>
    /// Uwaga przypisana do obiektu (ObjectId, ObjectType).
    /// </summary>
    public class ClE_Note
    {
        public int Id { get; set; }

        public int ObjectId { get; set; }

        public int ObjectType { get; set; }

        public string Note { get; set; }

        /// <summary>
        /// Data ostatniej edycji.
        /// </summary>
        public DateTime? Timestamp { get; set; }

        public string UserNameInsert { get; set; }

        public string UserNameUpdate { get; set; }

        public DateTime InsertDate { get; set; }
    }
}
