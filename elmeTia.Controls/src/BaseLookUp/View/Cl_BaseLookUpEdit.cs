/*
 * Lookup editor base configured by a presenter from the subclass. The constructor copies the
 * display member, value member, null text and columns into Properties. OnLoaded loads data outside
 * design mode. The presenter then sets DataSource, which keeps the original collection and gives
 * the editor a list copy. The current object is found by comparing each row's value member with
 * EditValue.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using DevExpress.XtraEditors;
using elmeTia.Controls.BaseForms.Interface;
using elmeTia.Controls.BaseLookUp.Presenter;
using elmeTia.Controls.Utilities;

namespace elmeTia.Controls.BaseLookUp.View
{
    /// <summary>
    /// Lista wyboru obiektów typu T, ustawiana przez prezenter.
    /// </summary>
    public abstract class Cl_BaseLookUpEdit<T> : LookUpEdit, I_BaseList<T>
    {
        private readonly ClP_BaseLookUp<T> vrcPresenter;
        private ICollection<T> vrcDataSource;

        protected Cl_BaseLookUpEdit()
        {
            // Podklasy tworzą nowy prezenter przy każdym odczycie, więc jest czytany raz.
            vrcPresenter = Presenter;
            Properties.DisplayMember = vrcPresenter.DisplayMember.Name;
            Properties.ValueMember = vrcPresenter.ValueMember.Name;
            Properties.NullText = vrcPresenter.NullText;
            Properties.Columns.AddRange(vrcPresenter.Columns.ToArray());
        }

        protected abstract ClP_BaseLookUp<T> Presenter { get; }

        protected override void OnLoaded()
        {
            base.OnLoaded();
            // In the designer no data is loaded, so the presenter's LoadDataSource is not run at
            // design time.
            if (!Cl_Utilities.IsInDesignMode())
                vrcPresenter.LoadDataSource();
        }

        #region I_BaseList
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ICollection<T> DataSource
        {
            get { return vrcDataSource; }
            set
            {
                vrcDataSource = value;
                // ToList hands the editor a separate list, so later changes to the original
                // collection show only after DataSource is assigned again.
                Properties.DataSource = value == null ? null : value.ToList();
            }
        }

        bool I_BaseList<T>.LoadDataSource
        {
            get { return true; }
        }

        public object GetCurrentObject()
        {
            // Returns null when no data is set or no row matches. The static Equals compares boxed
            // values, so an int 5 in the row matches an EditValue of int 5 but not long 5.
            return vrcDataSource == null ? null : vrcDataSource.Cast<object>()
                .FirstOrDefault(o => Equals(vrcPresenter.ValueMember.GetValue(o, null), EditValue));
        }

        /// <summary>
        /// Wybiera wiersz, którego wskazana właściwość równa się tej z vrpObject.
        /// </summary>
        public void SetCurrentObject<T0, TValue>(T0 vrpObject, Expression<Func<T0, TValue>> selector)
        {
            // As in the presenter, the selector must be a plain property access.
            PropertyInfo vrlProperty = (PropertyInfo)((MemberExpression)selector.Body).Member;
            // The property comes from T0 and is read from both the rows and vrpObject, so the rows
            // must be instances of T0. For example, SetCurrentObject(note, n => n.Id) finds the
            // row whose Id equals note.Id.
            object vrlRow = vrcDataSource.Cast<object>().FirstOrDefault(o => Equals(vrlProperty.GetValue(o, null), vrlProperty.GetValue(vrpObject, null)));
            // When no row matches, EditValue keeps its previous value.
            if (vrlRow != null)
                EditValue = vrcPresenter.ValueMember.GetValue(vrlRow, null);
        }

        public void RefreshDataSource()
        {
            // Reloading goes through the presenter, which assigns DataSource again.
            vrcPresenter.LoadDataSource();
        }
        #endregion
    }
}
