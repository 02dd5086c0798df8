/*
 * Holds the Polish message and caption texts of the menu manager as public static fields. They are
 * not readonly, so any code can replace a text at run time.
 */
namespace elmeTia.Controls.MenuManager.Utilities
{
    public static class Cl_Utilities
    {
        /// <summary>
        /// Built by joining three literals, with \r\n line breaks so the text shows on several
        /// lines.
        /// </summary>
        public static string vrsSelectLicenseAgainQuestion = "NIP w pliku licencji jest inny niż NIP w danych podmiotu.\r\nNależy " +
                                                             "wybrać ponownie bazę danych lub wczytać nowy plik licencji.\r\n" +
                                                             "Czy zrobić to teraz?";
        /// <summary>
        /// Shown by CreateControl in Cl_Module and Cl_Submodule when the control type has no public
        /// parameterless constructor.
        /// </summary>
        public static string vrsConstructorParameterNumberError = "Brak konstruktora o podanej liczbie parametrów.";
        public static string vrsCancelQuestion = "Czy na pewno anulować zapis?";
        public static string vrsSaveModuleNameError = "Proszę podać nazwę.";
        public static string vrsChangeUserQuestion = "Niezapisane zmiany zostaną utracone. Zmienić użytkownika?";
        public static string vrsCloseMenuManagerQuestion = "Niezapisane zmiany zostaną utracone. Czy na pewno zamknąc to okno?";
        public static string vrsRestartQuestion = "Aby zmiany były widoczne należy ponownie uruchomić aplikację. Czy uruchomić program ponownie?";
        public static string vrsNewModuleVariant = "Nowy wariant modułu";
        public static string vrsModuleVariant = "Wariant modułu";
        public static string vrsSaveVariantAs = "Zapisz jako";
        public static string vrsSaveVariant = "Zapisz";
        public static string vrsModuleNameDuplicated = "Podana nazwa jest już zajęta. Proszę podać nową nazwę.";
        public static string vrsNoDefaultModuleWarning = "Nie wybrano modłu domyślnego. Czy kontynuować zapis?";
    }
}
