/*
 * Checks the health of each configured environment and records the results on the configuration
 * object passed in. ExecuteValidation first calls ValidateRenreTroHealth once, with the first
 * environment. That call reads the registry, IIS, SQL and service settings into the static fields.
 * It then runs Validate for every environment in parallel. Each environment gets its own SQL
 * permission and identity checks, plus the shared IIS and hotfix results. Because the static
 * fields are filled before the parallel loop starts, ValidateRenreTroHealth must run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Net;
using System.IO;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Microsoft.Win32;
using System.Xml.Serialization;

namespace Zalvofen.RenreTro.Troubleshooter.Helper
{
    internal class ValidateEnviroment
    {
        /// <summary>
        /// Set on each ExecuteValidation call before any other step; GetIISCheck reads the web
        /// configuration from it.
        /// </summary>
        static ConfigurationInformation config;
        static MonitoringConfiguration monitorConfig;
        static WebConfiguration webInfo;
        static Dependencies depend;
        static BizTalkInfo info;
        static BizTalkInfo biztalkInfo;
        static DatabaseConfiguration dbConfig;
        static AnalyticsConfiguration analyticsConfig;
        static BizTalkNTGroups ntGroups;
        static IISCheck iisCheck;
        static HotFixCheck hotFixCheck;

        /// <summary>
        /// Returns the same object that was passed in, with enviromentCheck filled on every
        /// environment, or null when the environment list is null or empty.
        /// </summary>
        internal static ConfigurationInformation ExecuteValidation(ConfigurationInformation con, string iisPassword, string monitorPassword, string analyticsPassword, string connectionString)
        {
            config = con;
            List<ConfiguredEnviroments> confEnv = new List<ConfiguredEnviroments>();
            confEnv = config.bt360ConfigEnviroments;
            if (confEnv != null && confEnv.Count > 0)
            {
                // The first environment supplies the database and instance used for the shared
                // data; this must finish before the parallel loop reads the static fields.
                ValidateRenreTroHealth(confEnv[0], connectionString);
                // Environments run concurrently and all read the same static fields, so Validate
                // treats them as already filled.
                Parallel.ForEach(confEnv, env =>
                {
                    Validate(env, iisPassword, monitorPassword, analyticsPassword);
                });
                return config;
            }
            else
                return null;
        }

        private static void ValidateRenreTroHealth(ConfiguredEnviroments env, string connectionString)
        {
            // depend is the dependency object inside config, so the assignments below change
            // config itself.
            depend = config.bt360Components.bt360Dependencies;
            info = new BizTalkInfo();
            info.bizTalkMgmtDb = env.databaseName;
            info.bizTalkMgmtSqlInstance = env.sqlInstanceName;
            depend.bizTalkServer = RegistryHelper.GetBizTalkInfo();
            // GetIISInfo gives a first web configuration. GetWebConfiguration's result replaces it
            // only when that result has both a site and an application pool, so a partial result
            // keeps the IIS info.
            depend.bt360WebConfiguration = RegistryHelper.GetIISInfo(depend);
            WebConfiguration webConfig = RegistryHelper.GetWebConfiguration(depend.bt360WebConfiguration);
            if (webConfig != null && webConfig.site != null && webConfig.applicationPoolConfig != null)
            {
                depend.bt360WebConfiguration = webConfig;
            }

            depend.bt360MonitoringConfiguration = RegistryHelper.GetRenreTroMonitoringInfo();
            depend.bt360AnalyticsConfiguration = RegistryHelper.GetRenreTroAnalyticsInfo();
            depend.bt360DatabaseConfiguration = SqlInstanceHelper.GetDatabaseInformation(connectionString);

            webInfo = depend.bt360WebConfiguration;
            // biztalkInfo is built from the first environment only; Validate checks each
            // environment against its own database, instance and groups.
            biztalkInfo = info;
            dbConfig = depend.bt360DatabaseConfiguration;
            monitorConfig = depend.bt360MonitoringConfiguration;
            analyticsConfig = depend.bt360AnalyticsConfiguration;
            // The NT groups come from the first environment; Validate passes each environment's
            // own groups to the identity checks.
            ntGroups = env.ntGroups;
            // Built here once and shared by reference with every environment's EnvironmentInfo.
            iisCheck = GetIISCheck(depend);
            if (webInfo != null)
            {
                // The hotfix is queried only when web info exists and the server reports version
                // 6.0; otherwise hotFixCheck is not assigned here.
                if (depend.localServerInfo.windowsVersion == WindowsInternalVersions.Windows2008)
                {
                    hotFixCheck = RegistryHelper.GetHotFixInfo("KB980368");
                }
            }
        }

        private static void Validate(ConfiguredEnviroments env, string iisPassword, string monitorPassword, string analyticsPassword)
        {
            // This SQL permission check is the only result computed separately for each
            // environment's database and instance.
            BizTalkMgmtDbPermissionCheck bizMgmtPerCheck = SqlInstanceHelper.GetBizTalkMgmtDbPermissionCheck(env.databaseName, env.sqlInstanceName);
            SQLInstanceCheck sqlInstance = new SQLInstanceCheck { bizTalkMgmtDbPermissionCheck = bizMgmtPerCheck };

            EnvironmentInfo env1 = new EnvironmentInfo
            {
                sqlInstanceCheck = sqlInstance,
                iisCheck = iisCheck,
                hotFixCheck = hotFixCheck
            };
            env.enviromentCheck = env1;

            // Any identity that contains LocalSystem, ignoring case (for example "localsystem"),
            // is skipped. For other identities, AD checks the account with the given password
            // against this environment's instance, database and groups.
            if (webInfo != null && webInfo.applicationPoolConfig != null && webInfo.applicationPoolConfig.appPoolIdentity.IndexOf("LocalSystem", StringComparison.OrdinalIgnoreCase) == -1)
            {
                ActiveDirectoryCheck perminssionCheck = ADHelper.GetUserPermissionsInfo(webInfo.applicationPoolConfig.appPoolIdentity, iisPassword, "", env.sqlInstanceName, env.databaseName, env.ntGroups);
                env1.iisAppPoolIdentityCheck = perminssionCheck;
            }

            if (monitorConfig != null && monitorConfig.serviceAccount.IndexOf("LocalSystem", StringComparison.OrdinalIgnoreCase) == -1)
            {
                ActiveDirectoryCheck monitoringPermissionCheck = ADHelper.GetUserPermissionsInfo(monitorConfig.serviceAccount, monitorPassword, "", env.sqlInstanceName, env.databaseName, env.ntGroups);
                env1.monitoringServiceIdentityCheck = monitoringPermissionCheck;
            }

            if (analyticsConfig != null && analyticsConfig.serviceAccount.IndexOf("LocalSystem", StringComparison.OrdinalIgnoreCase) == -1)
            {
                ActiveDirectoryCheck analyticsPermissionCheck = ADHelper.GetUserPermissionsInfo(analyticsConfig.serviceAccount, analyticsPassword, "", env.sqlInstanceName, env.databaseName, env.ntGroups);
                env1.analyticsServiceIdentityCheck = analyticsPermissionCheck;
            }

            // The NT group lists are written into the shared web, monitoring and analytics
            // objects, so each environment's call writes the same fields again.
            if (webInfo != null && webInfo.applicationPoolConfig != null && webInfo.applicationPoolConfig.appPoolIdentity.IndexOf("LocalSystem", StringComparison.OrdinalIgnoreCase) == -1)
                webInfo.applicationPoolConfig.appPoolIdentityNTGroups = ADHelper.GetNTGroupsForUser(webInfo.applicationPoolConfig.appPoolIdentity, iisPassword, "");
            if (monitorConfig != null && monitorConfig.serviceAccount.IndexOf("LocalSystem", StringComparison.OrdinalIgnoreCase) == -1)
                monitorConfig.monitoringServiceIdentityNTGroups = ADHelper.GetNTGroupsForUser(monitorConfig.serviceAccount, monitorPassword, "");
            if (analyticsConfig != null && analyticsConfig.serviceAccount.IndexOf("LocalSystem", StringComparison.OrdinalIgnoreCase) == -1)
                analyticsConfig.analyticsServiceIdentityNTGroups = ADHelper.GetNTGroupsForUser(analyticsConfig.serviceAccount, analyticsPassword, "");
        }

        /// <summary>
        /// Every status starts as NotApplicable. A status changes only when the data it depends on
        /// is present: web info, then the app pool, the site, or a matching OS version.
        /// </summary>
        private static IISCheck GetIISCheck(Dependencies generalInfo)
        {
            var localInfo = generalInfo.localServerInfo;
            // This local variable hides the static webInfo and is read from config, which is the
            // same object that ValidateRenreTroHealth placed in depend.
            var webInfo = config.bt360Components.bt360Dependencies.bt360WebConfiguration;
            IISCheck iisCheck = new IISCheck
            {
                aspNETInstalled = PermissionStatus.NotApplicable,
                windowsAuthenticationEnabled = PermissionStatus.NotApplicable,
                handlerMappingsConfigured = PermissionStatus.NotApplicable,
                renreTroAppPoolConfigured = PermissionStatus.NotApplicable,
                renreTroAdminServiceAccessible = PermissionStatus.NotApplicable,
                wcfHTTPActivation = PermissionStatus.NotApplicable,
                app32BitEnabled = PermissionStatus.NotApplicable,
                staticConetentInstalled = PermissionStatus.NotApplicable,
                exceptionDetails = new ExceptionDetailCollection()
            };
            if (webInfo != null)
            {
                iisCheck.aspNETInstalled = webInfo.aspNETInstalled ? PermissionStatus.Ok : PermissionStatus.Error;
                iisCheck.windowsAuthenticationEnabled = webInfo.windowsAuthEnabled ? PermissionStatus.Ok : PermissionStatus.Error;
                iisCheck.staticConetentInstalled = webInfo.staticContentEnabled ? PermissionStatus.Ok : PermissionStatus.Error;
                if (webInfo.applicationPoolConfig != null)
                {
                    iisCheck.app32BitEnabled = webInfo.applicationPoolConfig.enabled32BitApplications ? PermissionStatus.Ok : PermissionStatus.Error;
                    // At least two svc handler mappings are needed: one mapping gives Error, two
                    // or more give Ok, and a null list gives Error.
                    if (webInfo.applicationPoolConfig.virtualDirectorySvcHandleMappings != null && webInfo.applicationPoolConfig.virtualDirectorySvcHandleMappings.Count >= 2)
                        iisCheck.handlerMappingsConfigured = PermissionStatus.Ok;
                    else
                        iisCheck.handlerMappingsConfigured = PermissionStatus.Error;

                    foreach (IISHandlerMapping map in webInfo.applicationPoolConfig.virtualDirectorySvcHandleMappings ?? Enumerable.Empty<IISHandlerMapping>())
                    {
                        // A mapping counts when the app pool's .NET version string is found in its
                        // script processor path at a position after index 0. The first such
                        // mapping sets Ok.
                        if (map.scriptProcessor.IndexOf(webInfo.applicationPoolConfig.appPoolNETVersion, StringComparison.OrdinalIgnoreCase) > 0)
                        {
                            iisCheck.renreTroAppPoolConfigured = PermissionStatus.Ok;
                            break;
                        }
                    }
                    // An empty (not null) mapping list is reported as StackChange instead of Error. This check
                    // runs after the loop and overrides it.
                    if (webInfo.applicationPoolConfig.virtualDirectorySvcHandleMappings != null && webInfo.applicationPoolConfig.virtualDirectorySvcHandleMappings.Count() == 0)
                    {
                        iisCheck.renreTroAppPoolConfigured = PermissionStatus.StackChange;
                    }
                    // Any result that is neither Ok nor StackChange becomes Error. For example, a
                    // null mapping list skips the loop, leaves the value at NotApplicable, and
                    // ends here as Error.
                    if (iisCheck.renreTroAppPoolConfigured != PermissionStatus.Ok && iisCheck.renreTroAppPoolConfigured != PermissionStatus.StackChange)
                        iisCheck.renreTroAppPoolConfigured = PermissionStatus.Error;
                }

                if (webInfo.site != null)
                {
                    try
                    {
                        // The admin service URL is requested with the running process's default
                        // credentials. Only an HTTP 200 response sets Ok.
                        WebRequest testPage = WebRequest.Create(webInfo.site.adminServiceURL);
                        testPage.Credentials = CredentialCache.DefaultCredentials;
                        HttpWebResponse res = (HttpWebResponse)testPage.GetResponse();
                        if (res == null || res.StatusCode != HttpStatusCode.OK)
                        {
                            throw new Exception();
                        }
                        iisCheck.renreTroAdminServiceAccessible = PermissionStatus.Ok;
                        
                    }
                    catch (WebException ex)
                    {
                        iisCheck.renreTroAdminServiceAccessible = PermissionStatus.Error;
                        // The WebException message and stack trace are stored with the IIS
                        // results, so they are reported for every environment that shares this
                        // check.
                        iisCheck.exceptionDetails.Add(new ExceptionDetail { exceptionMessage = ex.Message, exceptionStack = ex.StackTrace });
                    }
                }
                // The WCF HTTP Activation check runs only for versions 6.2 and 6.3; Windows 8 and
                // Server 2012 share the value 6.2. On other versions it stays NotApplicable.
                if (localInfo.windowsVersion == WindowsInternalVersions.Windows8 || localInfo.windowsVersion == WindowsInternalVersions.Windows2012 || localInfo.windowsVersion == WindowsInternalVersions.Windows2012R2)
                {
                    // WCF HTTP Activation
                    iisCheck.wcfHTTPActivation = !webInfo.wCFHTTPActivation ? PermissionStatus.Error : PermissionStatus.Ok;
                }
            }
            return iisCheck;
        }


        
    }
}
