/*
 * Supplies fixed producer contact details through I_Manufacturer. Every property is virtual, so a
 * subclass can override single values and inherit the rest.
 */
namespace elmeTia.Utilities
{
    /// <summary>
    /// Informacje o producencie programu
    /// </summary>
    public class Cl_Manufacturer : I_Manufacturer
    {
        public virtual string Address
        {
            get { return "ul. Przykładowa 1 , 00-001 Miasto"; }
        }

        public virtual string Email
        {
            get { return "kontakt@vendor.example"; }
        }

        public virtual string WWW
        {
            get { return "www.vendor.example"; }
        }

        public virtual string Phone2
        {
            // Returns a single space rather than an empty string, so a string.IsNullOrEmpty check
            // treats it as present.
            get { return " "; }
        }

        public virtual string Phone1
        {
            get { return "(00) 000-00-01"; }
        }

        public virtual string Name
        {
            get { return "Firma Programistyczna s.c."; }
        }

        public virtual string Fax
        {
            get { return "(00) 000-00-02"; }
        }
    }
}
