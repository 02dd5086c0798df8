/*
 * Wraps a submodule entry and builds its control by reflection from ControlName, the same way as
 * Cl_Module. It keeps the navigation element it is shown in. It raises ModuleClick with itself as
 * sender when its nav bar link or bar button is clicked. It has no children and no NavBarGroup of
 * its own.
 */
using System;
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
    public class Cl_Submodule : I_Module
    {
        public delegate void ModuleClickEventHandler(object sender);

        private NavElement vrcNavElement;

        public Cl_Submodule(ClE_Module vrpModule)
        {
            Submodule = vrpModule;
        }

        public event ModuleClickEventHandler ModuleClick;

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
                // An unresolvable name throws TypeLoadException, which the first catch turns into
                // an error message and a null result.
                System.Type vrlType = System.Type.GetType(Submodule.ControlName, true);
                var vrlConstructor = vrlType.GetConstructor(System.Type.EmptyTypes);

                // Without a public parameterless constructor, the message is shown and the thrown
                // ApplicationException ends in the general catch, so null is returned.
                if (vrlConstructor == null)
                {
                    Cl_Message.Messages.Error(Cl_Utilities.vrsConstructorParameterNumberError);
                    throw new ApplicationException();
                }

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

        private void SetControlData(IDXControl vrpControl)
        {
            // A control that is not a UC_Panel is returned without module data; a UC_Panel gets
            // this submodule entry as its Module.
            var vrlControl = vrpControl as UC_Panel;

            if (vrlControl == null)
                return;

            vrlControl.Module = Submodule;
            vrlControl.ProgramId = Submodule.ProgramId;
            vrlControl.ViewControls.Foreach(x => x.SaveAs = true);
        }

        public string GetControlName()
        {
            return Submodule.ControlName;
        }

        public int GetModuleId()
        {
            return Submodule.Id;
        }

        public void NavBarItem_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            OnModuleClick(this);
        }

        /// <summary>
        /// Unlike Cl_Module's bar handler, this one raises the event without closing open bar
        /// menus.
        /// </summary>
        public void BarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            OnModuleClick(this);
        }

        public NavElement NavigationLink
        {
            get { return vrcNavElement; }
            set { vrcNavElement = value; }
        }

        public ClE_Module Submodule { get; set; }
        public bool Default {get { return Submodule.Default; }}
        public short Type {get { return Submodule.Type; }}
    }
}
