/*
 * Reads settings from the LocalMachine registry of a named server through
 * RegistryManager.GetRegistryKeys and copies selected values into entity objects. GetRegistryKeys
 * returns every value under one key as name/data strings, or an empty dictionary when the key is
 * absent. Each method here picks the names it knows and ignores the rest. Each method also catches
 * every exception and returns null. On a missing key the results differ: the BizTalk lookup
 * returns an empty ProductInfo, the IIS and host instance lookups return null, and the SQL path
 * lookup returns string.Empty.
 */
using System;
using System.Collections.Generic;
using Zalvofen.RenreTro.BusinessService.Utility;
using Zalvofen.RenreTro.BusinessService.EntityObjects;

namespace Zalvofen.RenreTro.BusinessService.Managers.Registry
{
    /// <summary>
    /// Reads product and host instance settings from the registry of a server.
    /// </summary>
    public class Environment
    {
        /// <summary>
        /// This Method is used to retrieve the installed BizTalk Server product information.
        /// </summary>
        /// <returns>ProductInfo</returns>
        /// <param name="serverName">Server name</param>
        public static ProductInfo GetBizTalkServerProductInfo(string serverName)
        {
            // Any failure, such as an unreachable server or a denied remote registry connection,
            // ends here and the caller gets null instead of an exception.
            try
            {
                Dictionary<string, string> values = RegistryManager.GetRegistryKeys(Microsoft.Win32.RegistryHive.LocalMachine, serverName, "Software\\Microsoft\\Biztalk Server\\3.0");
                var productInfo = new ProductInfo();
                // Only four value names are mapped. A value with empty data is skipped, so its
                // field keeps whatever ProductInfo's constructor left there.
                foreach (var value in values.Keys)
                {
                    string valueData = values[value];
                    if (!String.IsNullOrEmpty(valueData) && value != null)
                    {
                        switch (value)
                        {
                            case "ProductName":
                                productInfo.name = valueData;
                                break;
                            case "ProductEdition":
                                productInfo.edition = valueData;
                                break;
                            case "ProductVersion":
                                productInfo.version = valueData;
                                break;
                            case "InstallPath":
                                productInfo.installPath = valueData;
                                break;
                        }
                    }
                }
                // There is no count check, so a server without this key yields a ProductInfo with
                // no fields set rather than null.
                return productInfo;
            }
            catch
            {
                return null;
            }
        }

        internal static ProductInfo GetIISServerProductInfo(string serverName)
        {
            try
            {
                Dictionary<string, string> values = RegistryManager.GetRegistryKeys(Microsoft.Win32.RegistryHive.LocalMachine, serverName, "SOFTWARE\\Microsoft\\InetStp");
                // A missing InetStp key returns null, so callers can tell a server without this
                // key from one whose key has no matching values.
                if (values.Count == 0) return null;

                var productInfo = new ProductInfo();
                foreach (var value in values.Keys)
                {
                    string valueData = values[value];
                    if (!String.IsNullOrEmpty(valueData) && value != null)
                    {
                        switch (value)
                        {
                            case "ProductString":
                                productInfo.name = valueData;
                                break;
                            // The MinorVersion value is stored in the edition field.
                            case "MinorVersion":
                                productInfo.edition = valueData;
                                break;
                            case "VersionString":
                                productInfo.version = valueData;
                                break;
                            case "InstallPath":
                                productInfo.installPath = valueData;
                                break;
                        }
                    }
                }

                return productInfo;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the SQLPath value from the setup key. It returns string.Empty when the key is
        /// missing or has no non-empty SQLPath, and null only when an exception is thrown.
        /// </summary>
        internal static string GetSQLInstallPath(string serverName)
        {
            try
            {
                Dictionary<string, string> values = RegistryManager.GetRegistryKeys(Microsoft.Win32.RegistryHive.LocalMachine, serverName, "Software\\Microsoft\\MSSQLServer\\Setup");

                if (values.Count == 0) return string.Empty;

                foreach (var value in values.Keys)
                {
                    string valueData = values[value];
                    // The name check uses ==, so only an exact, case-sensitive "SQLPath" matches;
                    // the first match returns at once.
                    if (!String.IsNullOrEmpty(valueData) && value != null && value == "SQLPath")
                    {
                        return valueData;
                    }
                }

                return string.Empty;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the four CLR Hosting thread limits of one host instance's Windows service, or
        /// null when that key is missing or any step throws.
        /// </summary>
        internal static BizTalkHostInstanceRegistrySettings GetBizTalkHostInstanceRegistrySettings(string serverName, string hostInstanceName)
        {
            try
            {
                // The service name comes from the ServiceNames.BizTalkHostInstance format string,
                // with the host instance name as its only argument.
                var serviceName = string.Format(ServiceNames.BizTalkHostInstance, hostInstanceName);
                var registryPath = string.Format("SYSTEM\\CurrentControlSet\\Services\\{0}\\CLR Hosting", serviceName);
                Dictionary<string, string> values = RegistryManager.GetRegistryKeys(Microsoft.Win32.RegistryHive.LocalMachine, serverName, registryPath);
                if (values.Count == 0) return null;

                var registryClrHosting = new RegistryCLRHosting();
                foreach (var value in values.Keys)
                {
                    string valueData = values[value];

                    if (!String.IsNullOrEmpty(valueData))
                    {
                        // Every non-empty value is converted, including names the switch ignores.
                        // For example, "250" becomes 250 and is widened to long. A value that does
                        // not parse as Int32 throws, and the catch then returns null for the whole
                        // call.
                        long convertedValue = Convert.ToInt32(valueData);

                        if (value != null)
                            switch (value)
                            {
                                case "MaxIOThreads":
                                    registryClrHosting.maxIOThreads = convertedValue;
                                    break;
                                case "MaxWorkerThreads":
                                    registryClrHosting.maxWorkerThreads = convertedValue;
                                    break;
                                case "MinIOThreads":
                                    registryClrHosting.minIOThreads = convertedValue;
                                    break;
                                case "MinWorkerThreads":
                                    registryClrHosting.minWorkerThreads = convertedValue;
                                    break;
                            }
                    }
                }

                // Thread limits missing from the key stay at their defaults in the returned
                // RegistryCLRHosting.
                return new BizTalkHostInstanceRegistrySettings { clrHosting = registryClrHosting };
            }
            catch
            {
                return null;
            }
        }
    }
}
