namespace elmeTia.Controls.BaseForms.Utilities
{
    /// <summary>
    /// Wysokość przycisków listy.
    /// </summary>
    public enum E_ButtonsHeight
    {
        Top,
        Middle
    }
}
