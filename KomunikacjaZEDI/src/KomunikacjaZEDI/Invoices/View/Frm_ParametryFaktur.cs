/*
 * Dialog that collects invoice options: a warehouse, an optional payment form and printing flags.
 * The constructor points both table adapters at the shared connection string, Load fills the
 * warehouse and payment-form lists, and OK checks the choices and stores them in fields. Callers
 * read the results through read-only properties after the dialog returns OK; before that the
 * integer properties still hold 0.
 */
using System;
using System.Windows.Forms;
using KomunikacjaZEDICommon;

namespace KomunikacjaZEDI.Invoices.View
{
    public partial class Frm_ParametryFaktur : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Holds the chosen fp_Id, or -1 together with vrcTypPlatnosci when no other payment form
        /// is chosen.
        /// </summary>
        private int vrcFormaPlatnosci = 0;
        private int vrcTypPlatnosci = 0;
        private int vrcWarehouse = 0;

        public Frm_ParametryFaktur()
        {
            InitializeComponent();
            // Both connection strings must be set here, before Load runs the fills that use these
            // adapters.
            this.sl_FormaPlatnosciTableAdapter.Connection.ConnectionString = elmeTia.Utilities.Cl_Connection.ConnectionString;
            this.sl_MagazynTableAdapter.Connection.ConnectionString = elmeTia.Utilities.Cl_Connection.ConnectionString;
            // When this parameter is true, the checkbox stays unchecked and disabled, so OK always
            // yields -1 for both payment values.
            if (Convert.ToBoolean(Cl_Common.Parameter[Cl_ParameterName.cnsDefultPaymentType]))
            {
                this.frbitInnaFormaPlatnosci.Enabled = false;
                this.frintTypPlatnosci.Enabled = false;
            }
        }

        private void Form2_Load(object sender, EventArgs e)
        {
            this.sl_FormaPlatnosciTableAdapter.Fill(this.dS_Subiekt.sl_FormaPlatnosci);
            this.sl_MagazynTableAdapter.Fill(this.dS_Administracja.sl_Magazyn);
        }

        /// <summary>
        /// Each failed check shows a warning and returns without setting DialogResult, so the
        /// dialog stays open for correction.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            if (frintWarehouse.EditValue == null)
            {
                Cl_Common.Messages.Warning("Wybierz magazyn");
                return;
            }

            this.vrcWarehouse = Convert.ToInt32(frintWarehouse.EditValue);

            // Example: with the box unchecked, FormaPlatnosci and TypPlatnosci both become -1,
            // whatever the lookup shows.
            if (this.frbitInnaFormaPlatnosci.Checked == false)
            {
                this.vrcFormaPlatnosci = -1;
                this.vrcTypPlatnosci = -1;
            }
            else
            {
                if (this.frintTypPlatnosci.EditValue == null)
                {
                    Cl_Common.Messages.Warning("Wybierz formę płatności");
                    return;
                }

                this.vrcFormaPlatnosci = (Int32)this.frintTypPlatnosci.EditValue;
                // Reads fp_Typ from the binding source's row whose fp_Id was just taken from the
                // lookup; the lookup does not move the binding source's current row.
                this.vrcTypPlatnosci = Convert.ToInt32(((System.Data.DataRowView)this.slFormaPlatnosciBindingSource[this.slFormaPlatnosciBindingSource.Find("fp_Id", this.vrcFormaPlatnosci)]).Row["fp_Typ"]);
            }

            // Setting DialogResult on a form shown modally closes it with OK.
            this.DialogResult = DialogResult.OK;

        }

        /// <summary>
        /// Disabling does not clear the print-window checkbox, so ParametryDrukowania can be true
        /// while Drukuj is false.
        /// </summary>
        private void frbitDrukujFaktury_CheckedChanged(object sender, EventArgs e)
        {
            if (this.frbitDrukujFaktury.Checked == true)
                this.frbitPokazOknoSubiekta.Enabled = true;
            else
                this.frbitPokazOknoSubiekta.Enabled = false;
        }

        /// <summary>
        /// Disabling keeps the lookup's EditValue, but btnOK_Click ignores it while the box is
        /// unchecked.
        /// </summary>
        private void frbitInnaFormaPlatnosci_CheckedChanged(object sender, EventArgs e)
        {
            if (this.frbitInnaFormaPlatnosci.Checked == true)
                this.frintTypPlatnosci.Enabled = true;
            else
                this.frintTypPlatnosci.Enabled = false;
        }

        public int FormaPlatnosci
        {
            get { return this.vrcFormaPlatnosci; }
        }

        public int TypPlatnosci
        {
            get { return this.vrcTypPlatnosci; }
        }

        public bool Drukuj
        {
            get { return this.frbitDrukujFaktury.Checked; }
        }

        /// <summary>
        /// The designer creates this checkbox checked and disabled, and this class never enables
        /// it.
        /// </summary>
        public bool VerifyDate
        {
            get { return this.frbitVerifyDate.Checked; }
        }

        public bool ParametryDrukowania
        {
            get { return this.frbitPokazOknoSubiekta.Checked; }
        }

        /// <summary>
        /// Backed by a checkbox that the designer hides.
        /// </summary>
        public bool WywolajSkutek
        {
            get { return this.frbitWywolajSkutekMag.Checked; }
        }

        public int Warehouse
        {
            get { return this.vrcWarehouse; }
        }

        /// <summary>
        /// Both adapters have ClearBeforeFill set, so each fill replaces the table's rows instead
        /// of appending to them.
        /// </summary>
        private void Frm_ParametryFaktur_Load(object sender, EventArgs e)
        {
            this.sl_MagazynTableAdapter.Fill(this.dS_Administracja.sl_Magazyn);
            this.sl_FormaPlatnosciTableAdapter.Fill(this.dS_Subiekt.sl_FormaPlatnosci);
        }
    }
}
