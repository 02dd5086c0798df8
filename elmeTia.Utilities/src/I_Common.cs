using elmeTia.Utilities.Utilities;

namespace elmeTia.Utilities
{
    /// <summary>
    /// Nazwa programu (tytuł komunikatów, źródło dziennika zdarzeń).
    /// </summary>
    public interface I_ProgramName
    {
        string ProgramName { get; }
    }

    /// <summary>
    /// Tożsamość programu i aktualnie wybrana licencja.
    /// </summary>
    public interface I_Common : I_ProgramName
    {
        string ProgramVersion { get; }
        I_LicenseDetails CurrentLicense { get; set; }
    }

    /// <summary>
    /// Dane producenta programu.
    /// </summary>
    public interface I_Manufacturer
    {
        string Address { get; }
        string Email { get; }
        string WWW { get; }
        string Phone1 { get; }
        string Phone2 { get; }
        string Name { get; }
        string Fax { get; }
    }
}
