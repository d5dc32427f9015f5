/*
 * Reads account names and IIS settings for the troubleshooter. WMI supplies the logon accounts of
 * the RenreTro Windows services. Microsoft.Web.Administration supplies an application's pool, pool
 * identity, runtime version, 32-bit flag and .svc handler mappings. Applications are found by
 * comparing a site's application paths with a virtual directory name. The service and
 * pool-identity lookups swallow errors and return empty strings; the other IIS lookups let
 * ServerManager exceptions reach the caller.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Microsoft.Win32;
using Microsoft.Web.Administration;
using System;
using System.Linq;
using System.Management;

namespace Zalvofen.RenreTro.Troubleshooter.Helper
{
    internal class IISHelper
    {
        /// <summary>
        /// Returns the StartName of either named service; if both exist, the first one WMI returns
        /// wins. No match or a WMI error gives an empty string.
        /// </summary>
        internal static string GetRenreTroMonitoringServiceLoginName()
        {
            var servicePropertyValue = string.Empty;

            try
            {
                var searcher = new ManagementObjectSearcher(@"root\CIMV2", "SELECT * FROM Win32_Service WHERE Name = 'RenreTro.Monitor.exe' or Name = 'Zalvofen.RenreTro.InfoTrack.Service.exe'");

                foreach (var service in searcher.Get())
                {
                    servicePropertyValue = Convert.ToString(service["StartName"]);
                    break;
                }
            }
            catch
            {
            }

            return servicePropertyValue;
        }

        /// <summary>
        /// Same lookup as the monitoring service, for the single analytics service name.
        /// </summary>
        internal static string GetRenreTroAnalyticsServiceLoginName()
        {
            var servicePropertyValue = string.Empty;

            try
            {
                var searcher = new ManagementObjectSearcher(@"root\CIMV2", "SELECT * FROM Win32_Service WHERE Name = 'RenreTro.Analytics.exe'");

                foreach (var service in searcher.Get())
                {
                    servicePropertyValue = Convert.ToString(service["StartName"]);
                    break;
                }
            }
            catch
            {
            }

            return servicePropertyValue;
        }

        /// <summary>
        /// Returns an empty string on IIS below version 7, when no application matches, or on any
        /// exception.
        /// </summary>
        internal static string GetIISApplicationPoolServiceLoginName(string siteName, string virtualDirectory)
        {
            try
            {
                // A missing InetStp key leaves regKey null, and the resulting exception is
                // swallowed, giving an empty string.
                var regKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\InetStp");
                var iisVersion = Convert.ToInt32(regKey.GetValue("MajorVersion"));

                // The ServerManager API used below requires IIS 7 or later.
                if (iisVersion >= 7)
                {
                    var iis = new ServerManager();
                    var siteElement = iis.Sites[siteName];

                    var applicationName = string.Empty;

                    foreach (var application in siteElement.Applications)
                    {
                        // virtualDirectory must be given without a leading slash here.
                        // "RenreTro" matches "/renretro" case-insensitively.
                        if (application.Path.ToUpper() == string.Format("/{0}", virtualDirectory).ToUpper())
                        {
                            applicationName = application.ApplicationPoolName;
                            break;
                        }
                    }

                    if (!string.IsNullOrEmpty(applicationName))
                    {
                        return iis.ApplicationPools[applicationName].ProcessModel.UserName;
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
        /// Returns an empty collection when no application matches. An unknown site or a
        /// configuration read error throws to the caller.
        /// </summary>
        internal static IISHandlerMappingCollection GetSvcHandlerMappings(string siteName, string virtualDirectory)
        {
            var handlerMappings = new IISHandlerMappingCollection();

            var iis = new ServerManager();
            var siteElement = iis.Sites[siteName];

            foreach (var application in siteElement.Applications)
            {
                // TrimStart lets "/RenreTro" and "RenreTro" match. The root application
                // matches an empty virtualDirectory.
                if (application.Path.TrimStart('/').Equals(virtualDirectory, StringComparison.OrdinalIgnoreCase))
                {
                    // Handlers are read from the matching application's web configuration.
                    var configuration = application.GetWebConfiguration();

                    var handlers = (ConfigurationElement)configuration.GetSection("system.webServer/handlers");
                    var collection = handlers.GetCollection();

                    foreach (var element in collection)
                    {
                        var path = (string)element.GetAttribute("path").Value;
                        var name = (string)element.GetAttribute("name").Value;
                        // allowPathInfo is stored in the mapping's enabled field.
                        var allowPathInfo = (bool)element.GetAttribute("allowPathInfo").Value;
                        var scriptProcessor = (string)element.GetAttribute("scriptProcessor").Value;
                        var type = (string)element.GetAttribute("type").Value;

                        // Both tests must pass, e.g. path "*.svc" with name "svc-ISAPI-4.0_64bit".
                        if (path.IndexOf(".svc", StringComparison.OrdinalIgnoreCase) >= 0 &&
                           name.IndexOf("svc-ISAPI", StringComparison.OrdinalIgnoreCase) >= 0)
                        {
                            handlerMappings.Add(new IISHandlerMapping
                            {
                                name = name,
                                path = path,
                                scriptProcessor = scriptProcessor,
                                type = type,
                                enabled = allowPathInfo,
                            });
                        }
                    }

                    // Only the first application whose path matches is examined.
                    break;
                }
            }

            return handlerMappings;
        }
        /// <summary>
        /// Uses the same path rule as GetSvcHandlerMappings and returns an empty string when
        /// nothing matches.
        /// </summary>
        internal static string GetApplicationPoolName(string siteName, string virtualDirectory)
        {
            var appPoolName = string.Empty;
            using (var serverManager = new ServerManager())
            {

                var siteElement = serverManager.Sites[siteName];

                foreach (var application in siteElement.Applications)
                {
                    if (application.Path.TrimStart('/').Equals(virtualDirectory, StringComparison.OrdinalIgnoreCase))
                    {
                        appPoolName = application.ApplicationPoolName;
                        break;
                    }
                }

                return appPoolName;
            }
        }

        internal static string GetManagedRuntimeVersion(string applicationPoolName)
        {
            if (!string.IsNullOrEmpty(applicationPoolName))
            {
                using (var serverManager = new ServerManager())
                {
                    // The pool name is compared ordinally and case-sensitively, unlike the path
                    // match. SingleOrDefault would throw on more than one match.
                    var applicationPool = serverManager.ApplicationPools.SingleOrDefault(a => a.Name.Equals(applicationPoolName));

                    if (applicationPool != null)
                    {
                        return applicationPool.ManagedRuntimeVersion;
                    }

                    return null;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns false both for an empty name and for an unknown pool, so false does not prove
        /// the pool exists.
        /// </summary>
        internal static bool GetIsEnabled32BitApp(string applicationPoolName)
        {
            if (!string.IsNullOrEmpty(applicationPoolName))
            {
                using (var serverManager = new ServerManager())
                {
                    var applicationPool = serverManager.ApplicationPools.SingleOrDefault(a => a.Name.Equals(applicationPoolName));

                    if (applicationPool != null)
                    {
                        return applicationPool.Enable32BitAppOnWin64;
                    }

                    return false;
                }
            }

            return false;
        }
    }
}
