using System;

namespace elmeTia.Utilities.Parameter
{
    /// <summary>
    /// Old parameter entity, used by ClM_Parameter. Id 0 means the parameter has not been stored
    /// yet.
    /// </summary>
    [Obsolete("1.0.1.3 - korzystać z elmeTia.Utilities.Cl_ParameterBase")]
    public class ClE_Parameter
    {
        public ClE_Parameter()
        {

        }

        public ClE_Parameter(string vrpName, string vrpValue, string vrpDescription, int vrpProgramId)
        {
            Name = vrpName;
            Value = vrpValue;
            Description = vrpDescription;
            PrId = vrpProgramId;
        }

        /// <summary>
        /// Identyfikator parametru
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// Nazwa parametru
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Wartość parametru
        /// </summary>
        public object Value { get; set; }
        /// <summary>
        /// Opis parametru
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// Identyfikator listwy
        /// </summary>
        public int PrId { get; set; }
        /// <summary>
        /// Identyfikator operatora, który wstawił
        /// </summary>
        public int? UserIdInsert { get; set; }
        /// <summary>
        /// Nazwa operatora, który wstawił
        /// </summary>
        public string UserNameInsert { get; set; }
        /// <summary>
        /// Data dodania (w szkielecie - przy tworzeniu)
        /// </summary>
        public DateTime? DataInsert { get; set; }
        /// <summary>
        /// Identyfikator operatora, który zmodyfikował
        /// </summary>
        public int? UserIdUpdate { get; set; }
        /// <summary>
        /// Nazwa operatora, który zmodyfikował
        /// </summary>
        public string UserNameUpdate { get; set; }
        /// <summary>
        /// Data modyfikacji (w szkielecie - zapisu)
        /// </summary>
        public DateTime? DataUpdate { get; set; }
        /// <summary>
        /// Znacznik wersji
        /// </summary>
        public DateTime? Timestamp { get; set; }
    }
}
