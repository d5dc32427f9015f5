/*
 * Collects troubleshooting data about the local machine into entity objects, drawing on the
 * registry, WMI, IIS lookups through IISHelper, file version info and config files. GetGeneralInfo
 * produces the Dependencies object that GetIISInfo needs, because GetIISInfo picks its registry
 * view and WCF checks from the Windows version stored there. GetWebConfiguration fills a
 * caller-supplied WebConfiguration, and the monitoring and analytics methods read their service
 * install folders. When a required registry key is missing, these methods return null. The web,
 * monitoring and analytics methods record exceptions in exceptionDetails instead of throwing,
 * while GetIISInfo and GetHotFixInfo catch only ManagementException.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Microsoft.Win32;
using System;
using System.Configuration;
using System.Diagnostics;
using System.Globalization;
using System.Management;
using System.Web.Configuration;

namespace Zalvofen.RenreTro.Troubleshooter.Helper
{
    /// <summary>
    /// Holds no state: each method opens its own registry keys read-only and builds a fresh result,
    /// except GetWebConfiguration, which fills the object it is given.
    /// </summary>
    internal class RegistryHelper
    {

        /// <summary>
        /// Unlike the other methods, this uses Registry.LocalMachine, so the registry view follows
        /// the bitness of the running process. A missing key makes GetGeneralInfo store null in
        /// bizTalkServer. Values that are missing under an existing key come back from GetValue as
        /// null and stay null after the string casts.
        /// </summary>
        internal static BizTalkInfo GetBizTalkInfo()
        {
            RegistryKey regKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\BizTalk Server\\3.0", false);

            if (regKey == null)
                return null;

            BizTalkInfo btInfo = new BizTalkInfo();

            btInfo.btVersionNumber = (string)regKey.GetValue(BizTalkInfoConstants.VersionNumber);
            btInfo.btVersion = (string)regKey.GetValue(BizTalkInfoConstants.Version);
            btInfo.btEdition = (string)regKey.GetValue(BizTalkInfoConstants.Edition);

            RegistryKey adminKey = regKey.OpenSubKey("Administration", false);
            // The management database values are read from the Administration subkey only when the
            // subkey exists and the constant name is non-empty; otherwise an empty string is stored.
            btInfo.bizTalkMgmtDb = adminKey == null || string.IsNullOrEmpty(BizTalkInfoConstants.BizTalkMgmtDb)
                 ? "" : (string)adminKey.GetValue(BizTalkInfoConstants.BizTalkMgmtDb);
            btInfo.bizTalkMgmtSqlInstance = adminKey == null || string.IsNullOrEmpty(BizTalkInfoConstants.BizTalkMgmtSqlInstance)
                ? "" : (string)adminKey.GetValue(BizTalkInfoConstants.BizTalkMgmtSqlInstance);

            return btInfo;
        }

        /// <summary>
        /// The result is the same instance the caller passed in, or null when the Properties key is
        /// missing from the 32-bit view. exceptionDetails is replaced with a new collection on
        /// every call, so any exceptions already recorded on that object are dropped.
        /// </summary>
        internal static WebConfiguration GetWebConfiguration(WebConfiguration webInfo)
        {
            RegistryKey regKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).
                                    OpenSubKey("SOFTWARE\\RenreTro\\Properties", false);

            if (regKey == null)
                return null;

            WebConfiguration webConfig = webInfo;
            webConfig.exceptionDetails = new ExceptionDetailCollection();

            string urlFormat = "http://localhost:{0}/{1}";
            string virtualDir = (string)regKey.GetValue("IIS_VirtualDir");
            string webSitePort = (string)regKey.GetValue("IIS_WebSitePort");
            string websiteName = (string)regKey.GetValue("IIS_WebSiteDescription");
            string webSiteUrl = string.Format(urlFormat, webSitePort, virtualDir);
            string adminServiceURL = string.Format(webSiteUrl + "{0}", "/Services.REST/AdminService.svc");

            ApplicationPoolConfiguration appPoolConfig = new ApplicationPoolConfiguration();

            // The lookups run when either the virtual directory or the site description is
            // present. When both are empty, only the fresh exceptionDetails is added to the
            // caller's object.
            if (!string.IsNullOrEmpty(virtualDir) || !string.IsNullOrEmpty(websiteName))
            {
                // Each step depends on the ones before it. An exception stops the sequence at that
                // step: fields set earlier keep their values, later ones stay unset, and the
                // exception is recorded.
                try
                {
                    appPoolConfig.appPoolIdentity =
                        IISHelper.GetIISApplicationPoolServiceLoginName(websiteName, virtualDir);
                    webConfig.serviceAccount = appPoolConfig.appPoolIdentity;

                    appPoolConfig.appPoolName =
                       IISHelper.GetApplicationPoolName(websiteName, virtualDir);
                    // The runtime version and the 32-bit flag are looked up by the pool name found
                    // just above, so these calls must come after GetApplicationPoolName.
                    appPoolConfig.appPoolNETVersion = IISHelper.
                        GetManagedRuntimeVersion(appPoolConfig.appPoolName);
                    appPoolConfig.enabled32BitApplications =
                        IISHelper.GetIsEnabled32BitApp(appPoolConfig.appPoolName);
                    appPoolConfig.virtualDirectorySvcHandleMappings =
                        IISHelper.GetSvcHandlerMappings(websiteName, virtualDir);
                    // This assignment happens only after every pool lookup has succeeded. A
                    // failure in any of them leaves applicationPoolConfig unset on webConfig, even
                    // though serviceAccount may already be filled.
                    webConfig.applicationPoolConfig = appPoolConfig;

                    SiteDetails siteDetails = new SiteDetails();
                    siteDetails.siteURL = webSiteUrl;
                    siteDetails.siteName = websiteName;
                    siteDetails.virtualDirectory = virtualDir;
                    siteDetails.adminServiceURL = adminServiceURL;
                    webConfig.site = siteDetails;

                    webConfig.installationFolder = (string)regKey.GetValue("InstallDirWeb");
                    // The connection string comes from the site's web configuration, not from the
                    // registry. It can be null, as GetBizTalkConnectionString explains.
                    webConfig.databaseConfiguration = GetBizTalkConnectionString(websiteName, virtualDir);

                    // If InstallDirWeb is missing, Path.Combine throws on the null folder. The
                    // catch records that exception, and webVersion stays unset while the site and
                    // pool data are kept.
                    string webDllPath = System.IO.Path.Combine(webConfig.installationFolder, "bin",
                                                            "Zalvofen.RenreTro.BusinessService.V2.dll");

                    FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo(webDllPath);
                    webConfig.webVersion = versionInfo.FileVersion;
                }
                catch (Exception ex)
                {
                    webConfig.exceptionDetails.Add(new ExceptionDetail() { exceptionStack = ex.StackTrace, exceptionMessage = ex.Message });
                }
            }

            return webConfig;
        }

        /// <summary>
        /// generalInfo.localServerInfo must already be filled by GetGeneralInfo. The 64-bit view is
        /// used only when the stored version is exactly 6 on a 64-bit OS; every other case reads
        /// the 32-bit view. Returns null when the Components key is absent.
        /// </summary>
        internal static WebConfiguration GetIISInfo(Dependencies generalInfo)
        {
            RegistryKey regIIS = null;

            if (generalInfo.localServerInfo.windowsVersion == 6 &&
                Environment.Is64BitOperatingSystem)
            {
                regIIS = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64).
                                  OpenSubKey("SOFTWARE\\Microsoft\\InetStp\\Components", false);
            }
            else
            {
                regIIS = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).
                                OpenSubKey("SOFTWARE\\Microsoft\\InetStp\\Components", false);
            }

            if (regIIS == null)
                return null;

            // All three flags start false, so a value that is missing counts as not installed.
            WebConfiguration webConfig = new WebConfiguration();
            webConfig.aspNETInstalled = false;
            webConfig.windowsAuthEnabled = false;
            webConfig.staticContentEnabled = false;

            // A component counts as present only when its value exists and equals 1 after the cast
            // to int.
            object aspNet = regIIS.GetValue("ASPNET");

            if (aspNet != null)
            {
                int aspNet2 = (int)aspNet;
                if (aspNet2 == 1)
                    webConfig.aspNETInstalled = true;
            }

            // ASPNET45 is checked only when ASPNET was not 1, so either value being 1 marks
            // ASP.NET as installed.
            if (!webConfig.aspNETInstalled)
            {
                object aspNet45key = regIIS.GetValue("ASPNET45");

                if (aspNet45key != null)
                {
                    int aspNet45 = (int)aspNet45key;
                    if (aspNet45 == 1)
                        webConfig.aspNETInstalled = true;
                }
            }

            object windowsAuth = regIIS.GetValue("WindowsAuthentication");

            if (windowsAuth != null)
            {
                int windowsAuth1 = (int)windowsAuth;
                if (windowsAuth1 == 1)
                    webConfig.windowsAuthEnabled = true;
            }

            object staticContent = regIIS.GetValue("StaticContent");

            if (staticContent != null)
            {
                int staticContent1 = (int)staticContent;
                if (staticContent1 == 1)
                    webConfig.staticContentEnabled = true;
            }

            // Exact double comparison works here because GetGeneralInfo parses "6.2" with the
            // invariant culture, which gives the same double as the literal 6.2. For versions not
            // handled here or below, wCFHTTPActivation is never assigned by this method.
            if (generalInfo.localServerInfo.windowsVersion == 6.2)
            {
                RegistryKey wcfHttpActivationReg = Registry.LocalMachine.
                                                               OpenSubKey("SOFTWARE\\Microsoft\\ServerManager\\ServicingStorage\\ServerComponentCache\\NET-WCF-HTTP-Activation45", false);

                webConfig.wCFHTTPActivation = false;

                if (wcfHttpActivationReg != null)
                {
                    int wcfHttpActivationRegStatus = (int)wcfHttpActivationReg.GetValue("InstallState");
                    if (wcfHttpActivationRegStatus == 1)
                        webConfig.wCFHTTPActivation = true;
                }
            }

            // For 6.2 and 6.3 the flag is reset to false. It becomes true only when the WMI query
            // returns at least one Win32_OptionalFeature row with that name, and a
            // ManagementException leaves it false.
            if (generalInfo.localServerInfo.windowsVersion == 6.2 || generalInfo.localServerInfo.windowsVersion == 6.3)
            {
                webConfig.wCFHTTPActivation = false;
                try
                {
                    ManagementObjectSearcher wcfHttpActivationWmiSearch = new ManagementObjectSearcher(@"root\CIMV2",
                "SELECT * FROM Win32_OptionalFeature WHERE Name = 'WCF-HTTP-Activation45'");

                    // skip process if failed to find the collection
                    if (wcfHttpActivationWmiSearch.Get().Count >= 1)
                    {
                        webConfig.wCFHTTPActivation = true;
                    }
                }
                catch (ManagementException ex)
                {
                    //skip the processing
                }
            }

            return webConfig;
        }

        /// <summary>
        /// Returns null only when the CurrentVersion key is missing from the 32-bit view. Otherwise
        /// bizTalkServer may be null, and the IIS fields and dotNetVersions are filled only when
        /// their own keys exist.
        /// </summary>
        internal static Dependencies GetGeneralInfo()
        {
            RegistryKey regCurrentVersion = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).
                                OpenSubKey("SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion", false);

            if (regCurrentVersion == null)
                return null;

            string windowsProductName = (string)regCurrentVersion.GetValue("ProductName");

            string windowsVersion = (string)regCurrentVersion.GetValue("CurrentVersion");


            Dependencies generalInfo = new Dependencies();

            BizTalkInfo bizTalkInfo = GetBizTalkInfo();
            generalInfo.bizTalkServer = bizTalkInfo;

            SiteDetails siteInfo = new SiteDetails();

            LocalServerInformation adminServiceInfo = new LocalServerInformation();
            // Parsing with the invariant culture turns "6.3" into 6.3 whatever the machine's
            // decimal separator. A missing value converts to 0, which matches none of GetIISInfo's
            // version checks.
            adminServiceInfo.windowsVersion = Convert.ToDouble(windowsVersion, CultureInfo.InvariantCulture);
            adminServiceInfo.windowsProductName = windowsProductName;
            generalInfo.localServerInfo = adminServiceInfo;

            RegistryKey regIIS = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).
                                OpenSubKey("SOFTWARE\\Microsoft\\InetStp", false);

            if (regIIS != null)
            {
                int iisMajorVersion = (int)regIIS.GetValue("MajorVersion");
                int iisMinorVersion = (int)regIIS.GetValue("MinorVersion");

                adminServiceInfo.iisMajorVersion = iisMajorVersion;
                adminServiceInfo.iisMinorVersion = iisMinorVersion;
                // For example, MajorVersion 10 and MinorVersion 0 give "10.0".
                adminServiceInfo.iisVersion = string.Format("{0}.{1}", iisMajorVersion, iisMinorVersion);
            }

            RegistryKey regNetFramewrkComp = RegistryKey.OpenRemoteBaseKey(RegistryHive.LocalMachine, "").
                                OpenSubKey("SOFTWARE\\Microsoft\\NET Framework Setup\\NDP\\", false);

            if (regNetFramewrkComp != null)
            {
                StringCollection validDotNetVersionList = new StringCollection();

                // Only subkeys whose names start with "v" are examined; other subkeys of NDP are
                // ignored.
                foreach (string versionKeyName in regNetFramewrkComp.GetSubKeyNames())
                {
                    if (versionKeyName.StartsWith("v"))
                    {
                        RegistryKey regVersion = regNetFramewrkComp.OpenSubKey(versionKeyName);
                        // A missing value reads as "" because of the default argument. ToString
                        // turns a numeric value such as 1 into "1", so the checks below compare
                        // text.
                        string version = (string)regVersion.GetValue("Version", "");
                        string sp = regVersion.GetValue("SP", "").ToString();
                        string install = regVersion.GetValue("Install", "").ToString();
                        // A top-level key is listed only when Install is "1" and SP is non-empty.
                        // For example, Version "3.5.1", SP 1 and Install 1 give "v3.5.1  SP1",
                        // with two spaces before SP.
                        if (install != "")
                        {
                            if (sp != "" && install == "1")
                            {
                                validDotNetVersionList.Add("v" + version + "  SP" + sp);
                            }
                        }

                        // A key that has its own Version value is finished here. Its subkeys are
                        // scanned only when the key has neither Version nor Install.
                        if (version != "")
                        {
                            continue;
                        }

                        if (install == "")
                        {
                            // A subkey named Client that carries a Release value is skipped. A
                            // Client subkey without Release is still processed like any other.
                            foreach (string subKeyName in regVersion.GetSubKeyNames())
                            {
                                RegistryKey regSubVersion = regVersion.OpenSubKey(subKeyName);

                                if (regSubVersion.GetValue("Release") != null)
                                {
                                    if (subKeyName == "Client")
                                    {
                                        continue;
                                    }
                                    version = (string)regSubVersion.GetValue("Version", "");
                                }
                                else
                                {
                                    version = (string)regSubVersion.GetValue("Version", "");
                                }

                                // sp is refreshed only when the subkey has a Version. Otherwise it
                                // keeps the value from the parent key or from the previous subkey.
                                if (version != "")
                                    sp = regSubVersion.GetValue("SP", "").ToString();

                                install = regSubVersion.GetValue("Install", "").ToString();

                                // A subkey with Install "1" is listed with an SP suffix when sp is
                                // non-empty, and without one otherwise. For example, Version
                                // "4.0.1" with no SP gives "v4.0.1", while SP 0 gives "v4.0.1
                                // SP0", because "0" is not empty.
                                if (install != "")
                                {
                                    if (sp != "" && install == "1")
                                    {
                                        validDotNetVersionList.Add("v" + version + "  SP" + sp);
                                    }
                                    else if (install == "1")
                                    {
                                        validDotNetVersionList.Add("v" + version);
                                    }
                                }

                                if (subKeyName == "Client" || subKeyName == "Full")
                                {
                                    continue;
                                }
                            }
                        }
                    }
                }

                // The list is attached only when the NDP key exists; otherwise dotNetVersions
                // stays unset.
                adminServiceInfo.dotNetVersions = validDotNetVersionList;
            }

            return generalInfo;
        }

        /// <summary>
        /// Returns null when the Properties key is missing or when InstallDirService is missing or
        /// empty, so callers see both cases the same way. Otherwise it returns the object, with any
        /// exception recorded in exceptionDetails.
        /// </summary>
        internal static MonitoringConfiguration GetRenreTroMonitoringInfo()
        {
            RegistryKey regKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32)
                .OpenSubKey("SOFTWARE\\RenreTro\\Properties", false);
            MonitoringConfiguration monitoringConfiguration = new MonitoringConfiguration();
            monitoringConfiguration.exceptionDetails = new ExceptionDetailCollection();
            if (regKey == null)
                return null;

            try
            {
                monitoringConfiguration.installationFolder = (string)regKey.GetValue("InstallDirService");

                if (!string.IsNullOrEmpty(monitoringConfiguration.installationFolder))
                {
                    // The account lookup runs before the file reads. If it throws,
                    // installationFolder stays set, the version and connection string stay unset,
                    // and the exception is recorded.
                    monitoringConfiguration.serviceAccount = IISHelper.GetRenreTroMonitoringServiceLoginName();

                    string servicePath = System.IO.Path.Combine(monitoringConfiguration.installationFolder, "RenreTro.Monitor.exe");
                    string serviceConfigPath =
                        System.IO.Path.Combine(monitoringConfiguration.installationFolder, "RenreTro.Monitor.exe.config");

                    FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo(servicePath);
                    monitoringConfiguration.monitoringVersion = versionInfo.FileVersion;

                    // The connection string is read from the executable's .config file in the
                    // install folder, through ConfigFileHelper.
                    monitoringConfiguration.databaseConfiguration = ConfigFileHelper.GetConnectionString(serviceConfigPath);
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                monitoringConfiguration.exceptionDetails.Add(new ExceptionDetail() { exceptionMessage = ex.Message, exceptionStack = ex.StackTrace });
            }


            return monitoringConfiguration;
        }

        /// <summary>
        /// Follows the same rules as GetRenreTroMonitoringInfo, using the
        /// InstallDirAnalyticsService value and the analytics executable and config instead.
        /// </summary>
        internal static AnalyticsConfiguration GetRenreTroAnalyticsInfo()
        {
            RegistryKey regKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32)
                .OpenSubKey("SOFTWARE\\RenreTro\\Properties", false);

            AnalyticsConfiguration analyticsConfiguration = new AnalyticsConfiguration();
            analyticsConfiguration.exceptionDetails = new ExceptionDetailCollection();
            if (regKey == null)
                return null;

            try
            {
                analyticsConfiguration.installationFolder = (string)regKey.GetValue("InstallDirAnalyticsService");

                if (!string.IsNullOrEmpty(analyticsConfiguration.installationFolder))
                {
                    analyticsConfiguration.serviceAccount = IISHelper.GetRenreTroAnalyticsServiceLoginName();

                    // These paths are built by plain concatenation, so the registry value must end
                    // with a path separator. For example, "C:\Svc\" gives
                    // "C:\Svc\RenreTro.Analytics.exe".
                    string servicePath = analyticsConfiguration.installationFolder + "RenreTro.Analytics.exe";
                    string serviceConfigPath =
                        analyticsConfiguration.installationFolder + "RenreTro.Analytics.exe.config";

                    FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo(servicePath);
                    analyticsConfiguration.analyticsVersion = versionInfo.FileVersion;

                    analyticsConfiguration.databaseConfiguration = ConfigFileHelper.GetConnectionString(serviceConfigPath);
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                analyticsConfiguration.exceptionDetails.Add(new ExceptionDetail() { exceptionMessage = ex.Message, exceptionStack = ex.StackTrace });
            }


            return analyticsConfiguration;
        }

        /// <summary>
        /// The result is Passed when the Win32_QuickFixEngineering query returns at least one row
        /// for the id, and Failed when it returns none. It is Unknown when a ManagementException
        /// occurs; other exceptions propagate to the caller.
        /// </summary>
        internal static HotFixCheck GetHotFixInfo(string hotfixId)
        {
            HotFixCheck check = new HotFixCheck();
            check.hotFixKB980368Installed = PermissionStatus.Unknown;

            try
            {
                // Backslashes are doubled before quotes are escaped, so the backslashes added for
                // quotes are not doubled again. For example, a'b becomes a\'b inside the quoted
                // WQL literal, and a null id is treated as empty.
                string safeHotfixId = (hotfixId ?? "").Replace("\\", "\\\\").Replace("'", "\\'");
                ManagementObjectSearcher wcfHttpActivationWmiSearch = new ManagementObjectSearcher(@"root\CIMV2",
                    "SELECT * FROM Win32_QuickFixEngineering WHERE HotFixID = '" + safeHotfixId + "'");

                // skip process if failed to find the collection
                if (wcfHttpActivationWmiSearch.Get().Count > 0)
                {
                    check.hotFixKB980368Installed = PermissionStatus.Passed;
                }
                else
                {
                    check.hotFixKB980368Installed = PermissionStatus.Failed;
                }
            }
            catch (ManagementException ex)
            {
                check.hotFixKB980368Installed = PermissionStatus.Unknown;
            }
            return check;
        }

        /// <summary>
        /// Called only from GetWebConfiguration inside its try block, so exceptions from opening
        /// the configuration are recorded there.
        /// </summary>
        private static string GetBizTalkConnectionString(string siteName, string virtualDirectory)
        {
            // For example, virtual directory "app" gives "/app/Web.config", which is opened for
            // the named site.
            string configPath = string.Concat("/", virtualDirectory, "/", "Web.config");

            Configuration appWebConfig = WebConfigurationManager.OpenWebConfiguration(configPath, siteName);
            // Returns null when the file has no connection strings or none named
            // RenreTroConnectionString.
            if (appWebConfig.ConnectionStrings.ConnectionStrings.Count > 0)
            {
                ConnectionStringSettings appDatabaseConfig = appWebConfig.ConnectionStrings.ConnectionStrings["RenreTroConnectionString"];
                if (appDatabaseConfig != null)
                    return appDatabaseConfig.ConnectionString;
                else
                    return null;
            }
            else
                return null;
        }
    }
}
