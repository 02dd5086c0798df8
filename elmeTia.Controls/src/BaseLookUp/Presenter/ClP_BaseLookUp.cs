/*
 * Base presenter for lookup editors. Subclasses supply the display property, the value property
 * and the null text, and register columns through AddColumn. Cl_BaseLookUpEdit reads all of these
 * once in its constructor and calls LoadDataSource, which fills the view's DataSource.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using elmeTia.Controls.BaseForms.Interface;

namespace elmeTia.Controls.BaseLookUp.Presenter
{
    /// <summary>
    /// Prezenter listy wyboru: kolumny, pole wyświetlane i pole wartości.
    /// </summary>
    public abstract class ClP_BaseLookUp<T>
    {
        protected I_BaseList<T> vrcView;
        private readonly List<LookUpColumnInfo> vrcColumns = new List<LookUpColumnInfo>();

        public ClP_BaseLookUp(I_BaseList<T> vrpView)
        {
            vrcView = vrpView;
        }

        internal IEnumerable<LookUpColumnInfo> Columns
        {
            get { return vrcColumns; }
        }

        /// <summary>
        /// Wczytuje dane do vrcView.DataSource.
        /// </summary>
        public abstract void LoadDataSource();

        protected internal abstract PropertyInfo DisplayMember { get; }

        protected internal abstract PropertyInfo ValueMember { get; }

        protected internal abstract string NullText { get; }

        protected void AddColumn(PropertyInfo vrpProperty, string vrpCaption)
        {
            // Each column is bound by property name, so the property must exist on T. It gets
            // width 100, no formatting, visible, and near (left) alignment.
            vrcColumns.Add(new LookUpColumnInfo(vrpProperty.Name, vrpCaption, 100, FormatType.None, string.Empty, true, HorzAlignment.Near));
        }

        protected PropertyInfo GetProperty<TValue>(Expression<Func<T, TValue>> selector)
        {
            // The selector body must be a plain property access such as x => x.Name. A conversion
            // or method call makes the MemberExpression cast throw, and a field makes the
            // PropertyInfo cast throw.
            return (PropertyInfo)((MemberExpression)selector.Body).Member;
        }
    }
}
