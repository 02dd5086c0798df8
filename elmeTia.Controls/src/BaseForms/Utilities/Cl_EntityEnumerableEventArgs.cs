#region namespace

using System;
using System.Collections.Generic;
using System.Collections;

#endregion namespace

namespace elmeTia.Controls.BaseForms.Utilities
{
    /// <summary>
    /// Class for event arguments containing list of entities
    /// </summary>
    /// <typeparam name="T">Entity type</typeparam>
    public class Cl_EntityEnumerableEventArgs<T> : EventArgs, IEnumerable<T>
    {
        #region constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="vrpEntities">Collection of entities</param>
        public Cl_EntityEnumerableEventArgs(IEnumerable<T> vrpEntities)
        {
            // The sequence is stored as given, so enumerating it again later sees whatever the
            // source holds at that moment.
            Entities = vrpEntities;
        }

        #endregion constructors

        #region public properties
        /// <summary>
        /// Flag indicates whether event was canceled
        /// </summary>
        public bool Cancel { get; set; }

        /// <summary>
        /// Entities returned in event arguments
        /// </summary>
        public IEnumerable<T> Entities { get; private set; }
        #endregion public properties

        /// <summary>
        /// Lets handlers iterate the event args directly instead of going through Entities.
        /// </summary>
        public IEnumerator<T> GetEnumerator()
        {
            foreach (T item in Entities)
            {
                yield return item;
            }
        }

        /// <summary>
        /// The non-generic enumerator goes straight to the stored sequence and yields the same
        /// items as the generic one.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return Entities.GetEnumerator();
        }
    }
}
