/*
 * Holds the shared text used when choosing a database: a relative path to Subiekt.xml, Polish user
 * messages, open-file dialog settings and a connection-string prefix.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraWaitForm;
using elmeTia.Controls.Utilities;
using elmeTia.Utilities;
using elmeTia.Utilities.Database;
using elmeTia.Utilities.Files;
using elmeTia.Utilities.Utilities;

namespace elmeTia.Controls.SelectDatabase.Utilities
{
    static class Cl_SelectDatabaseUtilities
    {
        /// <summary>
        /// The leading backslash means this is a suffix that forms a full path only when appended
        /// to a base folder path.
        /// </summary>
        public static String vrsSubiektXMLFile = @"\InsERT\InsERT GT\Subiekt.xml";
        /// <summary>
        /// The "\r\n" break shows the message on two lines in Windows dialogs.
        /// </summary>
        public static String vrsXMLFileNotExists = "Nie znaleziono pliku Subiekt.xml."
            + "\r\n" + "Proszę go wskazać lub wprowadzić dane serwera ręcznie.";
        public static String vrsConnectionFailedWarning = "Nie udało się połączyć z bazą danych.";
        public static String vrsConnectToServer = "Proszę połączyć się z serwerem.";
        public static String vrsSelectDatabase = "Proszę wybrać podmiot.";
        public static String vrsSettingsSaved = "Zapisano ustawienia.";
        public static String vrsCloseWindowQuestion = "Czy na pewno zamknąć okno?";
        /// <summary>
        /// Uses the file-dialog filter format "description|pattern".
        /// </summary>
        public static String vrsOpenFileFilter = "Pliki XML (*.xml)|*.xml";
        public static String vrsOpenFileTitle = "Wskaż plik Subiekt.xml";
        /// <summary>
        /// "Data Source=" is the ADO.NET connection-string key for the server name.
        /// </summary>
        public static String vrsDataSourceText = "Data Source=";
    }
}
