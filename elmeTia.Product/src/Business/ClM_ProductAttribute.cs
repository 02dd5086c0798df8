/*
 * Reads product-to-attribute link rows through one stored procedure and returns them as a list of
 * ClE_ProductAttributeLink. The two-Id entry point picks a connection based on Cl_Connection's
 * mode, and the connection-string overload opens and disposes its own SqlConnection. Every path
 * ends in the overload that runs the reader. Results are fully built before any connection is
 * released.
 */
using elmeTia.Product.Entity;
using elmeTia.Utilities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace elmeTia.Product.Business
{
    /// <summary>
    /// Reads product-to-attribute link rows.
    /// </summary>
    public class ClM_ProductAttribute
    {
        /// <summary>
        /// The choice rests only on Cl_Connection.ConnectionType; any value other than
        /// SqlConnection falls to the connection-string path.
        /// </summary>
        public IEnumerable<ClE_ProductAttributeLink> ProductAttributeLoad(int vrpProductId, int vrpAttributeId)
        {
            // In SqlConnection mode the shared connection is reused and not disposed here. Otherwise a
            // short-lived connection is opened from the connection string.
            if (Cl_Connection.ConnectionType == E_ConnectionType.SqlConnection)
            {
                return ProductAttributeLoad(Cl_Connection.Connection, vrpProductId, vrpAttributeId);
            }
            else
            {
                return ProductAttributeLoad(Cl_Connection.ConnectionString, vrpProductId, vrpAttributeId);
            }
        }
        public IEnumerable<ClE_ProductAttributeLink> ProductAttributeLoad(string vrpConnectionString, int vrpProductId, int vrpAttributeId)
        {
            // The connection is disposed on return; this is fine because the result is already a
            // full list.
            using (SqlConnection vrlConnection = new SqlConnection(vrpConnectionString))
            {
                // Open is required because the reader overload calls ExecuteReader directly and
                // never opens the connection itself.
                vrlConnection.Open();
                return ProductAttributeLoad(vrlConnection, vrpProductId, vrpAttributeId);
            }
        }
        /// <summary>
        /// Expects an open connection. Both Ids are passed to the procedure unchanged, with 0 sent
        /// as is.
        /// </summary>
        public IEnumerable<ClE_ProductAttributeLink> ProductAttributeLoad(SqlConnection vrpConnection, int vrpProductId, int vrpAttributeId)
        {
            List<ClE_ProductAttributeLink> vrlAttributesInProduct = new List<ClE_ProductAttributeLink>();
            ClE_ProductAttributeLink vrlProductAttribute = null;
            SqlCommand vrlcommand = new SqlCommand("sp_pro_AttributeLoad");
            vrlcommand.CommandType = CommandType.StoredProcedure;
            // Both parameters are Int and are bound by name, since the command is a stored
            // procedure call.
            SqlParameter vrProductId = new SqlParameter("@cht_IdTowar", SqlDbType.Int);
            vrProductId.Direction = ParameterDirection.Input;
            SqlParameter vrAttributeId = new SqlParameter("@cht_IdCecha", SqlDbType.Int);
            vrAttributeId.Direction = ParameterDirection.Input;
            vrlcommand.Parameters.Add(vrProductId);
            vrlcommand.Parameters.Add(vrAttributeId);
            vrlcommand.Connection = vrpConnection;
            vrProductId.Value = vrpProductId;
            vrAttributeId.Value = vrpAttributeId;
            // Rows become links in reader order; a null column leaves that Id at its default.
            using (SqlDataReader vrlReader = vrlcommand.ExecuteReader())
            {
                while (vrlReader.Read())
                {
                    vrlProductAttribute = new ClE_ProductAttributeLink();
                    if (vrlReader["cht_Id"] != DBNull.Value)
                    {
                        vrlProductAttribute.Id = Convert.ToInt32(vrlReader["cht_Id"]);
                    }
                    if (vrlReader["cht_IdTowar"] != DBNull.Value)
                    {
                        vrlProductAttribute.ProductId = Convert.ToInt32(vrlReader["cht_IdTowar"]);
                    }
                    if (vrlReader["cht_IdCecha"] != DBNull.Value)
                    {
                        vrlProductAttribute.AttributeId = Convert.ToInt32(vrlReader["cht_IdCecha"]);
                    }
                    // Every row is added, even one whose columns were all null; a result with no
                    // rows yields an empty list.
                    vrlAttributesInProduct.Add(vrlProductAttribute);
                }

                vrlReader.Close();
            }
            return vrlAttributesInProduct;
        }
    }
}
