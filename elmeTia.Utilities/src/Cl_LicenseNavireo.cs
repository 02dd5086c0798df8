/*
 * Checks the program's license and, the first time it is read from a file, stores it as a program
 * parameter in the database. Verification calls CheckLicense, which gets its text from one of two
 * sources. When no switch is pending and the parameter table and row exist, it decrypts the stored
 * parameter; otherwise it decrypts the file named by GetLicenseFile. It then walks the text's
 * CRLF-separated lines in order: program name, VAT number, privileges, two company lines, expiry
 * date, seat count and version. The first failed check returns a negative code, which Verification
 * turns into a message and an offer to load another file through SwitchLicenseFile.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using InsERT;
using elmeTia.Utilities.Parameter.Business;
using elmeTia.Utilities.Parameter.Entity;
using elmeTia.Utilities.Parameter.Utilities;
using elmeTia.Utilities.Security;
using elmeTia.Utilities.Utilities;
using elmeTia.Utilities.License;

namespace elmeTia.Utilities
{
    #region Klasa odczytu pliku licencji

    /// <summary>
    /// Klasa odczytu licencji
    /// Klasa ma za zadanie odczytać licencję zapisaną w parametrach programu - jeżeli parametr nie istnieje, licencja jest odczytywana
    /// z pliku licencji i zapisywana w parametrach programu.
    /// </summary>
    public class Cl_LicenseNavireo : Cl_LicenseBase
    {
        /// <summary>
        /// Parameter repository shared by LicenseExists, GetLicense, GetLicenseParameter and the
        /// save step; each of its calls opens its own connection.
        /// </summary>
        readonly ClM_Parameter vrcParams = new ClM_Parameter();
        #region Konstruktor
        /// <summary>
        /// Konstruktor klasy odpowiedzialnej za odczyt i wprowadzenie licencji do pliku.
        /// </summary>
        /// <param name="vrpCommon">Okno macierzyste wymagane do zamknięcia programu.</param>
        /// <param name="vrcLicenseType">Szczegóły licencji programu.</param>
        public Cl_LicenseNavireo(I_Common vrpCommon, I_LicenseDetails vrcLicenseType)
        {
            this.vrcCommon = vrpCommon;
            // Set first, because LicenseExists, GetLicense and the save step read ProgramId and
            // System from CurrentLicense.
            this.vrcCommon.CurrentLicense = vrcLicenseType;
            new Cl_ProgramLicenseParameters(vrcCommon, vrcLicenseType);
            // One-element array: CheckLicense reads it with Single(), which throws if it holds
            // zero or several entries.
            this.vrcLicenseTypes = new I_LicenseDetails[] { vrcLicenseType };
            // While false, CheckLicense reads the stored parameter or the located file; when true
            // it decrypts vrcLicenseFile directly.
            this.vrcSwitchLicense = false;
            this.vrcLicenseFile = String.Empty;
            this.vrcVatNumber = String.Empty;
            this.Demo = false;
            this.vrcPrivliges = String.Empty;
            this.vrcCompanyName = String.Empty;
            // Stays 0 if the license's seventh line is empty, because CheckLicense assigns the
            // seat count only for a non-empty line.
            this.vrcNumberOfLicenses = 0;
            this.vrcVersion = String.Empty;
        }
        #endregion

        #region Implementacja metod wirentualnych
        /// <summary>
        /// Weryfikuje poprawność odczytu Licencji
        /// </summary>
        /// <returns>Status weryfikacji licencji.</returns>
        public override E_LicenseVerification Verification()
        {
            #region LicenseFile Declaration


            // 1 means every present line passed and any save succeeded; a negative value
            // identifies the first failed step and is mapped to a message below.
            int _vrsError = this.CheckLicense();

            if (_vrsError == 1)
                return E_LicenseVerification.LicenseOK;

            string _vrsMessage;
            if (_vrsError == -1)
            {
                // nie udało się wczytać pliku licencji
                _vrsMessage = Cl_ErrorMessages.vrsNoLicenseFile;
            }
            else if (_vrsError == -2)
            {
                // nie udało się odczytać tresci licencji
                _vrsMessage = Cl_ErrorMessages.vrsCannotReadLicense;
            }
            else if (_vrsError == -3)
            {
                // licencja została wykonana dla innego programu niż bieżący
                _vrsMessage = Cl_ErrorMessages.vrsWrongProgram;
            }
            else if (_vrsError == -4)
            {
                // błędny NIP
                _vrsMessage = Cl_ErrorMessages.vrsWrongVatNumber;
            }
            else if (_vrsError == -5)
            {
                // minął okres licencji
                _vrsMessage = Cl_ErrorMessages.vrsLicenseExpired;
            }
            else if (_vrsError == -6)
            {
                // niepoprawny format daty
                _vrsMessage = Cl_ErrorMessages.vrsWrongeLicenseDate;
            }
            else if (_vrsError == -8)
            {
                // brak danych o liczbie stanowisk
                _vrsMessage = Cl_ErrorMessages.vrsWrongLicenseNumber;
            }
            else if (_vrsError == -9)
            {
                // wczytano ten sam plik
                _vrsMessage = Cl_ErrorMessages.vrsSameLicenseFile;
            }
            else if (_vrsError == -10)
            {
                // nie udało się odczytać wersji
                _vrsMessage = Cl_ErrorMessages.vrsCannotCheckVersion;
            }
            else if (_vrsError == -11)
            {
                // licencja dla innej wersji programu
                _vrsMessage = Cl_ErrorMessages.GetWrongVersionError(vrcCommon.ProgramName);
            }
            else if (_vrsError == -20)
            {
                // nie udało się zapisać licencji
                _vrsMessage = Cl_ErrorMessages.vrsLicenseSaveFailed;
            }
            else
            {
                // Any code not matched above gets the generic wrong-or-missing-file message.
                _vrsMessage = Cl_ErrorMessages.vrsWrongLicenseFile;
            }

            // proponuj ponowne wczytanie pliku licencji
            this.vrcErrorCode = _vrsError;
            // The code is kept in vrcErrorCode before asking. If the user agrees, the result of
            // SwitchLicenseFile for the current program becomes the outcome; otherwise the license
            // is rejected.
            if (Cl_Message.Messages.Question(_vrsMessage + Environment.NewLine + Cl_Utilities.vrsLoadNewLicenseFileQuestion, E_WhitespaceCharacterType.QuestionMark))
                return this.SwitchLicenseFile(false, false, vrcCommon.ProgramName);

            return E_LicenseVerification.LicenseRejected;

            #endregion
        }
        #endregion

        /// <summary>
        /// Sprawdza czy istnieje licencja dla danego programu
        /// </summary>
        /// <returns>Status licencji</returns>
        public bool LicenseExists()
        {
            // The table is checked first so LoadParameter never runs against a database without
            // the parameter table; a missing table counts as no license, like a missing row.
            Cl_DatabaseManager _vrcDbManager = new Cl_DatabaseManager();

            if (_vrcDbManager.IsTableExists("tb_par_Parameter"))
            {
                // Looked up with id 0, the program id and the program name. LoadParameter uses
                // SingleOrDefault, so several matching rows throw instead of returning false.
                ClE_Parameter vrcParam = vrcParams.LoadParameter(0, vrcCommon.CurrentLicense.ProgramId, vrcCommon.ProgramName);
                if (vrcParam != null)
                    return true;
                return false;
            }
            return false;
        }

        /// <summary>
        /// Pobiera licencję z parametrów
        /// </summary>
        /// <returns></returns>
        private string GetLicense()
        {
            // Called only after LicenseExists returned true; the stored DefaultValue is the text
            // CheckLicense passes to DecryptText.
            var _vrcParam = vrcParams.LoadParameter(0, vrcCommon.CurrentLicense.ProgramId, vrcCommon.ProgramName);
            if (_vrcParam != null)
                return Convert.ToString(_vrcParam.DefaultValue);

            throw new System.Exception("Licencja nie istnieje.");
        }

        /// <summary>
        /// Returns 1 or the negative code of the first failure. Along the way it fills the VAT
        /// number, Demo flag, privileges, company name, seat count and version fields.
        /// </summary>
        private int CheckLicense()
        {
            #region Decrypt License File
            string _vrsLicenses = String.Empty;
            // True only when the text came from a file. It decides whether the save step runs, so
            // a license read back from the parameter is never rewritten.
            bool _vrsLicenseFileExists = false;
            if (!vrcSwitchLicense)
            {
                // odczyt konfiguracji z parametrów
                if (this.LicenseExists())
                {
                    var _vrsEncCfg = GetLicense();
                    _vrsLicenses = Cl_DataEncryption.DecryptText(_vrsEncCfg);// odczyt zaszyfrowanych parametrów
                }
                else
                {
                    // odczyt licencji z pliku
                    vrcLicenseFile = this.GetLicenseFile(vrcCommon.ProgramName);
                    // An empty path yields -1 before any decryption is tried.
                    if (vrcLicenseFile.Length > 0)
                        _vrsLicenseFileExists = true;
                    else
                        return -1;

                    _vrsLicenses = Cl_DataEncryption.DecryptFile(vrcLicenseFile);
                }
            }
            else // jeżeli przełączamy pliki pobieramy licencję z nowego pliku.
            {
                _vrsLicenseFileExists = true;
                _vrsLicenses = Cl_DataEncryption.DecryptFile(vrcLicenseFile);
            }

            // Null or empty decrypted text gives -2, whichever source it came from.
            if (String.IsNullOrEmpty(_vrsLicenses))
                return -2;
            #endregion

            #region Get Details

            string _vrsRegex = Cl_Utilities.vrsLicenseRegex;
            // The pattern lazily captures each run of characters up to a CRLF or the end of the
            // text into the group linia, so "A\r\nB" yields the lines "A" and "B". Matches past
            // the eighth fall through the switch with no effect.
            MatchCollection _vrcLicensesToVerify = Regex.Matches(_vrsLicenses, _vrsRegex);

            // Starts at 1 so each case number equals the line's position in the license.
            int _vrsCounter = 1; // licznik

            // bierzemy pod uwagę wszystkie wykonane matche
            foreach (Match _vrcMatch in _vrcLicensesToVerify)
            {
                string _vrsLine = "";
                _vrsLine = _vrcMatch.Groups["linia"].Value;

                switch (_vrsCounter)
                {
                    case 1: // linia 1 - nazwa programu
                        // Exact, case-sensitive match against the LicenseName of the single
                        // configured type; on success the global system type is taken from the
                        // current license.
                        if (vrcLicenseTypes.Single().LicenseName != _vrsLine)
                            return -3; // licencja innego programu			
                        Cl_ProgramProperties.SystemType = vrcCommon.CurrentLicense.System;
                        break;
                    case 2: // linia 2 - NIP		
                        vrcVatNumber = GetVatNumber();
                        // Only the license line is trimmed before comparing it with the VAT number
                        // from GetVatNumber.
                        if (vrcVatNumber != _vrsLine.Trim())
                            return -4; // nieprawidłowy NIP

                        // Demo depends on the untrimmed line equalling the demo VAT constant
                        // exactly.
                        if (_vrsLine == Cl_Utilities.vrsDemoVatNumber)
                            Demo = true;
                        else
                            Demo = false;
                        break;
                    case 3: // linia 3 - uprawnienia
                        vrcPrivliges = _vrsLine;
                        break;
                    case 4: // linia 4 - firma
                        vrcCompanyName = _vrsLine;
                        break;
                    case 5: // linia 5 -  kontynuacja firmy
                        // The fifth line is appended to the fourth after a newline, so a two-line
                        // company name is kept as one value.
                        vrcCompanyName = vrcCompanyName + Environment.NewLine + _vrsLine;
                        break;
                    case 6: // linia 6 - okres licencji
                        // An empty sixth line means no expiry date, and the check is skipped.
                        if (_vrsLine != String.Empty)
                        {
                            try
                            {
                                // Format yyyy-MM-dd: "2020-01-31" gives -5 once today is later, a
                                // date equal to today passes, and "31.01.2020" throws and gives
                                // -6.
                                DateTime _vrcDate = DateTime.ParseExact(_vrsLine, "yyyy-MM-dd", null);
                                if (_vrcDate < DateTime.Today)
                                    return -5; //licencja wygasła
                            }
                            catch
                            {
                                return -6;// nieprawidłowy format daty	
                            }
                        }
                        break;
                    case 7: // linia 7 - ilosc stanowisk
                        if (_vrsLine != String.Empty)
                        {
                            try
                            {
                                // "5" sets the seat count to 5; text such as "five" makes
                                // Convert.ToInt32 throw and gives -8.
                                vrcNumberOfLicenses = Convert.ToInt32(_vrsLine);
                            }
                            catch
                            {
                                return -8;// nieznana wartość ilości stanowisk	
                            }
                        }
                        break;
                    case 8: // linia 8 - wersja programu
                        if (_vrsLine != String.Empty)
                        {
                            try
                            {
                                vrcVersion = _vrsLine;
                                // Versions are compared as plain strings, so "1.2" and "1.2.0"
                                // differ and give -11.
                                if (vrcVersion != vrcCommon.ProgramVersion)
                                    return -11;
                            }
                            catch
                            {
                                return -10;// nie udało się sprawdzić wersji	
                            }
                        }
                        break;
                }
                _vrsCounter = _vrsCounter + 1;
            }
            #endregion

            #region Save License

            // Only licenses read from a file are saved; text decrypted from the stored parameter
            // skips this block.
            if (_vrsLicenseFileExists)
            {
                try
                {
                    bool _vrsTableExists = false;
                    // Any exception from here to the end of the save, whether from the database or
                    // the file, becomes -20.
                    Cl_DatabaseManager _vrcDbManager = new Cl_DatabaseManager();

                    // sprawdzamy czy istnieje tabela parametrów.
                    if (_vrcDbManager.IsTableExists("tb_par_Parameter"))
                        _vrsTableExists = true;

                    // pobierz dane parametru w którym jest licencja
                    var _vrcParameter = GetLicenseParameter(_vrsTableExists);

                    string _vrsFileContent;
                    // The file is read again as Windows-1250 text, and that raw content is stored
                    // rather than the decrypted text; on a later start GetLicense returns it for
                    // DecryptText.
                    using (var _vrcFileStream = File.Open(vrcLicenseFile, FileMode.Open, FileAccess.Read))
                    using (var _vrcSr = new StreamReader(_vrcFileStream, Encoding.GetEncoding(1250)))
                    {
                        _vrsFileContent = _vrcSr.ReadToEnd();

                        //Jeżeli licencja została zmieniona, aktualizuj
                        if (_vrcParameter.Id != 0)
                        {
                            // A non-zero Id means the row already exists. Identical stored content
                            // gives -9, so the same file is not loaded twice; otherwise the update
                            // user is stamped.
                            if (Convert.ToString(_vrcParameter.DefaultValue) == _vrsFileContent)
                                return -9;// zaciągany plik zawierający tą samą licencję

                            _vrcParameter.UserIdUpdate = Cl_ProgramProperties.vrsUserId;
                            _vrcParameter.UserNameUpdate = Cl_ProgramProperties.vrsUserName;
                        }
                        _vrcParameter.DefaultValue = _vrsFileContent;
                    }

                    // With the table present, the parameter is inserted or updated; without it,
                    // the license is added to Cl_LicensesToSave.Licenses with the program id, name
                    // and content.
                    if (_vrsTableExists)
                        vrcParams.UpdateParameter(_vrcParameter); // aktualizuj

                    else
                        Cl_LicensesToSave.Licenses.Add(new ClE_LicenseToSave(vrcCommon.CurrentLicense.ProgramId, vrcCommon.ProgramName, _vrsFileContent));
                }
                catch {
                    return -20; // zapis nie powiódł się
                }
            }
            #endregion

            // Lines missing from a short license are not checked, and their fields keep their
            // previous values.
            return 1;
        }
        /// <summary>
        /// Pobierz parametr licencji
        /// </summary>
        /// <returns>Licencje aplikacji</returns>
        private ClE_Parameter GetLicenseParameter(bool vrpTableExists)
        {
            // Without the table no lookup is made, so the caller gets a new, unsaved parameter:
            // global, named after the program and stamped with the current user as inserter.
            ClE_Parameter _vrcParameter = null;
            if (vrpTableExists)
                _vrcParameter = vrcParams.LoadParameter(0, vrcCommon.CurrentLicense.ProgramId, vrcCommon.ProgramName);

            // jeżli nie ma parametru zwróć nowy
            if(_vrcParameter == null)
                 _vrcParameter = new ClE_Parameter
                {
                    TypeEnum = E_DefaultValueType.Global,
                    Name = vrcCommon.ProgramName,
                    ProgramId = vrcCommon.CurrentLicense.ProgramId,
                    UserIdInsert = Cl_ProgramProperties.vrsUserId,
                    Description = "Licencja programu",
                    UserNameInsert = Cl_ProgramProperties.vrsUserName
                };

            return _vrcParameter;
        }
    }
    #endregion
}
