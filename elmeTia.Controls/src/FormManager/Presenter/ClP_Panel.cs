/*
 * Saves and restores the filter values of a panel as XML. GetModuleFilters walks the direct
 * children of a group control and writes one Filter element for each supported control. Controls
 * implementing I_PanelControlData supply their own data, a DateEdit writes a short date and a
 * LookUpEdit writes its edit value. RestoreModuleFromData parses the module's Data string and, for
 * each Filters element, finds every named control anywhere on the panel and puts its value back.
 * IsBeingRestored is set on the view while restoring and is cleared in finally, even when parsing
 * fails.
 */
using DevExpress.XtraEditors;
using elmeTia.Controls.FormManager.Interface;
using System;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace elmeTia.Controls.FormManager.Presenter
{
    public class ClP_Panel
    {
        private I_BasePanel vrcView;

        #region Constructors
        public ClP_Panel(I_BasePanel vrpView)
        {
            this.vrcView = vrpView;
        }
        #endregion

        /// <summary>
        /// Data must be XML whose root has child elements. Only children named Filters are used and
        /// the rest are ignored. Parse errors reach the caller.
        /// </summary>
        public void RestoreModuleFromData()
        {
            vrcView.IsBeingRestored = true;
            try
            {
                if (vrcView.Module != null && vrcView.Module.Data != null && vrcView.Module.Data != String.Empty)
                {
                    XElement vrlModuleData = XElement.Parse(vrcView.Module.Data);
                    foreach (XElement vrlXmlElement in vrlModuleData.Elements())
                    {
                        switch (vrlXmlElement.Name.ToString())
                        {
                            default:
                                if (vrlXmlElement.Name.ToString() == "Filters") RestoreFiltersData(vrlXmlElement);
                                break;
                        }
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                vrcView.IsBeingRestored = false;
            }
        }

        /// <summary>
        /// Pobiera dane kontrolek na panelu znajdujących się w GroupBox'ie i zwraca
        /// w formie struktury XML.
        /// Zwraca
        ///     "Filters"
        ///         element "Filter"
        ///             atrybut "name" - nazwa kontrolki z formularza
        ///             element "ControlName" - nazwa kontrolki
        ///             element "ControlType" - pełna nazwa klasy kontrolki
        ///             element "Value" - wartość kontrolki
        /// </summary>
        /// <param name="vrpGroup">GroupControl ze wszystkimi kontrolkami</param>
        /// <returns></returns>
        public XElement GetModuleFilters(GroupControl vrpGroup)
        {
            XElement vrlXmlModuleFilters = new XElement("Filters");
            // Only direct children of the group are visited, so controls inside nested containers
            // are not saved. The order of checks matters: a control implementing
            // I_PanelControlData is saved through that interface even if it is also a DateEdit or
            // LookUpEdit.
            foreach (Control vrlControl in vrpGroup.Controls)
            {
                if (vrlControl is I_PanelControlData)
                {
                    XElement vrlXmlModuleFilter = new XElement("Filter",
                                                               new XAttribute("name", vrlControl.Name),
                                                               new XElement("ControlName", vrlControl.Name),
                                                               new XElement("ControlType", vrlControl.GetType().ToString()));

                    //IPanelControlData
                    XElement vrlXmlModuleFilterValue = new XElement("Value");
                    foreach (XElement vrlXmlElement in (vrlControl as I_PanelControlData).GetControlData())
                        vrlXmlModuleFilterValue.Add(vrlXmlElement);
                    vrlXmlModuleFilter.Add(vrlXmlModuleFilterValue);

                    vrlXmlModuleFilters.Add(vrlXmlModuleFilter);
                }
                else if (vrlControl is DateEdit)
                {
                    // An empty date is saved as an empty value, so it is restored empty.
                    object vrlDate = (vrlControl as DateEdit).EditValue;

                    // The date is written in the current culture's short date format and restored
                    // by assigning that string back to EditValue.
                    XElement vrlXmlModuleFilter = new XElement("Filter",
                                                               new XAttribute("name", vrlControl.Name),
                                                               new XElement("ControlName", vrlControl.Name),
                                                               new XElement("ControlType", vrlControl.GetType().ToString()),
                                                               new XElement("Value", vrlDate == null ? String.Empty : Convert.ToDateTime(vrlDate).ToShortDateString()));
                    vrlXmlModuleFilters.Add(vrlXmlModuleFilter);
                }
                else if (vrlControl is LookUpEdit)
                {
                    XElement vrlXmlModuleFilter = new XElement("Filter",
                                                                new XAttribute("name", vrlControl.Name),
                                                                new XElement("ControlName", vrlControl.Name),
                                                                new XElement("ControlType", vrlControl.GetType().ToString()),
                                                                new XElement("Value", (vrlControl as LookUpEdit).EditValue));
                    vrlXmlModuleFilters.Add(vrlXmlModuleFilter);
                }
            }
            return vrlXmlModuleFilters;
        }

        /// <summary>
        /// Each Filter must contain ControlName, ControlType and Value elements. ControlType is
        /// read but not used for matching. Find searches the whole panel recursively and the first
        /// match is used; names not found are skipped.
        /// </summary>
        private void RestoreFiltersData(XElement vrpFilters)
        {
            foreach (XElement vrlXmlFilter in vrpFilters.Elements())
            {
                string vrlControlName = vrlXmlFilter.Element("ControlName").Value;
                string vrlControlType = vrlXmlFilter.Element("ControlType").Value;
                string vrlValue = vrlXmlFilter.Element("Value").Value;

                Control vrlControl = ((Control)vrcView).Controls.Find(vrlControlName, true).FirstOrDefault();
                if (vrlControl != null)
                {
                    if (vrlControl is I_PanelControlData)
                    {
                        (vrlControl as I_PanelControlData).RestoreControlData(vrlXmlFilter.Element("Value"));
                    }
                    else if (vrlControl is DateEdit)
                    {
                        (vrlControl as DateEdit).EditValue = vrlValue;
                    }
                    else if (vrlControl is LookUpEdit)
                    {
                        (vrlControl as LookUpEdit).EditValue = vrlValue;
                    }
                }
            }
        }
    }
}
