// Stands in for DevExpress.XtraGrid.Views.Base: the views of a grid, their events and their layout.
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using DevExpress.Utils.Serializing;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Base
{
    public abstract class BaseView : Component, ISupportXtraSerializer, ISupportInitialize
    {
        protected int vrcInit;

        public string Name { get; set; } = "";
        public GridControl GridControl { get; set; }

        public abstract object GetRow(int rowHandle);
        public abstract int RowCount { get; }
        public abstract void RefreshData();

        void ISupportInitialize.BeginInit() => vrcInit++;
        void ISupportInitialize.EndInit() { vrcInit--; GridControl?.Rebind(); }

        public void SaveLayoutToStream(Stream stream) => SaveLayoutToStream(stream, null);
        /// <summary>
        /// The options argument is ignored here and in the restore overload, unlike DevExpress,
        /// where an OptionsLayoutBase selects which parts of the layout are saved or restored.
        /// </summary>
        public void SaveLayoutToStream(Stream stream, OptionsLayoutBase options) => LayoutXml.Save(stream, SaveLayout());
        public void RestoreLayoutFromStream(Stream stream) => RestoreLayoutFromStream(stream, null);
        public void RestoreLayoutFromStream(Stream stream, OptionsLayoutBase options) => RestoreLayout(LayoutXml.Load(stream));

        protected abstract XElement SaveLayout();
        protected abstract void RestoreLayout(XElement root);
    }

    public abstract class ColumnView : BaseView
    {
        protected ColumnView() { Columns = new GridColumnCollection(this); }
        public GridColumnCollection Columns { get; }
        internal abstract void OnColumnsChanged();

        /// <summary>Columns as XML: each with its name, field, caption, place, visibility and width.</summary>
        protected override XElement SaveLayout()
        {
            var columns = LayoutXml.Property("Columns");
            columns.Add(new XAttribute("iskey", "true"), new XAttribute("value", Columns.Count));
            for (int i = 0; i < Columns.Count; i++)
            {
                var c = Columns[i];
                var item = LayoutXml.Property("Item" + (i + 1));
                item.Add(LayoutXml.Property("Name", c.Name), LayoutXml.Property("FieldName", c.FieldName),
                    LayoutXml.Property("Caption", c.Caption), LayoutXml.Property("VisibleIndex", c.VisibleIndex), LayoutXml.Property("Visible", c.Visible), LayoutXml.Property("Width", c.Width));
                columns.Add(item);
            }
            var root = new XElement("XtraSerializer", new XAttribute("version", "1.0"), new XAttribute("application", "View"), LayoutXml.Property("#LayoutVersion"), columns);
            LayoutXml.WriteOptions(root, this);
            return root;
        }

        /// <summary>Columns of the layout that the view has (matched by name) take the saved place, visibility and width; others are left out.</summary>
        protected override void RestoreLayout(XElement root)
        {
            vrcInit++;
            var saved = root.Elements("property").FirstOrDefault(e => (string)e.Attribute("name") == "Columns");
            foreach (var item in saved?.Elements("property") ?? Enumerable.Empty<XElement>())
            {
                var name = LayoutXml.Value(item, "Name");
                var column = Columns.FirstOrDefault(c => c.Key == (string.IsNullOrEmpty(name) ? LayoutXml.Value(item, "FieldName") : name));
                if (column == null) continue;
                if (int.TryParse(LayoutXml.Value(item, "VisibleIndex"), out var visibleIndex)) column.VisibleIndex = visibleIndex;
                if (int.TryParse(LayoutXml.Value(item, "Width"), out var width)) column.Width = width;
            }
            LayoutXml.ReadOptions(root, this);
            vrcInit--;
            OnColumnsChanged();
        }
    }

    public abstract class ViewOptionsBase
    {
        internal Action Changed;
        protected void Set<T>(ref T field, T value)
        {
            if (Equals(field, value)) return;
            field = value;
            Changed?.Invoke();
        }
    }

    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);

    public class CellValueChangedEventArgs : EventArgs
    {
        public CellValueChangedEventArgs(int rowHandle, GridColumn column, object value) { RowHandle = rowHandle; Column = column; Value = value; }
        public int RowHandle { get; }
        public GridColumn Column { get; }
        public object Value { get; }
    }
}
