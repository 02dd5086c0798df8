namespace KomunikacjaZEDI.Invoices.View
{
    partial class UC_Invoices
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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UC_Invoices));
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.barButtonItem2 = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControl1 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl2 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl3 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl4 = new DevExpress.XtraBars.BarDockControl();
            this.barEditItem1 = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.barButtonItem17 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem18 = new DevExpress.XtraBars.BarButtonItem();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.frmToolBoxTop = new DevExpress.XtraBars.Bar();
            this.ttbImport = new DevExpress.XtraBars.BarButtonItem();
            this.ttbLoadFromFtp = new DevExpress.XtraBars.BarButtonItem();
            this.ttbClear = new DevExpress.XtraBars.BarButtonItem();
            this.frmToolBoxBottom = new DevExpress.XtraBars.Bar();
            this.mmiChoiceAll = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControl5 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl6 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl7 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl8 = new DevExpress.XtraBars.BarDockControl();
            this.ImagesBarsItems = new DevExpress.Utils.ImageCollection(this.components);
            this.gpcInvoices = new DevExpress.XtraEditors.GroupControl();
            this.grcInvoices = new DevExpress.XtraGrid.GridControl();
            this.invoiceHeaderBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this._Document_Invoice = new KomunikacjaZEDI.Faktury._Document_Invoice();
            this.grvInvoices = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colInvoiceNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSalesDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colImport = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.colSeller = new DevExpress.XtraGrid.Columns.GridColumn();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ImagesBarsItems)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gpcInvoices)).BeginInit();
            this.gpcInvoices.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grcInvoices)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceHeaderBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._Document_Invoice)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grvInvoices)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
            this.SuspendLayout();
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Size = new System.Drawing.Size(0, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 0);
            this.barDockControlBottom.Size = new System.Drawing.Size(0, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 0);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Location = new System.Drawing.Point(0, 0);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 0);
            // 
            // barButtonItem2
            // 
            this.barButtonItem2.Id = -1;
            this.barButtonItem2.Name = "barButtonItem2";
            // 
            // barDockControl1
            // 
            this.barDockControl1.CausesValidation = false;
            this.barDockControl1.Location = new System.Drawing.Point(0, 0);
            this.barDockControl1.Size = new System.Drawing.Size(0, 0);
            // 
            // barDockControl2
            // 
            this.barDockControl2.CausesValidation = false;
            this.barDockControl2.Location = new System.Drawing.Point(0, 0);
            this.barDockControl2.Size = new System.Drawing.Size(0, 0);
            // 
            // barDockControl3
            // 
            this.barDockControl3.CausesValidation = false;
            this.barDockControl3.Location = new System.Drawing.Point(0, 0);
            this.barDockControl3.Size = new System.Drawing.Size(0, 0);
            // 
            // barDockControl4
            // 
            this.barDockControl4.CausesValidation = false;
            this.barDockControl4.Location = new System.Drawing.Point(0, 0);
            this.barDockControl4.Size = new System.Drawing.Size(0, 0);
            // 
            // barEditItem1
            // 
            this.barEditItem1.Caption = "\\";
            this.barEditItem1.Edit = this.repositoryItemTextEdit1;
            this.barEditItem1.Id = 2;
            this.barEditItem1.Name = "barEditItem1";
            // 
            // repositoryItemTextEdit1
            // 
            this.repositoryItemTextEdit1.AutoHeight = false;
            this.repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
            // 
            // barButtonItem17
            // 
            this.barButtonItem17.Caption = "barButtonItem17";
            this.barButtonItem17.Id = 3;
            this.barButtonItem17.Name = "barButtonItem17";
            // 
            // barButtonItem18
            // 
            this.barButtonItem18.Caption = "barButtonItem18";
            this.barButtonItem18.Id = 3;
            this.barButtonItem18.Name = "barButtonItem18";
            // 
            // barManager1
            // 
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.frmToolBoxTop,
            this.frmToolBoxBottom});
            this.barManager1.DockControls.Add(this.barDockControl5);
            this.barManager1.DockControls.Add(this.barDockControl6);
            this.barManager1.DockControls.Add(this.barDockControl7);
            this.barManager1.DockControls.Add(this.barDockControl8);
            this.barManager1.Form = this;
            this.barManager1.Images = this.ImagesBarsItems;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.ttbImport,
            this.ttbClear,
            this.ttbLoadFromFtp,
            this.mmiChoiceAll});
            this.barManager1.MaxItemId = 23;
            this.barManager1.StatusBar = this.frmToolBoxBottom;
            // 
            // frmToolBoxTop
            // 
            this.frmToolBoxTop.BarName = "ToolsTop";
            this.frmToolBoxTop.DockCol = 0;
            this.frmToolBoxTop.DockRow = 0;
            this.frmToolBoxTop.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.frmToolBoxTop.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.ttbImport, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.ttbLoadFromFtp, "", true, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.ttbClear, "", true, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph)});
            this.frmToolBoxTop.OptionsBar.UseWholeRow = true;
            this.frmToolBoxTop.Text = "Tools";
            // 
            // ttbImport
            // 
            this.ttbImport.Caption = "Importuj";
            this.ttbImport.Id = 0;
            this.ttbImport.ImageIndex = 0;
            this.ttbImport.Name = "ttbImport";
            this.ttbImport.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ttbImport_ItemClick);
            // 
            // ttbLoadFromFtp
            // 
            this.ttbLoadFromFtp.Caption = "Pobierz z ftp";
            this.ttbLoadFromFtp.Id = 21;
            this.ttbLoadFromFtp.ImageIndex = 1;
            this.ttbLoadFromFtp.Name = "ttbLoadFromFtp";
            this.ttbLoadFromFtp.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ttbLoadFromFtp_ItemClick);
            // 
            // ttbClear
            // 
            this.ttbClear.Caption = "Wyczyść";
            this.ttbClear.Id = 20;
            this.ttbClear.ImageIndex = 2;
            this.ttbClear.Name = "ttbClear";
            this.ttbClear.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ttbClear_ItemClick);
            // 
            // frmToolBoxBottom
            // 
            this.frmToolBoxBottom.BarName = "ToolsBottom";
            this.frmToolBoxBottom.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Bottom;
            this.frmToolBoxBottom.DockCol = 0;
            this.frmToolBoxBottom.DockRow = 0;
            this.frmToolBoxBottom.DockStyle = DevExpress.XtraBars.BarDockStyle.Bottom;
            this.frmToolBoxBottom.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.mmiChoiceAll)});
            this.frmToolBoxBottom.OptionsBar.AllowQuickCustomization = false;
            this.frmToolBoxBottom.OptionsBar.DrawDragBorder = false;
            this.frmToolBoxBottom.OptionsBar.UseWholeRow = true;
            this.frmToolBoxBottom.Text = "Status bar";
            // 
            // mmiChoiceAll
            // 
            this.mmiChoiceAll.Caption = "Zaznacz wszystkie";
            this.mmiChoiceAll.Id = 22;
            this.mmiChoiceAll.Name = "mmiChoiceAll";
            this.mmiChoiceAll.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mmiChoiceAll_ItemClick);
            // 
            // barDockControl5
            // 
            this.barDockControl5.CausesValidation = false;
            this.barDockControl5.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControl5.Location = new System.Drawing.Point(0, 0);
            this.barDockControl5.Size = new System.Drawing.Size(600, 33);
            // 
            // barDockControl6
            // 
            this.barDockControl6.CausesValidation = false;
            this.barDockControl6.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControl6.Location = new System.Drawing.Point(0, 416);
            this.barDockControl6.Size = new System.Drawing.Size(600, 29);
            // 
            // barDockControl7
            // 
            this.barDockControl7.CausesValidation = false;
            this.barDockControl7.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControl7.Location = new System.Drawing.Point(0, 33);
            this.barDockControl7.Size = new System.Drawing.Size(0, 383);
            // 
            // barDockControl8
            // 
            this.barDockControl8.CausesValidation = false;
            this.barDockControl8.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControl8.Location = new System.Drawing.Point(600, 33);
            this.barDockControl8.Size = new System.Drawing.Size(0, 383);
            // 
            // ImagesBarsItems
            // 
            this.ImagesBarsItems.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("ImagesBarsItems.ImageStream")));
            this.ImagesBarsItems.Images.SetKeyName(0, "vista_projectmanagment_insource_16.png");
            this.ImagesBarsItems.Images.SetKeyName(1, "realvista_webdesign_ftp_16.png");
            this.ImagesBarsItems.Images.SetKeyName(2, "futurexp_graphics_erasure_24.png");
            // 
            // gpcInvoices
            // 
            this.gpcInvoices.Controls.Add(this.grcInvoices);
            this.gpcInvoices.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gpcInvoices.Location = new System.Drawing.Point(0, 62);
            this.gpcInvoices.Name = "gpcInvoices";
            this.gpcInvoices.Size = new System.Drawing.Size(600, 354);
            this.gpcInvoices.TabIndex = 1;
            this.gpcInvoices.Text = "Faktury";
            // 
            // grcInvoices
            // 
            this.grcInvoices.DataSource = this.invoiceHeaderBindingSource;
            this.grcInvoices.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grcInvoices.Location = new System.Drawing.Point(2, 21);
            this.grcInvoices.MainView = this.grvInvoices;
            this.grcInvoices.MenuManager = this.barManager1;
            this.grcInvoices.Name = "grcInvoices";
            this.grcInvoices.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemCheckEdit1});
            this.grcInvoices.Size = new System.Drawing.Size(596, 331);
            this.grcInvoices.TabIndex = 0;
            this.grcInvoices.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.grvInvoices});
            this.grcInvoices.Load += new System.EventHandler(this.grcInvoices_Load);
            // 
            // invoiceHeaderBindingSource
            // 
            this.invoiceHeaderBindingSource.DataMember = "Invoice-Header";
            this.invoiceHeaderBindingSource.DataSource = this._Document_Invoice;
            // 
            // _Document_Invoice
            // 
            this._Document_Invoice.DataSetName = "Document-Invoice";
            this._Document_Invoice.Locale = new System.Globalization.CultureInfo("en-US");
            this._Document_Invoice.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // grvInvoices
            // 
            this.grvInvoices.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colInvoiceNumber,
            this.colSalesDate,
            this.colImport,
            this.colSeller});
            this.grvInvoices.GridControl = this.grcInvoices;
            this.grvInvoices.Name = "grvInvoices";
            this.grvInvoices.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.True;
            this.grvInvoices.OptionsCustomization.AllowColumnMoving = false;
            this.grvInvoices.OptionsCustomization.AllowGroup = false;
            this.grvInvoices.OptionsCustomization.AllowQuickHideColumns = false;
            this.grvInvoices.OptionsMenu.EnableColumnMenu = false;
            this.grvInvoices.OptionsMenu.EnableFooterMenu = false;
            this.grvInvoices.OptionsMenu.EnableGroupPanelMenu = false;
            this.grvInvoices.OptionsMenu.ShowGroupSortSummaryItems = false;
            this.grvInvoices.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.grvInvoices.OptionsView.ShowAutoFilterRow = true;
            this.grvInvoices.CellValueChanging += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.grvInvoices_CellValueChanging);
            // 
            // colInvoiceNumber
            // 
            this.colInvoiceNumber.Caption = "Numer faktury";
            this.colInvoiceNumber.FieldName = "InvoiceNumber";
            this.colInvoiceNumber.Name = "colInvoiceNumber";
            this.colInvoiceNumber.OptionsColumn.AllowEdit = false;
            this.colInvoiceNumber.Visible = true;
            this.colInvoiceNumber.VisibleIndex = 1;
            this.colInvoiceNumber.Width = 163;
            // 
            // colSalesDate
            // 
            this.colSalesDate.Caption = "Data sprzedaży";
            this.colSalesDate.FieldName = "SalesDate";
            this.colSalesDate.Name = "colSalesDate";
            this.colSalesDate.OptionsColumn.AllowEdit = false;
            this.colSalesDate.Visible = true;
            this.colSalesDate.VisibleIndex = 2;
            this.colSalesDate.Width = 163;
            // 
            // colImport
            // 
            this.colImport.Caption = "Importuj";
            this.colImport.ColumnEdit = this.repositoryItemCheckEdit1;
            this.colImport.FieldName = "importuj";
            this.colImport.Name = "colImport";
            this.colImport.UnboundType = DevExpress.Data.UnboundColumnType.Boolean;
            this.colImport.Visible = true;
            this.colImport.VisibleIndex = 0;
            this.colImport.Width = 84;
            // 
            // repositoryItemCheckEdit1
            // 
            this.repositoryItemCheckEdit1.AutoHeight = false;
            this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
            // 
            // colSeller
            // 
            this.colSeller.Caption = "Dostawca";
            this.colSeller.FieldName = "Nazwa";
            this.colSeller.Name = "colSeller";
            this.colSeller.OptionsColumn.AllowEdit = false;
            this.colSeller.Visible = true;
            this.colSeller.VisibleIndex = 3;
            this.colSeller.Width = 169;
            // 
            // UC_Invoices
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gpcInvoices);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Controls.Add(this.barDockControl3);
            this.Controls.Add(this.barDockControl4);
            this.Controls.Add(this.barDockControl2);
            this.Controls.Add(this.barDockControl1);
            this.Controls.Add(this.barDockControl7);
            this.Controls.Add(this.barDockControl8);
            this.Controls.Add(this.barDockControl6);
            this.Controls.Add(this.barDockControl5);
            this.Name = "UC_Invoices";
            this.ShowExportButton = false;
            this.ShowRecordsCount = false;
            this.Size = new System.Drawing.Size(600, 445);
            this.Controls.SetChildIndex(this.barDockControl5, 0);
            this.Controls.SetChildIndex(this.barDockControl6, 0);
            this.Controls.SetChildIndex(this.barDockControl8, 0);
            this.Controls.SetChildIndex(this.barDockControl7, 0);
            this.Controls.SetChildIndex(this.barDockControl1, 0);
            this.Controls.SetChildIndex(this.barDockControl2, 0);
            this.Controls.SetChildIndex(this.barDockControl4, 0);
            this.Controls.SetChildIndex(this.barDockControl3, 0);
            this.Controls.SetChildIndex(this.barDockControlTop, 0);
            this.Controls.SetChildIndex(this.barDockControlBottom, 0);
            this.Controls.SetChildIndex(this.barDockControlRight, 0);
            this.Controls.SetChildIndex(this.barDockControlLeft, 0);
            this.Controls.SetChildIndex(this.gpcInvoices, 0);
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ImagesBarsItems)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gpcInvoices)).EndInit();
            this.gpcInvoices.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grcInvoices)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceHeaderBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._Document_Invoice)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grvInvoices)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraBars.BarButtonItem barButtonItem2;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarDockControl barDockControl1;
        private DevExpress.XtraBars.BarDockControl barDockControl2;
        private DevExpress.XtraBars.BarDockControl barDockControl3;
        private DevExpress.XtraBars.BarDockControl barDockControl4;
        private DevExpress.XtraBars.BarEditItem barEditItem1;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit1;
        private DevExpress.XtraBars.BarButtonItem barButtonItem17;
        private DevExpress.XtraBars.BarButtonItem barButtonItem18;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.Bar frmToolBoxTop;
        private DevExpress.XtraBars.Bar frmToolBoxBottom;
        private DevExpress.XtraBars.BarDockControl barDockControl5;
        private DevExpress.XtraBars.BarDockControl barDockControl6;
        private DevExpress.XtraBars.BarDockControl barDockControl7;
        private DevExpress.XtraBars.BarDockControl barDockControl8;
        private DevExpress.XtraBars.BarButtonItem ttbImport;
        private DevExpress.XtraEditors.GroupControl gpcInvoices;
        private DevExpress.XtraBars.BarButtonItem ttbClear;
        private DevExpress.XtraGrid.GridControl grcInvoices;
        private DevExpress.XtraGrid.Views.Grid.GridView grvInvoices;
        private DevExpress.Utils.ImageCollection ImagesBarsItems;
        private DevExpress.XtraGrid.Columns.GridColumn colInvoiceNumber;
        private DevExpress.XtraGrid.Columns.GridColumn colImport;
        private DevExpress.XtraGrid.Columns.GridColumn colSalesDate;
        private System.Windows.Forms.BindingSource invoiceHeaderBindingSource;
        private KomunikacjaZEDI.Faktury._Document_Invoice _Document_Invoice;
        private DevExpress.XtraBars.BarButtonItem ttbLoadFromFtp;
        private DevExpress.XtraGrid.Columns.GridColumn colSeller;
        private DevExpress.XtraBars.BarButtonItem mmiChoiceAll;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;
    }
}
