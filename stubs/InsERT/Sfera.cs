// Stands in for the ERP's COM API (namespace InsERT): the session objects GT, Subiekt, Navireo and Dodatki.
using System;

namespace InsERT
{
    public enum AutentykacjaEnum { gtaAutentykacjaWindows, gtaAutentykacjaMieszana }

    [Flags]
    public enum UruchomEnum { gtaUruchomNowy = 2, gtaUruchomWTle = 4 }

    public interface GT
    {
        string Serwer { get; set; }
        string Baza { get; set; }
        string Uzytkownik { get; set; }
        string UzytkownikHaslo { get; set; }
        string Operator { get; set; }
        string OperatorHaslo { get; set; }
        AutentykacjaEnum Autentykacja { get; set; }
        object Uruchom(int vrpProduct, int vrpMode);
    }

    public class GTClass : GT
    {
        public string Serwer { get; set; }
        public string Baza { get; set; }
        public string Uzytkownik { get; set; }
        public string UzytkownikHaslo { get; set; }
        public string Operator { get; set; }
        public string OperatorHaslo { get; set; }
        public AutentykacjaEnum Autentykacja { get; set; }
        public object Uruchom(int vrpProduct, int vrpMode) => throw new NotImplementedException();
    }

    public interface Subiekt
    {
        void Zakoncz();
        object MagazynId { get; set; }
        SuDokumentyManager SuDokumentyManager { get; }
        InwentaryzacjaManager InwentaryzacjaManager { get; }
        KontrahenciManager KontrahenciManager { get; }
        TowaryManager TowaryManager { get; }
    }

    public interface _Navireo
    {
        void Zakoncz();
    }

    public interface Navireo : _Navireo
    {
        void Zaloguj(string vrpServer, AutentykacjaEnum vrpAuthentication, string vrpUser, string vrpPassword, string vrpDatabase,
            string vrpReserved1, string vrpReserved2, AutentykacjaEnum vrpOperatorAuthentication, int vrpOperatorId, string vrpOperatorPassword);
        object Baza { get; }
        object MagazynId { get; set; }
        SuDokumentyManager SuDokumentyManager { get; }
        InwentaryzacjaManager InwentaryzacjaManager { get; }
        KontrahenciManager KontrahenciManager { get; }
        TowaryManager TowaryManager { get; }
        SzanseSprzedazyManager SzanseSprzedazyManager { get; }
    }

    public class NavireoClass : Navireo
    {
        public void Zakoncz() => throw new NotImplementedException();
        public void Zaloguj(string vrpServer, AutentykacjaEnum vrpAuthentication, string vrpUser, string vrpPassword, string vrpDatabase,
            string vrpReserved1, string vrpReserved2, AutentykacjaEnum vrpOperatorAuthentication, int vrpOperatorId, string vrpOperatorPassword)
            => throw new NotImplementedException();
        public object Baza => throw new NotImplementedException();
        public object MagazynId { get; set; }
        public SuDokumentyManager SuDokumentyManager => throw new NotImplementedException();
        public InwentaryzacjaManager InwentaryzacjaManager => throw new NotImplementedException();
        public KontrahenciManager KontrahenciManager => throw new NotImplementedException();
        public TowaryManager TowaryManager => throw new NotImplementedException();
        public SzanseSprzedazyManager SzanseSprzedazyManager => throw new NotImplementedException();
    }

    public interface _Baza
    {
        object Polaczenie { get; }
    }

    public interface Dodatki
    {
        string Szyfruj(string vrpText);
    }

    public class DodatkiClass : Dodatki
    {
        public string Szyfruj(string vrpText) => throw new NotImplementedException();
    }
}
