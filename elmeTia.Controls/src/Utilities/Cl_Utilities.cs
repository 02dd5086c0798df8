using System.ComponentModel;
using System.Diagnostics;

namespace elmeTia.Controls.Utilities
{
    /// <summary>
    /// Metody pomocnicze kontrolek.
    /// </summary>
    public static class Cl_Utilities
    {
        /// <summary>
        /// Czy kod działa w projektancie Visual Studio.
        /// </summary>
        public static bool IsInDesignMode()
        {
            return LicenseManager.UsageMode == LicenseUsageMode.Designtime
                || Process.GetCurrentProcess().ProcessName == "devenv";
        }
    }
}
