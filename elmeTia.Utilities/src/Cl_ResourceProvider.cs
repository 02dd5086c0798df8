using System;
using System.Text;

using System.Reflection;
using System.Resources;

namespace elmeTia.Utilities
{
    /// <summary>
    /// Klasa do obsługi Resources
    /// </summary>
    internal class Cl_ResourceProvider
    {
        /// <summary>
        /// Pobranie opisu komunitatu z odpowiednego pliku zasobów
        /// </summary>
        /// <param name="vrpCode">Kod zmiennej</param>
        /// <param name="vrpResourceFile">Nazwa pliku zasobów</param>
        private static string GetMessageDescription(string vrpCode, string vrpResourceFile)
        {
            // Falls back to the code itself when the resource has no entry or the entry is empty.
            string vrlResult = vrpCode;

            // Looks only in this assembly, under the base name passed in. A missing resource file
            // makes GetString throw MissingManifestResourceException rather than fall back.
            ResourceManager vrlResourceManager = new ResourceManager(vrpResourceFile, Assembly.GetExecutingAssembly());

            //  pobierz obiekt zasobu
            if (vrlResourceManager != null)
            {
                string vrlValue = vrlResourceManager.GetString(vrpCode);
                if (!String.IsNullOrEmpty(vrlValue))
                {
                    vrlResult = vrlValue;
                }
            }

            return vrlResult;
        }

        /// <summary>
        /// COnstructor
        /// </summary>
        public Cl_ResourceProvider()
        {

        }
    }
}
