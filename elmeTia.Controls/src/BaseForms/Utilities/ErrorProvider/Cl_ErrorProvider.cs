/*
 * Registers validation rules for controls and checks them on demand against a DevExpress
 * DXErrorProvider. Each rule pairs a control with a predicate, a fixed or computed message and an
 * error type. The AddValidation overloads only append rules to an ordered list and return the same
 * instance so calls can be chained. CheckErrors clears the provider, walks the rules in
 * registration order and then asks any chained providers to check themselves. The Get methods read
 * the provider afterwards, so they reflect only the latest CheckErrors call.
 */
using System;
using System.Collections.Generic;
using DevExpress.XtraEditors.DXErrorProvider;
using System.Windows.Forms;

namespace elmeTia.Controls.BaseForms.Utilities.ErrorProvider
{
    /// <summary>
    /// Rules are kept in registration order, which matters because a reporting rule whose
    /// CanProvideError is false turns display off for every rule after it. Adding the same control
    /// twice keeps both rules.
    /// </summary>
    public  class Cl_ErrorProvider : I_ErrorProvider<Control> 
        // kontener do trzymania powiązań kontrolek z metodami sprawdzajacymi
        // oraz komunikatami wyświetlanymi w przypadku braku spełnienia warunku.
        // Dodatkowo udostepnia metody do walidacji (sprawdzania błedów)
    {
        /// <summary>
        /// lista powiazań z danymi
        /// </summary>
        private readonly List<Cl_ControlError<Control>> vrcConnections = new List<Cl_ControlError<Control>>();

        /// <summary>
        /// Error Provider z bibliotek DevExpress
        /// </summary>
        private readonly DXErrorProvider vrcErrorProvider = new DXErrorProvider();

        /// <summary>
        /// Dodatkowe provaidery
        /// </summary>
        private readonly List<I_ErrorProvider<Control>> vrcAddionalErrorProviders =
            new List<I_ErrorProvider<Control>>();

        /// <summary>
        /// Metoda zwracająca wszystkie kontrolki z ostrzeżeniami
        /// </summary>
        /// <returns></returns>
        public IEnumerable<Control> GetAllControlsWithWarnings()
        {
            // Reads the DevExpress provider's current state, so it is empty until CheckErrors runs
            // and covers only this instance's own rules, not the additional providers.
            return vrcErrorProvider.GetControlsWithError(ErrorType.Warning);
        }


        /// <summary>
        /// Metoda zwracająca wszystkie kontrolki z błędami
        /// </summary>
        /// <returns></returns>
        public IEnumerable<Control> GetAllControlsWithErrors()
        {
            // Same source as the warning list, filtered to Critical, so it also depends on the
            // latest CheckErrors call.
            return vrcErrorProvider.GetControlsWithError(ErrorType.Critical);
        }


        /// <summary>
        /// Dodaje metodę walidacyjną dla podanej kontrolki.
        /// </summary>
        /// <param name="vrpControl"></param>
        /// <param name="vrpValidation"></param>
        /// <param name="vrpValidationText"></param>
        /// <param name="vrpErrorType"></param>
        /// <returns></returns>
        public I_ErrorProvider<Control> AddValidation(Control vrpControl, E_Validation vrpValidation,
                                                      string vrpValidationText,
                                                      E_ErrorType vrpErrorType = E_ErrorType.Critical)
        {
            // Every predicate below casts the control to BaseEdit, so the type is checked once
            // here. Through the collection overload, a throw here leaves the earlier controls
            // already registered.
            if (!(vrpControl is DevExpress.XtraEditors.BaseEdit))
                throw new ArgumentException(
                    "Kontrolka podczas dodawania walidacji z enumeratiorem E_Validation musi być typu BaseEdit");

            // The lambdas capture the control and read EditValue or Text when CheckErrors runs,
            // not now. A value not listed in the switch registers nothing but still returns this.
            switch (vrpValidation)
            {

                case E_Validation.EditValueNull:
                    // A predicate returning true means the rule is broken, for example an editor
                    // whose EditValue is null.
                    AddValidation(vrpControl, () => (vrpControl as DevExpress.XtraEditors.BaseEdit).EditValue == null,
                                  vrpValidationText, vrpErrorType);
                    break;
                case E_Validation.EditValueNullOrZero:
                    AddValidation(vrpControl,
                                  () =>
                                  (vrpControl as DevExpress.XtraEditors.BaseEdit).EditValue == null ||
                                  Convert.ToDouble((vrpControl as DevExpress.XtraEditors.BaseEdit).EditValue) == 0,
                                  vrpValidationText, vrpErrorType);
                    break;
                case E_Validation.EditValueLessThanZero:
                    // Zero passes here: EditValue 0 gives 0 < 0, which is false, while -1 fails.
                    // Null fails as in the other numeric rules.
                    AddValidation(vrpControl,
                                  () =>
                                  (vrpControl as DevExpress.XtraEditors.BaseEdit).EditValue == null ||
                                  Convert.ToDouble((vrpControl as DevExpress.XtraEditors.BaseEdit).EditValue) < 0,
                                  vrpValidationText, vrpErrorType);
                    break;
                case E_Validation.EditValueLessOrEqualsZero:
                    // Unlike the previous rule, 0 also fails, so only values above zero pass.
                    AddValidation(vrpControl,
                                  () =>
                                  (vrpControl as DevExpress.XtraEditors.BaseEdit).EditValue == null ||
                                  Convert.ToDouble((vrpControl as DevExpress.XtraEditors.BaseEdit).EditValue) <= 0,
                                  vrpValidationText, vrpErrorType);
                    break;
                case E_Validation.TextEmpty:
                    // Checks the display text rather than EditValue. Whitespace-only text such as
                    // "   " trims to empty and fails.
                    AddValidation(vrpControl, () => string.IsNullOrEmpty(vrpControl.Text.Trim()),
                                  vrpValidationText, vrpErrorType);
                    break;
            }

            return this;
        }

        /// <summary>
        /// Dodaje metodę walidacyjną dla podanej kontrolki.
        /// </summary>
        /// <param name="vrpControl"></param>
        /// <param name="vrpFunc"></param>
        /// <param name="vrpValidationText"></param>
        /// <param name="vrpErrorType"></param>
        /// <returns></returns>
        public I_ErrorProvider<Control> AddValidation(Control vrpControl, 
            Func<bool> vrpFunc,
            string vrpValidationText, 
            E_ErrorType vrpErrorType = E_ErrorType.Critical)
        {
            // Only stores the rule; nothing is evaluated until CheckErrors runs. The fixed text
            // goes in ErrorMessage and DynamicErrorMessage stays unset.
            vrcConnections.Add(new Cl_ControlError<Control>
                {
                    Control = vrpControl,
                    ErrorMessage = vrpValidationText,
                    ErrorType = vrpErrorType,
                    MethodToCheck = vrpFunc
                });
            return this;
        }



        /// <summary>
        /// Dodaje metodę walidacyjną dla podanej kontrolki z dynamicznym tekstem.
        /// </summary>
        /// <param name="vrpControl"></param>
        /// <param name="vrpFunc"></param>
        /// <param name="vrpValidationFunction"></param>
        /// <param name="vrpErrorType"></param>
        /// <returns></returns>
        public I_ErrorProvider<Control> AddValidation(Control vrpControl, 
            Func<bool> vrpFunc,
            Func<string> vrpValidationFunction, 
            E_ErrorType vrpErrorType = E_ErrorType.Critical)
        {
            // The message function is stored in DynamicErrorMessage instead of a fixed
            // ErrorMessage, which stays unset.
            vrcConnections.Add(new Cl_ControlError<Control>
                {
                    Control = vrpControl,
                    DynamicErrorMessage = vrpValidationFunction,
                    ErrorType = vrpErrorType,
                    MethodToCheck = vrpFunc
                });
            return this;
        }


        /// <summary>
        /// Sprawdza wszystkie powiązania i wyświetla komunikaty przy odpowiednich kontrolkach.
        /// </summary>
        /// <returns>True jeżeli został wyświetlony jakikolwiek komunikat.</returns>
        public bool CheckErrors()
        {
            // Removes marks from the previous run, so controls that now pass lose their icon
            // instead of keeping a stale one.
            vrcErrorProvider.ClearErrors();

            // Passed to each rule and switched off once a reporting rule's CanProvideError is
            // false, so later rules are checked with display disabled.
            var vrlShowError = true;
            var vrlErrorsShown = false;

            foreach (var vrlControlError in vrcConnections)
            {
                // A rule returning true sets the overall result even when display was already off
                // for it.
                if (vrlControlError.CheckAndSetError(vrlShowError, vrcErrorProvider))
                {
                    vrlErrorsShown = true;
                    if (!vrlControlError.CanProvideError()) vrlShowError = false;
                }
            }

            // Every additional provider is checked, even after an error is already known. Their
            // results are combined with OR into the return value.
            foreach (var vrlErrorProvider in vrcAddionalErrorProviders)
            {
                var vrlResult = vrlErrorProvider.CheckErrors();
                if (!vrlErrorsShown)
                {
                    if (vrlResult)
                    {
                        vrlErrorsShown = true;
                    }
                }
            }

            return vrlErrorsShown;
        }

        /// <summary>
        /// Chained providers run after this instance's own rules on each CheckErrors call. Adding
        /// the same provider twice makes it run twice.
        /// </summary>
        public I_ErrorProvider<Control> AddionalErrorProvider(I_ErrorProvider<Control> vrpErrorProvider)
        {
            vrcAddionalErrorProviders.Add(vrpErrorProvider);
            return this;
        }



        /// <summary>
        /// Adds one rule per control with the same predicate and message function. The predicate
        /// does not receive the control, so all listed controls pass or fail together. For example,
        /// one predicate comparing two editors marks both when it returns true.
        /// </summary>
        public I_ErrorProvider<Control> AddValidation(IEnumerable<Control> vrpControls, Func<bool> vrpFunc, Func<string> vrpValidationFunction, 
            E_ErrorType vrpErrorType = E_ErrorType.Critical)
        {
            foreach (var vrlControl in vrpControls)
            {
                AddValidation(vrlControl,vrpFunc,vrpValidationFunction,vrpErrorType);
            }
            return this;
        }

        /// <summary>
        /// Delegates to the enum overload for each control, so each control gets its own predicate.
        /// A non-BaseEdit control throws after the controls before it were added.
        /// </summary>
        public I_ErrorProvider<Control> AddValidation(IEnumerable<Control> vrpControls, E_Validation vrpValidation, string vrpValidationText, E_ErrorType vrpErrorType = E_ErrorType.Critical)
        {
            foreach (var vrlControl in vrpControls)
            {
                AddValidation(vrlControl, vrpValidation, vrpValidationText, vrpErrorType);
            }
            return this;
        }

        /// <summary>
        /// Like the message-function overload but with fixed text, and again one shared predicate
        /// decides for every listed control.
        /// </summary>
        public I_ErrorProvider<Control> AddValidation(IEnumerable<Control> vrpControls, Func<bool> vrpFunc, string vrpValidationText, E_ErrorType vrpErrorType = E_ErrorType.Critical)
        {
            foreach (var vrlControl in vrpControls)
            {
                AddValidation(vrlControl, vrpFunc,vrpValidationText, vrpErrorType);
            }
            return this;
        }
    }
}
