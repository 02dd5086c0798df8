/*
 * Dialog for entering or viewing one note, built in code on top of Frm_BaseForm with a single memo
 * editor. The base form's save and cancel buttons follow the memo in tab order, and validation
 * rejects empty text.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using elmeTia.Controls.BaseForms.Presenter;
using elmeTia.Controls.BaseForms.Utilities.ErrorProvider;
using elmeTia.Controls.BaseForms.View;

namespace elmeTia.Controls.BaseNotes.View
{
    /// <summary>
    /// Okno treści jednej uwagi.
    /// </summary>
    public class Frm_Note : Frm_BaseForm
    {
        private readonly MemoEdit memNote = new MemoEdit();

        public Frm_Note(string vrpNote)
        {
            Text = "Uwaga";
            UseLoader = false;
            ClientSize = new Size(400, 250);
            memNote.Name = "memNote";
            memNote.Location = new Point(12, 12);
            memNote.Size = new Size(376, 190);
            // Anchored on all four sides, so the memo resizes with the window.
            memNote.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            memNote.TabIndex = 0;
            btnSave.TabIndex = 1;
            btnCancel.TabIndex = 2;
            memNote.Text = vrpNote;
            Controls.Add(memNote);
        }

        public string Note
        {
            // Trimming turns text made only of spaces into an empty string, which the TextEmpty
            // rule then rejects.
            get { return memNote.Text.Trim(); }
        }

        protected override ClP_BaseForm CreatePresenter()
        {
            return new ClP_BaseListForm(this);
        }

        protected override I_ErrorProvider<Control> CreateValidation()
        {
            // The single rule makes the dialog refuse empty note text, using the message shown to
            // the user.
            return new Cl_ErrorProvider().AddValidation(memNote, E_Validation.TextEmpty, "Wpisz treść uwagi");
        }
    }
}
