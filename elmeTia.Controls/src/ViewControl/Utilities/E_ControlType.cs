/*
 * Separates a standard grid (0) from a pivot grid (1).
 */
namespace elmeTia.Controls.ViewControl.Utilities
{
    public enum E_ControlType
    {
        Grid = 0,
        PivotGrid = 1
    }
}
