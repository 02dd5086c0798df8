/*
 * Presenter that moves menu data between the I_MenuManager view and the ClM_User and ClM_Modules
 * business calls, reading and writing through the view's properties.
 */
using System.Linq;
using elmeTia.Controls.MenuManager.Business;
using elmeTia.Controls.MenuManager.Interface;
using elmeTia.Utilities;

namespace elmeTia.Controls.MenuManager.Presenter
{
    internal class ClP_MenuManager
    {
        private I_MenuManager vrcView;

        public ClP_MenuManager(I_MenuManager vrpView)
        {
            vrcView = vrpView;
        }

        public void LoadUserData()
        {
            // The ConnectionString connection type passes a connection string, every other type passes the
            // shared connection object.
            if (Cl_Connection.ConnectionType == E_ConnectionType.ConnectionString)
                vrcView.UserList = ClM_User.sp_men_UserList(Cl_Connection.ConnectionString);
            else
                vrcView.UserList = ClM_User.sp_men_UserList(Cl_Connection.Connection);
        }

        public void LoadModulesData()
        {
        }

        public void SaveModulesData()
        {
            // Only entries flagged for deletion or editing are passed to ModuleSave. Untouched
            // entries are skipped.
            foreach (var item in vrcView.ModulesDataSource.Where(vrlItem => vrlItem.Delete || vrlItem.Edit))
                ClM_Modules.ModuleSave(item);
        }

        public void SaveModulesOrder()
        {
            // Each entry not flagged for deletion has its order saved under the view's current
            // UserId, so deleted entries get no order record.
            foreach (var item in vrcView.ModulesDataSource.Where(vrlItem => !vrlItem.Delete))
                ClM_Modules.ModuleOrderSave(item, vrcView.UserId);
        }
    }
}
