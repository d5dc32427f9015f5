using System;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using B360Database = Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database;

namespace Zalvofen.RenreTro.BusinessService.Utility
{
    /// <summary>
    /// Values kept in the product database's cache table (selvetro_admin_Cache), by environment,
    /// key and section. An entry is valid for one day.
    /// </summary>
    internal static class DBCacheHelper
    {
        /// <summary>
        /// Only the NT user group section has a switch (global property
        /// IS_NTUSERGROUP_CACHE_ENABLED); it is on when the property reads true.
        /// </summary>
        internal static bool IsDBCacheEnabled(string cacheSection)
        {
            bool isEnabled;
            return cacheSection == DBCacheSection.NTUserGroup
                && bool.TryParse(B360Database.AdminDb.GetNTUserGroupCacheIsEnabled(), out isEnabled) && isEnabled;
        }

        /// <summary>
        /// Returns the stored entry (exists = true) or, when there is none or it has expired, a new
        /// entry for the same environment, key and section that the caller fills and stores.
        /// </summary>
        internal static CacheInfo GetCacheInfo(string environmentId, string cacheKey, string cacheSection, out bool exists)
        {
            CacheInfo cacheInfo = B360Database.CacheDb.GetCacheInfo(environmentId, cacheKey, cacheSection);
            DateTime expiration;
            exists = cacheInfo != null && DateTime.TryParse(cacheInfo.cacheExpiration, out expiration) && expiration > DateTime.Now;
            if (exists)
                return cacheInfo;

            return new CacheInfo
            {
                environmentId = environmentId,
                cacheKey = cacheKey,
                cacheSection = cacheSection,
                cacheExpiration = DateTime.Now.AddDays(1).ToString("s")
            };
        }

        internal static bool ManageCacheInfo(CacheInfo cacheInfo)
        {
            return B360Database.CacheDb.ManageCacheInfo(cacheInfo);
        }
    }
}
