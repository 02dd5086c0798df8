/*
 * Hosts the database connection control in a fixed-size dialog and passes its outcome back to the
 * caller. The constructor builds the controls, then gives the embedded control the shared
 * settings, the license types and the SQL-execution event. Every close, from the Close button or
 * the window frame, goes through a confirmation handler that the control can skip by setting its
 * restart flag. Result and SelectedLicense both read straight from the control.
 */
using System;
using DevExpress.XtraEditors;
using DevExpress.Utils;
using elmeTia.Controls.SelectDatabase.Utilities;
using System.Collections.Generic;
using elmeTia.Controls.Utilities;
using elmeTia.Utilities.Utilities;
using elmeTia.Utilities;
using System.Windows.Forms;

namespace elmeTia.Controls.SelectDatabase.View
{
    class Frm_Connect : XtraForm
    {
        private System.ComponentModel.IContainer components;
        private SimpleButton btnClose;
        private ImageCollection frmImages;
        private PanelControl frmConnectPanel;
        private UC_Connect vruConnect;

        /// <summary>
        /// Inicjalizuje i ustawia właściwości
        /// </summary>
        public Frm_Connect(I_Common vrpCommon, IEnumerable<I_LicenseDetails> vrpLicenseTypes,
            SqlFilesExecutionCustomEvent vrpCustomActionEvent, String vrpScriptsPath)
        {
            // Must run first, because the connect control used below is only created here.
            InitializeComponent();

            // The icon comes from a static shared with the rest of database selection, not from
            // this form's resources.
            this.Icon = Cl_DatabaseSelection.ProgramIcon;

            // Overrides the designer's default caption, so the program's name is shown instead.
            this.Text = vrpCommon.ProgramName;

            // Przypisanie wszystkich wymaganych właściwości do kontrolki podmiotów
            vruConnect.CommonProperties = vrpCommon;
            vruConnect.SqlFileExecutionCustomEvent = vrpCustomActionEvent;
            vruConnect.LicenseTypes = vrpLicenseTypes;
        }


        private void btnClose_Click(object sender, EventArgs e)
        {
            // Close raises FormClosing, so this button is also subject to the confirmation
            // question.
            Close();
        }

        /// <summary>
        /// Zapytanie zamknięcia okna
        /// </summary>
        private void Frm_Connect_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing asks for confirmation unless the control has requested a restart. A user's
            // "no" cancels the close, which covers both the Close button and the window's X.
            if (!vruConnect.Restart && !Cl_Message.Messages.Question(
                Cl_SelectDatabaseUtilities.vrsCloseWindowQuestion))
            {
                // Setting Cancel keeps the form open and its state unchanged.
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Informacje nt. identyfikatora i nazwy bazy danych wybranej przez użytkownika
        /// </summary>
        public E_ConnectResult Result
        {
            // Reads straight from the control, so this still answers after the dialog has closed,
            // as long as the form is not disposed.
            get
            {
                return vruConnect.Result;
            }
        }

        /// <summary>
        /// Zwraca informacje nt. wybranej licencji. Wykorzystywana w założonej chronologii 
        /// wykonywania procedur.
        /// </summary>
        public I_LicenseDetails SelectedLicense
        {
            get
            {
                // Like Result, this passes through to the control.
                return vruConnect.SelectedLicense;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The container owns frmImages, so disposing it releases the image collection.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Restart is set to false here, so closing asks for confirmation until the control sets
        /// it.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Frm_Connect));
            this.frmImages = new ImageCollection(this.components);
            this.btnClose = new SimpleButton();
            this.frmConnectPanel = new PanelControl();
            this.vruConnect = new UC_Connect();
            ((System.ComponentModel.ISupportInitialize)(this.frmImages)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.frmConnectPanel)).BeginInit();
            this.frmConnectPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // frmImages
            // 
            this.frmImages.ImageSize = new System.Drawing.Size(24, 24);
            this.frmImages.ImageStream = ((ImageCollectionStreamer)(resources.GetObject("frmImages.ImageStream")));
            this.frmImages.Images.SetKeyName(0, "realvista_development_database_24.png");
            this.frmImages.Images.SetKeyName(1, "vista_projectmanagment_contract_24.png");
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnClose.Location = new System.Drawing.Point(119, 160);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 5;
            this.btnClose.Text = "Zamknij";
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            // 
            // frmConnectPanel
            // 
            this.frmConnectPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.frmConnectPanel.Controls.Add(this.vruConnect);
            this.frmConnectPanel.Location = new System.Drawing.Point(4, 4);
            this.frmConnectPanel.Margin = new Padding(0, 0, 0, 7);
            this.frmConnectPanel.Name = "frmConnectPanel";
            this.frmConnectPanel.Size = new System.Drawing.Size(193, 146);
            this.frmConnectPanel.TabIndex = 6;
            // 
            // vruConnect
            // 
            this.vruConnect.Dock = DockStyle.Fill;
            this.vruConnect.Location = new System.Drawing.Point(0, 0);
            this.vruConnect.Name = "vruConnect";
            this.vruConnect.Restart = false;
            this.vruConnect.Size = new System.Drawing.Size(193, 146);
            this.vruConnect.TabIndex = 0;
            // 
            // Frm_Connect
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(201, 190);
            this.Controls.Add(this.frmConnectPanel);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Frm_Connect";
            this.Padding = new Padding(4);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Ustawienia";
            this.FormClosing += new FormClosingEventHandler(this.Frm_Connect_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.frmImages)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.frmConnectPanel)).EndInit();
            this.frmConnectPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }

}
