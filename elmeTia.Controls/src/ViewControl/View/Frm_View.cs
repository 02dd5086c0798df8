/*
 * Base view editor form: it shows a view's name, description and public flag next to a preview
 * grid that a subclass supplies. Subclasses pass the preview to the constructor, then create the
 * presenter and load the grid into it. OnLoad later reads the option values through
 * GetOptionValues and builds ten checkboxes, each wired to a presenter action. OnSaving copies the
 * edited fields back into the entity.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using elmeTia.Controls.BaseForms.View;
using elmeTia.Controls.ViewControl.Entity;
using elmeTia.Controls.ViewControl.Interface;
using elmeTia.Controls.ViewControl.Presenter;
using elmeTia.Controls.ViewControl.Utilities;
using elmeTia.Utilities;

namespace elmeTia.Controls.ViewControl.View
{
    /// <summary>
    /// Kreator widoku: nazwa, opis, widok publiczny, opcje widoku i podgląd grida.
    /// </summary>
    public abstract class Frm_View : Frm_BaseForm, I_View, I_AllowChangeProperties
    {
        #region Fields

        /// <summary>
        /// OnSaving writes the control values back into this same instance, so whoever passed it in
        /// sees the changes.
        /// </summary>
        protected readonly ClE_View vrcEntity;
        /// <summary>
        /// Preview control from the subclass; InitializeComponent lays it out and adds it to the
        /// form.
        /// </summary>
        private readonly Control vrcPreview;
        private TextEdit txtName;
        private TextEdit txtDescription;
        private CheckEdit chkPublic;
        private SimpleButton btnRestoreDefault;
        private FlowLayoutPanel pnlOptions;

        #endregion

        #region Constructors

        protected Frm_View(ClE_View vrpView, Control vrpPreview, bool vrpCanEditRange)
        {
            vrcEntity = vrpView;
            // Must be assigned before InitializeComponent, which positions and adds the preview
            // control.
            vrcPreview = vrpPreview;
            InitializeComponent();
            txtName.Text = vrpView.Name;
            txtDescription.Text = vrpView.Description;
            chkPublic.Checked = vrpView.TypeEnum == E_ViewType.Public;
            // Without the right to edit the range, the checkbox still shows whether the view is
            // public, but the user cannot change it.
            chkPublic.Enabled = vrpCanEditRange;
        }

        #endregion

        #region Methods

        /// <summary>
        /// The subclass constructor sets the presenter only after this base constructor finishes;
        /// the cast yields null if it is not a ClP_View.
        /// </summary>
        protected new ClP_View Presenter
        {
            get { return vrcPresenter as ClP_View; }
        }

        /// <summary>
        /// Bieżące wartości opcji podglądu, w kolejności opcji kreatora.
        /// </summary>
        protected abstract bool[] GetOptionValues();

        protected override void OnLoad(EventArgs e)
        {
            // The array is read at indices 0 to 9 in the order of the AddOption calls below, so it
            // needs at least ten entries; for example, index 4 drives column moving.
            bool[] vrlValues = GetOptionValues();
            AddOption("Pokaż menu kolumn", AllowChangeShowColumnMenu, vrlValues[0], Presenter.ShowColumnMenu);
            AddOption("Pokaż panel grupowania", AllowChangeShowGroupPanel, vrlValues[1], Presenter.ShowGroupPanel);
            AddOption("Pokazuj zgrupowane kolumny", AllowChangeShowGroupedColumns, vrlValues[2], Presenter.ShowGroupedColumns);
            AddOption("Rozwijaj wszystkie wiersze", AllowChangeAutoExpandAllRows, vrlValues[3], Presenter.AutoExpandAllRows);
            AddOption("Zmiana kolejności kolumn", AllowChangeAllowColumnMoving, vrlValues[4], Presenter.AllowColumnMoving);
            AddOption("Pokazuj wiersz AutoFiltrowania", AllowChangeShowAutoFilterRow, vrlValues[5], Presenter.ShowAutoFilterRow);
            AddOption("Pozwalaj na sortowanie", AllowChangeAllowSort, vrlValues[6], Presenter.AllowSort);
            AddOption("Pokaż stopkę", AllowChangeShowFooter, vrlValues[7], Presenter.ShowFooter);
            AddOption("Zmień menu stopki", AllowChangeFooterMenu, vrlValues[8], Presenter.CheckFooterMenu);
            AddOption("Auto szerokość kolumn", AllowChangeCheckColumnsAutoWidth, vrlValues[9], Presenter.CheckColumnsAutoWidth);
            base.OnLoad(e);
        }

        private void AddOption(string vrpCaption, bool vrpAllowChange, bool vrpValue, Action<bool> vrpApply)
        {
            // Checked is set before the handler is attached, so showing the current value does not
            // call the presenter; only later user changes do.
            CheckEdit vrlOption = new CheckEdit { Width = 200, Enabled = vrpAllowChange, Checked = vrpValue };
            vrlOption.Properties.Caption = vrpCaption;
            // Each lambda captures its own checkbox and action, so every option forwards its new
            // state only to its own presenter method.
            vrlOption.CheckedChanged += (s, e) => vrpApply(vrlOption.Checked);
            pnlOptions.Controls.Add(vrlOption);
        }

        /// <summary>
        /// Przepisuje dane z kontrolek do widoku przed zapisem; nowy widok należy do zalogowanego użytkownika.
        /// </summary>
        protected override bool OnSaving()
        {
            vrcEntity.Name = txtName.Text;
            vrcEntity.Description = txtDescription.Text;
            // Unchecked always maps to Private, whatever the type was before.
            vrcEntity.TypeEnum = chkPublic.Checked ? E_ViewType.Public : E_ViewType.Private;
            // A nonzero UserId keeps the existing owner when an already saved view is edited.
            if (vrcEntity.UserId == 0) vrcEntity.UserId = Cl_ProgramProperties.vrsUserId;
            // The entity is updated before the base save logic runs, so that logic sees the edited
            // values.
            return base.OnSaving();
        }

        private void btnRestoreDefault_Click(object sender, EventArgs e)
        {
            // The presenter holds the default layout data that the subclass passed when it created
            // the presenter.
            Presenter.RestoreDefault();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Subclasses cast this to their concrete grid type to read the option values.
        /// </summary>
        public Control GridControl { get { return vrcPreview; } }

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

        #endregion

        #region Designer

        /// <summary>
        /// The option panel (left) and the preview (right) are anchored top and bottom so they
        /// stretch vertically, and the preview also stretches horizontally. The inherited save and
        /// cancel buttons are placed below them.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtName = new TextEdit();
            this.txtDescription = new TextEdit();
            this.chkPublic = new CheckEdit();
            this.btnRestoreDefault = new SimpleButton();
            this.pnlOptions = new FlowLayoutPanel();
            LabelControl vrlName = new LabelControl { Text = "Nazwa:", Location = new Point(8, 11), AutoSize = true };
            LabelControl vrlDescription = new LabelControl { Text = "Opis:", Location = new Point(8, 37), AutoSize = true };
            this.SuspendLayout();
            this.txtName.Location = new Point(60, 8);
            this.txtName.Size = new Size(300, 20);
            this.txtName.Name = "txtName";
            this.txtDescription.Location = new Point(60, 34);
            this.txtDescription.Size = new Size(300, 20);
            this.txtDescription.Name = "txtDescription";
            this.chkPublic.Location = new Point(370, 8);
            this.chkPublic.Size = new Size(150, 19);
            this.chkPublic.Name = "chkPublic";
            this.chkPublic.Properties.Caption = "Widok publiczny";
            this.btnRestoreDefault.Location = new Point(370, 32);
            this.btnRestoreDefault.Size = new Size(150, 23);
            this.btnRestoreDefault.Name = "btnRestoreDefault";
            this.btnRestoreDefault.Text = "Przywróć domyślny";
            this.btnRestoreDefault.Click += new EventHandler(this.btnRestoreDefault_Click);
            this.pnlOptions.Location = new Point(8, 62);
            this.pnlOptions.Size = new Size(210, 300);
            this.pnlOptions.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.pnlOptions.FlowDirection = FlowDirection.TopDown;
            this.vrcPreview.Location = new Point(224, 62);
            this.vrcPreview.Size = new Size(460, 300);
            this.vrcPreview.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.vrcPreview.Name = "grcPreview";
            this.btnSave.Location = new Point(528, 372);
            this.btnCancel.Location = new Point(609, 372);
            this.ClientSize = new Size(692, 403);
            this.Controls.AddRange(new Control[] { vrlName, vrlDescription, this.txtName, this.txtDescription, this.chkPublic, this.btnRestoreDefault, this.pnlOptions, this.vrcPreview });
            this.Text = "Kreator widoku";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
