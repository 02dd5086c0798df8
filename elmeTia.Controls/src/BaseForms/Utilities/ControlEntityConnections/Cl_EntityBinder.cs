/*
 * Binds controls to one entity given at construction, which is used whenever a connect method
 * receives null. A non-null argument of type T replaces it for that call only.
 */
#region namespace

using System;
using System.Linq.Expressions;
using System.Windows.Forms;

#endregion namespace

namespace elmeTia.Controls.BaseForms.Utilities.ControlEntityConnections
{
    ///<summary>
    ///Klasa używana w przypadku, gdy bindujemy kontrolki do wskazanego obiektu
    ///</summary>
    public class Cl_EntityBinder<T> : Cl_Binder<T>
        where T : class
    {
        #region variables
        protected T vrcEntity;

        #endregion variables

        #region constructors

        public Cl_EntityBinder(T vrpEntity)
        {
            vrcEntity = vrpEntity;
        }

        #endregion constructors

        #region public methods

        /// <summary>
        /// Hides the base method so that chained calls keep the derived type. The base returns
        /// this, so the as-cast always succeeds.
        /// </summary>
        public new Cl_EntityBinder<T> AddionalBinder<TValue>(Expression<Func<T, TValue>> selector,
                                                               I_Binder<Control> vrpAddionalBinder)
        {
            return base.AddionalBinder(selector, vrpAddionalBinder) as Cl_EntityBinder<T>;
        }

        /// <summary>
        /// The default null applies only when the call goes through this type; through a
        /// Cl_Binder&lt;T&gt; reference the argument must be given. Nested binders always receive a
        /// non-null child, so a nested Cl_EntityBinder uses that child rather than its own entity.
        /// </summary>
        public override void ConnectControlValuesToEntity(object vrpEntity = null)
        {
            T entity = default(T);
            if (vrpEntity == null)
                entity = vrcEntity;
            else
            {
                // An object that is not a T becomes null here and then throws below, just as a
                // missing entity does.
                entity = vrpEntity as T;
            }

            if (entity == null)
            {
                throw new ArgumentException("Bindowany obiekt nie może mieć wartości null.");
            }

            base.ConnectControlValuesToEntity(entity);
        }

        public override void ConnectEntityValuesToControl(object vrpEntity = null)
        {
            T entity = default(T);
            if (vrpEntity == null)
                entity = vrcEntity;
            else
            {
                entity = vrpEntity as T;
            }

            if (entity == null)
            {
                throw new ArgumentException("Bindowany obiekt nie może mieć wartości null.");
            }

            base.ConnectEntityValuesToControl(entity);
        }

        #endregion public methods
    }
}
