/*
 * View of the notes list for one owner. ObjectId and ObjectType identify the owner, and AllowEdit
 * and ViewOnly decide whether editing opens read-only.
 */
using elmeTia.Controls.BaseForms.Interface;
using elmeTia.Controls.BaseNotes.Entity;

namespace elmeTia.Controls.BaseNotes.Interface
{
    /// <summary>
    /// Widok listy uwag obiektu.
    /// </summary>
    public interface I_BaseNotes : I_BaseList<ClE_Note>
    {
        int ObjectId { get; set; }

        int ObjectType { get; }

        bool AllowEdit { get; }

        bool ViewOnly { get; }
    }
}
