/*
 * Exposes a shared Cl_ProgramMessages instance that is built on first read with a new
 * Cl_ProgramName. It can be replaced through the setter or the public field.
 */
using elmeTia.Utilities.Utilities;

namespace elmeTia.Utilities
{
    class Cl_Message
    {
        /// <summary>
        /// Standardowa klasa obsługi logów
        /// </summary>
        public static Cl_ProgramMessages vrsMessages;

        /// <summary>
        /// Standardowa klasa obsługi logów
        /// </summary>
        public static Cl_ProgramMessages Messages
        {
            get
            {
                // A null value, whether never set or assigned, makes this read create a new
                // default instance.
                if (vrsMessages == null)
                {
                    vrsMessages = new Cl_ProgramMessages(new Cl_ProgramName());
                }

                return vrsMessages;
            }
            set { vrsMessages = value; }
        }
    }
}
