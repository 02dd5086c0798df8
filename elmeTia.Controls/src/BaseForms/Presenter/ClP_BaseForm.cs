using elmeTia.Controls.BaseForms.Interface;

namespace elmeTia.Controls.BaseForms.Presenter
{
    /// <summary>
    /// Prezenter formatki bazowej: ładuje słowniki, decyduje o zapisie i zamknięciu.
    /// </summary>
    public abstract class ClP_BaseForm
    {
        protected I_BaseForm vrcView;

        public ClP_BaseForm(I_BaseForm vrpView)
        {
            vrcView = vrpView;
        }

        /// <summary>
        /// Wczytuje słowniki formatki.
        /// </summary>
        public abstract void LoadDataSources();

        /// <summary>
        /// Czy można zapisać dane formatki.
        /// </summary>
        protected internal virtual bool OnSaving()
        {
            return true;
        }

        /// <summary>
        /// Zapis danych formatki.
        /// </summary>
        protected internal virtual void Save()
        { }

        /// <summary>
        /// Czy można zamknąć formatkę.
        /// </summary>
        protected internal virtual bool OnClosing()
        {
            return true;
        }

        /// <summary>
        /// Wywoływane po zamknięciu formatki.
        /// </summary>
        protected internal virtual void OnClosed()
        { }
    }
}
