/*
 * Holds a process-wide Cl_StandardLog that is created lazily on first read. The default log is
 * built with a new Cl_ProgramName and the shared Cl_Message.Messages. The setter can replace it.
 */
using elmeTia.Utilities.ExceptionHandler;
using elmeTia.Utilities.Utilities;
using DevExpress.XtraEditors;
using System.Windows.Forms;

namespace elmeTia.Utilities
{
    class Cl_Log
    {
        /// <summary>
        /// Standardowa klasa obsługi logów
        /// </summary>
        private static Cl_StandardLog vrsLog;

        /// <summary>
        /// Standardowa klasa obsługi logów
        /// </summary>
        public static Cl_StandardLog Log
        {
            get
            {
                // Assigning null makes the next read build a fresh default log.
                if (vrsLog == null)
                {
                    vrsLog = new Cl_StandardLog(new Cl_ProgramName(), Cl_Message.Messages);
                }

                return vrsLog;
            }
            set { vrsLog = value; }
        }
    }
}
