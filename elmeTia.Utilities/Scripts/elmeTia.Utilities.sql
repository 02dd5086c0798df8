-- elmeTia.Utilities: parametry programów (Cl_ParameterBase) - definicje, wartości użytkowników i stanowisk oraz stara tabela parametrów.
IF NOT EXISTS (SELECT * FROM information_schema.tables WHERE table_name = 'tb_par_Parameter')
CREATE TABLE tb_par_Parameter (
    pa_id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    pa_name varchar(100) NOT NULL,
    pa_defaultvalue varchar(max) NULL,
    pa_desc varchar(500) NOT NULL DEFAULT '',
    pa_prid int NOT NULL,
    pa_type tinyint NOT NULL,
    pa_level tinyint NOT NULL,
    pa_valuetype tinyint NULL,
    pa_validationrule varchar(500) NULL,
    pa_us_idins int NOT NULL DEFAULT 0,
    pa_usnameins varchar(50) NULL,
    pa_dateins datetime NOT NULL DEFAULT GETDATE(),
    pa_us_idupd int NULL,
    pa_usnameupd varchar(50) NULL,
    pa_dateupd datetime NULL,
    pa_timestamp datetime NULL
)
GO
-- Wartości parametrów typu User (pv_workstation = ''), Workstation (pv_userid = 0) i UserWorkstation.
IF NOT EXISTS (SELECT * FROM information_schema.tables WHERE table_name = 'tb_par_ParameterValue')
CREATE TABLE tb_par_ParameterValue (
    pv_id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    pv_pa_id int NOT NULL,
    pv_value varchar(max) NULL,
    pv_userid int NOT NULL DEFAULT 0,
    pv_workstation varchar(100) NOT NULL DEFAULT '',
    pv_us_idins int NOT NULL DEFAULT 0,
    pv_usnameins varchar(50) NULL,
    pv_dateins datetime NOT NULL DEFAULT GETDATE(),
    pv_us_idupd int NULL,
    pv_usnameupd varchar(50) NULL,
    pv_dateupd datetime NULL
)
GO
-- Stara tabela parametrów; Cl_ParameterBase przenosi z niej parametry programu do tb_par_Parameter.
IF NOT EXISTS (SELECT * FROM information_schema.tables WHERE table_name = 'tb_prm_Parametr')
CREATE TABLE tb_prm_Parametr (
    pa_id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    pa_nazwa varchar(100) NOT NULL,
    pa_wartosc varchar(max) NULL,
    pa_opis varchar(500) NULL,
    pa_prid int NOT NULL,
    pa_uz_idins int NULL,
    pa_uznazwains varchar(50) NULL,
    pa_datains datetime NULL,
    pa_uz_idupd int NULL,
    pa_uznazwaupd varchar(50) NULL,
    pa_dataupd datetime NULL
)
GO
IF EXISTS (SELECT * FROM sys.objects WHERE name = 'sp_par_ParameterLoad' AND type = 'P') DROP PROCEDURE sp_par_ParameterLoad
GO
-- Zero lub pusta nazwa w filtrze oznacza dowolną wartość.
CREATE PROCEDURE sp_par_ParameterLoad
    @pa_id int = 0,
    @pa_prid int = 0,
    @pa_name varchar(100) = NULL
AS
BEGIN
    SELECT pa_id, pa_name, pa_defaultvalue, pa_desc, pa_prid, pa_type, pa_level, pa_valuetype, pa_validationrule,
        pa_us_idins, pa_usnameins, pa_dateins, pa_us_idupd, pa_usnameupd, pa_dateupd
    FROM tb_par_Parameter
    WHERE (@pa_id = 0 OR pa_id = @pa_id)
        AND (@pa_prid = 0 OR pa_prid = @pa_prid)
        AND (ISNULL(@pa_name, '') = '' OR pa_name = @pa_name)
    ORDER BY pa_id
END
GO
IF EXISTS (SELECT * FROM sys.objects WHERE name = 'sp_par_ParameterSave' AND type = 'P') DROP PROCEDURE sp_par_ParameterSave
GO
CREATE PROCEDURE sp_par_ParameterSave
    @pa_name varchar(100),
    @pa_defaultvalue varchar(max),
    @pa_desc varchar(500),
    @pa_prid int,
    @pa_type tinyint,
    @pa_level tinyint,
    @pa_valuetype tinyint,
    @pa_validationrule varchar(500),
    @pa_us_idins int,
    @pa_usnameins varchar(50)
AS
BEGIN
    SET NOCOUNT ON
    DECLARE @pa_id int
    INSERT INTO tb_par_Parameter (pa_name, pa_defaultvalue, pa_desc, pa_prid, pa_type, pa_level, pa_valuetype, pa_validationrule,
        pa_us_idins, pa_usnameins, pa_dateins, pa_timestamp)
    VALUES (@pa_name, @pa_defaultvalue, ISNULL(@pa_desc, ''), @pa_prid, @pa_type, @pa_level, @pa_valuetype, @pa_validationrule,
        @pa_us_idins, @pa_usnameins, GETDATE(), GETDATE())
    SET @pa_id = SCOPE_IDENTITY()
    SELECT pa_id AS ID, pa_dateins AS DateInsert FROM tb_par_Parameter WHERE pa_id = @pa_id
END
GO
IF EXISTS (SELECT * FROM sys.objects WHERE name = 'sp_par_ParameterUpdate' AND type = 'P') DROP PROCEDURE sp_par_ParameterUpdate
GO
CREATE PROCEDURE sp_par_ParameterUpdate
    @pa_name varchar(100),
    @pa_defaultvalue varchar(max),
    @pa_desc varchar(500),
    @pa_prid int,
    @pa_type tinyint,
    @pa_level tinyint,
    @pa_valuetype tinyint,
    @pa_validationrule varchar(500),
    @pa_id int,
    @pa_us_idupd int,
    @pa_usnameupd varchar(50)
AS
BEGIN
    SET NOCOUNT ON
    UPDATE tb_par_Parameter
    SET pa_name = @pa_name, pa_defaultvalue = @pa_defaultvalue, pa_desc = ISNULL(@pa_desc, ''), pa_prid = @pa_prid, pa_type = @pa_type,
        pa_level = @pa_level, pa_valuetype = @pa_valuetype, pa_validationrule = @pa_validationrule,
        pa_us_idupd = @pa_us_idupd, pa_usnameupd = @pa_usnameupd, pa_dateupd = GETDATE(), pa_timestamp = GETDATE()
    WHERE pa_id = @pa_id
    SELECT pa_dateupd AS DateUpdate FROM tb_par_Parameter WHERE pa_id = @pa_id
END
GO
IF EXISTS (SELECT * FROM sys.objects WHERE name = 'sp_par_ParameterValueLoad' AND type = 'P') DROP PROCEDURE sp_par_ParameterValueLoad
GO
-- Bez @pv_id: wartość dokładnie tego użytkownika i stanowiska (0 i '' oznaczają ich brak).
CREATE PROCEDURE sp_par_ParameterValueLoad
    @pv_id int = 0,
    @pv_pa_id int = 0,
    @pv_userid int = 0,
    @pv_workstation varchar(100) = ''
AS
BEGIN
    SELECT pv_id, pv_pa_id, pv_value, pv_userid, pv_workstation, pv_us_idins, pv_usnameins, pv_dateins, pv_us_idupd, pv_usnameupd, pv_dateupd
    FROM tb_par_ParameterValue
    WHERE (@pv_id = 0 OR pv_id = @pv_id)
        AND (@pv_pa_id = 0 OR pv_pa_id = @pv_pa_id)
        AND (@pv_id <> 0 OR (pv_userid = @pv_userid AND pv_workstation = ISNULL(@pv_workstation, '')))
    ORDER BY pv_id
END
GO
IF EXISTS (SELECT * FROM sys.objects WHERE name = 'sp_par_ParameterValueSave' AND type = 'P') DROP PROCEDURE sp_par_ParameterValueSave
GO
CREATE PROCEDURE sp_par_ParameterValueSave
    @pv_pa_id int,
    @pv_value varchar(max),
    @pv_userid int,
    @pv_workstation varchar(100),
    @pv_us_idins int,
    @pv_usnameins varchar(50)
AS
BEGIN
    SET NOCOUNT ON
    DECLARE @pv_id int
    INSERT INTO tb_par_ParameterValue (pv_pa_id, pv_value, pv_userid, pv_workstation, pv_us_idins, pv_usnameins, pv_dateins)
    VALUES (@pv_pa_id, @pv_value, ISNULL(@pv_userid, 0), ISNULL(@pv_workstation, ''), @pv_us_idins, @pv_usnameins, GETDATE())
    SET @pv_id = SCOPE_IDENTITY()
    SELECT pv_id AS ID, pv_dateins AS DateInsert FROM tb_par_ParameterValue WHERE pv_id = @pv_id
END
GO
IF EXISTS (SELECT * FROM sys.objects WHERE name = 'sp_par_ParameterValueUpdate' AND type = 'P') DROP PROCEDURE sp_par_ParameterValueUpdate
GO
CREATE PROCEDURE sp_par_ParameterValueUpdate
    @pv_pa_id int,
    @pv_value varchar(max),
    @pv_userid int,
    @pv_workstation varchar(100),
    @pv_id int,
    @pv_us_idupd int,
    @pv_usnameupd varchar(50)
AS
BEGIN
    SET NOCOUNT ON
    UPDATE tb_par_ParameterValue
    SET pv_pa_id = @pv_pa_id, pv_value = @pv_value, pv_userid = ISNULL(@pv_userid, 0), pv_workstation = ISNULL(@pv_workstation, ''),
        pv_us_idupd = @pv_us_idupd, pv_usnameupd = @pv_usnameupd, pv_dateupd = GETDATE()
    WHERE pv_id = @pv_id
    SELECT pv_dateupd AS DateUpdate FROM tb_par_ParameterValue WHERE pv_id = @pv_id
END
GO
