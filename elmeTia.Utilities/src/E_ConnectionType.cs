namespace elmeTia.Utilities
{
    /// <summary>
    /// Sposób uzyskania połączenia w Cl_Connection.
    /// </summary>
    public enum E_ConnectionType
    {
        /// <summary>Nowe połączenie z Cl_Connection.ConnectionString.</summary>
        ConnectionString = 0,
        /// <summary>Wspólne połączenie Cl_Connection.Connection.</summary>
        SqlConnection = 1
    }

    /// <summary>
    /// Znak kończący komunikat.
    /// </summary>
    public enum E_WhitespaceCharacterType
    {
        None = 0,
        Dot,
        ExclamationMark,
        QuestionMark,
        Line
    }
}
