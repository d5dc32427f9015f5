using System.Collections.Generic;

namespace Zalvofen.RenreTro.BusinessService.Managers.Registry
{
    using Microsoft.Win32;

    /// <summary>
    /// Reads registry values from another machine through the remote registry.
    /// </summary>
    class RegistryManager
    {
        /// <summary>
        /// Retrieves the values of a registry key on a remote server as name/data pairs.
        /// </summary>
        /// <param name="location">Registry hive</param>
        /// <param name="serverName">Server name</param>
        /// <param name="keyString">Sub key path</param>
        /// <returns>Value names and their data; empty when the key does not exist</returns>
        internal static Dictionary<string, string> GetRegistryKeys(RegistryHive location, string serverName, string keyString)
        {
            // Opening a remote base key needs the remote registry service and access rights on
            // that machine; failures throw to the caller.
            using (RegistryKey hkcu = RegistryKey.OpenRemoteBaseKey(location, serverName))
            {
                // Opened read-only; null when the path does not exist, which yields an empty
                // result.
                using (var baseKey = hkcu.OpenSubKey(keyString, false))
                {
                    var values = new Dictionary<string, string>();
                    if (baseKey != null)
                    {
                        string[] names = baseKey.GetValueNames();
                        foreach (string n in names)
                        {
                            // Every value type becomes its ToString form, so multi-string and
                            // binary values give their type name rather than their contents.
                            var value = baseKey.GetValue(n).ToString();
                            values.Add(n, value);
                        }

                    }
                    return values;
                }
            }
        }
    }
}
