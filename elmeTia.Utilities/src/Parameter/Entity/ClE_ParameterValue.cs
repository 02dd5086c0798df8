using System;
namespace elmeTia.Utilities.Parameter.Entity
{
    /// <summary>
    /// Parametry systemowe aplikacji
    /// </summary>
    public class ClE_ParameterValue
    {
        /// <summary>
        /// Konstruktor
        /// </summary>
        public ClE_ParameterValue()
        {

        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="vrpValue">Wartość parametru w postaci tekstowej</param>
        /// <param name="vrpUserId">Identyfikator użytkownika</param>
        /// <param name="vrpWorkstation">Nazwa stanowiska</param>
        public ClE_ParameterValue(string vrpValue, int vrpUserId, string vrpWorkstation)
        {
            this.Value = vrpValue;
            this.UserId = vrpUserId;
            this.Workstation = vrpWorkstation;
        }

        #region Serwerowe
        /// <summary>
        /// Identyfikator parametru
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// [wymagane] - STA_S20X70 - Nazwa parametru
        /// </summary>
        public int ParameterId { get; set; }
        /// <summary>
        /// Wartość parametru
        /// </summary>
        public string Value { get; set; }
        /// <summary>
        /// sys_I0900 - Identyfikator operatora, dla którego zdefiniowana jest wartość parametru
        /// </summary>
        public int UserId { get; set; }
        /// <summary>
        /// sys_S3300 - Nazwa stanowiska, dla którego zdefiniowana jest wartość parametru
        /// </summary>
        public string Workstation { get; set; }
        /// <summary>
        /// sys_I0900 - Identyfikator operatora, który wstawił
        /// </summary>
        public int UserIdInsert { get; set; }
        /// <summary>
        /// sys_S3300 - Nazwa operatora, który wstawił
        /// </summary>
        public string UserNameInsert { get; set; }
        /// <summary>
        /// sys_D0900 - Data dodania
        /// </summary>
        public DateTime DateInsert { get; set; }
        /// <summary>
        /// sys_I0910 - Identyfikator operatora, który zmodyfikował
        /// </summary>
        public int? UserIdUpdate { get; set; }
        /// <summary>
        /// sys_S3310 - Nazwa operatora, który zmodyfikował
        /// </summary>
        public string UserNameUpdate { get; set; }
        /// <summary>
        /// sys_D0910 - Data modyfikacji
        /// </summary>
        public DateTime? DateUpdate { get; set; }
        #endregion
    }
}
