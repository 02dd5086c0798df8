/*
 * Saved grid layout row holding the layout bytes, the owner, a default flag, and a byte kind also
 * exposed as E_ViewType.
 */
namespace elmeTia.Controls.ViewControl.Entity
{
    /// <summary>
    /// Zapisany widok (układ) grida.
    /// </summary>
    public class ClE_View
    {
        public int Id { get; set; }
        public int ViewControlId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public byte[] Data { get; set; }
        public int UserId { get; set; }
        public byte Type { get; set; }
        public bool Default { get; set; }

        public E_ViewType TypeEnum
        {
            // The cast is not checked, so a byte other than 0 or 1 gives an unnamed E_ViewType
            // value.
            get { return (E_ViewType)Type; }
            set { Type = (byte)value; }
        }
    }
}
