using System;
using System.Windows.Forms;
using elmeTia.Controls.Loader.View;
using elmeTia.Utilities;

namespace elmeTia.Controls.Loader.Utilities
{
    /// <summary>
    /// Wykonuje akcję, pokazując w tym czasie okno oczekiwania. Akcja działa w wątku wywołującym (okien), bo jej
    /// wywołujący zmieniają w niej kontrolki i pokazują komunikaty (WinForms na Mono nie znosi tego z innego wątku).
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
        /// Uruchamia akcję przy otwartym oknie oczekiwania; wyjątek akcji jest rzucany dalej.
        /// </summary>
        public void Execute(string vrpCaption)
        {
            IWin32Window vrlOwner = vrcMessages != null ? vrcMessages.OwnerForm : null;
            vrcForm = new Frm_Loader(vrpCaption);
            try
            {
                if (vrcMessages != null)
                    vrcMessages.OwnerForm = vrcForm;
                vrcForm.Show();
                vrcForm.Update();
                vrcAction(this);
            }
            finally
            {
                if (vrcMessages != null)
                    vrcMessages.OwnerForm = vrlOwner;
                vrcForm.Finish();
                vrcForm.Dispose();
            }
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
            vrpAction();
            vrcForm.Update();
        }
        #endregion
    }
}
