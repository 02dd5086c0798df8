/*
 * Adds a filter predicate and filtered data access to the generic list presenter and requires a
 * UC_FilterableBaseList view. Filtered and merged data are read through that control's generic
 * methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using elmeTia.Controls.BaseForms.Interface;
using elmeTia.Controls.BaseForms.View;

namespace elmeTia.Controls.BaseForms.Presenter
{
    public abstract class ClP_FilterableBaseList<T> : ClP_BaseListGeneric<T>
        where T : class
    {
        #region Fields
        private Func<T, bool> vrcFilter;
        #endregion

        #region Properties
        public Func<T, bool> Filter
        {
            get
            {
                return this.vrcFilter;
            }
            set
            {
                this.vrcFilter = value;
                // Refreshes the view at once only when the view's LoadDataSource flag is false;
                // otherwise the new filter is just stored.
                if (!this.vrcView.LoadDataSource)
                    this.vrcView.RefreshDataSource();
            }
        }
        #endregion

        #region Konstruktory
        public ClP_FilterableBaseList(I_BaseList<T> vrpView)
            : base(vrpView)
        {
            // Checked after the base constructor has already registered this presenter with the
            // view and set its empty data source.
            if (!(vrpView is UC_FilterableBaseList))
            {
                throw new ArgumentException("Widok musi być typu UC_FilterableBaseList");
            }
        }
        #endregion

        #region Implementacja metod abstrakcyjnych klasy bazowej i.e.
        #region Metody 'get'
        public IEnumerable<T> GetFilteredDataSource()
        {
            return (this.vrcView as UC_FilterableBaseList).GetDataSource<T>();
        }

        public IEnumerable<T> GetMergedDataSource()
        {
            return (this.vrcView as UC_FilterableBaseList).GetMergedLists<T>();
        }

        /// <summary>
        /// Sealed so subclasses cannot replace it; each filtered item is cast to object.
        /// </summary>
        protected internal sealed override IEnumerable<object> GetDataSource()
        {
            return this.GetFilteredDataSource().Cast<object>();
        }
        #endregion
        #endregion
    }
}
