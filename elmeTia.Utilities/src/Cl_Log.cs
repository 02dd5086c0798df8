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
        private static Cl_StandardLog vrcLog;

        /// <summary>
        /// Standardowa klasa obsługi logów
        /// </summary>
        public static Cl_StandardLog Log
        {
            get
            {
                // Created lazily on first use, sharing the program messages so log notices show in
                // the same owner window.
                if (vrcLog == null)
                {
                    vrcLog = new Cl_StandardLog(new Cl_ProgramName(), Cl_Message.Messages);
                }

                return vrcLog;
            }
            // A replacement log can be assigned before first use to override the default.
            set { vrcLog = value; }
        }
    }
}
