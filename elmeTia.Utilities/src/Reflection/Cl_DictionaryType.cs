using System;

namespace elmeTia.Utilities.Reflection
{
    /// <summary>
    /// Typ słownikowy.
    /// </summary>
    public class Cl_DictionaryType : I_DictionaryType
    {
        /// <summary>
        /// Konstruktor.
        /// </summary>
        public Cl_DictionaryType(Int32 vrpTypeValue, String vrpTypeName)
        {
            // No checks are made, so any integer and a null or empty name are stored as given.
            TypeValue = vrpTypeValue;
            // Both setters are private, and this class never reassigns them after construction.
            TypeName = vrpTypeName;
        }

        /// <summary>
        /// Wartość typu.
        /// </summary>
        public Int32 TypeValue { get; private set; }
        /// <summary>
        /// Nazwa typu.
        /// </summary>
        public String TypeName { get; private set; }
    }
}
