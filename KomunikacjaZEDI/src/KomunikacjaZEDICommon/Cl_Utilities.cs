using elmeTia.Utilities;
using KomunikacjaZEDI;

namespace KomunikacjaZEDICommon
{
    /// <summary>
    /// Narzędzia programu
    /// </summary>
    public static class Cl_Utilities
    {
        /// <summary>
        /// Adapter zapytań (tworzony, gdy go brak) łączy się z bazą programu
        /// </summary>
        public static void GetInstanceQueriesAdapter<T>(ref T vrpAdapter) where T : Cl_TableAdapter, new()
        {
            if (vrpAdapter == null)
            {
                vrpAdapter = new T();
            }
            vrpAdapter.Connection.ConnectionString = Cl_Connection.ConnectionString;
        }
    }
}
