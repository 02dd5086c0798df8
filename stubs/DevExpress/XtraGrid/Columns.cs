// Stands in for DevExpress.XtraGrid.Columns: the grid view's columns.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Columns
{
    public class GridColumn : Component
    {
        string vrcCaption = "", vrcFieldName = "";
        int vrcVisibleIndex = -1, vrcWidth = 75;
        RepositoryItem vrcColumnEdit;
        internal GridColumnCollection Collection;

        public GridColumn()
        {
            OptionsColumn.Changed = OnChanged;
            DisplayFormat.Changed = OnChanged;
        }

        public string Name { get; set; } = "";
        public string Caption { get => vrcCaption; set { vrcCaption = value ?? ""; OnChanged(); } }
        public string FieldName { get => vrcFieldName; set { vrcFieldName = value ?? ""; OnChanged(); } }
        public int Width { get => vrcWidth; set { vrcWidth = value; OnChanged(); } }
        public RepositoryItem ColumnEdit { get => vrcColumnEdit; set { vrcColumnEdit = value; OnChanged(); } }
        /// <summary>
        /// UnboundType is only stored in this stub, which raises no event to supply values for
        /// unbound columns, unlike DevExpress, where an unbound column gets its values through the
        /// view's CustomUnboundColumnData event.
        /// </summary>
        public UnboundColumnType UnboundType { get; set; }
        public OptionsColumn OptionsColumn { get; } = new OptionsColumn();
        public ColumnFormatInfo DisplayFormat { get; } = new ColumnFormatInfo();
        public BaseView View => Collection?.View;

        /// <summary>The column's place among the shown columns; -1 hides it.</summary>
        public int VisibleIndex { get => vrcVisibleIndex; set { vrcVisibleIndex = value < 0 ? -1 : value; OnChanged(); } }

        public bool Visible
        {
            get => vrcVisibleIndex >= 0;
            set
            {
                if (value == Visible) return;
                VisibleIndex = value ? (Collection == null ? 0 : Collection.Max(c => c.VisibleIndex) + 1) : -1;
            }
        }

        internal string Key => string.IsNullOrEmpty(Name) ? FieldName : Name;
        internal string DisplayCaption => string.IsNullOrEmpty(Caption) ? FieldName : Caption;

        void OnChanged() => Collection?.View?.OnColumnsChanged();

        internal GridColumn Clone()
        {
            var c = new GridColumn { Name = Name, vrcCaption = vrcCaption, vrcFieldName = vrcFieldName, vrcVisibleIndex = vrcVisibleIndex, vrcWidth = vrcWidth, vrcColumnEdit = vrcColumnEdit, UnboundType = UnboundType };
            c.OptionsColumn.AllowEdit = OptionsColumn.AllowEdit;
            c.OptionsColumn.ReadOnly = OptionsColumn.ReadOnly;
            c.DisplayFormat.FormatType = DisplayFormat.FormatType;
            c.DisplayFormat.FormatString = DisplayFormat.FormatString;
            return c;
        }
    }

    public class OptionsColumn : ViewOptionsBase
    {
        bool vrcAllowEdit = true, vrcReadOnly;
        public bool AllowEdit { get => vrcAllowEdit; set => Set(ref vrcAllowEdit, value); }
        public bool ReadOnly { get => vrcReadOnly; set => Set(ref vrcReadOnly, value); }
    }

    public class ColumnFormatInfo : ViewOptionsBase
    {
        FormatType vrcFormatType;
        string vrcFormatString = "";
        public FormatType FormatType { get => vrcFormatType; set => Set(ref vrcFormatType, value); }
        public string FormatString { get => vrcFormatString; set => Set(ref vrcFormatString, value ?? ""); }
    }

    public class GridColumnCollection : Collection<GridColumn>
    {
        internal readonly ColumnView View;
        internal GridColumnCollection(ColumnView view) { View = view; }

        public GridColumn this[string fieldName] => this.FirstOrDefault(c => c.FieldName == fieldName);

        public void AddRange(GridColumn[] columns)
        {
            foreach (var c in columns) Add(c);
        }

        protected override void InsertItem(int index, GridColumn item)
        {
            item.Collection = this;
            base.InsertItem(index, item);
            View?.OnColumnsChanged();
        }

        protected override void RemoveItem(int index)
        {
            this[index].Collection = null;
            base.RemoveItem(index);
            View?.OnColumnsChanged();
        }

        protected override void ClearItems()
        {
            foreach (var c in this) c.Collection = null;
            base.ClearItems();
            View?.OnColumnsChanged();
        }
    }
}
