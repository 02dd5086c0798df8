namespace elmeTia.Controls.FormManager.Helper
{
    partial class Frm_ProductList
    {
        #region Kod generowany przez Projektanta

        private void InitializeComponent()
        {
            this.grcProducts = new DevExpress.XtraGrid.GridControl();
            this.grvProducts = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colSymbol = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colBarCode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.btnChoose = new DevExpress.XtraEditors.SimpleButton();
            this.btnNew = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.grcProducts)).BeginInit();
            this.SuspendLayout();
            // 
            // grcProducts
            // 
            this.grcProducts.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.grcProducts.Location = new System.Drawing.Point(8, 8);
            this.grcProducts.MainView = this.grvProducts;
            this.grcProducts.Name = "grcProducts";
            this.grcProducts.Size = new System.Drawing.Size(584, 320);
            // 
            // grvProducts
            // 
            this.grvProducts.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { this.colSymbol, this.colName, this.colBarCode });
            this.grvProducts.GridControl = this.grcProducts;
            this.grvProducts.Name = "grvProducts";
            this.grvProducts.OptionsBehavior.Editable = false;
            this.grvProducts.OptionsView.ShowAutoFilterRow = true;
            this.grvProducts.OptionsView.ShowGroupPanel = false;
            this.colSymbol.Caption = "Symbol";
            this.colSymbol.FieldName = "Symbol";
            this.colSymbol.Visible = true;
            this.colSymbol.VisibleIndex = 0;
            this.colSymbol.Width = 120;
            this.colName.Caption = "Nazwa";
            this.colName.FieldName = "Name";
            this.colName.Visible = true;
            this.colName.VisibleIndex = 1;
            this.colName.Width = 300;
            this.colBarCode.Caption = "Kod kreskowy";
            this.colBarCode.FieldName = "BasicBarCode";
            this.colBarCode.Visible = true;
            this.colBarCode.VisibleIndex = 2;
            this.colBarCode.Width = 120;
            // 
            // btnChoose, btnNew, btnCancel
            // 
            this.btnChoose.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnChoose.Location = new System.Drawing.Point(314, 336);
            this.btnChoose.Name = "btnChoose";
            this.btnChoose.Size = new System.Drawing.Size(90, 23);
            this.btnChoose.Text = "Wybierz";
            this.btnChoose.Click += new System.EventHandler(this.btnChoose_Click);
            this.btnNew.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnNew.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.btnNew.Location = new System.Drawing.Point(408, 336);
            this.btnNew.Name = "btnNew";
            this.btnNew.Size = new System.Drawing.Size(90, 23);
            this.btnNew.Text = "Nowy towar";
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(502, 336);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(90, 23);
            this.btnCancel.Text = "Anuluj";
            // 
            // Frm_ProductList
            // 
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(600, 367);
            this.Controls.Add(this.grcProducts);
            this.Controls.Add(this.btnChoose);
            this.Controls.Add(this.btnNew);
            this.Controls.Add(this.btnCancel);
            this.Name = "Frm_ProductList";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Wybór towaru";
            this.Load += new System.EventHandler(this.Frm_ProductList_Load);
            ((System.ComponentModel.ISupportInitialize)(this.grcProducts)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private DevExpress.XtraGrid.GridControl grcProducts;
        private DevExpress.XtraGrid.Views.Grid.GridView grvProducts;
        private DevExpress.XtraGrid.Columns.GridColumn colSymbol;
        private DevExpress.XtraGrid.Columns.GridColumn colName;
        private DevExpress.XtraGrid.Columns.GridColumn colBarCode;
        private DevExpress.XtraEditors.SimpleButton btnChoose;
        private DevExpress.XtraEditors.SimpleButton btnNew;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
    }
}
