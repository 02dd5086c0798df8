/*
 * Provides a base settings form with database administration tabs: one holds the desktop
 * connection control and the other the Navireo connection control. Saving copies control values
 * into parameters through the presenter and then saves. An InvalidOperationException during saving
 * is logged and cancels the save. At form load the presenter is created if needed, given the
 * binder from Bind and asked to bind to the controls, and the shared common object is handed to
 * both connection controls. OnLoad chooses which administration tab, if any, is visible and moves
 * both tabs behind any pages that derived forms add.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using elmeTia.Controls.Administration.Presenter;
using elmeTia.Controls.Administration.PropertyBinder;
using elmeTia.Controls.BaseForms.Presenter;
using elmeTia.Controls.Properties;
using elmeTia.Controls.SelectDatabase.Utilities;
using elmeTia.Utilities;

namespace elmeTia.Controls.Administration.View
{
    public partial class Frm_BaseAdministration : BaseForms.View.Frm_BaseForm
    {
        /// <summary>
        /// The constructor sets this to true, matching the designer default. When it is false, a
        /// tab is still shown if the presenter reports that the parameter table does not exist.
        /// </summary>
        [Browsable(true)]
        [Category("elmeTia")]
        [DefaultValue(true)]
        [Description("Czy wyświetlać zakładkę administracji.")]
        public bool ShowAdministration { get; set; }

        /// <summary>
        /// Shared common object. It stays null when only the protected constructor runs; OnLoad
        /// then hides both administration tabs and save errors are not logged.
        /// </summary>
        private readonly I_Common vrcCommon;

        protected new ClP_BaseAdministration Presenter
        {
            get
            {
                // Yields null when the presenter built by CreatePresenter is not a
                // ClP_BaseAdministration.
                return base.Presenter as ClP_BaseAdministration;
            }
        }
        protected Frm_BaseAdministration()
        {
            ShowAdministration = true;
            InitializeComponent();

            // Forwards the Navireo control's after-execution notification to the handler stored by
            // SetLicense.
            vruConnectNavireo.AfterSqlFileExecutionCustomEvent +=
                vruConnectNavireo_AfterSqlFileExecutionCustomEvent;
        }
        
        public Frm_BaseAdministration(I_Common vrpCommon, IEnumerable<elmeTia.Utilities.Utilities.I_LicenseDetails> vrpLicenseTypes, SqlFilesExecutionCustomEvent vrpSqlExecutionCustomEvent = null)
            : this()
        {
            vrcCommon = vrpCommon;
            // Only the desktop connection control receives the SQL execution handler and the
            // license list here; the Navireo control gets its license through SetLicense.
            vruConnect.SqlFileExecutionCustomEvent = vrpSqlExecutionCustomEvent;
            vruConnect.LicenseTypes = vrpLicenseTypes;
        }

        protected override ClP_BaseForm CreatePresenter()
        {
            return new ClP_BaseAdministration(this);
        }

        protected override bool OnSaving()
        {
            // Continues only when the base checks pass. Control values are copied into the
            // parameters before Save, so the save uses the current input.
            if (base.OnSaving())
            {
                try
                {
                    BindToParameters();
                    Save();
                }
                catch (InvalidOperationException ex)
                {
                    // Only InvalidOperationException is caught. It is logged when a common object
                    // exists and the save is reported as failed, while other exceptions propagate.
                    if (vrcCommon != null)
                    {
                        Cl_ProgramMessages vrlMessages = new Cl_ProgramMessages(vrcCommon);
                        elmeTia.Utilities.ExceptionHandler.Cl_StandardLog vrlLog = new elmeTia.Utilities.ExceptionHandler.Cl_StandardLog(this.vrcCommon,
                            vrlMessages);
                        vrlLog.HandleException(ex);
                    }
                    return false;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Metoda wiąże klasę administracji z odpowiednimi parametrami.
        /// </summary>
        /// <returns>Instancja klasy <see cref="Cl_Binder"/></returns>
        public virtual I_Bindable<Control> Bind()
        {
            // Returns null by default; a derived form returns its binder, which AdministrationBind
            // assigns to the presenter.
            return null;
        }

        /// <summary>
        /// Metoda powinna wysywłać ustawienia do parametrów.
        /// </summary>
        public virtual void BindToParameters()
        {
            Presenter.BindToParameters();
        }

        /// <summary>
        /// Metoda bindująca parametry do zmiennych w presenterze 
        /// </summary>
        public virtual void BindToControls()
        {
            Presenter.BindToControls();
        }

        /// <summary>
        /// Metoda inicjalizująca dane do wyświetlenia na widokach (ich źródła, np. Source - ComboBox itp.).
        /// </summary>
        protected override void LoadDataSources()
        {
            base.LoadDataSources();
        }
        protected override void OnFormLoad()
        {
            base.OnFormLoad();
            AdministrationBind();
        }
        protected virtual void AdministrationBind()
        {
            // Skipped in the designer, so no presenter is created or bound there.
            if (LicenseManager.UsageMode != LicenseUsageMode.Designtime)
            {

                if (this.vrcPresenter == null)
                    this.vrcPresenter = this.CreatePresenter();

                // The base presenter may exist without being a ClP_BaseAdministration, and then
                // this throws.
                if (this.Presenter == null)
                    throw new ArgumentNullException(BaseFormsResources.ExInitPresenterFirst);

                // Assigns the binder from Bind before asking the presenter to bind to the
                // controls.
                this.Presenter.Binder = this.Bind();
                this.BindToControls();

                if (vrcCommon != null)
                {
                    vruConnect.CommonProperties = vrcCommon;
                    vruConnectNavireo.CommonProperties = vrcCommon;
                }
                
            }
        }
        protected override void OnLoad(EventArgs e)
        {
            if (vrcCommon != null)
            {
                // With ShowAdministration true, or false while the parameter table is missing, a
                // desktop application shows only the desktop tab and any other application only
                // the Navireo tab. With ShowAdministration false and the table present, both tabs
                // are hidden. IsParamTableExists is called only when ShowAdministration is false.
                if (ShowAdministration || !Presenter.IsParamTableExists())
                {
                    if (Cl_ProgramProperties.IsDesktopApplication)
                    {
                        tabAdministration.PageVisible = true;
                        tabAdministrationNav.PageVisible = false;
                    }
                    else
                    {
                        tabAdministration.PageVisible = false;
                        tabAdministrationNav.PageVisible = true;
                    }
                }
                else
                {
                    tabAdministration.PageVisible = false;
                    tabAdministrationNav.PageVisible = false;
                }
            }
            else
            {
                tabAdministration.PageVisible = false;
                tabAdministrationNav.PageVisible = false;
            }
            // Moves both administration pages to the end of the tab collection so that pages added
            // by derived forms come first, then selects the first page.
            tabSettings.TabPages.Move(tabSettings.TabPages.Count, tabAdministration);
            tabSettings.TabPages.Move(tabSettings.TabPages.Count, tabAdministrationNav);
            tabSettings.SelectedTabPage = tabSettings.TabPages[0];
            base.OnLoad(e);
        }

        /// <summary>
        /// Event wywoływany po wykonianiu skryptu SQL.
        /// </summary>
        [Category("elmeTia"), Browsable(true), Description("Event wywoływany po wykonianiu skryptu SQL.")]
        private event SqlFilesExecutionCustomEvent AfterSqlFileExecutionCustomEvent;

        public void SetLicense(elmeTia.Utilities.Utilities.I_LicenseDetails vrpLicenseType, string vrpCustomFolder = null, SqlFilesExecutionCustomEvent vrlEvent = null)
        {
            // Assigning replaces any earlier handler; passing null removes it.
            AfterSqlFileExecutionCustomEvent = vrlEvent;
            vruConnectNavireo.SetLicense(vrpLicenseType, vrpCustomFolder);
        }

        private void vruConnectNavireo_AfterSqlFileExecutionCustomEvent(string vrpSqlFileName, string vrpConnectionString)
        {
            // Raised only when SetLicense has stored a handler.
            if (AfterSqlFileExecutionCustomEvent != null)
                AfterSqlFileExecutionCustomEvent(vrpSqlFileName, vrpConnectionString);
        }
    }
}
