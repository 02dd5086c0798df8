/*
 * Reads and writes Config.xml in the application startup folder, which holds the program version
 * and the connection string. The constructor loads both values when the file exists and leaves
 * them null otherwise. Save rewrites the whole file with only these two elements, so any other
 * content in the file is lost.
 */
using System.IO;
using System.Windows.Forms;
using System.Xml.Linq;

namespace elmeTia.Controls.SelectDatabase.Utilities
{
    /// <summary>
    /// Plik konfiguracyjny programu (Config.xml w folderze programu): wersja programu i ciąg połączenia z bazą.
    /// </summary>
    public class Cl_Config
    {
        public Cl_Config()
        {
            ConfigPath = Path.Combine(Application.StartupPath, "Config.xml");
            if (File.Exists(ConfigPath))
            {
                XElement vrlConfig = XElement.Load(ConfigPath);
                // A missing element casts to null instead of failing.
                ProgramVersion = (string)vrlConfig.Element("ProgramVersion");
                ConnectionString = (string)vrlConfig.Element("ConnectionString");
            }
        }

        public string ProgramVersion { get; set; }

        public string ConnectionString { get; set; }

        public string ConfigPath { get; private set; }

        public void Save()
        {
            new XElement("Config",
                new XElement("ProgramVersion", ProgramVersion),
                new XElement("ConnectionString", ConnectionString)).Save(ConfigPath);
        }
    }
}
