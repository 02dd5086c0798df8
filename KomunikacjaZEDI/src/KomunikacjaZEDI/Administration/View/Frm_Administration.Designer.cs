namespace KomunikacjaZEDI.Administration.View
{
    partial class Frm_Administration
    {
        #region Kod generowany przez Projektanta

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.tabFolders = AddPage("Katalogi");
            this.frstrKZ = AddEdit(tabFolders, "Katalog plików zamówień", new DevExpress.XtraEditors.TextEdit());
            this.frstrKF = AddEdit(tabFolders, "Katalog plików faktur do importu", new DevExpress.XtraEditors.TextEdit());
            this.frstrKFZ = AddEdit(tabFolders, "Katalog zaimportowanych plików faktur", new DevExpress.XtraEditors.TextEdit());
            this.tabFtp = AddPage("FTP");
            this.frstrADFT = AddEdit(tabFtp, "Adres serwera FTP", new DevExpress.XtraEditors.TextEdit());
            this.frstrLOG = AddEdit(tabFtp, "Login", new DevExpress.XtraEditors.TextEdit());
            this.frstrHAS = AddEdit(tabFtp, "Hasło", new DevExpress.XtraEditors.TextEdit());
            this.frstrFTKZ = AddEdit(tabFtp, "Katalog zamówień na serwerze FTP", new DevExpress.XtraEditors.TextEdit());
            this.frstrFTKF = AddEdit(tabFtp, "Katalog faktur na serwerze FTP", new DevExpress.XtraEditors.TextEdit());
            this.frbitEPU = AddEdit(tabFtp, "Usuwanie pliku zamówienia po wysłaniu na FTP", new DevExpress.XtraEditors.CheckEdit());
            this.frbitIPU = AddEdit(tabFtp, "Usuwanie pliku faktury z FTP po pobraniu", new DevExpress.XtraEditors.CheckEdit());
            this.tabOrders = AddPage("Zamówienia");
            this.frstrGLND = AddEdit(tabOrders, "Numer GLN firmy", new DevExpress.XtraEditors.TextEdit());
            this.frbitOrderNumeberLocation = AddEdit(tabOrders, "Numer zamówienia z numeru oryginalnego", new DevExpress.XtraEditors.CheckEdit());
            this.frstrInvoiceFieldIdent = AddEdit(tabOrders, "Pole własne z adresem ostatecznego odbiorcy", new DevExpress.XtraEditors.TextEdit());
            this.tabInvoices = AddPage("Faktury");
            this.frintTypKon = AddEdit(tabInvoices, "Identyfikacja dostawcy", new KomunikacjaZEDI.Administration.Cl_Dictionary());
            this.frintDokTyp = AddEdit(tabInvoices, "Typ tworzonego dokumentu", new KomunikacjaZEDI.Administration.Cl_Dictionary());
            this.frintFieldIdent = AddEdit(tabInvoices, "Kod towaru z faktury", new KomunikacjaZEDI.Administration.Cl_Dictionary());
            this.frintMatchFieldBy = AddEdit(tabInvoices, "Pole towaru porównywane z kodem", new KomunikacjaZEDI.Administration.Cl_Dictionary());
            this.frbitDodKK = AddEdit(tabInvoices, "Wyszukiwanie w dodatkowych kodach kreskowych", new DevExpress.XtraEditors.CheckEdit());
            this.frintSKUTEK = AddEdit(tabInvoices, "Skutek magazynowy dokumentu", new KomunikacjaZEDI.Administration.Cl_Dictionary());
            this.frbitOneDate = AddEdit(tabInvoices, "Data otrzymania i dostawy równa dacie faktury", new DevExpress.XtraEditors.CheckEdit());
            this.frstrCity = AddEdit(tabInvoices, "Miejsce wystawienia dokumentu", new DevExpress.XtraEditors.TextEdit());
            this.frbitBladTow = AddEdit(tabInvoices, "Zapis dokumentu mimo błędnych pozycji", new DevExpress.XtraEditors.CheckEdit());
            this.frstrDespatchNumberField = AddEdit(tabInvoices, "Pole własne na numer dokumentu dostawy", new DevExpress.XtraEditors.TextEdit());
            this.frstrDespatchAdviceNumberField = AddEdit(tabInvoices, "Pole własne na numer awizo dostawy", new DevExpress.XtraEditors.TextEdit());
            this.frbitDefultPaymentType = AddEdit(tabInvoices, "Domyślna forma płatności (bez wyboru innej)", new DevExpress.XtraEditors.CheckEdit());
            this.frstrOperator = AddEdit(tabInvoices, "Operator systemu ERP", new DevExpress.XtraEditors.TextEdit());
            this.frstrOperatorPassword = AddEdit(tabInvoices, "Hasło operatora systemu ERP", new DevExpress.XtraEditors.TextEdit());
            this.frstrOperatorPassword.Properties.PasswordChar = '*';
            // 
            // btnSave, btnCancel, tabSettings
            // 
            this.btnSave.Location = new System.Drawing.Point(377, 441);
            this.btnCancel.Location = new System.Drawing.Point(458, 441);
            this.tabSettings.Size = new System.Drawing.Size(562, 434);
            // 
            // Frm_Administration
            // 
            this.ClientSize = new System.Drawing.Size(570, 472);
            this.Name = "Frm_Administration";
            this.ResumeLayout(false);
        }

        #endregion

        private DevExpress.XtraTab.XtraTabPage tabFolders;
        private DevExpress.XtraTab.XtraTabPage tabFtp;
        private DevExpress.XtraTab.XtraTabPage tabOrders;
        private DevExpress.XtraTab.XtraTabPage tabInvoices;
        private DevExpress.XtraEditors.TextEdit frstrKZ;
        private DevExpress.XtraEditors.TextEdit frstrKF;
        private DevExpress.XtraEditors.TextEdit frstrKFZ;
        private DevExpress.XtraEditors.TextEdit frstrADFT;
        private DevExpress.XtraEditors.TextEdit frstrLOG;
        private DevExpress.XtraEditors.TextEdit frstrHAS;
        private DevExpress.XtraEditors.TextEdit frstrFTKZ;
        private DevExpress.XtraEditors.TextEdit frstrFTKF;
        private DevExpress.XtraEditors.CheckEdit frbitEPU;
        private DevExpress.XtraEditors.CheckEdit frbitIPU;
        private DevExpress.XtraEditors.TextEdit frstrGLND;
        private DevExpress.XtraEditors.CheckEdit frbitOrderNumeberLocation;
        private DevExpress.XtraEditors.TextEdit frstrInvoiceFieldIdent;
        private KomunikacjaZEDI.Administration.Cl_Dictionary frintTypKon;
        private KomunikacjaZEDI.Administration.Cl_Dictionary frintDokTyp;
        private KomunikacjaZEDI.Administration.Cl_Dictionary frintFieldIdent;
        private KomunikacjaZEDI.Administration.Cl_Dictionary frintMatchFieldBy;
        private DevExpress.XtraEditors.CheckEdit frbitDodKK;
        private KomunikacjaZEDI.Administration.Cl_Dictionary frintSKUTEK;
        private DevExpress.XtraEditors.CheckEdit frbitOneDate;
        private DevExpress.XtraEditors.TextEdit frstrCity;
        private DevExpress.XtraEditors.CheckEdit frbitBladTow;
        private DevExpress.XtraEditors.TextEdit frstrDespatchNumberField;
        private DevExpress.XtraEditors.TextEdit frstrDespatchAdviceNumberField;
        private DevExpress.XtraEditors.CheckEdit frbitDefultPaymentType;
        private DevExpress.XtraEditors.TextEdit frstrOperator;
        private DevExpress.XtraEditors.TextEdit frstrOperatorPassword;
    }
}
