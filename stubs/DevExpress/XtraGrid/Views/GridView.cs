// Stands in for DevExpress.XtraGrid.Views.Grid: the grid view shown by GridControl's DataGridView, its options and hit information.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridView : ColumnView
    {
        DataGridView vrcGrid;
        bool vrcBuilding;

        public GridView()
        {
            foreach (var o in new ViewOptionsBase[] { OptionsView, OptionsBehavior, OptionsCustomization, OptionsMenu, OptionsSelection, OptionsDetail })
                o.Changed = ApplyOptions;
        }

        public GridOptionsView OptionsView { get; } = new GridOptionsView();
        public GridOptionsBehavior OptionsBehavior { get; } = new GridOptionsBehavior();
        public GridOptionsCustomization OptionsCustomization { get; } = new GridOptionsCustomization();
        public GridOptionsMenu OptionsMenu { get; } = new GridOptionsMenu();
        public GridOptionsSelection OptionsSelection { get; } = new GridOptionsSelection();
        public GridOptionsDetail OptionsDetail { get; } = new GridOptionsDetail();
        /// <summary>
        /// Appearance and FocusRectStyle are only stored in this stub and never reach the
        /// DataGridView's painting, unlike DevExpress, where they change how group rows and the
        /// focused cell or row are drawn.
        /// </summary>
        public GridViewAppearances Appearance { get; } = new GridViewAppearances();
        public DrawFocusRectStyle FocusRectStyle { get; set; }

        public event CellValueChangedEventHandler CellValueChanging;
        public event CellValueChangedEventHandler CellValueChanged;
        public event EventHandler EndSorting;
        public event EventHandler ColumnWidthChanged;
        public event EventHandler ColumnPositionChanged;

        #region Binding to the DataGridView

        CurrencyManager Manager => vrcGrid?.DataSource == null || vrcGrid.BindingContext == null ? null : (CurrencyManager)vrcGrid.BindingContext[vrcGrid.DataSource];

        internal void Attach(object dataSource)
        {
            if (vrcGrid == null)
            {
                vrcGrid = GridControl.Grid;
                vrcGrid.CurrentCellDirtyStateChanged += Grid_CurrentCellDirtyStateChanged;
                vrcGrid.CellValueChanged += Grid_CellValueChanged;
                vrcGrid.CellContentClick += Grid_CellContentClick;
                vrcGrid.ColumnWidthChanged += Grid_ColumnWidthChanged;
                vrcGrid.ColumnDisplayIndexChanged += Grid_ColumnDisplayIndexChanged;
                vrcGrid.Sorted += Grid_Sorted;
                vrcGrid.Scroll += Grid_Layout;
                vrcGrid.Layout += Grid_Layout;
            }
            if (Columns.Count == 0 && dataSource != null)
            {
                vrcInit++;
                foreach (PropertyDescriptor p in ListBindingHelper.GetListItemProperties(dataSource))
                    Columns.Add(new GridColumn { Name = "col" + p.Name, FieldName = p.Name, Caption = p.DisplayName, VisibleIndex = Columns.Count });
                vrcInit--;
            }
            BuildColumns();
            if (vrcGrid.DataSource != dataSource)
            {
                // Subscribed before the DataGridView binds, so the editor closes before the grid hears of the change.
                if (dataSource != null) { var m = vrcGrid.BindingContext[dataSource]; m.PositionChanged -= CloseEditor; m.PositionChanged += CloseEditor; }
                vrcGrid.DataSource = dataSource;
            }
            else Manager?.Refresh();
            if (Manager != null) { Manager.MetaDataChanged -= ClampPosition; Manager.MetaDataChanged += ClampPosition; }
            ApplyOptions();
        }

        /// <summary>A list swapped under a BindingSource rebuilds Mono's rows before the manager's position is clamped to the new end: refreshing the manager clamps it first.</summary>
        static void ClampPosition(object sender, EventArgs e) { var m = (CurrencyManager)sender; if (m.Position >= m.Count) m.Refresh(); }

        /// <summary>The editor closes unposted when the list no longer holds its row (cleared or reset under it), as the real grid closes it when its data is reloaded:
        /// Mono's DataGridView would post it to the lost row, fail, and keep its current cell past its rows.</summary>
        void CloseEditor(object sender, EventArgs e)
        {
            if (vrcGrid != null && vrcGrid.IsCurrentCellInEditMode && vrcGrid.CurrentCellAddress.Y >= ((BindingManagerBase)sender).Count) vrcGrid.CancelEdit();
        }

        internal void Detach()
        {
            if (vrcGrid == null) return;
            vrcGrid.CurrentCellDirtyStateChanged -= Grid_CurrentCellDirtyStateChanged;
            vrcGrid.CellValueChanged -= Grid_CellValueChanged;
            vrcGrid.CellContentClick -= Grid_CellContentClick;
            vrcGrid.ColumnWidthChanged -= Grid_ColumnWidthChanged;
            vrcGrid.ColumnDisplayIndexChanged -= Grid_ColumnDisplayIndexChanged;
            vrcGrid.Sorted -= Grid_Sorted;
            vrcGrid.Scroll -= Grid_Layout;
            vrcGrid.Layout -= Grid_Layout;
            vrcGrid = null;
        }

        internal override void OnColumnsChanged()
        {
            if (vrcInit == 0 && !vrcBuilding && vrcGrid != null) { BuildColumns(); ApplyOptions(); }
        }

        /// <summary>One DataGridView column per shown GridColumn, in VisibleIndex order; check boxes for check editors and boolean fields.</summary>
        void BuildColumns()
        {
            vrcBuilding = true;
            var properties = vrcGrid.DataSource ?? GridControl.DataSource;
            var descriptors = properties == null ? null : ListBindingHelper.GetListItemProperties(properties);
            vrcGrid.Columns.Clear();
            foreach (var c in Columns.Select((c, i) => new { c, i }).Where(x => x.c.Visible).OrderBy(x => x.c.VisibleIndex).ThenBy(x => x.i).Select(x => x.c))
            {
                var type = descriptors?.Find(c.FieldName, true)?.PropertyType;
                // Only a check edit changes the cell type here: any other repository item still
                // gives a plain text column in this stub, unlike DevExpress, where a column's
                // ColumnEdit supplies the in-place editor.
                DataGridViewColumn column = c.ColumnEdit is RepositoryItemCheckEdit || type == typeof(bool)
                    ? new DataGridViewCheckBoxColumn() : (DataGridViewColumn)new DataGridViewTextBoxColumn();
                column.Name = c.Key;
                column.DataPropertyName = c.FieldName;
                column.HeaderText = c.DisplayCaption;
                column.Width = Math.Max(c.Width, 5);
                column.FillWeight = Math.Max(c.Width, 5);
                // The FormatString is applied whatever FormatType holds in this stub, unlike
                // DevExpress, where a FormatType of None leaves values unformatted.
                column.DefaultCellStyle.Format = c.DisplayFormat.FormatString;
                column.Tag = c;
                vrcGrid.Columns.Add(column);
            }
            vrcBuilding = false;
            BuildFilterRow();
        }

        void ApplyOptions()
        {
            if (vrcGrid == null) return;
            vrcBuilding = true;
            vrcGrid.MultiSelect = OptionsSelection.MultiSelect;
            vrcGrid.AllowUserToOrderColumns = OptionsCustomization.AllowColumnMoving;
            vrcGrid.AutoSizeColumnsMode = OptionsView.ColumnAutoWidth ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None;
            foreach (DataGridViewColumn column in vrcGrid.Columns)
            {
                var c = (GridColumn)column.Tag;
                column.ReadOnly = !OptionsBehavior.Editable || !c.OptionsColumn.AllowEdit || c.OptionsColumn.ReadOnly;
                column.SortMode = OptionsCustomization.AllowSort ? DataGridViewColumnSortMode.Automatic : DataGridViewColumnSortMode.NotSortable;
            }
            GridControl.FilterRow.Visible = OptionsView.ShowAutoFilterRow;
            vrcBuilding = false;
        }

        void Grid_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            var cell = vrcGrid.CurrentCell;
            if (vrcGrid.IsCurrentCellDirty && !(cell is DataGridViewCheckBoxCell))
                CellValueChanging?.Invoke(this, new CellValueChangedEventArgs(cell.RowIndex, (GridColumn)cell.OwningColumn.Tag, cell.EditedFormattedValue));
        }

        /// <summary>A clicked check box tells its new value, then posts it at once.</summary>
        void Grid_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || !(vrcGrid[e.ColumnIndex, e.RowIndex] is DataGridViewCheckBoxCell cell) || cell.ReadOnly) return;
            CellValueChanging?.Invoke(this, new CellValueChangedEventArgs(e.RowIndex, (GridColumn)cell.OwningColumn.Tag, cell.EditedFormattedValue));
            vrcGrid.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

        void Grid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0 && e.ColumnIndex >= 0)
                CellValueChanged?.Invoke(this, new CellValueChangedEventArgs(e.RowIndex, (GridColumn)vrcGrid.Columns[e.ColumnIndex].Tag, vrcGrid[e.ColumnIndex, e.RowIndex].Value));
        }

        /// <summary>A width the user drags (not one the grid's own layout sets) becomes the column's width.</summary>
        void Grid_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            if (vrcBuilding || Control.MouseButtons != MouseButtons.Left) return;
            vrcBuilding = true;
            ((GridColumn)e.Column.Tag).Width = e.Column.Width;
            vrcBuilding = false;
            PlaceFilterBoxes();
            ColumnWidthChanged?.Invoke(this, EventArgs.Empty);
        }

        void Grid_ColumnDisplayIndexChanged(object sender, DataGridViewColumnEventArgs e)
        {
            if (vrcBuilding) return;
            vrcBuilding = true;
            foreach (DataGridViewColumn column in vrcGrid.Columns) ((GridColumn)column.Tag).VisibleIndex = column.DisplayIndex;
            vrcBuilding = false;
            PlaceFilterBoxes();
            ColumnPositionChanged?.Invoke(this, EventArgs.Empty);
        }

        void Grid_Sorted(object sender, EventArgs e) => EndSorting?.Invoke(this, EventArgs.Empty);
        void Grid_Layout(object sender, EventArgs e) => PlaceFilterBoxes();

        #endregion

        #region Auto filter row

        void BuildFilterRow()
        {
            var row = GridControl.FilterRow;
            foreach (Control c in row.Controls.Cast<Control>().ToList()) c.Dispose();
            foreach (DataGridViewColumn column in vrcGrid.Columns)
            {
                var box = new TextBox { Tag = column };
                box.TextChanged += (s, e) => ApplyFilter();
                row.Controls.Add(box);
            }
            PlaceFilterBoxes();
        }

        void PlaceFilterBoxes()
        {
            if (vrcGrid == null || vrcBuilding) return;
            foreach (TextBox box in GridControl.FilterRow.Controls)
            {
                if (((DataGridViewColumn)box.Tag).DataGridView != vrcGrid) continue;
                var r = vrcGrid.GetColumnDisplayRectangle(((DataGridViewColumn)box.Tag).Index, false);
                box.Visible = r.Width > 0;
                box.SetBounds(r.Left, 0, r.Width, GridControl.FilterRow.Height);
            }
        }

        /// <summary>Shows only the rows whose cells begin with the texts typed over their columns, where the list can filter.</summary>
        void ApplyFilter()
        {
            if (!(Manager?.List is IBindingListView list) || !list.SupportsFiltering) return;
            var parts = GridControl.FilterRow.Controls.Cast<TextBox>().Where(b => b.Text.Length > 0).Select(b =>
            {
                var field = ((DataGridViewColumn)b.Tag).DataPropertyName.Replace("]", "\\]");
                var text = new string(b.Text.SelectMany(ch => "*%[]".IndexOf(ch) >= 0 ? new[] { '[', ch, ']' } : ch == '\'' ? new[] { '\'', '\'' } : new[] { ch }).ToArray());
                return $"Convert([{field}], 'System.String') LIKE '{text}*'";
            }).ToList();
            list.Filter = parts.Count == 0 ? null : string.Join(" AND ", parts);
        }

        #endregion

        #region Rows

        public override int RowCount { get { GridControl?.EnsureBindingContext(); return vrcGrid?.Rows.Count ?? 0; } }
        /// <summary>
        /// This stub gives DataRowCount the same value as RowCount, unlike DevExpress, where
        /// RowCount also counts group rows and DataRowCount counts only data rows.
        /// </summary>
        public int DataRowCount => RowCount;
        public int SelectedRowsCount => GetSelectedRows().Length;

        public override object GetRow(int rowHandle) => rowHandle >= 0 && rowHandle < RowCount ? vrcGrid.Rows[rowHandle].DataBoundItem : null;
        public DataRow GetDataRow(int rowHandle) => (GetRow(rowHandle) as DataRowView)?.Row;

        /// <summary>
        /// Here a row counts as Visible whenever its DataGridView row is not hidden, even if it is
        /// scrolled out of sight, and Partially is never returned, unlike DevExpress, where the
        /// result depends on how much of the row lies in the view's visible area.
        /// </summary>
        public RowVisibleState IsRowVisible(int rowHandle) =>
            rowHandle >= 0 && rowHandle < RowCount && vrcGrid.Rows[rowHandle].Visible ? RowVisibleState.Visible : RowVisibleState.Hidden;

        public int FocusedRowHandle
        {
            get { var m = RowCount > 0 ? Manager : null; return m == null || m.Position < 0 ? GridControl.InvalidRowHandle : m.Position; }
            set { if (value >= 0 && value < RowCount && Manager != null) Manager.Position = value; }
        }

        public int TopRowIndex
        {
            get => Math.Max(0, vrcGrid?.FirstDisplayedScrollingRowIndex ?? 0);
            set
            {
                if (value < 0 || value >= RowCount || !vrcGrid.Rows[value].Visible) return;
                try { vrcGrid.FirstDisplayedScrollingRowIndex = value; } catch (InvalidOperationException) { }
            }
        }

        public int[] GetSelectedRows()
        {
            var rows = OptionsSelection.MultiSelect && vrcGrid != null ? vrcGrid.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index).OrderBy(i => i).ToArray() : new int[0];
            return rows.Length > 0 || FocusedRowHandle < 0 ? rows : new[] { FocusedRowHandle };
        }

        /// <summary>An open editor closes unposted first, as the real grid reloads the view from its data source: Mono's DataGridView would post the editor's old value back into the row.</summary>
        public override void RefreshData()
        {
            if (vrcGrid != null && vrcGrid.IsCurrentCellInEditMode) vrcGrid.CancelEdit();
            Manager?.Refresh();
            vrcGrid?.Invalidate();
        }

        public GridHitInfo CalcHitInfo(Point pt)
        {
            var info = new GridHitInfo { RowHandle = GridControl.InvalidRowHandle };
            if (vrcGrid == null) return info;
            var hit = vrcGrid.HitTest(pt.X - vrcGrid.Left, pt.Y - vrcGrid.Top);
            info.InRow = hit.RowIndex >= 0 && (hit.Type == DataGridViewHitTestType.Cell || hit.Type == DataGridViewHitTestType.RowHeader);
            info.InColumn = hit.Type == DataGridViewHitTestType.ColumnHeader;
            if (hit.RowIndex >= 0) info.RowHandle = hit.RowIndex;
            if (hit.ColumnIndex >= 0) info.Column = (GridColumn)vrcGrid.Columns[hit.ColumnIndex].Tag;
            return info;
        }

        /// <summary>
        /// Both methods do nothing in this stub, which has no group rows, whereas in DevExpress
        /// they expand or collapse every group row of the view.
        /// </summary>
        public void ExpandAllGroups() { }
        public void CollapseAllGroups() { }

        #endregion

        /// <summary>Copies the other view's columns and options.</summary>
        public void Assign(BaseView v, bool copyEvents)
        {
            // The copyEvents argument is ignored in this stub, unlike DevExpress, where it also
            // copies the source view's event handlers.
            if (!(v is GridView source)) return;
            vrcInit++;
            Columns.Clear();
            foreach (var c in source.Columns) Columns.Add(c.Clone());
            foreach (var p in GetType().GetProperties().Where(p => p.Name.StartsWith("Options")))
                foreach (var o in p.PropertyType.GetProperties().Where(o => o.CanWrite))
                    o.SetValue(p.GetValue(this, null), o.GetValue(p.GetValue(source, null), null), null);
            vrcInit--;
            OnColumnsChanged();
        }

        /// <summary>The shown rows as text, as each cell shows them.</summary>
        internal ExportTable GetExportTable()
        {
            GridControl?.EnsureBindingContext();
            var columns = vrcGrid?.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).OrderBy(c => c.DisplayIndex).ToList() ?? new List<DataGridViewColumn>();
            var table = new ExportTable { Headers = columns.Select(c => c.HeaderText).ToArray(), Widths = columns.Select(c => ((GridColumn)c.Tag).Width).ToArray() };
            if (vrcGrid != null)
                foreach (DataGridViewRow row in vrcGrid.Rows)
                    if (row.Visible)
                        table.Rows.Add(columns.Select(c => Convert.ToString(row.Cells[c.Index].FormattedValue)).ToArray());
            return table;
        }
    }

    #region Options and appearance

    public class GridOptionsView : ViewOptionsBase
    {
        bool vrcShowAutoFilterRow, vrcColumnAutoWidth = true;
        public bool ShowAutoFilterRow { get => vrcShowAutoFilterRow; set => Set(ref vrcShowAutoFilterRow, value); }
        public bool ColumnAutoWidth { get => vrcColumnAutoWidth; set => Set(ref vrcColumnAutoWidth, value); }
        /// <summary>
        /// ShowGroupPanel, ShowFooter and ShowGroupedColumns are stored but never applied in this
        /// stub, unlike DevExpress, where they show the group panel and footer and keep grouped
        /// columns visible.
        /// </summary>
        public bool ShowGroupPanel { get; set; } = true;
        public bool ShowFooter { get; set; }
        public bool ShowGroupedColumns { get; set; }
    }

    public class GridOptionsBehavior : ViewOptionsBase
    {
        bool vrcEditable = true;
        public bool Editable { get => vrcEditable; set => Set(ref vrcEditable, value); }
        /// <summary>
        /// AllowIncrementalSearch, AutoExpandAllGroups, FocusLeaveOnTab and AllowAddRows are only
        /// stored in this stub and change no behaviour of the DataGridView.
        /// </summary>
        public bool AllowIncrementalSearch { get; set; }
        public bool AutoExpandAllGroups { get; set; }
        public bool FocusLeaveOnTab { get; set; }
        public DefaultBoolean AllowAddRows { get; set; } = DefaultBoolean.Default;
    }

    public class GridOptionsCustomization : ViewOptionsBase
    {
        bool vrcAllowColumnMoving = true, vrcAllowSort = true;
        public bool AllowColumnMoving { get => vrcAllowColumnMoving; set => Set(ref vrcAllowColumnMoving, value); }
        public bool AllowSort { get => vrcAllowSort; set => Set(ref vrcAllowSort, value); }
        public bool AllowFilter { get; set; } = true;
        public bool AllowGroup { get; set; } = true;
        public bool AllowQuickHideColumns { get; set; } = true;
    }

    public class GridOptionsMenu : ViewOptionsBase
    {
        /// <summary>
        /// No column, footer or group panel menus exist in this stub, so these switches have no
        /// effect, unlike DevExpress, where they enable those menus and their items.
        /// </summary>
        public bool EnableColumnMenu { get; set; } = true;
        public bool EnableFooterMenu { get; set; } = true;
        public bool EnableGroupPanelMenu { get; set; } = true;
        public bool ShowDateTimeGroupIntervalItems { get; set; } = true;
        public bool ShowGroupSortSummaryItems { get; set; } = true;
    }

    public class GridOptionsSelection : ViewOptionsBase
    {
        bool vrcMultiSelect;
        public bool MultiSelect { get => vrcMultiSelect; set => Set(ref vrcMultiSelect, value); }
        public bool EnableAppearanceFocusedCell { get; set; } = true;
    }

    public class GridOptionsDetail : ViewOptionsBase
    {
        public bool EnableMasterViewMode { get; set; } = true;
    }

    public class GridViewAppearances
    {
        public AppearanceObject GroupRow { get; } = new AppearanceObject();
    }

    public enum DrawFocusRectStyle { CellFocus, RowFocus, None }
    public enum RowVisibleState { Hidden, Visible, Partially }

    #endregion
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public class GridHitInfo
    {
        public bool InRow { get; internal set; }
        public bool InColumn { get; internal set; }
        public int RowHandle { get; internal set; }
        public DevExpress.XtraGrid.Columns.GridColumn Column { get; internal set; }
    }
}
