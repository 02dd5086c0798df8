using System;
using System.Windows.Forms;
using elmeTia.Utilities;

namespace KomunikacjaZEDI
{
    static class Program
    {
        /// <summary>
        /// Punkt wejścia programu: forma główna (połączenie, licencja, menu modułów)
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Cl_ProgramProperties.IsDesktopApplication = true;
            Application.Run(new Frm_Main());
        }
    }
}
