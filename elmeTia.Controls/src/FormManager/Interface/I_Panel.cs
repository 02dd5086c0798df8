/*
 * Operations a module panel offers: export, refresh, record count, the filters group, and its
 * filters and layout as XML elements.
 */
using System.Xml.Linq;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;

namespace elmeTia.Controls.FormManager.Interface
{
    /// <summary>
    /// Operacje panelu modułu programu.
    /// </summary>
    public interface I_Panel
    {
        void Export();
        BarManager GetBarManager();
        XElement GetModuleFilters();
        XElement GetModuleLayout();
        int GetRecordsNumber();
        void RefreshPanel();
        GroupControl GetFiltersGroup();
    }
}
