namespace KomunikacjaZEDI.Orders.View
{
    partial class UC_Orders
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UC_Orders));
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
            this.ttbEksportuj = new DevExpress.XtraBars.BarButtonItem();
            this.ttbEksportNaFtp = new DevExpress.XtraBars.BarButtonItem();
            this.ttbClear = new DevExpress.XtraBars.BarButtonItem();
            this.frmToolBoxBottom = new DevExpress.XtraBars.Bar();
            this.barDockControl5 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl6 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl7 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl8 = new DevExpress.XtraBars.BarDockControl();
            this.ImagesBarsItems = new DevExpress.Utils.ImageCollection(this.components);
            this.gpcOrders = new DevExpress.XtraEditors.GroupControl();
            this.grcOrders = new DevExpress.XtraGrid.GridControl();
            this.dokDokumentBindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.dS_Subiekt = new KomunikacjaZEDI.DS_Subiekt();
            this.grvOrders = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colEksport = new DevExpress.XtraGrid.Columns.GridColumn();
            this.coldok_DataMag = new DevExpress.XtraGrid.Columns.GridColumn();
            this.coldok_NrPelny = new DevExpress.XtraGrid.Columns.GridColumn();
            this.coladr_Nazwa = new DevExpress.XtraGrid.Columns.GridColumn();
            this.coldok_WartBrutto = new DevExpress.XtraGrid.Columns.GridColumn();
            this.coldok_TerminRealizacji = new DevExpress.XtraGrid.Columns.GridColumn();
            this.dokDokumentBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.gpcFilters = new DevExpress.XtraEditors.GroupControl();
            this.frdatDateTo = new DevExpress.XtraEditors.DateEdit();
            this.frdatDateFrom = new DevExpress.XtraEditors.DateEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.btnFilter = new DevExpress.XtraEditors.SimpleButton();
            this.dok__DokumentTableAdapter = new KomunikacjaZEDI.DS_SubiektTableAdapters.dok__DokumentTableAdapter();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ImagesBarsItems)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gpcOrders)).BeginInit();
            this.gpcOrders.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grcOrders)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dokDokumentBindingSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dS_Subiekt)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grvOrders)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dokDokumentBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gpcFilters)).BeginInit();
            this.gpcFilters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.frdatDateTo.Properties.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.frdatDateTo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.frdatDateFrom.Properties.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.frdatDateFrom.Properties)).BeginInit();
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
            this.ttbEksportuj,
            this.ttbClear,
            this.ttbEksportNaFtp});
            this.barManager1.MaxItemId = 22;
            this.barManager1.StatusBar = this.frmToolBoxBottom;
            // 
            // frmToolBoxTop
            // 
            this.frmToolBoxTop.BarName = "ToolsTop";
            this.frmToolBoxTop.DockCol = 0;
            this.frmToolBoxTop.DockRow = 0;
            this.frmToolBoxTop.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.frmToolBoxTop.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.ttbEksportuj, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.ttbEksportNaFtp, "", true, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.ttbClear, "", true, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph)});
            this.frmToolBoxTop.OptionsBar.UseWholeRow = true;
            this.frmToolBoxTop.Text = "Tools";
            // 
            // ttbEksportuj
            // 
            this.ttbEksportuj.Caption = "Eksportuj";
            this.ttbEksportuj.Id = 0;
            this.ttbEksportuj.ImageIndex = 0;
            this.ttbEksportuj.Name = "ttbEksportuj";
            this.ttbEksportuj.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ttbExport_ItemClick);
            // 
            // ttbEksportNaFtp
            // 
            this.ttbEksportNaFtp.Caption = "Wyślij na ftp";
            this.ttbEksportNaFtp.Id = 21;
            this.ttbEksportNaFtp.ImageIndex = 1;
            this.ttbEksportNaFtp.Name = "ttbEksportNaFtp";
            this.ttbEksportNaFtp.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ttbEksportNaFtp_ItemClick);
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
            this.frmToolBoxBottom.OptionsBar.AllowQuickCustomization = false;
            this.frmToolBoxBottom.OptionsBar.DrawDragBorder = false;
            this.frmToolBoxBottom.OptionsBar.UseWholeRow = true;
            this.frmToolBoxBottom.Text = "Status bar";
            // 
            // barDockControl5
            // 
            this.barDockControl5.CausesValidation = false;
            this.barDockControl5.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControl5.Location = new System.Drawing.Point(0, 0);
            this.barDockControl5.Size = new System.Drawing.Size(950, 33);
            // 
            // barDockControl6
            // 
            this.barDockControl6.CausesValidation = false;
            this.barDockControl6.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControl6.Location = new System.Drawing.Point(0, 613);
            this.barDockControl6.Size = new System.Drawing.Size(950, 23);
            // 
            // barDockControl7
            // 
            this.barDockControl7.CausesValidation = false;
            this.barDockControl7.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControl7.Location = new System.Drawing.Point(0, 33);
            this.barDockControl7.Size = new System.Drawing.Size(0, 580);
            // 
            // barDockControl8
            // 
            this.barDockControl8.CausesValidation = false;
            this.barDockControl8.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControl8.Location = new System.Drawing.Point(950, 33);
            this.barDockControl8.Size = new System.Drawing.Size(0, 580);
            // 
            // ImagesBarsItems
            // 
            this.ImagesBarsItems.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("ImagesBarsItems.ImageStream")));
            this.ImagesBarsItems.Images.SetKeyName(0, "vista_projectmanagment_outsource_16.png");
            this.ImagesBarsItems.Images.SetKeyName(1, "realvista_webdesign_ftp_16.png");
            this.ImagesBarsItems.Images.SetKeyName(2, "futurexp_graphics_erasure_24.png");
            // 
            // gpcOrders
            // 
            this.gpcOrders.Controls.Add(this.grcOrders);
            this.gpcOrders.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gpcOrders.Location = new System.Drawing.Point(0, 125);
            this.gpcOrders.Name = "gpcOrders";
            this.gpcOrders.Size = new System.Drawing.Size(950, 488);
            this.gpcOrders.TabIndex = 1;
            this.gpcOrders.Text = "Zamówienia";
            // 
            // grcOrders
            // 
            this.grcOrders.DataSource = this.dokDokumentBindingSource1;
            this.grcOrders.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grcOrders.Location = new System.Drawing.Point(2, 21);
            this.grcOrders.MainView = this.grvOrders;
            this.grcOrders.MenuManager = this.barManager1;
            this.grcOrders.Name = "grcOrders";
            this.grcOrders.Size = new System.Drawing.Size(946, 465);
            this.grcOrders.TabIndex = 0;
            this.grcOrders.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.grvOrders});
            this.grcOrders.Load += new System.EventHandler(this.grcOrders_Load);
            // 
            // dokDokumentBindingSource1
            // 
            this.dokDokumentBindingSource1.DataMember = "dok__Dokument";
            this.dokDokumentBindingSource1.DataSource = this.dS_Subiekt;
            // 
            // dS_Subiekt
            // 
            this.dS_Subiekt.DataSetName = "DS_Subiekt";
            this.dS_Subiekt.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // grvOrders
            // 
            this.grvOrders.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colEksport,
            this.coldok_DataMag,
            this.coldok_NrPelny,
            this.coladr_Nazwa,
            this.coldok_WartBrutto,
            this.coldok_TerminRealizacji});
            this.grvOrders.GridControl = this.grcOrders;
            this.grvOrders.Name = "grvOrders";
            this.grvOrders.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.True;
            this.grvOrders.OptionsCustomization.AllowColumnMoving = false;
            this.grvOrders.OptionsCustomization.AllowGroup = false;
            this.grvOrders.OptionsCustomization.AllowQuickHideColumns = false;
            this.grvOrders.OptionsMenu.EnableColumnMenu = false;
            this.grvOrders.OptionsMenu.EnableFooterMenu = false;
            this.grvOrders.OptionsMenu.EnableGroupPanelMenu = false;
            this.grvOrders.OptionsMenu.ShowGroupSortSummaryItems = false;
            this.grvOrders.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.grvOrders.OptionsView.ShowGroupPanel = false;
            this.grvOrders.CellValueChanging += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.grvOrders_CellValueChanging);
            // 
            // colEksport
            // 
            this.colEksport.Caption = "Eksportuj";
            this.colEksport.FieldName = "eksportuj";
            this.colEksport.Name = "colEksport";
            this.colEksport.Visible = true;
            this.colEksport.VisibleIndex = 0;
            // 
            // coldok_DataMag
            // 
            this.coldok_DataMag.Caption = "Data";
            this.coldok_DataMag.FieldName = "dok_DataMag";
            this.coldok_DataMag.Name = "coldok_DataMag";
            this.coldok_DataMag.OptionsColumn.AllowEdit = false;
            this.coldok_DataMag.Visible = true;
            this.coldok_DataMag.VisibleIndex = 1;
            // 
            // coldok_NrPelny
            // 
            this.coldok_NrPelny.Caption = "Numer";
            this.coldok_NrPelny.FieldName = "dok_NrPelny";
            this.coldok_NrPelny.Name = "coldok_NrPelny";
            this.coldok_NrPelny.OptionsColumn.AllowEdit = false;
            this.coldok_NrPelny.Visible = true;
            this.coldok_NrPelny.VisibleIndex = 2;
            // 
            // coladr_Nazwa
            // 
            this.coladr_Nazwa.Caption = "Kontrahent";
            this.coladr_Nazwa.FieldName = "adr_Nazwa";
            this.coladr_Nazwa.Name = "coladr_Nazwa";
            this.coladr_Nazwa.OptionsColumn.AllowEdit = false;
            this.coladr_Nazwa.Visible = true;
            this.coladr_Nazwa.VisibleIndex = 3;
            // 
            // coldok_WartBrutto
            // 
            this.coldok_WartBrutto.Caption = "Wartość";
            this.coldok_WartBrutto.DisplayFormat.FormatString = "n2";
            this.coldok_WartBrutto.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.coldok_WartBrutto.FieldName = "dok_WartBrutto";
            this.coldok_WartBrutto.Name = "coldok_WartBrutto";
            this.coldok_WartBrutto.OptionsColumn.AllowEdit = false;
            this.coldok_WartBrutto.Visible = true;
            this.coldok_WartBrutto.VisibleIndex = 4;
            // 
            // coldok_TerminRealizacji
            // 
            this.coldok_TerminRealizacji.Caption = "Termin realizacji";
            this.coldok_TerminRealizacji.FieldName = "dok_TerminRealizacji";
            this.coldok_TerminRealizacji.Name = "coldok_TerminRealizacji";
            this.coldok_TerminRealizacji.OptionsColumn.AllowEdit = false;
            this.coldok_TerminRealizacji.Visible = true;
            this.coldok_TerminRealizacji.VisibleIndex = 5;
            // 
            // dokDokumentBindingSource
            // 
            this.dokDokumentBindingSource.DataMember = "dok__Dokument";
            // 
            // gpcFilters
            // 
            this.gpcFilters.Controls.Add(this.frdatDateTo);
            this.gpcFilters.Controls.Add(this.frdatDateFrom);
            this.gpcFilters.Controls.Add(this.labelControl2);
            this.gpcFilters.Controls.Add(this.labelControl1);
            this.gpcFilters.Controls.Add(this.btnFilter);
            this.gpcFilters.Dock = System.Windows.Forms.DockStyle.Top;
            this.gpcFilters.Location = new System.Drawing.Point(0, 62);
            this.gpcFilters.Name = "gpcFilters";
            this.gpcFilters.Size = new System.Drawing.Size(950, 63);
            this.gpcFilters.TabIndex = 13;
            this.gpcFilters.Text = "Filtr";
            // 
            // frdatDateTo
            // 
            this.frdatDateTo.EditValue = null;
            this.frdatDateTo.Location = new System.Drawing.Point(222, 30);
            this.frdatDateTo.Name = "frdatDateTo";
            this.frdatDateTo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.frdatDateTo.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.frdatDateTo.Size = new System.Drawing.Size(100, 20);
            this.frdatDateTo.TabIndex = 3;
            // 
            // frdatDateFrom
            // 
            this.frdatDateFrom.EditValue = null;
            this.frdatDateFrom.Location = new System.Drawing.Point(68, 30);
            this.frdatDateFrom.Name = "frdatDateFrom";
            this.frdatDateFrom.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.frdatDateFrom.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.frdatDateFrom.Size = new System.Drawing.Size(100, 20);
            this.frdatDateFrom.TabIndex = 1;
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(174, 33);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(42, 13);
            this.labelControl2.TabIndex = 2;
            this.labelControl2.Text = "Data do:";
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(20, 33);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(42, 13);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "Data od:";
            // 
            // btnFilter
            // 
            this.btnFilter.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnFilter.Location = new System.Drawing.Point(856, 30);
            this.btnFilter.Name = "btnFilter";
            this.btnFilter.Size = new System.Drawing.Size(75, 23);
            this.btnFilter.TabIndex = 7;
            this.btnFilter.Text = "Filtruj";
            this.btnFilter.Click += new System.EventHandler(this.btnFilter_Click);
            // 
            // dok__DokumentTableAdapter
            // 
            this.dok__DokumentTableAdapter.ClearBeforeFill = true;
            // 
            // UC_Orders
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gpcOrders);
            this.Controls.Add(this.gpcFilters);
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
            this.Name = "UC_Orders";
            this.ShowExportButton = false;
            this.ShowRecordsCount = false;
            this.Size = new System.Drawing.Size(950, 636);
            this.Load += new System.EventHandler(this.UC_Orders_Load);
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
            this.Controls.SetChildIndex(this.gpcFilters, 0);
            this.Controls.SetChildIndex(this.gpcOrders, 0);
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ImagesBarsItems)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gpcOrders)).EndInit();
            this.gpcOrders.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grcOrders)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dokDokumentBindingSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dS_Subiekt)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grvOrders)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dokDokumentBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gpcFilters)).EndInit();
            this.gpcFilters.ResumeLayout(false);
            this.gpcFilters.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.frdatDateTo.Properties.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.frdatDateTo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.frdatDateFrom.Properties.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.frdatDateFrom.Properties)).EndInit();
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
        private DevExpress.XtraBars.BarButtonItem ttbEksportuj;
        private DevExpress.XtraEditors.GroupControl gpcOrders;
        private DevExpress.XtraBars.BarButtonItem ttbClear;
        private DevExpress.XtraGrid.GridControl grcOrders;
        private DevExpress.XtraGrid.Views.Grid.GridView grvOrders;
        private System.Windows.Forms.BindingSource dokDokumentBindingSource;
        private KomunikacjaZEDI.DS_Subiekt dS_Subiekt;
        private DevExpress.XtraEditors.GroupControl gpcFilters;
        private DevExpress.XtraEditors.DateEdit frdatDateTo;
        private DevExpress.XtraEditors.DateEdit frdatDateFrom;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.SimpleButton btnFilter;
        private KomunikacjaZEDI.DS_SubiektTableAdapters.dok__DokumentTableAdapter dok__DokumentTableAdapter;
        private DevExpress.XtraGrid.Columns.GridColumn colEksport;
        private DevExpress.XtraGrid.Columns.GridColumn coldok_DataMag;
        private DevExpress.XtraGrid.Columns.GridColumn coldok_NrPelny;
        private DevExpress.XtraGrid.Columns.GridColumn coladr_Nazwa;
        private DevExpress.XtraGrid.Columns.GridColumn coldok_WartBrutto;
        private DevExpress.XtraGrid.Columns.GridColumn coldok_TerminRealizacji;
        private DevExpress.XtraBars.BarButtonItem ttbEksportNaFtp;
        private DevExpress.Utils.ImageCollection ImagesBarsItems;
        private System.Windows.Forms.BindingSource dokDokumentBindingSource1;
    }
}
