/*
 * Defines the presenter side of list controls: a non-generic base with object-typed add, edit and
 * remove operations and before/after hooks, and a generic subclass bound to an I_BaseList<T> view.
 * The generic presenter registers itself with a UC_BaseList view, seeds the view with an empty
 * List<T>, routes object-typed calls to typed abstract methods and turns each hook into a public
 * event. Before-events can veto an operation through the Cancel flag of their arguments, while
 * after-events only notify. Requests for the current object and for a refresh are passed to the
 * view.
 */
namespace elmeTia.Controls.BaseForms.Presenter
{
    using System;
    using System.Collections.Generic;
    using elmeTia.Controls.BaseForms.Interface;
    using elmeTia.Controls.BaseForms.View;
    using elmeTia.Controls.BaseForms.Utilities;

    /// <summary>
    /// The object-typed members let code that does not know T drive any list presenter.
    /// </summary>
    public abstract class ClP_BaseList : IDisposable
    {
        #region Rozpoczecie / zakonczenie

        /// <summary>
        /// Metoda wywoływana w momencie ładowania listy, np. przez przyciski i.e.s.
        /// </summary>
        protected internal virtual void BeforeLoad()
        { }

        /// <summary>
        /// Metoda wywoływana po załadowaniu listy, np. przez przyciski i.e.s.
        /// </summary>
        protected internal virtual void AfterLoad()
        { }
        #endregion


        #region MethodsToOverride

        /// <summary>
        /// Before-hooks return true to let the operation proceed and false to cancel it; the
        /// defaults always allow it.
        /// </summary>
        protected internal virtual bool OnBeforeAddObject(object vrpObject)
        {
            return true;
        }

        protected internal virtual bool OnBeforeEditObject(object vrpObject)
        {
            return true;
        }

        protected internal virtual bool OnBeforeRemoveObject(object vrpObject)
        {
            return true;
        }

        /// <summary>
        /// After-hooks only notify and have no result; the defaults do nothing.
        /// </summary>
        protected internal virtual void OnAfterAddObject(object vrpObject)
        {
        }

        protected internal virtual void OnAfterEditObject(object vrpObject)
        {
        }

        protected internal virtual void OnAfterRemoveObject(object vrpObject)
        {
        }
        #endregion

        #region IDisposable Members
        public void Dispose()
        {
            // Standard dispose pattern: subclasses release resources in Dispose(bool), and
            // finalization is suppressed afterwards.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        { }
        #endregion

        #region Abstract Methods
        public abstract bool Add();
        protected internal abstract bool Edit(object vrpChoosedObject);
        protected internal abstract bool Remove(object vrpChoosedObject);
        protected internal abstract void LoadDataSource();
        protected internal abstract IEnumerable<object> GetDataSource();
        #endregion
    }

    public abstract class ClP_BaseListGeneric<T> : ClP_BaseList
        where T : class
    {
        #region Właściwości
        /// <summary>
        /// The view this presenter drives; every data and selection request is passed to it.
        /// </summary>
        protected I_BaseList<T> vrcView;

        #region Events

        public delegate void EntityEventHandler(object sender, Cl_EntityEventArgs<T> e);

        /// <summary>
        /// Wystąpi po utworzeniu nowego obiektu list i dodaniu go do listy (nie jest moment zapisu, lecz tworzenia)
        /// </summary>
        public event EntityEventHandler BeforeAddObject;

        /// <summary>
        /// Wystąpi przed edycją obiektu obiektu
        /// </summary>
        public event EntityEventHandler BeforeEditObject;

        /// <summary>
        /// Wystąpi przed usunięciem obiektu
        /// </summary>
        public event EntityEventHandler BeforeRemoveObject;

        /// <summary>
        /// Wystąpi po dodaniu nowego obiektu
        /// </summary>
        public event EntityEventHandler AddedObject;

        /// <summary>
        /// Wystąpi po konczu edycji obiektu (bez anulowania)
        /// </summary>
        public event EntityEventHandler EditedObject;

        /// <summary>
        /// Wystąpi po usunięciu obiektu (kliknięcie przycisku Usuń - nie zapisanie)
        /// </summary>
        public event EntityEventHandler RemovedObject;
        #endregion

        #endregion


        /// <summary>
        /// A UC_BaseList view receives this presenter as its PresenterBase. The data source is then
        /// replaced with an empty List&lt;T&gt;, so the view starts empty until data is loaded.
        /// </summary>
        public ClP_BaseListGeneric(I_BaseList<T> vrpView)
        {
            vrcView = vrpView;
            if (vrcView is UC_BaseList)
            {
                (vrcView as UC_BaseList).PresenterBase = this;
            }
            vrcView.DataSource = new List<T>();
        }

        public abstract bool Edit(T vrpChoosedObject);
        public abstract bool Remove(T vrpChoosedObject);


        #region MethodsToOverride

        protected internal override bool Edit(object vrpChoosedObject)
        {
            // The as cast turns an object that is not a T into null, so the typed Edit must handle
            // a null argument; Remove below behaves the same.
            return this.Edit(vrpChoosedObject as T);
        }

        protected internal override bool Remove(object vrpChoosedObject)
        {
            return this.Remove(vrpChoosedObject as T);
        }

        protected internal override bool OnBeforeAddObject(object vrpObject)
        {
            // With no subscribers the add proceeds. All handlers share one argument instance, so
            // any of them can set Cancel and a later one can clear it; for example, a handler
            // setting Cancel makes this return false.
            if (this.BeforeAddObject != null)
            {
                Cl_EntityEventArgs<T> vrlArgs = new Cl_EntityEventArgs<T>(vrpObject as T);
                this.BeforeAddObject(this, vrlArgs);
                return !vrlArgs.Cancel;
            }
            return true;
        }

        protected internal override bool OnBeforeEditObject(object vrpObject)
        {
            if (this.BeforeEditObject != null)
            {
                Cl_EntityEventArgs<T> vrlArgs = new Cl_EntityEventArgs<T>(vrpObject as T);
                this.BeforeEditObject(this, vrlArgs);
                return !vrlArgs.Cancel;
            }
            return true;
        }

        protected internal override bool OnBeforeRemoveObject(object vrpObject)
        {
            if (this.BeforeRemoveObject != null)
            {
                Cl_EntityEventArgs<T> vrlArgs = new Cl_EntityEventArgs<T>(vrpObject as T);
                this.BeforeRemoveObject(this, vrlArgs);
                return !vrlArgs.Cancel;
            }
            return true;
        }

        protected internal override void OnAfterAddObject(object vrpObject)
        {
            // After-events get a fresh argument instance and cannot cancel anything.
            if (this.AddedObject != null)
            {
                this.AddedObject(this, new Cl_EntityEventArgs<T>(vrpObject as T));
            }
        }

        protected internal override void OnAfterEditObject(object vrpObject)
        {
            if (this.EditedObject != null)
            {
                this.EditedObject(this, new Cl_EntityEventArgs<T>(vrpObject as T));
            }
        }

        protected internal override void OnAfterRemoveObject(object vrpObject)
        {
            if (this.RemovedObject != null)
            {
                this.RemovedObject(this, new Cl_EntityEventArgs<T>(vrpObject as T));
            }
        }
        #endregion

        #region CommonMethods

        /// <summary>
        /// Metoda zwraca obecnie obiekt.
        /// </summary>
        /// <param name="vrpShowWarning">Czy ma rzucić wyjątek, gdy obiekt jest pusty dla listy</param>
        /// <returns>Obecny obiekt lub null</returns>
        public virtual T GetCurrentObject(bool vrpShowWarning)
        {
            // A direct cast: a null current object passes through, but a non-null object of
            // another type throws InvalidCastException.
            var vrlResult = (T)this.vrcView.GetCurrentObject();

            // The warning is shown only on request and only for a missing object; null is still
            // returned.
            if (vrpShowWarning && vrlResult == null)
            {
                Controls.Utilities.Cl_Message.Messages.Warning(Controls.Properties.BaseFormsResources.ItemOnTheListIsNotChoosed);
            }

            return vrlResult;
        }

        /// <summary>
        /// Metoda zwraca obecnie obiekt.        
        /// </summary>
        /// <returns>Obecny obiekt lub null</returns>
        public virtual T GetCurrentObject()
        {
            return this.GetCurrentObject(false);
        }

        /// <summary>
        /// Metoda ustawiająca obecny obiekt.
        /// </summary>
        /// <typeparam name="T0">Typ obiektu</typeparam>
        /// <typeparam name="TValue">Typ właściwości</typeparam>
        /// <param name="vrpObject">Obiekt do ustawienia</param>
        /// <param name="selector">Lambda wskazująca właściwość obiektu do odszukania</param>
        public virtual void SetCurrentObject<T0, TValue>(T0 vrpObject, System.Linq.Expressions.Expression<Func<T0, TValue>> selector)
        {
            // The selector picks the property the view uses to find the matching item.
            this.vrcView.SetCurrentObject<T0, TValue>(vrpObject, selector);
        }

        public virtual void RefreshDataSource()
        {
            this.vrcView.RefreshDataSource();
        }
        #endregion


        #region Implementacja metod abstrakcyjnych klasy bazowej, aby tu ich nie implementować
        protected internal override IEnumerable<object> GetDataSource()
        {
            // Returns null here; the filterable subclass seals an override that returns the
            // filtered data.
            return null;
        }
        #endregion
    }
}
