/*
 * Holds one shared Cl_ProgramMessages for the controls, created on first read with a new
 * Cl_ProgramName unless another instance was assigned earlier through the setter.
 */
using elmeTia.Utilities;
using elmeTia.Utilities.Utilities;

namespace elmeTia.Controls.Utilities
{
    /// <summary>
    /// Standardowe komunikaty kontrolek.
    /// </summary>
    public class Cl_Message
    {
        private static Cl_ProgramMessages vrsMessages;

        public static Cl_ProgramMessages Messages
        {
            get
            {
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
