/*
 * Fluent validation contract for controls of type T. Each AddValidation overload registers a rule
 * and returns the provider, so calls can be chained, as Frm_Note does with a single TextEmpty
 * rule. CheckErrors and the two getters report the result.
 */
using System;
using System.Collections.Generic;

namespace elmeTia.Controls.BaseForms.Utilities.ErrorProvider
{
    /// <summary>
    /// Walidacja kontrolek formatki.
    /// </summary>
    public interface I_ErrorProvider<T>
    {
        IEnumerable<T> GetAllControlsWithErrors();

        IEnumerable<T> GetAllControlsWithWarnings();

        bool CheckErrors();

        I_ErrorProvider<T> AddionalErrorProvider(I_ErrorProvider<T> vrpErrorProvider);

        /// <summary>
        /// Unless the caller passes a severity, these declarations default to Critical.
        /// </summary>
        I_ErrorProvider<T> AddValidation(T vrpControl, E_Validation vrpValidation, string vrpValidationText, E_ErrorType vrpErrorType = E_ErrorType.Critical);

        I_ErrorProvider<T> AddValidation(T vrpControl, Func<bool> vrpFunc, string vrpValidationText, E_ErrorType vrpErrorType = E_ErrorType.Critical);

        /// <summary>
        /// This overload takes the message from a function instead of a fixed string, for text that
        /// depends on current values.
        /// </summary>
        I_ErrorProvider<T> AddValidation(T vrpControl, Func<bool> vrpFunc, Func<string> vrpValidationFunction, E_ErrorType vrpErrorType = E_ErrorType.Critical);

        /// <summary>
        /// The IEnumerable overloads attach one rule and one message to several controls at once.
        /// </summary>
        I_ErrorProvider<T> AddValidation(IEnumerable<T> vrpControls, E_Validation vrpValidation, string vrpValidationText, E_ErrorType vrpErrorType = E_ErrorType.Critical);

        I_ErrorProvider<T> AddValidation(IEnumerable<T> vrpControls, Func<bool> vrpFunc, string vrpValidationText, E_ErrorType vrpErrorType = E_ErrorType.Critical);

        I_ErrorProvider<T> AddValidation(IEnumerable<T> vrpControls, Func<bool> vrpFunc, Func<string> vrpValidationFunction, E_ErrorType vrpErrorType = E_ErrorType.Critical);
    }
}
