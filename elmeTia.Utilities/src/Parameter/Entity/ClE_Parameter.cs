using elmeTia.Utilities.Parameter.Utilities;
using System;
namespace elmeTia.Utilities.Parameter.Entity
{
    /// <summary>
    /// Parametry systemowe aplikacji
    /// </summary>
    public class ClE_Parameter
    {
        /// <summary>
        /// Konstruktor
        /// </summary>
        public ClE_Parameter()
        {
            // A new parameter starts at level 1, the same default as the optional vrpLevel
            // argument of the other constructor.
            Level = 1;
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="vrpName">Nazwa parametru</param>
        /// <param name="vrpValue">Wartość parametru w postaci tekstowej</param>
        /// <param name="vrpDescription">Opis parametru</param>
        /// <param name="vrpProgramId">Identyfikator listwy</param>
        /// <param name="vrpType">Dziedzina wartości parametru E_DefaultValueType</param>
        /// <param name="vrpLevel">Poziom parametru E_ParameterLevel</param>
        /// <param name="vrpValueType">Wymuszenie aplkiacji typu parametru E_ValueType</param>
        /// <param name="vrpValidationRule">Regułal walidacji</param>
        public ClE_Parameter(string vrpName, string vrpValue, string vrpDescription, int vrpProgramId, byte vrpType, byte vrpLevel = 1, byte? vrpValueType = null, string vrpValidationRule = null)
        {
            this.Name = vrpName;
            this.DefaultValue = vrpValue;
            this.Description = vrpDescription;
            this.ProgramId = vrpProgramId;
            // Type and Level are stored as bytes. TypeEnum and LevelEnum only cast them, so a byte
            // with no matching enum member is kept as it is.
            this.Type = vrpType;
            this.Level = vrpLevel;
            this.ValueType = vrpValueType;
            this.ValidationRule = vrpValidationRule;
        }

        /// <summary>
        /// Tekst z nazwą parametru
        /// </summary>
        /// <returns>Nazwa parametru</returns>
        public override string ToString()
        {
            return this.Name;
        }

        #region Serwerowe
        /// <summary>
        /// Identyfikator parametru
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// [wymagane] - STA_S20X70 - Nazwa parametru
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Domyślna wartość parametru
        /// </summary>
        public string DefaultValue { get; set; }
        /// <summary>
        /// [wymagane] - STA_SC200 - Opis parametru
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// Identyfikator listwy
        /// </summary>
        public int ProgramId { get; set; }
        /// <summary>
        /// STA_I0100 - Typ (wg. E_DefaultValueType)
        /// </summary>
        public byte Type { get; set; }
        /// <summary>
        /// STA_I0100 - Poziom zapisu parametru (wg. E_ParameterLevel)
        /// </summary>
        public byte Level { get; set; }
        /// <summary>
        /// STA_I0100 - Wymuszenie apliakcji typu wartości parametru (wg. E_ValueType)
        /// </summary>
        public byte? ValueType { get; set; }
        /// <summary>
        /// STA_S2000 - Reguła walidacji
        /// </summary>
        public string ValidationRule { get; set; }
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

        /// <summary>
        /// Typed view of Type. Setting it writes the byte cast back, and no range check is made in
        /// either direction.
        /// </summary>
        public E_DefaultValueType TypeEnum { get { return (E_DefaultValueType)this.Type; } set { this.Type = (byte)value; } }

        /// <summary>
        /// Typed view of Level, with the same plain byte cast in both directions.
        /// </summary>
        public E_ParameterLevel LevelEnum { get { return (E_ParameterLevel)this.Level; } set { this.Level = (byte)value; } }

        /// <summary>
        /// Not set by either constructor, so it is false unless the caller sets it.
        /// </summary>
        public bool AllowNullValue { get; set; }
    }
}
