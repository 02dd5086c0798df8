/*
 * Base panel for a module opened from the menu. It holds the module and passes the program id and
 * module id down to every nested I_ViewControl that Cl_ControlHelper finds on it. It also exposes
 * two designer flags and, only when the panel also implements I_Panel, that panel's bar manager.
 * Set Module before ProgramId, because the ProgramId setter reads Module at that moment to fill in
 * each grid's ModuleId.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using elmeTia.Controls.FormManager.Helper;
using elmeTia.Controls.FormManager.Interface;
using elmeTia.Controls.MenuManager.Entity;
using elmeTia.Controls.MenuManager.Interface;
using elmeTia.Controls.ViewControl.Interface;

namespace elmeTia.Controls.FormManager.View
{
    /// <summary>
    /// Bazowy panel modułu otwieranego z menu w głównej formie programu.
    /// </summary>
    public class UC_Panel : XtraUserControl, IDXControl, I_BasePanel
    {
        private int vrcProgramId;

        #region Properties

        [Browsable(false)]
        public ClE_Module Module { get; set; }

        /// <summary>
        /// Ustawia program (i moduł) wszystkim gridom z widokami na panelu.
        /// </summary>
        [Browsable(false)]
        public int ProgramId
        {
            get { return vrcProgramId; }
            set
            {
                vrcProgramId = value;
                // ViewControls builds its list anew on every read, so only view controls already
                // on the panel at this moment receive the ids.
                foreach (I_ViewControl vrlViewControl in ViewControls)
                {
                    vrlViewControl.ProgramId = value;
                    // With no module set, every grid gets ModuleId 0.
                    vrlViewControl.ModuleId = Module != null ? Module.Id : 0;
                }
            }
        }

        [Browsable(false)]
        public IEnumerable<I_ViewControl> ViewControls
        {
            get { return Cl_ControlHelper.GetControls<I_ViewControl>(this); }
        }

        [Category("elmeTia"), DefaultValue(true)]
        public bool ShowExportButton { get; set; } = true;

        [Category("elmeTia"), DefaultValue(true)]
        public bool ShowRecordsCount { get; set; } = true;

        [Browsable(false)]
        public bool IsBeingRestored { get; set; }

        /// <summary>
        /// BarManager panelu, którego paski są łączone z paskami głównej formy.
        /// </summary>
        [Browsable(false)]
        public BarManager PanelBarManager
        {
            // Panels that do not implement I_Panel return null here.
            get { return this is I_Panel ? ((I_Panel)this).GetBarManager() : null; }
        }

        Control IDXControl.Control
        {
            get { return this; }
        }

        #endregion
    }
}
