// Stand-in for DevExpress XtraEditors.Repository: the editors' Properties objects (repository items).
using System.ComponentModel;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItem : Component, ISupportInitialize
    {
        private bool vrcReadOnly;
        public string Name { get; set; }
        public bool AutoHeight { get; set; } = true;
        public bool ReadOnly { get { return vrcReadOnly; } set { vrcReadOnly = value; OnPropertiesChanged(); } }
        /// <summary>The editor these properties belong to (null for an item of a grid column or bar).</summary>
        internal BaseEdit OwnerEdit { get; set; }
        public void BeginInit() { }
        public void EndInit() { OnPropertiesChanged(); }
        protected internal void OnPropertiesChanged() { OwnerEdit?.OnPropertiesChanged(); }
    }

    public class RepositoryItemCollection : Utils.CollectionWithChanges<RepositoryItem> { }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        private char vrcPasswordChar;
        public char PasswordChar { get { return vrcPasswordChar; } set { vrcPasswordChar = value; OnPropertiesChanged(); } }
    }
    public class RepositoryItemMemoEdit : RepositoryItemTextEdit { }

    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        public RepositoryItemButtonEdit() { Buttons.Changed = OnPropertiesChanged; }
        public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();
    }

    public class RepositoryItemPopupBase : RepositoryItemButtonEdit { }
    public class RepositoryItemPopupContainerEdit : RepositoryItemPopupBase { }
    public class RepositoryItemCalcEdit : RepositoryItemPopupBase { }
    public class RepositoryItemColorEdit : RepositoryItemPopupBase { }
    public class RepositoryItemSpinEdit : RepositoryItemButtonEdit { }
    public class RepositoryItemTimeEdit : RepositoryItemButtonEdit { }

    public class RepositoryItemDateEdit : RepositoryItemPopupBase
    {
        public RepositoryItemTimeEdit VistaTimeProperties { get; } = new RepositoryItemTimeEdit();
    }

    public class RepositoryItemComboBox : RepositoryItemPopupBase
    {
        public RepositoryItemComboBox() { Items.Changed = OnPropertiesChanged; }
        public ComboBoxItemCollection Items { get; } = new ComboBoxItemCollection();
    }

    public class RepositoryItemLookUpEdit : RepositoryItemPopupBase
    {
        private object vrcDataSource;
        /// <summary>
        /// NullText starts empty here, whereas DevExpress's lookup editor starts it as "[EditValue
        /// is null]".
        /// </summary>
        private string vrcDisplayMember = "", vrcValueMember = "", vrcNullText = "";
        private LookUpColumnInfoCollection vrcColumns;

        public object DataSource { get { return vrcDataSource; } set { vrcDataSource = value; OnPropertiesChanged(); } }
        public virtual string DisplayMember { get { return vrcDisplayMember; } set { vrcDisplayMember = value ?? ""; OnPropertiesChanged(); } }
        public virtual string ValueMember { get { return vrcValueMember; } set { vrcValueMember = value ?? ""; OnPropertiesChanged(); } }
        public virtual string NullText { get { return vrcNullText; } set { vrcNullText = value ?? ""; OnPropertiesChanged(); } }
        public LookUpColumnInfoCollection Columns { get { return vrcColumns ?? (vrcColumns = CreateColumns()); } }
        protected virtual LookUpColumnInfoCollection CreateColumns() { return new LookUpColumnInfoCollection(); }
    }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        private string vrcCaption = "";
        public string Caption { get { return vrcCaption; } set { vrcCaption = value ?? ""; OnPropertiesChanged(); } }
    }

    public class RepositoryItemRadioGroup : RepositoryItem
    {
        public RepositoryItemRadioGroup() { Items.Changed = OnPropertiesChanged; }
        public RadioGroupItemCollection Items { get; } = new RadioGroupItemCollection();
    }

    public class RepositoryItemMarqueeProgressBar : RepositoryItem
    {
        private int vrcSpeed = 100;
        public int MarqueeAnimationSpeed { get { return vrcSpeed; } set { vrcSpeed = value; OnPropertiesChanged(); } }
    }
}
