/*
 * Opens and owns a session with the InsERT COM objects: either a Subiekt instance started through
 * a GT object, or a Navireo object that is logged in or taken over from Cl_ProgramProperties. The
 * constructor picks the path from the system type and the program settings. The connect methods
 * use Cl_InsERTHelper to turn a SQL connection string into GT settings before starting or logging
 * in. The manager properties and the warehouse ID are reached through CommonObject, which prefers
 * Navireo over Subiekt. Dispose ends and releases what this instance started itself, but leaves a
 * Navireo object taken from Cl_ProgramProperties to its owner.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using InsERT;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace elmeTia.Utilities.Sphere
{
    /// <summary>
    /// Klasa do zarządzania obiektam Spher'y (np. nawiązywanie połączeń).
    /// </summary>
    public class Cl_Sphere : IDisposable
    {
        #region Deklaracje pól

        /// <summary>
        /// GT object created in the constructor. Cl_InsERTHelper.InitGT or Connect copy the server,
        /// database and login settings into it, and ConnectSubiekt and Connect start Subiekt
        /// through it. It is set to null only by Dispose.
        /// </summary>
        private GT vrcOGT;
        private Subiekt vrcSubiekt;
        private Navireo vrcNavireo;
        /// <summary>
        /// True once this instance has started or logged in a COM object itself; Dispose then ends
        /// and releases Subiekt and Navireo. It stays false when the Navireo object is shared from
        /// Cl_ProgramProperties.
        /// </summary>
        private Boolean vrcMustDispose;
        private elmeTia.Utilities.Utilities.E_SystemType vrcSystemType;
        /// <summary>
        /// Guards Dispose so the release runs at most once, whether it is reached through Dispose()
        /// or through the finalizer.
        /// </summary>
        private Boolean vrcDisposed;
        
        #endregion

        #region Konstruktor
        /// <summary>
        /// Konstruktor.
        /// </summary>
        /// <param name="vrpSystemType"></param>
        public Cl_Sphere(elmeTia.Utilities.Utilities.E_SystemType vrpSystemType)
        {
            vrcSystemType = vrpSystemType;
            // GT is created before the branch below, so every branch has a GT object and Dispose
            // always finds one to release.
            vrcOGT = new GTClass();
            vrcSubiekt = null;
            vrcNavireo = null;

            // jeśli obiekty są tworzone z wnętrza Navireo i ProgramProperties nie zawiera informacji o logowaniu, to źródłem danych jest zmienna vrsNavireo
            // obsługa powinna wystąpić przed tworzeniem połączenia
            if (vrcSystemType == elmeTia.Utilities.Utilities.E_SystemType.Navireo && Cl_ProgramProperties.IsDesktopApplication == false)
            {
                // Inside Navireo, with no desktop login, the shared Navireo object is required. It
                // is adopted without logging in and vrcMustDispose stays false, so Dispose will
                // not end it.
                if (Cl_ProgramProperties.vrsNavireo == null)
                {
                    throw new ArgumentException(@"Nie zainicjalizowano obiektu Navireo.");
                }
                else
                {
                    InitializeNavireo(Cl_ProgramProperties.vrsNavireo);
                }
            }
            // inicjalizacja połączenia z Navireo oraz Subiektem w aplikacji desktopowej
            else if (vrcSystemType == elmeTia.Utilities.Utilities.E_SystemType.Navireo && Cl_ProgramProperties.IsDesktopApplication)
            {
                // A desktop Navireo session logs in by itself with the SQL connection string from
                // Cl_Connection. An empty operator name is rejected before any COM login is tried.
                if (String.IsNullOrEmpty(Cl_ProgramProperties.vrsUserNameSub))
                {
                    throw new ArgumentException(@"Nazwa użytkownika w " + @"elmeTia.Utilities.Cl_ProgramProperties.vrsUserNameSub" + @" nie może być pusta.");
                }
                else
                {
                    ConnectNavireo(Cl_Connection.ConnectionString, Cl_ProgramProperties.vrsUserNameSub, Cl_ProgramProperties.vrsUserPasswordSub);
                }
            }
            else if (vrcSystemType == elmeTia.Utilities.Utilities.E_SystemType.Subiekt)
            {
                // Subiekt has the same operator name check, but here the GT object starts a new
                // Subiekt instance instead of a Navireo login.
                if (String.IsNullOrEmpty(Cl_ProgramProperties.vrsUserNameSub))
                {
                    throw new ArgumentException(@"Nazwa użytkownika w " + @"elmeTia.Utilities.Cl_ProgramProperties.vrsUserNameSub" + @" nie może być pusta.");
                }
                else
                {
                    ConnectSubiekt(Cl_Connection.ConnectionString, Cl_ProgramProperties.vrsUserNameSub, Cl_ProgramProperties.vrsUserPasswordSub);
                }
            }
            else
            {
                // Reached for any other E_SystemType value; the GT object already exists at this
                // point.
                throw new ArgumentException(@"Nieobsługiwany typ systemu.");
            }
        }
        #endregion

        #region Publiczne

        #region Implementacja metod klasy IDisposable
        /// <summary>
        /// Zwalnia zasoby obiektu.
        /// </summary>
        public void Dispose()
        {
            // SuppressFinalize after the release keeps the finalizer from running Dispose a second
            // time.
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        
        #endregion
        /// <summary>
        /// Zwalnia zasoby COM'owe utworzone w wyniku działania aplikacji i przekazane dla parametru obiektu.<br></br>
        /// NIGDY nie używąć tej metody, jeśli dany obiekt może korzystać z innych obiektów COM'owych!(np. przy działaniu na zdarzeniach).
        /// </summary>
        /// <param name="vrpObject">Obiekt do zwolnienia.</param>
        public static void FreeResources(Object vrpObject)
        {
            if (vrpObject != null)
            {
                // Only non-null objects are passed to Cl_ComObjectManager; null is ignored.
                Cl_ComObjectManager.ReleaseObject(vrpObject);
            }
        }
        /// <summary>
        /// Destruktor. Dispose(false).
        /// </summary>
        ~Cl_Sphere()
        {
            Dispose(false);
        }

        /// <summary>
        /// Zawiera implementację zwalniania zasobów obiektu.
        /// </summary>
        /// <param name="vrpDisposing">
        /// <para>true - zwalnia wszystkie zasoby zarządzalne i niezarządzalne.</para>
        /// <para>false - zwalnia tylko zasoby niezarządzalne.</para></param>
        protected virtual void Dispose(Boolean vrpDisposing)
        {
            // The steps below do not read vrpDisposing, so the finalizer and Dispose() release the
            // same objects. vrcDisposed turns any later call into a no-op.
            if (vrcDisposed == false)
            {
                if (vrcMustDispose)
                {
                    // Subiekt and Navireo are ended with Zakoncz before their references are
                    // released, and the GT object is released last.
                    if (vrcSubiekt != null)
                    {
                        vrcSubiekt.Zakoncz();
                        Cl_ComObjectManager.ReleaseObject(vrcSubiekt);
                        vrcSubiekt = null;
                    }
                    if (vrcNavireo != null)
                    {
                        vrcNavireo.Zakoncz();
                        Cl_ComObjectManager.ReleaseObject(vrcNavireo);
                        vrcNavireo = null;
                    }
                    Cl_ComObjectManager.ReleaseObject(vrcOGT);
                    vrcOGT = null;
                }
                else if (vrcOGT != null)
                {
                    // obiekt GT z konstruktora należy do tej instancji także przy współdzielonym obiekcie Navireo
                    Cl_ComObjectManager.ReleaseObject(vrcOGT);
                    vrcOGT = null;
                }
                // Clearing the flag along with setting vrcDisposed leaves nothing that a later
                // call could release.
                vrcMustDispose = false;
            }
            vrcDisposed = true;
        }

        /// <summary>
        /// Łączy aplikację z systemem Navireo.<br></br>
        /// Nawiązanie połączenia z Navireo powoduje automatyczne uruchomienie systemu Subiekt GT.<br></br>
        /// Połączenie z Subiektem GT nie jest więc potrzebne.
        /// </summary>
        /// <param name="vrpConnectionString"></param>
        /// <param name="vrpOperator">Login operatora.</param>
        /// <param name="vrpOperatorPassword">Hasło operatora.</param>
        public void ConnectNavireo(String vrpConnectionString, String vrpOperator, String vrpOperatorPassword)
        {
            // The helper splits the connection string into server, database and SQL login, and
            // encrypts the SQL password with Dodatki. InitGT then copies those values and the
            // operator login into the GT object.
            Cl_InsERTHelper helper = new Cl_InsERTHelper(vrpConnectionString, vrpOperator, vrpOperatorPassword);
            helper.InitProperties();
            helper.InitGT(vrcOGT);

            // Set before the Navireo object exists, so if Zaloguj throws, Dispose still ends and
            // releases the Navireo object assigned on the next line.
            vrcMustDispose = true;
            Navireo = new NavireoClass();

            // Zaloguj gets the plain SQL password and the helper's authentication type for the
            // database. The operator credentials come from Cl_ProgramProperties.vrsUserId and
            // vrsUserPassword; vrpOperator reaches only the GT object.
            Navireo.Zaloguj(helper.Server, helper.Authentication, helper.DbUser, helper.DbUserPassword, helper.Database, "", "", AutentykacjaEnum.gtaAutentykacjaWindows,
                            Cl_ProgramProperties.vrsUserId, Cl_ProgramProperties.vrsUserPassword);
        }

        /// <summary>
        /// Łączy aplikację z systemem Sfera Subiekt.
        /// </summary>
        /// <param name="vrpConnectionString"></param>
        /// <param name="vrpOperator">Login operatora.</param>
        /// <param name="vrpOperatorPassword">Hasło operatora.</param>
        public void ConnectSubiekt(String vrpConnectionString, String vrpOperator, String vrpOperatorPassword)
        {
            Cl_InsERTHelper helper = new Cl_InsERTHelper(vrpConnectionString, vrpOperator, vrpOperatorPassword);
            helper.InitProperties();
            helper.InitGT(vrcOGT);

            vrcMustDispose = true;
            // The two UruchomEnum flags are combined with a bitwise OR into one Int32 mode: start
            // a new instance and run it in the background. The returned object is cast to Subiekt.
            vrcSubiekt = (Subiekt)vrcOGT.Uruchom(0, (Int32)UruchomEnum.gtaUruchomNowy | (Int32)UruchomEnum.gtaUruchomWTle);
        }

        /// <summary>
        /// Nawiązuje połączenie z systemem Navireo lub Subiektem.
        /// </summary>
        /// <param name="vrpSubCiagPolaczenia">Ciąg połączenia.</param>
        /// <param name="vrpSubOperator">Operator.</param>
        /// <param name="vrpSubOperatorHaslo">Hasło operatora.</param>
        /// <returns>
        /// <para>0 = sukces.</para>
        /// <para>1 = nieobsługiwany system.</para>
        /// <para>2 = połączenie zostało już nawiązane.</para>
        /// </returns>
        [Obsolete("1.0.1.5 - używać metod ConnectNavireo oraz ConnectSubiekt)")]
        public Int32 Connect(String vrpSubCiagPolaczenia, String vrpSubOperator, String vrpSubOperatorHaslo)
        {
            // vrcOGT is null only after Dispose, so a disposed instance returns 1. An instance
            // whose vrcSubiekt is already set returns 2 without changing anything.
            if (vrcOGT == null)
            {
                return 1;
            }
            else if (vrcSubiekt == null)
            {
                // This SqlConnection is used only to read DataSource as the server name; no
                // connection is opened.
                SqlConnection Connection = new SqlConnection(vrpSubCiagPolaczenia);
                vrcOGT.Serwer = Connection.DataSource; 
                SqlConnectionStringBuilder vrlBuilder = new SqlConnectionStringBuilder(vrpSubCiagPolaczenia);

                // The builder yields empty strings for keys that are not set, so Baza, sqluser and
                // sqlpass are empty rather than null when the string omits them.
                String Baza = vrlBuilder.InitialCatalog;
                String sqluser = vrlBuilder.UserID;
                String sqlpass = vrlBuilder.Password;

                // Integrated security selects Windows authentication; otherwise mixed
                // authentication is used with the SQL user and password from the string.
                if (vrlBuilder.IntegratedSecurity)
                {

                    vrcOGT.Autentykacja = AutentykacjaEnum.gtaAutentykacjaWindows;
                }
                else
                {
                    vrcOGT.Autentykacja = AutentykacjaEnum.gtaAutentykacjaMieszana;
                }

                // Set before any COM object is started, so Dispose ends and releases whatever the
                // try block created, even if a later step throws.
                vrcMustDispose = true;

                Dodatki vrlDodatki = null;
                try
                {
                    vrlDodatki = new DodatkiClass();

                    vrcOGT.Baza = Baza;

                    vrcOGT.Uzytkownik = sqluser;
                    // GT receives the SQL password encrypted by Dodatki.Szyfruj, while the Navireo
                    // login below receives it unencrypted.
                    vrcOGT.UzytkownikHaslo = vrlDodatki.Szyfruj(sqlpass);

                    vrcOGT.Operator = vrpSubOperator;
                    vrcOGT.OperatorHaslo = vrpSubOperatorHaslo;

                    // Subiekt mode starts a new background Subiekt through GT. Navireo mode logs
                    // in a new Navireo object and leaves vrcSubiekt null.
                    if (vrcSystemType == elmeTia.Utilities.Utilities.E_SystemType.Subiekt)
                    {
                        vrcSubiekt = (Subiekt)vrcOGT.Uruchom(0, (Int32)UruchomEnum.gtaUruchomNowy | (Int32)UruchomEnum.gtaUruchomWTle);
                    }
                    else if (vrcSystemType == elmeTia.Utilities.Utilities.E_SystemType.Navireo)
                    {
                        Navireo = new NavireoClass();
                        String vrlServer = Connection.DataSource;
                        if (vrlBuilder.IntegratedSecurity)
                        {
                            Navireo.Zaloguj(vrlServer, AutentykacjaEnum.gtaAutentykacjaWindows, sqluser, sqlpass, Baza, "", "", AutentykacjaEnum.gtaAutentykacjaWindows, Cl_ProgramProperties.vrsUserId, Cl_ProgramProperties.vrsUserPassword);
                        }
                        else
                        {
                            Navireo.Zaloguj(vrlServer, AutentykacjaEnum.gtaAutentykacjaMieszana, sqluser, sqlpass, Baza, "", "", AutentykacjaEnum.gtaAutentykacjaWindows, Cl_ProgramProperties.vrsUserId, Cl_ProgramProperties.vrsUserPassword);
                        }
                        
                    }
                }
                catch (Exception exc)
                {
                    // The full exception text is shown through Cl_Message, then the same exception
                    // is rethrown with its original stack trace.
                    Cl_Message.Messages.Error(exc.ToString(), E_WhitespaceCharacterType.Dot);
                    throw;
                }
                finally
                {
                    // Dodatki is a temporary COM object, so it is released whether the steps above
                    // succeed or fail.
                    if (vrlDodatki != null)
                    {
                        Cl_ComObjectManager.ReleaseObject(vrlDodatki);
                        vrlDodatki = null;
                    }
                }

                return 0;
            }
            else
            {
                return 2;
            }            
        }

        /// <summary>
        /// Inicjalizuje obiekt GT oraz Navireo na podstawie zmiennej vrpNavireo.
        /// </summary>
        /// <param name="vrpNavireo">Obiekt Navireo.</param>
        private void InitializeNavireo(Navireo vrpNavireo)
        {
            // Only stores the reference through the private setter. The GT object is not
            // configured and vrcMustDispose is left false, so this instance never ends the shared
            // object.
            Navireo = vrpNavireo;
        }

        /// <summary>
        /// Zamyka połączenie z systemem Subiekt GT.
        /// </summary>
        private void Disconnect()
        {
            // Ends and releases Subiekt and Navireo the same way Dispose does, but keeps the GT
            // object and leaves both flags unchanged.
            if (vrcSubiekt != null)
            {
                vrcSubiekt.Zakoncz();
                Cl_ComObjectManager.ReleaseObject(vrcSubiekt);
                vrcSubiekt = null;
            }

            if (vrcNavireo != null)
            {
                vrcNavireo.Zakoncz();
                Cl_ComObjectManager.ReleaseObject(vrcNavireo);
                vrcNavireo = null;
            }
        }

        /// <summary>
        /// Zwraca obiekt dokumentu Sfery w zależności od potrzebnego typu.
        /// </summary>
        /// <param name="vrpDokTyp">Typ tworzonego dokumentu.</param>
        /// <returns>Utworzony obiekt dokumentu.</returns>
        public SuDokument AddDocument(elmeTia.Utilities.Sphere.Utilities.E_SphereDocumentType vrpDokTyp)
        {
            SuDokument Dok = null;
            // Each read of the SuDokumentyManager property returns a manager from CommonObject. It
            // is held in a local so the finally block can release it.
            SuDokumentyManager vrlDocumentsManager = this.SuDokumentyManager;
            try
            {
                // Maps the document type to the matching Dodaj call; for example, GRN calls
                // DodajPW and SI calls DodajFS. Any value without a case throws ArgumentException.
                switch (vrpDokTyp)
                {
                    case elmeTia.Utilities.Sphere.Utilities.E_SphereDocumentType.WT:
                        Dok = vrlDocumentsManager.DodajMM();
                        break;
                    case elmeTia.Utilities.Sphere.Utilities.E_SphereDocumentType.GRN:
                        Dok = vrlDocumentsManager.DodajPW();
                        break;
                    case elmeTia.Utilities.Sphere.Utilities.E_SphereDocumentType.GIN:
                        Dok = vrlDocumentsManager.DodajRW();
                        break;
                    case elmeTia.Utilities.Sphere.Utilities.E_SphereDocumentType.PO:
                        Dok = vrlDocumentsManager.DodajZD();
                        break;
                    case elmeTia.Utilities.Sphere.Utilities.E_SphereDocumentType.SO:
                        Dok = vrlDocumentsManager.DodajZK();
                        break;
                    case elmeTia.Utilities.Sphere.Utilities.E_SphereDocumentType.WR:
                        Dok = vrlDocumentsManager.DodajPZ();
                        break;
                    case elmeTia.Utilities.Sphere.Utilities.E_SphereDocumentType.WS:
                        Dok = vrlDocumentsManager.DodajWZ();
                        break;
                    case elmeTia.Utilities.Sphere.Utilities.E_SphereDocumentType.SI:
                        Dok = vrlDocumentsManager.DodajFS();
                        break;
                    case elmeTia.Utilities.Sphere.Utilities.E_SphereDocumentType.BoS:
                        Dok = vrlDocumentsManager.DodajPA();
                        break;
                    case elmeTia.Utilities.Sphere.Utilities.E_SphereDocumentType.BoSN:
                        Dok = vrlDocumentsManager.DodajPAi();
                        break;
                    default:
                        throw new ArgumentException(@"Nieobsłużony typ dokumentu w Cl_Sphere");
                }
            }
            finally
            {
                // Also runs after the throw for an unknown type. Only the manager is released; the
                // created document is returned unreleased.
                Cl_ComObjectManager.ReleaseObject(vrlDocumentsManager);
                vrlDocumentsManager = null;
            }

            return Dok;
        }

        /// <summary>
        /// Dodaje częściową inwentaryzację.
        /// </summary>
        /// <param name="vrpDate">Data częściowej inwentaryzacji.</param>
        /// <returns></returns>
        public IWcDokument AddPartialStocktakingDocument(DateTime vrpDate)
        {
            InwentaryzacjaManager vrlStocktakingManager = this.InwentaryzacjaManager;
            try
            {
                // The document is obtained before the finally block releases the manager, and the
                // document itself is not released here.
                return vrlStocktakingManager.Dodaj(vrpDate);
            }
            finally
            {
                Cl_ComObjectManager.ReleaseObject(vrlStocktakingManager);
            }
        }
        #endregion

        #region Publiczne właściwości

        /// <summary>
        /// Menedżer dokumentów Subiekta.
        /// </summary>
        public SuDokumentyManager SuDokumentyManager
        {
            get
            {
                // Throws ArgumentException when neither Navireo nor Subiekt is set, for example
                // after Dispose. When Navireo is set, it is used.
                if (CommonObject != null)
                {
                    // Any object that is not Navireo is cast to Subiekt, since CommonObject
                    // returns only one of those two fields.
                    if (CommonObject is Navireo)
                    {
                        return ((Navireo)CommonObject).SuDokumentyManager;
                    }
                    else
                    {
                        return ((Subiekt)CommonObject).SuDokumentyManager;
                    }
                }
                else
                {
                    throw new ArgumentException(@"Nie zainicjalizowany obiekt sfery lub navireo.");
                }
            }
        }

        /// <summary>
        /// Menedżer inwentaryzacji.
        /// </summary>
        public InwentaryzacjaManager InwentaryzacjaManager
        {
            get
            {
                if (CommonObject != null)
                {
                    if (CommonObject is Navireo)
                    {
                        return ((Navireo)CommonObject).InwentaryzacjaManager;
                    }
                    else
                    {
                        return ((Subiekt)CommonObject).InwentaryzacjaManager;
                    }
                }
                else
                {
                    throw new ArgumentException(@"Nie zainicjalizowany obiekt sfery lub navireo");
                }
            }
        }

        /// <summary>
        /// Menedżer kontrahentów.
        /// </summary>
        public KontrahenciManager KontrahenciManager
        {
            get
            {
                if (CommonObject != null)
                {
                    if (CommonObject is Navireo)
                    {
                        // Like the other manager properties, the returned manager is not kept or
                        // released by this class.
                        return ((Navireo)CommonObject).KontrahenciManager;
                    }
                    else
                    {
                        return ((Subiekt)CommonObject).KontrahenciManager;
                    }
                }
                else
                {
                    throw new ArgumentException(@"Nie zainicjalizowany obiekt sfery lub navireo.");
                }
            }
        }

        /// <summary>
        /// Menedżer towarów.
        /// </summary>
        public TowaryManager TowaryManager
        {
            get
            {
                if (CommonObject != null)
                {
                    if (CommonObject is Navireo)
                    {
                        return ((Navireo)CommonObject).TowaryManager;
                    }
                    else
                    {
                        return ((Subiekt)CommonObject).TowaryManager;
                    }
                }
                else
                {
                    throw new ArgumentException(@"Nie zainicjalizowany obiekt sfery lub navireo.");
                }
            }
        }

        /// <summary>
        /// Menedżer szans sprzedaży.
        /// </summary>
        public SzanseSprzedazyManager SzanseSprzedazyManager
        {
            get
            {
                if (CommonObject != null)
                {
                    if (CommonObject is Navireo)
                    {
                        return ((Navireo)CommonObject).SzanseSprzedazyManager;
                    }
                    else
                    {
                        // With only Subiekt available this throws instead of returning null, so a
                        // Subiekt session cannot obtain this manager.
                        throw new ArgumentException(@"Szanse sprzedaży są niedostępne w systemie Subiekt.");
                    }
                }
                else
                {
                    throw new ArgumentException(@"Nie zainicjalizowany obiekt sfery lub navireo.");
                }
            }
        }

        /// <summary>
        /// ID magazynu wykorzystywanego podczas tworzenia i zamykania dokumentu.
        /// </summary>
        public Int32 WarehouseID
        {
            get 
            {
                if (CommonObject != null)
                {
                    if (CommonObject is Navireo)
                    {
                        // MagazynId is cast to Int32 on read; the setter below writes to the same
                        // object, so the getter next returns the value set there.
                        return (Int32)((Navireo)CommonObject).MagazynId;
                    }
                    else
                    {
                        return (Int32)((Subiekt)CommonObject).MagazynId;
                    }
                }
                else
                {
                    throw new ArgumentException(@"Nie zainicjalizowany obiekt sfery lub navireo.");
                }
            }
            set
            {
                if (CommonObject != null)
                {
                    if (CommonObject is Navireo)
                    {
                        ((Navireo)CommonObject).MagazynId = value;
                    }
                    else
                    {
                        ((Subiekt)CommonObject).MagazynId = value;
                    }
                }
                else
                {
                    throw new ArgumentException(@"Nie zainicjalizowany obiekt sfery lub navireo.");
                }
            }
        }

        /// <summary>
        /// Właściwość tylko do odczytu.
        /// </summary>
        public Subiekt Subiekt
        {
            get { return vrcSubiekt; }
        }

        /// <summary>
        /// Właściwość tylko do odczytu.
        /// </summary>
        public Navireo Navireo
        {
            get { return vrcNavireo; }
            // Private setter: Navireo is assigned only by ConnectNavireo, Connect and
            // InitializeNavireo.
            private set { vrcNavireo = value; }
        }

        /// <summary>
        /// Navireo takes precedence. When it is null this returns Subiekt, which may itself be
        /// null, and the properties above turn that into an ArgumentException.
        /// </summary>
        private Object CommonObject
        {
            get 
            {
                if (Navireo != null)
                {
                    return Navireo;
                }
                else
                {
                    return Subiekt;
                }
            }
        }

        #endregion 
    }

    #region Klasa pomocnicza

    /// <summary>
    /// Turns a SQL Server connection string plus an operator login into the settings a GT object
    /// needs. InitProperties has to run before InitGT or before reading the derived properties,
    /// which stay unset until then.
    /// </summary>
    internal class Cl_InsERTHelper
    {
        #region Deklaracje prywatnych pól klasy

        /// <summary>
        /// Readonly: these inputs are fixed at construction, and only the derived properties
        /// change, in InitProperties.
        /// </summary>
        private readonly String vrcConnectionString = String.Empty;
        private readonly String vrcOperator = String.Empty;
        private readonly String vrcOperatorPassword = String.Empty;

        #endregion
        #region Konstruktor

        public Cl_InsERTHelper(String vrpConnectionString, String vrpOperator, String vrpOperatorPassword)
        {
            vrcConnectionString = vrpConnectionString;
            vrcOperator = vrpOperator;
            vrcOperatorPassword = vrpOperatorPassword;
        }

        #endregion

        #region Metody

        /// <summary>
        /// Inicjalizuje właściwości obiektu, z użyciem klas SqlConnection oraz SqlConnectionStringBuilder.
        /// </summary>
        public void InitProperties()
        {
            using (SqlConnection Connection = new SqlConnection(vrcConnectionString))
            {
                // The connection is never opened; it only supplies DataSource and is disposed by
                // the using block.
                Server = Connection.DataSource;

                // Reset to empty strings first, so the properties are not null even if the builder
                // step below throws.
                Database = String.Empty;
                DbUser = String.Empty;
                DbUserPassword = String.Empty;
                DbUserPasswordEncrypted = String.Empty;

                // inicjujemy Database, DbUser, DbUserPassword
                SqlConnectionStringBuilder vrlBuilder = new SqlConnectionStringBuilder(vrcConnectionString);
                // Example: "Data Source=srv;Initial Catalog=db;Integrated Security=True" gives
                // Server srv, Database db, empty DbUser and DbUserPassword, and Windows
                // authentication. With User ID and Password and no integrated security,
                // authentication is mixed.
                Database = vrlBuilder.InitialCatalog;
                DbUser = vrlBuilder.UserID;
                DbUserPassword = vrlBuilder.Password;

                if (vrlBuilder.IntegratedSecurity)
                {
                    Authentication = AutentykacjaEnum.gtaAutentykacjaWindows;
                }
                else
                {
                    Authentication = AutentykacjaEnum.gtaAutentykacjaMieszana;
                }

                Dodatki vrlDodatki = null;
                try
                {
                    vrlDodatki = new DodatkiClass();
                    // InitGT copies only the encrypted password into GT; the plain DbUserPassword
                    // stays available for the Navireo login.
                    DbUserPasswordEncrypted = vrlDodatki.Szyfruj(DbUserPassword);
                }
                finally
                {
                    if (vrlDodatki != null)
                    {
                        Cl_ComObjectManager.ReleaseObject(vrlDodatki);
                        vrlDodatki = null;
                    }
                }
            }

        }

        /// <summary>
        /// Inicjalizuje właściwości obiektu InsERT.GT na podstawie właściwości klasy Cl_InsERTHelper.
        /// </summary>
        /// <param name="vrpGT"></param>
        public void InitGT(GT vrpGT)
        {
            // Copies all seven settings. If InitProperties has not run, the string values are null
            // and Authentication keeps its default value.
            vrpGT.Baza = this.Database;
            vrpGT.Serwer = this.Server;
            vrpGT.Uzytkownik = this.DbUser;
            vrpGT.UzytkownikHaslo = this.DbUserPasswordEncrypted;
            vrpGT.Operator = this.Operator;
            vrpGT.OperatorHaslo = this.OperatorPassword;
            vrpGT.Autentykacja = this.Authentication;
        }

        #endregion

        #region Właściwości

        public String DbUser { get; private set; }

        public String DbUserPassword { get; private set; }

        public String DbUserPasswordEncrypted { get; private set; }

        /// <summary>
        /// The operator and its password are passed through unchanged from the constructor; they
        /// are not read from the connection string.
        /// </summary>
        public String Operator { get { return vrcOperator; } }

        public String OperatorPassword { get { return vrcOperatorPassword; } }

        public String ConnectionString { get { return vrcConnectionString; } }

        public String Database { get; private set; }

        public String Server { get; private set; }

        /// <summary>
        /// Set from the connection string's integrated-security flag: Windows when true, mixed
        /// otherwise.
        /// </summary>
        public AutentykacjaEnum Authentication { get; private set; }
        #endregion

    }

    #endregion
}
