-- Stand-in for the ERP's (InsERT Subiekt GT) own tables in a company database: the tables and columns the project reads. No rows.
CREATE TABLE dok__Dokument (
    dok_Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    dok_Typ int NOT NULL,
    dok_Podtyp int NOT NULL DEFAULT 0,
    dok_MagId int NULL,
    dok_Nr int NULL,
    dok_NrPelny varchar(30) NOT NULL DEFAULT '',
    dok_NrPelnyOryg varchar(30) NULL,
    dok_DoDokId int NULL,
    dok_DoDokNrPelny varchar(30) NULL,
    dok_DoDokDataWyst datetime NULL,
    dok_DataWyst datetime NOT NULL,
    dok_DataMag datetime NOT NULL,
    dok_DataOtrzym datetime NULL,
    dok_PlatnikId int NULL,
    dok_PlatnikAdreshId int NULL,
    dok_OdbiorcaId int NULL,
    dok_OdbiorcaAdreshId int NULL,
    dok_PlatId int NULL,
    dok_PlatTermin datetime NULL,
    dok_Wystawil varchar(40) NULL,
    dok_Odebral varchar(40) NULL,
    dok_PersonelId int NULL,
    dok_CenyPoziom int NULL,
    dok_CenyTyp int NULL,
    dok_CenyKurs money NULL,
    dok_WartNetto money NOT NULL DEFAULT 0,
    dok_WartVat money NOT NULL DEFAULT 0,
    dok_WartBrutto money NOT NULL DEFAULT 0,
    dok_KwWartosc money NULL,
    dok_KwGotowka money NULL,
    dok_KwKarta money NULL,
    dok_KwDoZaplaty money NULL,
    dok_KwKredyt money NULL,
    dok_KwReszta money NULL,
    dok_Waluta char(3) NULL,
    dok_Status int NOT NULL DEFAULT 0,
    dok_KatId int NULL,
    dok_KartaId int NULL,
    dok_KredytId int NULL,
    dok_Uwagi varchar(500) NOT NULL DEFAULT '',
    dok_KodRodzajuTransakcji int NULL,
    dok_StatusEx int NULL,
    dok_ObiektGT int NULL,
    dok_RejId int NULL,
    dok_TerminRealizacji datetime NULL,
    dok_WalutaRodzajKursu int NULL,
    dok_WalutaDataKursu datetime NULL,
    dok_WalutaIdBanku int NULL,
    dok_CenyRodzajKursu int NULL,
    dok_CenyDataKursu datetime NULL,
    dok_CenyIdBanku int NULL
)
GO
CREATE TABLE dok_Pozycja (
    ob_Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ob_DokHanId int NULL,
    ob_DokMagId int NULL,
    ob_TowId int NULL,
    ob_TowRodzaj int NULL,
    ob_Opis varchar(255) NULL,
    ob_Ilosc money NOT NULL DEFAULT 0,
    ob_IloscMag money NULL,
    ob_Jm varchar(10) NULL,
    ob_CenaNetto money NOT NULL DEFAULT 0,
    ob_CenaBrutto money NOT NULL DEFAULT 0,
    ob_CenaWaluta money NULL,
    ob_Rabat money NOT NULL DEFAULT 0,
    ob_WartNetto money NOT NULL DEFAULT 0,
    ob_WartVat money NOT NULL DEFAULT 0,
    ob_WartBrutto money NOT NULL DEFAULT 0,
    ob_VatId int NULL,
    ob_VatProc money NULL,
    ob_MagId int NULL
)
GO
CREATE TABLE tw__Towar (
    tw_Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    tw_Zablokowany bit NOT NULL DEFAULT 0,
    tw_Rodzaj int NOT NULL DEFAULT 1,
    tw_Symbol varchar(20) NOT NULL,
    tw_Nazwa varchar(50) NOT NULL,
    tw_Opis varchar(255) NULL,
    tw_DostSymbol varchar(20) NULL,
    tw_UrzNazwa varchar(50) NULL,
    tw_PodstKodKresk varchar(20) NULL,
    tw_Pole1 varchar(50) NULL,
    tw_Pole2 varchar(50) NULL,
    tw_Pole3 varchar(50) NULL,
    tw_Pole4 varchar(50) NULL,
    tw_Pole5 varchar(50) NULL,
    tw_Pole6 varchar(50) NULL,
    tw_Pole7 varchar(50) NULL,
    tw_Pole8 varchar(50) NULL,
    tw_Uwagi varchar(255) NULL,
    tw_IdGrupa int NULL,
    tw_IdProducenta int NULL,
    tw_PKWiU varchar(20) NULL,
    tw_SWW varchar(20) NULL,
    tw_IdVatSp int NULL,
    tw_IdVatZak int NULL,
    tw_JednMiary varchar(10) NULL,
    tw_Masa money NULL
)
GO
CREATE TABLE tw_Cena (
    tc_Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    tc_IdTowar int NOT NULL,
    tc_CenaNetto0 money NULL, tc_CenaNetto1 money NULL, tc_CenaNetto2 money NULL, tc_CenaNetto3 money NULL,
    tc_CenaNetto4 money NULL, tc_CenaNetto5 money NULL, tc_CenaNetto6 money NULL, tc_CenaNetto7 money NULL,
    tc_CenaNetto8 money NULL, tc_CenaNetto9 money NULL, tc_CenaNetto10 money NULL,
    tc_CenaBrutto0 money NULL, tc_CenaBrutto1 money NULL, tc_CenaBrutto2 money NULL, tc_CenaBrutto3 money NULL,
    tc_CenaBrutto4 money NULL, tc_CenaBrutto5 money NULL, tc_CenaBrutto6 money NULL, tc_CenaBrutto7 money NULL,
    tc_CenaBrutto8 money NULL, tc_CenaBrutto9 money NULL, tc_CenaBrutto10 money NULL
)
GO
CREATE TABLE tw_Stan (
    st_TowId int NOT NULL,
    st_MagId int NOT NULL,
    st_Stan money NOT NULL DEFAULT 0,
    st_StanRez money NOT NULL DEFAULT 0,
    st_StanDost money NOT NULL DEFAULT 0,
    PRIMARY KEY (st_TowId, st_MagId)
)
GO
CREATE TABLE tw_KodKreskowy (
    kk_Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    kk_IdTowar int NOT NULL,
    kk_Kod varchar(20) NOT NULL
)
GO
CREATE TABLE sl_CechaTw (
    ctw_Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ctw_Nazwa varchar(50) NOT NULL
)
GO
CREATE TABLE tw_CechaTw (
    cht_Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    cht_IdTowar int NOT NULL,
    cht_IdCecha int NOT NULL
)
GO
CREATE TABLE kh__Kontrahent (
    kh_Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    kh_Symbol varchar(20) NOT NULL,
    kh_REGON varchar(20) NULL
)
GO
CREATE TABLE adr__Ewid (
    adr_Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    adr_IdObiektu int NOT NULL,
    adr_TypAdresu int NOT NULL,
    adr_Symbol varchar(20) NULL,
    adr_Nazwa varchar(50) NULL,
    adr_NazwaPelna varchar(255) NULL,
    adr_Adres varchar(60) NULL,
    adr_Ulica varchar(60) NULL,
    adr_NrDomu varchar(10) NULL,
    adr_Kod varchar(8) NULL,
    adr_Miejscowosc varchar(40) NULL,
    adr_IdPanstwo int NULL,
    adr_NIP varchar(20) NULL
)
GO
CREATE TABLE sl_Panstwo (
    pa_Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    pa_Nazwa varchar(50) NOT NULL,
    pa_KodPanstwaUE varchar(2) NULL
)
GO
CREATE TABLE sl_StawkaVAT (
    vat_Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    vat_Nazwa varchar(10) NOT NULL,
    vat_Stawka money NOT NULL DEFAULT 0
)
GO
CREATE TABLE sl_FormaPlatnosci (
    fp_Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    fp_Nazwa varchar(50) NOT NULL,
    fp_Typ int NOT NULL DEFAULT 0
)
GO
CREATE TABLE sl_Magazyn (
    mag_Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    mag_Symbol varchar(3) NOT NULL,
    mag_Nazwa varchar(50) NULL
)
GO
CREATE TABLE pw_Dane (
    pwd_Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    pwd_TypObiektu int NOT NULL,
    pwd_IdObiektu int NOT NULL,
    pwd_Tekst01 varchar(255) NULL, pwd_Tekst02 varchar(255) NULL, pwd_Tekst03 varchar(255) NULL, pwd_Tekst04 varchar(255) NULL,
    pwd_Tekst05 varchar(255) NULL, pwd_Tekst06 varchar(255) NULL, pwd_Tekst07 varchar(255) NULL, pwd_Tekst08 varchar(255) NULL
)
GO
CREATE TABLE pd_Uzytkownik (
    uz_Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    uz_Imie varchar(20) NOT NULL,
    uz_Nazwisko varchar(50) NOT NULL,
    uz_Identyfikator varchar(20) NOT NULL
)
GO
CREATE TABLE pd__Podmiot (
    pd_Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    pd_KRS varchar(20) NULL,
    pd_SadRejestrowy varchar(100) NULL,
    pd_Kapital varchar(50) NULL
)
GO
CREATE TABLE sl_RokObrotowy (
    robr_Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    robr_DataOd datetime NOT NULL,
    robr_DataDo datetime NOT NULL
)
GO
CREATE TABLE sl_PoziomCen (
    pc_Id int NOT NULL PRIMARY KEY,
    pc_Nazwa varchar(50) NOT NULL,
    pc_Narzut money NOT NULL DEFAULT 0,
    pc_Waluta char(3) NULL
)
GO
