/*
 * Tests ClM_Product and ClM_ProductAttribute against a new database built from the product script,
 * along with the attribute look-up editor. The helpers insert rows directly: Product adds a
 * product with one price row, Stock adds a stock row for one warehouse, and Attribute adds an
 * attribute and links it to products. Exec runs each statement with positional parameters and
 * returns the first scalar, which the insert helpers use to read SCOPE_IDENTITY. The tests cover
 * barcode search, each filter branch of GetProduct, attribute loading, price levels and attribute
 * links.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using elmeTia.Product.AttributeLookUpEdit.View;
using elmeTia.Product.Business;
using elmeTia.Product.Entity;
using elmeTia.Product.Utilities;
using elmeTia.Utilities;
using Tests.Support;
using Xunit;

namespace Tests.Product
{
    public class ProductTests
    {
        private const string Script = "elmeTia.Product/Scripts/elmeTia.Product.sql";

        /// <summary>Runs SQL with values as @p0, @p1, ... on the current test database; returns the first value of the first row.</summary>
        private static int Exec(string vrpSql, params object[] vrpValues)
        {
            using (SqlConnection vrlConnection = new SqlConnection(Cl_Connection.ConnectionString))
            using (SqlCommand vrlCommand = new SqlCommand(vrpSql, vrlConnection))
            {
                // Values are bound in order as @p0, @p1 and so on; a null scalar, as from an
                // INSERT with no SELECT, becomes 0.
                for (int i = 0; i < vrpValues.Length; i++) vrlCommand.Parameters.AddWithValue("@p" + i, vrpValues[i]);
                vrlConnection.Open();
                return Convert.ToInt32(vrlCommand.ExecuteScalar() ?? 0);
            }
        }

        private static int Product(string vrpSymbol, int vrpType = 1, int vrpGroup = 1, bool vrpBlocked = false, string vrpBarcode = "")
        {
            // SCOPE_IDENTITY returns a decimal, which Convert.ToInt32 turns into the new id.
            int vrlId = Exec("INSERT INTO tw__Towar (tw_Symbol, tw_Nazwa, tw_Rodzaj, tw_IdGrupa, tw_Zablokowany, tw_PodstKodKresk) VALUES (@p0, @p1, @p2, @p3, @p4, @p5); SELECT SCOPE_IDENTITY()",
                vrpSymbol, "Towar " + vrpSymbol, vrpType, vrpGroup, vrpBlocked, vrpBarcode);
            // Every product gets net price 10 and gross price 12.3, and the barcode test reads the
            // gross price back as GrossPrice1.
            Exec("INSERT INTO tw_Cena (tc_IdTowar, tc_CenaNetto1, tc_CenaBrutto1) VALUES (@p0, 10, 12.3)", vrlId);
            return vrlId;
        }

        private static void Stock(int vrpProductId, int vrpWarehouseId, decimal vrpState)
        {
            // The reserved amount is fixed at 1 and the last column at state minus 1, so a state
            // of 5 stores 1 and 4.
            Exec("INSERT INTO tw_Stan (st_TowId, st_MagId, st_Stan, st_StanRez, st_StanDost) VALUES (@p0, @p1, @p2, 1, @p2 - 1)", vrpProductId, vrpWarehouseId, vrpState);
        }

        private static int Attribute(string vrpName, params int[] vrpProductIds)
        {
            int vrlId = Exec("INSERT INTO sl_CechaTw (ctw_Nazwa) VALUES (@p0); SELECT SCOPE_IDENTITY()", vrpName);
            // An attribute given no products is only added to the attribute table.
            foreach (int vrlProductId in vrpProductIds) Exec("INSERT INTO tw_CechaTw (cht_IdTowar, cht_IdCecha) VALUES (@p0, @p1)", vrlProductId, vrlId);
            return vrlId;
        }

        private static string Symbols(IEnumerable<ClE_Product> vrpProducts)
        {
            // Symbols are sorted and comma-joined so the checks do not depend on the order of
            // results.
            return string.Join(",", vrpProducts.Select(p => p.Symbol).OrderBy(s => s));
        }

        [Fact]
        public void GetProductsByBarcode_FindsMainAndExtraBarcodesWithStockSummed()
        {
            TestDatabase.Create(Script);
            // A has the barcode as its main code, B matches through an extra barcode row, and C
            // has a different code, so only A and B should be found.
            int vrlA = Product("A", vrpBarcode: "5901234123457");
            int vrlB = Product("B");
            Product("C", vrpBarcode: "5900000000000");
            Exec("INSERT INTO tw_KodKreskowy (kk_IdTowar, kk_Kod) VALUES (@p0, '5901234123457')", vrlB);
            Stock(vrlA, 1, 5);
            // A has stock of 5 and 2 in two warehouses, which is expected to come back summed as
            // 7.
            Stock(vrlA, 2, 2);

            List<ClE_Product> vrlProducts = new ClM_Product().GetProductsByBarcode("5901234123457").OrderBy(p => p.Symbol).ToList();

            Assert.Equal("A,B", Symbols(vrlProducts));
            Assert.Equal(7m, vrlProducts[0].State);
            Assert.Equal(12.3m, vrlProducts[0].GrossPrice1);
            Assert.True(vrlProducts[0].Active);
        }

        [Fact]
        public void GetProduct_AppliesEachFilterBranch()
        {
            TestDatabase.Create(Script);
            // A is type 1 in group 10, B is type 2 in group 20 and blocked, and C is type 1 in
            // group 30. A has stock in warehouse 1 and C in warehouse 2, while X is linked to A
            // and Y to B.
            int vrlA = Product("A", 1, 10);
            int vrlB = Product("B", 2, 20, true);
            int vrlC = Product("C", 1, 30);
            Stock(vrlA, 1, 5);
            Stock(vrlC, 2, 3);
            int vrlX = Attribute("X", vrlA), vrlY = Attribute("Y", vrlB);
            ClM_Product vrlModel = new ClM_Product();

            Assert.Equal("A,B,C", Symbols(vrlModel.GetProduct(new Cl_ProductFiltr())));
            Assert.Equal("A,C", Symbols(vrlModel.GetProduct(new Cl_ProductFiltr { Type = 1 })));
            Assert.Equal("B", Symbols(vrlModel.GetProduct(new Cl_ProductFiltr { AttributeId = vrlY })));
            // A list of attribute ids matches products linked to any of them: A through X and B
            // through Y.
            Assert.Equal("A,B", Symbols(vrlModel.GetProduct(new Cl_ProductFiltr { AttributeIds = new[] { vrlX, vrlY } })));
            // CategoryIds are matched against the group ids, so 20 and 30 give B and C.
            Assert.Equal("B,C", Symbols(vrlModel.GetProduct(new Cl_ProductFiltr { CategoryIds = new[] { 20, 30 } })));
            // With a warehouse filter only C, which has stock there, is returned, carrying that
            // warehouse's id and a state of 3.
            ClE_Product vrlInWarehouse = vrlModel.GetProduct(new Cl_ProductFiltr { WarehouseId = 2 }).Single();
            Assert.Equal(new object[] { "C", 2, 3m }, new object[] { vrlInWarehouse.Symbol, vrlInWarehouse.WarehouseId, vrlInWarehouse.State });
            // State 2 returns only B, the one blocked product.
            Assert.Equal("B", Symbols(vrlModel.GetProduct(new Cl_ProductFiltr { State = 2 })));
            // The status argument filters the same way: Active gives the two unblocked products,
            // and Blocked gives B, whose Active flag is false.
            Assert.Equal("A,C", Symbols(vrlModel.GetProduct(new Cl_ProductFiltr(), E_Status.Active)));
            Assert.False(vrlModel.GetProduct(new Cl_ProductFiltr(), E_Status.Blocked).Single().Active);
        }

        [Fact]
        public void LoadAttributes_OntoOneProductAndOntoMany()
        {
            TestDatabase.Create(Script);
            int vrlA = Product("A"), vrlB = Product("B");
            Attribute("Czerwony", vrlA);
            Attribute("Duży", vrlA, vrlB);
            Attribute("Nieużywana");
            ClM_Product vrlModel = new ClM_Product();
            // The asserts below expect A at index 0 and B at index 1.
            List<ClE_Product> vrlProducts = vrlModel.GetProduct(new Cl_ProductFiltr()).ToList();

            // Loading onto one product gives A both of its attributes, and the unused attribute
            // appears on neither product.
            vrlModel.LoadAttributesToProduct(vrlProducts[0]);
            Assert.Equal(new[] { "Czerwony", "Duży" }, vrlProducts[0].Attributes.Select(a => a.Name).OrderBy(n => n));

            // Loading onto the whole list leaves A with two attributes, not four, and gives B only
            // Duży.
            vrlModel.LoadAttributesToProducts(vrlProducts);
            Assert.Equal(new[] { "Duży" }, vrlProducts[1].Attributes.Select(a => a.Name));
            Assert.Equal(2, vrlProducts[0].Attributes.Count);
        }

        [Fact]
        public void ProductPriceLevelList_ReadsNamesMarkupsAndCurrencies()
        {
            TestDatabase.Create(Script);
            // Two price levels with markups 30 and 12.5 are inserted; formatting with "0.##" in
            // the invariant culture prints them as 30 and 12.5.
            Exec("INSERT INTO sl_PoziomCen (pc_Id, pc_Nazwa, pc_Narzut, pc_Waluta) VALUES (1, 'Detaliczna', 30, 'PLN'), (2, 'Eksportowa', 12.5, 'EUR')");

            List<ClE_ProductPriceLevel> vrlLevels = new ClM_Product().ProductPriceLevelList().ToList();

            Assert.Equal(new[] { "1 Detaliczna 30 PLN", "2 Eksportowa 12.5 EUR" },
                vrlLevels.Select(l => l.Id + " " + l.Name + " " + l.Markup.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture) + " " + l.Currency));
        }

        [Fact]
        public void ProductAttributeLoad_LinksOfProductAndOfAttribute()
        {
            TestDatabase.Create(Script);
            int vrlA = Product("A"), vrlB = Product("B");
            int vrlX = Attribute("X", vrlA, vrlB), vrlY = Attribute("Y", vrlA);
            ClM_ProductAttribute vrlModel = new ClM_ProductAttribute();

            // A zero argument leaves that side unfiltered in these calls: searching by product A
            // gives X and Y, and searching by attribute X gives A and B.
            Assert.Equal(new[] { vrlX, vrlY }, vrlModel.ProductAttributeLoad(vrlA, 0).Select(l => l.AttributeId).OrderBy(i => i));
            Assert.Equal(new[] { vrlA, vrlB }, vrlModel.ProductAttributeLoad(0, vrlX).Select(l => l.ProductId).OrderBy(i => i));
        }

        [Fact]
        public void ProductAttributeLookUpEdit_OffersAttributesAndShowsChosenName()
        {
            TestDatabase.Create(Script);
            Attribute("Kolor");
            int vrlSize = Attribute("Rozmiar");
            using (Form vrlForm = new Form())
            {
                Cl_ProductAttributeLookUpEdit vrlEdit = new Cl_ProductAttributeLookUpEdit();
                vrlForm.Controls.Add(vrlEdit);
                vrlForm.Show();

                // Once shown, the editor lists both attributes, Kolor first, each with a positive
                // database id.
                Assert.Equal(new[] { "Kolor", "Rozmiar" }, vrlEdit.DataSource.Select(a => a.Name));
                Assert.True(vrlEdit.DataSource.All(a => a.Id > 0));
                // Setting EditValue to an attribute id shows its name, and GetCurrentObject
                // returns the matching ClE_ProdAttribute.
                vrlEdit.EditValue = vrlSize;
                Assert.Equal("Rozmiar", vrlEdit.Text);
                Assert.Equal("Rozmiar", ((ClE_ProdAttribute)vrlEdit.GetCurrentObject()).Name);
            }
        }
    }
}
