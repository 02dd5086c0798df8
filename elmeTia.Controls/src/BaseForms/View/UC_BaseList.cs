/*
 * Provides a reusable list control: a DevExpress grid bound to MainBindingSource, with add, edit
 * and remove buttons beside it. The data work is handed to a presenter of type ClP_BaseList. Every
 * derived list supplies that presenter by overriding CreatePresenter, which the constructor calls
 * for any subclass. Load creates the presenter if it is still missing and then fills the grid
 * through RefreshDataSource. Button clicks, and left double-clicks on data rows, go through the
 * virtual On...Click methods, which ask the presenter's before-hooks, run the operation, reload
 * the grid and then call the after-hooks. FullGrid, the button flags and the view-control settings
 * act directly on the designer-created controls, and the presenter is disposed when the window
 * handle is destroyed for good.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using elmeTia.Controls.BaseForms.Presenter;
using elmeTia.Controls.BaseForms.Utilities;
using elmeTia.Controls.Properties;
using elmeTia.Controls.Utilities;
using elmeTia.Controls.ViewControl.Utilities;
using elmeTia.Utilities;
using elmeTia.Controls.ViewControl.View;

namespace elmeTia.Controls.BaseForms.View
{
    public partial class UC_BaseList : XtraUserControl,  I_AllowChangeProperties
    {
        /// <summary>
        /// Presenter that does the data work; set by CreatePresenter in the constructor or Load, or
        /// through PresenterBase. The click handlers and RefreshDataSource call it directly, so it
        /// has to be set before they run.
        /// </summary>
        private ClP_BaseList vrcPresenter;
        /// <summary>
        /// Backing field for LoadDataSource. True selects the BeforeLoad/LoadDataSource/AfterLoad
        /// path in RefreshDataSource and false selects the GetDataSource path; when false, Load
        /// also skips the first refresh.
        /// </summary>
        protected bool vrcLoadDataSource;
        /// <summary>
        /// Grid size to restore when FullGrid is switched off. It is captured in Load while
        /// FullGrid is off, and again each time FullGrid is switched on.
        /// </summary>
        protected Size vrcGridControlSize;
        /// <summary>
        /// True while the grid covers the buttons; OnAddClick, OnEditClick and OnRemoveClick then
        /// do nothing, even when called from code.
        /// </summary>
        protected bool vrcFullGrid;
        /// <summary>
        /// Last value given to ButtonsHeightPosition; values other than Top and Middle are stored
        /// here without moving the buttons.
        /// </summary>
        private E_ButtonsHeight vrcButtonsPositionHeight;
        /// <summary>
        /// Last value passed to SetMultiselection; nothing else in this file reads it.
        /// </summary>
        private bool vrcMultiSelect;

        /// <summary>
        /// Tworzy kontrolkę listy
        /// </summary>
        public UC_BaseList()
        {
            // Creates the grid, view, buttons and layout and wires the click, double-click and
            // Load handlers; the settings below touch those controls, so this must come first.
            InitializeComponent();

            MainBindingSource.DataSource = null;
            vrcLoadDataSource = true;

            // Starts empty so callers can add entries without a null check, though the public
            // setter can still replace it.
            DisabledObjects = new Dictionary<int, string>();
            // Moves the button panel from the designer's y = 23 to y = 4, so a new list starts
            // with its buttons at the top.
            ButtonsHeightPosition = E_ButtonsHeight.Top;
            // Plain lists are not view-control grids; the I_Common constructor switches this on
            // after this constructor has finished.
            IsViewControl = false;
            Cl_AllowChangeGridPropertiesHelper.SetDefault(this, E_ControlType.Grid);

            // Only derived types create their presenter here, and Load tries again for any list
            // that reaches it without one. The override runs before the derived constructor's own
            // body, so it must not depend on anything that body sets.
            if (this.GetType() != typeof(UC_BaseList))
            {
                vrcPresenter = CreatePresenter();
            }
        }

        /// <summary>
        /// Tworzy kontrolkę listy i ustawia wartość ProgramId na wartość aktualnie zalogowanej licencji
        /// </summary>
        public UC_BaseList(I_Common vrpCommon) : this()
        {
            // vrpCommon and its CurrentLicense must be non-null, because both are dereferenced to
            // tie the grid to the current program.
            IsViewControl = true;
            ProgramId = vrpCommon.CurrentLicense.ProgramId;
        }

        #region Prezenter

        /// <summary>
        /// Derived lists override this to return their presenter. The base version throws when
        /// Cl_Utilities.IsInDesignMode reports false, and otherwise returns null so the control can
        /// still be shown in the designer.
        /// </summary>
        protected virtual ClP_BaseList CreatePresenter()
        {
            if (!Cl_Utilities.IsInDesignMode())
            {
                throw new ArgumentException("Zwróć nowy obiekt prezentera poprzez metodę CreatePresenter.");
            }

            return null;
        }

        #endregion

        #region Events

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // base.OnLoad raises Load, so UC_BaseList_Load (presenter creation and the first data
            // load) has already run when the grid properties are rewritten here.
            Cl_AllowChangeGridPropertiesHelper.Rewrite(this, grcGridControl);
        }

        #endregion
        #region Methods

        /// <summary>
        /// Zwraca aktualnie zaznaczony (wskazywany kursorem) obiekt ListItem. 
        /// </summary>
        /// <returns>TItem</returns>
        public object GetCurrentObject()
        {
            //Jeżeli jest podpięte binding source to odświeżamy aktualny obiekt
            CurrencyManager manager = (CurrencyManager)grcGridControl.BindingContext[MainBindingSource];
            // Refreshing the currency manager first makes Current reflect the bound list as it is
            // now, not as it was before the last change.
            if (manager != null)
                manager.Refresh();

            // Group rows and the auto-filter row have negative handles and stand for no data
            // object, so focusing one of them yields null even when Current is set.
            if ((MainBindingSource.Current != null) && (grvGridView.FocusedRowHandle >= 0))
                return GetBaseObjectFromBindingSource();

            return null;
        }

        /// <summary>
        /// Zwraca aktualnie zaznaczony (wskazywany kursorem) obiekt ListItem z MasterDetail.
        /// </summary>
        /// <returns>TItem</returns>
        public object GetCurrentObjectFromMasterDetail()
        {
            //Jeżeli jest podpięte binding source to odświeżamy aktualny obiekt
            CurrencyManager manager = (CurrencyManager)grcGridControl.BindingContext[MainBindingSource];
            if (manager != null)
                manager.Refresh();

            // Uses whichever view has focus, which can be a detail view, and returns that view's
            // focused row; the Current check still refers to the main binding source.
            if ((MainBindingSource.Current != null) && ((grcGridControl.FocusedView as GridView).FocusedRowHandle >= 0))
                return grcGridControl.FocusedView.GetRow((grcGridControl.FocusedView as GridView).FocusedRowHandle);

            return null;
        }

        /// <summary>
        /// Zwraca liste zaznaczonych (wskazywanych kursorem). 
        /// </summary>
        public IEnumerable<object> GetCurrentObjects()
        {
            //Jeżeli jest podpięte binding source to odświeżamy aktualny obiekt
            CurrencyManager manager = (CurrencyManager)grcGridControl.BindingContext[MainBindingSource];
            if (manager != null)
                manager.Refresh();

            // With no selected rows the result is null, not an empty sequence, so callers must
            // check for null.
            if (grvGridView.SelectedRowsCount > 0)
                return GetBaseObjectsFromBindingSource();

            return null;
        }

        /// <summary>
        /// Virtual so derived lists can return other objects. The base version takes the row object
        /// for each handle from GetSelectedRows, in the order that call returns them.
        /// </summary>
        protected virtual IEnumerable<object> GetBaseObjectsFromBindingSource()
        {
            List<object> selectedItems = new List<object>();

            foreach (var index in grvGridView.GetSelectedRows())
            {
                selectedItems.Add(grvGridView.GetRow(index));
            }

            if (selectedItems.Count > 0)
                return selectedItems;
            else
                return null;
        }

        /// <summary>
        /// Virtual so derived lists can turn the binding source's current item into another object;
        /// the base returns it unchanged. GetCurrentObject, and through it edit and remove, work
        /// with whatever this returns.
        /// </summary>
        protected virtual object GetBaseObjectFromBindingSource()
        {
            return MainBindingSource.Current;
        }

        /// <summary>
        /// Wczytuje dane do kontrolki
        /// </summary>
        private void UC_BaseList_Load(object sender, EventArgs e)
        {
            // This size is what FullGrid restores when it is switched off; a grid already widened
            // by FullGrid keeps the size taken when FullGrid was switched on.
            if (!vrcFullGrid)
                this.vrcGridControlSize = grcGridControl.Size;

            // Presenter creation and data loading are skipped on the design surface.
            if (!this.DesignMode)
            {
                try
                {
                    // A presenter is only created here when neither the constructor nor
                    // PresenterBase supplied one. This happens for the base type itself, and after
                    // PresenterBase has been set to null.
                    if (this.vrcPresenter == null)
                    {
                        vrcPresenter = CreatePresenter();

                        if (this.vrcPresenter == null)
                        {
                            throw new ArgumentNullException("Zainicjuj obiekt prezentera.");
                        }
                    }

                    // With LoadDataSource off, the first fill is left to whoever binds the data,
                    // so nothing is loaded here.
                    if (this.LoadDataSource)
                    {
                        RefreshDataSource();
                    }
                }
                catch (Exception ex)
                {
                    // Any failure while creating the presenter or loading data becomes a warning
                    // instead of propagating, so loading of the control itself continues.
                    Cl_Message.Messages.Warning(ex.Message);
                }
            }
        }

        /// <summary>
        /// Only ever turns the grid's MultiSelect on; passing false records the flag but leaves the
        /// grid's current setting as it is.
        /// </summary>
        internal void SetMultiselection(bool vrpMultiSelect)
        {
            vrcMultiSelect = vrpMultiSelect;
            if (vrcMultiSelect)
                grvGridView.OptionsSelection.MultiSelect = vrcMultiSelect;
        }
        #endregion
        #region OnClick

        protected virtual void OnAddClick()
        {
            // The same visibility, enabled and FullGrid checks as for the button apply here, so
            // calling this from code while the button is hidden, disabled or covered does nothing.
            if (ButtonAddVisibility && ButtonAddEnabled && (!vrcFullGrid))
            {
                // The before-hook can veto the add. Add then reports success, the grid is
                // reloaded, and only after that does the after-hook run. Both hooks receive null
                // because there is no selected object. Add has no exception handler around it, so
                // anything it throws reaches the caller.
                if (vrcPresenter.OnBeforeAddObject(null))
                {
                    if (vrcPresenter.Add())
                    {
                        RefreshDataSource();
                        vrcPresenter.OnAfterAddObject(null);
                    }
                }
            }
        }

        protected virtual void OnEditClick()
        {
            if (ButtonEditVisibility && ButtonEditEnabled && (!vrcFullGrid))
            {
                // The object taken here is the one passed to the presenter and, after the reload,
                // to the after-hook.
                object selectedObject = GetCurrentObject();
                if (selectedObject != null)
                {
                    if (vrcPresenter.OnBeforeEditObject(selectedObject))
                    {
                        bool vrlEdited = false;

                        // Only ArgumentException is turned into a warning and treated as not
                        // edited, which skips both the reload and the after-hook; any other
                        // exception propagates.
                        try
                        {
                            vrlEdited = vrcPresenter.Edit(selectedObject);
                        }
                        catch (ArgumentException ex)
                        {
                            Cl_Message.Messages.Warning(ex.Message);
                        }

                        if (vrlEdited)
                        {
                            RefreshDataSource();
                            vrcPresenter.OnAfterEditObject(selectedObject);
                        }
                    }
                }
                else
                {
                    // Reached when no row is focused, or when a group or filter row is focused,
                    // because GetCurrentObject then returns null.
                    Cl_Message.Messages.Warning(BaseFormsResources.ItemOnTheListIsNotChoosed);
                }
            }
        }

        protected virtual void OnRemoveClick()
        {
            if (ButtonDeleteVisibility && ButtonDeleteEnabled && (!vrcFullGrid))
            {
                object selectedObject = GetCurrentObject();

                if (selectedObject != null)
                {
                    if (vrcPresenter.OnBeforeRemoveObject(selectedObject))
                    {
                        bool vrlRemoved = false;

                        try
                        {
                            // As with edit, an ArgumentException becomes a warning and counts as
                            // not removed; other exceptions propagate.
                            vrlRemoved = vrcPresenter.Remove(selectedObject);
                        }
                        catch (ArgumentException ex)
                        {
                            Cl_Message.Messages.Warning(ex.Message);
                        }

                        if (vrlRemoved)
                        {
                            // The grid is already refreshed when OnAfterRemoveObject runs, and the
                            // hook still receives the object taken before the removal.
                            RefreshDataSource();
                            vrcPresenter.OnAfterRemoveObject(selectedObject);
                        }
                    }
                }
                else
                {
                    Cl_Message.Messages.Warning(BaseFormsResources.ItemOnTheListIsNotChoosed);
                }
            }
        }

        /// <summary>
        /// The default double-click action is edit, with all of edit's checks; override this to do
        /// something else. RemoveDoubleClickEvent stops the grid from calling it.
        /// </summary>
        protected virtual void OnListDoubleClick()
        {
            this.OnEditClick();
        }

        #endregion
        #region MainBindingSource

        /// <summary>
        /// Określa czy ładować dane poprzez wywołanie metody prezentera LoadDataSource. Jeśli nie - wymagane będzie podpięcie pod DataSource danych
        /// </summary>
        [Category("elmeTia")]
        [Browsable(true)]
        [DefaultValue(true)]
        [Description("Określa czy ładować dane poprzez wywołanie metody prezentera LoadDataSource. Jeśli nie - wymagane będzie podpięcie pod DataSource danych")]
        public bool LoadDataSource
        {
            get { return vrcLoadDataSource; }
            set
            {
                // Changing the value does not reload anything; it takes effect at the next Load or
                // RefreshDataSource.
                vrcLoadDataSource = value;
            }
        }

        /// <summary>
        /// Reloads the grid through the presenter and keeps the user's place in it, and does
        /// nothing in design mode.
        /// </summary>
        public virtual void RefreshDataSource()
        {
            if (!DesignMode)
            {
                // The top row and the focused row are saved by handle, which is a position, not by
                // object. For example, with handle 5 focused and a row above it removed by the
                // reload, handle 5 afterwards points at the row that used to be at 6.
                int prevTopRow = grvGridView.TopRowIndex;
                int prevFocusedRow = grvGridView.FocusedRowHandle;

                // With LoadDataSource off, the data is bound from outside and the presenter only
                // supplies it. With it on, the presenter loads the data itself between the
                // BeforeLoad and AfterLoad hooks.
                // EndUpdate runs in finally, so a load that throws does not leave the grid locked.
                if (!vrcLoadDataSource)
                {
                    grcGridControl.BeginUpdate();
                    try
                    {
                        // Its return value is not used here; RefreshData then makes the grid read
                        // its bound source again.
                        vrcPresenter.GetDataSource();
                        grvGridView.RefreshData();
                    }
                    finally
                    {
                        grcGridControl.EndUpdate();
                    }
                }
                else
                {
                    grcGridControl.BeginUpdate();
                    try
                    {
                        vrcPresenter.BeforeLoad();
                        vrcPresenter.LoadDataSource();
                        vrcPresenter.AfterLoad();
                    }
                    finally
                    {
                        grcGridControl.EndUpdate();
                    }
                }

                // Restored after EndUpdate, so the saved positions apply to the reloaded rows.
                grvGridView.FocusedRowHandle = prevFocusedRow;
                grvGridView.TopRowIndex = prevTopRow;
            }
        }

        /// <summary>
        /// Focuses the first data row whose selected property equals the same property of
        /// vrpObject. For example, SetCurrentObject(order, o =&gt; o.Id) with order.Id = 7 focuses
        /// the first row whose Id is 7; with no match, the focus stays where it was.
        /// </summary>
        public void SetCurrentObject<T, TValue>(T vrpObject, Expression<Func<T, TValue>> selector)
        {
            var expression = (Expression)selector;
            if (expression is LambdaExpression)
                expression = ((LambdaExpression)expression).Body;

            // Only a direct member access such as o => o.Id is accepted, and any other selector
            // throws InvalidOperationException. The member must be a property, because it is cast
            // to PropertyInfo.
            switch (expression.NodeType)
            {
                case ExpressionType.MemberAccess:
                    var propertyInfo = (PropertyInfo)((MemberExpression)expression).Member;
                    // Walks data row handles 0 to DataRowCount - 1 in display order and reads the
                    // property from each row object, so every row must be of a type that has that
                    // property. The static Equals handles nulls and compares boxed values by
                    // value.
                    for (int i = 0; i < GridView.DataRowCount; i++)
                        if (Equals(propertyInfo.GetValue(vrpObject, null), propertyInfo.GetValue(GridView.GetRow(i), null)))
                        {
                            GridView.FocusedRowHandle = i;
                            // Leaves only the for loop; the break below then leaves the switch.
                            break;
                        }
                    break;

                default:
                    throw new InvalidOperationException();
            }
        }
        #endregion
        #region GridControl events

        private void btnAdd_Click(object sender, EventArgs e)
        {
            OnAddClick();
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            OnEditClick();
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            OnRemoveClick();
        }

        private void grcGridControl_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Only a left double-click on a data row starts the action. Hits on headers, empty
            // space, group rows and the auto-filter row, whose handles are negative, are ignored.
            GridHitInfo hitInfo = grvGridView.CalcHitInfo(e.Location);
            if (e.Button == System.Windows.Forms.MouseButtons.Left && (hitInfo.InRow && hitInfo.RowHandle >= 0))
            {
                this.OnListDoubleClick();
            }
        }
        #endregion
        #region Properties

        [Category("elmeTia - Buttons")]
        [Browsable(true)]
        [DefaultValue(true)]
        [Description("Określa czy ma być wyświetlany przycisk dodawania obiektu.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool ButtonAddVisibility
        {
            // Visibility is kept on the layout item, not on the button, so hiding it frees the
            // button's slot in the column. The getter treats only Always as visible.
            get { return layAdd.Visibility == DevExpress.XtraLayout.Utils.LayoutVisibility.Always; }
            set
            {
                layAdd.Visibility = (value) ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                this.Invalidate();
            }
        }

        [Category("elmeTia - Buttons")]
        [Browsable(true)]
        [DefaultValue(true)]
        [Description("Określa czy ma być wyświetlany przycisk edycji obiektu.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool ButtonEditVisibility
        {
            get { return layEdit.Visibility == DevExpress.XtraLayout.Utils.LayoutVisibility.Always; }
            set
            {
                layEdit.Visibility = (value) ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                this.Invalidate();
            }
        }

        [Category("elmeTia - Buttons")]
        [Browsable(true)]
        [DefaultValue(true)]
        [Description("Określa czy ma być wyświetlany przycisk usunięcia obiektu.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool ButtonDeleteVisibility
        {
            get { return layRemove.Visibility == DevExpress.XtraLayout.Utils.LayoutVisibility.Always; }
            set
            {
                layRemove.Visibility = (value) ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                this.Invalidate();
            }
        }

        [Category("elmeTia - Buttons")]
        [Browsable(true)]
        [DefaultValue(true)]
        [Description("Określa czy ma być dostępny przycisk dodawania obiektu.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool ButtonAddEnabled
        {
            // Enabled is read from and written to the button itself, so it is independent of the
            // layout visibility set above.
            get { return btnAdd.Enabled; }
            set
            {
                btnAdd.Enabled = value;
                this.Invalidate();
            }
        }

        [Category("elmeTia - Buttons")]
        [Browsable(true)]
        [DefaultValue(true)]
        [Description("Określa czy ma być dostępny przycisk edycji obiektu.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool ButtonEditEnabled
        {
            get { return btnEdit.Enabled; }
            set
            {
                btnEdit.Enabled = value;
                this.Invalidate();
            }
        }

        [Category("elmeTia - Buttons")]
        [Browsable(true)]
        [DefaultValue(true)]
        [Description("Określa czy ma być dostępny przycisk usunięcia obiektu.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool ButtonDeleteEnabled
        {
            get { return btnRemove.Enabled; }
            set
            {
                btnRemove.Enabled = value;
                this.Invalidate();
            }
        }

        [Category("elmeTia - Buttons")]
        [Browsable(true)]
        [DefaultValue(typeof(E_ButtonsHeight), "Top")]
        [Description("Wysokość przyciksów licząc od pozycji wyjściowej")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public E_ButtonsHeight ButtonsHeightPosition
        {
            get { return vrcButtonsPositionHeight; }
            set
            {
                vrcButtonsPositionHeight = value;
                // Only Middle (y = 23) and Top (y = 4) move the button panel, and its X position
                // is kept; any other value is stored without moving anything.
                switch (value)
                {
                    case E_ButtonsHeight.Middle:
                        layoutControl.Location = new Point(layoutControl.Location.X, 23);
                        break;
                    case E_ButtonsHeight.Top:
                        layoutControl.Location = new Point(layoutControl.Location.X, 4);
                        break;
                }
                this.Invalidate();
            }
        }

        [Category("elmeTia")]
        [Browsable(true)]
        [DefaultValue(false)]
        [Description("Określa czy grid będzie powiększony na cały UC (zasłaniając przyciski)")]
        public bool FullGrid
        {
            get { return vrcFullGrid; }
            set
            {
                // Setting the current value again does nothing; otherwise switching on twice would
                // save the already widened size as the one to restore.
                if (vrcFullGrid != value)
                {
                    // The grid is widened to the control width minus 8 and keeps its height. For
                    // example, a 484-pixel control gives a 476-pixel grid, which covers the
                    // buttons at x = 440. Switching back restores the size captured here or in Load.
                    if (value)
                    {
                        vrcGridControlSize = grcGridControl.Size;
                        grcGridControl.Size = new Size(this.Size.Width - 8, grcGridControl.Size.Height);
                    }
                    else
                        grcGridControl.Size = new Size(vrcGridControlSize.Width, vrcGridControlSize.Height);

                    vrcFullGrid = value;

                    this.Invalidate();
                }
            }
        }

        [Category("elmeTia - GridView")]
        [Browsable(true)]
        [DefaultValue(false)]
        [Description("GridView")]

        public GridView GridView
        {
            get
            {
                return grvGridView;
            }
        }

        [Browsable(false)]
        public DevExpress.XtraGrid.GridControl GridControl
        {
            get
            {
                return grcGridControl;
            }
        }

        /// <summary>
        /// Określa czy grid jest gridem wariantowym
        /// </summary>
        [Category("elmeTia - ViewControl")]
        [Browsable(true)]
        [DefaultValue(false)]
        [Description("Określa czy grid jest gridem wariantowym")]
        public bool IsViewControl
        {
            get
            {
                // The value is stored on the grid control itself, and this control keeps no copy;
                // ProgramId below works the same way.
                return grcGridControl.IsViewControl;
            }
            set
            {
                grcGridControl.IsViewControl = value;
            }
        }

        /// <summary>
        /// Określa ProgramId grida
        /// </summary>
        [Category("elmeTia - ViewControl")]
        [Browsable(true)]
        [DefaultValue(0)]
        [Description("Określa ProgramId grida")]
        public int ProgramId
        {
            get
            {
                return grcGridControl.ProgramId;
            }
            set
            {
                grcGridControl.ProgramId = value;
            }
        }

        #region DisabledObjects
        /// <summary>
        /// Przechwytuje wyłączone obiekty, ignorowane przez operacje dodajCheckBox i odejmijSmallCheckBox,
        /// Key - Primary key obiektu
        /// Value - dodatkowa informacja  (np. Description="Brak dostepnych licencji")
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Dictionary<int, string> DisabledObjects { get; set; }

        #endregion
        /// <summary>
        /// Replacing the presenter here does not dispose the previous one; OnHandleDestroyed
        /// disposes only the presenter set at that moment. Setting null before Load makes Load call
        /// CreatePresenter again.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ClP_BaseList PresenterBase
        {
            get
            {
                return vrcPresenter;
            }
            set
            {
                vrcPresenter = value;
            }
        }

        /// <summary>
        /// Pozwalaj zmieniać opcję 'Pokaż panel grupowania'
        /// </summary>
        [DefaultValue(true)]
        [Description("Pozwalaj zmieniać opcję 'Pokaż panel grupowania'")]
        [Category("elmeTia - ViewControl")]
        [Browsable(true)]
        public bool AllowChangeShowGroupPanel { get; set; }

        /// <summary>
        /// Pozwalaj zmieniać opcję 'Pokazuj zgrupowane kolumny'
        /// </summary>
        [DefaultValue(true)]
        [Description("Pozwalaj zmieniać opcję 'Pokazuj zgrupowane kolumny'")]
        [Category("elmeTia - ViewControl")]
        [Browsable(true)]
        public bool AllowChangeShowGroupedColumns { get; set; }

        /// <summary>
        /// Pozwalaj zmieniać opcję 'Rozwijaj wszystkie wiersze'
        /// </summary>
        [DefaultValue(true)]
        [Description("Pozwalaj zmieniać opcję 'Rozwijaj wszystkie wiersze'")]
        [Category("elmeTia - ViewControl")]
        [Browsable(true)]
        public bool AllowChangeAutoExpandAllRows { get; set; }

        /// <summary>
        /// Pozwalaj zmieniać opcję 'Zmiana kolejności kolumn'
        /// </summary>
        [DefaultValue(true)]
        [Description("Pozwalaj zmieniać opcję 'Zmiana kolejności kolumn'")]
        [Category("elmeTia - ViewControl")]
        [Browsable(true)]
        public bool AllowChangeAllowColumnMoving { get; set; }

        /// <summary>
        /// Pozwalaj zmieniać opcję 'Pokazuj wiersz AutoFiltrowania'
        /// </summary>
        [DefaultValue(true)]
        [Description("Pozwalaj zmieniać opcję 'Pokazuj wiersz AutoFiltrowania'")]
        [Category("elmeTia - ViewControl")]
        [Browsable(true)]
        public bool AllowChangeShowAutoFilterRow { get; set; }

        /// <summary>
        /// Pozwalaj zmieniać opcję 'Pozwalaj na sortowanie'
        /// </summary>
        [DefaultValue(true)]
        [Description("Pozwalaj zmieniać opcję 'Pozwalaj na sortowanie'")]
        [Category("elmeTia - ViewControl")]
        [Browsable(true)]
        public bool AllowChangeAllowSort { get; set; }

        /// <summary>
        /// Pozwalaj zmieniać opcję 'Pokaż stopkę'
        /// </summary>
        [DefaultValue(true)]
        [Description("Pozwalaj zmieniać opcję 'Pokaż stopkę'")]
        [Category("elmeTia - ViewControl")]
        [Browsable(true)]
        public bool AllowChangeShowFooter { get; set; }

        /// <summary>
        /// Pozwalaj zmieniać opcję 'Zmień menu stopki'
        /// </summary>
        [DefaultValue(true)]
        [Description("Pozwalaj zmieniać opcję 'Zmień menu stopki'")]
        [Category("elmeTia - ViewControl")]
        [Browsable(true)]
        public bool AllowChangeFooterMenu { get; set; }

        /// <summary>
        /// Pozwalaj zmieniać opcję 'Auto szerokość kolumn'
        /// </summary>
        [DefaultValue(true)]
        [Description("Pozwalaj zmieniać opcję 'Auto szerokość kolumn'")]
        [Category("elmeTia - ViewControl")]
        [Browsable(true)]
        public bool AllowChangeCheckColumnsAutoWidth { get; set; }

        /// <summary>
        /// Pozwalaj zmieniać opcję 'Pokaż menu kolumn'
        /// </summary>
        [DefaultValue(true)]
        [Description("Pozwalaj zmieniać opcję 'Pokaż menu kolumn'")]
        [Category("elmeTia - ViewControl")]
        [Browsable(true)]
        public bool AllowChangeShowColumnMenu { get; set; }

        #endregion

        /// <summary>
        /// Detaches the designer-wired double-click handler. A new delegate for the same method and
        /// target compares equal to it, so this removes it, and a second call does nothing.
        /// </summary>
        internal void RemoveDoubleClickEvent()
        {
            grcGridControl.MouseDoubleClick -= new MouseEventHandler(grcGridControl_MouseDoubleClick);
        }

        /// <summary>
        /// Ties the presenter's lifetime to the window handle rather than to Dispose, so a list
        /// whose handle is never created never disposes its presenter.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            // A handle that is only recreated keeps the presenter; a list whose presenter failed
            // in Load has none to release.
            if (!Cl_Utilities.IsInDesignMode() && !RecreatingHandle && PresenterBase != null)
            {
                PresenterBase.Dispose();
            }
        }
    }
}
