/*
 * Stores, reads and clears rows of one cache table, each keyed by environment id, cache key and
 * cache section together, through a DatabaseManager and the connection string read when the type
 * is first used. ManageCacheInfo makes an upsert from two commands: an existence check, then an
 * INSERT or an UPDATE. GetCacheInfo reads a single row back and maps it through AssignCacheInfo.
 * ClearDBCacheInfo empties the whole table.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Utility;
using System;
using System.Data;
using System.Data.SqlClient;

namespace Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database
{
    internal class CacheDb
    {
        /// <summary>
        /// Read once when the type is first used; a missing "RenreTroConnectionString" entry
        /// fails there, before any cache call runs.
        /// </summary>
        static readonly string RenreTroConnectionString = System.Configuration.ConfigurationManager.ConnectionStrings["RenreTroConnectionString"].ConnectionString;

        /// <summary>
        /// Method to manage cache information
        /// </summary>
        /// <returns>status</returns>
        public static bool ManageCacheInfo(CacheInfo cacheInfo)
        {
            DatabaseManager dbMgr = new DatabaseManager();
            string strCommand = string.Empty;

            // The existence check and the write both match on the same three columns, so the key
            // triple decides whether a row is inserted or updated.
            SqlCommand sqlCmd = new SqlCommand("SELECT 1 FROM " + SqlTableNames.selvetro_admin_Cache + " WHERE EnvironmentId=@environmentId AND CacheKey=@cacheKey AND CacheSection =@cacheSection");
            sqlCmd.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
            // SqlGuid.Parse throws on a string that is not a GUID, so a malformed environmentId
            // fails here before any database call.
            sqlCmd.Parameters["@environmentId"].Value = System.Data.SqlTypes.SqlGuid.Parse(cacheInfo.environmentId);
            sqlCmd.Parameters.Add("@cacheKey", SqlDbType.VarChar);
            sqlCmd.Parameters["@cacheKey"].Value = cacheInfo.cacheKey;
            sqlCmd.Parameters.Add("@cacheSection", SqlDbType.VarChar);
            sqlCmd.Parameters["@cacheSection"].Value = cacheInfo.cacheSection;
            // A null scalar is taken to mean no matching row, so an INSERT is built. Any returned
            // value means the row exists and an UPDATE is built.
            if (dbMgr.ExecuteScalar(RenreTroConnectionString, sqlCmd) == null)
            {
                // A new row also stores the value and the expiration. The table is named through
                // SqlTableNames, while every value goes through a parameter.
                strCommand = string.Format(@"INSERT INTO {0}  ([EnvironmentId],[CacheKey],[CacheValue],[CacheSection],[CacheExpiration]) 
                                      VALUES (@environmentId,@cacheKey,@cacheValue,@cacheSection,@cacheExpiration)", SqlTableNames.selvetro_admin_Cache);
            }
            else
            {
                // The UPDATE changes only CacheValue and CacheExpiration, since the three key
                // columns already match.
                strCommand = string.Format("UPDATE  {0} SET CacheValue = @cacheValue, CacheExpiration = @cacheExpiration WHERE EnvironmentId=@environmentId AND CacheKey =@cacheKey AND CacheSection=@cacheSection", SqlTableNames.selvetro_admin_Cache);
            }
            // A fresh command is needed because the write uses two parameters, @cacheValue and
            // @cacheExpiration, that the check did not declare.
            sqlCmd = new SqlCommand(strCommand);
            sqlCmd.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
            sqlCmd.Parameters["@environmentId"].Value = System.Data.SqlTypes.SqlGuid.Parse(cacheInfo.environmentId);
            sqlCmd.Parameters.Add("@cacheKey", SqlDbType.VarChar);
            sqlCmd.Parameters["@cacheKey"].Value = cacheInfo.cacheKey;
            sqlCmd.Parameters.Add("@cacheValue", SqlDbType.VarChar);
            sqlCmd.Parameters["@cacheValue"].Value = cacheInfo.cacheValue;
            sqlCmd.Parameters.Add("@cacheSection", SqlDbType.VarChar);
            sqlCmd.Parameters["@cacheSection"].Value = cacheInfo.cacheSection;
            sqlCmd.Parameters.Add("@cacheExpiration", SqlDbType.DateTime);
            sqlCmd.Parameters["@cacheExpiration"].Value = cacheInfo.cacheExpiration;
            // True when at least one row changed; for example, an INSERT of one row gives 1, which
            // returns true. Zero affected rows, such as an UPDATE that no longer finds its row,
            // gives false.
            if (dbMgr.ExecuteNonQuery(RenreTroConnectionString, sqlCmd) > 0)
            {
                return true;
            }
            else
            {
                return false;
            }

        }


        /// <summary>
        /// Method to get cache information details
        /// </summary>
        /// <returns>CacheInfo</returns>
        public static CacheInfo GetCacheInfo(string environmentId, string cacheKey, string cacheSection)
        {
            CacheInfo cacheInfo = null;
            DatabaseManager dbMgr = new DatabaseManager();
            // The selected column names must match the names that AssignCacheInfo reads.
            SqlCommand sqlCmd = new SqlCommand(string.Format("SELECT EnvironmentId,CacheKey,CacheSection,CacheValue,CacheExpiration FROM {0} WHERE EnvironmentId=@environmentId AND CacheKey =@cacheKey AND CacheSection=@cacheSection", SqlTableNames.selvetro_admin_Cache));
            sqlCmd.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
            sqlCmd.Parameters["@environmentId"].Value = System.Data.SqlTypes.SqlGuid.Parse(environmentId);
            sqlCmd.Parameters.Add("@cacheKey", SqlDbType.VarChar);
            sqlCmd.Parameters["@cacheKey"].Value = cacheKey;
            sqlCmd.Parameters.Add("@cacheSection", SqlDbType.VarChar);
            sqlCmd.Parameters["@cacheSection"].Value = cacheSection;
            DataTable data = dbMgr.ExecuteSQLQuery(RenreTroConnectionString, sqlCmd);
            // A null table or an empty table leaves cacheInfo null, so callers get null on a cache
            // miss. If several rows match, only the first is used.
            if (data != null && data.Rows.Count > 0)
            {
                cacheInfo = AssignCacheInfo(data.Rows[0]);
            }
            return cacheInfo;
        }


        /// <summary>
        /// Method to clear and delete all cache
        /// </summary>
        public static void ClearDBCacheInfo()
        {
            DatabaseManager dbMgr = new DatabaseManager();
            // No WHERE clause, so rows for every environment and section are deleted. The
            // affected-row count is ignored.
            SqlCommand sqlCmd = new SqlCommand("DELETE FROM " + SqlTableNames.selvetro_admin_Cache);
            dbMgr.ExecuteNonQuery(RenreTroConnectionString, sqlCmd);
        }


        /// <summary>
        /// Method to re-format DataRow to CacheInfo object
        /// </summary>
        /// <param name="rowCache"></param>
        /// <returns>CacheInfo</returns>
        private static CacheInfo AssignCacheInfo(DataRow rowCache)
        {
            // Convert.ToString turns a DBNull column into an empty string, so a NULL key, section
            // or value comes back as "" rather than null.
            CacheInfo cacheInfo = new CacheInfo
            {
                environmentId = Convert.ToString(rowCache["EnvironmentId"]),
                cacheKey = Convert.ToString(rowCache["CacheKey"]),
                cacheSection = Convert.ToString(rowCache["CacheSection"]),
                cacheValue = Convert.ToString(rowCache["CacheValue"]),
                cacheExpiration = Helper.ConvertToUTCDateTimeString(rowCache["CacheExpiration"])
            };
            return cacheInfo;
        }

    }

}
