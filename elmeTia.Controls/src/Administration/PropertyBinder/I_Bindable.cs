/*
 * Contract for binding controls of type T to named program parameters, with a chainable Bind,
 * copying in both directions and persistence.
 */
namespace elmeTia.Controls.Administration.PropertyBinder
{
    /// <summary>
    /// Powiązanie kontrolek z parametrami programu.
    /// </summary>
    public interface I_Bindable<T>
    {
        I_Bindable<T> Bind(T vrpControl, string vrpParameterName);

        void ConnectControlValuesToParameters();

        void ConnectParameterValuesToControls();

        void SaveParameters();
    }
}
