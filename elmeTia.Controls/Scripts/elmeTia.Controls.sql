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
-- elmeTia.Controls: menu modułów (Cl_MenuManager) i zapisane widoki gridów (Cl_ViewGrid, Cl_ViewPivotGrid).
IF NOT EXISTS (SELECT * FROM information_schema.tables WHERE table_name = 'tb_men_Module')
CREATE TABLE tb_men_Module (
    md_id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    md_name varchar(100) NOT NULL,
    md_desc varchar(255) NULL,
    md_type smallint NOT NULL,
    md_control varchar(500) NULL,
    md_sql varchar(4000) NULL,
    md_data text NULL,
    md_icon int NOT NULL DEFAULT 0,
    md_pr_id int NOT NULL,
    md_us_idins int NULL,
    md_usnameins varchar(50) NULL,
    md_dateins datetime NOT NULL DEFAULT GETDATE()
)
GO
-- Kolejność, dostępność i moduł domyślny; mo_variantuserid = 0 to ustawienie wspólne, inne - wariant użytkownika.
IF NOT EXISTS (SELECT * FROM information_schema.tables WHERE table_name = 'tb_men_ModuleOrder')
CREATE TABLE tb_men_ModuleOrder (
    mo_id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    mo_md_id int NOT NULL,
    mo_parentid int NOT NULL DEFAULT 0,
    mo_variantuserid int NOT NULL DEFAULT 0,
    mo_avaliable bit NOT NULL DEFAULT 1,
    mo_default bit NOT NULL DEFAULT 0,
    mo_defaultformodule bit NOT NULL DEFAULT 0,
    mo_position int NOT NULL DEFAULT 0,
    mo_pr_id int NOT NULL,
    mo_us_idins int NULL,
    mo_usnameins varchar(50) NULL,
    mo_dateins datetime NOT NULL DEFAULT GETDATE()
)
GO
IF NOT EXISTS (SELECT * FROM information_schema.tables WHERE table_name = 'tb_vwi_ViewControl')
CREATE TABLE tb_vwi_ViewControl (
    vc_id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    vc_md_id int NOT NULL DEFAULT 0,
    vc_parentname varchar(500) NULL,
    vc_gridcontrolname varchar(255) NULL,
    vc_name varchar(255) NULL,
    vc_prid int NOT NULL
)
GO
IF NOT EXISTS (SELECT * FROM information_schema.tables WHERE table_name = 'tb_vwi_View')
CREATE TABLE tb_vwi_View (
    vw_id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    vw_vc_id int NOT NULL,
    vw_name varchar(255) NULL,
    vw_desc varchar(500) NULL,
    vw_data varbinary(max) NULL,
    vw_userid int NOT NULL DEFAULT 0,
    vw_type tinyint NOT NULL DEFAULT 0,
    vw_default bit NOT NULL DEFAULT 0
)
GO
IF NOT EXISTS (SELECT * FROM information_schema.tables WHERE table_name = 'tb_vwi_ViewUser')
CREATE TABLE tb_vwi_ViewUser (
    vu_id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    vu_vc_id int NOT NULL,
    vu_vw_id int NOT NULL,
    vu_userid int NOT NULL
)
GO
IF NOT EXISTS (SELECT * FROM information_schema.tables WHERE table_name = 'tb_vwi_ModuleView')
CREATE TABLE tb_vwi_ModuleView (
    mv_id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    mv_md_id int NOT NULL,
    mv_parentname varchar(500) NULL,
    mv_gridcontrolname varchar(255) NULL,
    mv_name varchar(255) NULL,
    mv_defaultdata varbinary(max) NULL,
    mv_userid int NOT NULL DEFAULT 0
)
GO
IF EXISTS (SELECT * FROM sys.objects WHERE name = 'sp_men_UserList' AND type = 'P') DROP PROCEDURE sp_men_UserList
GO
-- Użytkownicy ERP.
CREATE PROCEDURE sp_men_UserList
AS
BEGIN
    SELECT uz_Id, uz_Imie + ' ' + uz_Nazwisko AS UserName, uz_Identyfikator
    FROM pd_Uzytkownik
    ORDER BY uz_Id
END
GO
IF EXISTS (SELECT * FROM sys.objects WHERE name = 'sp_men_ModulesGet' AND type = 'P') DROP PROCEDURE sp_men_ModulesGet
GO
-- Moduły programu z kolejnością z wariantu użytkownika, a gdy go nie ma - ze wspólnej (mo_variantuserid = 0).
CREATE PROCEDURE sp_men_ModulesGet
    @pr_id int,
    @variantuserid int
AS
BEGIN
    SELECT md_id, ISNULL(u.mo_parentid, g.mo_parentid) AS mo_parentid, md_name, md_desc, md_type, md_control, md_sql, md_data, md_icon, md_pr_id,
        ISNULL(u.mo_position, g.mo_position) AS mo_position, ISNULL(u.mo_avaliable, g.mo_avaliable) AS mo_avaliable,
        ISNULL(u.mo_id, g.mo_id) AS mo_id, ISNULL(u.mo_variantuserid, g.mo_variantuserid) AS mo_variantuserid,
        ISNULL(u.mo_default, g.mo_default) AS mo_default, ISNULL(u.mo_defaultformodule, g.mo_defaultformodule) AS mo_defaultformodule
    FROM tb_men_Module
    LEFT JOIN tb_men_ModuleOrder u ON u.mo_md_id = md_id AND u.mo_variantuserid = @variantuserid AND @variantuserid <> 0
    LEFT JOIN tb_men_ModuleOrder g ON g.mo_md_id = md_id AND g.mo_variantuserid = 0
    WHERE md_pr_id = @pr_id
    ORDER BY md_type, ISNULL(u.mo_position, g.mo_position), md_id
END
GO
IF EXISTS (SELECT * FROM sys.objects WHERE name = 'sp_men_ModulesNamesGet' AND type = 'P') DROP PROCEDURE sp_men_ModulesNamesGet
GO
CREATE PROCEDURE sp_men_ModulesNamesGet
    @pr_id int
AS
BEGIN
    SELECT md_id, md_name, md_type FROM tb_men_Module WHERE md_pr_id = @pr_id ORDER BY md_id
END
GO
IF EXISTS (SELECT * FROM sys.objects WHERE name = 'sp_men_ModuleSave' AND type = 'P') DROP PROCEDURE sp_men_ModuleSave
GO
-- Nowy moduł dostaje wspólną pozycję na końcu modułów swojego rodzica.
CREATE PROCEDURE sp_men_ModuleSave
    @md_id int OUTPUT,
    @md_name varchar(100) = NULL,
    @md_desc varchar(255) = NULL,
    @md_type smallint,
    @md_control varchar(500) = NULL,
    @md_sql varchar(4000) = NULL,
    @md_data text = NULL,
    @md_icon int = 0,
    @md_pr_id int,
    @md_userid int = NULL,
    @md_username varchar(50) = NULL,
    @parentid int = 0,
    @edit bit = 0,
    @delete bit = 0
AS
BEGIN
    IF @delete = 1
    BEGIN
        DELETE FROM tb_men_ModuleOrder WHERE mo_md_id = @md_id
        DELETE FROM tb_men_Module WHERE md_id = @md_id
    END
    ELSE IF @edit = 1
        UPDATE tb_men_Module
        SET md_name = @md_name, md_desc = @md_desc, md_type = @md_type, md_control = @md_control, md_sql = @md_sql,
            md_data = @md_data, md_icon = @md_icon, md_pr_id = @md_pr_id
        WHERE md_id = @md_id
    ELSE
    BEGIN
        DECLARE @position int
        SELECT @position = ISNULL(MAX(mo_position), 0) + 1 FROM tb_men_ModuleOrder WHERE mo_parentid = @parentid AND mo_variantuserid = 0
        INSERT INTO tb_men_Module (md_name, md_desc, md_type, md_control, md_sql, md_data, md_icon, md_pr_id, md_us_idins, md_usnameins, md_dateins)
        VALUES (@md_name, @md_desc, @md_type, @md_control, @md_sql, @md_data, @md_icon, @md_pr_id, @md_userid, @md_username, GETDATE())
        SET @md_id = SCOPE_IDENTITY()
        INSERT INTO tb_men_ModuleOrder (mo_md_id, mo_parentid, mo_variantuserid, mo_avaliable, mo_default, mo_defaultformodule, mo_position, mo_pr_id, mo_us_idins, mo_usnameins, mo_dateins)
        VALUES (@md_id, @parentid, 0, 1, 0, 0, @position, @md_pr_id, @md_userid, @md_username, GETDATE())
    END
END
GO
IF EXISTS (SELECT * FROM sys.objects WHERE name = 'sp_men_ModuleOrderSave' AND type = 'P') DROP PROCEDURE sp_men_ModuleOrderSave
GO
-- Zapis kolejności modułu w wariancie użytkownika (@mo_variantuserid); brakujący wiersz wariantu jest dodawany.
CREATE PROCEDURE sp_men_ModuleOrderSave
    @mo_id int = 0,
    @mo_md_id int,
    @mo_parentid int,
    @mo_variantuserid int,
    @mo_avaliable bit,
    @mo_default bit,
    @mo_defaultformodule bit,
    @mo_position int,
    @mo_pr_id int,
    @mo_userid int = NULL,
    @mo_username varchar(50) = NULL
AS
BEGIN
    IF EXISTS (SELECT * FROM tb_men_ModuleOrder WHERE mo_md_id = @mo_md_id AND mo_variantuserid = @mo_variantuserid)
        UPDATE tb_men_ModuleOrder
        SET mo_parentid = @mo_parentid, mo_avaliable = @mo_avaliable, mo_default = @mo_default, mo_defaultformodule = @mo_defaultformodule,
            mo_position = @mo_position, mo_pr_id = @mo_pr_id
        WHERE mo_md_id = @mo_md_id AND mo_variantuserid = @mo_variantuserid
    ELSE
        INSERT INTO tb_men_ModuleOrder (mo_md_id, mo_parentid, mo_variantuserid, mo_avaliable, mo_default, mo_defaultformodule, mo_position, mo_pr_id, mo_us_idins, mo_usnameins, mo_dateins)
        VALUES (@mo_md_id, @mo_parentid, @mo_variantuserid, @mo_avaliable, @mo_default, @mo_defaultformodule, @mo_position, @mo_pr_id, @mo_userid, @mo_username, GETDATE())
END
GO
IF EXISTS (SELECT * FROM sys.objects WHERE name = 'sp_vwi_ControlLoad' AND type = 'P') DROP PROCEDURE sp_vwi_ControlLoad
GO
-- Zero lub NULL w filtrze oznacza dowolną wartość (poza modułem, który jest porównywany zawsze).
CREATE PROCEDURE sp_vwi_ControlLoad
    @vc_id int = 0,
    @vc_md_id int = 0,
    @vc_parentname varchar(500) = NULL,
    @vc_gridcontrolname varchar(255) = NULL,
    @vc_name varchar(255) = NULL,
    @vc_prid int = 0
AS
BEGIN
    SELECT vc_id, vc_md_id, vc_parentname, vc_gridcontrolname, vc_name, vc_prid
    FROM tb_vwi_ViewControl
    WHERE (@vc_id = 0 OR vc_id = @vc_id)
        AND vc_md_id = @vc_md_id
        AND (@vc_parentname IS NULL OR vc_parentname = @vc_parentname)
        AND (@vc_gridcontrolname IS NULL OR vc_gridcontrolname = @vc_gridcontrolname)
        AND (@vc_name IS NULL OR vc_name = @vc_name)
        AND (@vc_prid = 0 OR vc_prid = @vc_prid)
END
GO
IF EXISTS (SELECT * FROM sys.objects WHERE name = 'sp_vwi_ControlSave' AND type = 'P') DROP PROCEDURE sp_vwi_ControlSave
GO
CREATE PROCEDURE sp_vwi_ControlSave
    @vc_id int OUTPUT,
    @vc_md_id int = 0,
    @vc_parentname varchar(500) = NULL,
    @vc_gridcontrolname varchar(255) = NULL,
    @vc_name varchar(255) = NULL,
    @vc_prid int,
    @edit bit = 0
AS
BEGIN
    IF @edit = 1
        UPDATE tb_vwi_ViewControl
        SET vc_md_id = @vc_md_id, vc_parentname = @vc_parentname, vc_gridcontrolname = @vc_gridcontrolname, vc_name = @vc_name, vc_prid = @vc_prid
        WHERE vc_id = @vc_id
    ELSE
    BEGIN
        INSERT INTO tb_vwi_ViewControl (vc_md_id, vc_parentname, vc_gridcontrolname, vc_name, vc_prid)
        VALUES (@vc_md_id, @vc_parentname, @vc_gridcontrolname, @vc_name, @vc_prid)
        SET @vc_id = SCOPE_IDENTITY()
    END
END
GO
IF EXISTS (SELECT * FROM sys.objects WHERE name = 'sp_vwi_ViewLoad' AND type = 'P') DROP PROCEDURE sp_vwi_ViewLoad
GO
-- Zero w filtrze oznacza dowolną wartość; typ (prywatny / publiczny) jest porównywany zawsze.
CREATE PROCEDURE sp_vwi_ViewLoad
    @vw_id int = 0,
    @vw_vc_id int = 0,
    @vw_userid int = 0,
    @vw_type tinyint
AS
BEGIN
    SELECT vw_id, vw_vc_id, vw_name, vw_desc, vw_data, vw_userid, vw_type, vw_default
    FROM tb_vwi_View
    WHERE (@vw_id = 0 OR vw_id = @vw_id)
        AND (@vw_vc_id = 0 OR vw_vc_id = @vw_vc_id)
        AND (@vw_userid = 0 OR vw_userid = @vw_userid)
        AND vw_type = @vw_type
    ORDER BY vw_id
END
GO
IF EXISTS (SELECT * FROM sys.objects WHERE name = 'sp_vwi_ViewSave' AND type = 'P') DROP PROCEDURE sp_vwi_ViewSave
GO
CREATE PROCEDURE sp_vwi_ViewSave
    @vw_id int OUTPUT,
    @vw_vc_id int,
    @vw_name varchar(255) = NULL,
    @vw_desc varchar(500) = NULL,
    @vw_data varbinary(max) = NULL,
    @vw_userid int = 0,
    @vw_type tinyint = 0,
    @vw_default bit = 0,
    @edit bit = 0
AS
BEGIN
    IF @edit = 1
        UPDATE tb_vwi_View
        SET vw_vc_id = @vw_vc_id, vw_name = @vw_name, vw_desc = @vw_desc, vw_data = @vw_data, vw_userid = @vw_userid,
            vw_type = @vw_type, vw_default = @vw_default
        WHERE vw_id = @vw_id
    ELSE
    BEGIN
        INSERT INTO tb_vwi_View (vw_vc_id, vw_name, vw_desc, vw_data, vw_userid, vw_type, vw_default)
        VALUES (@vw_vc_id, @vw_name, @vw_desc, @vw_data, @vw_userid, @vw_type, @vw_default)
        SET @vw_id = SCOPE_IDENTITY()
    END
END
GO
IF EXISTS (SELECT * FROM sys.objects WHERE name = 'sp_vwi_ViewDelete' AND type = 'P') DROP PROCEDURE sp_vwi_ViewDelete
GO
CREATE PROCEDURE sp_vwi_ViewDelete
    @vw_id int
AS
BEGIN
    DELETE FROM tb_vwi_ViewUser WHERE vu_vw_id = @vw_id
    DELETE FROM tb_vwi_View WHERE vw_id = @vw_id
END
GO
IF EXISTS (SELECT * FROM sys.objects WHERE name = 'sp_vwi_ViewUserLoad' AND type = 'P') DROP PROCEDURE sp_vwi_ViewUserLoad
GO
CREATE PROCEDURE sp_vwi_ViewUserLoad
    @vu_id int = 0,
    @vu_vc_id int = 0,
    @vu_vw_id int = 0,
    @vu_userid int = 0
AS
BEGIN
    SELECT vu_id, vu_vc_id, vu_vw_id, vu_userid
    FROM tb_vwi_ViewUser
    WHERE (@vu_id = 0 OR vu_id = @vu_id)
        AND (@vu_vc_id = 0 OR vu_vc_id = @vu_vc_id)
        AND (@vu_vw_id = 0 OR vu_vw_id = @vu_vw_id)
        AND (@vu_userid = 0 OR vu_userid = @vu_userid)
END
GO
IF EXISTS (SELECT * FROM sys.objects WHERE name = 'sp_vwi_ViewUserSave' AND type = 'P') DROP PROCEDURE sp_vwi_ViewUserSave
GO
CREATE PROCEDURE sp_vwi_ViewUserSave
    @vu_id int OUTPUT,
    @vu_vc_id int,
    @vu_vw_id int,
    @vu_userid int,
    @edit bit = 0
AS
BEGIN
    IF @edit = 1
        UPDATE tb_vwi_ViewUser SET vu_vc_id = @vu_vc_id, vu_vw_id = @vu_vw_id, vu_userid = @vu_userid WHERE vu_id = @vu_id
    ELSE
    BEGIN
        INSERT INTO tb_vwi_ViewUser (vu_vc_id, vu_vw_id, vu_userid) VALUES (@vu_vc_id, @vu_vw_id, @vu_userid)
        SET @vu_id = SCOPE_IDENTITY()
    END
END
GO
IF EXISTS (SELECT * FROM sys.objects WHERE name = 'sp_vwi_ModuleViewLoad' AND type = 'P') DROP PROCEDURE sp_vwi_ModuleViewLoad
GO
-- Id > 0 wybiera jeden wiersz, moduł -1 - wszystkie moduły, NULL w nazwach - dowolne nazwy.
CREATE PROCEDURE sp_vwi_ModuleViewLoad
    @mv_id int = 0,
    @mv_md_id int = -1,
    @mv_parentname varchar(500) = NULL,
    @mv_gridcontrolname varchar(255) = NULL,
    @mv_name varchar(255) = NULL
AS
BEGIN
    SELECT mv_id, mv_md_id, mv_parentname, mv_gridcontrolname, mv_name, mv_defaultdata, mv_userid
    FROM tb_vwi_ModuleView
    WHERE (@mv_id <= 0 OR mv_id = @mv_id)
        AND (@mv_md_id = -1 OR mv_md_id = @mv_md_id)
        AND (@mv_parentname IS NULL OR mv_parentname = @mv_parentname)
        AND (@mv_gridcontrolname IS NULL OR mv_gridcontrolname = @mv_gridcontrolname)
        AND (@mv_name IS NULL OR mv_name = @mv_name)
END
GO
IF EXISTS (SELECT * FROM sys.objects WHERE name = 'sp_vwi_ModuleViewSave' AND type = 'P') DROP PROCEDURE sp_vwi_ModuleViewSave
GO
CREATE PROCEDURE sp_vwi_ModuleViewSave
    @mv_id int = 0 OUTPUT,
    @mv_md_id int,
    @mv_parentname varchar(500) = NULL,
    @mv_gridcontrolname varchar(255) = NULL,
    @mv_name varchar(255) = NULL,
    @mv_defaultdata varbinary(max) = NULL,
    @mv_userid int = 0,
    @edit bit = 0
AS
BEGIN
    IF @edit = 1
        UPDATE tb_vwi_ModuleView
        SET mv_md_id = @mv_md_id, mv_parentname = @mv_parentname, mv_gridcontrolname = @mv_gridcontrolname, mv_name = @mv_name,
            mv_defaultdata = @mv_defaultdata, mv_userid = @mv_userid
        WHERE mv_id = @mv_id
    ELSE
    BEGIN
        INSERT INTO tb_vwi_ModuleView (mv_md_id, mv_parentname, mv_gridcontrolname, mv_name, mv_defaultdata, mv_userid)
        VALUES (@mv_md_id, @mv_parentname, @mv_gridcontrolname, @mv_name, @mv_defaultdata, @mv_userid)
        SET @mv_id = SCOPE_IDENTITY()
    END
END
GO
