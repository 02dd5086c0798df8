/*
 * Provides static DevExpress message boxes: information (Asterisk), error (Hand), warning
 * (Exclamation) and Yes/No questions. Each comes in a form titled with
 * Cl_ProgramProperties.vrsProgramName and a form that takes an explicit title. Every method
 * follows the same path on the shared OwnerForm. With no owner, the box has no parent window. When
 * the owner is a Form and the caller is on another thread, the box is marshalled to the form's
 * thread with Invoke. Otherwise it is shown directly with the owner. Questions return true only
 * for Yes.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace elmeTia.Utilities
{
    /// <summary>
    /// The true argument makes any reference from non-obsolete code a compile error rather than a
    /// warning, so these members are reachable only from code that is itself marked obsolete.
    /// </summary>
    [Obsolete("1.0.0.9 - Używać klasy Cl_ProgramMessages.", true)]
    public static class Cl_Messages
    {
        /// <summary>
        /// Shows an OK box with the Asterisk icon, titled with the static program name.
        /// </summary>
        public static void Message(string vrpMessage)
        {
            if (OwnerForm != null)
            {
                // The 'is Form' test is needed because OwnerForm can be any IWin32Window. A
                // non-Form owner never goes through Invoke and is always used on the calling
                // thread.
                if (OwnerForm is System.Windows.Forms.Form && (OwnerForm as System.Windows.Forms.Form).InvokeRequired)
                {
                    System.Windows.Forms.Form vrlForm = OwnerForm as System.Windows.Forms.Form;
                    // Control.Invoke blocks until the box is closed on the form's thread, so the
                    // caller waits just as it does in the direct branches.
                    vrlForm.Invoke(new Action(() => XtraMessageBox.Show(OwnerForm, vrpMessage, Cl_ProgramProperties.vrsProgramName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk)));
                }
                else
                {
                    XtraMessageBox.Show(OwnerForm, vrpMessage, Cl_ProgramProperties.vrsProgramName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            else
            {
                // With no owner set, the box is shown without a parent window.
                XtraMessageBox.Show(vrpMessage, Cl_ProgramProperties.vrsProgramName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Same three-way path as Message, but uses the Hand icon.
        /// </summary>
        public static void Error(string vrpMessage)
        {
            if (OwnerForm != null)
            {
                if (OwnerForm is System.Windows.Forms.Form && (OwnerForm as System.Windows.Forms.Form).InvokeRequired)
                {
                    System.Windows.Forms.Form vrlForm = OwnerForm as System.Windows.Forms.Form;
                    vrlForm.Invoke(new Action(() => XtraMessageBox.Show(OwnerForm, vrpMessage, Cl_ProgramProperties.vrsProgramName, MessageBoxButtons.OK, MessageBoxIcon.Hand)));
                }
                else
                {
                    XtraMessageBox.Show(OwnerForm, vrpMessage, Cl_ProgramProperties.vrsProgramName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
            else
            {
                XtraMessageBox.Show(vrpMessage, Cl_ProgramProperties.vrsProgramName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Same three-way path as Message, but uses the Exclamation icon.
        /// </summary>
        public static void Warning(string vrpMessage)
        {
            if (OwnerForm != null)
            {
                if (OwnerForm is System.Windows.Forms.Form && (OwnerForm as System.Windows.Forms.Form).InvokeRequired)
                {
                    System.Windows.Forms.Form vrlForm = OwnerForm as System.Windows.Forms.Form;
                    vrlForm.Invoke(new Action(() => XtraMessageBox.Show(OwnerForm, vrpMessage, Cl_ProgramProperties.vrsProgramName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation)));
                }
                else
                {
                    XtraMessageBox.Show(OwnerForm, vrpMessage, Cl_ProgramProperties.vrsProgramName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
            else
            {
                XtraMessageBox.Show(vrpMessage, Cl_ProgramProperties.vrsProgramName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// The public question always uses the Question icon. The private overload accepts another
        /// icon, but only this method calls it.
        /// </summary>
        public static bool Question(string vrpMessage)
        {
            return Question(vrpMessage, MessageBoxIcon.Question);
        }

        /// <summary>
        /// The result starts as None, and only the branch that runs assigns the real answer.
        /// </summary>
        private static bool Question(string vrpMessage, MessageBoxIcon vrpIkona)
        {
            DialogResult vrlDialog = DialogResult.None;

            if (OwnerForm != null)
            {
                if (OwnerForm is System.Windows.Forms.Form && (OwnerForm as System.Windows.Forms.Form).InvokeRequired)
                {
                    System.Windows.Forms.Form vrlForm = OwnerForm as System.Windows.Forms.Form;
                    // Invoke returns object, so the DialogResult produced by the lambda has to be
                    // cast back.
                    vrlDialog = (DialogResult)vrlForm.Invoke(new Func<DialogResult>(() => XtraMessageBox.Show(OwnerForm, vrpMessage, Cl_ProgramProperties.vrsProgramName, MessageBoxButtons.YesNo, vrpIkona)));
                }
                else
                {
                    vrlDialog = XtraMessageBox.Show(OwnerForm, vrpMessage, Cl_ProgramProperties.vrsProgramName, MessageBoxButtons.YesNo, vrpIkona);
                }
            }
            else
            {
                vrlDialog = XtraMessageBox.Show(vrpMessage, Cl_ProgramProperties.vrsProgramName, MessageBoxButtons.YesNo, vrpIkona);
            }

            // No, or any result other than Yes, gives false.
            return vrlDialog == DialogResult.Yes;
        }

        /// <summary>
        /// From here on, the overloads take the title as an argument instead of reading
        /// Cl_ProgramProperties.vrsProgramName. They otherwise follow the same owner and thread
        /// path.
        /// </summary>
        public static void Message(string vrpMessage, string vrpProgramName)
        {
            if (OwnerForm != null)
            {
                if (OwnerForm is System.Windows.Forms.Form && (OwnerForm as System.Windows.Forms.Form).InvokeRequired)
                {
                    System.Windows.Forms.Form vrlForm = OwnerForm as System.Windows.Forms.Form;
                    vrlForm.Invoke(new Action(() => XtraMessageBox.Show(OwnerForm, vrpMessage, vrpProgramName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk)));
                }
                else
                {
                    XtraMessageBox.Show(OwnerForm, vrpMessage, vrpProgramName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            else
            {
                XtraMessageBox.Show(vrpMessage, vrpProgramName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Error box with an explicit title and the Hand icon.
        /// </summary>
        public static void Error(string vrpMessage, string vrpProgramName)
        {
            if (OwnerForm != null)
            {
                if (OwnerForm is System.Windows.Forms.Form && (OwnerForm as System.Windows.Forms.Form).InvokeRequired)
                {
                    System.Windows.Forms.Form vrlForm = OwnerForm as System.Windows.Forms.Form;
                    vrlForm.Invoke(new Action(() => XtraMessageBox.Show(OwnerForm, vrpMessage, vrpProgramName, MessageBoxButtons.OK, MessageBoxIcon.Hand)));
                }
                else
                {
                    XtraMessageBox.Show(OwnerForm, vrpMessage, vrpProgramName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
            else
            {
                XtraMessageBox.Show(vrpMessage, vrpProgramName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Warning box with an explicit title and the Exclamation icon.
        /// </summary>
        public static void Warning(string vrpMessage, string vrpProgramName)
        {
            if (OwnerForm != null)
            {
                if (OwnerForm is System.Windows.Forms.Form && (OwnerForm as System.Windows.Forms.Form).InvokeRequired)
                {
                    System.Windows.Forms.Form vrlForm = OwnerForm as System.Windows.Forms.Form;
                    vrlForm.Invoke(new Action(() => XtraMessageBox.Show(OwnerForm, vrpMessage, vrpProgramName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation)));
                }
                else
                {
                    XtraMessageBox.Show(OwnerForm, vrpMessage, vrpProgramName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
            else
            {
                XtraMessageBox.Show(vrpMessage, vrpProgramName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Yes/No question with an explicit title. It passes the Question icon to the private
        /// overload below.
        /// </summary>
        public static bool Question(string vrpMessage, string vrpProgramName)
        {
            return Question(vrpMessage, vrpProgramName, MessageBoxIcon.Question);
        }

        /// <summary>
        /// Same logic as the untitled private Question, but shows vrpProgramName as the caption.
        /// </summary>
        private static bool Question(string vrpMessage, string vrpProgramName, MessageBoxIcon vrpIkona)
        {
            DialogResult vrlDialog = DialogResult.None;

            if (OwnerForm != null)
            {
                if (OwnerForm is System.Windows.Forms.Form && (OwnerForm as System.Windows.Forms.Form).InvokeRequired)
                {
                    System.Windows.Forms.Form vrlForm = OwnerForm as System.Windows.Forms.Form;
                    vrlDialog = (DialogResult)vrlForm.Invoke(new Func<DialogResult>(() => XtraMessageBox.Show(OwnerForm, vrpMessage, vrpProgramName, MessageBoxButtons.YesNo, vrpIkona)));
                }
                else
                {
                    vrlDialog = XtraMessageBox.Show(OwnerForm, vrpMessage, vrpProgramName, MessageBoxButtons.YesNo, vrpIkona);
                }
            }
            else
            {
                vrlDialog = XtraMessageBox.Show(vrpMessage, vrpProgramName, MessageBoxButtons.YesNo, vrpIkona);
            }

            return vrlDialog == DialogResult.Yes;
        }

        /// <summary>
        /// This is the only overload where the caller picks the icon of an OK box. For example,
        /// passing MessageBoxIcon.Hand makes it show the same box as Error(message, title).
        /// </summary>
        public static void Message(string vrpMessage, string vrpProgramName, MessageBoxIcon vrpIcon)
        {
            if (OwnerForm != null)
            {
                if (OwnerForm is System.Windows.Forms.Form && (OwnerForm as System.Windows.Forms.Form).InvokeRequired)
                {
                    System.Windows.Forms.Form vrlForm = OwnerForm as System.Windows.Forms.Form;
                    vrlForm.Invoke(new Action(() => XtraMessageBox.Show(OwnerForm, vrpMessage, vrpProgramName, MessageBoxButtons.OK, vrpIcon)));
                }
                else
                {
                    XtraMessageBox.Show(OwnerForm, vrpMessage, vrpProgramName, MessageBoxButtons.OK, vrpIcon);
                }
            }
            else
            {
                XtraMessageBox.Show(vrpMessage, vrpProgramName, MessageBoxButtons.OK, vrpIcon);
            }
        }

        /// <summary>
        /// To okno jest używane w razie potrzeby przekazywania okna wyższego z wyświetlaną wiadomością
        /// </summary>
        public static IWin32Window OwnerForm { get; set; }
    }

    
}
