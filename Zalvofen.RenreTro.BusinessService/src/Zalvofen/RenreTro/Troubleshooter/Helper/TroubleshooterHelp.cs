/*
 * Exposes troubleshooting queries and environment validation through TroubleshooterHelp, which
 * forwards every call to a static helper. Validation is done by ValidateEnviroment, which keeps
 * all its working data in static fields. ExecuteValidation stores the incoming configuration and
 * collects server, IIS, monitoring, analytics and database information once, using the first
 * configured environment. It then checks every environment in parallel and attaches an
 * EnvironmentInfo to each one, which modifies the caller's configuration object in place. The IIS
 * checks and the hotfix check are computed once, and those same objects are shared by all
 * environments.
 */
using System;
using System.Collections.Generic;
using Zalvofen.RenreTro.InfoTrack.Utility.Common;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using System.Threading.Tasks;
using System.Net;
using System.Security.Principal;
using System.Linq;
using SELVETRO.Plugin.Common;
using Microsoft.Web.Administration;
using System.Management;
using Microsoft.Win32;
using Newtonsoft.Json;
using System.IO;
using Ionic.Zip;
using Zalvofen.RenreTro.BusinessService.WCFContracts;

namespace Zalvofen.RenreTro.Troubleshooter.Helper
{
    /// <summary>
    /// Holds no state; each method returns its helper's result unchanged.
    /// </summary>
    public class TroubleshooterHelp
    {
        public Dependencies ValidateLaunchConditions()
        {
           return RegistryHelper.GetGeneralInfo();
        }

        public BizTalkInfo GetLocalServerInformation()
        {
            return RegistryHelper.GetBizTalkInfo();
        }

        public WebConfiguration GetWebConfiguration(WebConfiguration web)
        {
            return RegistryHelper.GetWebConfiguration(web);
        }

        public WebConfiguration GetIISInfo(Dependencies info)
        {
            return RegistryHelper.GetIISInfo(info);
        }

        public MonitoringConfiguration GetMonitoringConfiguration()
        {
            return RegistryHelper.GetRenreTroMonitoringInfo();
        }

        public AnalyticsConfiguration GetAnalyticsConfiguration()
        {
            return RegistryHelper.GetRenreTroAnalyticsInfo();
        }

        public BizTalkNTGroups GetNTGroups(BizTalkInfo info)
        {
            return BizTalkMgmtDbHelper.GetBizTalkNTGroups(info);
        }

        public DatabaseConfiguration GetDatabaseConfiguration(string connectionString)
        {
            return SqlInstanceHelper.GetDatabaseInformation(connectionString);
        }

        public ConfiguredEnviromentsCollection GetConfiguredEnviroments(string connectionString)
        {
            return SqlInstanceHelper.GetConfiguredEnviroments(connectionString);
        }

        /// <summary>
        /// Passwords arrive still encrypted and are decrypted per environment inside Validate; the
        /// result is null when the configuration lists no environments.
        /// </summary>
        public ConfigurationInformation ValidateEnviroments(ConfigurationInformation con, string iisPassword, string monitorPassword, string analyticsPassword, string connectionString)
        {
            return ValidateEnviroment.ExecuteValidation(con, iisPassword, monitorPassword, analyticsPassword, connectionString);
        }

        public string SerializerToJson(ConfigurationInformation config)
        {
            return SerializerHelper.SerializerToJson(config);
        }

        public void CreateZipFile(string zipFileName, string folderToZip, string [] filesToZip, string configurationInfo)
        {
            SerializerHelper.CreateZipFile(zipFileName, folderToZip, filesToZip, configurationInfo);
        }

        public string[] GetSvcFilesFromPath(string path)
        {
            return SerializerHelper.GetSvcFilesFromPath(path);
        }

        public ConfigurationInformation DeserializerFromJson(string jsonInput)
        {
            return SerializerHelper.DeserializerFromJson(jsonInput);

        }
    }


    /// <summary>
    /// All fields are static, so they are shared by every call and by every thread of the parallel
    /// loop.
    /// </summary>
    internal class ValidateEnviroment
    {
        /// <summary>
        /// The configuration under validation; GetIISCheck reads the web configuration from it, and
        /// its environments receive their results in place.
        /// </summary>
        private static ConfigurationInformation config;
        private static MonitoringConfiguration monitorConfig;
        private static WebConfiguration webInfo;
        private static Dependencies depend;
        /// <summary>
        /// Built from the first environment's database and SQL instance names only; biztalkInfo
        /// ends up pointing to this same object.
        /// </summary>
        private static BizTalkInfo info;
        private static BizTalkInfo biztalkInfo;
        private static DatabaseConfiguration dbConfig;
        private static AnalyticsConfiguration analyticsConfig;
        private static BizTalkNTGroups ntGroups;
        /// <summary>
        /// Computed once per run, and the same instance is placed in every environment's
        /// EnvironmentInfo.
        /// </summary>
        private static IISCheck iisCheck;
        /// <summary>
        /// Assigned only when web info exists and the Windows version is exactly 6.0; otherwise it
        /// keeps whatever value it already had.
        /// </summary>
        private static HotFixCheck hotFixCheck;

        /// <summary>
        /// Returns the same object it was given, now filled in, or null when bt360ConfigEnviroments
        /// is null or empty. For example, with three environments the health data is gathered once
        /// from the first, and Validate then runs three times concurrently.
        /// </summary>
        internal static ConfigurationInformation ExecuteValidation(ConfigurationInformation con, string iisPassword, string monitorPassword, string analyticsPassword, string connectionString)
        {
            
            config = con;
            // The fresh list is replaced at once by the configuration's own list, so results
            // written to its items appear in the returned config.
            List<ConfiguredEnviroments> configEnvList = new List<ConfiguredEnviroments>();
            configEnvList = config.bt360ConfigEnviroments;
            if (configEnvList != null && configEnvList.Count > 0)
            {
                //Incase if has multiple environments then no need to do validation again
                ValidateRenreTroHealth(configEnvList[0], connectionString);
                // Environments are checked concurrently; each call reads the shared static fields
                // set above, so ValidateRenreTroHealth must finish first.
                Parallel.ForEach(configEnvList, env =>
                {
                    Validate(env, iisPassword, monitorPassword, analyticsPassword);
                });
                return config;
            }

            return null;
        }

        /// <summary>
        /// Overwrites config.bt360Components.bt360Dependencies in place with freshly read registry,
        /// IIS and database data and caches the pieces in the static fields. config must already be
        /// set, and bt360Components and bt360Dependencies must be non-null.
        /// </summary>
        private static void ValidateRenreTroHealth(ConfiguredEnviroments env, string connectionString)
        {
            depend = config.bt360Components.bt360Dependencies;
            info = new BizTalkInfo();
            info.bizTalkMgmtDb = env.databaseName;
            info.bizTalkMgmtSqlInstance = env.sqlInstanceName;
            
            // Only the first environment's values reach info; the registry result here goes into
            // depend instead.
            depend.bizTalkServer = RegistryHelper.GetBizTalkInfo();
            depend.bt360WebConfiguration = RegistryHelper.GetIISInfo(depend);
            // The richer web configuration replaces the IIS-only result only when it has both a
            // site and an application pool config; otherwise the GetIISInfo result stays.
            WebConfiguration getWebConfigInformation = RegistryHelper.GetWebConfiguration(depend.bt360WebConfiguration);
            if (getWebConfigInformation != null && getWebConfigInformation.site !=null && getWebConfigInformation.applicationPoolConfig != null)
            {
                depend.bt360WebConfiguration = getWebConfigInformation;
            }
            depend.bt360MonitoringConfiguration = RegistryHelper.GetRenreTroMonitoringInfo();
            depend.bt360AnalyticsConfiguration = RegistryHelper.GetRenreTroAnalyticsInfo();
            // Database details come from the connectionString argument, not from the environment's
            // own SQL instance.
            depend.bt360DatabaseConfiguration = SqlInstanceHelper.GetDatabaseInformation(connectionString);

            webInfo = depend.bt360WebConfiguration;
            biztalkInfo = info;
            dbConfig = depend.bt360DatabaseConfiguration;
            monitorConfig = depend.bt360MonitoringConfiguration;
            analyticsConfig = depend.bt360AnalyticsConfiguration;
            ntGroups = env.ntGroups;
            // This must run after bt360WebConfiguration is final, because GetIISCheck reads it
            // back through config rather than through depend.
            iisCheck = GetIISCheck(depend);
            // Call Member check only if its IIS 2008
            if (webInfo != null)
            {
                // An exact comparison, so a server reporting 6.1 gets no hotfix lookup.
                if (depend.localServerInfo.windowsVersion == 6.0)
                {
                    hotFixCheck = RegistryHelper.GetHotFixInfo("KB980368");
                }
                
            }
        }

        /// <summary>
        /// Runs once per environment, concurrently. It combines that environment's database
        /// permission check with the shared IIS and hotfix checks, then adds identity checks for
        /// each non-LocalSystem account. The EnvironmentInfo is attached before any directory
        /// lookups, so it is present even if a later call throws.
        /// </summary>
        private static void Validate(ConfiguredEnviroments env, string iisPassword, string monitorPassword, string analyticsPassword)
        {
            // The parameters are local to each call, so decrypting here does not affect other
            // iterations; every call decrypts the same three values.
            iisPassword = RenreTroAESClient.Decrypt(iisPassword);
            monitorPassword = RenreTroAESClient.Decrypt(monitorPassword);
            analyticsPassword = RenreTroAESClient.Decrypt(analyticsPassword);

            // Each environment is checked against its own SQL instance, database and groups.
            BizTalkMgmtDbPermissionCheck permCheck = SqlInstanceHelper.GetBizTalkMgmtDbPermissionCheck(env.databaseName, env.sqlInstanceName);
            SQLInstanceCheck sqlInstCheck = new SQLInstanceCheck { bizTalkMgmtDbPermissionCheck = permCheck };
            var enviromentCheck = new EnvironmentInfo { sqlInstanceCheck = sqlInstCheck, iisCheck = iisCheck, hotFixCheck = hotFixCheck };
            env.enviromentCheck = enviromentCheck;
            
            if (webInfo != null)
            {
                // IndexOf returns -1 only when "LocalSystem" is absent (case-insensitive). "NT
                // AUTHORITY\LocalSystem" skips the check, while "DOMAIN\svcAccount" runs it.
                if (webInfo.applicationPoolConfig != null && webInfo.applicationPoolConfig.appPoolIdentity.IndexOf("LocalSystem", StringComparison.OrdinalIgnoreCase) == -1)
                {
                    var iisAppPoolIdentityCheck = ADHelper.GetUserPermissionsInfo(webInfo.applicationPoolConfig.appPoolIdentity, iisPassword, "", env.sqlInstanceName, env.databaseName, env.ntGroups);
                    enviromentCheck.iisAppPoolIdentityCheck = iisAppPoolIdentityCheck;
                }
            }

            // A missing monitoring configuration skips the check entirely; when the configuration
            // is present, serviceAccount must be non-null.
            if (monitorConfig != null)
            {
                if (monitorConfig.serviceAccount.IndexOf("LocalSystem", StringComparison.OrdinalIgnoreCase) == -1)
                {
                    var monitoringIdentityCheck = ADHelper.GetUserPermissionsInfo(monitorConfig.serviceAccount, monitorPassword, "", env.sqlInstanceName, env.databaseName, env.ntGroups);
                    enviromentCheck.monitoringServiceIdentityCheck = monitoringIdentityCheck;
                }
            }

            if (analyticsConfig != null)
            {
                if (analyticsConfig.serviceAccount.IndexOf("LocalSystem", StringComparison.OrdinalIgnoreCase) == -1)
                {
                    var analyticsServiceIdentityCheck = ADHelper.GetUserPermissionsInfo(analyticsConfig.serviceAccount, analyticsPassword, "", env.sqlInstanceName, env.databaseName, env.ntGroups);
                    enviromentCheck.analyticsServiceIdentityCheck = analyticsServiceIdentityCheck;
                }
            }


            // The group lookups depend only on account and password, not on env. Their results are
            // written onto the shared configuration objects, so every parallel call assigns the
            // same property.
            if (webInfo != null)
            {
                if (webInfo.applicationPoolConfig != null && webInfo.applicationPoolConfig.appPoolIdentity.IndexOf("LocalSystem", StringComparison.OrdinalIgnoreCase) == -1)
                {
                    webInfo.applicationPoolConfig.appPoolIdentityNTGroups = ADHelper.GetNTGroupsForUser(webInfo.applicationPoolConfig.appPoolIdentity, iisPassword, "");
                }
            }

            if (monitorConfig != null)
            {
                if (monitorConfig.serviceAccount.IndexOf("LocalSystem", StringComparison.OrdinalIgnoreCase) == -1)
                {
                    monitorConfig.monitoringServiceIdentityNTGroups = ADHelper.GetNTGroupsForUser(monitorConfig.serviceAccount, monitorPassword, "");
                }
            }
            

            if (analyticsConfig != null)
            {
                if(analyticsConfig.serviceAccount.IndexOf("LocalSystem", StringComparison.OrdinalIgnoreCase) == -1)
                {
                   analyticsConfig.analyticsServiceIdentityNTGroups = ADHelper.GetNTGroupsForUser(analyticsConfig.serviceAccount, analyticsPassword, "");
                }
            }
        }          

        /// <summary>
        /// Every status starts as Unknown and stays Unknown when no web configuration exists,
        /// including the URL Rewrite check nested inside that branch. generalInfo is the same
        /// Dependencies object that config holds.
        /// </summary>
        private static IISCheck GetIISCheck(Dependencies generalInfo)
        {
            var winInfo = generalInfo.localServerInfo;
            var iisInfo = config.bt360Components.bt360Dependencies.bt360WebConfiguration;
            var iisCheck = new IISCheck
            {
                aspNETInstalled = PermissionStatus.Unknown,
                windowsAuthenticationEnabled = PermissionStatus.Unknown,
                handlerMappingsConfigured = PermissionStatus.Unknown,
                renreTroAppPoolConfigured = PermissionStatus.Unknown,
                renreTroAdminServiceAccessible = PermissionStatus.Unknown,
                wcfHTTPActivation = PermissionStatus.Unknown,
                app32BitEnabled = PermissionStatus.Unknown,
                staticConetentInstalled = PermissionStatus.Unknown,
                urlRewriteExtensionEnabled = PermissionStatus.Unknown,
                exceptionDetails = new ExceptionDetailCollection()
            };

            if (iisInfo != null)
            {
                iisCheck.aspNETInstalled = iisInfo.aspNETInstalled ? PermissionStatus.Good : PermissionStatus.Error;
                iisCheck.windowsAuthenticationEnabled = iisInfo.windowsAuthEnabled ? PermissionStatus.Good : PermissionStatus.Error;
                iisCheck.staticConetentInstalled = iisInfo.staticContentEnabled ? PermissionStatus.Good : PermissionStatus.Error;

                if (iisInfo.applicationPoolConfig != null)
                {
                    iisCheck.app32BitEnabled = iisInfo.applicationPoolConfig.enabled32BitApplications ? PermissionStatus.Good : PermissionStatus.Error;

                    //Check hanlder mappings
                    if (iisInfo.applicationPoolConfig.virtualDirectorySvcHandleMappings != null && iisInfo.applicationPoolConfig.virtualDirectorySvcHandleMappings.Count >= 2)
                    {
                        iisCheck.handlerMappingsConfigured = PermissionStatus.Good;
                    }
                    else
                    {
                        iisCheck.handlerMappingsConfigured = PermissionStatus.Error; // We don't want to show at least one mapping is good, we need both are good if not will result in 404 error
                    }

                    //Check App Pool Identity
                    if (iisInfo.applicationPoolConfig.virtualDirectorySvcHandleMappings != null)
                    foreach (IISHandlerMapping mapping in iisInfo.applicationPoolConfig.virtualDirectorySvcHandleMappings)
                    {
                        // The check needs a match after position 0. For example, version "v4.0"
                        // inside "C:\WINDOWS\Microsoft.NET\Framework\v4.0.30319\aspnet_isapi.dll"
                        // passes, while a missing version or a match at index 0 does not.
                        if (mapping.scriptProcessor.IndexOf(iisInfo.applicationPoolConfig.appPoolNETVersion, StringComparison.OrdinalIgnoreCase) > 0) // Checking <Drive>:\WINDOWS\Microsoft.NET\Framework\
                        {
                            iisCheck.renreTroAppPoolConfigured = PermissionStatus.Good;
                            break; // Its good.. so no need to continue to loop
                        }
                    }


                    // An empty mapping list overrides the result with Warning. A null list skips
                    // both the loop and this test and ends as Error below.
                    if (iisInfo.applicationPoolConfig.virtualDirectorySvcHandleMappings != null && iisInfo.applicationPoolConfig.virtualDirectorySvcHandleMappings.Count() == 0)
                    {
                        iisCheck.renreTroAppPoolConfigured = PermissionStatus.Warning;
                    }

                    // Any status still Unknown here, meaning no mapping matched, becomes Error.
                    if (iisCheck.renreTroAppPoolConfigured != PermissionStatus.Good && iisCheck.renreTroAppPoolConfigured != PermissionStatus.Warning)
                    {
                        iisCheck.renreTroAppPoolConfigured = PermissionStatus.Error;
                    }
                }

                //Check RenreTro Admin Service is accessible
                if (iisInfo.site != null)
                {
                    // Good only when GetResponse returns 200 OK. A WebException, which GetResponse
                    // raises for error status codes and unreachable hosts, sets Error and records
                    // its message and stack.
                    try
                    {
                        var request = WebRequest.Create(iisInfo.site.adminServiceURL);
                        // The request authenticates as the security context of the running
                        // process, so the check measures access for that identity.
                        request.Credentials = CredentialCache.DefaultCredentials;
                        var response = (HttpWebResponse)request.GetResponse();
                        if (response == null || response.StatusCode != HttpStatusCode.OK)
                        {
                            throw new Exception();
                        }
                        iisCheck.renreTroAdminServiceAccessible = PermissionStatus.Good;

                    }
                    catch (WebException webEx)
                    {
                        iisCheck.renreTroAdminServiceAccessible = PermissionStatus.Error;
                        iisCheck.exceptionDetails.Add(new ExceptionDetail { exceptionMessage = webEx.Message, exceptionStack = webEx.StackTrace });

                    }
                }

                // WCF HTTP activation is evaluated only for versions 6.2 and 6.3; on any other
                // version it remains Unknown.
                if (winInfo.windowsVersion == 6.2 || winInfo.windowsVersion == 6.2 || winInfo.windowsVersion == 6.3)
                {
                    iisCheck.wcfHTTPActivation = iisInfo.wCFHTTPActivation ? PermissionStatus.Good : PermissionStatus.Error;
                }

                #region Url Rewrite Extension Check 
                
                // The 64-bit registry view is requested explicitly so a 32-bit process reads the
                // native hive instead of the redirected WOW6432Node view. The key's existence
                // alone decides between Good and Error.
                using (RegistryKey localKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
                {
                    using (var rwKey = localKey.OpenSubKey(@"SOFTWARE\Microsoft\IIS Extensions\URL Rewrite"))
                    {
                        iisCheck.urlRewriteExtensionEnabled = rwKey != null ? PermissionStatus.Good : PermissionStatus.Error;
                    }
                }
                #endregion
            }
           
            // This single object is shared by the EnvironmentInfo of every environment validated
            // in this run.
            return iisCheck;
        }
    }
}
