namespace elmeTia.Controls.ViewControl.Entity
{
    /// <summary>
    /// Domyślny układ grida zapisany dla wariantu modułu.
    /// </summary>
    public class ClE_ModuleView
    {
        public int Id { get; set; }
        public int ModuleId { get; set; }
        public string ParentName { get; set; }
        public string GridControlName { get; set; }
        public string Name { get; set; }
        public byte[] DefaultData { get; set; }
        public int UserId { get; set; }
    }
}
