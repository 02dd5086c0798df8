/*
 * Three static read-only Cl_DictionaryType values pair the codes 0, 1 and 2 with warehouse effect
 * labels read from Resources.
 */
using elmeTia.Utilities.Reflection;
using KomunikacjaZEDI.Properties;

namespace KomunikacjaZEDI.Administration
{
    static class Cl_WarehouseEffect
    {
        /// <summary>
        /// The labels are read once, when the class is first initialized, so a later culture change
        /// leaves them unchanged.
        /// </summary>
        public static readonly Cl_DictionaryType cnsCalledWarehouseEffect = new Cl_DictionaryType(0, Resources.CalledWarehouseEffect);
        public static readonly Cl_DictionaryType cnsPostponedWarehouseEffect = new Cl_DictionaryType(1, Resources.PostponedWarehouseEffect);
        public static readonly Cl_DictionaryType cnsWithdrawnWarehouseEffect = new Cl_DictionaryType(2, Resources.WithdrawnWarehouseEffect);
    }
}
