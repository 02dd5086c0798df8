namespace elmeTia.Controls.SelectDatabase.Utilities
{
    /// <summary>
    /// Zdarzenie po wykonaniu pliku SQL (nazwa pliku, ciąg połączenia z bazą).
    /// </summary>
    public delegate void SqlFilesExecutionCustomEvent(string vrpSqlFileName, string vrpConnectionString);
}
