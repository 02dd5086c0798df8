namespace elmeTia.Controls.BaseForms.View
{
    partial class UC_BaseList
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Kod wygenerowany przez Projektanta składników

        /// <summary> 
        /// Metoda wymagana do obsługi projektanta — nie należy modyfikować 
        /// jej zawartości w edytorze kodu.
        /// </summary>
        private void InitializeComponent()
        {
            this.MainBindingSource = new System.Windows.Forms.BindingSource();
            this.grcGridControl = new elmeTia.Controls.ViewControl.View.Cl_ViewGrid();
            this.grvGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.btnEdit = new DevExpress.XtraEditors.DropDownButton();
            this.layoutControl = new DevExpress.XtraLayout.LayoutControl();
            this.btnRemove = new DevExpress.XtraEditors.DropDownButton();
            this.btnAdd = new DevExpress.XtraEditors.DropDownButton();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layAdd = new DevExpress.XtraLayout.LayoutControlItem();
            this.layEdit = new DevExpress.XtraLayout.LayoutControlItem();
            this.layRemove = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            ((System.ComponentModel.ISupportInitialize)(this.MainBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grcGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grvGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).BeginInit();
            this.layoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layAdd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layRemove)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            this.SuspendLayout();
            // 
            // grcGridControl
            // 
            this.grcGridControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grcGridControl.DataSource = this.MainBindingSource;
            this.grcGridControl.IsControlDisposed = false;
            this.grcGridControl.IsRestored = false;
            this.grcGridControl.Location = new System.Drawing.Point(4, 4);
            this.grcGridControl.MainView = this.grvGridView;
            this.grcGridControl.Margin = new System.Windows.Forms.Padding(4, 4, 2, 4);
            this.grcGridControl.Name = "grcGridControl";
            this.grcGridControl.ProgramId = 0;
            this.grcGridControl.SaveAs = false;
            this.grcGridControl.Size = new System.Drawing.Size(432, 433);
            this.grcGridControl.TabIndex = 0;
            this.grcGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.grvGridView});
            this.grcGridControl.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.grcGridControl_MouseDoubleClick);
            // 
            // grvGridView
            // 
            this.grvGridView.Appearance.GroupRow.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.grvGridView.Appearance.GroupRow.Options.UseFont = true;
            this.grvGridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
            this.grvGridView.GridControl = this.grcGridControl;
            this.grvGridView.Name = "grvGridView";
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
            // btnEdit
            // 
            this.btnEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEdit.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnEdit.DropDownArrowStyle = DevExpress.XtraEditors.DropDownArrowStyle.Hidden;
            this.btnEdit.Image = global::elmeTia.Controls.Properties.Resources.vista_general_pencil_24;
            this.btnEdit.ImageIndex = 2;
            this.btnEdit.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.btnEdit.Location = new System.Drawing.Point(2, 50);
            this.btnEdit.Margin = new System.Windows.Forms.Padding(4);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(38, 38);
            this.btnEdit.StyleController = this.layoutControl;
            this.btnEdit.TabIndex = 2;
            this.btnEdit.ToolTip = "Edytuj obiekt";
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // layoutControl
            // 
            this.layoutControl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.layoutControl.Controls.Add(this.btnRemove);
            this.layoutControl.Controls.Add(this.btnEdit);
            this.layoutControl.Controls.Add(this.btnAdd);
            this.layoutControl.Location = new System.Drawing.Point(440, 23);
            this.layoutControl.Name = "layoutControl";
            this.layoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(2204, -11, 250, 350);
            this.layoutControl.Root = this.layoutControlGroup1;
            this.layoutControl.Size = new System.Drawing.Size(42, 159);
            this.layoutControl.TabIndex = 55;
            this.layoutControl.TabStop = false;
            this.layoutControl.Text = "layoutControl1";
            // 
            // btnRemove
            // 
            this.btnRemove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRemove.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnRemove.DropDownArrowStyle = DevExpress.XtraEditors.DropDownArrowStyle.Hidden;
            this.btnRemove.Image = global::elmeTia.Controls.Properties.Resources.vista_general_delete_24;
            this.btnRemove.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.btnRemove.Location = new System.Drawing.Point(2, 96);
            this.btnRemove.Margin = new System.Windows.Forms.Padding(4);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(38, 38);
            this.btnRemove.StyleController = this.layoutControl;
            this.btnRemove.TabIndex = 3;
            this.btnRemove.ToolTip = "Usuń obiekt";
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAdd.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnAdd.DropDownArrowStyle = DevExpress.XtraEditors.DropDownArrowStyle.Hidden;
            this.btnAdd.Image = global::elmeTia.Controls.Properties.Resources.vista_general_add_24;
            this.btnAdd.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.btnAdd.Location = new System.Drawing.Point(2, 4);
            this.btnAdd.Margin = new System.Windows.Forms.Padding(4);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(38, 38);
            this.btnAdd.StyleController = this.layoutControl;
            this.btnAdd.TabIndex = 1;
            this.btnAdd.ToolTip = "Dodaj obiekt";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.CustomizationFormText = "Root";
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layAdd,
            this.layEdit,
            this.layRemove,
            this.emptySpaceItem1});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Size = new System.Drawing.Size(42, 159);
            this.layoutControlGroup1.Text = "Root";
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layAdd
            // 
            this.layAdd.Control = this.btnAdd;
            this.layAdd.CustomizationFormText = "layoutControlItem1";
            this.layAdd.Location = new System.Drawing.Point(0, 0);
            this.layAdd.MaxSize = new System.Drawing.Size(42, 46);
            this.layAdd.MinSize = new System.Drawing.Size(42, 46);
            this.layAdd.Name = "layAdd";
            this.layAdd.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 4, 4);
            this.layAdd.Size = new System.Drawing.Size(42, 46);
            this.layAdd.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layAdd.Text = "layAdd";
            this.layAdd.TextSize = new System.Drawing.Size(0, 0);
            this.layAdd.TextToControlDistance = 0;
            this.layAdd.TextVisible = false;
            // 
            // layEdit
            // 
            this.layEdit.Control = this.btnEdit;
            this.layEdit.CustomizationFormText = "layoutControlItem2";
            this.layEdit.Location = new System.Drawing.Point(0, 46);
            this.layEdit.MaxSize = new System.Drawing.Size(42, 46);
            this.layEdit.MinSize = new System.Drawing.Size(42, 46);
            this.layEdit.Name = "layEdit";
            this.layEdit.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 4, 4);
            this.layEdit.Size = new System.Drawing.Size(42, 46);
            this.layEdit.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layEdit.Text = "layEdit";
            this.layEdit.TextSize = new System.Drawing.Size(0, 0);
            this.layEdit.TextToControlDistance = 0;
            this.layEdit.TextVisible = false;
            // 
            // layRemove
            // 
            this.layRemove.Control = this.btnRemove;
            this.layRemove.CustomizationFormText = "layoutControlItem3";
            this.layRemove.Location = new System.Drawing.Point(0, 92);
            this.layRemove.MaxSize = new System.Drawing.Size(42, 46);
            this.layRemove.MinSize = new System.Drawing.Size(42, 46);
            this.layRemove.Name = "layRemove";
            this.layRemove.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 4, 4);
            this.layRemove.Size = new System.Drawing.Size(42, 46);
            this.layRemove.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layRemove.Text = "layRemove";
            this.layRemove.TextSize = new System.Drawing.Size(0, 0);
            this.layRemove.TextToControlDistance = 0;
            this.layRemove.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.CustomizationFormText = "emptySpaceItem1";
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 138);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(42, 21);
            this.emptySpaceItem1.Text = "emptySpaceItem1";
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // UC_BaseList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grcGridControl);
            this.Controls.Add(this.layoutControl);
            this.Name = "UC_BaseList";
            this.Size = new System.Drawing.Size(484, 441);
            this.Load += new System.EventHandler(this.UC_BaseList_Load);
            ((System.ComponentModel.ISupportInitialize)(this.MainBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grcGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grvGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).EndInit();
            this.layoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layAdd)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layRemove)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        protected internal ViewControl.View.Cl_ViewGrid grcGridControl;
        protected internal DevExpress.XtraGrid.Views.Grid.GridView grvGridView;
        protected DevExpress.XtraEditors.DropDownButton btnEdit;
        protected DevExpress.XtraEditors.DropDownButton btnRemove;
        protected DevExpress.XtraEditors.DropDownButton btnAdd;
        protected DevExpress.XtraLayout.LayoutControl layoutControl;
        protected DevExpress.XtraLayout.LayoutControlItem layAdd;
        protected DevExpress.XtraLayout.LayoutControlItem layEdit;
        protected DevExpress.XtraLayout.LayoutControlItem layRemove;
        protected DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        public System.Windows.Forms.BindingSource MainBindingSource;
        protected DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
    }
}
