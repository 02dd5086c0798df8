// Stands in for DevExpress.XtraPivotGrid: a pivot table of the DataSource by its row, column and data fields, shown in a DataGridView, with its layout saved as XML.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using DevExpress.Utils.Serializing;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraPivotGrid
{
    public class PivotGridControl : Control, ISupportXtraSerializer, ISupportInitialize
    {
        readonly DataGridView vrcGrid = new DataGridView
        {
            Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false,
            BackgroundColor = System.Drawing.SystemColors.Window
        };
        object vrcDataSource;
        DataTable vrcTable = new DataTable();
        int vrcInit;
        bool vrcBuilding;

        public PivotGridControl()
        {
            Fields = new PivotGridFieldCollection(this);
            OptionsCustomization.Changed = RefreshData;
            Controls.Add(vrcGrid);
            vrcGrid.DataError += (s, e) => e.ThrowException = false;
            vrcGrid.ColumnWidthChanged += (s, e) =>
            {
                if (vrcBuilding || !(e.Column.Tag is PivotGridField f)) return;
                f.SetWidth(e.Column.Width);
                GridLayout?.Invoke(this, EventArgs.Empty);
            };
            vrcGrid.Sorted += (s, e) => GridLayout?.Invoke(this, EventArgs.Empty);
        }

        public PivotGridFieldCollection Fields { get; }
        public PivotGridOptionsCustomization OptionsCustomization { get; } = new PivotGridOptionsCustomization();
        public object DataSource { get => vrcDataSource; set { vrcDataSource = value; RefreshData(); } }

        public event EventHandler GridLayout;

        void ISupportInitialize.BeginInit() => vrcInit++;
        void ISupportInitialize.EndInit() { vrcInit--; RefreshData(); }
        public void BeginUpdate() => vrcInit++;
        public void EndUpdate() { vrcInit--; RefreshData(); }

        /// <summary>One row per combination of row-field values, one column per combination of column-field values and data field, holding the sum of the data field (or the count of values that are not numbers).</summary>
        public void RefreshData()
        {
            if (vrcInit > 0) return;
            var shown = Fields.Where(f => f.Visible).OrderBy(f => f.AreaIndex).ToList();
            var rowFields = shown.Where(f => f.Area == PivotArea.RowArea).ToList();
            var columnFields = shown.Where(f => f.Area == PivotArea.ColumnArea).ToList();
            var dataFields = shown.Where(f => f.Area == PivotArea.DataArea).ToList();
            var records = vrcDataSource == null ? new List<object>() : ListBindingHelper.GetList(vrcDataSource) is IEnumerable list ? list.Cast<object>().ToList() : new List<object>();
            var properties = vrcDataSource == null ? null : ListBindingHelper.GetListItemProperties(vrcDataSource);
            Func<object, PivotGridField, object> value = (r, f) => properties?.Find(f.FieldName, true)?.GetValue(r);
            Func<object, IEnumerable<PivotGridField>, string> key = (r, fs) => string.Join(" | ", fs.Select(f => Convert.ToString(value(r, f))));

            var table = new DataTable();
            foreach (var f in rowFields) table.Columns.Add(f.Name + "_" + table.Columns.Count, typeof(string)).Caption = f.DisplayCaption;
            var columnKeys = records.Select(r => key(r, columnFields)).Distinct().OrderBy(k => k).ToList();
            if (columnKeys.Count == 0 && columnFields.Count == 0) columnKeys.Add("");
            foreach (var ck in columnKeys)
                foreach (var df in dataFields)
                    table.Columns.Add("c" + table.Columns.Count, typeof(object)).Caption = string.Join(" - ", new[] { ck, dataFields.Count > 1 || ck.Length == 0 ? df.DisplayCaption : null }.Where(s => !string.IsNullOrEmpty(s)));
            if (rowFields.Count + dataFields.Count > 0)
                foreach (var rowGroup in records.GroupBy(r => key(r, rowFields)).OrderBy(g => g.Key))
                {
                    var row = table.NewRow();
                    for (int i = 0; i < rowFields.Count; i++) row[i] = Convert.ToString(value(rowGroup.First(), rowFields[i]));
                    int c = rowFields.Count;
                    foreach (var ck in columnKeys)
                        foreach (var df in dataFields)
                        {
                            var values = rowGroup.Where(r => key(r, columnFields) == ck).Select(r => value(r, df)).Where(v => v != null && v != DBNull.Value).ToList();
                            // Every data field is summed, or counted when any value is not a
                            // number; the stub field has no SummaryType. DevExpress fields have a
                            // SummaryType, Sum by default, that chooses the summary.
                            row[c++] = values.Count == 0 ? (object)DBNull.Value : values.All(v => v is IConvertible && !(v is string) && !(v is DateTime)) ? (object)values.Sum(v => Convert.ToDecimal(v)) : values.Count;
                        }
                    table.Rows.Add(row);
                }

            vrcBuilding = true;
            vrcTable = table;
            vrcGrid.DataSource = table;
            foreach (DataGridViewColumn column in vrcGrid.Columns)
            {
                var caption = table.Columns[column.DataPropertyName].Caption;
                column.HeaderText = caption;
                column.Tag = column.Index < rowFields.Count ? rowFields[column.Index] : dataFields.Count > 0 ? dataFields[(column.Index - rowFields.Count) % dataFields.Count] : null;
                column.Width = (column.Tag as PivotGridField)?.Width ?? 100;
                column.SortMode = OptionsCustomization.AllowSort ? DataGridViewColumnSortMode.Automatic : DataGridViewColumnSortMode.NotSortable;
            }
            vrcBuilding = false;
        }

        #region Layout

        public void SaveLayoutToStream(Stream stream) => SaveLayoutToStream(stream, null);

        /// <summary>
        /// The options argument is ignored here. DevExpress uses it to choose which parts of the
        /// layout are saved.
        /// </summary>
        public void SaveLayoutToStream(Stream stream, OptionsLayoutBase options)
        {
            var fields = LayoutXml.Property("Fields");
            fields.Add(new XAttribute("iskey", "true"), new XAttribute("value", Fields.Count));
            for (int i = 0; i < Fields.Count; i++)
            {
                var f = Fields[i];
                var item = LayoutXml.Property("Item" + (i + 1));
                item.Add(LayoutXml.Property("Name", f.Name), LayoutXml.Property("FieldName", f.FieldName), LayoutXml.Property("Caption", f.Caption), LayoutXml.Property("Area", f.Area),
                    LayoutXml.Property("AreaIndex", f.AreaIndex), LayoutXml.Property("Visible", f.Visible), LayoutXml.Property("Width", f.Width));
                fields.Add(item);
            }
            var root = new XElement("XtraSerializer", new XAttribute("version", "1.0"), new XAttribute("application", "PivotGrid"), LayoutXml.Property("#LayoutVersion"), fields);
            LayoutXml.WriteOptions(root, this);
            LayoutXml.Save(stream, root);
        }

        public void RestoreLayoutFromStream(Stream stream) => RestoreLayoutFromStream(stream, null);

        /// <summary>Fields of the layout take their saved area, place, visibility and width; fields the grid lacks are added.</summary>
        public void RestoreLayoutFromStream(Stream stream, OptionsLayoutBase options)
        {
            var root = LayoutXml.Load(stream);
            vrcInit++;
            var saved = root.Elements("property").FirstOrDefault(e => (string)e.Attribute("name") == "Fields");
            foreach (var item in saved?.Elements("property") ?? Enumerable.Empty<XElement>())
            {
                string name = LayoutXml.Value(item, "Name"), fieldName = LayoutXml.Value(item, "FieldName");
                var field = Fields.FirstOrDefault(f => string.IsNullOrEmpty(name) ? f.FieldName == fieldName : f.Name == name);
                if (field == null) Fields.Add(field = new PivotGridField(fieldName, PivotArea.FilterArea) { Name = name, Caption = LayoutXml.Value(item, "Caption") });
                field.Area = (PivotArea)Enum.Parse(typeof(PivotArea), LayoutXml.Value(item, "Area"));
                field.AreaIndex = int.Parse(LayoutXml.Value(item, "AreaIndex"));
                field.Visible = bool.Parse(LayoutXml.Value(item, "Visible"));
                field.Width = int.Parse(LayoutXml.Value(item, "Width"));
            }
            LayoutXml.ReadOptions(root, this);
            vrcInit--;
            RefreshData();
        }

        #endregion

        #region Export

        ExportTable GetExportTable()
        {
            var columns = vrcTable.Columns.Cast<DataColumn>().ToList();
            var table = new ExportTable { Headers = columns.Select(c => c.Caption).ToArray(), Widths = columns.Select(c => vrcGrid.Columns.Contains(c.ColumnName) ? vrcGrid.Columns[c.ColumnName].Width : 100).ToArray() };
            foreach (DataRowView row in vrcTable.DefaultView)
                table.Rows.Add(columns.Select(c => Convert.ToString(row[c.ColumnName])).ToArray());
            return table;
        }

        public void ExportToText(Stream stream) => GetExportTable().WriteText(stream, new TextExportOptions());
        public void ExportToCsv(Stream stream) => GetExportTable().WriteText(stream, new CsvExportOptions());
        public void ExportToRtf(Stream stream) => GetExportTable().WriteRtf(stream);
        public void ExportToXls(Stream stream) => GetExportTable().WriteXls(stream);
        public void ExportToPdf(Stream stream) => GetExportTable().WritePdf(stream);

        #endregion
    }

    public enum PivotArea { RowArea, ColumnArea, FilterArea, DataArea }

    public class PivotGridField : Component
    {
        string vrcFieldName = "", vrcCaption = "";
        PivotArea vrcArea = PivotArea.FilterArea;
        int vrcAreaIndex = -1, vrcWidth = 100;
        bool vrcVisible = true;
        internal PivotGridFieldCollection Collection;

        public PivotGridField() { }
        public PivotGridField(string fieldName, PivotArea area) { vrcFieldName = fieldName ?? ""; vrcArea = area; }

        public string Name { get; set; } = "";
        public string FieldName { get => vrcFieldName; set { vrcFieldName = value ?? ""; Changed(); } }
        public string Caption { get => vrcCaption; set { vrcCaption = value ?? ""; Changed(); } }
        public PivotArea Area { get => vrcArea; set { vrcArea = value; Changed(); } }
        public int AreaIndex { get => vrcAreaIndex; set { vrcAreaIndex = value; Changed(); } }
        public bool Visible { get => vrcVisible; set { vrcVisible = value; Changed(); } }
        public int Width { get => vrcWidth; set { vrcWidth = value; Changed(); } }

        internal string DisplayCaption => string.IsNullOrEmpty(Caption) ? FieldName : Caption;
        internal void SetWidth(int width) => vrcWidth = width;
        void Changed() => Collection?.Owner.RefreshData();
    }

    public class PivotGridFieldCollection : Collection<PivotGridField>
    {
        internal readonly PivotGridControl Owner;
        internal PivotGridFieldCollection(PivotGridControl owner) { Owner = owner; }

        public PivotGridField Add(string fieldName, PivotArea area)
        {
            var f = new PivotGridField(fieldName, area);
            Add(f);
            return f;
        }

        public void AddRange(PivotGridField[] fields) { foreach (var f in fields) Add(f); }

        protected override void InsertItem(int index, PivotGridField item)
        {
            item.Collection = this;
            base.InsertItem(index, item);
            Owner.RefreshData();
        }

        protected override void RemoveItem(int index)
        {
            this[index].Collection = null;
            base.RemoveItem(index);
            Owner.RefreshData();
        }
    }

    public class PivotGridOptionsCustomization : DevExpress.XtraGrid.Views.Base.ViewOptionsBase
    {
        bool vrcAllowSort = true;
        public bool AllowSort { get => vrcAllowSort; set => Set(ref vrcAllowSort, value); }
        /// <summary>
        /// AllowDrag and AllowCustomizationForm change nothing in this stub, which has no field
        /// headers to drag and no customization form. The DevExpress pivot grid uses both.
        /// </summary>
        public bool AllowDrag { get; set; } = true;
        public bool AllowCustomizationForm { get; set; } = true;
    }
}
