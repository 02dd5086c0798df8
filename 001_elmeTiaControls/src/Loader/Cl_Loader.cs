using System;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using elmeTia.Controls.Loader.View;
using elmeTia.Utilities;

namespace elmeTia.Controls.Loader.Utilities
{
    /// <summary>
    /// Wykonuje akcję w osobnym wątku, pokazując w tym czasie okno oczekiwania.
    /// </summary>
    public class Cl_Loader
    {
        #region Fields
        private readonly Action<Cl_Loader> vrcAction;
        private readonly Cl_ProgramMessages vrcMessages;
        private Frm_Loader vrcForm;
        #endregion

        #region Constructors
        public Cl_Loader(Action<Cl_Loader> vrpAction)
            : this(null, vrpAction)
        { }

        /// <summary>
        /// Komunikaty vrpMessages są w czasie pracy pokazywane nad oknem oczekiwania.
        /// </summary>
        public Cl_Loader(Cl_ProgramMessages vrpMessages, Action<Cl_Loader> vrpAction)
        {
            vrcMessages = vrpMessages;
            vrcAction = vrpAction;
        }
        #endregion

        #region Methods
        public void Execute()
        {
            Execute("Trwa ładowanie danych...");
        }

        /// <summary>
        /// Uruchamia akcję i czeka na jej koniec; wyjątek akcji jest rzucany dalej.
        /// </summary>
        public void Execute(string vrpCaption)
        {
            Exception vrlError = null;
            IWin32Window vrlOwner = vrcMessages != null ? vrcMessages.OwnerForm : null;
            vrcForm = new Frm_Loader(vrpCaption);
            vrcForm.Shown += (s, e) => new Thread(() =>
            {
                try
                {
                    vrcAction(this);
                }
                catch (Exception ex)
                {
                    vrlError = ex;
                }
                vrcForm.BeginInvoke(new MethodInvoker(vrcForm.Finish));
            }) { IsBackground = true }.Start();

            try
            {
                if (vrcMessages != null)
                    vrcMessages.OwnerForm = vrcForm;
                vrcForm.ShowDialog();
            }
            finally
            {
                if (vrcMessages != null)
                    vrcMessages.OwnerForm = vrlOwner;
                vrcForm.Dispose();
            }

            if (vrlError != null)
                ExceptionDispatchInfo.Capture(vrlError).Throw();
        }

        public void CreateProgress(int vrpMinimum, int vrpMaximum)
        {
            UpdateForm(() => vrcForm.CreateProgress(vrpMinimum, vrpMaximum));
        }

        public void ReportProgress(int vrpValue)
        {
            UpdateForm(() => vrcForm.ReportProgress(vrpValue));
        }

        public void SetText(string vrpText)
        {
            UpdateForm(() => vrcForm.SetText(vrpText));
        }

        private void UpdateForm(Action vrpAction)
        {
            if (vrcForm.InvokeRequired)
                vrcForm.Invoke(new MethodInvoker(() => vrpAction()));
            else
                vrpAction();
        }
        #endregion
    }
}
