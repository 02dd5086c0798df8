// Stand-in for DevExpress XtraEditors: the editors (BaseEdit and its descendants), each hosting the nearest WinForms control.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public enum PopupCloseMode { Normal, Cancel, Immediate, ButtonClick, CloseUpKey }

    /// <summary>An editor: holds EditValue, raises EditValueChanging (cancellable) and EditValueChanged, shows the value in its inner control.</summary>
    public class BaseEdit : Control
    {
        private readonly RepositoryItem vrcProperties;
        private object vrcEditValue;
        private bool vrcUpdating, vrcLoaded;

        public BaseEdit()
        {
            vrcProperties = EditorRegistrationInfo.Default.CreateRepositoryItem(EditorTypeName, GetType());
            vrcProperties.OwnerEdit = this;
            InnerControl = CreateInnerControl();
            InnerControl.Dock = DockStyle.Fill;
            Controls.Add(InnerControl);
            Size = new Size(100, 20);
            SetStyle(ControlStyles.Selectable, false);
            UpdateInnerControl();
        }

        public event ChangingEventHandler EditValueChanging;
        public event EventHandler EditValueChanged;

        public virtual string EditorTypeName { get { return "BaseEdit"; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RepositoryItem Properties { get { return vrcProperties; } }

        protected Control InnerControl { get; }

        /// <summary>True while the inner control is being set from EditValue (its change events are not the user's).</summary>
        protected internal bool IsUpdating { get { return vrcUpdating; } }

        [Bindable(true)]
        public virtual object EditValue
        {
            get { return vrcEditValue; }
            set { SetEditValue(value); }
        }

        public override string Text
        {
            get { return InnerControl == null ? "" : GetDisplayText(); }
            set { if (InnerControl != null) EditValue = value; }
        }

        /// <summary>Sets the value through EditValueChanging; returns false when a handler cancelled it.</summary>
        protected internal bool SetEditValue(object vrpValue)
        {
            vrpValue = ConvertEditValue(vrpValue);
            if (Equals(vrpValue, vrcEditValue)) { UpdateInnerControl(); return true; }
            ChangingEventArgs vrlArgs = new ChangingEventArgs(vrcEditValue, vrpValue);
            OnEditValueChanging(vrlArgs);
            if (vrlArgs.Cancel) { UpdateInnerControl(); return false; }
            vrcEditValue = vrlArgs.NewValue;
            UpdateInnerControl();
            OnEditValueChanged(EventArgs.Empty);
            OnTextChanged(EventArgs.Empty);
            return true;
        }

        protected virtual object ConvertEditValue(object vrpValue) { return vrpValue; }
        protected virtual string GetDisplayText() { return Convert.ToString(vrcEditValue); }
        protected virtual Control CreateInnerControl() { return new TextBox(); }
        protected virtual void UpdateInner() { }
        protected virtual void OnLoaded() { }

        protected virtual void OnEditValueChanging(ChangingEventArgs e) { EditValueChanging?.Invoke(this, e); }
        protected virtual void OnEditValueChanged(EventArgs e) { EditValueChanged?.Invoke(this, e); }
        protected internal virtual void OnPropertiesChanged() { UpdateInnerControl(); }

        protected void UpdateInnerControl()
        {
            if (vrcUpdating || InnerControl == null) return;
            vrcUpdating = true;
            try { UpdateInner(); }
            finally { vrcUpdating = false; }
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (vrcLoaded) return;
            vrcLoaded = true;
            OnLoaded();
        }

        /// <summary>The inner control takes the focus; the editor itself is skipped by the tab order.</summary>
        protected override void Select(bool directed, bool forward) { InnerControl.Select(); }
    }

    public class TextEdit : BaseEdit
    {
        public override string EditorTypeName { get { return "TextEdit"; } }
        public new RepositoryItemTextEdit Properties { get { return (RepositoryItemTextEdit)base.Properties; } }

        protected override Control CreateInnerControl()
        {
            TextBox vrlBox = new TextBox();
            vrlBox.TextChanged += (s, e) => { if (!IsUpdating) SetEditValue(vrlBox.Text); };
            return vrlBox;
        }

        protected override void UpdateInner()
        {
            TextBox vrlBox = (TextBox)InnerControl;
            if (vrlBox.Text != Text) vrlBox.Text = Text;
            vrlBox.ReadOnly = Properties.ReadOnly;
            vrlBox.PasswordChar = Properties.PasswordChar;
        }
    }

    public class MemoEdit : TextEdit
    {
        public override string EditorTypeName { get { return "MemoEdit"; } }
        public new RepositoryItemMemoEdit Properties { get { return (RepositoryItemMemoEdit)base.Properties; } }

        protected override Control CreateInnerControl()
        {
            TextBox vrlBox = (TextBox)base.CreateInnerControl();
            vrlBox.Multiline = true;
            vrlBox.AcceptsReturn = true;
            vrlBox.ScrollBars = ScrollBars.Vertical;
            return vrlBox;
        }
    }

    /// <summary>
    /// No buttons are drawn here and no button click is raised: Properties.Buttons only feeds
    /// ButtonsEnabled, whereas DevExpress's ButtonEdit draws its buttons beside the text and raises
    /// ButtonClick when one is pressed.
    /// </summary>
    public class ButtonEdit : TextEdit
    {
        public override string EditorTypeName { get { return "ButtonEdit"; } }
        public new RepositoryItemButtonEdit Properties { get { return (RepositoryItemButtonEdit)base.Properties; } }

        /// <summary>The editor can be changed through its buttons: not read-only and not all of its buttons hidden.</summary>
        protected bool ButtonsEnabled
        {
            get { return !Properties.ReadOnly && (Properties.Buttons.Count == 0 || Properties.Buttons.Any(b => b.Visible)); }
        }
    }

    public class PopupBaseEdit : ButtonEdit
    {
        /// <summary>
        /// Here only LookUpEdit calls these, from its drop-down list, and it always passes
        /// PopupCloseMode.Normal; in DevExpress the popup editors call them as their own popup
        /// opens and closes, passing the real close mode.
        /// </summary>
        protected virtual void OnPopupShown() { }
        protected virtual void OnPopupClosed(PopupCloseMode closeMode) { }
    }

    /// <summary>Shows its value as text; the popup content is the caller's.</summary>
    public class PopupContainerEdit : PopupBaseEdit
    {
        /// <summary>
        /// No popup is ever shown here, unlike DevExpress's PopupContainerEdit, which drops down
        /// the PopupContainerControl set in Properties.PopupControl.
        /// </summary>
        public override string EditorTypeName { get { return "PopupContainerEdit"; } }
        public new RepositoryItemPopupContainerEdit Properties { get { return (RepositoryItemPopupContainerEdit)base.Properties; } }
    }

    /// <summary>A drop-down list over Properties.DataSource: shows DisplayMember, EditValue is the ValueMember value of the chosen row.</summary>
    public class LookUpEdit : PopupBaseEdit
    {
        private readonly List<object> vrcValues = new List<object>();
        private readonly List<string> vrcTexts = new List<string>();
        private IBindingList vrcBoundList;

        public override string EditorTypeName { get { return "LookUpEdit"; } }
        public new RepositoryItemLookUpEdit Properties { get { return (RepositoryItemLookUpEdit)base.Properties; } }
        private ComboBox Combo { get { return (ComboBox)InnerControl; } }

        protected override Control CreateInnerControl()
        {
            // The list shows one DisplayMember text per row and Properties.Columns is never read,
            // whereas DevExpress's LookUpEdit drops down a grid of the columns in
            // Properties.Columns.
            ComboBox vrlCombo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
            vrlCombo.SelectionChangeCommitted += (s, e) => CommitSelection();
            vrlCombo.SelectedIndexChanged += (s, e) => { if (!vrlCombo.DroppedDown) CommitSelection(); };
            vrlCombo.DropDown += (s, e) => OnPopupShown();
            vrlCombo.DropDownClosed += (s, e) => { CommitSelection(); OnPopupClosed(PopupCloseMode.Normal); };
            return vrlCombo;
        }

        private void CommitSelection()
        {
            int vrlIndex = Combo.SelectedIndex;
            if (!IsUpdating && vrlIndex >= 0 && vrlIndex < vrcValues.Count) SetEditValue(vrcValues[vrlIndex]);
        }

        protected internal override void OnPropertiesChanged()
        {
            IBindingList vrlList = Properties.DataSource == null ? null : ListBindingHelper.GetList(Properties.DataSource) as IBindingList;
            if (vrlList != vrcBoundList)
            {
                if (vrcBoundList != null) vrcBoundList.ListChanged -= OnListChanged;
                vrcBoundList = vrlList;
                if (vrlList != null) vrlList.ListChanged += OnListChanged;
            }
            base.OnPropertiesChanged();
        }

        private void OnListChanged(object sender, ListChangedEventArgs e) { UpdateInnerControl(); }

        public override void Refresh()
        {
            UpdateInnerControl();
            base.Refresh();
        }

        private void ReadRows()
        {
            vrcValues.Clear();
            vrcTexts.Clear();
            IList vrlList = Properties.DataSource == null ? null : ListBindingHelper.GetList(Properties.DataSource) as IList;
            if (vrlList == null) return;
            PropertyDescriptorCollection vrlProps = ListBindingHelper.GetListItemProperties(vrlList);
            PropertyDescriptor vrlDisplay = vrlProps.Find(Properties.DisplayMember, true), vrlValue = vrlProps.Find(Properties.ValueMember, true);
            foreach (object vrlRow in vrlList)
            {
                vrcValues.Add(vrlValue == null ? vrlRow : vrlValue.GetValue(vrlRow));
                vrcTexts.Add(Convert.ToString(vrlDisplay == null ? vrlRow : vrlDisplay.GetValue(vrlRow)));
            }
        }

        private int IndexOfEditValue()
        {
            object vrlValue = EditValue;
            if (vrlValue == null) return -1;
            int vrlIndex = vrcValues.FindIndex(v => Equals(v, vrlValue));
            return vrlIndex >= 0 ? vrlIndex : vrcValues.FindIndex(v => Convert.ToString(v) == Convert.ToString(vrlValue));
        }

        protected override string GetDisplayText()
        {
            int vrlIndex = IndexOfEditValue();
            // A null or unmatched EditValue shows empty text here and NullText is never used,
            // whereas DevExpress's LookUpEdit shows Properties.NullText for a null value.
            return vrlIndex < 0 ? "" : vrcTexts[vrlIndex];
        }

        protected override void UpdateInner()
        {
            ReadRows();
            if (!Combo.Items.Cast<string>().SequenceEqual(vrcTexts))
            {
                Combo.BeginUpdate();
                Combo.Items.Clear();
                Combo.Items.AddRange(vrcTexts.ToArray());
                Combo.EndUpdate();
            }
            int vrlIndex = IndexOfEditValue();
            if (Combo.SelectedIndex != vrlIndex) Combo.SelectedIndex = vrlIndex;
            Combo.Enabled = ButtonsEnabled;
        }
    }

    public class DateEdit : PopupBaseEdit
    {
        public override string EditorTypeName { get { return "DateEdit"; } }
        public new RepositoryItemDateEdit Properties { get { return (RepositoryItemDateEdit)base.Properties; } }

        public System.DateTime DateTime
        {
            get { return EditValue is System.DateTime ? (System.DateTime)EditValue : System.DateTime.MinValue; }
            set { EditValue = value; }
        }

        protected override object ConvertEditValue(object vrpValue)
        {
            System.DateTime vrlDate;
            if (vrpValue is string) return System.DateTime.TryParse((string)vrpValue, out vrlDate) ? (object)vrlDate : null;
            return vrpValue;
        }

        protected override string GetDisplayText() { return EditValue is System.DateTime ? DateTime.ToShortDateString() : ""; }

        protected override Control CreateInnerControl()
        {
            DateTimePicker vrlPicker = new DateTimePicker { Format = DateTimePickerFormat.Short, CustomFormat = " " };
            // A picked day keeps the time of day the value had.
            vrlPicker.ValueChanged += (s, e) => { if (!IsUpdating) SetEditValue(vrlPicker.Value.Date + DateTime.TimeOfDay); };
            vrlPicker.CloseUp += (s, e) => { if (!IsUpdating && EditValue == null) SetEditValue(vrlPicker.Value.Date); };
            return vrlPicker;
        }

        protected override void UpdateInner()
        {
            DateTimePicker vrlPicker = (DateTimePicker)InnerControl;
            bool vrlShown = EditValue is System.DateTime && DateTime >= vrlPicker.MinDate && DateTime <= vrlPicker.MaxDate;
            vrlPicker.Format = vrlShown ? DateTimePickerFormat.Short : DateTimePickerFormat.Custom;
            if (vrlShown && vrlPicker.Value != DateTime) vrlPicker.Value = DateTime;
            vrlPicker.Enabled = ButtonsEnabled;
        }
    }

    public class TimeEdit : ButtonEdit
    {
        public override string EditorTypeName { get { return "TimeEdit"; } }
        public new RepositoryItemTimeEdit Properties { get { return (RepositoryItemTimeEdit)base.Properties; } }

        private DateTime Time { get { return EditValue is DateTime ? (DateTime)EditValue : DateTime.MinValue; } }

        protected override string GetDisplayText() { return EditValue is DateTime ? Time.ToLongTimeString() : ""; }

        protected override Control CreateInnerControl()
        {
            DateTimePicker vrlPicker = new DateTimePicker { Format = DateTimePickerFormat.Time, ShowUpDown = true };
            vrlPicker.ValueChanged += (s, e) => { if (!IsUpdating) SetEditValue(vrlPicker.Value); };
            return vrlPicker;
        }

        protected override void UpdateInner()
        {
            DateTimePicker vrlPicker = (DateTimePicker)InnerControl;
            if (EditValue is DateTime && Time >= vrlPicker.MinDate && Time <= vrlPicker.MaxDate && vrlPicker.Value != Time) vrlPicker.Value = Time;
            vrlPicker.Enabled = ButtonsEnabled;
        }
    }

    public class ComboBoxEdit : PopupBaseEdit
    {
        public override string EditorTypeName { get { return "ComboBoxEdit"; } }
        public new RepositoryItemComboBox Properties { get { return (RepositoryItemComboBox)base.Properties; } }

        public int SelectedIndex
        {
            get { return Properties.Items.IndexOf(EditValue); }
            set { EditValue = value >= 0 && value < Properties.Items.Count ? Properties.Items[value] : null; }
        }

        protected override Control CreateInnerControl()
        {
            ComboBox vrlCombo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDown };
            vrlCombo.TextChanged += (s, e) =>
            {
                if (IsUpdating) return;
                int vrlIndex = vrlCombo.SelectedIndex;
                SetEditValue(vrlIndex >= 0 && vrlIndex < Properties.Items.Count ? Properties.Items[vrlIndex] : vrlCombo.Text);
            };
            return vrlCombo;
        }

        protected override void UpdateInner()
        {
            ComboBox vrlCombo = (ComboBox)InnerControl;
            if (!vrlCombo.Items.Cast<object>().SequenceEqual(Properties.Items))
            {
                vrlCombo.Items.Clear();
                vrlCombo.Items.AddRange(Properties.Items.ToArray());
            }
            int vrlIndex = SelectedIndex;
            if (vrlCombo.SelectedIndex != vrlIndex) vrlCombo.SelectedIndex = vrlIndex;
            if (vrlIndex < 0 && vrlCombo.Text != Text) vrlCombo.Text = Text;
            vrlCombo.Enabled = ButtonsEnabled;
        }
    }

    /// <summary>Shared by the numeric editors: a NumericUpDown whose value is the editor's decimal Value.</summary>
    internal static class NumericHost
    {
        public static NumericUpDown Create(BaseEdit vrpEdit, int vrpDecimals)
        {
            // Values outside these bounds are shown clamped while EditValue keeps them.
            // DevExpress's SpinEdit has no bound while its MinValue and MaxValue are both zero,
            // and its CalcEdit opens a calculator popup rather than spin arrows.
            NumericUpDown vrlBox = new NumericUpDown { Minimum = -999999999999m, Maximum = 999999999999m, DecimalPlaces = vrpDecimals };
            vrlBox.ValueChanged += (s, e) => { if (!vrpEdit.IsUpdating) vrpEdit.SetEditValue(vrlBox.Value); };
            return vrlBox;
        }

        public static decimal ToDecimal(object vrpValue) { return vrpValue == null || vrpValue == DBNull.Value ? 0m : Convert.ToDecimal(vrpValue); }

        public static void Update(Control vrpBox, object vrpValue, bool vrpEnabled)
        {
            NumericUpDown vrlBox = (NumericUpDown)vrpBox;
            decimal vrlValue = Math.Max(vrlBox.Minimum, Math.Min(vrlBox.Maximum, ToDecimal(vrpValue)));
            if (vrlBox.Value != vrlValue) vrlBox.Value = vrlValue;
            vrlBox.Enabled = vrpEnabled;
        }
    }

    public class CalcEdit : PopupBaseEdit
    {
        public override string EditorTypeName { get { return "CalcEdit"; } }
        public new RepositoryItemCalcEdit Properties { get { return (RepositoryItemCalcEdit)base.Properties; } }
        public decimal Value { get { return NumericHost.ToDecimal(EditValue); } set { EditValue = value; } }
        protected override Control CreateInnerControl() { return NumericHost.Create(this, 2); }
        protected override void UpdateInner() { NumericHost.Update(InnerControl, EditValue, ButtonsEnabled); }
    }

    public class SpinEdit : ButtonEdit
    {
        public override string EditorTypeName { get { return "SpinEdit"; } }
        public new RepositoryItemSpinEdit Properties { get { return (RepositoryItemSpinEdit)base.Properties; } }
        public decimal Value { get { return NumericHost.ToDecimal(EditValue); } set { EditValue = value; } }
        protected override Control CreateInnerControl() { return NumericHost.Create(this, 0); }
        protected override void UpdateInner() { NumericHost.Update(InnerControl, EditValue, ButtonsEnabled); }
    }

    /// <summary>A colour swatch: a click opens the colour dialog.</summary>
    public class ColorEdit : PopupBaseEdit
    {
        public override string EditorTypeName { get { return "ColorEdit"; } }
        public new RepositoryItemColorEdit Properties { get { return (RepositoryItemColorEdit)base.Properties; } }
        public Color Color { get { return EditValue is Color ? (Color)EditValue : Color.Empty; } set { EditValue = value; } }
        protected override string GetDisplayText() { return EditValue is Color ? Color.Name : ""; }

        protected override Control CreateInnerControl()
        {
            // Only the WinForms ColorDialog is offered here, whereas DevExpress's ColorEdit drops
            // down its own colour palette.
            Button vrlSwatch = new Button { FlatStyle = FlatStyle.Flat };
            vrlSwatch.Click += (s, e) =>
            {
                using (ColorDialog vrlDialog = new ColorDialog { Color = Color })
                    if (vrlDialog.ShowDialog(this) == DialogResult.OK) SetEditValue(vrlDialog.Color);
            };
            return vrlSwatch;
        }

        protected override void UpdateInner()
        {
            InnerControl.BackColor = Color.IsEmpty ? SystemColors.Window : Color;
            InnerControl.Enabled = ButtonsEnabled;
        }
    }

    public class CheckEdit : BaseEdit
    {
        public CheckEdit() { EditValue = false; }

        public event EventHandler CheckedChanged;

        public override string EditorTypeName { get { return "CheckEdit"; } }
        public new RepositoryItemCheckEdit Properties { get { return (RepositoryItemCheckEdit)base.Properties; } }
        public bool Checked { get { return Equals(EditValue, true); } set { EditValue = value; } }

        public override string Text
        {
            get { return Properties?.Caption ?? ""; }
            set { if (Properties != null) Properties.Caption = value; }
        }

        protected override Control CreateInnerControl()
        {
            CheckBox vrlBox = new CheckBox();
            vrlBox.CheckedChanged += (s, e) => { if (!IsUpdating) SetEditValue(vrlBox.Checked); };
            return vrlBox;
        }

        protected override void UpdateInner()
        {
            CheckBox vrlBox = (CheckBox)InnerControl;
            vrlBox.Text = Properties.Caption;
            vrlBox.Checked = Checked;
            vrlBox.AutoCheck = !Properties.ReadOnly;
        }

        protected override void OnEditValueChanged(EventArgs e)
        {
            base.OnEditValueChanged(e);
            CheckedChanged?.Invoke(this, e);
        }
    }

    /// <summary>Radio buttons for Properties.Items; EditValue is the Value of the checked item.</summary>
    public class RadioGroup : BaseEdit
    {
        public override string EditorTypeName { get { return "RadioGroup"; } }
        public new RepositoryItemRadioGroup Properties { get { return (RepositoryItemRadioGroup)base.Properties; } }

        public int SelectedIndex
        {
            get { return Properties.Items.ToList().FindIndex(i => Equals(i.Value, EditValue)); }
            set { EditValue = value >= 0 && value < Properties.Items.Count ? Properties.Items[value].Value : null; }
        }

        protected override Control CreateInnerControl() { return new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown }; }

        protected override void UpdateInner()
        {
            Control.ControlCollection vrlButtons = InnerControl.Controls;
            if (!vrlButtons.Cast<Control>().Select(b => b.Text).SequenceEqual(Properties.Items.Select(i => i.Description)))
            {
                vrlButtons.Clear();
                for (int i = 0; i < Properties.Items.Count; i++)
                {
                    int vrlIndex = i;
                    RadioButton vrlButton = new RadioButton { Text = Properties.Items[i].Description, AutoSize = true };
                    vrlButton.CheckedChanged += (s, e) => { if (!IsUpdating && vrlButton.Checked) SelectedIndex = vrlIndex; };
                    vrlButtons.Add(vrlButton);
                }
            }
            int vrlSelected = SelectedIndex;
            for (int i = 0; i < vrlButtons.Count; i++)
            {
                ((RadioButton)vrlButtons[i]).Checked = i == vrlSelected;
                vrlButtons[i].Enabled = !Properties.ReadOnly;
            }
        }
    }

    public class MarqueeProgressBarControl : BaseEdit
    {
        public override string EditorTypeName { get { return "MarqueeProgressBarControl"; } }
        public new RepositoryItemMarqueeProgressBar Properties { get { return (RepositoryItemMarqueeProgressBar)base.Properties; } }
        protected override Control CreateInnerControl() { return new ProgressBar { Style = ProgressBarStyle.Marquee }; }
        protected override void UpdateInner() { ((ProgressBar)InnerControl).MarqueeAnimationSpeed = Properties.MarqueeAnimationSpeed; }
    }
}
