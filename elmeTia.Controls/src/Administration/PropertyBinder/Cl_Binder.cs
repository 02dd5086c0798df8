/*
 * Keeps a map from settings controls to parameter names and copies values between the controls and
 * the parameter store in either direction. Bind returns the binder itself, so calls can be
 * chained. Values always go into the store as strings, and SaveParameters persists the store.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using elmeTia.Controls.BaseForms.Utilities.ControlEntityConnections;
using elmeTia.Utilities.Parameter;

namespace elmeTia.Controls.Administration.PropertyBinder
{
    /// <summary>
    /// Wiąże kontrolki okna ustawień z parametrami programu (po nazwie parametru).
    /// </summary>
    public class Cl_Binder : I_Bindable<Control>
    {
        private readonly Cl_ParameterBase vrcParameters;
        private readonly Dictionary<Control, string> vrcBindings = new Dictionary<Control, string>();
        private readonly Cl_BindHelper vrcBindHelper = new Cl_BindHelper();

        public Cl_Binder(Cl_ParameterBase vrpParameters)
        {
            vrcParameters = vrpParameters;
        }

        public I_Bindable<Control> Bind(Control vrpControl, string vrpParameterName)
        {
            // Dictionary.Add throws if the same control is bound twice. Different controls may
            // still share one parameter name.
            vrcBindings.Add(vrpControl, vrpParameterName);
            return this;
        }

        public void ConnectControlValuesToParameters()
        {
            // Each control value passes through Convert.ToString before it is stored, so a null
            // control value is saved as an empty string.
            foreach (KeyValuePair<Control, string> vrlBinding in vrcBindings)
                vrcParameters[vrlBinding.Value] = Convert.ToString(vrcBindHelper.GetValueFromControl(vrlBinding.Key));
        }

        public void ConnectParameterValuesToControls()
        {
            foreach (KeyValuePair<Control, string> vrlBinding in vrcBindings)
            {
                object vrlValue = vrcParameters[vrlBinding.Value];
                // A parameter that returns null leaves the control's current value untouched.
                if (vrlValue != null) vrcBindHelper.SetValueToControl(vrlBinding.Key, vrlValue);
            }
        }

        public void SaveParameters()
        {
            vrcParameters.SaveParameters();
        }
    }
}
