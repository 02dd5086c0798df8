// Stand-in for DevExpress XtraEditors.Registrator (plus ViewInfo and Drawing type names): the editor registry that gives each editor its Properties by EditorTypeName.
using System;
using System.Collections.ObjectModel;
using System.Linq;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.Registrator
{
    [AttributeUsage(AttributeTargets.Class)]
    public class UserRepositoryItemAttribute : Attribute
    {
        /// <summary>
        /// The method name is ignored here, whereas DevExpress keeps it in RegisterMethodName.
        /// </summary>
        public UserRepositoryItemAttribute(string registerMethodName) { }
    }

    public class EditorClassInfo
    {
        /// <summary>
        /// viewInfoType, painter and designTimeVisible are dropped here, whereas DevExpress's
        /// EditorClassInfo keeps them as ViewInfoType, Painter and DesignTimeVisible.
        /// </summary>
        public EditorClassInfo(string name, Type editorType, Type repositoryType, Type viewInfoType, BaseEditPainter painter, bool designTimeVisible)
        {
            Name = name; EditorType = editorType; PropertiesType = repositoryType;
        }
        public string Name { get; }
        public Type EditorType { get; }
        public Type PropertiesType { get; }
    }

    public class EditorClassInfoCollection : Collection<EditorClassInfo>
    {
        public EditorClassInfo this[string name] { get { return this.LastOrDefault(i => i.Name == name); } }
    }

    public class EditorRegistrationInfo
    {
        public static EditorRegistrationInfo Default { get; } = new EditorRegistrationInfo();

        /// <summary>
        /// Only these editors are registered here, whereas DevExpress's registry also holds its
        /// other editors, such as PictureEdit.
        /// </summary>
        private EditorRegistrationInfo()
        {
            Register("TextEdit", typeof(TextEdit), typeof(RepositoryItemTextEdit));
            Register("MemoEdit", typeof(MemoEdit), typeof(RepositoryItemMemoEdit));
            Register("ButtonEdit", typeof(ButtonEdit), typeof(RepositoryItemButtonEdit));
            Register("CheckEdit", typeof(CheckEdit), typeof(RepositoryItemCheckEdit));
            Register("DateEdit", typeof(DateEdit), typeof(RepositoryItemDateEdit));
            Register("LookUpEdit", typeof(LookUpEdit), typeof(RepositoryItemLookUpEdit));
            Register("PopupContainerEdit", typeof(PopupContainerEdit), typeof(RepositoryItemPopupContainerEdit));
            Register("ComboBoxEdit", typeof(ComboBoxEdit), typeof(RepositoryItemComboBox));
            Register("CalcEdit", typeof(CalcEdit), typeof(RepositoryItemCalcEdit));
            Register("SpinEdit", typeof(SpinEdit), typeof(RepositoryItemSpinEdit));
            Register("TimeEdit", typeof(TimeEdit), typeof(RepositoryItemTimeEdit));
            Register("ColorEdit", typeof(ColorEdit), typeof(RepositoryItemColorEdit));
            Register("RadioGroup", typeof(RadioGroup), typeof(RepositoryItemRadioGroup));
            Register("MarqueeProgressBarControl", typeof(MarqueeProgressBarControl), typeof(RepositoryItemMarqueeProgressBar));
        }

        public EditorClassInfoCollection Editors { get; } = new EditorClassInfoCollection();

        private void Register(string vrpName, Type vrpEditor, Type vrpProperties)
        {
            Editors.Add(new EditorClassInfo(vrpName, vrpEditor, vrpProperties, null, null, true));
        }

        /// <summary>Properties for an editor: the entry of its EditorTypeName made for its own type, else the last one of that name,
        /// else the entry of the nearest registered base editor.</summary>
        internal RepositoryItem CreateRepositoryItem(string vrpName, Type vrpEditorType)
        {
            EditorClassInfo vrlInfo = Editors.LastOrDefault(i => i.Name == vrpName && i.EditorType == vrpEditorType) ?? Editors[vrpName];
            for (Type vrlType = vrpEditorType; vrlInfo == null && vrlType != null; vrlType = vrlType.BaseType)
                vrlInfo = Editors.LastOrDefault(i => i.EditorType == vrlType);
            return vrlInfo == null ? new RepositoryItem() : (RepositoryItem)Activator.CreateInstance(vrlInfo.PropertiesType);
        }
    }
}

namespace DevExpress.XtraEditors.ViewInfo
{
    public class LookUpEditViewInfo { }
    public class PopupContainerEditViewInfo { }
}

namespace DevExpress.XtraEditors.Drawing
{
    public class BaseEditPainter { }
    public class ButtonEditPainter : BaseEditPainter { }
}
