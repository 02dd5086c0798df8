/*
 * Shows module screens inside the main form's panel and keeps a back/forward history of them. The
 * constructor subscribes to the click event of every module and submodule in the given groups. A
 * click resolves the module to a control: either a panel taken from history or a new one from
 * CreateControl. Panels replace whatever sits in the main panel, their toolbars are merged into
 * the main bar manager and the form title is rebuilt, while forms open as modal dialogs. The
 * history settings are read from the main form when this object is constructed, so
 * MaxHistoryPositions and RememberHistory must be set before then.
 */
using DevExpress.XtraEditors;
using elmeTia.Controls.FormManager.View;
using elmeTia.Controls.MenuManager.Interface;
using elmeTia.Controls.MenuManager.Utilities;
using elmeTia.Controls.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace elmeTia.Controls
{
    public class Cl_PanelManager
    {
        private Frm_MainBaseForm vrcMainForm;
        /// <summary>
        /// Holds panels already shown. It is sized from the main form's MaxHistoryPositions and is
        /// consulted for reuse and navigation only when vrcRememberHistory is true.
        /// </summary>
        private FormManager.Cl_PanelHistoryManager vrcPanelHistoryManager;
        /// <summary>
        /// Copied once from the main form. When false, a replaced panel is disposed and every
        /// module click creates a new control.
        /// </summary>
        private bool vrcRememberHistory;
        /// <summary>
        /// The menu groups whose modules are wired to clicks and searched by GetParentName.
        /// </summary>
        private List<Cl_Group> vrcGroups;

        #region Constructors
        /// <summary>
        /// Module clicks are handled as soon as construction ends, because the subscriptions are
        /// made here.
        /// </summary>
        public Cl_PanelManager(Frm_MainBaseForm vrpMainForm, List<Cl_Group> vrpGroups)
        {
            this.vrcMainForm = vrpMainForm;
            this.vrcGroups = vrpGroups;
            vrcPanelHistoryManager = new FormManager.Cl_PanelHistoryManager(vrcMainForm.MaxHistoryPositions);
            this.vrcRememberHistory = vrcMainForm.RememberHistory;
            AddModuleEvent();
        } 
        #endregion

        #region Public methods

        /// <summary>
        /// Moves forward in history; with history off, or with nothing ahead, nothing changes.
        /// AddPanel gets false so that navigating does not record a new history entry.
        /// </summary>
        public void ShowNext()
        {
            if (vrcRememberHistory && vrcPanelHistoryManager != null)
            {
                UC_Panel vrlPanel = vrcPanelHistoryManager.GetNextPanel();
                //sprawdzam tak bo dom przypisuje null jak chce pobrac element z pustej listy ;/
                if (vrlPanel != null) AddPanel(vrlPanel, false);
            }
        }

        /// <summary>
        /// Same as ShowNext but moving backward; the panel is shown without being saved to history
        /// again.
        /// </summary>
        public void ShowPrevious()
        {
            if (vrcRememberHistory && vrcPanelHistoryManager != null)
            {
                UC_Panel vrlPanel = vrcPanelHistoryManager.GetPreviousPanel();
                //sprawdzam tak bo dom przypisuje null jak chce pobrac element z pustej listy ;/
                if (vrlPanel != null) AddPanel(vrlPanel, false);
            }
        }

        /// <summary>
        /// Resolves a module to what should be shown. Any error is shown as an error message and is
        /// not rethrown to the caller.
        /// </summary>
        public void ShowControl(I_Module vrpModule)
        {
            try
            {
                //jesli liniaowo - pierwszy submodul, jesli pojedynczo - moduł
                if (vrpModule.Type == (short)E_Module.Module)
                {
                    // A top-level module with a submodule marked DefaultForModule is replaced by
                    // the first such submodule, which then goes through the same resolution.
                    if (((Cl_Module)vrpModule).Submodules.Any(x => x.Submodule.DefaultForModule == true))
                    {
                        I_Module vrlModule = ((Cl_Module)vrpModule).Submodules.First(x => x.Submodule.DefaultForModule == true);
                        ShowControl(vrlModule);
                        return;
                    }
                }

                // With history on, a module already in history reuses its panel by module id, so
                // its state is kept. Otherwise a fresh control is created on every click.
                if (vrcRememberHistory && vrcPanelHistoryManager.IsControlInHistory(vrpModule.GetModuleId()))
                {
                    ShowControl(vrcPanelHistoryManager.GetPanel(vrpModule.GetModuleId()));
                }
                else
                {
                    ShowControl(vrpModule.CreateControl());
                }
            }
            catch (Exception vrlException)
            {
                Cl_Message.Messages.Error(vrlException.Message);
            }
        }

        /// <summary>
        /// Delegates to the history manager, which exists even when history is off.
        /// </summary>
        public E_PositionInHistory GetPositionInHistory()
        {
            return vrcPanelHistoryManager.GetPositionInHistory();
        } 
        #endregion

        #region Private methods

        #region Add modules event
        /// <summary>
        /// Wires each module and submodule present in vrcGroups at construction; entries added to
        /// the lists later get no handler.
        /// </summary>
        private void AddModuleEvent()
        {
            foreach (var vrlGroup in vrcGroups)
            {
                foreach (var vrlModule in vrlGroup.Modules)
                {
                    vrlModule.ModuleClick += new Cl_Module.ModuleClickEventHandler(GetClickedModule);
                    foreach (var vrlSubmodule in vrlModule.Submodules)
                    {
                        vrlSubmodule.ModuleClick += new Cl_Submodule.ModuleClickEventHandler(GetClickedModule);
                    }
                }
            }
        }

        private void GetClickedModule(object sender)
        {
            I_Module vrlModule = sender as I_Module;
            ShowControl(vrlModule);
        } 
        #endregion

        /// <summary>
        /// Panels are docked in the main form; XtraForms open as modal dialogs and are released
        /// when closed; any other control and null are ignored.
        /// </summary>
        private void ShowControl(IDXControl vrpControl)
        {
            try
            {
                if (vrpControl != null)
                {
                    // A panel goes through AddPanel with the form's history flag. The using block
                    // disposes the dialog once ShowDialog returns.
                    if (vrpControl is UC_Panel) AddPanel(vrpControl, vrcRememberHistory);
                    else if (vrpControl is XtraForm) using (XtraForm vrlForm = vrpControl as XtraForm) vrlForm.ShowDialog();
                }
            }
            catch (Exception vrlException)
            {
                Cl_Message.Messages.Error(vrlException.Message);
            }
        }

        /// <summary>
        /// Puts the panel into the main panel unless it is already there, so re-selecting the shown
        /// module only rebuilds the title. ClearMainPanel runs first so the old panel's toolbars
        /// are unmerged while it is still child 0, and the new panel is merged after being added,
        /// because MergeToolbars reads Controls[0]. With vrpRememberHistory false (history
        /// navigation, or history off), the panel is not saved in history again.
        /// </summary>
        private void AddPanel(IDXControl vrpControl, bool vrpRememberHistory)
        {
            if (vrpRememberHistory)
            {
                if (vrcMainForm.MainPanel.Controls.Contains(vrpControl as UC_Panel) == false) //panel nie jest juz ladowany
                {
                    ClearMainPanel();
                    vrcPanelHistoryManager.SaveInHistory(vrpControl as UC_Panel);
                    vrcMainForm.MainPanel.Controls.Add(vrpControl as UC_Panel);
                    vrpControl.Control.Dock = DockStyle.Fill;
                    MergeToolbars(true);
                }
            }
            else if (vrcMainForm.MainPanel.Controls.Contains(vrpControl as UC_Panel) == false)
            {
                ClearMainPanel();
                vrcMainForm.MainPanel.Controls.Add(vrpControl as UC_Panel);
                vrpControl.Control.Dock = DockStyle.Fill;
                MergeToolbars(true);
            }

            //tytul formy
            if ((vrpControl as UC_Panel).Module.Type == (short)E_Module.Module) vrcMainForm.Text = String.Format("{0} {1} - {2}", vrcMainForm.CommonProperties.ProgramName, vrcMainForm.CommonProperties.ProgramVersion, (vrpControl as UC_Panel).Module.Name);
            else
            {
                // For a submodule the title appends the parent's name, giving "Name Version -
                // Submodule (Parent)". If no parent is found, the title has the same form as for a
                // top-level module.
                string vrlParentName = GetParentName((vrpControl as UC_Panel).Module.ParentId);
                if (string.IsNullOrEmpty(vrlParentName)) vrcMainForm.Text = String.Format("{0} {1} - {2}", vrcMainForm.CommonProperties.ProgramName, vrcMainForm.CommonProperties.ProgramVersion, (vrpControl as UC_Panel).Module.Name);
                else vrcMainForm.Text = String.Format("{0} {1} - {2} ({3})", vrcMainForm.CommonProperties.ProgramName, vrcMainForm.CommonProperties.ProgramVersion, (vrpControl as UC_Panel).Module.Name, vrlParentName);
            }
        }

        /// <summary>
        /// Looks only at top-level modules in each group. If more than one group matches the id,
        /// the last one wins; if none matches, an empty string is returned.
        /// </summary>
        private string GetParentName(int vrpParentId)
        {
            string vrlResult = string.Empty;
            foreach (var item in vrcGroups)
            {
                if (item.Modules.Any(x=>x.Module.Id == vrpParentId))
                {
                    vrlResult = item.Modules.First(x => x.Module.Id == vrpParentId).Module.Name;
                }
            }
            return vrlResult;
        }

        #region Clear panel
        private void ClearMainPanel()
        {
            // Unmerges before Clear, while the old panel is still present for MergeToolbars to
            // read. Without history a removed panel is never shown again, so it is released.
            if (vrcMainForm.MainPanel.Controls.Count > 0)
            {
                MergeToolbars(false);
                // The children are copied out before Clear so that they can still be disposed
                // afterwards.
                Control[] vrlPanels = vrcMainForm.MainPanel.Controls.Cast<Control>().ToArray();
                vrcMainForm.MainPanel.Controls.Clear();
                if (!vrcRememberHistory) foreach (Control vrlPanel in vrlPanels) vrlPanel.Dispose();
            }
        } 
        #endregion

        #region Merge to main barManager
        /// <summary>
        /// Bars are paired by BarName: each bar of the panel's own bar manager is matched with the
        /// main form's bar of the same name, and bars with no counterpart are skipped. Merging
        /// first undoes any earlier merge and then hides the panel's bar, so its items appear only
        /// on the main bar. The first child of MainPanel must implement I_BasePanel.
        /// </summary>
        private void MergeToolbars(bool vrpMerge)
        {
            if (vrcMainForm.Controls.Count > 0)
            {
                DevExpress.XtraBars.BarManager vrlPanelBarManager = (vrcMainForm.MainPanel.Controls[0] as FormManager.Interface.I_BasePanel).PanelBarManager;
                if (vrlPanelBarManager != null)
                {
                    // Both managers are initialized before their bars are looked up by name.
                    vrcMainForm.BarManager.ForceInitialize();
                    vrlPanelBarManager.ForceInitialize();
                    foreach (DevExpress.XtraBars.Bar vrlPanelBar in vrlPanelBarManager.Bars)
                    {
                        DevExpress.XtraBars.Bar vrlMainBar = vrcMainForm.BarManager.Bars[vrlPanelBar.BarName];
                        if (vrlMainBar != null)
                        {
                            if (vrpMerge)
                            {
                                vrlMainBar.UnMerge();
                                vrlMainBar.Merge(vrlPanelBar);
                                vrlPanelBar.Visible = false;
                            }
                            else
                            {
                                vrlMainBar.UnMerge();
                            }
                        }
                    }
                }
            }
        } 
        #endregion

        #endregion
    }
}
