// Stands in for the ERP's COM API (namespace InsERT): the managers and documents reached from a Subiekt/Navireo session.
using System;

namespace InsERT
{
    public interface SuDokument { }

    public interface SuDokumentyManager
    {
        SuDokument DodajMM();
        SuDokument DodajPW();
        SuDokument DodajRW();
        SuDokument DodajZD();
        SuDokument DodajZK();
        SuDokument DodajPZ();
        SuDokument DodajWZ();
        SuDokument DodajFS();
        SuDokument DodajPA();
        SuDokument DodajPAi();
    }

    public interface IWcDokument { }

    public interface InwentaryzacjaManager
    {
        IWcDokument Dodaj(DateTime vrpDate);
    }

    public interface KontrahenciManager { }

    public interface TowaryManager { }

    public interface SzanseSprzedazyManager { }
}
