/*
 * Tests the notes list control: notes are written through the Frm_Note dialog opened by the list's
 * buttons, then saved and loaded by object id and type, edited, removed and deleted. Write answers
 * that dialog while the button click is in progress by typing into memNote and pressing Save. The
 * second test covers read-only use. With AllowEdit off only Add stays visible, and a double-click
 * opens the note read-only without a Save button. ViewOnly turns on FullGrid.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using elmeTia.Controls.BaseNotes.Entity;
using elmeTia.Controls.BaseNotes.View;
using elmeTia.Utilities;
using Tests.Support;
using Xunit;

namespace Tests.Controls
{
    public class NotesTests
    {
        /// <summary>
        /// Exposes the protected double-click handler so a test can open a note as a row
        /// double-click would.
        /// </summary>
        private class Notes : UC_BaseNotes
        {
            public void DoubleClickRow() { OnListDoubleClick(); }
        }

        private static Notes Show(Form vrpHost, Notes vrpNotes)
        {
            // Stored grid views are not the notes' job.
            vrpNotes.IsViewControl = false;
            vrpHost.Controls.Add(vrpNotes);
            vrpHost.Show();
            return vrpNotes;
        }

        private static void Write(Notes vrpNotes, string vrpButton, string vrpText)
        {
            // Ui.OnDialog runs the click and hands the Frm_Note it opens to the handler, which
            // fills in the text and saves.
            Ui.OnDialog<Frm_Note>(() => Ui.Click(vrpNotes, vrpButton), f =>
            {
                Ui.Find<MemoEdit>(f, "memNote").Text = vrpText;
                Ui.Click(f, "btnSave");
            });
        }

        [Fact]
        public void Notes_AddedSavedLoadedEditedRemovedAndDeleted()
        {
            TestDatabase.Create("elmeTia.Controls/Scripts/elmeTia.Controls.sql");
            // This name is recorded as the note's inserting and updating user.
            Cl_ProgramProperties.vrsUserName = "jan";
            using (Form vrlHost = new Form())
            {
                // A new object has no id yet: its notes wait for SaveNotes.
                Notes vrlNotes = Show(vrlHost, new Notes { ObjectType = 5 });
                Write(vrlNotes, "btnAdd", "Pierwsza");
                Write(vrlNotes, "btnAdd", "Druga");
                Assert.Equal(2, vrlNotes.GridView.RowCount);
                // Saving with id 7 ties the two pending notes to object 7 of type 5.
                vrlNotes.SaveNotes(7);
            }
            using (Form vrlHost = new Form())
            {
                // A list given ObjectId and ObjectType loads that object's saved notes in the
                // order they were added.
                Notes vrlNotes = Show(vrlHost, new Notes { ObjectId = 7, ObjectType = 5 });
                Assert.Equal(new[] { "Pierwsza", "Druga" }, vrlNotes.DataSource.Select(n => n.Note));
                Assert.Equal("jan", vrlNotes.DataSource.First().UserNameInsert);

                // Row 1 ("Druga") is edited and row 0 ("Pierwsza") removed, so one note,
                // "Zmieniona", remains.
                vrlNotes.GridView.FocusedRowHandle = 1;
                Write(vrlNotes, "btnEdit", "Zmieniona");
                vrlNotes.GridView.FocusedRowHandle = 0;
                Ui.Click(vrlNotes, "btnRemove");
                // The edit and the removal reach the database only on SaveNotes.
                vrlNotes.SaveNotes(7);
                ClE_Note vrlNote = vrlNotes.DataSource.Single();
                Assert.Equal("Zmieniona", vrlNote.Note);
                Assert.Equal("jan", vrlNote.UserNameUpdate);
                Assert.NotNull(vrlNote.Timestamp);

                // DeleteNotes removes all notes of object 7, leaving the list empty.
                vrlNotes.DeleteNotes(7);
                Assert.Empty(vrlNotes.DataSource);
            }
        }

        [Fact]
        public void WithoutEditRights_ButtonsAreHidden_AndTheNoteIsOnlyShown()
        {
            using (Form vrlHost = new Form())
            {
                Notes vrlNotes = Show(vrlHost, new Notes { AllowEdit = false });
                // Add stays visible even without edit rights.
                Assert.True(vrlNotes.ButtonAddVisibility);
                Assert.False(vrlNotes.ButtonEditVisibility || vrlNotes.ButtonDeleteVisibility);
                vrlNotes.DataSource = new List<ClE_Note> { new ClE_Note { Note = "Treść" } };

                // Start from the opposite of the expected values, so the asserts prove the dialog
                // set them.
                bool vrlReadOnly = false, vrlSaveVisible = true;
                Ui.OnDialog<Frm_Note>(vrlNotes.DoubleClickRow, f =>
                {
                    vrlReadOnly = Ui.Find<MemoEdit>(f, "memNote").Properties.ReadOnly;
                    vrlSaveVisible = Ui.Find<SimpleButton>(f, "btnSave").Visible;
                    // Cancel closes the dialog without saving, so the note text stays "Treść".
                    Ui.Click(f, "btnCancel");
                });
                Assert.True(vrlReadOnly);
                Assert.False(vrlSaveVisible);
                Assert.Equal("Treść", vrlNotes.DataSource.Single().Note);
            }
            using (Form vrlHost = new Form())
            {
                // A view-only list turns on FullGrid.
                Assert.True(Show(vrlHost, new Notes { ViewOnly = true }).FullGrid);
            }
        }
    }
}
