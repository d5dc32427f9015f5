/*
 * Finds the accounts and IIS settings that the product's services and web application run with.
 * Two methods query WMI Win32_Service for the logon account of named Windows services. The rest
 * use the ServerManager from Microsoft.Web.Administration to find an application by site and
 * virtual directory, then read its pool identity, its .svc handler mappings, its pool name, and
 * that pool's runtime version and 32-bit flag. The logon and pool identity lookups turn every
 * error into an empty string, while the other methods let exceptions reach the caller. A name from
 * GetApplicationPoolName is the input that GetManagedRuntimeVersion and GetIsEnabled32BitApp
 * expect.
 */
using System;
using System.Linq;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Microsoft.Web.Administration;
using Microsoft.Win32;

namespace Zalvofen.RenreTro.Troubleshooter.Helper
{
    class IISHelper
    {
        /// <summary>
        /// StartName is the account the service logs on as. The first service WMI returns under
        /// either name wins, and no match or any error gives an empty string.
        /// </summary>
        internal static string GetRenreTroMonitoringServiceLoginName()
        {
            var logonName = string.Empty;
            try
            {
                var searcher = new System.Management.ManagementObjectSearcher("root\\CIMV2",
                "SELECT * FROM Win32_Service WHERE Name = 'RenreTro.Monitor.exe' or Name = 'Zalvofen.RenreTro.InfoTrack.Service.exe'");
                foreach (System.Management.ManagementObject queryObj in searcher.Get())
                {
                    logonName = Convert.ToString(queryObj["StartName"]);
                    break;
                }
            }
            catch
            {
            }
            return logonName;
        }

        /// <summary>
        /// The same lookup as above, for a single service name.
        /// </summary>
        internal static string GetRenreTroAnalyticsServiceLoginName()
        {
            var logonName = string.Empty;
            try
            {
                var searcher = new System.Management.ManagementObjectSearcher("root\\CIMV2",
                "SELECT * FROM Win32_Service WHERE Name = 'RenreTro.Analytics.exe'");
                foreach (System.Management.ManagementObject queryObj in searcher.Get())
                {
                    logonName = Convert.ToString(queryObj["StartName"]);
                    break;
                }
            }
            catch
            {
            }
            return logonName;
        }

        /// <summary>
        /// Returns an empty string when the IIS major version is below 7, when the InetStp key or
        /// the site is missing, when no application matches, or on any error.
        /// </summary>
        internal static string GetIISApplicationPoolServiceLoginName(string siteName, string virtualDirectory)
        {
            try
            {
                var localRegistryKey = Registry.LocalMachine;
                var iisRegistryKey = localRegistryKey.OpenSubKey(@"SOFTWARE\Microsoft\InetStp");
                // Versions below 7 skip the ServerManager lookup and fall through to the empty
                // result.
                var majorVersion = Convert.ToInt32(iisRegistryKey.GetValue("MajorVersion"));

                if (majorVersion >= 7)
                {
                    var serverManger = new ServerManager();
                    string applicationPoolName = string.Empty;
                    //load the IIS Websites
                    var website = serverManger.Sites[siteName];
                    //iterate through all the application on selected website
                    foreach (var application in website.Applications)
                    {
                        // The comparison is case-insensitive because both sides are upper-cased:
                        // path "/RenreTro" matches virtualDirectory "renretro", since both become
                        // "/RENRETRO".
                        if (application.Path.ToUpper() == string.Format("/{0}", virtualDirectory.ToUpper()))
                        {
                            applicationPoolName = application.ApplicationPoolName;
                            break;
                        }
                    }
                    if (!string.IsNullOrEmpty(applicationPoolName))
                    {
                        var appPools = serverManger.ApplicationPools;
                        var appPool = appPools[applicationPoolName];
                        return appPool.ProcessModel.UserName;
                    }
                    return string.Empty;
                }
            }
            catch (Exception)
            {
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns an empty collection when no application of the site matches virtualDirectory.
        /// </summary>
        internal static IISHandlerMappingCollection GetSvcHandlerMappings(string siteName, string virtualDirectory)
        {
            var handlerCollection = new IISHandlerMappingCollection();
            //Open IIS console
            var serverManger = new ServerManager();
            //load the IIS Websites
            var website = serverManger.Sites[siteName];
            //iterate through all the application on selected website
            foreach (var application in website.Applications)
            {
                // Leading slashes are trimmed before a case-insensitive compare, so "/RenreTro"
                // matches "renretro" and the root application "/" matches an empty string.
                if (application.Path.TrimStart('/').Equals(virtualDirectory, StringComparison.OrdinalIgnoreCase))
                {
                    // Reads the handlers section as it is configured for that application.
                    Configuration config = application.GetWebConfiguration();
                    ConfigurationSection handlerSection = config.GetSection("system.webServer/handlers");
                    ConfigurationElementCollection handlerCollection1 = handlerSection.GetCollection();
                    foreach (ConfigurationElement child in handlerCollection1)
                    {
                        var path = (String)child.GetAttribute("path").Value;
                        var name = (String)child.GetAttribute("name").Value;
                        var allowPathInfo = (Boolean)child.GetAttribute("allowPathInfo").Value;
                        var scriptProcessor = (String)child.GetAttribute("scriptProcessor").Value;
                        var type = (String)child.GetAttribute("type").Value;

                        // Keeps only entries whose path contains ".svc" and whose name contains
                        // "svc-ISAPI", such as path "*.svc" with name "svc-ISAPI-4.0_64bit". The
                        // enabled field takes the handler's allowPathInfo value.
                        if (path.IndexOf(".svc", StringComparison.OrdinalIgnoreCase) >= 0
                             && name.IndexOf("svc-ISAPI", StringComparison.OrdinalIgnoreCase) >= 0)
                            handlerCollection.Add(new IISHandlerMapping
                            {
                                name = name,
                                path = path,
                                scriptProcessor = scriptProcessor,
                                type = type,
                                enabled = allowPathInfo
                            });
                    }
                    // Only the first matching application is read.
                    break;
                }
            }
            return handlerCollection;
        }

        /// <summary>
        /// Returns an empty string when no application matches.
        /// </summary>
        internal static string GetApplicationPoolName(string siteName, string virtualDirectory)
        {
            string applicationPoolName = string.Empty;
            //Open IIS console
            using (ServerManager serverManger = new ServerManager())
            {
                //load the IIS Websites
                var website = serverManger.Sites[siteName];
                //iterate through all the application on selected website
                foreach (var application in website.Applications)
                {
                    if (application.Path.TrimStart('/').Equals(virtualDirectory, StringComparison.OrdinalIgnoreCase))    
                    {
                        applicationPoolName = application.ApplicationPoolName;
                        break;
                    }
                }
                return applicationPoolName;
            }
        }

        internal static string GetManagedRuntimeVersion(string applicationPoolName)
        {
            // A null or empty name returns null without opening the IIS configuration.
            if (string.IsNullOrEmpty(applicationPoolName))
                return null;
            using (ServerManager manager = new ServerManager())
            {
                // Pool names are compared with case-sensitive equality.
                var appPool = manager.ApplicationPools.Single(a => a.Name.Equals(applicationPoolName));
                if (appPool != null)
                    return appPool.ManagedRuntimeVersion;
                return null;
            }
        }

        /// <summary>
        /// Returns whether the named pool runs 32-bit code on 64-bit Windows; an empty name gives
        /// false.
        /// </summary>
        internal static Boolean GetIsEnabled32BitApp(string applicationPoolName)
        {
            if (string.IsNullOrEmpty(applicationPoolName))
                return false;
            using (ServerManager manager = new ServerManager())
            {
                var appPool = manager.ApplicationPools.Single(a => a.Name.Equals(applicationPoolName));
                if (appPool != null)
                    return appPool.Enable32BitAppOnWin64;
                return false;
            }
        }
    }
}
