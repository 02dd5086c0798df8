// Stand-in for DevExpress XtraEditors.Controls: editor buttons, lookup columns, item collections and event arguments.
using System.ComponentModel;
using DevExpress.Utils;

namespace DevExpress.XtraEditors.Controls
{
    public enum ButtonPredefines { Ellipsis, Combo, Close, Delete, OK, Plus, Minus, Glyph }
    public enum BorderStyles { Default, NoBorder, Simple, Flat, HotFlat, UltraFlat, Style3D, Office2003 }

    public class EditorButton
    {
        private bool vrcVisible = true;
        internal EditorButtonCollection Collection;
        public EditorButton() { }
        /// <summary>
        /// The kind is ignored; DevExpress keeps it as the button's Kind, which picks its glyph.
        /// </summary>
        public EditorButton(ButtonPredefines kind) { }
        public bool Visible
        {
            get { return vrcVisible; }
            set { vrcVisible = value; Collection?.OnChanged(); }
        }
    }

    public class EditorButtonCollection : CollectionWithChanges<EditorButton>
    {
        protected override void InsertItem(int index, EditorButton item) { item.Collection = this; base.InsertItem(index, item); }
    }

    public class LookUpColumnInfo
    {
        public LookUpColumnInfo() { }
        /// <summary>
        /// formatType, formatString and alignment are dropped; DevExpress uses them to format and
        /// align the column's values.
        /// </summary>
        public LookUpColumnInfo(string fieldName, string caption, int width, FormatType formatType, string formatString, bool visible, HorzAlignment alignment)
        {
            FieldName = fieldName; Caption = caption; Width = width; Visible = visible;
        }
        public string FieldName { get; set; }
        public string Caption { get; set; }
        public int Width { get; set; }
        public bool Visible { get; set; } = true;
    }

    public class LookUpColumnInfoCollection : CollectionWithChanges<LookUpColumnInfo> { }

    public class ComboBoxItemCollection : CollectionWithChanges<object> { }

    public class RadioGroupItem
    {
        public RadioGroupItem() { }
        public RadioGroupItem(object value, string description) { Value = value; Description = description; }
        public object Value { get; set; }
        public string Description { get; set; }
    }

    public class RadioGroupItemCollection : CollectionWithChanges<RadioGroupItem> { }

    public class ChangingEventArgs : CancelEventArgs
    {
        public ChangingEventArgs(object oldValue, object newValue) { OldValue = oldValue; NewValue = newValue; }
        public object OldValue { get; }
        public object NewValue { get; set; }
    }

    public delegate void ChangingEventHandler(object sender, ChangingEventArgs e);
}
