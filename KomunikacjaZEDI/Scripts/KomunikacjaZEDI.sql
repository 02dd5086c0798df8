-- KomunikacjaZEDI: moduły programu (Zamówienia, Faktury), rejestr eksportu zamówień, wyszukiwanie towaru i zapis pól własnych.
IF NOT EXISTS (SELECT * FROM tb_men_Module WHERE md_pr_id = 4)
BEGIN
    DECLARE @md_pr_id int
    DECLARE @group_id int
    DECLARE @module_id int
    SET @md_pr_id = 4

    INSERT INTO tb_men_Module (md_name, md_desc, md_type, md_control, md_pr_id)
    VALUES ('Komunikacja EDI', 'Wymiana dokumentów EDI', 0, NULL, @md_pr_id)
    SET @group_id = SCOPE_IDENTITY()
    INSERT INTO tb_men_ModuleOrder (mo_md_id, mo_parentid, mo_position, mo_pr_id) VALUES (@group_id, 0, 1, @md_pr_id)

    INSERT INTO tb_men_Module (md_name, md_desc, md_type, md_control, md_pr_id)
    VALUES ('Zamówienia', 'Eksport zamówień do plików XML i wysyłka na FTP', 1, 'KomunikacjaZEDI.Orders.View.UC_Orders, KomunikacjaZEDI', @md_pr_id)
    SET @module_id = SCOPE_IDENTITY()
    INSERT INTO tb_men_ModuleOrder (mo_md_id, mo_parentid, mo_position, mo_pr_id) VALUES (@module_id, @group_id, 1, @md_pr_id)

    INSERT INTO tb_men_Module (md_name, md_desc, md_type, md_control, md_pr_id)
    VALUES ('Faktury', 'Pobieranie faktur z FTP i import do Subiekta', 1, 'KomunikacjaZEDI.Invoices.View.UC_Invoices, KomunikacjaZEDI', @md_pr_id)
    SET @module_id = SCOPE_IDENTITY()
    INSERT INTO tb_men_ModuleOrder (mo_md_id, mo_parentid, mo_position, mo_pr_id) VALUES (@module_id, @group_id, 2, @md_pr_id)
END
GO
-- Wyeksportowane zamówienia (jeden wiersz na każdy eksport dokumentu).
IF NOT EXISTS (SELECT * FROM information_schema.tables WHERE table_name = 'zzt_kze_DokumentEksport')
CREATE TABLE zzt_kze_DokumentEksport (
    dke_Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    dok_id int NOT NULL
)
GO
IF EXISTS (SELECT * FROM sys.objects WHERE name = 'zzs_ie_TowarIdPobierz' AND type = 'P') DROP PROCEDURE zzs_ie_TowarIdPobierz
GO
-- Id towaru o wartości pola @matchifield (0 symbol, 1 nazwa, 2 symbol wg dostawcy, 3 podstawowy kod kreskowy),
-- przy @BracDodatkowe = 1 także o dodatkowym kodzie kreskowym; brak towaru - brak wiersza.
CREATE PROCEDURE zzs_ie_TowarIdPobierz
    @fieldvalue varchar(50),
    @BracDodatkowe bit,
    @matchifield int
AS
BEGIN
    DECLARE @tw_Id int
    SELECT TOP 1 @tw_Id = tw_Id FROM tw__Towar
    WHERE (@matchifield = 0 AND tw_Symbol = @fieldvalue)
        OR (@matchifield = 1 AND tw_Nazwa = @fieldvalue)
        OR (@matchifield = 2 AND tw_DostSymbol = @fieldvalue)
        OR (@matchifield = 3 AND tw_PodstKodKresk = @fieldvalue)
    ORDER BY tw_Id
    IF @tw_Id IS NULL AND @BracDodatkowe = 1
        SELECT TOP 1 @tw_Id = kk_IdTowar FROM tw_KodKreskowy WHERE kk_Kod = @fieldvalue ORDER BY kk_IdTowar
    SELECT tw_Id FROM tw__Towar WHERE tw_Id = @tw_Id
END
GO
IF EXISTS (SELECT * FROM sys.objects WHERE name = 'zzs_edi_CustomFieldSave' AND type = 'P') DROP PROCEDURE zzs_edi_CustomFieldSave
GO
-- Zapis wartości w polu własnym (kolumnie pw_Dane o nazwie @pwd_FieldName) obiektu; brakujący wiersz jest dodawany.
CREATE PROCEDURE zzs_edi_CustomFieldSave
    @pwd_Type int,
    @pwd_ObjectId int,
    @pwd_FieldName varchar(100),
    @pwd_FieldValue varchar(100)
AS
BEGIN
    DECLARE @sql nvarchar(500)
    IF NOT EXISTS (SELECT * FROM pw_Dane WHERE pwd_TypObiektu = @pwd_Type AND pwd_IdObiektu = @pwd_ObjectId)
        INSERT INTO pw_Dane (pwd_TypObiektu, pwd_IdObiektu) VALUES (@pwd_Type, @pwd_ObjectId)
    SET @sql = N'UPDATE pw_Dane SET [' + REPLACE(@pwd_FieldName, ']', ']]') + N'] = @value WHERE pwd_TypObiektu = @type AND pwd_IdObiektu = @id'
    EXEC sp_executesql @sql, N'@value varchar(100), @type int, @id int', @value = @pwd_FieldValue, @type = @pwd_Type, @id = @pwd_ObjectId
END
GO
