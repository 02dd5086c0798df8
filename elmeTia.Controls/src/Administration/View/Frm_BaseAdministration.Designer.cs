namespace elmeTia.Controls.Administration.View
{
    partial class Frm_BaseAdministration
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Kod generowany przez Projektanta składników

        /// <summary> 
        /// Wymagana metoda obsługi projektanta — nie należy modyfikować 
        /// jej zawartości w edytorze kodu.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabSettings = new DevExpress.XtraTab.XtraTabControl();
            this.tabAdministration = new DevExpress.XtraTab.XtraTabPage();
            this.vruConnect = new elmeTia.Controls.SelectDatabase.View.UC_Connect();
            this.tabAdministrationNav = new DevExpress.XtraTab.XtraTabPage();
            this.vruConnectNavireo = new elmeTia.Controls.SelectDatabase.View.UC_ConnectNavireo();
            ((System.ComponentModel.ISupportInitialize)(this.tabSettings)).BeginInit();
            this.tabSettings.SuspendLayout();
            this.tabAdministration.SuspendLayout();
            this.tabAdministrationNav.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(91, 196);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(172, 196);
            // 
            // tabSettings
            // 
            this.tabSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabSettings.Location = new System.Drawing.Point(4, 4);
            this.tabSettings.Margin = new System.Windows.Forms.Padding(0);
            this.tabSettings.Name = "tabSettings";
            this.tabSettings.SelectedTabPage = this.tabAdministration;
            this.tabSettings.Size = new System.Drawing.Size(253, 189);
            this.tabSettings.TabIndex = 2;
            this.tabSettings.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabAdministration,
            this.tabAdministrationNav});
            // 
            // tabAdministration
            // 
            this.tabAdministration.Controls.Add(this.vruConnect);
            this.tabAdministration.Name = "tabAdministration";
            this.tabAdministration.Padding = new System.Windows.Forms.Padding(4);
            this.tabAdministration.Size = new System.Drawing.Size(247, 161);
            this.tabAdministration.Text = "Administracja";
            // 
            // vruConnect
            // 
            this.vruConnect.CommonProperties = null;
            this.vruConnect.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vruConnect.Location = new System.Drawing.Point(4, 4);
            this.vruConnect.Name = "vruConnect";
            this.vruConnect.Restart = false;
            this.vruConnect.Size = new System.Drawing.Size(239, 153);
            this.vruConnect.TabIndex = 0;
            // 
            // tabAdministrationNav
            // 
            this.tabAdministrationNav.Controls.Add(this.vruConnectNavireo);
            this.tabAdministrationNav.Name = "tabAdministrationNav";
            this.tabAdministrationNav.Padding = new System.Windows.Forms.Padding(4);
            this.tabAdministrationNav.Size = new System.Drawing.Size(247, 161);
            this.tabAdministrationNav.Text = "Administracja";
            // 
            // vruConnectNavireo
            // 
            this.vruConnectNavireo.CommonProperties = null;
            this.vruConnectNavireo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vruConnectNavireo.Location = new System.Drawing.Point(4, 4);
            this.vruConnectNavireo.Name = "vruConnectNavireo";
            this.vruConnectNavireo.Restart = false;
            this.vruConnectNavireo.Size = new System.Drawing.Size(239, 153);
            this.vruConnectNavireo.TabIndex = 0;
            // 
            // Frm_BaseAdministration
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(259, 227);
            this.Controls.Add(this.tabSettings);
            this.MinimumSize = new System.Drawing.Size(275, 247);
            this.Name = "Frm_BaseAdministration";
            this.Padding = new System.Windows.Forms.Padding(4);
            this.Text = "Ustawienia programu";
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.btnSave, 0);
            this.Controls.SetChildIndex(this.tabSettings, 0);
            ((System.ComponentModel.ISupportInitialize)(this.tabSettings)).EndInit();
            this.tabSettings.ResumeLayout(false);
            this.tabAdministration.ResumeLayout(false);
            this.tabAdministrationNav.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        protected DevExpress.XtraTab.XtraTabControl tabSettings;
        protected DevExpress.XtraTab.XtraTabPage tabAdministration;
        private SelectDatabase.View.UC_Connect vruConnect;
        private DevExpress.XtraTab.XtraTabPage tabAdministrationNav;
        private SelectDatabase.View.UC_ConnectNavireo vruConnectNavireo;
    }
}
