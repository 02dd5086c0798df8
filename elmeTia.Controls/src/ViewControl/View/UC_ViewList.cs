/*
 * List control for ClE_View items, built on the filterable base list. It adds Name and Description
 * columns and creates its ClP_ViewList presenter for the base class. It also carries the grid
 * container that Frm_ViewList assigns.
 */
using System.Collections.Generic;
using System.ComponentModel;
using DevExpress.XtraGrid.Columns;
using elmeTia.Controls.BaseForms.Presenter;
using elmeTia.Controls.BaseForms.View;
using elmeTia.Controls.ViewControl.Entity;
using elmeTia.Controls.ViewControl.Interface;
using elmeTia.Controls.ViewControl.Presenter;
using elmeTia.Controls.ViewControl.Utilities;

namespace elmeTia.Controls.ViewControl.View
{
    /// <summary>
    /// Lista widoków grida (dodaj, edytuj, usuń).
    /// </summary>
    public class UC_ViewList : UC_FilterableBaseList, I_ViewList
    {
        public UC_ViewList()
        {
            // FieldName binds each column to the ClE_View property of the same name.
            grvGridView.Columns.AddRange(new[]
            {
                new GridColumn { FieldName = "Name", Caption = "Nazwa", Visible = true },
                new GridColumn { FieldName = "Description", Caption = "Opis", Visible = true }
            });
        }

        protected override ClP_BaseList CreatePresenter()
        {
            return new ClP_ViewList(this);
        }

        internal ClP_ViewList Presenter
        {
            get { return PresenterBase as ClP_ViewList; }
        }

        /// <summary>
        /// Hidden from the property grid; Frm_ViewList sets it in code.
        /// </summary>
        [Browsable(false)]
        public Cl_GridContainer GridContainer { get; set; }

        /// <summary>
        /// Hidden from the designer and not serialized, because the items are set at run time
        /// through the base data source helpers.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ICollection<ClE_View> DataSource
        {
            get { return GetDataSource<ClE_View>(); }
            set { SetDataSource<ClE_View>(value); }
        }
    }
}
