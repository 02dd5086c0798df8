namespace KomunikacjaZEDI.Invoices.View
{
    partial class Frm_ParametryFaktur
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.frbitInnaFormaPlatnosci = new DevExpress.XtraEditors.CheckEdit();
            this.frbitDrukujFaktury = new DevExpress.XtraEditors.CheckEdit();
            this.frbitPokazOknoSubiekta = new DevExpress.XtraEditors.CheckEdit();
            this.frbitWywolajSkutekMag = new DevExpress.XtraEditors.CheckEdit();
            this.frintTypPlatnosci = new DevExpress.XtraEditors.LookUpEdit();
            this.slFormaPlatnosciBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.dS_Subiekt = new KomunikacjaZEDI.DS_Subiekt();
            this.btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.label1 = new System.Windows.Forms.Label();
            this.frintWarehouse = new DevExpress.XtraEditors.LookUpEdit();
            this.slMagazynBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.dS_Administracja = new KomunikacjaZEDI.Administracja.DS_Administracja();
            this.sl_MagazynTableAdapter = new KomunikacjaZEDI.Administracja.DS_AdministracjaTableAdapters.sl_MagazynTableAdapter();
            this.sl_FormaPlatnosciTableAdapter = new KomunikacjaZEDI.DS_SubiektTableAdapters.sl_FormaPlatnosciTableAdapter();
            this.frbitVerifyDate = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.frbitInnaFormaPlatnosci.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.frbitDrukujFaktury.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.frbitPokazOknoSubiekta.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.frbitWywolajSkutekMag.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.frintTypPlatnosci.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.slFormaPlatnosciBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dS_Subiekt)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.frintWarehouse.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.slMagazynBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dS_Administracja)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.frbitVerifyDate.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // frbitInnaFormaPlatnosci
            // 
            this.frbitInnaFormaPlatnosci.Location = new System.Drawing.Point(9, 26);
            this.frbitInnaFormaPlatnosci.Name = "frbitInnaFormaPlatnosci";
            this.frbitInnaFormaPlatnosci.Properties.Caption = "Inna porma płatności";
            this.frbitInnaFormaPlatnosci.Size = new System.Drawing.Size(126, 19);
            this.frbitInnaFormaPlatnosci.TabIndex = 13;
            this.frbitInnaFormaPlatnosci.CheckedChanged += new System.EventHandler(this.frbitInnaFormaPlatnosci_CheckedChanged);
            // 
            // frbitDrukujFaktury
            // 
            this.frbitDrukujFaktury.Location = new System.Drawing.Point(9, 50);
            this.frbitDrukujFaktury.Name = "frbitDrukujFaktury";
            this.frbitDrukujFaktury.Properties.Caption = "Drukuj faktury";
            this.frbitDrukujFaktury.Size = new System.Drawing.Size(97, 19);
            this.frbitDrukujFaktury.TabIndex = 14;
            this.frbitDrukujFaktury.CheckedChanged += new System.EventHandler(this.frbitDrukujFaktury_CheckedChanged);
            // 
            // frbitPokazOknoSubiekta
            // 
            this.frbitPokazOknoSubiekta.Enabled = false;
            this.frbitPokazOknoSubiekta.Location = new System.Drawing.Point(9, 74);
            this.frbitPokazOknoSubiekta.Name = "frbitPokazOknoSubiekta";
            this.frbitPokazOknoSubiekta.Properties.Caption = "Pokaż okno drukowania Subiekta GT";
            this.frbitPokazOknoSubiekta.Size = new System.Drawing.Size(193, 19);
            this.frbitPokazOknoSubiekta.TabIndex = 15;
            // 
            // frbitWywolajSkutekMag
            // 
            this.frbitWywolajSkutekMag.Location = new System.Drawing.Point(139, 52);
            this.frbitWywolajSkutekMag.Name = "frbitWywolajSkutekMag";
            this.frbitWywolajSkutekMag.Properties.Caption = "Wywołaj skutek magazynowy";
            this.frbitWywolajSkutekMag.Size = new System.Drawing.Size(168, 19);
            this.frbitWywolajSkutekMag.TabIndex = 16;
            this.frbitWywolajSkutekMag.Visible = false;
            // 
            // frintTypPlatnosci
            // 
            this.frintTypPlatnosci.Enabled = false;
            this.frintTypPlatnosci.Location = new System.Drawing.Point(141, 26);
            this.frintTypPlatnosci.Name = "frintTypPlatnosci";
            this.frintTypPlatnosci.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.frintTypPlatnosci.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("fp_Nazwa", "Nazwa", 75, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near)});
            this.frintTypPlatnosci.Properties.DataSource = this.slFormaPlatnosciBindingSource;
            this.frintTypPlatnosci.Properties.DisplayMember = "fp_Nazwa";
            this.frintTypPlatnosci.Properties.NullText = "Wybierz formę płatności";
            this.frintTypPlatnosci.Properties.ValueMember = "fp_Id";
            this.frintTypPlatnosci.Size = new System.Drawing.Size(153, 20);
            this.frintTypPlatnosci.TabIndex = 17;
            // 
            // slFormaPlatnosciBindingSource
            // 
            this.slFormaPlatnosciBindingSource.DataMember = "sl_FormaPlatnosci";
            this.slFormaPlatnosciBindingSource.DataSource = this.dS_Subiekt;
            // 
            // dS_Subiekt
            // 
            this.dS_Subiekt.DataSetName = "DS_Subiekt";
            this.dS_Subiekt.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(222, 168);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 18;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.frbitVerifyDate);
            this.groupControl1.Controls.Add(this.label1);
            this.groupControl1.Controls.Add(this.frintWarehouse);
            this.groupControl1.Controls.Add(this.frbitInnaFormaPlatnosci);
            this.groupControl1.Controls.Add(this.frbitDrukujFaktury);
            this.groupControl1.Controls.Add(this.frintTypPlatnosci);
            this.groupControl1.Controls.Add(this.frbitPokazOknoSubiekta);
            this.groupControl1.Controls.Add(this.frbitWywolajSkutekMag);
            this.groupControl1.Location = new System.Drawing.Point(3, 3);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(303, 159);
            this.groupControl1.TabIndex = 19;
            this.groupControl1.Text = "Patamerty faktur";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 126);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(54, 13);
            this.label1.TabIndex = 19;
            this.label1.Text = "Magazyn:";
            // 
            // frintWarehouse
            // 
            this.frintWarehouse.Location = new System.Drawing.Point(87, 123);
            this.frintWarehouse.Name = "frintWarehouse";
            this.frintWarehouse.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.frintWarehouse.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("mag_Symbol", "Symbol", 75, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near)});
            this.frintWarehouse.Properties.DataSource = this.slMagazynBindingSource;
            this.frintWarehouse.Properties.DisplayMember = "mag_Symbol";
            this.frintWarehouse.Properties.NullText = "Wybierz magazyn";
            this.frintWarehouse.Properties.ValueMember = "mag_Id";
            this.frintWarehouse.Size = new System.Drawing.Size(207, 20);
            this.frintWarehouse.TabIndex = 18;
            // 
            // slMagazynBindingSource
            // 
            this.slMagazynBindingSource.DataMember = "sl_Magazyn";
            this.slMagazynBindingSource.DataSource = this.dS_Administracja;
            // 
            // dS_Administracja
            // 
            this.dS_Administracja.DataSetName = "DS_Administracja";
            this.dS_Administracja.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // sl_MagazynTableAdapter
            // 
            this.sl_MagazynTableAdapter.ClearBeforeFill = true;
            // 
            // sl_FormaPlatnosciTableAdapter
            // 
            this.sl_FormaPlatnosciTableAdapter.ClearBeforeFill = true;
            // 
            // frbitVerifyDate
            // 
            this.frbitVerifyDate.EditValue = true;
            this.frbitVerifyDate.Enabled = false;
            this.frbitVerifyDate.Location = new System.Drawing.Point(9, 98);
            this.frbitVerifyDate.Name = "frbitVerifyDate";
            this.frbitVerifyDate.Properties.Caption = "Weryfikuj powiązane zamówienie po dacie";
            this.frbitVerifyDate.Size = new System.Drawing.Size(258, 19);
            this.frbitVerifyDate.TabIndex = 20;
            // 
            // Frm_ParametryFaktur
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(309, 207);
            this.Controls.Add(this.groupControl1);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Frm_ParametryFaktur";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Parametry faktur";
            this.Load += new System.EventHandler(this.Frm_ParametryFaktur_Load);
            ((System.ComponentModel.ISupportInitialize)(this.frbitInnaFormaPlatnosci.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.frbitDrukujFaktury.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.frbitPokazOknoSubiekta.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.frbitWywolajSkutekMag.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.frintTypPlatnosci.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.slFormaPlatnosciBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dS_Subiekt)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.groupControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.frintWarehouse.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.slMagazynBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dS_Administracja)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.frbitVerifyDate.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.CheckEdit frbitInnaFormaPlatnosci;
        private DevExpress.XtraEditors.CheckEdit frbitDrukujFaktury;
        private DevExpress.XtraEditors.CheckEdit frbitPokazOknoSubiekta;
        private DevExpress.XtraEditors.CheckEdit frbitWywolajSkutekMag;
        private DevExpress.XtraEditors.LookUpEdit frintTypPlatnosci;
        private DevExpress.XtraEditors.SimpleButton btnOK;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DS_Subiekt dS_Subiekt;
        private System.Windows.Forms.BindingSource slFormaPlatnosciBindingSource;
        private KomunikacjaZEDI.DS_SubiektTableAdapters.sl_FormaPlatnosciTableAdapter sl_FormaPlatnosciTableAdapter;
        private System.Windows.Forms.Label label1;
        private DevExpress.XtraEditors.LookUpEdit frintWarehouse;
        private KomunikacjaZEDI.Administracja.DS_Administracja dS_Administracja;
        private System.Windows.Forms.BindingSource slMagazynBindingSource;
        private KomunikacjaZEDI.Administracja.DS_AdministracjaTableAdapters.sl_MagazynTableAdapter sl_MagazynTableAdapter;
        private DevExpress.XtraEditors.CheckEdit frbitVerifyDate;
    }
}
