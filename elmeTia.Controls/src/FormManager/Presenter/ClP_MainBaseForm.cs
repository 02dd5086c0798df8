using elmeTia.Controls.FormManager.Interface;
using elmeTia.Controls.FormManager.Utilities;
using elmeTia.Controls.SelectDatabase.Utilities;
using elmeTia.Utilities;
using elmeTia.Utilities.Utilities;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace elmeTia.Controls.FormManager.Presenter
{
    /// <summary>
    /// Prezenter bazowa dla głównej formy
    /// </summary>
    public abstract class ClP_MainBaseForm
    {
        #region Fields

        protected I_MainBaseForm vrcBaseView; 

        #endregion

        #region Abstract methods

        /// <summary>
        /// Supplies the program's common data, which SetBaseData compares against the config file.
        /// </summary>
        public abstract I_Common GetCommonObject();

        public abstract IEnumerable<I_LicenseDetails> GetLicenses();

        #endregion

        #region Constructors

        public ClP_MainBaseForm(I_MainBaseForm vrpView)
        {
            this.vrcBaseView = vrpView;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Pobiera z pliku konfiguracyjnego parametry wymagane do połączenia z bazą danych
        /// </summary>
        /// <param name="vrpCommon"></param>
        /// <returns></returns>
        public virtual bool SetBaseData(I_Common vrpCommon)
        {
            bool vrlResult = false;

            Cl_Config vrlConfig = new Cl_Config();
            if (vrlConfig.ProgramVersion == vrpCommon.ProgramVersion)
            {
                Cl_Connection.ConnectionString = vrlConfig.ConnectionString;
                // A connection string was found, so no setup is needed; a null string makes the
                // result true.
                if (Cl_Connection.ConnectionString != null) vrlResult = false;
                else vrlResult = true;
            }
            else
            {
                // A config from another program version is deleted so it is not read again and the
                // settings are entered once more.
                if (File.Exists(vrlConfig.ConfigPath)) File.Delete(vrlConfig.ConfigPath);
                vrlResult = true;
            }

            // The connection type is always SQL Server, whichever branch ran.
            Cl_Connection.ConnectionType = E_ConnectionType.ConnectionString;
            return vrlResult;
        }

        /// <summary>
        /// Otwiera okno wyboru parametrów połączenia
        /// Wywołanie w OnProgramLoaded
        /// </summary>
        public virtual void ShowAdministration()
        {
            vrcBaseView.ShowAdministration();
        }

        public virtual void AfterSqlFileExecution(string vrpSqlFileName, string vrpConnectionString)
        {
        }

        /// <summary>
        /// Dodatkowe operacje po załadowaniu programu, wywoływana po OnProgramLoaded z formy
        /// </summary>
        public virtual void ProgramLoaded()
        {
        }

        /// <summary>
        /// Sprawdza czy zwrócono licencje typu tego samego systemu
        /// </summary>
        /// <param name="vrpLicenseTypes"></param>
        public void CheckLicenses(IEnumerable<I_LicenseDetails> vrpLicenseTypes)
        {
            //2 licencje tego samego systemu
            foreach (var vrlType in vrpLicenseTypes.GroupBy(s => s.System))
                if (vrlType.Count() > 1) throw new ArgumentException(String.Format("Nie mogą istnieć 2 licencje tego samego systemu ({0}). Popraw zwracane licencje w prezenterze głównej formy.", vrlType.Key));
        }

        #endregion
    }
}
