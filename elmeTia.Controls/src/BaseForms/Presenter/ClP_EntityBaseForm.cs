using elmeTia.Controls.BaseForms.Interface;

namespace elmeTia.Controls.BaseForms.Presenter
{
    /// <summary>
    /// Form presenter holding one edited object; the object may be null, for example when a new
    /// entity is created.
    /// </summary>
    public abstract class ClP_EntityBaseForm : ClP_BaseForm
    {
        public object Entity { get; protected set; }

        public ClP_EntityBaseForm(I_EntityBaseForm vrpView, object vrpEntity = null)
            : base(vrpView)
        {
            Entity = vrpEntity;
        }

        #region Metody abstrakcyjne

        /// <summary>
        /// Metoda pozwala na przerzucenie wszystkich danych z kontrolek widoku do obiektu przypisanego do prezentera
        /// </summary>
        public virtual void RewriteValuesFromControlsToEntity()
        { }

        /// <summary>
        /// Metoda pozwala na przerzucenie wszystkich danych z obiektu przypisanego do prezentera do kontrolek widoku.
        /// </summary>
        public virtual void RewriteValuesFromEntityToControls()
        { }
        #endregion
    }

    public abstract class ClP_EntityBaseFormGeneric<T> : ClP_EntityBaseForm
        where T : class
    {
        public ClP_EntityBaseFormGeneric(I_EntityBaseForm vrpView, T vrpEntity = null)
            : base(vrpView, vrpEntity)
        { }

        /// <summary>
        /// Hides the base Entity with a typed view; if the stored object is not a T, this returns
        /// null rather than throwing.
        /// </summary>
        public new T Entity
        {
            get
            {
                return base.Entity as T;
            }
            protected set
            {
                // Stored through the base property so the untyped and typed Entity always read the
                // same object.
                base.Entity = value;
            }
        }
    }
}
