namespace elmeTia.Controls.ViewControl.Entity
{
    /// <summary>
    /// Grid zarejestrowany w bazie (forma, kontrolka, widok, program, moduł).
    /// </summary>
    public class ClE_ViewControl
    {
        public int Id { get; set; }
        public int ModuleId { get; set; }
        public string ParentControlName { get; set; }
        public string GridControlName { get; set; }
        public string Name { get; set; }
        public int ProgramId { get; set; }
    }
}
