/*
 * Extension methods that let callers pass E_ErrorType to a DevExpress DXErrorProvider, converting
 * each value to ErrorType before delegating to the provider's own overloads.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors.DXErrorProvider;

namespace elmeTia.Controls.BaseForms.Utilities.ErrorProvider
{
    /// <summary>
    /// Przekłada E_ErrorType na ErrorType dostawcy błędów DevExpress.
    /// </summary>
    public static class Cl_ErrorProviderExtensions
    {
        public static IEnumerable<Control> GetControlsWithError(this DXErrorProvider vrpProvider, E_ErrorType vrpErrorType)
        {
            return vrpProvider.GetControlsWithError(ToErrorType(vrpErrorType));
        }

        public static void SetError(this DXErrorProvider vrpProvider, Control vrpControl, string vrpText, E_ErrorType vrpErrorType)
        {
            vrpProvider.SetError(vrpControl, vrpText, ToErrorType(vrpErrorType));
        }

        private static ErrorType ToErrorType(E_ErrorType vrpErrorType)
        {
            // The conversion goes by name, not by number: E_ErrorType.Warning becomes "Warning"
            // through ToString and then ErrorType.Warning. A name with no matching ErrorType
            // member makes Enum.Parse throw ArgumentException.
            return (ErrorType)Enum.Parse(typeof(ErrorType), vrpErrorType.ToString());
        }
    }
}
