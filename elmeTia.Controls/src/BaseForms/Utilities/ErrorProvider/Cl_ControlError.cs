#region namespace

using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.DXErrorProvider;
using elmeTia.Controls.Utilities;

#endregion namespace

namespace elmeTia.Controls.BaseForms.Utilities.ErrorProvider
{
    /// <summary>
    /// Klasa używana do ustawiania errorów dla kontrolki
    /// </summary>
    /// <typeparam name="T">Typ kontrolki</typeparam>
    public class Cl_ControlError<T>
    {
        #region properties
        /// <summary>
        /// Kontrolka z błędem
        /// </summary>
        public T Control { get; set; }

        /// <summary>
        /// Typ walidacji
        /// </summary>
        public E_ErrorType ErrorType { get; set; }

        /// <summary>
        /// Metoda sprawdzające błąd
        /// </summary>
        public Func<bool> MethodToCheck { get; set; }

        /// <summary>
        /// Wiadomość w przypadku wystąpienia błędu
        /// </summary>
        public string ErrorMessage { get; set; }

        /// <summary>
        /// Wiadomość w przypadku wystąpienia błędu
        /// </summary>
        public Func<string> DynamicErrorMessage { get; set; }

        #endregion properties

        #region public methods

        /// <summary>
        /// Metoda sprawdzająca czy wystąpił błąd i ustawiająca go w errorProviderze
        /// </summary>
        /// <param name="vrpShowError">Czy błąd ma być wyświetlony</param>
        /// <param name="vrpErrorProvider">ErrorProvider w którym będzie ustawiany błąd</param>
        /// <returns>Czy wystąpił błąd</returns>
        public bool CheckAndSetError(bool vrpShowError, DXErrorProvider vrpErrorProvider)
        {
            // Nothing happens when there is no check method or when the check reports no error.
            if (MethodToCheck != null && MethodToCheck())
            {
                if (ErrorMessage == null && DynamicErrorMessage == null)
                {
                    throw new ArgumentException("Nie wypełniono ani pola ErrorMessage ani DynamicErrorMessage");
                }

                // Forms, user controls and buttons cannot take the icon, so the error goes to a
                // message box instead, and only when vrpShowError is set.
                if (!CanProvideError())
                {
                    if (vrpShowError)
                    {
                        if (DynamicErrorMessage != null)
                        {
                            ErrorMessage = DynamicErrorMessage();
                        }
                        // Ensures one trailing period: "Bad value" becomes "Bad value." and
                        // "Done." stays as is. An empty message throws here.
                        var errorMessage = ErrorMessage.Last() == '.' ? ErrorMessage : ErrorMessage + ".";
                        Cl_Message.Messages.Error(errorMessage);
                        return true;
                    }
                }
                else
                {
                    // A control that already shows an error of this type is left as it is and the
                    // method returns false.
                    var errorControls = vrpErrorProvider.GetControlsWithError(ErrorType);

                    if (!errorControls.Any(c => c == Control as Control))
                    {
                        if (DynamicErrorMessage != null)
                        {
                            ErrorMessage = DynamicErrorMessage();
                        }
                        vrpErrorProvider.SetError(Control as Control, ErrorMessage, ErrorType);
                        // The icon is placed to the right, centred vertically on the control.
                        vrpErrorProvider.SetIconAlignment(Control as Control, ErrorIconAlignment.MiddleRight);
                        return true;
                    }
                }
            }
            // Also reached when the error was hidden because vrpShowError was false.
            return false;
        }

        #endregion public methods

        #region private methods

        /// <summary>
        /// Czy kontrolka może mieć ustawiony error
        /// </summary>
        /// <returns>True, gdy kontrolka może mieć ustawiony błąd</returns>
        public bool CanProvideError()
        {
            // Controls that are none of these three types can take the error icon.
            return !(Control is UserControl) && !(Control is Form) && !(Control is Button);
        }

        #endregion private methods
    }
}
