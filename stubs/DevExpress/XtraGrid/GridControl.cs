// Stands in for DevExpress.XtraGrid.GridControl: a control hosting a DataGridView that shows its MainView over DataSource.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraGrid
{
    public class GridControl : Control, ISupportInitialize
    {
        internal readonly DataGridView Grid = new DataGridView
        {
            Dock = DockStyle.Fill, AutoGenerateColumns = false, AllowUserToAddRows = false, AllowUserToDeleteRows = false,
            SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false, RowHeadersWidth = 24, BackgroundColor = SystemColors.Window
        };
        internal readonly Panel FilterRow = new Panel { Dock = DockStyle.Top, Height = 22, Visible = false };
        BaseView vrcMainView;
        object vrcDataSource;
        bool vrcOwnContext;
        int vrcInit;

        public GridControl()
        {
            ViewCollection = new ViewCollectionBase(this);
            Controls.Add(Grid);
            Controls.Add(FilterRow);
            Grid.DataError += (s, e) => e.ThrowException = false;
            Grid.MouseDoubleClick += (s, e) => OnMouseDoubleClick(Translate(e));
            Grid.MouseUp += (s, e) => OnMouseUp(Translate(e));
            Grid.MouseDown += (s, e) => OnMouseDown(Translate(e));
            Grid.DoubleClick += (s, e) => OnDoubleClick(e);
        }

        MouseEventArgs Translate(MouseEventArgs e) => new MouseEventArgs(e.Button, e.Clicks, e.X + Grid.Left, e.Y + Grid.Top, e.Delta);

        public const int InvalidRowHandle = int.MinValue;

        public event EventHandler Load;

        public ViewCollectionBase ViewCollection { get; }
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
        /// <summary>
        /// MenuManager is kept but never read in this stub, whereas DevExpress uses it to show the
        /// grid's menus.
        /// </summary>
        public object MenuManager { get; set; }

        public object DataSource
        {
            get { return vrcDataSource; }
            set
            {
                if (vrcDataSource is IBindingList old) old.ListChanged -= DataSource_ListChanged;
                vrcDataSource = value;
                if (value is IBindingList list) list.ListChanged += DataSource_ListChanged;
                Rebind();
            }
        }

        /// <summary>A view with no columns takes them from the data source once it has any (e.g. a BindingSource given its list later), as the real grid does.</summary>
        void DataSource_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (vrcMainView is GridView view && view.Columns.Count == 0 && (e.ListChangedType == ListChangedType.Reset || e.ListChangedType == ListChangedType.PropertyDescriptorChanged)
                && ListBindingHelper.GetListItemProperties(vrcDataSource).Count > 0) Rebind();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && vrcDataSource is IBindingList list) list.ListChanged -= DataSource_ListChanged;
            base.Dispose(disposing);
        }

        public BaseView MainView
        {
            get { return vrcMainView; }
            set
            {
                if (vrcMainView == value) return;
                (vrcMainView as GridView)?.Detach();
                vrcMainView = value;
                if (value != null)
                {
                    if (!ViewCollection.Contains(value)) ViewCollection.Add(value);
                    value.GridControl = this;
                }
                Rebind();
            }
        }

        /// <summary>
        /// FocusedView always returns the main view in this stub, unlike DevExpress, where it
        /// returns whichever view has focus, such as a detail view.
        /// </summary>
        public BaseView FocusedView => vrcMainView;

        public void BeginUpdate() => vrcInit++;
        public void EndUpdate() { if (--vrcInit <= 0) { vrcInit = 0; Rebind(); } }
        void ISupportInitialize.BeginInit() => vrcInit++;
        void ISupportInitialize.EndInit() => EndUpdate();

        public void RefreshDataSource() => Rebind();

        /// <summary>Binds the grid to the data source through the main view's columns.</summary>
        internal void Rebind()
        {
            if (vrcInit > 0) return;
            EnsureBindingContext();
            (vrcMainView as GridView)?.Attach(vrcDataSource);
        }

        /// <summary>A DataGridView fills its rows only under a BindingContext: outside a form it gets one of its own until the grid gets the form's, as the real grid needs none.</summary>
        internal void EnsureBindingContext()
        {
            if (Grid.BindingContext == null) { Grid.BindingContext = new BindingContext(); vrcOwnContext = true; }
        }

        protected override void OnBindingContextChanged(EventArgs e)
        {
            // Mono's DataGridView would stay hooked to the list's manager of the context it leaves: it is unbound from it first.
            if (vrcOwnContext && BindingContext != null) { var s = Grid.DataSource; Grid.DataSource = null; vrcOwnContext = false; Grid.BindingContext = null; Grid.DataSource = s; }
            base.OnBindingContextChanged(e);
        }

        /// <summary>Load fires when the grid is first displayed: after the Load of the control or form holding it.</summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            MethodInvoker vrlLoad = () => { if (!IsDisposed) Load?.Invoke(this, EventArgs.Empty); };
            if (IsHandleCreated) BeginInvoke(vrlLoad); else vrlLoad();
        }

        #region Export and printing

        internal ExportTable GetExportTable() => (vrcMainView as GridView)?.GetExportTable() ?? new ExportTable { Headers = new string[0], Widths = new int[0] };

        public void ExportToText(Stream stream) => GetExportTable().WriteText(stream, new TextExportOptions());
        public void ExportToText(Stream stream, TextExportOptions options) => GetExportTable().WriteText(stream, options);
        public void ExportToText(string filePath, TextExportOptions options) { using (var f = File.Create(filePath)) ExportToText(f, options); }
        public void ExportToCsv(Stream stream) => GetExportTable().WriteText(stream, new CsvExportOptions());
        public void ExportToRtf(Stream stream) => GetExportTable().WriteRtf(stream);
        public void ExportToXls(Stream stream) => GetExportTable().WriteXls(stream);
        public void ExportToPdf(Stream stream) => GetExportTable().WritePdf(stream);
        public void ShowPrintPreview() => GetExportTable().ShowPrintPreview();

        #endregion
    }

    public class ViewCollectionBase : Collection<BaseView>
    {
        readonly GridControl vrcOwner;
        internal ViewCollectionBase(GridControl owner) { vrcOwner = owner; }
        public void AddRange(BaseView[] views) { foreach (var v in views) if (!Contains(v)) Add(v); }
        protected override void InsertItem(int index, BaseView item) { base.InsertItem(index, item); item.GridControl = vrcOwner; }
    }
}
