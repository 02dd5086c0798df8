/*
 * A notes grid built on the filterable list base. It binds ClE_Note rows and hands loading,
 * saving, deleting and editing to a ClP_BaseNotes presenter made by CreatePresenter. OnLoad loads
 * the data through the presenter first, then sets the grid mode and button visibility from
 * ViewOnly and AllowEdit, and only then runs the base load. Reading DataSource returns the
 * filtered view computed by the base, and writing it rebinds a copy. A double-click either takes
 * the base path or calls the presenter's Edit directly, depending on the same two flags.
 */
using elmeTia.Controls.BaseForms.Interface;
using elmeTia.Controls.BaseNotes.Entity;
using elmeTia.Controls.BaseNotes.Interface;
using elmeTia.Controls.BaseNotes.Presenter;
using elmeTia.Controls.Properties;
using elmeTia.Controls.Utilities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using elmeTia.Controls.BaseForms.View;

namespace elmeTia.Controls.BaseNotes.View
{
    public class UC_BaseNotes : UC_FilterableBaseList,
                                I_BaseNotes,
                                I_BaseList<ClE_Note>
    {
        #region Contructor

        public UC_BaseNotes()
            : base()
        {
            // Set in code to match the DefaultValue attributes, because the designer does not
            // serialize values equal to the default.
            AllowEdit = true;
            ViewOnly = false;

            // InitializeComponent assigns typeof(ClE_Note) to MainBindingSource, and the base
            // handler swaps it back to the stored data.
            InitializeComponent();
        }

        #endregion Contructor

        #region Public Methods

        /// <summary>
        /// The id comes from the caller, and the ObjectId property is not read here.
        /// </summary>
        public void SaveNotes(int vrpObjectId)
        {
            this.Presenter.SaveNotes(vrpObjectId);
        }

        /// <summary>
        /// Like SaveNotes, this passes the caller's id straight to the presenter.
        /// </summary>
        public void DeleteNotes(int vrpObjectId)
        {
            this.Presenter.DeleteNotes(vrpObjectId);
        }

        #endregion Public Methods

        #region Overrides Methods
        /// <summary>
        /// The designer sets LoadDataSource to false on this control, and the data is loaded here
        /// through the presenter.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            if (Cl_Utilities.IsInDesignMode() == false)
            {
                // Data is loaded before base.OnLoad runs.
                this.Presenter.LoadDataSource();

                // ViewOnly takes precedence over AllowEdit.
                if (this.ViewOnly == true)
                {
                    // Example: with ViewOnly true and AllowEdit false, only FullGrid is set, and
                    // the edit and delete button visibility is left as it was.
                    base.FullGrid = true;
                }
                else
                {
                    if (this.AllowEdit == false)
                    {
                        // Only edit and delete are hidden, and adding stays available.
                        base.ButtonEditVisibility = base.ButtonDeleteVisibility = false;
                    }
                }
            }

            base.OnLoad(e);
        }

        /// <summary>
        /// Example: with AllowEdit true and ViewOnly false, the base handles the double-click. With
        /// ViewOnly true, the presenter's Edit is called even when AllowEdit is true.
        /// </summary>
        protected override void OnListDoubleClick()
        {
            // Without edit rights, the double-click bypasses base handling and calls the
            // presenter's Edit directly.
            if (this.AllowEdit == true && this.ViewOnly == false)
            {
                base.OnListDoubleClick();
            }
            else
            {
                object vrlCurrentObject = base.GetCurrentObject();

                if (vrlCurrentObject != null)
                {
                    // The presenter decides what editing does in this mode, and the control only
                    // acts on the bool it returns.
                    if (this.Presenter.Edit(vrlCurrentObject) == true)
                    {
                        // The grid is redrawn only when Edit returns true.
                        this.grcGridControl.RefreshDataSource();
                    }
                }
                else
                {
                    // Warns when no row is selected.
                    Cl_Message.Messages.Warning(BaseFormsResources.ItemOnTheListIsNotChoosed);
                }
            }
        }
        #endregion Overrides Methods

        #region Properties

        /// <summary>
        /// The base GetDataSourceAndMerge throws unless the presenter is a
        /// ClP_FilterableBaseList&lt;ClE_Note&gt;, so the presenter returned here must derive from
        /// that type for DataSource to work.
        /// </summary>
        protected override Controls.BaseForms.Presenter.ClP_BaseList CreatePresenter()
        {
            return new ClP_BaseNotes(this);
        }

        private ClP_BaseNotes Presenter
        {
            get
            {
                // Returns null if PresenterBase is not a ClP_BaseNotes. CreatePresenter always
                // supplies one.
                return (this.PresenterBase as ClP_BaseNotes);
            }
        }
        
        #region Design-time Properties

        /// <summary>
        /// Czy uwagi które już istnieją mogą być edytowane lub usuwane.
        /// </summary>
        [Category("elmeTia")]
        [DefaultValue(true)]
        [Browsable(true)]
        [Description("Czy uwagi które już istnieją mogą być edytowane lub usuwane.")]
        public bool AllowEdit { get; set; }

        /// <summary>
        /// Czy uwagi można jedynie przeglądać.
        /// </summary>
        [Category("elmeTia")]
        [DefaultValue(false)]
        [Browsable(true)]
        [Description("Czy uwagi można jedynie przeglądać.")]
        public bool ViewOnly { get; set; }

        #endregion Design-time Properties

        #region Hidden Properties

        /// <summary>
        /// The getter returns the current filtered view, and the setter rebinds a copy of the given
        /// collection.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public ICollection<ClE_Note> DataSource
        {
            get
            {
                // Each read rebinds MainBindingSource to a newly filtered list, marshalling to the
                // UI thread when needed. It returns null in design mode.
                return base.GetDataSource<ClE_Note>();
            }
            set
            {
                // The collection is copied with ToList, so adding or removing items in the
                // caller's collection afterwards does not change the bound list.
                base.SetDataSource<ClE_Note>(value);
            }
        }

        /// <summary>
        /// Identyfikator obiektu do którego przypisana jest uwaga.
        /// </summary>
        [Category("elmeTia")]
        [DefaultValue(0)]
        [Browsable(false)]
        [Description("Identyfikator obiektu do którego przypisana jest uwaga.")]
        public int ObjectId { get; set; }

        /// <summary>
        /// Typ obiektu do którego przypisana jest uwaga.
        /// </summary>
        [Category("elmeTia")]
        [DefaultValue(0)]
        [Browsable(true)]
        [Description("Typ obiektu do którego przypisana jest uwaga.")]
        public int ObjectType { get; set; }

        #endregion Hidden Properties

        #endregion Properties

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            // This disposes this class's own designer container, which is a separate private field
            // from the base class's field of the same name.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion Dispose

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.colNote = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTimestamp = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colInsertUsName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colUserNameUpdate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colInsertDate = new DevExpress.XtraGrid.Columns.GridColumn();
            ((System.ComponentModel.ISupportInitialize)(this.grcGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grvGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).BeginInit();
            this.layoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layAdd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layRemove)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MainBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // grcGridControl
            // 
            this.grcGridControl.IsViewControl = true;
            // 
            // grvGridView
            // 
            this.grvGridView.Appearance.GroupRow.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.grvGridView.Appearance.GroupRow.Options.UseFont = true;
            this.grvGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colNote,
            this.colTimestamp,
            this.colInsertUsName,
            this.colUserNameUpdate,
            this.colInsertDate});
            this.grvGridView.OptionsBehavior.AllowIncrementalSearch = true;
            this.grvGridView.OptionsBehavior.AutoExpandAllGroups = true;
            this.grvGridView.OptionsBehavior.Editable = false;
            this.grvGridView.OptionsBehavior.FocusLeaveOnTab = true;
            this.grvGridView.OptionsCustomization.AllowGroup = false;
            this.grvGridView.OptionsCustomization.AllowQuickHideColumns = false;
            this.grvGridView.OptionsDetail.EnableMasterViewMode = false;
            this.grvGridView.OptionsMenu.EnableColumnMenu = false;
            this.grvGridView.OptionsMenu.EnableFooterMenu = false;
            this.grvGridView.OptionsMenu.EnableGroupPanelMenu = false;
            this.grvGridView.OptionsMenu.ShowDateTimeGroupIntervalItems = false;
            this.grvGridView.OptionsMenu.ShowGroupSortSummaryItems = false;
            this.grvGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.grvGridView.OptionsView.ShowAutoFilterRow = true;
            this.grvGridView.OptionsView.ShowGroupPanel = false;
            // 
            // layoutControl
            // 
            this.layoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(2204, -11, 250, 350);
            this.layoutControl.Controls.SetChildIndex(this.btnAdd, 0);
            this.layoutControl.Controls.SetChildIndex(this.btnEdit, 0);
            this.layoutControl.Controls.SetChildIndex(this.btnRemove, 0);
            // 
            // MainBindingSource
            // 
            this.MainBindingSource.DataSource = typeof(elmeTia.Controls.BaseNotes.Entity.ClE_Note);
            // 
            // colNote
            // 
            this.colNote.Caption = "Uwaga";
            this.colNote.FieldName = "Note";
            this.colNote.Name = "colNote";
            this.colNote.Visible = true;
            this.colNote.VisibleIndex = 0;
            // 
            // colTimestamp
            // 
            this.colTimestamp.Caption = "Data ostatniej edycji";
            this.colTimestamp.FieldName = "Timestamp";
            this.colTimestamp.Name = "colTimestamp";
            // 
            // colInsertUsName
            // 
            this.colInsertUsName.Caption = "Dodane przez";
            this.colInsertUsName.FieldName = "UserNameInsert";
            this.colInsertUsName.Name = "colInsertUsName";
            // 
            // colUserNameUpdate
            // 
            this.colUserNameUpdate.Caption = "Edytowane przez";
            this.colUserNameUpdate.FieldName = "UserNameUpdate";
            this.colUserNameUpdate.Name = "colUserNameUpdate";
            // 
            // colInsertDate
            // 
            this.colInsertDate.Caption = "Data dodania";
            this.colInsertDate.FieldName = "InsertDate";
            this.colInsertDate.Name = "colInsertDate";
            // 
            // UC_BaseNotes
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.IsViewControl = true;
            this.LoadDataSource = false;
            this.Name = "UC_BaseNotes";
            ((System.ComponentModel.ISupportInitialize)(this.grcGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grvGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).EndInit();
            this.layoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layAdd)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layRemove)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MainBindingSource)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #region Private Fields

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Columns bind by FieldName to the ClE_Note properties Note, Timestamp, UserNameInsert,
        /// UserNameUpdate and InsertDate. Only colNote is marked visible, at index 0.
        /// </summary>
        private DevExpress.XtraGrid.Columns.GridColumn colNote;
        private DevExpress.XtraGrid.Columns.GridColumn colTimestamp;
		/// <summary>
		/// This column binds to UserNameInsert, which matches the caption "Dodane przez".
		/// </summary>
		private DevExpress.XtraGrid.Columns.GridColumn colInsertUsName;
        private DevExpress.XtraGrid.Columns.GridColumn colUserNameUpdate;
        private DevExpress.XtraGrid.Columns.GridColumn colInsertDate;

        #endregion Private Fields
    }
}
