/*
 * Persists a module and its grid views from the save dialog. Save updates the current module and
 * its order for the current user, then lets each view control save itself. SaveAs stores a new
 * module, reloads the module list to get the saved entry, and copies every grid view of the panel
 * to it. The check methods test name uniqueness and whether a default module or default submodule
 * already exists.
 */
using elmeTia.Controls.FormManager.Interface;
using elmeTia.Controls.FormManager.Utilities;
using elmeTia.Controls.MenuManager.Business;
using elmeTia.Controls.MenuManager.Entity;
using elmeTia.Controls.MenuManager.Utilities;
using elmeTia.Controls.ViewControl.Entity;
using elmeTia.Controls.ViewControl.Manager;
using elmeTia.Controls.ViewControl.Utilities;
using elmeTia.Utilities;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace elmeTia.Controls.FormManager.Presenter
{
    public class ClP_SaveModule
    {
        private I_SaveModule vrcView;

        #region Constructors
        public ClP_SaveModule(I_SaveModule vrpView)
        {
            vrcView = vrpView;
        }
        #endregion

        #region Public methods

        public void SaveModule()
        {
            if (vrcView.SaveType == E_SaveVariant.Save)
            {
                vrcView.Module.Edit = true;
                ClM_Modules.ModuleSave(vrcView.Module);
                ClM_Modules.ModuleOrderSave(vrcView.Module, Cl_ProgramProperties.vrsUserId);

                // SaveAs is turned off only around each Save call and set back to true in finally,
                // even when Save throws.
                foreach (var vrlControl in vrcView.Panel.ViewControls)
                {
                    try
                    {
                        vrlControl.SaveAs = false;
                        vrlControl.Save();
                    }
                    finally
                    {
                        vrlControl.SaveAs = true;
                    }
                }
            }
            else if (vrcView.SaveType == E_SaveVariant.SaveAs)
            {
                vrcView.NewModule.Edit = false;
                // A copy of a submodule becomes its sibling, while a copy of a top-level module
                // becomes its child.
                if (vrcView.Module.Type == (short)E_Module.Submodule) vrcView.NewModule.ParentId = vrcView.Module.ParentId;
                else vrcView.NewModule.ParentId = vrcView.Module.Id;
                ClM_Modules.ModuleSave(vrcView.NewModule);

                // The saved module is reloaded, and its Default and DefaultForModule flags are
                // copied from the dialog before its order is saved. First throws if the new id is
                // not in the list.
                List<ClE_Module> vrlModules = Cl_MenuManager.GetModules(vrcView.ProgramId);
                ClE_Module vrlNewModule = vrlModules.First(x => x.Id == vrcView.NewModule.Id);
                vrlNewModule.DefaultForModule = vrcView.NewModule.DefaultForModule;
                vrlNewModule.Default = vrcView.NewModule.Default;
                ClM_Modules.ModuleOrderSave(vrlNewModule, Cl_ProgramProperties.vrsUserId);

                ClM_ModuleView vrlModuleView = new ClM_ModuleView();
                foreach (var vrlControl in vrcView.Panel.ViewControls)
                {
                    // Each view returned by GetViewsToSave becomes one record keyed by the new
                    // module id, the grid's parent name, the grid control name and the view name.
                    var vrlModuleViews = vrlControl.GetViewsToSave();
                    foreach (var item in vrlModuleViews)
                    {
                        ClE_ModuleView vrlSaveView = new ClE_ModuleView
                        {
                            ModuleId = vrlNewModule.Id,
                            ParentName = new Cl_GridHelper().GetParentName(vrlControl as Control),
                            GridControlName = (vrlControl as Control).Name,
                            Name = item.Key,
                            DefaultData = vrlControl.GetGridData(item.Value)
                        };
                        vrlModuleView.ModuleViewSave(vrlSaveView);
                    }
                }
            }
        }

        /// <summary>
        /// Returns false when another module of the program already has the name. Under SaveAs the
        /// current module's own name also counts as taken: keeping the current name passes with
        /// Save but fails with SaveAs.
        /// </summary>
        public bool CheckNameAvailability(string vrpName)
        {
            List<ClE_Module> vrlModules = ClM_Modules.ModulesGet(vrcView.ProgramId);

            int vrlCount = vrlModules.Count(vrlItem =>
                   (vrlItem.Name == vrpName && vrlItem.Id != vrcView.Module.Id)
                || (vrlItem.Name == vrpName && vrlItem.Id == vrcView.Module.Id && vrcView.SaveType == E_SaveVariant.SaveAs)
                );
            if (vrlCount > 0) return false;

            return true;
        }

        /// <summary>
        /// True when another module or submodule in ModuleList is marked Default. Under SaveAs the
        /// current module counts too, since the copy would be a second default.
        /// </summary>
        public bool ExistDefaultModule()
        {
            bool vrlResult = false;
            if (vrcView.ModuleList.Any(x =>
                x.Default == true && (x.Type == (short)E_Module.Module || x.Type == (short)E_Module.Submodule) 
                && (x.Id != vrcView.Module.Id || (x.Id == vrcView.Module.Id && vrcView.SaveType == E_SaveVariant.SaveAs))
                )) vrlResult = true;

            return vrlResult;
        }

        /// <summary>
        /// Same rule as ExistDefaultModule, but for the DefaultForModule flag and among submodules
        /// only.
        /// </summary>
        public bool ExistDefaultForModule()
        {
            bool vrlResult = false;
            if (vrcView.ModuleList.Any(x =>
                x.DefaultForModule == true && x.Type == (short)E_Module.Submodule
                && (x.Id != vrcView.Module.Id || (x.Id == vrcView.Module.Id && vrcView.SaveType == E_SaveVariant.SaveAs))
                )) vrlResult = true;

            return vrlResult;
        } 
        #endregion
    }
}
