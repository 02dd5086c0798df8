using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using DevExpress.XtraEditors;
using InsERT;
using elmeTia.Utilities.Utilities;

namespace elmeTia.Utilities
{
    /// <summary>
    /// Klasa zawierajaca wszystkie wartości programów
    /// </summary>
    public static class Cl_ProgramProperties
    {
        /// <summary>
        /// Czy wersja programu uruchomiona jest w wersji Desktopowej (analiza nazwy domyślnej bazy danych do połączenia)
        /// </summary>
        public static bool IsDesktopApplication { get; set; }

        /// <summary>
        /// Typ systemu
        /// </summary>
        public static E_SystemType SystemType { get; set; }

        /// <summary>
        /// Nazwa programu
        /// </summary>
        [Obsolete("1.0.0.9 - korzystać z klasy impelemtującej I_ProgramName", true)]
        public static string vrsProgramName = "";

        /// <summary>
        /// Numer porgramu
        /// </summary>
        [Obsolete("1.0.0.9 - korzystać z klasy impelemtującej I_Common", true)]
        public static int vrsProgramId = 1;

        /// <summary>
        /// Aktualny użytkownik
        /// </summary>
        public static int vrsUserId = 1;

        /// <summary>
        /// Nazwa użytkownika
        /// </summary>
        public static string vrsUserName = string.Empty;

        /// <summary>
        /// Hasło użytkownika
        /// </summary>
        public static string vrsUserPassword = string.Empty;

        /// <summary>
        /// Nazwa użytkownika
        /// </summary>
        public static string vrsUserNameSub = string.Empty;

        /// <summary>
        /// Hasło użytkownika
        /// </summary>
        public static string vrsUserPasswordSub = string.Empty;

        /// <summary>
        /// Typ użytkownika
        /// </summary>
        public static byte? vrsUserType = 1;

        /// <summary>
        /// Wersja programu
        /// </summary>
        [Obsolete("1.0.0.9 - korzystać z klasy impelemtującej I_Common", true)]
        public static string vrsVersion = string.Empty;

        /// <summary>
        /// Pliki źródłowe aplikacji
        /// </summary>
        [Obsolete("1.0.0.9 - korzystać z klasy impelemtującej I_Common", true)]
        public static List<string> vrsFiles = new List<string>();

        /// <summary>
        /// Nazwa pliku licencji dla danego programu (bez rozszerzenia pliku tylko nazwa pliku bez ograniczników)
        /// </summary>
        [Obsolete("1.0.0.9 - korzystać z klasy impelemtującej I_Common", true)]
        public static string vrsProgramLicenseName = string.Empty;

        /// <summary>
        /// Pełna ścieżka połączenia do pliku z ustawieniami
        /// </summary>
        [Obsolete("1.0.0.9 - korzystać z klasy impelemtującej I_Common", true)]
        public static string vrsConfigFile = string.Empty;

        /// <summary>
        /// Takie połączenia jakie mamy do serwera SQL przy okazji uruchamiania naszego programu
        /// </summary>
        [Obsolete("1.0.0.9 - Zastąpione w klasie Cl_Connection", true)]
        public static string vrsConnectionString = "";

        /// <summary>
        /// Takie połączenia jakie mamy do serwera SQL przy okazji uruchamiania naszego programu
        /// </summary>
        [Obsolete("1.0.0.9 - Zastąpione w klasie Cl_Connection", true)]
        public static SqlConnection vrsConnection = null;

        /// <summary>
        /// True wtedy gdy połączenie do ocdbc jest inne niz dla zewnętrznego programu
        /// </summary>
        [Obsolete("1.0.0.9 - korzystać z klasy impelemtującej I_Common", true)]
        public static bool vrsSfera = false;

        /// <summary>
        /// Obiekt aplikacji Navireo
        /// </summary>
        public static Navireo vrsNavireo = null;

        /// <summary>
        /// Obiekt aplikacji Subiekt
        /// </summary>
        public static Subiekt vrsSubiekt = null;

        /// <summary>
        /// Zapisywanie danych do zapamiętania po ponownym właczeniu programu
        /// </summary>
        [Obsolete("1.0.0.9 - korzystać z klasy impelemtującej I_Common", true)]
        public static bool vrsRememberHistory = true;

        /// <summary>
        /// Zapamiętaj przesuniecia (2 to zalecany, 20 dająca ograniczenie pamięci)
        /// </summary>
        [Obsolete("1.0.0.9 - korzystać z klasy impelemtującej I_Common", true)]
        public static int vrsMaxHistoryPositions = 0;

        /// <summary>
        /// Czy zezwolic uzytkownikowi modyfikować menu aplikacji m. in. naciskając prawy klawisz myszy na menu, a nastęnie wybierając odpowiednia opcje
        /// </summary>
        [Obsolete("1.0.0.9 - korzystać z klasy impelemtującej I_Common", true)]
        public static bool vrsEditableMenu = true;
    }
}
