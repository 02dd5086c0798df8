/*
 * View contract for a list of T. Presenters push the collection through DataSource, read or select
 * the current row, and ask the view to reload.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace elmeTia.Controls.BaseForms.Interface
{
    /// <summary>
    /// Widok listy obiektów typu T.
    /// </summary>
    public interface I_BaseList<T>
    {
        ICollection<T> DataSource { get; set; }

        bool LoadDataSource { get; }

        object GetCurrentObject();

        void SetCurrentObject<T0, TValue>(T0 vrpObject, Expression<Func<T0, TValue>> selector);

        void RefreshDataSource();
    }
}
