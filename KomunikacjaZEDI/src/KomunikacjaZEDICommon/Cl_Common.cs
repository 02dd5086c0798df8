using elmeTia.Utilities;
using elmeTia.Utilities.ExceptionHandler;

namespace KomunikacjaZEDICommon
{
    /// <summary>
    /// Wspólne obiekty programu: parametry, obsługa błędów, komunikaty i dane programu z licencją
    /// </summary>
    public static class Cl_Common
    {
        private static Cl_Parameter vrsParameter;

        public static Cl_ProgramCommon Common { get; } = new Cl_ProgramCommon();

        public static Cl_ProgramMessages Messages { get; } = new Cl_ProgramMessages(Common);

        public static Cl_StandardLog Log { get; } = new Cl_StandardLog(Common, Messages);

        /// <summary>
        /// Parametry programu, tworzone przy pierwszym użyciu (po połączeniu z bazą)
        /// </summary>
        public static Cl_Parameter Parameter
        {
            get { return vrsParameter ?? (vrsParameter = new Cl_Parameter()); }
        }

        /// <summary>
        /// Operator systemu ERP z parametrów programu, jako który Cl_Sphere łączy się z systemem (po starcie i po zapisie ustawień)
        /// </summary>
        public static void SetSphereOperator()
        {
            Cl_ProgramProperties.vrsUserNameSub = System.Convert.ToString(Parameter[Cl_ParameterName.cnsOperator]);
            Cl_ProgramProperties.vrsUserPasswordSub = System.Convert.ToString(Parameter[Cl_ParameterName.cnsOperatorPassword]);
        }
    }

    /// <summary>
    /// Nazwa i wersja programu oraz jego bieżąca licencja
    /// </summary>
    public class Cl_ProgramCommon : Cl_CommonBase
    {
        public override string ProgramName => "Komunikacja z EDI";

        public override string ProgramVersion => "1.0.0.0";
    }
}
