/*
 * Ten flags, one per view option, that say whether the user may change that option. Frm_View reads
 * them in OnLoad to enable or disable the matching checkbox.
 */
namespace elmeTia.Controls.ViewControl.Utilities
{
    /// <summary>
    /// Opcje widoku, które użytkownik może zmieniać w kreatorze widoków.
    /// </summary>
    public interface I_AllowChangeProperties
    {
        bool AllowChangeShowColumnMenu { get; set; }
        bool AllowChangeShowGroupPanel { get; set; }
        bool AllowChangeShowGroupedColumns { get; set; }
        bool AllowChangeAutoExpandAllRows { get; set; }
        bool AllowChangeAllowColumnMoving { get; set; }
        bool AllowChangeShowAutoFilterRow { get; set; }
        bool AllowChangeAllowSort { get; set; }
        bool AllowChangeShowFooter { get; set; }
        bool AllowChangeFooterMenu { get; set; }
        bool AllowChangeCheckColumnsAutoWidth { get; set; }
    }
}
