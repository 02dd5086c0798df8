using System.Reflection;

namespace elmeTia.Controls.MenuManager.Utilities
{
    public class Cl_AssemblyInfo
    {
        public static string GetAssemblyData()
        {
            Assembly vrlAssembly = Assembly.GetCallingAssembly();
            return ", " + vrlAssembly.GetName();
        }

    }
}
