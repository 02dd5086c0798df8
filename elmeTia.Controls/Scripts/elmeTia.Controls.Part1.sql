-- elmeTia.Controls: uwagi obiektów (UC_BaseNotes) i lata obrotowe (Cl_PeriodEditAccounting).
IF NOT EXISTS (SELECT * FROM information_schema.tables WHERE table_name = 'tb_not_Note')
CREATE TABLE tb_not_Note (
    not_Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    not_ObjectId int NOT NULL,
    not_ObjectType int NOT NULL,
    not_Note varchar(4000) NULL,
    not_usnameins varchar(50) NULL,
    not_dateins datetime NOT NULL DEFAULT GETDATE(),
    not_usnameupd varchar(50) NULL,
    not_dateupd datetime NULL
)
GO
IF EXISTS (SELECT * FROM sys.objects WHERE name = 'sp_not_NoteLoad' AND type = 'P') DROP PROCEDURE sp_not_NoteLoad
GO
CREATE PROCEDURE sp_not_NoteLoad
    @not_ObjectId int,
    @not_ObjectType int
AS
BEGIN
    SELECT not_Id, not_ObjectId, not_ObjectType, not_Note, not_usnameins, not_dateins, not_usnameupd, not_dateupd
    FROM tb_not_Note
    WHERE not_ObjectId = @not_ObjectId AND not_ObjectType = @not_ObjectType
    ORDER BY not_Id
END
GO
IF EXISTS (SELECT * FROM sys.objects WHERE name = 'sp_not_NoteSave' AND type = 'P') DROP PROCEDURE sp_not_NoteSave
GO
CREATE PROCEDURE sp_not_NoteSave
    @not_Id int,
    @not_ObjectId int,
    @not_ObjectType int,
    @not_Note varchar(4000),
    @not_usname varchar(50)
AS
BEGIN
    IF @not_Id = 0
        INSERT INTO tb_not_Note (not_ObjectId, not_ObjectType, not_Note, not_usnameins, not_dateins)
        VALUES (@not_ObjectId, @not_ObjectType, @not_Note, @not_usname, GETDATE())
    ELSE
        UPDATE tb_not_Note
        SET not_ObjectId = @not_ObjectId, not_Note = @not_Note, not_usnameupd = @not_usname, not_dateupd = GETDATE()
        WHERE not_Id = @not_Id
END
GO
IF EXISTS (SELECT * FROM sys.objects WHERE name = 'sp_not_NoteDelete' AND type = 'P') DROP PROCEDURE sp_not_NoteDelete
GO
CREATE PROCEDURE sp_not_NoteDelete
    @not_Id int
AS
BEGIN
    DELETE FROM tb_not_Note WHERE not_Id = @not_Id
END
GO
IF EXISTS (SELECT * FROM sys.objects WHERE name = 'sp_not_NotesDelete' AND type = 'P') DROP PROCEDURE sp_not_NotesDelete
GO
CREATE PROCEDURE sp_not_NotesDelete
    @not_ObjectId int,
    @not_ObjectType int
AS
BEGIN
    DELETE FROM tb_not_Note WHERE not_ObjectId = @not_ObjectId AND not_ObjectType = @not_ObjectType
END
GO
IF EXISTS (SELECT * FROM sys.objects WHERE name = 'sp_af_Accounting' AND type = 'P') DROP PROCEDURE sp_af_Accounting
GO
-- Lata obrotowe ERP; pierwszy wiersz to bieżący rok (ostatni rozpoczęty).
-- robr_DataDo to ostatni dzień roku: kontrolka okresu dostaje dzień po nim (przedział prawostronnie otwarty).
CREATE PROCEDURE sp_af_Accounting
AS
BEGIN
    SELECT robr_DataOd, DATEADD(day, 1, robr_DataDo) AS robr_DataDo
    FROM sl_RokObrotowy
    WHERE robr_DataOd <= GETDATE()
    ORDER BY robr_DataOd DESC
END
GO
