#region namespace

using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows.Forms;

#endregion namespace

namespace elmeTia.Controls.BaseForms.Utilities.ControlEntityConnections
{
    /// <summary>
    /// Keeps a list of control-to-property links for type T plus nested binders for properties that
    /// hold child objects.
    /// </summary>
    public class Cl_Binder<T> : I_Binder<Control>
    {
        #region variables

        /// <summary>
        ///  Lista bindowań
        /// </summary>
        protected List<Cl_ControlEntityConnector> vrcConnectors = new List<Cl_ControlEntityConnector>();

        /// <summary>
        /// Dodatkowe bindowanie, które ma zostać uruchomione po bindowaniu właściwości obiektu typu T.
        /// </summary>
        protected readonly Dictionary<PropertyInfo, I_Binder<Control>> vrcAddionalBinders =
            new Dictionary<PropertyInfo, I_Binder<Control>>();

        #endregion variables

        #region public methods


        #region I_Binder

        /// <summary>
        /// Registers a binder that runs on the value of the selected property after the direct
        /// links; adding the same property twice throws from Dictionary.Add.
        /// </summary>
        public Cl_Binder<T> AddionalBinder<TValue>(Expression<Func<T, TValue>> selector, I_Binder<Control> vrpAddionalBinder)
        {
            Expression body = selector;

            // Ścieżka może zaczynać od operatora konwersji lambdy
            if (body is LambdaExpression)
            {
                // Only the lambda body is examined, so x => x.Prop gives a member access while x
                // => x.A.B gives only the last member, B.
                body = ((LambdaExpression)body).Body;
            }

            switch (body.NodeType)
            {
                case ExpressionType.MemberAccess:
                    var memberInfo = ((MemberExpression)body).Member;
                    // A member access on a field instead of a property fails at this cast.
                    vrcAddionalBinders.Add(((PropertyInfo)memberInfo), vrpAddionalBinder);
                    break;

                default:
                    // Method calls or other expressions cannot be bound and are rejected.
                    throw new InvalidOperationException();
            }
            return this;
        }

        /// <summary>
        /// Metoda bindująca kontrolkę do właściwości obiektu
        /// </summary>
        /// <param name="vrpControl">Kontrolka</param>
        /// <param name="vrpEntityProperty">Właściwość obiektu</param>
        public virtual void Bind(Control vrpControl, PropertyInfo vrpEntityProperty)
        {
            vrcConnectors.Add(new Cl_ControlEntityConnector(vrpControl, vrpEntityProperty));
        }

        /// <summary>
        /// Metoda bindująca kontrolkę do właściwości obiektu
        /// </summary>
        /// <param name="selector">Wyrażenie wskazujące właściwość obiektu</param>
        /// <param name="vrpControl">Kontrolka</param>
        public virtual Cl_Binder<T> Bind<TValue>(Expression<Func<T, TValue>> selector, Control vrpControl)
        {
            Expression body = selector;

            // Ścieżka może zaczynać od operatora konwersji lambdy
            if (body is LambdaExpression)
            {
                body = ((LambdaExpression)body).Body;
            }

            switch (body.NodeType)
            {
                case ExpressionType.MemberAccess:
                    var memberInfo = ((MemberExpression)body).Member;
                    (this as I_Binder<Control>).Bind(vrpControl, (PropertyInfo)memberInfo);
                    break;

                default:
                    // A value-type property inside Func<T, object> arrives as a Convert node and
                    // lands here too.
                    throw new InvalidOperationException();
            }
            return this;
        }

        /// <summary>
        /// Metoda przypisująca opowiednie wartości z kontrolek do właściwości obiektu.
        /// </summary>
        /// <param name="vrpEntity">Obiekt</param>
        public virtual void ConnectControlValuesToEntity(object vrpEntity)
        {
            foreach (var vrlConnector in vrcConnectors)
            {
                // Direct links are written first, then nested binders run on the values of child
                // properties.
                vrlConnector.ConnectControlToObject(vrpEntity);
            }

            foreach (var vrlAddionalBinder in vrcAddionalBinders)
            {
                // A child property that is null has nothing to write into, so its nested binder is
                // skipped.
                var vrlChild = vrlAddionalBinder.Key.GetValue(vrpEntity, null);
                if (vrlChild != null)
                    vrlAddionalBinder.Value.ConnectControlValuesToEntity(vrlChild);
            }
        }

        /// <summary>
        /// Metoda przypisująca opowiednie wartości z obiektu do kontrolek
        /// </summary>
        /// <param name="vrpEntity">Obiekt</param>
        public virtual void ConnectEntityValuesToControl(object vrpEntity)
        {
            foreach (var vrlConnector in vrcConnectors)
            {
                // Same order as the opposite direction: direct links first, then nested binders.
                vrlConnector.ConnectObjectToControl(vrpEntity);
            }

            foreach (var vrlAddionalBinder in vrcAddionalBinders)
            {
                // The child object is read from the entity and handed on to the nested binder;
                // a null child is skipped, as in the opposite direction.
                var vrlChild = vrlAddionalBinder.Key.GetValue(vrpEntity, null);
                if (vrlChild != null)
                    vrlAddionalBinder.Value.ConnectEntityValuesToControl(vrlChild);
            }
        }

        #endregion I_Binder

        #endregion public methods
    }
}
