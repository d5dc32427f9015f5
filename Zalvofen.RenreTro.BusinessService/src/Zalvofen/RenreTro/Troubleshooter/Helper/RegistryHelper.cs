/*
 * Gathers machine and installation details for troubleshooting. Most values come from
 * HKEY_LOCAL_MACHINE, with IIS, WMI, file-version and Web.config lookups where the registry is not
 * enough. GetGeneralInfo builds the Dependencies object (Windows, IIS and .NET Framework versions,
 * plus BizTalk details from GetBizTalkInfo). GetIISInfo reads that object's
 * localServerInfo.windowsVersion to pick a registry view and a WCF activation check, so it needs
 * GetGeneralInfo's result first. The web, monitoring and analytics readers share the 32-bit
 * SOFTWARE\RenreTro\Properties key and return null when it is absent. Failures in their later
 * lookups are stored in the result's exceptionDetails instead of being thrown.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Microsoft.Win32;
using System;
using System.Diagnostics;
using System.IO;

namespace Zalvofen.RenreTro.Troubleshooter.Helper
{
    /// <summary>
    /// Provides methods to query the system registry.
    /// </summary>
    internal class RegistryHelper
    {
        /// <summary>
        /// Gets the biz talk information.
        /// </summary>
        /// <returns></returns>
        internal static BizTalkInfo GetBizTalkInfo()
        {
            // Opens the key read-only through the process's default registry view, unlike the
            // RenreTro and Windows version reads below, which pin the 32-bit view. A missing key
            // makes the whole result null rather than an object with empty fields.
            RegistryKey regRead = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\BizTalk Server\\3.0", false);
            if (regRead == null)
                return null;
            BizTalkInfo btInfo = new BizTalkInfo
            {
                btVersionNumber = (string)regRead.GetValue(BizTalkInfoConstants.VersionNumber),
                btVersion = (string)regRead.GetValue(BizTalkInfoConstants.Version),
                btEdition = (string)regRead.GetValue(BizTalkInfoConstants.Edition)
            };
            // A missing "Administration" subkey leaves the database fields unset.
            RegistryKey regBtsAdmin = regRead.OpenSubKey("Administration", false);
            if (regBtsAdmin != null)
            {
                // When a name constant is null or empty, the field becomes "" without touching the
                // registry. Otherwise the value is cast to string, so a missing value gives null;
                // callers can see either "" or null for an unset field.
                btInfo.bizTalkMgmtDb = (string.IsNullOrEmpty(BizTalkInfoConstants.BizTalkMgmtDb)) ? "" : (string)regBtsAdmin.GetValue(BizTalkInfoConstants.BizTalkMgmtDb);
                btInfo.bizTalkMgmtSqlInstance = (string.IsNullOrEmpty(BizTalkInfoConstants.BizTalkMgmtSqlInstance)) ? "" : (string)regBtsAdmin.GetValue(BizTalkInfoConstants.BizTalkMgmtSqlInstance);
            }
            return btInfo;
        }

        /// <summary>
        /// Gets the web configuration.
        /// </summary>
        /// <param name="webInfo">The web information.</param>
        /// <returns></returns>
        internal static WebConfiguration GetWebConfiguration(WebConfiguration webInfo)
        {
            // Reads from the 32-bit view even in a 64-bit process, which on 64-bit Windows means
            // the WOW6432Node copy of SOFTWARE. Returning null here drops webInfo entirely.
            RegistryKey webReg = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).OpenSubKey("SOFTWARE\\RenreTro\\Properties", false);

            if (webReg == null)
                return null;

            // The result is built on webInfo rather than on a new instance, so values in it that
            // are not reassigned below are returned unchanged.
            WebConfiguration webConfiguration = webInfo;

            // Earlier exception details are replaced, so only failures from this call are
            // reported.
            webConfiguration.exceptionDetails = new ExceptionDetailCollection();

            string webSiteUrl = "http://localhost:{0}/{1}";
            string virtualDirectory = (string)webReg.GetValue("IIS_VirtualDir");
            string webSitePort = (string)webReg.GetValue("IIS_WebSitePort");
            string webSiteDescription = (string)webReg.GetValue("IIS_WebSiteDescription");
            string adminSiteUrl = string.Format(webSiteUrl, webSitePort, virtualDirectory);
            // The service path is appended straight after the site URL, so it becomes
            // ".../RenreTro/Services.REST/AdminService.svc".
            string adminServicesUrl = string.Format(adminSiteUrl + "{0}", "/Services.REST/AdminService.svc");

            ApplicationPoolConfiguration appPoolConfig = new ApplicationPoolConfiguration();

            // IIS is queried only when at least one of the two names is known. With both empty,
            // the result carries no site, pool, folder or version data and no exception detail.
            if (!string.IsNullOrEmpty(virtualDirectory) || !string.IsNullOrEmpty(webSiteDescription))
            {
                // Steps run in order, and the first exception skips the rest: fields already set
                // stay set, and its message and stack go into exceptionDetails. For example, if
                // GetApplicationPoolName throws, serviceAccount is filled but
                // applicationPoolConfig and site are not.
                try
                {
                    appPoolConfig.appPoolIdentity = IISHelper.GetIISApplicationPoolServiceLoginName(webSiteDescription, virtualDirectory);
                    webConfiguration.serviceAccount = appPoolConfig.appPoolIdentity;

                    appPoolConfig.appPoolName = IISHelper.GetApplicationPoolName(webSiteDescription, virtualDirectory);
                    // The runtime version and 32-bit flag are looked up by pool name, so they
                    // depend on the name found on the line above.
                    appPoolConfig.appPoolNETVersion = IISHelper.GetManagedRuntimeVersion(appPoolConfig.appPoolName);
                    appPoolConfig.enabled32BitApplications = IISHelper.GetIsEnabled32BitApp(appPoolConfig.appPoolName);

                    appPoolConfig.virtualDirectorySvcHandleMappings = IISHelper.GetSvcHandlerMappings(webSiteDescription, virtualDirectory);
                    webConfiguration.applicationPoolConfig = appPoolConfig;
                    SiteDetails siteDetails = new SiteDetails
                    {
                        siteURL = adminSiteUrl,
                        siteName = webSiteDescription,
                        virtualDirectory = virtualDirectory,
                        adminServiceURL = adminServicesUrl
                    };
                    webConfiguration.site = siteDetails;
                    // The folder must be read before the version step, which builds its path from
                    // it. A null folder makes Path.Combine throw, and the failure lands in
                    // exceptionDetails.
                    webConfiguration.installationFolder = (string)webReg.GetValue("InstallDirWeb");
                    webConfiguration.databaseConfiguration = GetBizTalkConnectionString(webSiteDescription, virtualDirectory);
                    // Reads the file version of the business-service assembly under the install
                    // folder's bin subfolder, e.g. "C:\Web" gives
                    // "C:\Web\bin\Zalvofen.RenreTro.BusinessService.dll".
                    FileVersionInfo fileInfo = FileVersionInfo.GetVersionInfo(Path.Combine(webConfiguration.installationFolder, "bin", "Zalvofen.RenreTro.BusinessService.dll"));
                    webConfiguration.webVersion = fileInfo.FileVersion;
                }
                catch (Exception ex)
                {
                    webConfiguration.exceptionDetails.Add(new ExceptionDetail
                    {
                        exceptionStack = ex.StackTrace,
                        exceptionMessage = ex.Message
                    });
                }
            }
            return webConfiguration;
        }

        /// <summary>
        /// Gets the ASP.NET information.
        /// </summary>
        /// <param name="generalInfo">The general information.</param>
        /// <returns></returns>
        internal static WebConfiguration GetIISInfo(Dependencies generalInfo)
        {
            RegistryKey regAspNet = null;

            // Only a Windows version of exactly 6 on a 64-bit OS reads the 64-bit view. Every
            // other version, including 6.1 to 6.3 on 64-bit, reads the 32-bit view.
            if (generalInfo.localServerInfo.windowsVersion == 6 && Environment.Is64BitOperatingSystem)
            {
                regAspNet = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64)
                       .OpenSubKey("SOFTWARE\\Microsoft\\InetStp\\Components", false);
            }
            else
            {
                regAspNet = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32)
                       .OpenSubKey("SOFTWARE\\Microsoft\\InetStp\\Components", false);
            }

            if (regAspNet == null)
                return null;
            // Every flag starts false, so a missing value or any value other than 1 leaves it
            // false.
            WebConfiguration wc = new WebConfiguration
            {
                aspNETInstalled = false,
                windowsAuthEnabled = false,
                staticContentEnabled = false
            };
            object objaspNet = regAspNet.GetValue("ASPNET");

            if (objaspNet != null)
            {
                // Values are unboxed as int, so they must be stored as DWORDs; another type throws
                // out of this method, since nothing here catches it.
                if ((int)objaspNet == 1)
                {
                    wc.aspNETInstalled = true;
                }
            }
            // ASPNET45 is checked only when ASPNET did not already report 1; either value being 1
            // marks ASP.NET as installed.
            if (!wc.aspNETInstalled)
            {
                object objAspNet4 = regAspNet.GetValue("ASPNET45");
                if (objAspNet4 != null)
                {
                    if ((int)objAspNet4 == 1)
                    {
                        wc.aspNETInstalled = true;
                    }
                }
            }
            object objWindowsAuth = regAspNet.GetValue("WindowsAuthentication");
            if (objWindowsAuth != null)
            {
                if ((int)objWindowsAuth == 1)
                {
                    wc.windowsAuthEnabled = true;
                }
            }
            object objStaticContent = regAspNet.GetValue("StaticContent");
            if (objStaticContent != null)
            {
                if ((int)objStaticContent == 1)
                {
                    wc.staticContentEnabled = true;
                }
            }

            // The next block also runs for 6.2 and resets the flag, so for 6.2 the final value
            // comes from WMI, not from this Server Manager entry. For versions other than 6.2 and
            // 6.3, wCFHTTPActivation is never assigned here.
            if (generalInfo.localServerInfo.windowsVersion == 6.2)
            {
                RegistryKey regWcfHttpActivation45 = Registry.LocalMachine
                    .OpenSubKey("SOFTWARE\\Microsoft\\ServerManager\\ServicingStorage\\ServerComponentCache\\NET-WCF-HTTP-Activation45",
                        false);
                wc.wCFHTTPActivation = false;
                if (regWcfHttpActivation45 != null)
                {
                    if ((int)regWcfHttpActivation45.GetValue("InstallState") == 1)
                    {
                        wc.wCFHTTPActivation = true;
                    }
                }
            }
            // A ManagementException leaves the flag false; other exception types are not caught
            // here.
            if (generalInfo.localServerInfo.windowsVersion == 6.2 || generalInfo.localServerInfo.windowsVersion == 6.3)
            {
                wc.wCFHTTPActivation = false;
                try
                {
                    System.Management.ManagementObjectSearcher searcher = new System.Management.ManagementObjectSearcher("root\\CIMV2", "SELECT * FROM Win32_OptionalFeature WHERE Name = 'WCF-HTTP-Activation45' AND InstallState = 1");
                    // Only an enabled optional-feature row counts as installed.
                    if (searcher.Get().Count >= 1)
                    {
                        wc.wCFHTTPActivation = true;
                    }
                }
                catch (System.Management.ManagementException)
                {
                }
            }
            return wc;
        }

        /// <summary>
        /// Gets the general information.
        /// </summary>
        /// <returns></returns>
        internal static Dependencies GetGeneralInfo()
        {
            // A missing CurrentVersion key returns null before BizTalk, IIS or .NET information is
            // gathered.
            RegistryKey reg = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).OpenSubKey("SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion", false);
            if (reg == null)
                return null;
            string productName = (string)reg.GetValue("ProductName");
            string version = (string)reg.GetValue("CurrentVersion");
            Dependencies dependencies = new Dependencies();
            // GetBizTalkInfo returns null when BizTalk's key is absent, so bizTalkServer can be
            // null.
            BizTalkInfo btInfo = GetBizTalkInfo();
            dependencies.bizTalkServer = btInfo;
            LocalServerInformation lsInfo = new LocalServerInformation();
            // Parsing with the invariant culture turns "6.3" into 6.3 whatever the machine's
            // decimal separator. GetIISInfo compares this number to the literals 6, 6.2 and 6.3,
            // and equality holds because both sides come from the same decimal text. A null value
            // converts to 0.
            lsInfo.windowsVersion = Convert.ToDouble(version, System.Globalization.CultureInfo.InvariantCulture);
            lsInfo.windowsProductName = productName;
            dependencies.localServerInfo = lsInfo;

            RegistryKey reg1 = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).OpenSubKey("SOFTWARE\\Microsoft\\InetStp", false);
            if (reg1 != null)
            {
                // Both values are unboxed as int. For example, MajorVersion 10 and MinorVersion 0
                // give iisVersion "10.0". Without the InetStp key the IIS fields keep their
                // defaults.
                int majorVersion = (int)reg1.GetValue("MajorVersion");
                int minorVersion = (int)reg1.GetValue("MinorVersion");

                lsInfo.iisMajorVersion = majorVersion;
                lsInfo.iisMinorVersion = minorVersion;
                lsInfo.iisVersion = string.Format("{0}.{1}", majorVersion, minorVersion);
            }

            // An empty machine name opens the local machine's HKLM, in the default view rather
            // than the 32-bit view used above.
            RegistryKey reg2 = RegistryKey.OpenRemoteBaseKey(RegistryHive.LocalMachine, "").OpenSubKey("SOFTWARE\\Microsoft\\NET Framework Setup\\NDP\\", false);
            if (reg2 != null)
            {
                StringCollection insatalledDothNetFrameworkList = new StringCollection();
                foreach (string versionKeyName in reg2.GetSubKeyNames())
                {
                    // Only subkeys whose names start with "v" are read. Each is first read at its
                    // own level, with "" as the default for a missing Version, SP or Install.
                    if (versionKeyName.StartsWith("v"))
                    {
                        RegistryKey subKey = reg2.OpenSubKey(versionKeyName);
                        string versionNumber = (string)subKey.GetValue("Version", "");
                        string sp = subKey.GetValue("SP", "").ToString();
                        string install = subKey.GetValue("Install", "").ToString();
                        // A top-level entry is listed only when Install is "1" and SP is present.
                        // For example, Version "2.0.50727.4927" with SP "2" gives "v2.0.50727.4927
                        // SP2", with two spaces.
                        if (install != "" && sp != "" && install == "1")
                        {
                            insatalledDothNetFrameworkList.Add("v" + versionNumber + "  SP" + sp);
                        }
                        // When an entry has neither Version nor Install at its own level, its
                        // child keys carry the data, and each child is tested in turn.
                        if (versionNumber == "" && install == "")
                        {
                            foreach (string subKeyName in subKey.GetSubKeyNames())
                            {
                                RegistryKey subSubKey = subKey.OpenSubKey(subKeyName);
                                // A child with a Release value is skipped when it is named
                                // "Client". Every other child has its Version read the same way in
                                // both branches.
                                if (subSubKey.GetValue("Release") != null)
                                {
                                    if (subKeyName == "Client")
                                    {
                                        continue;
                                    }
                                    versionNumber = (string)subSubKey.GetValue("Version", "");
                                }
                                else
                                {
                                    versionNumber = (string)subSubKey.GetValue("Version", "");
                                }

                                // SP is refreshed only when the child has a Version; otherwise the
                                // SP last read, from the parent or an earlier child, is kept.
                                if (versionNumber != "")
                                {
                                    sp = subSubKey.GetValue("SP", "").ToString();
                                }
                                install = subSubKey.GetValue("Install", "").ToString();
                                // A child with Install "1" is listed with "  SP" and its service
                                // pack when sp is set, or else as "v" plus its version; e.g.
                                // Version "4.8.03761" with no SP gives "v4.8.03761". Children with
                                // no Install, or another value, are not listed.
                                if (install != "")
                                {
                                    if (sp != "" && install == "1")
                                    {
                                        insatalledDothNetFrameworkList.Add("v" + versionNumber + "  SP" + sp);
                                    }
                                    else if (install == "1")
                                    {
                                        insatalledDothNetFrameworkList.Add("v" + versionNumber);
                                    }
                                }
                            }

                        }
                    }
                }
                lsInfo.dotNetVersions = insatalledDothNetFrameworkList;
            }

            return dependencies;
        }

        /// <summary>
        /// Gets the renretro monitoring information.
        /// </summary>
        /// <returns></returns>
        internal static MonitoringConfiguration GetRenreTroMonitoringInfo()
        {
            // The object created below is discarded when the key is missing, so callers get null
            // in that case.
            RegistryKey regMonUK = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).OpenSubKey("SOFTWARE\\RenreTro\\Properties", false);
            MonitoringConfiguration monConfig = new MonitoringConfiguration();
            monConfig.exceptionDetails = new ExceptionDetailCollection();
            if (regMonUK == null)
                return null;
            try
            {
                monConfig.installationFolder = (string)regMonUK.GetValue("InstallDirService");
                // An empty or missing InstallDirService returns null. Path.Combine supplies the
                // separator, so the folder may be stored with or without a trailing backslash.
                if (!string.IsNullOrEmpty(monConfig.installationFolder))
                {
                    monConfig.serviceAccount = IISHelper.GetRenreTroMonitoringServiceLoginName();
                    string svcContractExeLoc = Path.Combine(monConfig.installationFolder, "RenreTro.Monitor.exe");
                    string svcContractConfigLoc = Path.Combine(monConfig.installationFolder, "RenreTro.Monitor.exe.config");
                    // An exception in the version or connection-string step is recorded, and the
                    // fields already set are still returned.
                    FileVersionInfo fileInfo = FileVersionInfo.GetVersionInfo(svcContractExeLoc);
                    monConfig.monitoringVersion = fileInfo.FileVersion;
                    monConfig.databaseConfiguration = ConfigFileHelper.GetConnectionString(svcContractConfigLoc);
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                monConfig.exceptionDetails.Add(new ExceptionDetail
                {
                    exceptionMessage = ex.Message,
                    exceptionStack = ex.StackTrace
                });
            }
            return monConfig;
        }

        /// <summary>
        /// Gets the renretro analytics information.
        /// </summary>
        /// <returns></returns>
        internal static AnalyticsConfiguration GetRenreTroAnalyticsInfo()
        {
            RegistryKey regAnalytics = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).OpenSubKey("SOFTWARE\\RenreTro\\Properties", false);
            AnalyticsConfiguration analyticsConfig = new AnalyticsConfiguration();
            analyticsConfig.exceptionDetails = new ExceptionDetailCollection();
            if (regAnalytics == null)
                return null;
            try
            {
                analyticsConfig.installationFolder = (string)regAnalytics.GetValue("InstallDirAnalyticsService");
                // As with monitoring, an empty or missing folder returns null.
                if (!string.IsNullOrEmpty(analyticsConfig.installationFolder))
                {
                    analyticsConfig.serviceAccount = IISHelper.GetRenreTroAnalyticsServiceLoginName();
                    // The paths are built by plain concatenation, so InstallDirAnalyticsService
                    // must end with a separator, e.g. "C:\Analytics\" gives
                    // "C:\Analytics\RenreTro.Analytics.exe".
                    string svcContractExeLoc = analyticsConfig.installationFolder + @"RenreTro.Analytics.exe";
                    string svcContractConfigLoc = analyticsConfig.installationFolder + @"RenreTro.Analytics.exe.config";
                    FileVersionInfo fileInfo = FileVersionInfo.GetVersionInfo(svcContractExeLoc);
                    analyticsConfig.analyticsVersion = fileInfo.FileVersion;
                    analyticsConfig.databaseConfiguration = ConfigFileHelper.GetConnectionString(svcContractConfigLoc);
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                analyticsConfig.exceptionDetails.Add(new ExceptionDetail
                {
                    exceptionMessage = ex.Message,
                    exceptionStack = ex.StackTrace
                });
            }
            return analyticsConfig;
        }

        /// <summary>
        /// Reports, through hotFixKB980368Installed, whether WMI lists the given hotfix ID. The
        /// status is Good when at least one Win32_QuickFixEngineering row matches, Error when none
        /// does, and Unknown when the query throws a ManagementException; other exception types
        /// propagate.
        /// </summary>
        internal static HotFixCheck GetHotFixInfo(string hotfixId)
        {
            HotFixCheck hotFixCheck = new HotFixCheck
            {
                hotFixKB980368Installed = PermissionStatus.Unknown
            };
            try
            {
                // Backslashes and single quotes are escaped so the ID stays inside the quoted WQL
                // literal, e.g. O'K becomes O\'K. A null ID becomes an empty string.
                string escapedHotfixId = (hotfixId ?? string.Empty).Replace("\\", "\\\\").Replace("'", "\\'");
                System.Management.ManagementObjectSearcher searcher = new System.Management.ManagementObjectSearcher("root\\CIMV2", "SELECT * FROM Win32_QuickFixEngineering WHERE HotFixID = '" + escapedHotfixId + "'");
                if (searcher.Get().Count > 0)
                {
                    hotFixCheck.hotFixKB980368Installed = PermissionStatus.Good;
                }
                else
                {
                    hotFixCheck.hotFixKB980368Installed = PermissionStatus.Error;
                }
            }
            catch (System.Management.ManagementException)
            {
                hotFixCheck.hotFixKB980368Installed = PermissionStatus.Unknown;
            }
            return hotFixCheck;
        }

        /// <summary>
        /// Returns the connection string from the web.config.
        /// </summary>
        /// <param name="siteName">Name of the site.</param>
        /// <param name="virtualDirectory">The virtual directory.</param>
        /// <returns></returns>
        private static string GetBizTalkConnectionString(string siteName, string virtualDirectory)
        {
            // Opens the Web.config of the named IIS site under its virtual directory, for example
            // "/RenreTro/Web.config".
            System.Configuration.Configuration rootWebConfig = System.Web.Configuration.WebConfigurationManager.OpenWebConfiguration("/" + virtualDirectory + "/Web.config", siteName);
            // Returns null both when the file yields no connection strings and when none is named
            // "RenreTroConnectionString". A failure to open the file throws to
            // GetWebConfiguration, which records it.
            if (rootWebConfig.ConnectionStrings.ConnectionStrings.Count > 0)
            {
                System.Configuration.ConnectionStringSettings connString = rootWebConfig.ConnectionStrings.ConnectionStrings["RenreTroConnectionString"];
                if (connString != null)
                {
                    return connString.ConnectionString;
                }
                return null;
            }
            return null;
        }
    }
}
