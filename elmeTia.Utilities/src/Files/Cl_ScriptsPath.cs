using System;
using System.IO;

namespace elmeTia.Utilities.Files
{
    /// <summary>
    /// Folder skryptów SQL: wskazany folder (względny wobec folderu programu) lub domyślny folder Scripts.
    /// </summary>
    public class Cl_ScriptsPath
    {
        private readonly string vrcCustomFolder;

        public Cl_ScriptsPath(string vrpCustomFolder)
        {
            vrcCustomFolder = vrpCustomFolder;
        }

        public string GetPath(string vrpAssemblyDirectory)
        {
            return Path.Combine(vrpAssemblyDirectory, String.IsNullOrEmpty(vrcCustomFolder) ? "Scripts" : vrcCustomFolder);
        }
    }
}
