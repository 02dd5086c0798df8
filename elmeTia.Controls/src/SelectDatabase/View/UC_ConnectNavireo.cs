/*
 * Provides a user control with two actions: replacing the program's license file and running the
 * SQL scripts that a license type lists. SetLicense should be called first. It stores the license
 * type and the custom script folder, and shows the script group only when the first listed script
 * is found in the resolved folder. Loading a license needs CommonProperties and LicenseType, sets
 * Restart, and ends the Navireo session once the new license verifies. Running scripts executes
 * each listed file in order under a progress loader and raises an event after each one. It can
 * then write the pending licenses as parameters.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using elmeTia.Controls.Loader.Utilities;
using elmeTia.Controls.SelectDatabase.Utilities;
using elmeTia.Utilities;
using elmeTia.Utilities.Database;
using elmeTia.Utilities.ExceptionHandler;
using elmeTia.Utilities.Files;
using elmeTia.Utilities.License;
using elmeTia.Utilities.Parameter.Business;
using elmeTia.Utilities.Parameter.Entity;
using elmeTia.Utilities.Parameter.Utilities;
using elmeTia.Utilities.Utilities;
using InsERT;

namespace elmeTia.Controls.SelectDatabase.View
{
    /// <summary>
    /// Kontrolka służaca do ładowania licencji na programy działające z Navireo.
    /// </summary>

    public class UC_ConnectNavireo : System.Windows.Forms.UserControl
    {

        /// <summary>
        /// Designer container that owns frmImages; it is released in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        protected DevExpress.XtraEditors.SimpleButton btnLoadLicense;
        protected DevExpress.XtraEditors.GroupControl grpLicense;
        private DevExpress.Utils.ImageCollection frmImages;
        protected DevExpress.XtraEditors.GroupControl grpScripts;
        protected DevExpress.XtraEditors.SimpleButton btnExecuteScripts;

        /// <summary>
        /// Konstruktor klasy.
        /// </summary>

        public UC_ConnectNavireo()
        {

            InitializeComponent();

            // Restart becomes true only inside LoadLicenseFile.
            Restart = false;

        }

        /// <summary>
        /// Konstruktor klasy.
        /// </summary>
        /// <param name="vrpCommon">Podstawowe informacje o programie.</param>

        public UC_ConnectNavireo(I_Common vrpCommon)
            : this()
        {

            // CommonProperties is checked only by LoadLicenseFile; ExecuteScripts passes it on
            // unchecked to the message and log helpers.
            CommonProperties = vrpCommon;

        }

        #region Metody prywatne

        /// <summary>
        /// Metoda ładująca licencję (wyświetla okno wyboru pliku licencji).
        /// </summary>

        private void LoadLicenseFile()
        {

            if (CommonProperties == null)
            {

                throw new Exception("Należy ustawić właściwosć CommonProperties.");

            }

            if(LicenseType == null)
            {

                throw new ArgumentException("Przypisz LicenseType dla formy z wyborem bazy danych.");

            }

            // Restart is set before the switch is attempted, so it stays true even when
            // verification fails or the switch throws.
            Restart = true;

            Cl_LicenseNavireo vrlLicenseNavireo = new Cl_LicenseNavireo(CommonProperties, LicenseType);

            // Only a LicenseOK result leads on to ending Navireo; any other result leaves the
            // session running.
            if (vrlLicenseNavireo.SwitchLicenseFile(false, true) ==
                E_LicenseVerification.LicenseOK)
            {

                //wymuszenie restartu programu w navireo.
                _Navireo vrlNavireoforExit = Cl_ProgramProperties.vrsNavireo;
                // Zakoncz is called on the shared static Navireo instance, not on one owned by
                // this control.
                vrlNavireoforExit.Zakoncz();

            }

        }

        /// <summary>
        /// Metoda służaca do uzyskania folderu, w którym zlokalizowaneny jest program.
        /// </summary>
        /// <returns>Scieżka do folderu w formacie string.</returns>

        private string GetAssemblyDirectory()
        {
            string codeBase = Assembly.GetExecutingAssembly().CodeBase;
            var uri = new UriBuilder(codeBase);
            string path = Uri.UnescapeDataString(uri.Path);
            return Path.GetDirectoryName(path);
        }

        /// <summary>
        /// Metoda wykonujaca skrypty SQL.
        /// </summary>

        private void ExecuteScripts()
        {

            // The folder is resolved the same way as in SetLicense, from the stored
            // CustomScriptFolder, so scripts run from the folder that was checked there.
            string vrlPath = new Cl_ScriptsPath(CustomScriptFolder).GetPath(GetAssemblyDirectory());
            // Captured and advanced by the loader lambda; it counts the license check step plus
            // one step per executed script.
            int vrlSQLProgress = 0;
            // Decided before the scripts run and acted on after the last script succeeds.
            bool vrlSaveLicense = false;

            // This check runs before the loader is built, so a missing license type throws to the
            // caller instead of reaching the log handler.
            if(LicenseType == null)
            {

                throw new ArgumentException("Przypisz LicenseType dla formy z wyborem bazy danych.");

            }

            Cl_ProgramMessages vrlMessages = new Cl_ProgramMessages(CommonProperties);

            // The lambda holds all the work; it runs only when Execute is called below.
            Cl_Loader vrlLoader = new Cl_Loader(vrlMessages, l =>
                                                        {

                                                            // The bar runs from 0 to the number of scripts plus
                                                            // one step for the license check.
                                                            l.CreateProgress(0, LicenseType.Scripts.Count() + 1);
                                                            // With 3 scripts the range is 0..4: it starts at 0,
                                                            // and after the scripts it shows 2, 3 and 4, because
                                                            // the license step is counted but not reported by
                                                            // itself.
                                                            l.ReportProgress(vrlSQLProgress);

                                                            l.SetText("Sprawdzanie licencji.");

                                                            Cl_DatabaseManager vrlDBManager = new Cl_DatabaseManager();

                                                            // The check runs before the scripts, so it sees the
                                                            // database as it was before they ran; licenses are
                                                            // saved only when the parameter table was absent and
                                                            // some are pending.
                                                            if (!vrlDBManager.IsTableExists("tb_par_Parameter") &&
                                                                    Cl_LicensesToSave.Licenses.Any())
                                                            {

                                                                vrlSaveLicense = true;
                                                   

                                                            }


                                                            vrlSQLProgress++;

                                                            // The using block disposes the executer even when a
                                                            // script throws; such an exception stops the
                                                            // remaining scripts and skips SaveLicense.
                                                            using (Cl_ScriptsExecuter vrlScriptsExecuter = new Cl_ScriptsExecuter(Cl_Connection.ConnectionString, vrlPath))
                                                            {

                                                                foreach (string vrlScriptName in LicenseType.Scripts)
                                                                {

                                                                    l.SetText(string.Format(@"Wykonywanie pliku SQL: {0}", vrlScriptName));
                                                                    vrlScriptsExecuter.ExecuteFile(fileName: vrlScriptName);
                                                                    vrlSQLProgress++;
                                                                    // Each handler gets the script name and the
                                                                    // connection string, after the file has executed and
                                                                    // before progress is reported.
                                                                    if (AfterSqlFileExecutionCustomEvent != null)
                                                                    {

                                                                        AfterSqlFileExecutionCustomEvent(vrlScriptName, Cl_Connection.ConnectionString);

                                                                    }

                                                                    l.ReportProgress(vrlSQLProgress);

                                                                }

                                                            }

                                                            // Reached only when every script has executed
                                                            // without throwing.
                                                            if (vrlSaveLicense)
                                                            {

                                                                l.SetText("Zapis licencji programu.");
                                                                SaveLicense();

                                                            }

                                                        });

            try
            {

                // Any exception that Execute lets out is logged below and not rethrown, so the
                // button handler returns normally.
                vrlLoader.Execute();

            }

            catch (Exception ex)
            {

                Cl_StandardLog vrlStandardLog = new Cl_StandardLog(CommonProperties, vrlMessages);
                vrlStandardLog.HandleException(ex);

            }

        }

        /// <summary>
        /// Zapis licencji programu do bazy danych.
        /// </summary>

        private void SaveLicense()
        {

            // Each pending license is written as a parameter named after its program, with the
            // license as its default value.
            ClM_Parameter vrlParameter = new ClM_Parameter();

            foreach (ClE_LicenseToSave vrlLicenseToSave in Cl_LicensesToSave.Licenses)
            {

                ClE_Parameter vrlParameterToSave = new ClE_Parameter
                {
                    TypeEnum = E_DefaultValueType.Definded,
                    Name = vrlLicenseToSave.ProgramName,
                    DefaultValue = vrlLicenseToSave.License,
                    ProgramId = vrlLicenseToSave.ProgramId,
                    UserIdInsert = Cl_ProgramProperties.vrsUserId,
                    Description = "Licencja programu",
                    UserNameInsert = Cl_ProgramProperties.vrsUserName
                };

                vrlParameter.UpdateParameter(vrlParameterToSave);

            }

            // Cleared after all updates so that a later run cannot save the same licenses again;
            // if an update throws, the list is kept.
            Cl_LicensesToSave.Licenses.Clear();

        }

        #endregion

        #region Eventy

        /// <summary>
        /// Wired to btnLoadLicense.Click in InitializeComponent.
        /// </summary>
        private void btnLoadLicense_Click(object sender, EventArgs e)
        {

            LoadLicenseFile();

        }

        /// <summary>
        /// Wired to btnExecuteScripts.Click in InitializeComponent.
        /// </summary>
        private void btnExecuteScripts_Click(object sender, EventArgs e)
        {

            ExecuteScripts();

        }

        /// <summary>
        /// Must run before either button is used, since both actions need the LicenseType stored
        /// here.
        /// </summary>
        public void SetLicense(I_LicenseDetails vrpLicenseType, string vrpCustomFolder = null)
        {

            LicenseType = vrpLicenseType;
            CustomScriptFolder = vrpCustomFolder;

            string vrlPath = new Cl_ScriptsPath(vrpCustomFolder).GetPath(GetAssemblyDirectory());

            // The group is hidden when no scripts are listed or when no file in the folder has
            // exactly the same name as the first script; later scripts are not checked, and
            // Directory.GetFiles throws if the folder does not exist.
            if (!vrpLicenseType.Scripts.Any() || Directory.GetFiles(vrlPath).All(l => Path.GetFileName(l) !=
                                                                    vrpLicenseType.Scripts.First()))
            {

                grpScripts.Visible = false;

            }

            else
            {

                grpScripts.Visible = true;
  
            }

        }

        #endregion

        #region Właściwości

        /// <summary>
        /// Właściwość ustawiajaca zestaw podstawowych informacji o programie.
        /// </summary>

        [Browsable(false)]
        public I_Common CommonProperties
        {
            get;
            set;
        }

        /// <summary>
        /// Właściwość odpowiedzialna za zrestartowanie programu.
        /// </summary>

        public bool Restart
        {
            get;
            set;
        }

        /// <summary>
        /// Event wywoływany po wykonianiu skryptu SQL.
        /// </summary>

        [Browsable(true)]
        [Category("elmeTia")]
        [Description("Event wywoływany po wykonianiu skryptu SQL.")]
        public event SqlFilesExecutionCustomEvent AfterSqlFileExecutionCustomEvent;

        /// <summary>
        /// LicenseTypes dla okna.
        /// </summary>

        public I_LicenseDetails LicenseType
        {

            // ExecuteScripts and LoadLicenseFile throw ArgumentException while this is null.
            get;
            set;

        }

        /// <summary>
        /// Scieszka do folderu z customowymi skyptami w formacie string. Null oznacza brak customowych skryptów. 
        /// </summary>

        public string CustomScriptFolder
        {
            // Passed unchanged to Cl_ScriptsPath both in SetLicense and in ExecuteScripts.
            get;
            set;
        }

        #endregion

        #region Designer

        /// <summary>
        /// Disposes the designer components, which hold the image collection, before the base
        /// control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {

            if (disposing && (components != null))
            {

                components.Dispose();

            }

            base.Dispose(disposing);

        }

        /// <summary>
        /// Lays out the license group at the top and the script group directly below it at y=76;
        /// image 1 goes on the license button and image 0 on the script button.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UC_ConnectNavireo));
            this.btnLoadLicense = new DevExpress.XtraEditors.SimpleButton();
            this.frmImages = new DevExpress.Utils.ImageCollection(this.components);
            this.grpLicense = new DevExpress.XtraEditors.GroupControl();
            this.grpScripts = new DevExpress.XtraEditors.GroupControl();
            this.btnExecuteScripts = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.frmImages)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpLicense)).BeginInit();
            this.grpLicense.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpScripts)).BeginInit();
            this.grpScripts.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnLoadLicense
            // 
            this.btnLoadLicense.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnLoadLicense.Appearance.Options.UseTextOptions = true;
            this.btnLoadLicense.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.btnLoadLicense.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.btnLoadLicense.ImageIndex = 1;
            this.btnLoadLicense.ImageList = this.frmImages;
            this.btnLoadLicense.Location = new System.Drawing.Point(98, 30);
            this.btnLoadLicense.Name = "btnLoadLicense";
            this.btnLoadLicense.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnLoadLicense.Size = new System.Drawing.Size(150, 30);
            this.btnLoadLicense.TabIndex = 1;
            this.btnLoadLicense.Text = "Zmień plik licencji";
            this.btnLoadLicense.Click += new System.EventHandler(this.btnLoadLicense_Click);
            // 
            // frmImages
            // 
            this.frmImages.ImageSize = new System.Drawing.Size(24, 24);
            this.frmImages.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("frmImages.ImageStream")));
            this.frmImages.Images.SetKeyName(0, "realvista_development_database_24.png");
            this.frmImages.Images.SetKeyName(1, "vista_projectmanagment_contract_24.png");
            // 
            // grpLicense
            // 
            this.grpLicense.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.grpLicense.Controls.Add(this.btnLoadLicense);
            this.grpLicense.Location = new System.Drawing.Point(0, 0);
            this.grpLicense.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.grpLicense.Name = "grpLicense";
            this.grpLicense.Size = new System.Drawing.Size(347, 70);
            this.grpLicense.TabIndex = 2;
            this.grpLicense.Text = "Licencja";
            // 
            // grpScripts
            // 
            this.grpScripts.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.grpScripts.Controls.Add(this.btnExecuteScripts);
            this.grpScripts.Location = new System.Drawing.Point(0, 76);
            this.grpScripts.Margin = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this.grpScripts.Name = "grpScripts";
            this.grpScripts.Size = new System.Drawing.Size(347, 70);
            this.grpScripts.TabIndex = 3;
            this.grpScripts.Text = "Baza danych";
            // 
            // btnExecuteScripts
            // 
            this.btnExecuteScripts.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnExecuteScripts.Appearance.Options.UseTextOptions = true;
            this.btnExecuteScripts.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.btnExecuteScripts.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.btnExecuteScripts.ImageIndex = 0;
            this.btnExecuteScripts.ImageList = this.frmImages;
            this.btnExecuteScripts.Location = new System.Drawing.Point(98, 30);
            this.btnExecuteScripts.Name = "btnExecuteScripts";
            this.btnExecuteScripts.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnExecuteScripts.Size = new System.Drawing.Size(150, 30);
            this.btnExecuteScripts.TabIndex = 1;
            this.btnExecuteScripts.Text = "Wykonaj skrypty";
            this.btnExecuteScripts.Click += new System.EventHandler(this.btnExecuteScripts_Click);
            // 
            // UC_ConnectNavireo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grpScripts);
            this.Controls.Add(this.grpLicense);
            this.Name = "UC_ConnectNavireo";
            this.Size = new System.Drawing.Size(347, 153);
            ((System.ComponentModel.ISupportInitialize)(this.frmImages)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpLicense)).EndInit();
            this.grpLicense.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grpScripts)).EndInit();
            this.grpScripts.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
