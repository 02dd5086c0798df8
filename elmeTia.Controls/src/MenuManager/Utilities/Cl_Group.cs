/*
 * Wraps a group entry together with the Cl_Module wrappers built for its modules and the
 * NavBarGroup it is shown in.
 */
using System.Collections.Generic;
using DevExpress.XtraNavBar;
using elmeTia.Controls.MenuManager.Entity;

namespace elmeTia.Controls.MenuManager.Utilities
{
    public class Cl_Group
    {
        private List<Cl_Module> vrcModules;
        private NavBarGroup vrcNavBarGroup;

        public Cl_Group(ClE_Module vrpGroup)
        {
            Group = vrpGroup;
            vrcModules = new List<Cl_Module>();
        }

        /// <summary>
        /// Wraps each entry in a new Cl_Module and appends it. Nothing is cleared first, so calling
        /// this twice with the same list duplicates the modules.
        /// </summary>
        public void AddModules(List<ClE_Module> vrpList)
        {
            Cl_Module vrlModule;

            foreach (var item in vrpList)
            {
                vrlModule = new Cl_Module(item);
                vrcModules.Add(vrlModule);
            }
        }

        public ClE_Module Group { get; set; }

        public NavBarGroup NavBarGroup
        {
            get { return vrcNavBarGroup; }
            set { vrcNavBarGroup = value; }
        }

        public List<Cl_Module> Modules { get { return vrcModules; } }
    }
}
