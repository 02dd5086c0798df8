/*
 * Presenter that keeps an owner's notes in memory. Add, Edit and Remove change vrcNotes, record
 * edited notes in vrcChanged and queue removed stored notes in vrcRemoved. Nothing reaches the
 * database until SaveNotes. SaveNotes deletes the queued notes, saves new and changed ones under
 * the given owner id, then reloads, which clears both tracking lists. Adding and editing go
 * through the Frm_Note dialog in ShowNote.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using elmeTia.Controls.BaseForms.Presenter;
using elmeTia.Controls.BaseNotes.Business;
using elmeTia.Controls.BaseNotes.Entity;
using elmeTia.Controls.BaseNotes.Interface;
using elmeTia.Controls.BaseNotes.View;
using elmeTia.Utilities;

namespace elmeTia.Controls.BaseNotes.Presenter
{
    /// <summary>
    /// Uwagi obiektu: zmiany są trzymane w pamięci do wywołania SaveNotes.
    /// </summary>
    public class ClP_BaseNotes : ClP_FilterableBaseList<ClE_Note>
    {
        #region Fields
        /// <summary>
        /// Not readonly because LoadDataSource replaces the whole list.
        /// </summary>
        private List<ClE_Note> vrcNotes = new List<ClE_Note>();
        /// <summary>
        /// Contains is checked by reference, since ClE_Note does not override Equals.
        /// </summary>
        private readonly List<ClE_Note> vrcChanged = new List<ClE_Note>();
        /// <summary>
        /// Holds only notes with Id &gt; 0, meaning notes already in the database.
        /// </summary>
        private readonly List<ClE_Note> vrcRemoved = new List<ClE_Note>();
        #endregion

        public ClP_BaseNotes(I_BaseNotes vrpView)
            : base(vrpView)
        { }

        private I_BaseNotes View
        {
            get { return vrcView as I_BaseNotes; }
        }

        #region Lista
        public override bool Add()
        {
            string vrlText = ShowNote(null, false);
            // A null result means the dialog was cancelled, so nothing is added.
            if (vrlText == null)
                return false;

            // The new note keeps Id 0, which SaveNotes treats as unsaved. ObjectId may still be 0
            // for an owner that is not saved yet.
            vrcNotes.Add(new ClE_Note
            {
                ObjectId = View.ObjectId,
                ObjectType = View.ObjectType,
                Note = vrlText,
                InsertDate = DateTime.Now,
                UserNameInsert = Cl_ProgramProperties.vrsUserName
            });
            // Assigning the list again makes the view take the new contents.
            View.DataSource = vrcNotes;
            return true;
        }

        /// <summary>
        /// Bez prawa edycji uwaga jest tylko pokazywana.
        /// </summary>
        public override bool Edit(ClE_Note vrpChoosedObject)
        {
            // Example: ViewOnly false and AllowEdit false gives read-only true, so the dialog
            // opens blocked and the method returns false even after OK.
            bool vrlReadOnly = View.ViewOnly || !View.AllowEdit;
            string vrlText = ShowNote(vrpChoosedObject.Note, vrlReadOnly);
            if (vrlText == null || vrlReadOnly)
                return false;

            vrpChoosedObject.Note = vrlText;
            vrpChoosedObject.Timestamp = DateTime.Now;
            vrpChoosedObject.UserNameUpdate = Cl_ProgramProperties.vrsUserName;
            // A note edited twice is recorded once.
            if (!vrcChanged.Contains(vrpChoosedObject))
                vrcChanged.Add(vrpChoosedObject);
            return true;
        }

        public override bool Remove(ClE_Note vrpChoosedObject)
        {
            // A new note (Id 0) simply disappears. A stored note is also queued for deletion.
            vrcNotes.Remove(vrpChoosedObject);
            if (vrpChoosedObject.Id > 0)
                vrcRemoved.Add(vrpChoosedObject);
            View.DataSource = vrcNotes;
            return true;
        }

        protected internal override void LoadDataSource()
        {
            // ObjectId 0 means the owner is not saved yet, so the database is not queried.
            vrcNotes = View.ObjectId == 0 ? new List<ClE_Note>() : ClM_Note.NotesLoad(View.ObjectId, View.ObjectType);
            // Reloading discards any pending edits and removals.
            vrcChanged.Clear();
            vrcRemoved.Clear();
            View.DataSource = vrcNotes;
        }
        #endregion

        #region Zapis
        /// <summary>
        /// Zapisuje zmiany uwag dla obiektu (np. dopiero co zapisanego) i wczytuje je ponownie.
        /// </summary>
        public void SaveNotes(int vrpObjectId)
        {
            // Queued deletions run before any saves.
            foreach (ClE_Note vrlNote in vrcRemoved)
                ClM_Note.NoteDelete(vrlNote.Id);

            foreach (ClE_Note vrlNote in vrcNotes)
            {
                // A note that is both new and changed is still saved once.
                if (vrlNote.Id == 0 || vrcChanged.Contains(vrlNote))
                {
                    // Every saved note gets the passed id. For example, after a new owner receives
                    // id 57, its pending notes are stored under 57.
                    vrlNote.ObjectId = vrpObjectId;
                    ClM_Note.NoteSave(vrlNote);
                }
            }

            // The view takes the new id so that the reload below queries this owner.
            View.ObjectId = vrpObjectId;
            LoadDataSource();
        }

        /// <summary>
        /// Usuwa wszystkie uwagi obiektu.
        /// </summary>
        public void DeleteNotes(int vrpObjectId)
        {
            // Uses the view's ObjectType. The view reloads only when it shows the owner whose
            // notes were deleted.
            ClM_Note.NotesDelete(vrpObjectId, View.ObjectType);
            if (View.ObjectId == vrpObjectId)
                LoadDataSource();
        }
        #endregion

        private string ShowNote(string vrpText, bool vrpReadOnly)
        {
            using (Frm_Note vrlForm = new Frm_Note(vrpText))
            {
                if (vrpReadOnly)
                    vrlForm.BlockAllControls();
                // Returns the trimmed text on OK, otherwise null. Callers use null as the cancel
                // signal.
                return vrlForm.ShowDialog() == DialogResult.OK ? vrlForm.Note : null;
            }
        }
    }
}
