/*
 * Clears entries of the process-wide MemoryCache.Default, either all of them or one given key.
 */
using System.Linq;
using System.Runtime.Caching;

namespace Zalvofen.RenreTro.BusinessService.Utility
{
    /// <summary>
    /// Drops method results kept by CacheMethodAspect (MemoryCache.Default, keys
    /// "Type::Method{}(arguments)").
    /// </summary>
    internal static class CacheHelper
    {
        internal static void Clear()
        {
            // The keys are copied into a list first, so entries are removed after enumeration
            // rather than during it.
            foreach (string key in MemoryCache.Default.Select(entry => entry.Key).ToList())
                MemoryCache.Default.Remove(key);
        }

        internal static void Clear(string cacheKey)
        {
            MemoryCache.Default.Remove(cacheKey);
        }
    }
}
