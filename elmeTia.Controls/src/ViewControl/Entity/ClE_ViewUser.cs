namespace elmeTia.Controls.ViewControl.Entity
{
    /// <summary>
    /// Widok wybrany przez użytkownika dla grida.
    /// </summary>
    public class ClE_ViewUser
    {
        public int Id { get; set; }
        public int ViewControlId { get; set; }
        public int ViewId { get; set; }
        public int UserId { get; set; }
    }
}
