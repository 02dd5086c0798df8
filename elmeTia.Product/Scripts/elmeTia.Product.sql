-- elmeTia.Product: towary, ceny, stany, cechy i poziomy cen (ClM_Product, ClM_ProductAttribute, ClM_Attribute).
IF EXISTS (SELECT * FROM sys.objects WHERE name = 'sp_pro_ProductByBarcode' AND type = 'P') DROP PROCEDURE sp_pro_ProductByBarcode
GO
CREATE PROCEDURE sp_pro_ProductByBarcode
    @tw_barcode varchar(20)
AS
BEGIN
    SELECT tw_Id FROM tw__Towar WHERE tw_PodstKodKresk = @tw_barcode
    UNION
    SELECT kk_IdTowar FROM tw_KodKreskowy WHERE kk_Kod = @tw_barcode
END
GO
-- 0 lub pusty zbiór = bez warunku; @StateType: 1 - na stanie, 2 - brak na stanie; @status: 1 - aktywne, 2 - zablokowane.
-- Stan sumowany po magazynach (albo z @WarehouseId); st_MagId tylko gdy stan pochodzi z jednego magazynu.
IF EXISTS (SELECT * FROM sys.objects WHERE name = 'sp_pro_ProductLoad' AND type = 'P') DROP PROCEDURE sp_pro_ProductLoad
GO
CREATE PROCEDURE sp_pro_ProductLoad
    @id int,
    @Type int,
    @AttributeId int,
    @CategoryId int,
    @WarehouseId int,
    @StateType int,
    @status tinyint,
    @AttributeIdSet varchar(max),
    @CategoryIdSet varchar(max)
AS
BEGIN
    SELECT t.tw_Id, t.tw_Zablokowany, t.tw_Rodzaj, t.tw_Symbol, t.tw_Nazwa, t.tw_Opis, t.tw_DostSymbol, t.tw_UrzNazwa, t.tw_PodstKodKresk,
        t.tw_Pole1, t.tw_Pole2, t.tw_Pole3, t.tw_Pole4, t.tw_Pole5, t.tw_Pole6, t.tw_Pole7, t.tw_Pole8, t.tw_Uwagi, t.tw_IdGrupa, t.tw_IdProducenta,
        c.tc_CenaNetto0, c.tc_CenaNetto1, c.tc_CenaNetto2, c.tc_CenaNetto3, c.tc_CenaNetto4, c.tc_CenaNetto5,
        c.tc_CenaNetto6, c.tc_CenaNetto7, c.tc_CenaNetto8, c.tc_CenaNetto9, c.tc_CenaNetto10,
        c.tc_CenaBrutto0, c.tc_CenaBrutto1, c.tc_CenaBrutto2, c.tc_CenaBrutto3, c.tc_CenaBrutto4, c.tc_CenaBrutto5,
        c.tc_CenaBrutto6, c.tc_CenaBrutto7, c.tc_CenaBrutto8, c.tc_CenaBrutto9, c.tc_CenaBrutto10,
        t.tw_PKWiU, t.tw_SWW, s.st_Stan, s.st_StanRez, s.st_StanDost, s.st_MagId,
        t.tw_IdVatSp, t.tw_IdVatZak, t.tw_JednMiary, t.tw_Masa
    FROM tw__Towar t
    LEFT JOIN tw_Cena c ON c.tc_IdTowar = t.tw_Id
    LEFT JOIN (SELECT st_TowId, SUM(st_Stan) AS st_Stan, SUM(st_StanRez) AS st_StanRez, SUM(st_StanDost) AS st_StanDost,
            CASE WHEN COUNT(*) = 1 THEN MAX(st_MagId) END AS st_MagId
        FROM tw_Stan WHERE @WarehouseId = 0 OR st_MagId = @WarehouseId GROUP BY st_TowId) s ON s.st_TowId = t.tw_Id
    WHERE (@id = 0 OR t.tw_Id = @id)
        AND (@Type = 0 OR t.tw_Rodzaj = @Type)
        AND (@CategoryId = 0 OR t.tw_IdGrupa = @CategoryId)
        AND (@CategoryIdSet = '' OR CHARINDEX(',' + CAST(t.tw_IdGrupa AS varchar(12)) + ',', ',' + @CategoryIdSet + ',') > 0)
        AND (@AttributeId = 0 OR EXISTS (SELECT 1 FROM tw_CechaTw WHERE cht_IdTowar = t.tw_Id AND cht_IdCecha = @AttributeId))
        AND (@AttributeIdSet = '' OR EXISTS (SELECT 1 FROM tw_CechaTw WHERE cht_IdTowar = t.tw_Id
            AND CHARINDEX(',' + CAST(cht_IdCecha AS varchar(12)) + ',', ',' + @AttributeIdSet + ',') > 0))
        AND (@WarehouseId = 0 OR s.st_TowId IS NOT NULL)
        AND (@StateType = 0 OR (@StateType = 1 AND ISNULL(s.st_Stan, 0) > 0) OR (@StateType = 2 AND ISNULL(s.st_Stan, 0) <= 0))
        AND (@status = 0 OR t.tw_Zablokowany = CASE WHEN @status = 2 THEN 1 ELSE 0 END)
    ORDER BY t.tw_Symbol
END
GO
IF EXISTS (SELECT * FROM sys.objects WHERE name = 'sp_pro_ProductPriceLevel' AND type = 'P') DROP PROCEDURE sp_pro_ProductPriceLevel
GO
CREATE PROCEDURE sp_pro_ProductPriceLevel
AS
BEGIN
    SELECT pc_Id AS Id, pc_Nazwa AS PriceName, pc_Narzut AS Markup, pc_Waluta AS Currency FROM sl_PoziomCen ORDER BY pc_Id
END
GO
-- Powiązania towar - cecha; 0 = bez warunku.
IF EXISTS (SELECT * FROM sys.objects WHERE name = 'sp_pro_AttributeLoad' AND type = 'P') DROP PROCEDURE sp_pro_AttributeLoad
GO
CREATE PROCEDURE sp_pro_AttributeLoad
    @cht_IdTowar int,
    @cht_IdCecha int
AS
BEGIN
    SELECT cht_Id, cht_IdTowar, cht_IdCecha FROM tw_CechaTw
    WHERE (@cht_IdTowar = 0 OR cht_IdTowar = @cht_IdTowar) AND (@cht_IdCecha = 0 OR cht_IdCecha = @cht_IdCecha)
    ORDER BY cht_Id
END
GO
-- Słownik cech; 0 = wszystkie.
IF EXISTS (SELECT * FROM sys.objects WHERE name = 'sp_pro_AttributeDictionaryLoad' AND type = 'P') DROP PROCEDURE sp_pro_AttributeDictionaryLoad
GO
CREATE PROCEDURE sp_pro_AttributeDictionaryLoad
    @ctw_Id int
AS
BEGIN
    SELECT ctw_Id, ctw_Nazwa FROM sl_CechaTw WHERE @ctw_Id = 0 OR ctw_Id = @ctw_Id ORDER BY ctw_Nazwa
END
GO
