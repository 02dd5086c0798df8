using System.Runtime.InteropServices;

namespace elmeTia.Utilities
{
    /// <summary>
    /// Releases COM wrappers held by .NET code.
    /// </summary>
    public static class Cl_ComObjectManager
    {
        /// <summary>
        /// Usuwa obiekt w sposób bezpieczny
        /// </summary>
        /// <param name="vrpObject">Obiekt do usunięcia</param>
        public static void ReleaseObject(object vrpObject)
        {
            if (vrpObject != null && Marshal.IsComObject(vrpObject))
            {
                // Decrements the runtime wrapper count; the object must not be used afterwards.
                // Setting the parameter to null does not clear the caller's variable.
                Marshal.ReleaseComObject(vrpObject);
                vrpObject = null;
            }
        }
    }
}
