/*
 * Base main window. At run time OnLoad creates the subclass's presenter, reads and checks licenses
 * and gets the common object. When SetBaseData returns true it offers database selection, and it
 * closes if SetBaseData is still true afterwards. Without a current license, verification must
 * pass. The menu is then built by Cl_MenuManager, and Cl_PanelManager shows modules in pnlMain,
 * starting with the default one. The Back and Next items move through panel history and are
 * refreshed each time a control is added to pnlMain.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraNavBar;
using elmeTia.Controls.FormManager.Interface;
using elmeTia.Controls.FormManager.Presenter;
using elmeTia.Controls.MenuManager.Interface;
using elmeTia.Controls.MenuManager.Utilities;
using elmeTia.Controls.SelectDatabase.Utilities;
using elmeTia.Utilities;
using elmeTia.Utilities.License;
using elmeTia.Utilities.Utilities;

namespace elmeTia.Controls.FormManager.View
{
    /// <summary>
    /// Bazowa forma główna programu: menu modułów (pasek boczny i górny), panel modułów z historią.
    /// Start: konfiguracja -> połączenie, przy pierwszym uruchomieniu wybór bazy danych, licencja, menu.
    /// </summary>
    public abstract class Frm_MainBaseForm : XtraForm, I_MainBaseForm
    {
        #region Fields

        /// <summary>
        /// Null until OnProgramLoaded runs; ShowAdministration relies on it and on vrcLicenses.
        /// </summary>
        private ClP_MainBaseForm vrcPresenter;
        private List<I_LicenseDetails> vrcLicenses;
        private IContainer components;
        protected BarManager barManager;
        protected Bar barMainMenu;
        protected Bar barToolsTop;
        protected Bar barToolsBottom;
        protected BarButtonItem mciPrevious;
        protected BarButtonItem mciNext;
        protected NavBarControl navMain;
        protected NavBarControl navExpanded;
        protected PanelControl pnlMain;

        #endregion

        #region Constructors

        protected Frm_MainBaseForm()
        {
            // These values match the DefaultValue attributes, so the designer does not write them
            // out.
            MaxHistoryPositions = 10;
            RememberHistory = true;
            InitializeComponent();
        }

        #endregion

        #region Abstract methods

        protected abstract ClP_MainBaseForm CreatePresenter();

        #endregion

        #region Properties

        [Browsable(false)]
        public Control MainPanel { get { return pnlMain; } }

        [Browsable(false)]
        public BarManager BarManager { get { return barManager; } }

        [Browsable(false)]
        public I_Common CommonProperties { get; protected set; }

        [Category("elmeTia"), DefaultValue(10)]
        public int MaxHistoryPositions { get; set; }

        [Category("elmeTia"), DefaultValue(true)]
        public bool RememberHistory { get; set; }

        [Category("elmeTia"), DefaultValue(false)]
        public bool EditableMenu { get; set; }

        [Browsable(false)]
        public Cl_MenuManager MenuManager { get; private set; }

        [Browsable(false)]
        public Cl_PanelManager PanelManager { get; private set; }

        #endregion

        #region Methods

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Startup is skipped in the designer, where no database or license is available.
            if (!elmeTia.Controls.Utilities.Cl_Utilities.IsInDesignMode()) OnProgramLoaded();
        }

        /// <summary>
        /// Bez połączenia program się zamyka; bez ważnej licencji moduły nie są wczytywane.
        /// </summary>
        protected virtual void OnProgramLoaded()
        {
            vrcPresenter = CreatePresenter();
            // The license list is read once and reused for CheckLicenses, Cl_License and database
            // selection.
            vrcLicenses = vrcPresenter.GetLicenses().ToList();
            vrcPresenter.CheckLicenses(vrcLicenses);
            CommonProperties = vrcPresenter.GetCommonObject();

            // A true result shows administration and then checks again. A second true closes the
            // form before any menu is built.
            if (vrcPresenter.SetBaseData(CommonProperties))
            {
                vrcPresenter.ShowAdministration();
                if (vrcPresenter.SetBaseData(CommonProperties))
                {
                    Close();
                    return;
                }
            }

            // The && short-circuits: with a current license no verification is done. Otherwise any
            // result other than LicenseOK returns early, leaving no menu and a null PanelManager.
            if (CommonProperties.CurrentLicense == null &&
                new Cl_License(CommonProperties, vrcLicenses).Verification() != E_LicenseVerification.LicenseOK) return;

            CreateMenu();
            vrcPresenter.ProgramLoaded();
        }

        /// <summary>
        /// Wybór bazy danych (uruchamia skrypty licencji i zapisuje konfigurację).
        /// </summary>
        public virtual void ShowAdministration()
        {
            // Passes the presenter's AfterSqlFileExecution as the callback and the licenses read
            // at startup.
            new Cl_DatabaseSelection().SelectDatabase(true, false, vrcLicenses, CommonProperties,
                vrcPresenter.AfterSqlFileExecution, true, String.Empty);
        }

        /// <summary>
        /// Buduje menu z modułów programu i otwiera moduł domyślny.
        /// </summary>
        protected virtual void CreateMenu()
        {
            // The menu is built with the EditableMenu flag and the current user's id.
            MenuManager = new Cl_MenuManager(CommonProperties, EditableMenu, Cl_ProgramProperties.vrsUserId);
            MenuManager.CreateMenu(navMain, navExpanded, barMainMenu);
            // Created after the menu is built, so it receives MenuManager.Groups.
            PanelManager = new Cl_PanelManager(this, MenuManager.Groups);

            // Takes the first module flagged Default among both module kinds. If there is none, no
            // panel is opened.
            I_Module vrlDefault = MenuManager.GetModules(E_GetModuleType.Both).FirstOrDefault(m => m.Default);
            if (vrlDefault != null) PanelManager.ShowControl(vrlDefault);
        }

        private void RefreshHistoryButtons()
        {
            // Before PanelManager exists the position is Unknown, which disables both items.
            E_PositionInHistory vrlPosition = PanelManager != null ? PanelManager.GetPositionInHistory() : E_PositionInHistory.Unknown;
            // Example: Middle enables both items, Last enables only Back, First enables only Next,
            // and SinglePosition or Unknown disables both.
            mciPrevious.Enabled = vrlPosition == E_PositionInHistory.Middle || vrlPosition == E_PositionInHistory.Last;
            mciNext.Enabled = vrlPosition == E_PositionInHistory.First || vrlPosition == E_PositionInHistory.Middle;
        }

        private void mciPrevious_ItemClick(object sender, ItemClickEventArgs e)
        {
            // PanelManager is set only after a successful startup; the items start disabled and
            // are enabled only by RefreshHistoryButtons.
            PanelManager.ShowPrevious();
        }

        private void mciNext_ItemClick(object sender, ItemClickEventArgs e)
        {
            PanelManager.ShowNext();
        }

        private void pnlMain_ControlAdded(object sender, ControlEventArgs e)
        {
            // Showing a panel adds it to pnlMain, so this keeps the history items in step with
            // navigation.
            RefreshHistoryButtons();
        }

        protected override void Dispose(bool disposing)
        {
            // Disposing components also disposes barManager, which was created with that
            // container.
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        #endregion

        #region Designer

        /// <summary>
        /// Designer layout. pnlMain is added before the two left-docked nav bars, so under WinForms
        /// docking order it fills only the space they leave. barToolsBottom serves as the status
        /// bar, and both history items start disabled.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.barManager = new BarManager(this.components);
            this.barMainMenu = new Bar();
            this.barToolsTop = new Bar();
            this.barToolsBottom = new Bar();
            this.mciPrevious = new BarButtonItem(this.barManager, "Wstecz");
            this.mciNext = new BarButtonItem(this.barManager, "Dalej");
            this.pnlMain = new PanelControl();
            this.navExpanded = new NavBarControl();
            this.navMain = new NavBarControl();
            this.SuspendLayout();
            // barManager
            this.barManager.Bars.AddRange(new Bar[] { this.barMainMenu, this.barToolsTop, this.barToolsBottom });
            this.barManager.Form = this;
            this.barManager.StatusBar = this.barToolsBottom;
            // barMainMenu
            this.barMainMenu.BarName = "MainMenu";
            this.barMainMenu.DockStyle = BarDockStyle.Top;
            this.barMainMenu.Text = "Menu";
            this.barMainMenu.ItemLinks.Add(this.mciPrevious);
            this.barMainMenu.ItemLinks.Add(this.mciNext);
            // barToolsTop
            this.barToolsTop.BarName = "ToolsTop";
            this.barToolsTop.DockStyle = BarDockStyle.Top;
            this.barToolsTop.Text = "Tools";
            // barToolsBottom
            this.barToolsBottom.BarName = "ToolsBottom";
            this.barToolsBottom.DockStyle = BarDockStyle.Bottom;
            this.barToolsBottom.Text = "Status bar";
            // mciPrevious, mciNext
            this.mciPrevious.Enabled = false;
            this.mciPrevious.ItemClick += new ItemClickEventHandler(this.mciPrevious_ItemClick);
            this.mciNext.Enabled = false;
            this.mciNext.ItemClick += new ItemClickEventHandler(this.mciNext_ItemClick);
            // pnlMain
            this.pnlMain.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlMain.Dock = DockStyle.Fill;
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.ControlAdded += new ControlEventHandler(this.pnlMain_ControlAdded);
            // navExpanded
            this.navExpanded.Dock = DockStyle.Left;
            this.navExpanded.Name = "navExpanded";
            this.navExpanded.Visible = false;
            this.navExpanded.Width = 160;
            // navMain
            this.navMain.Dock = DockStyle.Left;
            this.navMain.Name = "navMain";
            this.navMain.Width = 160;
            // Frm_MainBaseForm
            this.ClientSize = new System.Drawing.Size(1000, 650);
            this.Controls.Add(this.pnlMain);
            this.Controls.Add(this.navExpanded);
            this.Controls.Add(this.navMain);
            this.Name = "Frm_MainBaseForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
        }

        #endregion
    }
}
