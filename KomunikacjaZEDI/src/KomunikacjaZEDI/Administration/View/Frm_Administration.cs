/*
 * Settings form built in code. InitializeComponent creates four tab pages and stacks one labelled
 * row per editor through AddPage and AddEdit. The constructor then gives each dictionary picker
 * its choices. Bind pairs every editor with a program parameter name, and CreateValidation names
 * the settings that must be filled. OnSaving overrides the base administration form and applies
 * the ERP operator only after the base save succeeds.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using elmeTia.Controls.Administration.PropertyBinder;
using elmeTia.Controls.BaseForms.Utilities.ErrorProvider;
using elmeTia.Utilities;
using elmeTia.Utilities.Utilities;
using KomunikacjaZEDI.Properties;
using KomunikacjaZEDICommon;

namespace KomunikacjaZEDI.Administration.View
{
    /// <summary>
    /// Ustawienia programu: katalogi, FTP, zamówienia i import faktur
    /// </summary>
    public partial class Frm_Administration : elmeTia.Controls.Administration.View.Frm_BaseAdministration
    {
        #region Constructors

        public Frm_Administration()
            : base(Cl_Common.Common, new I_LicenseDetails[] { new Cl_LicenseDetails() })
        {
            // Must run before the DataSource assignments below, because it creates the dictionary
            // editors, which are null until then.
            InitializeComponent();
            // Each picker lists the choices declared by the class passed in; Cl_CustomerIdentify,
            // for example, declares NIP with value 0 and REGON (ILN) with value 1.
            frintTypKon.DataSource = Cl_ReflectionManager.CreateDictionaryFromIDictionaryType(typeof(Cl_CustomerIdentify));
            frintDokTyp.DataSource = Cl_ReflectionManager.CreateDictionaryFromIDictionaryType(typeof(Cl_DocumentType));
            frintFieldIdent.DataSource = Cl_ReflectionManager.CreateDictionaryFromIDictionaryType(typeof(Cl_ProductIdentification));
            frintMatchFieldBy.DataSource = Cl_ReflectionManager.CreateDictionaryFromIDictionaryType(typeof(Cl_ProductIdentifierLocation));
            frintSKUTEK.DataSource = Cl_ReflectionManager.CreateDictionaryFromIDictionaryType(typeof(Cl_WarehouseEffect));
        }

        #endregion

        #region Binding and validation

        public override I_Bindable<Control> Bind()
        {
            // Every editor created in InitializeComponent is paired here with one Cl_ParameterName
            // entry, 27 pairs in all, against Cl_Common.Parameter. An editor added to the layout
            // but left out of this chain gets no parameter from this binder.
            return new Cl_Binder(Cl_Common.Parameter)
                .Bind(frstrKZ, Cl_ParameterName.cnsKZ).Bind(frstrKF, Cl_ParameterName.cnsKF).Bind(frstrKFZ, Cl_ParameterName.cnsKFZ)
                .Bind(frstrADFT, Cl_ParameterName.cnsADFT).Bind(frstrLOG, Cl_ParameterName.cnsLOG).Bind(frstrHAS, Cl_ParameterName.cnsHAS)
                .Bind(frstrFTKZ, Cl_ParameterName.cnsFTKZ).Bind(frstrFTKF, Cl_ParameterName.cnsFTKF)
                .Bind(frbitEPU, Cl_ParameterName.cnsEPU).Bind(frbitIPU, Cl_ParameterName.cnsIPU)
                .Bind(frstrGLND, Cl_ParameterName.cnsGLND).Bind(frbitOrderNumeberLocation, Cl_ParameterName.cnsOrderNumeberLocation)
                .Bind(frstrInvoiceFieldIdent, Cl_ParameterName.cnsInvoiceFieldIdent)
                .Bind(frintTypKon, Cl_ParameterName.cnsTypKon).Bind(frintDokTyp, Cl_ParameterName.cnsDokTyp)
                .Bind(frintFieldIdent, Cl_ParameterName.cnsFieldIdent).Bind(frintMatchFieldBy, Cl_ParameterName.cnsMatchFieldBy)
                .Bind(frbitDodKK, Cl_ParameterName.cnsDodKK).Bind(frintSKUTEK, Cl_ParameterName.cnsSKUTEK)
                .Bind(frbitOneDate, Cl_ParameterName.cnsOneDate).Bind(frstrCity, Cl_ParameterName.cnsCity)
                .Bind(frbitBladTow, Cl_ParameterName.cnsBladTow).Bind(frbitDefultPaymentType, Cl_ParameterName.cnsDefultPaymentType)
                .Bind(frstrDespatchNumberField, Cl_ParameterName.cnsDespatchNumberField)
                .Bind(frstrDespatchAdviceNumberField, Cl_ParameterName.cnsDespatchAdviceNumberField)
                .Bind(frstrOperator, Cl_ParameterName.cnsOperator).Bind(frstrOperatorPassword, Cl_ParameterName.cnsOperatorPassword);
        }

        /// <summary>
        /// Zapisany operator systemu ERP obowiązuje od razu (import faktur)
        /// </summary>
        protected override bool OnSaving()
        {
            // When the base save reports failure, the method returns false at once and
            // SetSphereOperator is not called.
            if (!base.OnSaving()) return false;
            Cl_Common.SetSphereOperator();
            return true;
        }

        /// <summary>
        /// Ustawienia wymagane: katalogi, GLN i wybory ze słowników
        /// </summary>
        protected override I_ErrorProvider<Control> CreateValidation()
        {
            // Only the three folder paths, the company GLN and the five dictionary pickers are
            // checked. Text editors fail when empty and pickers when their EditValue is null. The
            // three folders share the single NoCatalog message, and FTP, operator and the other
            // fields may stay blank.
            return new Cl_ErrorProvider()
                .AddValidation(new Control[] { frstrKZ, frstrKF, frstrKFZ }, E_Validation.TextEmpty, Resources.NoCatalog)
                .AddValidation(frstrGLND, E_Validation.TextEmpty, Resources.NoGLN)
                .AddValidation(frintTypKon, E_Validation.EditValueNull, Resources.NoCustomerIdentification)
                .AddValidation(frintDokTyp, E_Validation.EditValueNull, Resources.NoDocumentType)
                .AddValidation(frintFieldIdent, E_Validation.EditValueNull, Resources.NoProductIndentification)
                .AddValidation(frintMatchFieldBy, E_Validation.EditValueNull, Resources.NoIdentifierLocation)
                .AddValidation(frintSKUTEK, E_Validation.EditValueNull, Resources.NoWarehouseEffect);
        }

        #endregion

        #region Layout

        private XtraTabPage AddPage(string vrpText)
        {
            XtraTabPage vrlPage = new XtraTabPage();
            vrlPage.Text = vrpText;
            tabSettings.TabPages.Add(vrlPage);
            return vrlPage;
        }

        /// <summary>
        /// Dodaje wiersz: etykieta i pole (pole wyboru bez etykiety, z opisem w treści)
        /// </summary>
        private T AddEdit<T>(XtraTabPage vrpPage, string vrpCaption, T vrpEdit) where T : BaseEdit
        {
            // Every call adds exactly two controls, a label and the editor, so Count / 2 is the
            // number of rows already on the page and each row sits 26 pixels below the last. For
            // example, the fourth row finds Count 6 and gets 10 + 3 * 26 = 88.
            int vrlTop = 10 + vrpPage.Controls.Count / 2 * 26;
            if (vrpEdit is CheckEdit) (vrpEdit as CheckEdit).Properties.Caption = vrpCaption;
            LabelControl vrlLabel = new LabelControl();
            // A CheckEdit shows its caption beside its own box, so its label stays empty but is
            // still added to keep the count at two controls per row.
            vrlLabel.Text = vrpEdit is CheckEdit ? string.Empty : vrpCaption;
            vrlLabel.Location = new Point(10, vrlTop + 3);
            // Check boxes start at the left margin and span 520 pixels; other editors start at 250
            // to leave room for the label and are 290 pixels wide.
            vrpEdit.Location = new Point(vrpEdit is CheckEdit ? 10 : 250, vrlTop);
            vrpEdit.Size = new Size(vrpEdit is CheckEdit ? 520 : 290, 20);
            vrpPage.Controls.Add(vrlLabel);
            vrpPage.Controls.Add(vrpEdit);
            return vrpEdit;
        }

        #endregion
    }
}
