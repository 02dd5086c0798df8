/*
 * Current panel's place in history, from which Frm_MainBaseForm enables its Back and Next items.
 */
namespace elmeTia.Controls.FormManager.View
{
    public enum E_PositionInHistory
    {
        SinglePosition,
        First,
        Middle,
        Last,
        Unknown
    }
}
