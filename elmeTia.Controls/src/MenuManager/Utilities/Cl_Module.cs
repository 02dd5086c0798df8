/*
 * Wraps a module entry for the menu. It builds the module's control by reflection from ControlName
 * and keeps its Cl_Submodule wrappers. It also keeps the navigation element and NavBarGroup it is
 * shown in. Clicks on its bar sub-item or nav bar link are turned into its own ModuleClick event.
 */
using System;
using System.Collections.Generic;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraNavBar;
using elmeTia.Controls.MenuManager.Entity;
using elmeTia.Controls.MenuManager.Interface;
using elmeTia.Controls.Utilities;
using elmeTia.Utilities.Extensions;
using elmeTia.Controls.FormManager.View;

namespace elmeTia.Controls.MenuManager.Utilities
{
    public class Cl_Module : I_Module
    {
        public delegate void ModuleClickEventHandler(object sender);

        private List<Cl_Submodule> vrcSubmodules;
        private NavElement vrcNavElement;
        private NavBarGroup vrcNavBarGroup;

        public Cl_Module(ClE_Module vrpModule)
        {
            Module = vrpModule;
            vrcSubmodules = new List<Cl_Submodule>();
        }

        public event ModuleClickEventHandler ModuleClick;

        /// <summary>
        /// Handlers always receive this wrapper as sender, whatever was passed in, so subscribers
        /// can call CreateControl or GetModuleId on it.
        /// </summary>
        private void OnModuleClick(object sender)
        {
            if (ModuleClick != null)
            {
                ModuleClick(this);
            }
        }

        public IDXControl CreateControl()
        {
            IDXControl vrlControl = null;

            try
            {
                // Passing true makes a name that cannot be resolved throw a TypeLoadException
                // instead of returning null. The name must be assembly-qualified unless the type
                // lives in the calling assembly or mscorlib.
                System.Type vrlType = System.Type.GetType(Module.ControlName, true);
                // Only a public parameterless constructor is accepted; any other signature leads
                // to the error branch below.
                var vrlConstructor = vrlType.GetConstructor(System.Type.EmptyTypes);

                if (vrlConstructor == null)
                {
                    Cl_Message.Messages.Error(Cl_Utilities.vrsConstructorParameterNumberError);
                    // This exception is caught by the general catch below, so the caller gets null
                    // after the messages are shown.
                    throw new ApplicationException();
                }

                // A created object that does not implement IDXControl becomes null here, and that
                // null is returned without a message.
                vrlControl = vrlConstructor.Invoke(null) as IDXControl;
                SetControlData(vrlControl);
            }
            catch (TypeLoadException vrlException)
            {
                Cl_Message.Messages.Error(vrlException.Message);
                return null;
            }
            catch (Exception vrlException)
            {
                Cl_Message.Messages.Error(vrlException.Message);
                return null;
            }

            return vrlControl;
        }

        public void AddSubmodules(List<ClE_Module> vrpList)
        {
            Cl_Submodule vrlSubmodule;

            foreach (var item in vrpList)
            {
                vrlSubmodule = new Cl_Submodule(item);
                vrcSubmodules.Add(vrlSubmodule);
            }
        }

        private void SetControlData(IDXControl vrpControl)
        {
            // Only UC_Panel controls receive the module entry, its ProgramId and SaveAs set on
            // their view controls. Other IDXControl types are left as constructed.
            var vrlControl = vrpControl as UC_Panel;

            if (vrlControl == null)
                return;

             vrlControl.Module = Module;
             vrlControl.ProgramId = Module.ProgramId;
             vrlControl.ViewControls.Foreach(x => x.SaveAs = true);
        }

        public string GetControlName()
        {
            return Module.ControlName;
        }


        public int GetModuleId()
        {
            return Module.Id;
        }


        public void BarSubItem_Popup(object sender, EventArgs e)
        {
        }

        public void BarSubItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Open bar menus are closed first, before the module is reported as clicked.
            e.Item.Manager.CloseMenus();
            OnModuleClick(this);
        }

        public void NavBarItem_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            OnModuleClick(this);
        }

        public NavElement NavigationLink
        {
            get { return vrcNavElement; }
            set { vrcNavElement = value; }
        }

        public NavBarGroup NavBarGroup
        {
            get { return vrcNavBarGroup; }
            set { vrcNavBarGroup = value; }
        }

        public List<Cl_Submodule> Submodules
        {
            get { return vrcSubmodules; }
        }

        public ClE_Module Module { get; set; }
        public bool Default {get { return Module.Default; }}
        public short Type {get { return Module.Type; }}
    }
}
