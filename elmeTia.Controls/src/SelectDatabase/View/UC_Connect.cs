/*
 * A user control with two buttons: one runs a database selection through Cl_DatabaseSelection, the
 * other switches the license file through Cl_License. Both actions need the host to assign
 * CommonProperties first, otherwise they throw before any dialog opens. They share three pieces of
 * state that report the outcome to the host: vrcRestart (exposed as Restart), Result and
 * SelectedLicense. Only the database path calls RestartProgram itself.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using elmeTia.Controls.SelectDatabase.Utilities;
using elmeTia.Utilities;
using elmeTia.Utilities.License;
using elmeTia.Utilities.Utilities;

namespace elmeTia.Controls.SelectDatabase.View
{
    /// <summary>
    /// Kontrolka zawierajaca funkcje podlaczania bazy danych i wczytania licencji.
    /// </summary>

    public class UC_Connect : DevExpress.XtraEditors.XtraUserControl
    {

        /// <summary>
        /// Backs Restart. Both actions set it to true before opening their dialogs, so it stays
        /// true even if the user cancels.
        /// </summary>
        private bool vrcRestart;

        /// <summary>
        /// Owns frmImages, which is created with this container, so Dispose releases it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Image 0 belongs to the database button and image 1 to the license button, through their
        /// ImageIndex values.
        /// </summary>
        private DevExpress.Utils.ImageCollection frmImages;
        protected DevExpress.XtraEditors.GroupControl groupControl1;
        protected DevExpress.XtraEditors.SimpleButton btnChangeDatabase;
        protected DevExpress.XtraEditors.GroupControl groupControl2;
        protected DevExpress.XtraEditors.SimpleButton btnLoadLicense;

        /// <summary>
        /// Konstruktor klasy.
        /// </summary>

        public UC_Connect()
        {

            InitializeComponent();

            // Becomes true only when an action passes its CommonProperties check or when the host
            // sets Restart.
            vrcRestart = false;
            // Stays None until an action succeeds. A cancelled action leaves the previous value in
            // place.
            Result = E_ConnectResult.None;
            // Defaults to empty rather than null. It is passed unchanged to SelectDatabase.
            ScriptsFolder = String.Empty;

        }

        #region Metody prywatne

        /// <summary>
        /// Metoda otwierajaca formularz zmiany bazy danych.
        /// </summary>

        private void ChangeDatabase()
        {

            // The constructor does not set CommonProperties, so the host must assign it before
            // either button is used.
            if (CommonProperties == null)
            {

                // Neither click handler catches this, so the exception propagates out of the
                // button's Click event.
                throw new Exception("Należy ustawić właściwosć CommonProperties.");

            }

            // Set after the null check, so a missing CommonProperties leaves Restart unchanged.
            vrcRestart = true;

            // A new instance is created on each click, so nothing from an earlier selection
            // carries over.
            Cl_DatabaseSelection vrlDatabaseSelection = new Cl_DatabaseSelection();

            // SelectedLicense and Result change only when a database was actually selected.
            if (vrlDatabaseSelection.SelectDatabase(true, true, LicenseTypes,
                                                                    CommonProperties, SqlFileExecutionCustomEvent, true, ScriptsFolder))
            {

                SelectedLicense = vrlDatabaseSelection.SelectedLicense;
                Result = E_ConnectResult.DatabaseSelected;

                //zrestartowanie programu
                Cl_ApplicationMethods vrlAppMethod = new Cl_ApplicationMethods();
                // Result and SelectedLicense are assigned first, so they are already set when the
                // restart call is made.
                vrlAppMethod.RestartProgram();

            }

        }

        /// <summary>
        /// Metoda ladujaca licencje.
        /// </summary>

        private void LoadLicenseFile()
        {

            if (CommonProperties == null)
            {

                throw new Exception("Należy ustawić właściwosć CommonProperties.");

            }

            vrcRestart = true;

            // LicenseTypes is passed on as the host set it and is not checked here.
            var vrlLicense = new Cl_License(CommonProperties, LicenseTypes);

            // Only an explicit file choice changes Result. Unlike ChangeDatabase, this path does
            // not restart the program itself.
            if (vrlLicense.SwitchLicenseFile(true, true) == E_LicenseVerification.LicenseOK)
            {

                // SelectedLicense is not touched on this path, so it keeps the value from an
                // earlier database selection or from the host.
                Result = E_ConnectResult.LicenseSelected;

            }

        }

        #endregion

        #region Eventy

        /// <summary>
        /// Wired to the button's Click event in InitializeComponent, as is the license handler
        /// below.
        /// </summary>
        private void btnChangeDatabase_Click(object sender, EventArgs e)
        {

            ChangeDatabase();

        }

        private void btnLoadLicense_Click(object sender, EventArgs e)
        {

            LoadLicenseFile();

        }

        #endregion

        #region Właściwości

        /// <summary>
        /// Właściwość ustawiajaca zestaw podstawowych informacji o programie.
        /// </summary>
        /// 
        [Browsable(false)]
        public I_Common CommonProperties
        {
            get;
            set;
        }

        /// <summary>
        /// Wlasciowosc ustawiajca dostepne licencje programu.
        /// </summary>

        public IEnumerable<I_LicenseDetails> LicenseTypes
        {
            get;
            set;
        }

        /// <summary>
        /// Właściwość odpowiedzialna za zrestartowanie programu.
        /// </summary>

        public bool Restart
        {

            get
            {

                // Reads the same field the actions set, so the host sees true after either button
                // is used.
                return vrcRestart;

            }

            set
            {

                // Lets the host reset the flag, and the next click sets it back to true.
                vrcRestart = value;

            }

        }

        /// <summary>
        /// Rezultat wykonania kontrolki.
        /// </summary>

        public E_ConnectResult Result
        {
            get;
            // The private setter means only the two action methods can change the outcome after
            // construction.
            private set;
        }

        /// <summary>
        /// Event wywoływany po wykonianiu skryptu SQL.
        /// </summary>

        public SqlFilesExecutionCustomEvent SqlFileExecutionCustomEvent
        {
            get;
            set;
        }

        /// <summary>
        /// Ścieżka do folderu ze skryptami baz danych.
        /// </summary>

        public string ScriptsFolder
        {
            get;
            set;
        }

        /// <summary>
        /// Wybrana licencja.
        /// </summary>

        public I_LicenseDetails SelectedLicense
        {
            get;
            // The host can preset this value, but a successful database selection overwrites it.
            set;
        }

        #endregion

        #region Designer

        protected override void Dispose(bool disposing)
        {

            // frmImages is freed here, through the container, before the base control disposes its
            // children.
            if (disposing && (components != null))
            {

                components.Dispose();

            }

            base.Dispose(disposing);

        }

        /// <summary>
        /// Stacks two 70-pixel groups in a 347×153 control: the database group at the top and the
        /// license group at y = 76. The groups stretch left and right, while the buttons, anchored
        /// only to the top, stay centred as the groups widen.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UC_Connect));
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.btnChangeDatabase = new DevExpress.XtraEditors.SimpleButton();
            this.frmImages = new DevExpress.Utils.ImageCollection(this.components);
            this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
            this.btnLoadLicense = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.frmImages)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
            this.groupControl2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupControl1
            // 
            this.groupControl1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.groupControl1.Controls.Add(this.btnChangeDatabase);
            this.groupControl1.Location = new System.Drawing.Point(0, 0);
            this.groupControl1.Margin = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(347, 70);
            this.groupControl1.TabIndex = 0;
            this.groupControl1.Text = "Baza danych";
            // 
            // btnChangeDatabase
            // 
            this.btnChangeDatabase.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnChangeDatabase.Appearance.Options.UseTextOptions = true;
            this.btnChangeDatabase.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.btnChangeDatabase.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.btnChangeDatabase.ImageIndex = 0;
            this.btnChangeDatabase.ImageList = this.frmImages;
            this.btnChangeDatabase.Location = new System.Drawing.Point(98, 30);
            this.btnChangeDatabase.Name = "btnChangeDatabase";
            this.btnChangeDatabase.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnChangeDatabase.Size = new System.Drawing.Size(150, 30);
            this.btnChangeDatabase.TabIndex = 1;
            this.btnChangeDatabase.Text = "Wybierz bazę danych";
            this.btnChangeDatabase.Click += new System.EventHandler(this.btnChangeDatabase_Click);
            // 
            // frmImages
            // 
            this.frmImages.ImageSize = new System.Drawing.Size(24, 24);
            this.frmImages.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("frmImages.ImageStream")));
            this.frmImages.Images.SetKeyName(0, "realvista_development_database_24.png");
            this.frmImages.Images.SetKeyName(1, "vista_projectmanagment_contract_24.png");
            // 
            // groupControl2
            // 
            this.groupControl2.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.groupControl2.Controls.Add(this.btnLoadLicense);
            this.groupControl2.Location = new System.Drawing.Point(0, 76);
            this.groupControl2.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.groupControl2.Name = "groupControl2";
            this.groupControl2.Size = new System.Drawing.Size(347, 70);
            this.groupControl2.TabIndex = 1;
            this.groupControl2.Text = "Licencja";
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
            this.btnLoadLicense.Text = "Wczytaj plik licencji";
            this.btnLoadLicense.Click += new System.EventHandler(this.btnLoadLicense_Click);
            // 
            // UC_Connect
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupControl2);
            this.Controls.Add(this.groupControl1);
            this.Name = "UC_Connect";
            this.Size = new System.Drawing.Size(347, 153);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.frmImages)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
            this.groupControl2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
