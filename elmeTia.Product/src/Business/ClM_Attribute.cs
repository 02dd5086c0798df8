/*
 * Loads product attributes from sp_pro_AttributeDictionaryLoad into ClE_ProdAttribute objects,
 * reading every row before the connection closes.
 */
using elmeTia.Product.Entity;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace elmeTia.Product.Business
{
    /// <summary>
    /// Reads the product attribute dictionary (cechy).
    /// </summary>
    public static class ClM_Attribute
    {
        /// <summary>
        /// Attribute vrpAttributeId, or the whole dictionary for 0.
        /// </summary>
        public static IEnumerable<ClE_ProdAttribute> LoadAttributeDictionary(string vrpConnectionString, int vrpAttributeId)
        {
            // All rows are collected here, so the result can still be enumerated after the
            // connection is disposed.
            List<ClE_ProdAttribute> vrlAttributes = new List<ClE_ProdAttribute>();
            using (SqlConnection vrlConnection = new SqlConnection(vrpConnectionString))
            {
                vrlConnection.Open();
                SqlCommand vrlcommand = new SqlCommand("sp_pro_AttributeDictionaryLoad", vrlConnection);
                vrlcommand.CommandType = CommandType.StoredProcedure;
                vrlcommand.Parameters.Add("@ctw_Id", SqlDbType.Int).Value = vrpAttributeId;
                using (SqlDataReader vrlReader = vrlcommand.ExecuteReader())
                {
                    while (vrlReader.Read())
                    {
                        ClE_ProdAttribute vrlAttribute = new ClE_ProdAttribute();
                        // ctw_Id must not be NULL, since Convert.ToInt32 cannot convert DBNull.
                        vrlAttribute.Id = Convert.ToInt32(vrlReader["ctw_Id"]);
                        // A NULL name leaves Name null instead of converting DBNull.
                        if (vrlReader["ctw_Nazwa"] != DBNull.Value)
                        {
                            vrlAttribute.Name = Convert.ToString(vrlReader["ctw_Nazwa"]);
                        }
                        vrlAttributes.Add(vrlAttribute);
                    }
                }
            }
            return vrlAttributes;
        }
    }
}
