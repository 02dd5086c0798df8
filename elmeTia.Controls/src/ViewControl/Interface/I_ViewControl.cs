/*
 * Contract for a control that shows a grid with views saved per user, and that also carries the
 * view option permissions. It exposes the owning module and program ids, a check for whether the
 * call is on the control's thread plus Invoke, and conversion of grid layouts to bytes and back.
 * It also covers opening a view through ShowView, saving, and export to PDF, CSV, RTF, text and
 * XLS streams.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DevExpress.Utils.Serializing;
using elmeTia.Controls.ViewControl.Entity;
using elmeTia.Controls.ViewControl.Utilities;

namespace elmeTia.Controls.ViewControl.Interface
{
    /// <summary>
    /// Grid z widokami zapisywanymi dla użytkownika.
    /// </summary>
    public interface I_ViewControl : I_AllowChangeProperties
    {
        int ModuleId { get; set; }
        int ProgramId { get; set; }
        bool Enabled { get; set; }
        bool InvokeRequired { get; }
        object Invoke(Delegate vrpMethod);
        string Name { get; }
        bool IsViewControl { get; }
        bool LoadInThread { get; }
        bool IsControlDisposed { get; }
        bool SaveAs { get; set; }
        bool IsRestored { get; set; }
        Cl_ViewControlManager ViewControlManager { get; }

        IDictionary<string, ISupportXtraSerializer> GetViewsToSave();
        byte[] GetGridData(ISupportXtraSerializer vrpGrid);
        byte[] GetGridData();
        void RestoreViewControlData(ISupportXtraSerializer vrpGrid, byte[] vrpData);
        void RestoreGridData(byte[] vrpData);
        /// <summary>
        /// The parameters match those of the Frm_ViewGrid and Frm_ViewPivotGrid constructors.
        /// </summary>
        bool ShowView(ClE_View vrpView, ISupportXtraSerializer vrpGrid, byte[] vrpDefaultData, bool vrpCanEditRange, byte[] vrpDataToLoad);
        void Save();

        void ExportToPdf(Stream vrpStream);
        void ExportToCsv(Stream vrpStream);
        void ExportToRtf(Stream vrpStream);
        void ExportToText(Stream vrpStream);
        void ExportToXls(Stream vrpStream);
    }
}
