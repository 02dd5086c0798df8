using System.Diagnostics;
using System.Security.Principal;
using System.Windows.Forms;

namespace elmeTia.Utilities
{
    /// <summary>
    /// Helpers for restarting the current executable with elevated rights through the shell "runas"
    /// verb.
    /// </summary>
    public class Cl_ApplicationMethods
    {
        /// <summary>
        /// Dla użytkownika z uprawnieniami administratora uruchom aplikację w trybie administratora
        /// </summary>
        /// <returns>True jeżeli aplikacja została uruchomiona ponownie, wpp. false</returns>
        public bool RerunAsAdministrator(string vrpApplicationFileName)
        {
            bool vrlResult = false;

            // Checks membership of the built-in Administrators role for the current process token,
            // so an already elevated process returns false and starts nothing.
            WindowsPrincipal vrlPrincipal = new WindowsPrincipal(WindowsIdentity.GetCurrent());
            if (!vrlPrincipal.IsInRole(WindowsBuiltInRole.Administrator))
            {
                // A new elevated process is started, but this instance keeps running; the caller
                // must exit it when true is returned.
                RunAsAdministrator(vrpApplicationFileName);
                vrlResult = true;
            }
            else
            {
                vrlResult = false;
            }

            return vrlResult;
        }

        /// <summary>
        /// Dla użytkownika z uprawnieniami administratora uruchom aplikację w trybie administratora
        /// </summary>
        /// <returns>True jeżeli aplikacja została uruchomiona ponownie, wpp. false</returns>
        public bool RerunAsAdministrator()
        {
            return RerunAsAdministrator(Application.ExecutablePath);
        }

        /// <summary>
        /// Uruchamia aplikację w trybie administratora
        /// </summary>
        /// <param name="vrpApplicationFileName"></param>
        public void RunAsAdministrator(string vrpApplicationFileName = null)
        {
            if (vrpApplicationFileName == null) { vrpApplicationFileName = Application.ExecutablePath; }

            ProcessStartInfo vrlInfo = new ProcessStartInfo();
            // The "runas" verb asks the shell for elevation; Process.Start throws if the user
            // declines the elevation prompt.
            vrlInfo.Verb = "runas";
            vrlInfo.FileName = vrpApplicationFileName;
            Process.Start(vrlInfo);
        }

        /// <summary>
        /// Uruchamia program ponownie i wyłącza bieżącą instancję
        /// </summary>
        public void RestartProgram()
        {
            // Restarts through RunAsAdministrator, so the new instance always requests elevation.
            RunAsAdministrator();

            // ExitThread ends only the current message loop; other foreground threads can keep the
            // process alive.
            Application.ExitThread();
        }
    }
}
