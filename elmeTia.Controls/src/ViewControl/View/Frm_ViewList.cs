/*
 * Dialog around UC_ViewList for managing saved views. The list handles add, edit and delete, while
 * this form adds duplicate, set-as-current and close buttons. The grid container passed in goes to
 * the list, and the set button uses it to switch and refresh views. Read-only mode hides the
 * editing buttons but leaves set and close.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using elmeTia.Controls.ViewControl.Entity;
using elmeTia.Controls.ViewControl.Utilities;

namespace elmeTia.Controls.ViewControl.View
{
    /// <summary>
    /// Okno listy widoków grida: dodaj, edytuj, duplikuj, usuń, ustaw jako bieżący.
    /// </summary>
    public class Frm_ViewList : XtraForm, I_AllowChangeProperties
    {
        private UC_ViewList ucViewList;
        private SimpleButton btnDuplicate;
        private SimpleButton btnSet;
        private SimpleButton btnClose;

        public Frm_ViewList(bool vrpReadOnly, Cl_GridContainer vrpGridContainer)
        {
            InitializeComponent();
            ucViewList.GridContainer = vrpGridContainer;
            // One flag controls all three list buttons; the duplicate button is hidden separately.
            ucViewList.ButtonAddVisibility = ucViewList.ButtonEditVisibility = ucViewList.ButtonDeleteVisibility = !vrpReadOnly;
            btnDuplicate.Visible = !vrpReadOnly;
        }

        public IEnumerable<ClE_View> DataSource
        {
            // The sequence is copied into a list once, so later changes to the source are not
            // seen; the value must not be null.
            set { ucViewList.DataSource = value.ToList(); }
        }

        private void btnDuplicate_Click(object sender, EventArgs e)
        {
            // Duplicate is requested only when a row is selected.
            if (ucViewList.GetCurrentObject() != null) ucViewList.Presenter.Duplicate();
        }

        /// <summary>
        /// Ustawia wskazany widok jako bieżący widok grida.
        /// </summary>
        private void btnSet_Click(object sender, EventArgs e)
        {
            ClE_View vrlView = ucViewList.GetCurrentObject() as ClE_View;
            if (vrlView == null) return;
            // The selection changes first, so the refresh runs with the new current view.
            ucViewList.GridContainer.ChangeSelected(vrlView);
            ucViewList.GridContainer.RefreshViews();
        }

        public bool AllowChangeShowColumnMenu { get; set; }
        public bool AllowChangeShowGroupPanel { get; set; }
        public bool AllowChangeShowGroupedColumns { get; set; }
        public bool AllowChangeAutoExpandAllRows { get; set; }
        public bool AllowChangeAllowColumnMoving { get; set; }
        public bool AllowChangeShowAutoFilterRow { get; set; }
        public bool AllowChangeAllowSort { get; set; }
        public bool AllowChangeShowFooter { get; set; }
        public bool AllowChangeFooterMenu { get; set; }
        public bool AllowChangeCheckColumnsAutoWidth { get; set; }

        #region Designer

        /// <summary>
        /// Escape closes the form, because btnClose is the CancelButton and returns
        /// DialogResult.Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            this.ucViewList = new UC_ViewList();
            this.btnDuplicate = new SimpleButton();
            this.btnSet = new SimpleButton();
            this.btnClose = new SimpleButton();
            this.SuspendLayout();
            this.ucViewList.Location = new System.Drawing.Point(4, 4);
            this.ucViewList.Size = new System.Drawing.Size(452, 300);
            this.ucViewList.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.ucViewList.Name = "ucViewList";
            this.btnDuplicate.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnDuplicate.Location = new System.Drawing.Point(4, 312);
            this.btnDuplicate.Size = new System.Drawing.Size(75, 23);
            this.btnDuplicate.Name = "btnDuplicate";
            this.btnDuplicate.Text = "Duplikuj";
            this.btnDuplicate.Click += new EventHandler(this.btnDuplicate_Click);
            this.btnSet.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnSet.Location = new System.Drawing.Point(85, 312);
            this.btnSet.Size = new System.Drawing.Size(75, 23);
            this.btnSet.Name = "btnSet";
            this.btnSet.Text = "Ustaw";
            this.btnSet.Click += new EventHandler(this.btnSet_Click);
            this.btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(381, 312);
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.Name = "btnClose";
            this.btnClose.Text = "Zamknij";
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(460, 340);
            this.Controls.AddRange(new Control[] { this.ucViewList, this.btnDuplicate, this.btnSet, this.btnClose });
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Widoki";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
