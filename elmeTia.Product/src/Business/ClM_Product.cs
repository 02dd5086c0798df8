/*
 * Reads products from SQL Server stored procedures and turns each result row into a ClE_Product.
 * It can also attach attribute lists to products and list price levels. Overloads without a
 * SqlConnection get one from Cl_Connection, pass it to the overload that takes it, and dispose the
 * wrapper once the fully built list is in hand. The barcode lookup resolves Ids with one
 * procedure, then runs the filtered product load once per Id on the same connection, closing each
 * reader before the next command runs. Attribute loading combines link rows from
 * ClM_ProductAttribute with the attribute dictionary from ClM_Attribute and filters the dictionary
 * in memory.
 */
using elmeTia.Product.Entity;
using elmeTia.Product.Utilities;
using elmeTia.Utilities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace elmeTia.Product.Business
{
    /// <summary>
    /// Loads products, their attributes and price levels through stored procedures; every overload
    /// taking a SqlConnection expects it already open.
    /// </summary>
    public class ClM_Product
    {
        /// <summary>
        /// The connection wrapper is disposed on return; this is fine because the result is a fully
        /// built list, not a deferred query.
        /// </summary>
        public IEnumerable<ClE_Product> GetProductsByBarcode(string vrpBarcode)
        {
            // The Id pass and every product load below run on this one connection from a fresh
            // Cl_Connection.
            using (Cl_Connection vrlConnection = new Cl_Connection())
            {
                return GetProductsByBarcode(vrlConnection.GetConnection(), vrpBarcode);
            }
        }
        /// <summary>
        /// Two passes: first collect product Ids for the barcode, then load each product
        /// separately. The reader must be closed before the second pass, since each GetProduct call
        /// runs a new reader on the same connection.
        /// </summary>
        public IEnumerable<ClE_Product> GetProductsByBarcode(SqlConnection vrpConnection, string vrpBarcode)
        {
            // Ids are kept in reader order, and duplicates are kept too, so an Id the procedure
            // returns twice is loaded and returned twice.
            List<int> vrlIds = new List<int>();
            SqlCommand vrlcommand = new SqlCommand("sp_pro_ProductByBarcode");
            vrlcommand.CommandType = CommandType.StoredProcedure;
            // No size is given, so SqlClient sizes the parameter from the length of the barcode
            // string assigned below.
            SqlParameter vrBarcode = new SqlParameter("@tw_barcode", SqlDbType.VarChar);
            vrBarcode.Direction = ParameterDirection.Input;
            vrlcommand.Parameters.Add(vrBarcode);
            // The caller's connection is neither opened nor closed here; ExecuteReader throws
            // InvalidOperationException if it is not open.
            vrlcommand.Connection = vrpConnection;
            // Setting the value after adding the parameter works because the command holds this
            // same SqlParameter object.
            vrBarcode.Value = vrpBarcode;
            using (SqlDataReader vrlReader = vrlcommand.ExecuteReader())
            {
                while (vrlReader.Read())
                {
                    // Null and non-positive Ids are skipped, so the loop below never loads with
                    // ProductId 0.
                    if (vrlReader["tw_Id"] != DBNull.Value)
                    {
                        // Convert.ToInt32 accepts any numeric column type; a value outside the int
                        // range throws OverflowException.
                        int vrlPId = Convert.ToInt32(vrlReader["tw_Id"]);
                        if (vrlPId > 0)
                        {
                            vrlIds.Add(vrlPId);
                        }
                    }
                }
                // Disposal at the end of the using block also closes the reader, so either one is
                // enough before the second pass starts.
                vrlReader.Close();
            }
            // One query per Id. SingleOrDefault throws if a single Id loads more than one row
            // (e.g. one row per warehouse), and adds null to the list if it loads none.
            return (from pId in vrlIds
                    select GetProduct(vrpConnection, new Cl_ProductFiltr() { ProductId = pId }).SingleOrDefault()).ToList();
        }

        /// <summary>
        /// Opens its own connection and loads with status Any.
        /// </summary>
        public IEnumerable<ClE_Product> GetProduct(Cl_ProductFiltr vrpFilter)
        {
            using (Cl_Connection vrlConnection = new Cl_Connection())
            {
                return GetProduct(vrlConnection.GetConnection(), vrpFilter);
            }
        }
        /// <summary>
        /// Same as the overload above, but the caller's status is passed through instead of Any.
        /// </summary>
        public List<ClE_Product> GetProduct(Cl_ProductFiltr vrpFilter, E_Status vrpStatus)
        {
            using (Cl_Connection vrlConnection = new Cl_Connection())
            {
                return GetProduct(vrlConnection.GetConnection(), vrpFilter, vrpStatus);
            }
        }
        /// <summary>
        /// Shorthand for status Any.
        /// </summary>
        public List<ClE_Product> GetProduct(SqlConnection vrpConnection, Cl_ProductFiltr vrpProductFiltr)
        {
            return GetProduct(vrpConnection, vrpProductFiltr, E_Status.Any);
        }
        /// <summary>
        /// Loads products matching the filter. Every filter field is sent as is, so the procedure
        /// decides how 0 or empty values are handled. One row becomes one ClE_Product; a null
        /// column leaves that property at its default.
        /// </summary>
        public List<ClE_Product> GetProduct(SqlConnection vrpConnection, Cl_ProductFiltr vrpProductFiltr, E_Status vrpStatus)
        {
            // Rows are appended in reader order; a result with no rows gives an empty list, never
            // null.
            List<ClE_Product> vrlProducts = new List<ClE_Product>();
            // Declared once, but a new instance is assigned for every row, so no values carry over
            // from one row to the next.
            ClE_Product vrlProduct = null;
            // With CommandType.StoredProcedure, SqlClient binds parameters by name, so the order
            // in which they are added below does not matter.
            SqlCommand vrlcommand = new SqlCommand("sp_pro_ProductLoad");
            vrlcommand.CommandType = CommandType.StoredProcedure;
            SqlParameter vrId = new SqlParameter("@id", SqlDbType.Int);
            vrId.Direction = ParameterDirection.Input;
            SqlParameter vrType = new SqlParameter("@Type", SqlDbType.Int);
            vrType.Direction = ParameterDirection.Input;
            SqlParameter vrAttributeId = new SqlParameter("@AttributeId", SqlDbType.Int);
            vrAttributeId.Direction = ParameterDirection.Input;
            // The id sets are VarChar(max), so a comma-joined list of any length is sent whole.
            SqlParameter vrAttributeIdSet = new SqlParameter("@AttributeIdSet", SqlDbType.VarChar, -1);
            vrAttributeIdSet.Direction = ParameterDirection.Input;
            SqlParameter vrCategoryIdSet = new SqlParameter("@CategoryIdSet", SqlDbType.VarChar, -1);
            vrCategoryIdSet.Direction = ParameterDirection.Input;
            SqlParameter vrCategoryId = new SqlParameter("@CategoryId", SqlDbType.Int);
            vrCategoryId.Direction = ParameterDirection.Input;
            SqlParameter vrWarehouseId = new SqlParameter("@WarehouseId", SqlDbType.Int);
            vrWarehouseId.Direction = ParameterDirection.Input;

            // @StateType carries the filter's State. It is separate from the product's State
            // property, which is filled from the st_Stan stock column.
            SqlParameter vrState = new SqlParameter("@StateType", SqlDbType.Int);
            vrState.Direction = ParameterDirection.Input;
            // @status takes the method's E_Status argument, not a field of the filter.
            SqlParameter vrStatus = new SqlParameter("@status", SqlDbType.TinyInt);
            vrStatus.Direction = ParameterDirection.Input;
            vrlcommand.Parameters.Add(vrId);
            vrlcommand.Parameters.Add(vrType);
            vrlcommand.Parameters.Add(vrAttributeId);
            vrlcommand.Parameters.Add(vrCategoryId);
            vrlcommand.Parameters.Add(vrWarehouseId);
            vrlcommand.Parameters.Add(vrState);
            vrlcommand.Parameters.Add(vrStatus);
            vrlcommand.Parameters.Add(vrAttributeIdSet);
            vrlcommand.Parameters.Add(vrCategoryIdSet);
            // The connection is used as is and never opened or closed here; ExecuteReader below
            // throws if it is not open.
            vrlcommand.Connection = vrpConnection;

            // Values are set after the parameters are added; the command keeps references to these
            // same objects, so each value still reaches the procedure.
            vrId.Value = vrpProductFiltr.ProductId;
            vrType.Value = vrpProductFiltr.Type;
            vrAttributeId.Value = vrpProductFiltr.AttributeId;
            vrCategoryId.Value = vrpProductFiltr.CategoryId;
            vrWarehouseId.Value = vrpProductFiltr.WarehouseId;
            vrState.Value = vrpProductFiltr.State;
            // Ids are joined with commas, e.g. {3, 7, 12} becomes "3,7,12"; an empty collection
            // sends "". Throws if AttributeIds or CategoryIds is null.
            vrAttributeIdSet.Value = string.Join(",", vrpProductFiltr.AttributeIds.Select(i => i.ToString()).ToArray());
            // Same join for categories, e.g. {4} becomes "4". Both strings are built before
            // ExecuteReader, so an exception from a null set comes before any database call.
            vrCategoryIdSet.Value = string.Join(",", vrpProductFiltr.CategoryIds.Select(i => i.ToString()).ToArray());
            // The enum is cast to short for a TinyInt parameter, so its values must fit 0 to 255.
            vrStatus.Value = (short)vrpStatus;
            // Columns are read by name. SqlDataReader throws IndexOutOfRangeException if the
            // result lacks any name used below, even where the value would have been null.
            using (SqlDataReader vrlReader = vrlcommand.ExecuteReader())
            {
                while (vrlReader.Read())
                {
                    vrlProduct = new ClE_Product();
                    // Convert.ToInt32, ToDecimal and ToBoolean throw InvalidCastException on
                    // DBNull, which is why every column is tested before converting.
                    if (vrlReader["tw_Id"] != DBNull.Value)
                    {
                        vrlProduct.Id = Convert.ToInt32(vrlReader["tw_Id"]);
                    }
                    if (vrlReader["tw_Zablokowany"] != DBNull.Value)
                    {
                        // The column marks a blocked product, so Active is its inverse; a null
                        // column leaves Active at its default.
                        vrlProduct.Active = !Convert.ToBoolean(vrlReader["tw_Zablokowany"]);
                    }
                    if (vrlReader["tw_Rodzaj"] != DBNull.Value)
                    {
                        vrlProduct.Type = Convert.ToInt32(vrlReader["tw_Rodzaj"]);
                    }
                    // For text columns, Convert.ToString would turn DBNull into an empty string;
                    // the check keeps the property at its default instead.
                    if (vrlReader["tw_Symbol"] != DBNull.Value)
                    {
                        vrlProduct.Symbol = Convert.ToString(vrlReader["tw_Symbol"]);
                    }
                    if (vrlReader["tw_Nazwa"] != DBNull.Value)
                    {
                        vrlProduct.Name = Convert.ToString(vrlReader["tw_Nazwa"]);
                    }
                    if (vrlReader["tw_Opis"] != DBNull.Value)
                    {
                        vrlProduct.Description = Convert.ToString(vrlReader["tw_Opis"]);
                    }
                    if (vrlReader["tw_DostSymbol"] != DBNull.Value)
                    {
                        vrlProduct.SupplierSymbol = Convert.ToString(vrlReader["tw_DostSymbol"]);
                    }
                    if (vrlReader["tw_UrzNazwa"] != DBNull.Value)
                    {
                        vrlProduct.DeviceName = Convert.ToString(vrlReader["tw_UrzNazwa"]);
                    }
                    if (vrlReader["tw_PodstKodKresk"] != DBNull.Value)
                    {
                        vrlProduct.BasicBarCode = Convert.ToString(vrlReader["tw_PodstKodKresk"]);
                    }
                    // Pole1 to Pole8 map one to one onto Field1 to Field8, each copied as text.
                    if (vrlReader["tw_Pole1"] != DBNull.Value)
                    {
                        vrlProduct.Field1 = Convert.ToString(vrlReader["tw_Pole1"]);
                    }
                    if (vrlReader["tw_Pole2"] != DBNull.Value)
                    {
                        vrlProduct.Field2 = Convert.ToString(vrlReader["tw_Pole2"]);
                    }
                    if (vrlReader["tw_Pole3"] != DBNull.Value)
                    {
                        vrlProduct.Field3 = Convert.ToString(vrlReader["tw_Pole3"]);
                    }
                    if (vrlReader["tw_Pole4"] != DBNull.Value)
                    {
                        vrlProduct.Field4 = Convert.ToString(vrlReader["tw_Pole4"]);
                    }
                    if (vrlReader["tw_Pole5"] != DBNull.Value)
                    {
                        vrlProduct.Field5 = Convert.ToString(vrlReader["tw_Pole5"]);
                    }
                    if (vrlReader["tw_Pole6"] != DBNull.Value)
                    {
                        vrlProduct.Field6 = Convert.ToString(vrlReader["tw_Pole6"]);
                    }
                    if (vrlReader["tw_Pole7"] != DBNull.Value)
                    {
                        vrlProduct.Field7 = Convert.ToString(vrlReader["tw_Pole7"]);
                    }
                    if (vrlReader["tw_Pole8"] != DBNull.Value)
                    {
                        vrlProduct.Field8 = Convert.ToString(vrlReader["tw_Pole8"]);
                    }
                    if (vrlReader["tw_Uwagi"] != DBNull.Value)
                    {
                        vrlProduct.Remarks = Convert.ToString(vrlReader["tw_Uwagi"]);
                    }
                    if (vrlReader["tw_IdGrupa"] != DBNull.Value)
                    {
                        vrlProduct.CategoryId = Convert.ToInt32(vrlReader["tw_IdGrupa"]);
                    }
                    if (vrlReader["tw_IdProducenta"] != DBNull.Value)
                    {
                        vrlProduct.ProducerId = Convert.ToInt32(vrlReader["tw_IdProducenta"]);
                    }
                    // Price level 0 is read as a net and gross pair. Levels 1 to 10 follow as all
                    // net and then all gross; since each column is fetched by name, this read
                    // order has no effect on the result.
                    if (vrlReader["tc_CenaNetto0"] != DBNull.Value)
                    {
                        vrlProduct.NetPrice0 = Convert.ToDecimal(vrlReader["tc_CenaNetto0"]);
                    }
                    if (vrlReader["tc_CenaBrutto0"] != DBNull.Value)
                    {
                        vrlProduct.GrossPrice0 = Convert.ToDecimal(vrlReader["tc_CenaBrutto0"]);
                    }
                    if (vrlReader["tc_CenaNetto1"] != DBNull.Value)
                    {
                        vrlProduct.NetPrice1 = Convert.ToDecimal(vrlReader["tc_CenaNetto1"]);
                    }
                    if (vrlReader["tc_CenaNetto2"] != DBNull.Value)
                    {
                        vrlProduct.NetPrice2 = Convert.ToDecimal(vrlReader["tc_CenaNetto2"]);
                    }
                    if (vrlReader["tc_CenaNetto3"] != DBNull.Value)
                    {
                        vrlProduct.NetPrice3 = Convert.ToDecimal(vrlReader["tc_CenaNetto3"]);
                    }
                    if (vrlReader["tc_CenaNetto4"] != DBNull.Value)
                    {
                        vrlProduct.NetPrice4 = Convert.ToDecimal(vrlReader["tc_CenaNetto4"]);
                    }
                    if (vrlReader["tc_CenaNetto5"] != DBNull.Value)
                    {
                        vrlProduct.NetPrice5 = Convert.ToDecimal(vrlReader["tc_CenaNetto5"]);
                    }
                    if (vrlReader["tc_CenaNetto6"] != DBNull.Value)
                    {
                        vrlProduct.NetPrice6 = Convert.ToDecimal(vrlReader["tc_CenaNetto6"]);
                    }
                    if (vrlReader["tc_CenaNetto7"] != DBNull.Value)
                    {
                        vrlProduct.NetPrice7 = Convert.ToDecimal(vrlReader["tc_CenaNetto7"]);
                    }
                    if (vrlReader["tc_CenaNetto8"] != DBNull.Value)
                    {
                        vrlProduct.NetPrice8 = Convert.ToDecimal(vrlReader["tc_CenaNetto8"]);
                    }
                    if (vrlReader["tc_CenaNetto9"] != DBNull.Value)
                    {
                        vrlProduct.NetPrice9 = Convert.ToDecimal(vrlReader["tc_CenaNetto9"]);
                    }
                    if (vrlReader["tc_CenaNetto10"] != DBNull.Value)
                    {
                        vrlProduct.NetPrice10 = Convert.ToDecimal(vrlReader["tc_CenaNetto10"]);
                    }
                    if (vrlReader["tc_CenaBrutto1"] != DBNull.Value)
                    {
                        vrlProduct.GrossPrice1 = Convert.ToDecimal(vrlReader["tc_CenaBrutto1"]);
                    }
                    if (vrlReader["tc_CenaBrutto2"] != DBNull.Value)
                    {
                        vrlProduct.GrossPrice2 = Convert.ToDecimal(vrlReader["tc_CenaBrutto2"]);
                    }
                    if (vrlReader["tc_CenaBrutto3"] != DBNull.Value)
                    {
                        vrlProduct.GrossPrice3 = Convert.ToDecimal(vrlReader["tc_CenaBrutto3"]);
                    }
                    if (vrlReader["tc_CenaBrutto4"] != DBNull.Value)
                    {
                        vrlProduct.GrossPrice4 = Convert.ToDecimal(vrlReader["tc_CenaBrutto4"]);
                    }
                    if (vrlReader["tc_CenaBrutto5"] != DBNull.Value)
                    {
                        vrlProduct.GrossPrice5 = Convert.ToDecimal(vrlReader["tc_CenaBrutto5"]);
                    }
                    if (vrlReader["tc_CenaBrutto6"] != DBNull.Value)
                    {
                        vrlProduct.GrossPrice6 = Convert.ToDecimal(vrlReader["tc_CenaBrutto6"]);
                    }
                    if (vrlReader["tc_CenaBrutto7"] != DBNull.Value)
                    {
                        vrlProduct.GrossPrice7 = Convert.ToDecimal(vrlReader["tc_CenaBrutto7"]);
                    }
                    if (vrlReader["tc_CenaBrutto8"] != DBNull.Value)
                    {
                        vrlProduct.GrossPrice8 = Convert.ToDecimal(vrlReader["tc_CenaBrutto8"]);
                    }
                    if (vrlReader["tc_CenaBrutto9"] != DBNull.Value)
                    {
                        vrlProduct.GrossPrice9 = Convert.ToDecimal(vrlReader["tc_CenaBrutto9"]);
                    }
                    if (vrlReader["tc_CenaBrutto10"] != DBNull.Value)
                    {
                        vrlProduct.GrossPrice10 = Convert.ToDecimal(vrlReader["tc_CenaBrutto10"]);
                    }
                    if (vrlReader["tw_PKWiU"] != DBNull.Value)
                    {
                        vrlProduct.PKWiU = Convert.ToString(vrlReader["tw_PKWiU"]);
                    }
                    if (vrlReader["tw_SWW"] != DBNull.Value)
                    {
                        vrlProduct.SWW = Convert.ToString(vrlReader["tw_SWW"]);
                    }
                    // Stock columns come from the same row, so values hold for the warehouse in
                    // st_MagId.
                    if (vrlReader["st_Stan"] != DBNull.Value)
                    {
                        vrlProduct.State = Convert.ToDecimal(vrlReader["st_Stan"]);
                    }
                    if (vrlReader["st_StanRez"] != DBNull.Value)
                    {
                        vrlProduct.Reservation = Convert.ToDecimal(vrlReader["st_StanRez"]);
                    }
                    if (vrlReader["st_StanDost"] != DBNull.Value)
                    {
                        vrlProduct.Available = Convert.ToDecimal(vrlReader["st_StanDost"]);
                    }
                    // WarehouseId is taken from the row, not from the filter's WarehouseId, so it
                    // reports whichever warehouse the procedure returned for this row.
                    if (vrlReader["st_MagId"] != DBNull.Value)
                    {
                        vrlProduct.WarehouseId = Convert.ToInt32(vrlReader["st_MagId"]);
                    }
                    // Only the VAT Ids are stored; no rate is looked up here.
                    if (vrlReader["tw_IdVatSp"] != DBNull.Value)
                    {
                        vrlProduct.SaleVatId = Convert.ToInt32(vrlReader["tw_IdVatSp"]);
                    }
                    if (vrlReader["tw_IdVatZak"] != DBNull.Value)
                    {
                        vrlProduct.PurchaseVatId = Convert.ToInt32(vrlReader["tw_IdVatZak"]);
                    }
                    if (vrlReader["tw_JednMiary"] != DBNull.Value)
                    {
                        vrlProduct.UOM = Convert.ToString(vrlReader["tw_JednMiary"]);
                    }
                    if (vrlReader["tw_Masa"] != DBNull.Value)
                    {
                        vrlProduct.Weight = Convert.ToDecimal(vrlReader["tw_Masa"]);
                    }
                    // Every row is added, including one whose tw_Id was null and so left Id at its
                    // default.
                    vrlProducts.Add(vrlProduct);
                }
                vrlReader.Close();
            }
            return vrlProducts;
        }

        /// <summary>
        /// Loads every product link row for one product, then keeps the dictionary attributes whose
        /// Id appears among them. Attributes with no dictionary entry are dropped.
        /// </summary>
        public void LoadAttributesToProduct(ClE_Product vrpProduct)
        {
            // Passing 0 as the attribute Id sends no attribute filter value; the procedure decides
            // its meaning.
            IEnumerable<ClE_ProductAttributeLink> vrlProductAttributes = new ClM_ProductAttribute().ProductAttributeLoad(vrpProduct.Id, 0);
            // The dictionary is always read through Cl_Connection.ConnectionString, whatever
            // Cl_Connection.ConnectionType says, so this call may open a second connection.
            IEnumerable<ClE_ProdAttribute> vrlAttributes = ClM_Attribute.LoadAttributeDictionary(Cl_Connection.ConnectionString, 0);
            // The result follows dictionary order and holds each matching attribute once. For
            // example, link rows with AttributeId 5, 5 and 9 against dictionary Ids 3, 5 and 9
            // give attributes 5 and 9. A product with no links gets an empty list, not null. The
            // link list is an in-memory List, so the inner Select reruns for each dictionary
            // attribute without another query.
            vrpProduct.Attributes = vrlAttributes.Where(a => vrlProductAttributes.Select(n => n.AttributeId).Contains(a.Id)).ToList();
        }

        /// <summary>
        /// Loads all link rows once (0, 0) and matches them in memory, so the number of queries
        /// does not grow with the number of products. Matching is done per product by scanning the
        /// whole link list, so cost grows with products times links.
        /// </summary>
        public void LoadAttributesToProducts(IEnumerable<ClE_Product> vrpProducts)
        {
            // Both lookups happen before the loop, so an empty vrpProducts still costs these two
            // queries.
            IEnumerable<ClE_ProductAttributeLink> vrlProductAttributes = new ClM_ProductAttribute().ProductAttributeLoad(0, 0);
            IEnumerable<ClE_ProdAttribute> vrlAttributes = ClM_Attribute.LoadAttributeDictionary(Cl_Connection.ConnectionString, 0);
            // Each product's Attributes is replaced, not merged, so any list already on the
            // product is discarded.
            foreach (var vrlProduct in vrpProducts)
            {
                // The link filter sits inside the outer lambda, so it rescans every link row for
                // each dictionary attribute of each product. ToList evaluates it at once, while
                // vrlProduct still refers to the current product.
                vrlProduct.Attributes =
                    vrlAttributes.Where(a => vrlProductAttributes.Where(pa => pa.ProductId == vrlProduct.Id).Select(n => n.AttributeId).Contains(a.Id)).ToList();
            }
        }

        /// <summary>
        /// Opens its own connection; the list is complete before the connection is disposed.
        /// </summary>
        public IEnumerable<ClE_ProductPriceLevel> ProductPriceLevelList()
        {
            using (Cl_Connection vrlConnection = new Cl_Connection())
            {
                return ProductPriceLevelList(vrlConnection.GetConnection());
            }
        }
        /// <summary>
        /// Lists price levels with no parameters; any null column leaves that property at its
        /// default.
        /// </summary>
        public IEnumerable<ClE_ProductPriceLevel> ProductPriceLevelList(SqlConnection vrpConnection)
        {
            // Levels are returned in reader order; no rows give an empty list.
            List<ClE_ProductPriceLevel> vrlPriceLevels = new List<ClE_ProductPriceLevel>();
            ClE_ProductPriceLevel vrlPriceLevel = null;
            // The procedure takes no parameters, so none are added; the caller's open connection
            // is used as is.
            SqlCommand vrlcommand = new SqlCommand("sp_pro_ProductPriceLevel");
            vrlcommand.CommandType = CommandType.StoredProcedure;
            
            vrlcommand.Connection = vrpConnection;


            using (SqlDataReader vrlReader = vrlcommand.ExecuteReader())
            {
                while (vrlReader.Read())
                {
                    vrlPriceLevel = new ClE_ProductPriceLevel();

                    // Id, PriceName, Markup and Currency must all exist in the result, because
                    // reading a missing column name throws before the DBNull check can help.
                    if (vrlReader["Id"] != DBNull.Value)
                        vrlPriceLevel.Id = Convert.ToInt32(vrlReader["Id"]);

                    if (vrlReader["PriceName"] != DBNull.Value)
                        vrlPriceLevel.Name = Convert.ToString(vrlReader["PriceName"]);

                    // Convert.ToDecimal throws on DBNull, so Markup needs this check. The text
                    // columns are checked so that Name and Currency stay at their defaults on
                    // null.
                    if (vrlReader["Markup"] != DBNull.Value)
                        vrlPriceLevel.Markup = Convert.ToDecimal(vrlReader["Markup"]);

                    if (vrlReader["Currency"] != DBNull.Value)
                        vrlPriceLevel.Currency = Convert.ToString(vrlReader["Currency"]);

                    // A row with every column null still adds a level holding default values.
                    vrlPriceLevels.Add(vrlPriceLevel);
                }
                vrlReader.Close();
            }

            return vrlPriceLevels;
        }
    }
}
