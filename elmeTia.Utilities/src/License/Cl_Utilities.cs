namespace elmeTia.Utilities.License
{
    using InsERT;
    using elmeTia.Utilities.Security;
    using System.Linq;
    using System.Windows.Forms;
    #region Klasa metod pomocniczych

    /// <summary>
    /// Klasa zawierająca metody pomocnicze dla sekcji odczytu i wczytania nowego pliku licencji
    /// </summary>
    static class Cl_Utilities
    {
        #region Pola

        /// <summary>
        /// Forma wyrażenia regularnego odpowiadającego za odczyt konkretniej lini licencji
        /// </summary>
        public static string vrsLicenseRegex = @"(?s:(?<linia>.*?)((\r\n)|$))";

        /// <summary>
        /// Filtr pliku dla okna otwarcia pliku
        /// </summary>
        public static string vrsOpenFileFilter = "Pliki TXT (*.txt)|*.txt|Wszystkie pliki (*.*)|*.*";

        /// <summary>
        /// Tytuł okna otwarcia pliku
        /// </summary>
        public static string vrsOpenFileTitle = "Wskaż plik licencji";

        /// <summary>
        /// Tytuł okna otwarcia pliku plus nazwa poszukiwanego przez nas programu
        /// stosowany gdy szukamy pliku konkretnego programu
        /// </summary>
        public static string vrsOpenFileTitlePlusName = "Wskaż plik licencji programu ";

        /// <summary>
        /// Zapytanie odnośnie pobrania NIPu
        /// </summary>
        public static string vrsGetVatNumberCommand = "select adr_NIP from adr__Ewid where adr_TypAdresu = 8";

        /// <summary>
        /// NIP licencji demo
        /// </summary>
        public static string vrsDemoVatNumber = @"1111111111";

        /// <summary>
        /// Informacja o możliwości wczytania licencji po upływie okresu obowiązywania licencji lub błednym NIPie
        /// </summary>
        public static string vrsLoadNewLicenseFileQuestion = "Czy wczytać nowy plik licencji?";

        /// <summary>
        /// Informacja o wczyrtaniu nowego pliku licencji
        /// </summary>
        public static string vrsNewLicenseLoaded = "Licencja została wczytana. Program zostanie uruchomiony ponownie.";

        /// <summary>
        /// Informacja o wczyrtaniu nowego pliku licencji bez restartu
        /// </summary>
        public static string vrsSwitchSuccess = "Nowa licencja została wczytana.";
        #endregion
    }
    #endregion

    /// <summary>
    /// Komunikaty błędów
    /// </summary>
    static class Cl_ErrorMessages
    {
        /// <summary>
        /// Zwraca wiadomość o błednej wersji licencji
        /// </summary>
        /// <param name="vrpProgramName"></param>
        /// <returns></returns>
        public static string GetWrongVersionError(string vrpProgramName)
        {
            // vrsWrongVersion holds one {0} placeholder, which receives the program name.
            return string.Format(vrsWrongVersion, vrpProgramName);
        }

        /// <summary>
        /// Nie udało się wczytać pliku licencji
        /// </summary>
        public static string vrsNoLicenseFile = @"Nie udało się wczytać pliku licencji.";
        /// <summary>
        /// Nie udało się odczytać zawartości licencji
        /// </summary>
        public static string vrsCannotReadLicense = @"Nie udało się odczytać zawartości licencji.";
        /// <summary>
        /// Licencja została wykonana dla innego programu niż bieżący
        /// </summary>
        public static string vrsWrongProgram = @"Plik licencji został wystawiony dla innego programu.";
        /// <summary>
        /// Nieprawidłowy numer NIP   
        /// </summary>
        public static string vrsWrongVatNumber = @"Nieprawidłowy numer NIP.";
        /// <summary>
        /// Minął okres testowy
        /// </summary>
        public static string vrsLicenseExpired = @"Minął okres testowy programu.";
        /// <summary>
        /// Nieprawidłowy format czasu licencji
        /// </summary>
        public static string vrsWrongeLicenseDate = @"Nie udało się sprawdzić okresu testowego programu.";
        /// <summary>
        /// Brak informacji o liczbie stanowisk
        /// </summary>
        public static string vrsWrongLicenseNumber = @"Brak danych na temat stanowisk.";
        /// <summary>
        /// Wczytany plik jest tym samym plikiem co bieżący plik licencji
        /// </summary>
        public static string vrsSameLicenseFile = @"Wskazany plik licencji jest bieżącym plikiem licencji programu.";
        /// <summary>
        /// Nie udało się odczytać wersji programu z licencji
        /// </summary>
        public static string vrsCannotCheckVersion = @"Nie udało się odczytać wersji programu dla którego jest wystawiona licencja.";
        /// <summary>
        /// Licencja nie jest wystawiona dla bieżącej wersji programu
        /// </summary>
        private static string vrsWrongVersion = @"Licencja nie jest wystawiona dla bieżącej wersji programu {0}.";
        /// <summary>
        /// Nie udało się wczytać pliku licencji
        /// </summary>
        public static string vrsCannotOpenLicense = @"Nie udało się wczytać pliku licencji.";
        /// <summary>
        /// Nieprawidłowy plik licencji lub jego brak
        /// </summary>
        public static string vrsWrongLicenseFile = @"Nieprawidłowy plik licencji lub jego brak.";

        /// <summary>
        /// Shown when CheckLicense returns -20.
        /// </summary>
        public static string vrsLicenseSaveFailed = @"Nie udało się zapisać licencji.";
    }
}
