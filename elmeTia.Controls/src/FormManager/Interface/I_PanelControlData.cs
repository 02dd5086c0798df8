using System.Collections.Generic;
using System.Xml.Linq;

namespace elmeTia.Controls.FormManager.Interface
{
    /// <summary>
    /// Kontrolka filtra, która sama zapisuje i odtwarza swoje dane w wariancie modułu.
    /// </summary>
    public interface I_PanelControlData
    {
        IEnumerable<XElement> GetControlData();
        void RestoreControlData(XElement vrpValueElement);
    }
}
