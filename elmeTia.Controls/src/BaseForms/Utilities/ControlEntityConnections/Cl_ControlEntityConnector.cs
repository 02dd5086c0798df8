/*
 * Links one control to one entity property through reflection and copies the value either way on
 * demand. ConnectObjectToControl reads the property and hands the raw value to Cl_BindHelper.
 * ConnectControlToObject reads the control through Cl_BindHelper and converts the result to the
 * property's exact type before setting it. Cl_Binder keeps a list of these connectors and calls
 * each of them in turn.
 */
#region namespace

using System;
using System.Linq.Expressions;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using elmeTia.Controls.BaseForms.View;

#endregion namespace

namespace elmeTia.Controls.BaseForms.Utilities.ControlEntityConnections
{
    /// <summary>
    /// Klasa umożliwiająca zbindowanie kontrolki z właściwością obiektu
    /// </summary>
    public class Cl_ControlEntityConnector
    {
        #region constructors

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="vrpControl">Kontrolka</param>
        /// <param name="vrpEntityProperty">Właściwość Obiektu</param>
        public Cl_ControlEntityConnector(Control vrpControl, System.Reflection.PropertyInfo vrpEntityProperty)
        {
            // The control and property are fixed here for the connector's lifetime and are not
            // checked. A null control fails only when a copy is attempted, and a null property
            // makes every copy do nothing.
            Control = vrpControl;
            EntityProperty = vrpEntityProperty;
        }
        #endregion constructors

        #region public properties

        protected Control Control {get; private set; }

        protected System.Reflection.PropertyInfo EntityProperty { get; private set; }

        #endregion public properties

        #region public methods

        /// <summary>
        /// Przypisanie wartości wpisanej w kontrolce do właściwości obiektu
        /// </summary>
        /// <param name="vrpEntity">Obiekt</param>
        public virtual bool ConnectControlToObject(object vrpEntity)
        {
            // Both null checks come before the property check, so a null entity throws even when
            // there is no property to set.
            if (Control == null || vrpEntity == null)
            {
                throw new ArgumentException("Kontrolka lub obiekt jest nullem");
            }

            if (EntityProperty != null)
            {
                // A new base Cl_BindHelper is created on every call, so overriding its virtual
                // methods in a subclass does not change what this connector reads or writes.
                var vrlValue = new Cl_BindHelper().GetValueFromControl(Control);
                // Types are matched exactly, so an enum or any other unlisted type falls to the
                // last branch. For non-nullable targets, Convert maps null to the type's default:
                // a null from an empty CalcEdit becomes 0 for an int property.
                if (EntityProperty.PropertyType == typeof(bool))
                {
                    EntityProperty.SetValue(vrpEntity, Convert.ToBoolean(vrlValue), null);
                }
                else if (EntityProperty.PropertyType == typeof(byte))
                {
                    EntityProperty.SetValue(vrpEntity, Convert.ToByte(vrlValue), null);
                }
                else if (EntityProperty.PropertyType == typeof(int))
                {
                    EntityProperty.SetValue(vrpEntity, Convert.ToInt32(vrlValue), null);
                }
                else if (EntityProperty.PropertyType == typeof(long))
                {
                    EntityProperty.SetValue(vrpEntity, Convert.ToInt64(vrlValue), null);
                }
                else if (EntityProperty.PropertyType == typeof(short))
                {
                    EntityProperty.SetValue(vrpEntity, Convert.ToInt16(vrlValue), null);
                }
                else if (EntityProperty.PropertyType == typeof(decimal))
                {
                    EntityProperty.SetValue(vrpEntity, Convert.ToDecimal(vrlValue), null);
                }
                else if (EntityProperty.PropertyType == typeof(DateTime))
                {
                    EntityProperty.SetValue(vrpEntity, Convert.ToDateTime(vrlValue), null);
                }
                else if (EntityProperty.PropertyType == typeof(string))
                {
                    // Convert.ToString gives an empty string, not null, when the control value is
                    // null.
                    EntityProperty.SetValue(vrpEntity, Convert.ToString(vrlValue), null);
                }
                else if (EntityProperty.PropertyType == typeof(bool?))
                {
                    // Nullable targets keep null as null, and only non-null values are converted.
                    // A text editor returns an empty string rather than null, so an empty TextEdit
                    // bound to an int? reaches Convert.ToInt32 and throws FormatException.
                    EntityProperty.SetValue(vrpEntity, vrlValue != null ? (bool?)Convert.ToBoolean(vrlValue) : null, null);
                }
                else if (EntityProperty.PropertyType == typeof(byte?))
                {
                    EntityProperty.SetValue(vrpEntity, vrlValue != null ? (byte?)Convert.ToByte(vrlValue) : null, null);
                }
                else if (EntityProperty.PropertyType == typeof(int?))
                {
                    EntityProperty.SetValue(vrpEntity, vrlValue != null ? (int?)Convert.ToInt32(vrlValue) : null, null);
                }
                else if (EntityProperty.PropertyType == typeof(long?))
                {
                    EntityProperty.SetValue(vrpEntity, vrlValue != null ? (long?)Convert.ToInt64(vrlValue) : null, null);
                }
                else if (EntityProperty.PropertyType == typeof(short?))
                {
                    EntityProperty.SetValue(vrpEntity, vrlValue != null ? (short?)Convert.ToInt16(vrlValue) : null, null);
                }
                else if (EntityProperty.PropertyType == typeof(decimal?))
                {
                    EntityProperty.SetValue(vrpEntity, vrlValue != null ? (decimal?)Convert.ToDecimal(vrlValue) : null, null);
                }
                else if (EntityProperty.PropertyType == typeof(DateTime?))
                {
                    EntityProperty.SetValue(vrpEntity, vrlValue != null ? (DateTime?)Convert.ToDateTime(vrlValue) : null, null);
                }
                else
                {
                    // The control value is set unchanged, so it must already be assignable to the
                    // property type, or SetValue throws ArgumentException.
                    EntityProperty.SetValue(vrpEntity, vrlValue, null);
                }
            }
            // Every call that reaches this line returns false, and Cl_Binder ignores the result.
            return false;
        }

        /// <summary>
        /// Przypisanie wartości właściwości bindowanego obiektu do kontrolki
        /// </summary>
        /// <param name="vrpEntity">Obiekt</param>
        public virtual void ConnectObjectToControl(object vrpEntity)
        {
            if (Control == null || vrpEntity == null)
            {
                throw new ArgumentException("Kontrolka lub encja jest nullem");
            }

            // Without a property nothing is written, so the control keeps its current value.
            if (EntityProperty != null)
            {
                // A null property value is passed on too, so it clears the value an earlier
                // entity left in the control.
                var vrlValue = EntityProperty.GetValue(vrpEntity, null);
                new Cl_BindHelper().SetValueToControl(Control, vrlValue);
            }
        }
        #endregion public methods
    }
}
