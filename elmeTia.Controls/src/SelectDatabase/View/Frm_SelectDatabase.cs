/*
 * Lets the user pick a SQL Server and then a database (a company) from a list. The form implements
 * I_SelectDatabase and hands its work to ClP_SelectDatabase, which reads and writes the form's
 * state through the interface properties below. Loading first runs the presenter's Load, then
 * fills the boxes from ConnectionString. Connect and Approve run inside a Cl_Loader callback, and
 * their UI steps go through Invoke when needed. The company group stays disabled until the
 * database list has at least one entry. Approve sets DialogResult to OK only when the presenter
 * reports success.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using elmeTia.Controls.SelectDatabase.Entity;
using elmeTia.Controls.SelectDatabase.Interface;
using elmeTia.Controls.SelectDatabase.Presenter;
using elmeTia.Controls.SelectDatabase.Utilities;
using elmeTia.Controls.Loader.Utilities;
using elmeTia.Controls.Utilities;
using elmeTia.Utilities;
using System.Data.SqlClient;
using elmeTia.Utilities.Utilities;

namespace elmeTia.Controls.SelectDatabase.View
{
    public partial class Frm_SelectDatabase : DevExpress.XtraEditors.XtraForm, I_SelectDatabase
    {
        /// <summary>
        /// Created in each constructor with this form as its view, so every presenter call reads
        /// and writes the properties in the Interface region.
        /// </summary>
        ClP_SelectDatabase vrcPresenter;
        /// <summary>
        /// Only the second constructor sets this. With the first constructor it stays false, so
        /// Approve passes false to the presenter.
        /// </summary>
        Boolean vrcExecuteSqlFiles;
        String vrcScriptsFolder;

        /// <summary>
        /// Leaves the icon unset and script execution off, and uses an empty scripts folder.
        /// </summary>
        public Frm_SelectDatabase(String vrpConnectionString, Boolean vrpStart, Boolean vrpRestartApplication, IEnumerable<I_LicenseDetails> vrpLicenseTypes, I_Common vrpCommon)
        {
            InitializeComponent();
            vrcPresenter = new ClP_SelectDatabase(this);
            // Replaces the designer's typeof(ClE_Database) data source with a real list, so the
            // cast in the DatabasesDataSource getter succeeds.
            DatabasesDataSource = new List<ClE_Database>();

            ConnectionString = vrpConnectionString;
            Start = vrpStart;
            Licenses = vrpLicenseTypes;
            RestartApplication = vrpRestartApplication;
            ProgramVersion = vrpCommon.ProgramVersion;
            vrcScriptsFolder = String.Empty;
        }

        /// <summary>
        /// Same as the first constructor, but also sets the icon. Script execution is on unless
        /// vrpExecuteSqlFiles is false.
        /// </summary>
        public Frm_SelectDatabase(String vrpConnectionString, Boolean vrpStart, Boolean vrpRestartApplication, IEnumerable<I_LicenseDetails> vrpLicenseTypes, Icon vrpIcon, I_Common vrpCommon, Boolean vrpExecuteSqlFiles = true, String vrpScriptsFolder = "")
        {
            InitializeComponent();
            vrcPresenter = new ClP_SelectDatabase(this);
            DatabasesDataSource = new List<ClE_Database>();

            ConnectionString = vrpConnectionString;
            Start = vrpStart;
            RestartApplication = vrpRestartApplication;
            this.Icon = vrpIcon;
            vrcExecuteSqlFiles = vrpExecuteSqlFiles;
            vrcScriptsFolder = vrpScriptsFolder;
            ProgramVersion = vrpCommon.ProgramVersion;
            Licenses = vrpLicenseTypes;
        }

        #region Private methods

        /// <summary>
        /// Metoda włączająca lub wyłączająca formularz aplikacji
        /// </summary>
        /// <param name="vrpEnable">true - włącza ; false - wyłącza</param>
        private void EnableForm(Boolean vrpEnable)
        {
            frtxtServer.Enabled = vrpEnable;
            frbitAuthorization.Enabled = vrpEnable;
            // The user and password boxes are only touched when Windows sign-in is off. With it
            // ticked, they stay disabled as frbitAuthorization_CheckedChanged left them.
            if (!frbitAuthorization.Checked)
            {
                frtxtUser.Enabled = vrpEnable;
                frtxtPassword.Enabled = vrpEnable;
            }
            btnConnect.Enabled = vrpEnable;
        }

        /// <summary>
        /// Metoda walidacji wprowadzonych danych
        /// </summary>
        /// <returns>true - dane wprowadzono poprawnie, false - dane wprowadzono niepoprawnie</returns>
        private Boolean ValidateInput()
        {
            Boolean vrlValidate = true;

            // Only the server name is checked; user and password may be empty. A name of only
            // spaces, such as "  ", trims to length 0 and is rejected.
            if (frtxtServer.Text.Trim().Length == 0)
            {
                Cl_Message.Messages.Error("Podaj nazwę serwera.", E_WhitespaceCharacterType.None);
                vrlValidate = false;
            }
            return vrlValidate;
        }
        
        /// <summary>
        /// Metoda odświeżająca bazę danych
        /// </summary>
        /// <returns>true - wykonano na bazie danych, false - nie wykonano na bazie danych</returns>
        private Boolean LoadActualDataBase()
        {
            // Stays false when there is no database name, even if the server and credentials were
            // filled in.
            Boolean vrlResult = false;

            if (ConnectionString != null)
            {
                Dictionary<String, String> vrlConnectionParameters = new Dictionary<String, String>();
                List<ClE_Database> vrlDatabases = new List<ClE_Database>();
                ClE_Database vrlDatabase = new ClE_Database();

                // Entries are split on ';' and then on the first '=' only, so a value that itself
                // contains '=' stays whole. Keys are trimmed and lower-cased, and if a key repeats,
                // the last value wins. Example: "Server=.;Database=Firma;Integrated Security=True"
                // fills the server box with ".", lists one database "Firma", ticks Windows sign-in
                // and returns true.
                String[] vrlConnectionStringParts = ConnectionString.Split(';');
                foreach (String item in vrlConnectionStringParts)
                {
                    String[] vrlKeyAndValue = item.Split(new char[] { '=' }, 2);
                    if (vrlKeyAndValue.Length < 2)
                    {
                        continue;
                    }
                    vrlConnectionParameters[vrlKeyAndValue[0].Trim().ToLower()] = vrlKeyAndValue[1];
                }

                if (vrlConnectionParameters.ContainsKey("data source"))
                {
                    frtxtServer.Text = vrlConnectionParameters["data source"];
                }
                else if (vrlConnectionParameters.ContainsKey("server"))
                {
                    frtxtServer.Text = vrlConnectionParameters["server"];
                }

                if (vrlConnectionParameters.ContainsKey("initial catalog"))
                {
                    vrlDatabase.Name = vrlConnectionParameters["initial catalog"];
                    vrlResult = true;
                }
                else if (vrlConnectionParameters.ContainsKey("database"))
                {
                    vrlDatabase.Name = vrlConnectionParameters["database"];
                    vrlResult = true;
                }
                // The entry is added whether or not a name was found. So with any non-null
                // ConnectionString the list holds exactly one item, and RefreshDatabaseList will
                // enable the company group.
                vrlDatabases.Add(vrlDatabase);
                bsDatabases.DataSource = vrlDatabases;

                // Windows sign-in is ticked for True, Yes or SSPI; False or No keeps the SQL login.
                if (vrlConnectionParameters.ContainsKey("integrated security"))
                {
                    frbitAuthorization.Checked = new[] { "true", "yes", "sspi" }.Contains(vrlConnectionParameters["integrated security"].Trim().ToLower());
                }

                if (vrlConnectionParameters.ContainsKey("user id"))
                {
                    frtxtUser.Text = vrlConnectionParameters["user id"];
                }

                if (vrlConnectionParameters.ContainsKey("password"))
                {
                    frtxtPassword.Text = vrlConnectionParameters["password"];
                }
            }
            return vrlResult;
        }

        #endregion

        #region Events

        /// <summary>
        /// Order matters: LoadActualDataBase runs after the presenter's Load, so values from
        /// ConnectionString overwrite the boxes and the database list last.
        /// </summary>
        private void Frm_SelectDatabase_Load(object sender, EventArgs e)
        {
            try
            {
                vrcPresenter.Load();
                Boolean vrlFillData = LoadActualDataBase();
                // This clears the selection, so the first entry is selected again afterwards, and
                // only when a database name was found. SetSelected(0) is then safe, because the
                // list holds exactly one entry.
                RefreshDatabaseList();
                if (vrlFillData)
                {
                    lstFirm.SetSelected(0, true);
                }
            }
            catch (Exception err)
            {
                // Any failure during loading is only shown; the form stays open with whatever
                // state was reached.
                Cl_Message.Messages.Error(err.Message, E_WhitespaceCharacterType.None);
            }
        }

        /// <summary>
        /// Called from the loader's callback. Each UI step goes through Invoke when the call is off
        /// the control's thread, while vrcPresenter.Connect itself runs on the calling thread.
        /// </summary>
        private void Connect()
        {
            Action vrlDisableForm = delegate
            {
                // The form is no longer top-most and its inputs are disabled before connecting, so
                // nothing can be changed mid-connection.
                TopMost = false;
                // Wyłączenie formularza
                EnableForm(false);
            };

            if (this.InvokeRequired)
            {
                this.Invoke(vrlDisableForm);
            }
            else
            {
                vrlDisableForm();
            }

            // Połączenie z serwerem
            vrcPresenter.Connect();

            // Runs only if vrcPresenter.Connect returns without throwing. Otherwise re-enabling is
            // left to the catch in btnConnect_Click, if the exception reaches it.
            Action vrlRefreshDatabase = delegate
            {
                // Odświeżenie listy baz danych
                RefreshDatabaseList();
                // Włączenie formularza
                EnableForm(true);
                TopMost = true;
            };

            if (this.InvokeRequired)
            {
                this.Invoke(vrlRefreshDatabase);
            }
            else
            {
                vrlRefreshDatabase();
            }
        }
        
        private void btnConnect_Click(object sender, EventArgs e)
        {
            try
            {
                // Walidacja
                if (ValidateInput())
                {
                    // The connection attempt runs inside the loader, which shows the given message
                    // while Connect works.
                    Cl_Loader vrlLoader = new Cl_Loader(vrpLoader =>
                    {
                        Connect();
                    });

                    vrlLoader.Execute(@"Próba połączenia z bazą danych");
                }
            }
            catch (Exception ex)
            {
                Cl_Message.Messages.Error(ex.Message, E_WhitespaceCharacterType.None);
                // Restores the state that Connect cleared when connecting failed before its
                // refresh step ran.
                TopMost = true;
                EnableForm(true);
            }
        }

        /// <summary>
        /// Only ever enables the company group; an empty list leaves it as it was. Clearing the
        /// selection forces the user to pick again before Approve.
        /// </summary>
        private void RefreshDatabaseList()
        {
            if (DatabasesDataSource.Count() > 0)
            {
                grpDatabases.Enabled = true;
            }
            lstFirm.SelectedIndex = -1;
        }
        /// <summary>
        /// Potwierdzenie - interfejs
        /// </summary>
        /// <param name="vrpLoader">Wskaźnik do animacji ładowania</param>
        private void Approve(Cl_Loader vrpLoader)
        {
            // TopMost is lowered for the whole approval and restored in finally, whether the
            // presenter succeeds, returns false or throws.
            Action vrlFormTopMostFalse = delegate
            {
                TopMost = false;
            };

            if (this.InvokeRequired)
            {
                this.Invoke(vrlFormTopMostFalse);
            }
            else
            {
                vrlFormTopMostFalse();
            }

            try
            {
                // Passes the script settings fixed in the constructor. DialogResult becomes OK
                // only when the presenter returns true; false leaves the form open with no message
                // here.
                if (vrcPresenter.Approve(vrpLoader, vrcExecuteSqlFiles, vrcScriptsFolder))
                {
                    this.DialogResult = DialogResult.OK;
                }
            }
            catch (Exception e)
            {
                Cl_Message.Messages.Error(e.Message, E_WhitespaceCharacterType.None);
            }
            finally
            {
                Action vrlFormTopMostTrue = delegate
                {
                    TopMost = true;
                };

                if (this.InvokeRequired)
                {
                    this.Invoke(vrlFormTopMostTrue);
                }
                else
                {
                    vrlFormTopMostTrue();
                }
            }
        }

        private void btnApprove_Click(Object sender, EventArgs e)
        {
            // Index -1 means nothing is chosen, which is also the state after every
            // RefreshDatabaseList. In that case only a warning is shown.
            if (lstFirm.SelectedIndex > -1)
            {
                Cl_Loader vrlLoader = new Cl_Loader(vrpLoader => 
                {
                    Approve(vrpLoader);
                });
                vrlLoader.Execute();
            }
            else
            {
                Cl_Message.Messages.Warning(Cl_SelectDatabaseUtilities.vrsSelectDatabase, E_WhitespaceCharacterType.None);
            }
        }

        /// <summary>
        /// Also fires when Checked is set in code, for example by LoadActualDataBase or the
        /// AuthorizationChecked setter, so the boxes follow those changes too.
        /// </summary>
        private void frbitAuthorization_CheckedChanged(Object sender, EventArgs e)
        {
            if (frbitAuthorization.Checked)
            {
                frtxtPassword.Enabled = false;
                frtxtUser.Enabled = false;
            }
            else
            {
                frtxtPassword.Enabled = true;
                frtxtUser.Enabled = true;
            }
        }
        
        #endregion

        #region Interface
        
        /// <summary>
        /// Element listy
        /// </summary>
        public List<ClE_Database> DatabasesDataSource
        {
            // Rebinding bsDatabases refreshes lstFirm, which displays each entry's Name.
            set
            {
                this.bsDatabases.DataSource = value;
            }
            get
            {
                // Throws InvalidCastException if the data source is anything but a
                // List<ClE_Database>. The constructors set one right after InitializeComponent.
                return (List<ClE_Database>)this.bsDatabases.DataSource;
            }
        }

        /// <summary>
        /// Ciąg połaczenia z bazą danych
        /// </summary>
        public String ConnectionString { set; get; }
        
        /// <summary>
        /// Wybrana licencja
        /// </summary>
        public I_LicenseDetails SelectedLicense { set; get; }

        /// <summary>
        /// Czy aplikacja startuje?
        /// </summary>
        public Boolean Start { set; get; }

        /// <summary>
        /// Czy aplikacja ma być wywołana ponownie?
        /// </summary>
        public Boolean RestartApplication { set; get; }
        
        /// <summary>
        /// Serwer
        /// </summary>
        public String ServerText
        {
            set
            {
                this.frtxtServer.Text = value;
            }
            get
            {
                return this.frtxtServer.Text;
            }
        }

        /// <summary>
        /// Użytkownik
        /// </summary>
        public String UserText
        {
            set
            {
                this.frtxtUser.Text = value;
            }
            get
            {
                return this.frtxtUser.Text;
            }
        }

        /// <summary>
        /// Hasło użytkownika
        /// </summary>
        public String UserPassword
        {
            set
            {
                this.frtxtPassword.Text = value;
            }
            get
            {
                return this.frtxtPassword.Text;
            }
        }

        /// <summary>
        /// Autoryzacja
        /// </summary>
        public Boolean AuthorizationChecked
        {
            set
            {
                this.frbitAuthorization.Checked = value;
            }
            get
            {
                return this.frbitAuthorization.Checked;
            }
        }

        /// <summary>
        /// Połączenie
        /// </summary>
        public SqlConnection SQLConnection
        {
            set
            {
                // Replaces the connection object the designer created; later reads return the new
                // one.
                this.frmConnection = value;
            }
            get
            {
                return frmConnection;
            }
        }

        /// <summary>
        /// Połączenie z bazą
        /// </summary>
        public Boolean Connected
        {
            set;
            get;
        }

        /// <summary>
        /// Zwraca wybrany element z listy firm
        /// </summary>
        public ClE_Database SelectedDatabase
        {
            // Null when nothing is selected, for example right after RefreshDatabaseList sets the
            // index to -1.
            get
            {
                return (ClE_Database)lstFirm.SelectedItem;
            }
        }

        /// <summary>
        /// ID do wywołania w API 
        /// </summary>
        public Int32 ProgramId
        {
            get;
            set;
        }

        /// <summary>
        /// Wersja aplikacji wywołująca API
        /// </summary>
        public String ProgramVersion
        {
            get;
            set;
        }

        /// <summary>
        /// Nazwa niestandardowego pliku *.sql do wykonania po utworzeniu bazy
        /// </summary>
        public String CustomActionSqlFileName
        {
            get;
            set;
        }

        /// <summary>
        /// Dostępność poszczególnych licencji
        /// </summary>
        public IEnumerable<I_LicenseDetails> Licenses
        {
            // Set only by the constructors, from the license list passed in.
            get;
            private set;
        }

        /// <summary>
        /// Zdarzenie wykonania skryptu *.sql
        /// </summary>
        public event SqlFilesExecutionCustomEvent SqlFileExecutionCustomEvent;

        /// <summary>
        /// Metoda uruchamiająca zbiór delegatów do obsługi zdarzenia
        /// </summary>
        /// <param name="vrpSqlFileName"></param>
        /// <param name="vrpConnectionString"></param>
        public void OnSqlFilesExecution(String vrpSqlFileName, String vrpConnectionString)
        {
            // With no subscribers nothing happens. Otherwise each handler gets the script file
            // name and the connection string.
            if (SqlFileExecutionCustomEvent != null)
            {
                SqlFileExecutionCustomEvent(vrpSqlFileName, vrpConnectionString);
            }
        }

        #endregion
    }
}
