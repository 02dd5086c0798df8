// Stand-in for DevExpress XtraEditors.DXErrorProvider: an ErrorProvider that remembers the ErrorType of each marked control.
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraEditors.DXErrorProvider
{
    public enum ErrorType { None, Default, Information, Warning, Critical }

    public class DXErrorProvider : ErrorProvider
    {
        private readonly Dictionary<Control, ErrorType> vrcErrors = new Dictionary<Control, ErrorType>();

        public DXErrorProvider() { }
        public DXErrorProvider(IContainer container) : base(container) { }

        /// <summary>Marks the control; an empty text clears its mark.</summary>
        public void SetError(Control control, string text, ErrorType errorType)
        {
            // Every error type shows the same WinForms icon here, while DevExpress shows a
            // different icon for each ErrorType.
            base.SetError(control, text);
            if (string.IsNullOrEmpty(text) || errorType == ErrorType.None) vrcErrors.Remove(control);
            else vrcErrors[control] = errorType;
        }

        public IList<Control> GetControlsWithError(ErrorType errorType)
        {
            return vrcErrors.Where(e => e.Value == errorType).Select(e => e.Key).ToList();
        }

        public void ClearErrors()
        {
            vrcErrors.Clear();
            Clear();
        }
    }
}
