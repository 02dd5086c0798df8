namespace KomunikacjaZEDICommon
{
    /// <summary>
    /// Nazwy parametrów programu
    /// </summary>
    public static class Cl_ParameterName
    {
        #region FTP

        /// <summary>Adres serwera FTP</summary>
        public const string cnsADFT = "ADFT";
        /// <summary>Login FTP</summary>
        public const string cnsLOG = "LOG";
        /// <summary>Hasło FTP</summary>
        public const string cnsHAS = "HAS";
        /// <summary>Katalog zamówień na serwerze FTP</summary>
        public const string cnsFTKZ = "FTKZ";
        /// <summary>Katalog faktur na serwerze FTP</summary>
        public const string cnsFTKF = "FTKF";
        /// <summary>Usuwanie pliku zamówienia po wysłaniu na FTP</summary>
        public const string cnsEPU = "EPU";
        /// <summary>Usuwanie pliku faktury z FTP po pobraniu</summary>
        public const string cnsIPU = "IPU";

        #endregion

        #region Katalogi

        /// <summary>Katalog plików zamówień</summary>
        public const string cnsKZ = "KZ";
        /// <summary>Katalog plików faktur do importu</summary>
        public const string cnsKF = "KF";
        /// <summary>Katalog zaimportowanych plików faktur</summary>
        public const string cnsKFZ = "KFZ";

        #endregion

        #region Zamówienia

        /// <summary>Numer GLN firmy (kupującego i miejsca dostawy)</summary>
        public const string cnsGLND = "GLND";
        /// <summary>Numer zamówienia z numeru oryginalnego (true) lub z numeru dokumentu (false)</summary>
        public const string cnsOrderNumeberLocation = "OrderNumeberLocation";
        /// <summary>Pole własne zamówienia z identyfikatorem adresu ostatecznego odbiorcy</summary>
        public const string cnsInvoiceFieldIdent = "InvoiceFieldIdent";

        #endregion

        #region Faktury

        /// <summary>Identyfikacja dostawcy: 0 NIP, 1 REGON (ILN)</summary>
        public const string cnsTypKon = "TypKon";
        /// <summary>Typ tworzonego dokumentu: 0 FZ, 1 PZv</summary>
        public const string cnsDokTyp = "DokTyp";
        /// <summary>Kod towaru z faktury: 0 EAN, 1 kod wg dostawcy</summary>
        public const string cnsFieldIdent = "FieldIdent";
        /// <summary>Pole towaru porównywane z kodem: 0 symbol, 1 nazwa, 2 symbol wg dostawcy, 3 podstawowy kod kreskowy</summary>
        public const string cnsMatchFieldBy = "MatchFieldBy";
        /// <summary>Wyszukiwanie także w dodatkowych kodach kreskowych</summary>
        public const string cnsDodKK = "DodKK";
        /// <summary>Skutek magazynowy (status) tworzonego dokumentu: 0, 1, 2</summary>
        public const string cnsSKUTEK = "SKUTEK";
        /// <summary>Data otrzymania i zakończenia dostawy równa dacie faktury</summary>
        public const string cnsOneDate = "OneDate";
        /// <summary>Miejsce wystawienia dokumentu</summary>
        public const string cnsCity = "City";
        /// <summary>Zapis dokumentu mimo błędnych pozycji</summary>
        public const string cnsBladTow = "BladTow";
        /// <summary>Pole własne dokumentu na numer dokumentu dostawy</summary>
        public const string cnsDespatchNumberField = "DespatchNumberField";
        /// <summary>Pole własne dokumentu na numer awizo dostawy</summary>
        public const string cnsDespatchAdviceNumberField = "DespatchAdviceNumberField";
        /// <summary>Domyślna forma płatności (bez wyboru innej)</summary>
        public const string cnsDefultPaymentType = "DefultPaymentType";
        /// <summary>Operator systemu ERP (uz_Identyfikator), jako który importowane są faktury</summary>
        public const string cnsOperator = "Operator";
        /// <summary>Hasło operatora systemu ERP</summary>
        public const string cnsOperatorPassword = "OperatorPassword";

        #endregion
    }
}
