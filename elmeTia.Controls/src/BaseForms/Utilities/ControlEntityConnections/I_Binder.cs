/*
 * Contract for linking controls of type T to entity properties found by reflection, and for
 * copying values in either direction.
 */
using System.Reflection;

namespace elmeTia.Controls.BaseForms.Utilities.ControlEntityConnections
{
    /// <summary>
    /// Powiązanie kontrolek z właściwościami obiektu.
    /// </summary>
    public interface I_Binder<T>
    {
        void Bind(T vrpControl, PropertyInfo vrpEntityProperty);

        void ConnectControlValuesToEntity(object vrpEntity);

        void ConnectEntityValuesToControl(object vrpEntity);
    }
}
