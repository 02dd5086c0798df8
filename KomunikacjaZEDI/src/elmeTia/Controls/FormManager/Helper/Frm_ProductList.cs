/*
 * Dialog for picking one product. On load it fills the grid with what ClM_Product.GetProduct
 * returns for a newly built Cl_ProductFiltr. The Choose button closes the modal dialog with OK
 * only when a product row is focused.
 */
using System;
using System.Windows.Forms;
using elmeTia.Product.Business;
using elmeTia.Product.Entity;
using elmeTia.Product.Utilities;

namespace elmeTia.Controls.FormManager.Helper
{
    /// <summary>
    /// Wybór towaru: OK - wybrany towar (SelectedObject), Yes - nowy towar, Cancel - rezygnacja
    /// </summary>
    public partial class Frm_ProductList : DevExpress.XtraEditors.XtraForm
    {
        #region Constructors

        public Frm_ProductList()
        {
            InitializeComponent();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Towar wybrany na liście
        /// </summary>
        public ClE_Product SelectedObject
        {
            // The as cast gives null when the focused row object is not a ClE_Product, so callers
            // must check the result for null.
            get { return grvProducts.GetRow(grvProducts.FocusedRowHandle) as ClE_Product; }
        }

        #endregion

        #region Events

        private void Frm_ProductList_Load(object sender, EventArgs e)
        {
            grcProducts.DataSource = new ClM_Product().GetProduct(new Cl_ProductFiltr());
        }

        private void btnChoose_Click(object sender, EventArgs e)
        {
            // If no product is focused the click does nothing and the dialog stays open.
            if (SelectedObject != null) DialogResult = DialogResult.OK;
        }

        #endregion
    }
}
