namespace elmeTia.Product.Utilities
{
    /// <summary>
    /// Status towaru w filtrze (@status w sp_pro_ProductLoad).
    /// </summary>
    public enum E_Status
    {
        Any = 0,
        Active = 1,
        Blocked = 2
    }
}
