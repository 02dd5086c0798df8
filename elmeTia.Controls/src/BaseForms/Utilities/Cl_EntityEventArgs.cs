#region namespace

using System;

#endregion namespace

namespace elmeTia.Controls.BaseForms.Utilities
{
    /// <summary>
    /// Class for event arguments containing entity
    /// </summary>
    /// <typeparam name="T">Entity type</typeparam>
    public class Cl_EntityEventArgs<T> : EventArgs
    {
        #region constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="vrpEntity">Entity</param>
        public Cl_EntityEventArgs(T vrpEntity)
        {
            // The entity is fixed at construction; handlers can only report back through Cancel.
            Entity = vrpEntity;
        }

        #endregion constructors

        #region public properties

        /// <summary>
        /// Entity returned in event arguments
        /// </summary>
        public T Entity { get; private set; }

        /// <summary>
        /// Flag indicates whether event was canceled
        /// </summary>
        public bool Cancel { get; set; }

        #endregion public properties
    }
}
