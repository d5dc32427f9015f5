/*
 * Reads a value from under HKEY_LOCAL_MACHINE and falls back to the supplied default when the key
 * or value is absent.
 */
using Microsoft.Win32;

namespace Zalvofen.RenreTro.Analytics.ActivitiesImpl.AppDynamicsActivity.Helper
{
    class RegistryHelper
    {
        /// <summary>
        /// To get AppDynamics Agent Installed Path.
        /// </summary>
        public static string GetAppDynamicsRegistryInfo(string registryKeyPath, string registryKeyName, string defaultValue)
        {
            // OpenSubKey yields null for a missing key, and in that case the default is returned
            // unchanged.
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(registryKeyPath))
            {
                if (key != null)
                {
                    // GetValue returns the default itself when the value name is not present under
                    // the key.
                    var Val = key.GetValue(registryKeyName, defaultValue);
                    if (Val != null)
                    {
                        defaultValue = Val.ToString();
                    }
                }
            }
            return defaultValue;
        }

    }
}
