/*
 * Sets and copies the ten AllowChange flags of an I_AllowChangeProperties object. SetDefault
 * grants a fixed set of flags by control type, and Rewrite moves one object's flags to another.
 * The two static methods share no state and can be called in any order.
 */
using elmeTia.Controls.ViewControl.Entity;
using elmeTia.Controls.ViewControl.Interface;

namespace elmeTia.Controls.ViewControl.Utilities
{
    internal class Cl_AllowChangeGridPropertiesHelper
    {
        /// <summary>
        /// Column moving, sort and column menu apply to every control type; the remaining options
        /// are granted only for a Grid.
        /// </summary>
        internal static void SetDefault(I_AllowChangeProperties vrpObject, E_ControlType vrpControlType)
        {
            // SetDefault only ever writes true, so a flag it skips keeps its previous value, and a
            // non-Grid object keeps whatever its seven grid-only flags already held.
            vrpObject.AllowChangeAllowColumnMoving = true;
            vrpObject.AllowChangeAllowSort = true;
            vrpObject.AllowChangeShowColumnMenu = true;

            // Any other control type skips all seven assignments below.
            if (vrpControlType == E_ControlType.Grid)
            {
                vrpObject.AllowChangeAutoExpandAllRows = true;
                vrpObject.AllowChangeCheckColumnsAutoWidth = true;
                vrpObject.AllowChangeFooterMenu = true;
                vrpObject.AllowChangeShowAutoFilterRow = true;
                vrpObject.AllowChangeShowFooter = true;
                vrpObject.AllowChangeShowGroupedColumns = true;
                vrpObject.AllowChangeShowGroupPanel = true;
            }
        }

        /// <summary>
        /// Copies all ten flags, including the grid-only ones, whatever the control type.
        /// </summary>
        internal static void Rewrite(I_AllowChangeProperties vrpFrom, I_AllowChangeProperties vrpTo)
        {
            // Values are assigned as they stand, so a false in the source clears a true in the
            // target, which SetDefault never does.
            vrpTo.AllowChangeAllowColumnMoving = vrpFrom.AllowChangeAllowColumnMoving;
            vrpTo.AllowChangeAllowSort = vrpFrom.AllowChangeAllowSort;
            vrpTo.AllowChangeAutoExpandAllRows = vrpFrom.AllowChangeAutoExpandAllRows;
            vrpTo.AllowChangeCheckColumnsAutoWidth = vrpFrom.AllowChangeCheckColumnsAutoWidth;
            vrpTo.AllowChangeFooterMenu = vrpFrom.AllowChangeFooterMenu;
            vrpTo.AllowChangeShowAutoFilterRow = vrpFrom.AllowChangeShowAutoFilterRow;
            vrpTo.AllowChangeShowFooter = vrpFrom.AllowChangeShowFooter;
            vrpTo.AllowChangeShowGroupedColumns = vrpFrom.AllowChangeShowGroupedColumns;
            vrpTo.AllowChangeShowGroupPanel = vrpFrom.AllowChangeShowGroupPanel;
            vrpTo.AllowChangeShowColumnMenu = vrpFrom.AllowChangeShowColumnMenu;
        }
    }
}
