using System.Collections.Generic;
using System.Linq;

namespace elmeTia.Controls.BaseInstinctLookUp.Utilities
{
    /// <summary>
    /// Class used to house the information being returned from a search
    /// </summary>
    internal class Cl_WorkerResults<T> where T:class
    {
        /// <summary>
        /// Input Text returned from the search
        /// </summary>
        public string InputText { get; set; }

        /// <summary>
        /// List of Objects being returned from the search
        /// </summary>
        public IEnumerable<T> ResultsList { get; set; }
    }
}
