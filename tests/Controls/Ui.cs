using System;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using elmeTia.Controls.BaseForms.Interface;

namespace Tests.Controls
{
    /// <summary>Drives modal dialogs of the controls from a timer on the test thread.</summary>
    internal static class Ui
    {
        /// <summary>Runs show(); once a TForm is shown and loaded, runs act on it, then closes it if still open.</summary>
        public static void OnDialog<TForm>(Action show, Action<TForm> act) where TForm : Form
        {
            Exception vrlError = null;
            Timer vrlTimer = new Timer { Interval = 50 };
            vrlTimer.Tick += (s, e) =>
            {
                TForm vrlForm = Application.OpenForms.OfType<TForm>().FirstOrDefault(f => f.Visible && !(f is I_BaseForm && ((I_BaseForm)f).IsLoading));
                if (vrlForm == null) return;
                vrlTimer.Dispose();
                try { act(vrlForm); }
                catch (Exception ex) { vrlError = ex; }
                if (vrlForm.Visible && vrlForm.DialogResult == DialogResult.None) vrlForm.DialogResult = DialogResult.Abort;
            };
            vrlTimer.Start();
            show();
            vrlTimer.Dispose();
            if (vrlError != null) ExceptionDispatchInfo.Capture(vrlError).Throw();
        }

        public static T Find<T>(Control vrpRoot, string vrpName) where T : Control
        {
            return (T)vrpRoot.Controls.Find(vrpName, true).First();
        }

        public static void Click(Control vrpRoot, string vrpName)
        {
            Find<Button>(vrpRoot, vrpName).PerformClick();
        }
    }
}
