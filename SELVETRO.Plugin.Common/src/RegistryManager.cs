using Microsoft.Win32;
using System.Collections.Generic;

namespace SELVETRO.Plugin.Common
{
    public class RegistryManager
    {
        /// <summary>
        /// Returns every value name under the key as strings; an empty dictionary when the key is
        /// absent.
        /// </summary>
        public static Dictionary<string, string> GetRegistryKeys(RegistryHive location, string serverName, string keyString)
        {
            //Retrieving regkey Path for Windows installed (sql DB) instances of the Requested Machine Name.
            RegistryKey windowsInstanceKey = RegistryKey.OpenRemoteBaseKey(location, serverName).OpenSubKey(keyString, false);

            var items = new Dictionary<string, string>();
            if (windowsInstanceKey == null) return items;

            //Retrieving the Value corresponding to keyname for Installed Instance windows key
            foreach (string oRegKeyValue in windowsInstanceKey.GetValueNames())
            {
                // A value with null data throws here.
                var value = windowsInstanceKey.GetValue(oRegKeyValue).ToString();
                items.Add(oRegKeyValue, value);
            }

            // Close is skipped if a value read throws, and the remote base key is never closed.
            windowsInstanceKey.Close();

            return items;
        }
    }
}
