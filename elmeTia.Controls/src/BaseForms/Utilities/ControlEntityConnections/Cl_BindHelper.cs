/*
 * Converts values between entity properties and DevExpress editors in both directions:
 * SetValueToControl puts a property value into an editor and GetValueFromControl reads it back in
 * a form the connector can convert to the property type. Each method walks an if-else chain and
 * takes the first branch that matches, a few by exact type and most by an is-test, so the order of
 * branches decides which rule a derived editor gets. Several branches are paired so a value
 * survives a round trip, such as the one-based combo box index and the ARGB color integer.
 */
#region namespace

using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using elmeTia.Controls.BaseForms.View;
using elmeTia.Controls.DictionaryEnumLookUpEdit.View;

#endregion namespace

namespace elmeTia.Controls.BaseForms.Utilities.ControlEntityConnections
{
    /// <summary>
    /// Klasa pomagająca w obsłudze bindowania kontrolek tekstowych
    /// </summary>
    public class Cl_BindHelper
    {
        #region public methods
        /// <summary>
        /// Przypisanie wartości kontrolce
        /// </summary>
        /// <param name="vrpControl">Kontrolka</param>
        /// <param name="vrpValue">Wartość</param>
        public virtual void SetValueToControl(Control vrpControl, object vrpValue)
        {

            #region DictionaryEnumLookUpEdit
            // Checked before every other branch, so this editor always gets the integer parse
            // below rather than any later rule it might also match.
            if (vrpControl is Cl_DictionaryEnumLookUpEdit)
            {
                int vrlDictionaryId;
                // Anything whose text is not an integer clears the selection; for example "7"
                // selects 7, and "abc" or null sets null.
                if (int.TryParse(Convert.ToString(vrpValue), out vrlDictionaryId))
                {
                    ((Cl_DictionaryEnumLookUpEdit)vrpControl).EditValue = vrlDictionaryId;
                }
                else
                {
                    ((Cl_DictionaryEnumLookUpEdit)vrpControl).EditValue = null;
                }
            }
            #endregion DictionaryEnumLookUpEdit

            #region TextEdit, MemoEdit, LabelControl
            else if (vrpControl.GetType() == typeof(TextEdit) || vrpControl.GetType() == typeof(MemoEdit) || vrpControl.GetType() == typeof(LabelControl))
            {
                // The exact-type comparison means subclasses of TextEdit such as ButtonEdit skip
                // this branch. Null shows as empty text.
                vrpControl.Text = Convert.ToString(vrpValue);
            }
            #endregion TextEdit, MemoEdit, LabelControl

            #region ColorEdit
            else if (vrpControl is ColorEdit)
            {
                ((ColorEdit)vrpControl).Color = Color.FromArgb(Convert.ToInt32(vrpValue));
            }
            #endregion ColorEdit

            #region ComboBoxEdit
            else if (vrpControl is ComboBoxEdit)
            {
                ((ComboBoxEdit)vrpControl).SelectedIndex = Convert.ToInt32(vrpValue) - 1;
            }
            #endregion ComboBoxEdit

            #region DateEdit
            else if (vrpControl is DateEdit)
            {
                // Convert.ToDateTime turns null into DateTime.MinValue, so both null and the
                // minimum date empty the editor. Only the date part is kept, and a value whose
                // date equals the fixed date in the next test leaves the editor unchanged.
                if (Convert.ToDateTime(vrpValue).Date == DateTime.MinValue.Date)
                {
                    ((DateEdit)vrpControl).EditValue = null;
                }
                else if (Convert.ToDateTime(vrpValue).Date != new DateTime(2100, 1, 1))
                {
                    ((DateEdit)vrpControl).DateTime = Convert.ToDateTime(vrpValue).Date;
                }
            }
            #endregion DateEdit

            #region CheckEdit
            else if (vrpControl is CheckEdit)
            {
                ((CheckEdit)vrpControl).Checked = Convert.ToBoolean(vrpValue);
            }
            #endregion CheckEdit

            #region CalcEdit
            else if (vrpControl is CalcEdit)
            {
                // Null leaves the editor empty rather than 0, so it is read back as null.
                ((CalcEdit)vrpControl).EditValue = vrpValue != null ? (object)Convert.ToDecimal(vrpValue) : null;
            }
            #endregion CalcEdit

            #region UC_BaseList
            else if (vrpControl is UC_BaseList)
            {
                ((UC_BaseList)vrpControl).MainBindingSource.DataSource = vrpValue;
            }

            #endregion UC_BaseList

            #region LookupEdit
            else if (vrpControl is LookUpEdit)
            {
                int vrlId;
                // Convert.ToString turns null into an empty string, which fails the parse, so null
                // reaches the else branch and clears the editor. Zero means no selection; any
                // other number is passed as the original object, not the parsed int, so a long 12
                // stays a long.
                if (int.TryParse(Convert.ToString(vrpValue), out vrlId))
                {
                    if (vrlId == 0)
                    {
                        ((LookUpEdit)vrpControl).EditValue = null;
                    }
                    else
                    {
                        ((LookUpEdit)vrpControl).EditValue = vrpValue;
                    }
                }
                else
                {
                    ((LookUpEdit)vrpControl).EditValue = vrpValue;
                }
            }
            #endregion LookupEdit

            #region Other Edit
            else
            {
                ((BaseEdit)vrpControl).EditValue = vrpValue;
            }
            #endregion Other Edit
        }

        /// <summary>
        /// Pobranie wartości z kontrolki
        /// </summary>
        /// <param name="vrpControl">Kontrolka</param>
        /// <returns>Wartość</returns>
        public virtual object GetValueFromControl(Control vrpControl)
        {

            #region DictionaryEnumLookUpEdit
            if (vrpControl is Cl_DictionaryEnumLookUpEdit)
            {
                // This is the int the setter stored, or null when the text it was given was not an
                // integer.
                return ((Cl_DictionaryEnumLookUpEdit)vrpControl).EditValue;
            }
            #endregion DictionaryEnumLookUpEdit

            #region TextEdit, MemoEdit
            else if (vrpControl.GetType() == typeof(TextEdit) || vrpControl.GetType() == typeof(MemoEdit))
            {
                // As in the setter, only these exact types match, so editors derived from TextEdit
                // fall through to later branches. Trailing whitespace is removed, so "abc  " reads
                // as "abc", and an empty editor gives an empty string, not null.
                return vrpControl.Text.TrimEnd();
            }
            #endregion TextEdit, MemoEdit

            #region ColorEdit
            else if (vrpControl is ColorEdit)
            {
                // Returns the ARGB integer the setter expects, so a color round-trips through an
                // int property.
                return ((ColorEdit)vrpControl).Color.ToArgb();
            }
            #endregion ColorEdit

            #region ComboBoxEdit
            else if (vrpControl is ComboBoxEdit)
            {
                // Adds back the one the setter subtracts: a stored 3 selects index 2 and reads
                // back as 3. No selection (index -1) reads as 0, and the setter turns null or 0
                // into index -1.
                return ((ComboBoxEdit)vrpControl).SelectedIndex + 1;
            }
            #endregion ComboBoxEdit

            #region CheckEdit
            else if (vrpControl is CheckEdit)
            {
                // The setter maps null to false through Convert.ToBoolean, so null reads back as
                // false.
                return ((CheckEdit)vrpControl).Checked;
            }
            #endregion CheckEdit

            #region CalcEdit
            else if (vrpControl is CalcEdit)
            {
                return ((CalcEdit)vrpControl).EditValue;
            }
            #endregion CalcEdit

            #region DateEdit
            else if (vrpControl is DateEdit)
            {
                // Only the date part is returned, which matches the setter.
                return ((DateEdit)vrpControl).DateTime.Date;
            }
            #endregion DateEdit

            #region UC_FilterableList
            else if (vrpControl is UC_FilterableBaseList)
            {
                // Looks up GetAllEntities by name on the runtime type and calls it with no
                // arguments. If that type has no public method of that name, GetMethod returns
                // null and the call throws NullReferenceException.
                return vrpControl.GetType().GetMethod("GetAllEntities").Invoke(vrpControl, null);
            }
            #endregion UC_FilterableList

            #region Other Edit
            else
            {
                // Any control not matched above must derive from BaseEdit, or the cast throws
                // InvalidCastException. The setter's last branch has the same requirement.
                return ((BaseEdit)vrpControl).EditValue;
            }
            #endregion Other Edit
        }

        #endregion public methods
    }
}
