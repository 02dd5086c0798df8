using System;
using System.Collections.Generic;

using System.Reflection;

using elmeTia.Utilities;
using elmeTia.Utilities.Reflection;


namespace elmeTia.Utilities
{
    /// <summary>
    /// Klasa do obsługi Reflection
    /// </summary>
    public static class Cl_ReflectionManager
    {
        /// <summary>
        /// Tworzy słownik z pól typu podanego jako opisu
        /// </summary>
        /// <param name="vrpType">Typ, którego pola mają stać się dodane do słownika</param>
        /// <returns>Słownik skł. z par (nazwa,nazwa) z pol typu</returns>
        public static Dictionary<string, string> CreateDictionaryFromVariables(System.Type vrpType)
        {
            // Key and value are both the field's value as text. Two fields with the same text make
            // Add throw ArgumentException, and a null field value throws NullReferenceException.
            Dictionary<string, string> vrlDictionary = new Dictionary<string, string>();

            try
            {
                foreach (FieldInfo vrlField in vrpType.GetFields())
                {
                    // The argument is ignored for static fields, so this reads the static value.
                    // The same call on an instance field would throw.
                    vrlDictionary.Add(vrlField.GetValue(vrlField.Name).ToString(),
                                        vrlField.GetValue(vrlField.Name).ToString());
                }
            }
            catch
            {
                throw;
            }

            return vrlDictionary;
        }
        /// <summary>
        /// Stworzenie listy DictionaryType z klasy
        /// </summary>
        /// <param name="vrpType">Klasa z której wszystkie pola typu Cl_DictionaryType zostaną dodane do listy</param>
        /// <returns>Lista Cl_DictionaryType</returns>
        public static List<Cl_DictionaryType> CreateListDictionaryTypeFromClass(System.Type vrpType)
        {
            List<Cl_DictionaryType> vrlList = new List<Cl_DictionaryType>();

            try
            {
                foreach (FieldInfo vrlField in vrpType.GetFields())
                {
                    // The match is by simple type name only, so a type with the same name in
                    // another namespace is also taken, and the cast below can then fail.
                    if (vrlField.FieldType.Name.Equals(typeof(Cl_DictionaryType).Name))
                    {
                        vrlList.Add((Cl_DictionaryType)vrlField.GetValue(vrlField.Name));
                    }
                }
            }
            catch
            {
                throw;
            }

            return vrlList;
        }

        /// <summary>
        /// Stworzenie Słownika z klasy, która dziedziczy interfejs I_Dictionary
        /// </summary>
        /// <param name="vrpType">Klasa z której wszystkie pola typu Cl_DictionaryType zostaną dodane do listy</param>
        /// <returns>Słownik {TypeValue, TypeName}</returns>
        public static Dictionary<int, string> CreateDictionaryFromIDictionaryType(System.Type vrpType)
        {
            Dictionary<int, string> vrlDictionary = new Dictionary<int, string>();

            try
            {
                I_DictionaryType vrlItem;
                foreach (FieldInfo vrlField in vrpType.GetFields())
                {
                    // Takes every field whose type implements I_DictionaryType. The field must be
                    // static, since the Type object is passed as the target.
                    if (typeof(I_DictionaryType).IsAssignableFrom(vrlField.FieldType))
                    {
                        vrlItem = (I_DictionaryType)vrlField.GetValue(vrpType);
                        // TypeValue becomes the key, so two items with the same TypeValue make Add
                        // throw.
                        vrlDictionary.Add(vrlItem.TypeValue, vrlItem.TypeName);
                    }
                }
            }
            catch
            {
                throw;
            }

            return vrlDictionary;
        }
    }
}
