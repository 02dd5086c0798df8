/*
 * Shows DevExpress message boxes titled with the ProgramName of an injected I_ProgramName, and
 * normalises each text's ending punctuation first. Message, Error and Warning all pass through the
 * icon-taking Message. Question goes through the icon-taking Question overload. Both run the text
 * through the virtual AddWhitespaceCharacterAtTheEnd before display. The per-instance OwnerForm
 * chooses the parent window. When it is a Form and the caller is on another thread, the box is
 * shown through Invoke. Cl_Message.Messages exposes a shared instance.
 */
using System;
using elmeTia.Utilities.Utilities;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace elmeTia.Utilities
{
    /// <summary>
    /// Standardowe komunikaty programu.
    /// </summary>
    public class Cl_ProgramMessages
    {
        /// <summary>
        /// Nazwa programu.
        /// </summary>
        protected I_ProgramName vrcProgramName;

        /// <summary>
        /// Only the reference is stored, and ProgramName is read again for every box. A name change
        /// after construction therefore shows up in later captions, and a null argument fails only
        /// when the first box is displayed.
        /// </summary>
        public Cl_ProgramMessages(I_ProgramName vrpProgramName)
        {
            this.vrcProgramName = vrpProgramName;
        }

        /// <summary>
        /// Standardowa metoda wyświetlania komunikatu.
        /// </summary>
        /// <param name="vrpMessage">Treść komunikatu.</param>
        /// <param name="vrpIcon">Ikona komunikatu.</param>
        /// <param name="vrpWhitespaceCharAtEnd">Znak, którym zakończony będzie komunikat.</param>
        public void Message(string vrpMessage, MessageBoxIcon vrpIcon,
            E_WhitespaceCharacterType vrpWhitespaceCharAtEnd = E_WhitespaceCharacterType.Dot)
        {
            // Punctuation is fixed before the thread check, so the Invoke closure captures the
            // finished text.
            string vrlMessage = AddWhitespaceCharacterAtTheEnd(vrpMessage, vrpWhitespaceCharAtEnd);

            if (OwnerForm != null)
            {
                // A non-Form owner, or a Form already on its own thread, takes the direct branch.
                // Only a Form reached from another thread is marshalled.
                if (OwnerForm is Form && (OwnerForm as Form).InvokeRequired)
                {
                    Form vrlForm = OwnerForm as Form;
                    vrlForm.Invoke(new Action(() => XtraMessageBox.Show(OwnerForm, vrlMessage, vrcProgramName.ProgramName, MessageBoxButtons.OK, vrpIcon)));
                }
                else
                {
                    XtraMessageBox.Show(OwnerForm, vrlMessage, vrcProgramName.ProgramName, MessageBoxButtons.OK, vrpIcon);
                }
            }
            else
            {
                XtraMessageBox.Show(vrlMessage, vrcProgramName.ProgramName, MessageBoxButtons.OK, vrpIcon);
            }
        }

        /// <summary>
        /// Information box with the Asterisk icon.
        /// </summary>
        public void Message(string vrpMessage,  E_WhitespaceCharacterType vrpWhitespaceCharAtEnd = E_WhitespaceCharacterType.Dot)
        {
            this.Message(vrpMessage, MessageBoxIcon.Asterisk, vrpWhitespaceCharAtEnd);
        }

        /// <summary>
        /// Error box with the Hand icon.
        /// </summary>
        public void Error(string vrpMessage, E_WhitespaceCharacterType vrpWhitespaceCharAtEnd = E_WhitespaceCharacterType.Dot)
        {
            this.Message(vrpMessage, MessageBoxIcon.Hand, vrpWhitespaceCharAtEnd);
        }

        /// <summary>
        /// Warning box with the Exclamation icon.
        /// </summary>
        public void Warning(string vrpMessage, E_WhitespaceCharacterType vrpWhitespaceCharAtEnd = E_WhitespaceCharacterType.Dot)
        {
            this.Message(vrpMessage, MessageBoxIcon.Exclamation, vrpWhitespaceCharAtEnd);
        }

        /// <summary>
        /// Questions default to ending with '?', while the other methods default to '.'.
        /// </summary>
        public bool Question(string vrpMessage, E_WhitespaceCharacterType vrpWhitespaceCharAtEnd = E_WhitespaceCharacterType.QuestionMark)
        {
            return this.Question(vrpMessage, MessageBoxIcon.Question, vrpWhitespaceCharAtEnd);
        }

        public bool Question(string vrpMessage, MessageBoxIcon vrpIcon, E_WhitespaceCharacterType vrpWhitespaceCharAtEnd = E_WhitespaceCharacterType.QuestionMark)
        {
            DialogResult vrlDialog = DialogResult.None;
            // The question text is normalised the same way as messages, but its default ending is
            // '?'.
            string vrlQuestion = AddWhitespaceCharacterAtTheEnd(vrpMessage, vrpWhitespaceCharAtEnd);

            if (OwnerForm != null)
            {
                if (OwnerForm is Form && (OwnerForm as Form).InvokeRequired)
                {
                    Form vrlForm = OwnerForm as Form;
                    vrlDialog = (DialogResult)vrlForm.Invoke(new Func<DialogResult>(() => XtraMessageBox.Show(OwnerForm, vrlQuestion, vrcProgramName.ProgramName, MessageBoxButtons.YesNo, vrpIcon)));
                }
                else
                {
                    vrlDialog = XtraMessageBox.Show(OwnerForm, vrlQuestion, vrcProgramName.ProgramName, MessageBoxButtons.YesNo, vrpIcon);
                }
            }
            else
            {
                vrlDialog = XtraMessageBox.Show(vrlQuestion, vrcProgramName.ProgramName, MessageBoxButtons.YesNo, vrpIcon);
            }

            // Only Yes returns true; No returns false.
            return vrlDialog == DialogResult.Yes;
        }

        /// <summary>
        /// Dodaje odpowiedni znak na końcu komunikatu.
        /// </summary>
        /// <param name="vrpMessage">Treść komunikatu.</param>
        /// <param name="vrpWhitespaceCharType">Znak, którym zakończony będzie komunikat.</param>
        /// <returns></returns>
        protected virtual string AddWhitespaceCharacterAtTheEnd(string vrpMessage, E_WhitespaceCharacterType vrpWhitespaceCharType = E_WhitespaceCharacterType.Dot)
        {
            // Trimming comes first, so a null message throws here. For example, "  Zapisano  "
            // becomes "Zapisano", and the Dot ending then gives "Zapisano.".
            string vrlMessage = vrpMessage.Trim();

            // With None, the trimmed text is returned as is. Empty or whitespace-only input comes
            // back as an empty string without any mark added.
            if (vrpWhitespaceCharType != E_WhitespaceCharacterType.None && vrlMessage.Length > 0)
            {
                char vrlLastCharacter = vrlMessage[vrlMessage.Length - 1];
                // An existing final '.', '!' or '?' is kept even when a different mark was
                // requested. For example, "Gotowe!" with QuestionMark stays "Gotowe!".
                if (vrlLastCharacter != '.' && vrlLastCharacter != '!' && vrlLastCharacter != '?')
                {
                    switch (vrpWhitespaceCharType)
                    {
                        case E_WhitespaceCharacterType.Dot:
                            vrlMessage += ".";
                            break;
                        case E_WhitespaceCharacterType.ExclamationMark:
                            vrlMessage += "!";
                            break;
                        case E_WhitespaceCharacterType.QuestionMark:
                            vrlMessage += "?";
                            break;
                        default:
                            // Any other enum value throws, but only when the text lacks one of the
                            // three ending marks. Text that already ends with one returns before
                            // reaching this switch.
                            throw new ArgumentException("Podany typ znaku jest nieobsługiwany.");
                    }
                }
            }

            return vrlMessage;
        }

        /// <summary>
        /// Okno, w którym ma zostać wyświetlony komunikat. Jeżeli wartość jest null komunikat zostanie wyświetlony na pulpicie.
        /// </summary>
        public IWin32Window OwnerForm { get; set; }
    }
}
