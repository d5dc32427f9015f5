/*
 * Checks the health of an installation and its configured environments, and writes the results
 * back into the ConfigurationInformation passed in. ExecuteValidation keeps that object in a
 * static field and runs ValidateRenreTroHealth once, on the first environment, to gather
 * machine-wide data into more static fields. It then runs Validate for every environment in
 * parallel; each call reads those shared fields and attaches its own EnvironmentInfo.
 * ValidateRenreTroHealth must therefore run before Validate, and a later ExecuteValidation call
 * replaces all the shared state. The remaining public methods each test one Windows service or TCP
 * port and report through CheckPermissionDetails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Zalvofen.RenreTro.TroubleshooterWindows.Entities;
using System.Net;
using System.Net.Sockets;
using System.Management;
using System.ServiceProcess;

namespace Zalvofen.RenreTro.TroubleshooterWindows.Helpers
{
    class ValidateEnviroment
    {
        #region Private Variables
        /// <summary>
        /// Static state shared by every method and by every parallel Validate call;
        /// ValidateRenreTroHealth sets the rest of these from config.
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
        #endregion

        #region Methods

        #region ExecuteValidation
        /// <summary>
        /// Returns the same con instance after changing it, or null when it has no environments.
        /// The three passwords are only forwarded to ADHelper, each paired with its matching GMSA
        /// flag.
        /// </summary>
        internal static ConfigurationInformation ExecuteValidation(ConfigurationInformation con, string iisPassword, string monitorPassword, string analyticsPassword, string connectionString, bool isIISAccountGMSA, bool isMonitoringAccountGMSA, bool isAnalyticsAccountGMSA)
        {
            config = con;
                        
            List<ConfiguredEnviroments> configEnviroments = new List<ConfiguredEnviroments>();
            configEnviroments = config.bt360ConfigEnviroments;

            // A null or empty collection returns null without touching any shared state other than
            // config.
            if (configEnviroments != null && configEnviroments.Count > 0)
            {
                // Runs first and alone because it fills the static fields that every Validate call
                // reads. Only the first environment's database and instance are used here.
                ValidateRenreTroHealth(configEnviroments[0], connectionString);

                // Parallel.ForEach returns only after every environment is done, and an exception
                // thrown in any call surfaces as an AggregateException.
                Parallel.ForEach(configEnviroments, env =>
                {
                    Validate(env, iisPassword, monitorPassword, analyticsPassword, isIISAccountGMSA, isMonitoringAccountGMSA, isAnalyticsAccountGMSA);
                });

                return config;
            }

            else
            {
                return null;
            }

        }

        #region ValidateRenreTroHealth
        /// <summary>
        /// Gathers machine-wide data once, placing BizTalk, IIS, monitoring, analytics and database
        /// details into the shared Dependencies and copying them to the static fields. Exceptions
        /// from the helpers, or from GetIISCheck, are not caught here.
        /// </summary>
        private static void ValidateRenreTroHealth(ConfiguredEnviroments env, string connectionString)
        {
            depend = config.bt360Components.bt360Dependencies;
            info = new BizTalkInfo();
            info.bizTalkMgmtDb = env.databaseName;
            info.bizTalkMgmtSqlInstance = env.sqlInstanceName;
            depend.bizTalkServer = RegistryHelper.GetBizTalkInfo();
            depend.bt360WebConfiguration = RegistryHelper.GetIISInfo(depend);
            WebConfiguration regConfigWeb = RegistryHelper.GetWebConfiguration(depend.bt360WebConfiguration);
            // A partial result, missing either the site or the pool configuration, is ignored, so
            // the GetIISInfo values stay in place.
            if(regConfigWeb != null && regConfigWeb.site != null && regConfigWeb.applicationPoolConfig != null)
            {
                depend.bt360WebConfiguration = regConfigWeb;
            }
            depend.bt360MonitoringConfiguration = RegistryHelper.GetRenreTroMonitoringInfo();
            depend.bt360AnalyticsConfiguration = RegistryHelper.GetRenreTroAnalyticsInfo();
            // The connection string is used only here.
            depend.bt360DatabaseConfiguration = SqlInstanceHelper.GetDatabaseInformation(connectionString);
            webInfo = depend.bt360WebConfiguration;
            biztalkInfo = info;
            dbConfig = depend.bt360DatabaseConfiguration;
            monitorConfig = depend.bt360MonitoringConfiguration;
            analyticsConfig = depend.bt360AnalyticsConfiguration;
            ntGroups = env.ntGroups;
            // Runs after the web configuration is settled and is shared by every environment's
            // EnvironmentInfo.
            iisCheck = GetIISCheck(depend);
            // Short-circuits on webInfo, so localServerInfo is read only when web information
            // exists. Otherwise hotFixCheck is not assigned here.
            if (webInfo != null && depend.localServerInfo.windowsVersion == 6.0)
            {
                hotFixCheck = RegistryHelper.GetHotFixInfo("KB980368");
            }
        }
        #endregion

        #region Validate   
        /// <summary>
        /// Builds this environment's EnvironmentInfo from the shared IIS and hotfix checks plus its
        /// own management database permission check. It then runs identity checks and group lookups
        /// for the IIS pool, monitoring and analytics accounts.
        /// </summary>
        private static void Validate(ConfiguredEnviroments env, string iisPassword, string monitorPassword, string analyticsPassword, bool isIISAccountGMSA, bool isMonitoringAccountGMSA, bool isAnalyticsAccountGMSA)
        {
            // The permission check uses the management database and instance of the environment
            // being validated.
            BizTalkMgmtDbPermissionCheck sqlInstanceCheck = SqlInstanceHelper.GetBizTalkMgmtDbPermissionCheck(env.databaseName,  env.sqlInstanceName);
            SQLInstanceCheck sqlCheck = new SQLInstanceCheck()
            {
                bizTalkMgmtDbPermissionCheck = sqlInstanceCheck
            };
            EnvironmentInfo enviromentCheck = new EnvironmentInfo()
            {
                sqlInstanceCheck = sqlCheck,
                iisCheck = iisCheck,
                hotFixCheck = hotFixCheck
            };
            // Attached before the identity checks run, so the environment already has its results
            // object if a later call throws.
            env.enviromentCheck = enviromentCheck;
            // An IndexOf result of -1 means the name does not contain LocalSystem in any case. For
            // example, NT AUTHORITY\LocalSystem is skipped while DOMAIN\svc-web is checked. A null
            // identity throws here.
            if (webInfo != null && webInfo.applicationPoolConfig != null && webInfo.applicationPoolConfig.appPoolIdentity.IndexOf("LocalSystem", StringComparison.OrdinalIgnoreCase)== -1)
            {
                ActiveDirectoryCheck adCheck = ADHelper.GetUserPermissionsInfo(webInfo.applicationPoolConfig.appPoolIdentity, iisPassword, "", env.sqlInstanceName, env.databaseName, env.ntGroups, isIISAccountGMSA);
                enviromentCheck.iisAppPoolIdentityCheck = adCheck;
            }
            if (monitorConfig != null && monitorConfig.serviceAccount.IndexOf("LocalSystem", StringComparison.OrdinalIgnoreCase) == -1)
            {
                ActiveDirectoryCheck adCheck = ADHelper.GetUserPermissionsInfo(monitorConfig.serviceAccount, monitorPassword, "", env.sqlInstanceName, env.databaseName, env.ntGroups, isMonitoringAccountGMSA);
                enviromentCheck.monitoringServiceIdentityCheck = adCheck;
            }
            if (analyticsConfig != null && analyticsConfig.serviceAccount.IndexOf("LocalSystem", StringComparison.OrdinalIgnoreCase) == -1)
            {
                ActiveDirectoryCheck adCheck = ADHelper.GetUserPermissionsInfo(analyticsConfig.serviceAccount, analyticsPassword, "", env.sqlInstanceName, env.databaseName, env.ntGroups, isAnalyticsAccountGMSA);
                enviromentCheck.analyticsServiceIdentityCheck = adCheck;
            }

            // Group lookups use only the account and password, not the environment. Each
            // environment therefore repeats the same calls and writes the lists into the shared
            // configuration objects.
            if (webInfo != null && webInfo.applicationPoolConfig != null && webInfo.applicationPoolConfig.appPoolIdentity.IndexOf("LocalSystem", StringComparison.OrdinalIgnoreCase) == -1)
            {
                webInfo.applicationPoolConfig.appPoolIdentityNTGroups = ADHelper.GetNTGroupsForUser(webInfo.applicationPoolConfig.appPoolIdentity, iisPassword, "");
            }

            if (monitorConfig != null && monitorConfig.serviceAccount.IndexOf("LocalSystem", StringComparison.OrdinalIgnoreCase) == -1)
            {
                monitorConfig.monitoringServiceIdentityNTGroups = ADHelper.GetNTGroupsForUser(monitorConfig.serviceAccount, monitorPassword, "");
            }
            if (analyticsConfig != null && analyticsConfig.serviceAccount.IndexOf("LocalSystem", StringComparison.OrdinalIgnoreCase) == -1)
            {
                 analyticsConfig.analyticsServiceIdentityNTGroups = ADHelper.GetNTGroupsForUser(analyticsConfig.serviceAccount, analyticsPassword, "");
            }
            

        }
        #endregion

        #region GetIISCheck

        /// <summary>
        /// Turns the web configuration into IIS statuses and always returns a new object, leaving
        /// any status it cannot test as Unknown.
        /// </summary>
        private static IISCheck GetIISCheck(Dependencies generalInfo)
        {
            LocalServerInformation localServerInfo = generalInfo.localServerInfo;
            // When called from ValidateRenreTroHealth, this is the same object as
            // generalInfo.bt360WebConfiguration, since depend is config's Dependencies.
            WebConfiguration webConfig = config.bt360Components.bt360Dependencies.bt360WebConfiguration;

            IISCheck iisCheck = new IISCheck()
            {
                aspNETInstalled = PermissionStatus.Unknown,
                windowsAuthenticationEnabled = PermissionStatus.Unknown,
                handlerMappingsConfigured = PermissionStatus.Unknown,
                renreTroAppPoolConfigured = PermissionStatus.Unknown,
                renreTroAdminServiceAccessible = PermissionStatus.Unknown,
                wcfHTTPActivation = PermissionStatus.Unknown,
                app32BitEnabled = PermissionStatus.Unknown,
                staticConetentInstalled = PermissionStatus.Unknown,
                exceptionDetails = new ExceptionDetailCollection()
            };

            // With no web configuration, every status stays Unknown.
            if (webConfig != null)
            {
                iisCheck.aspNETInstalled = webConfig.aspNETInstalled ? PermissionStatus.Good : PermissionStatus.Error;
                iisCheck.windowsAuthenticationEnabled = webConfig.windowsAuthEnabled ? PermissionStatus.Good : PermissionStatus.Error;
                iisCheck.staticConetentInstalled = webConfig.staticContentEnabled ? PermissionStatus.Good : PermissionStatus.Error;
                if (webConfig.applicationPoolConfig != null)
                {
                    iisCheck.app32BitEnabled = webConfig.applicationPoolConfig.enabled32BitApplications ? PermissionStatus.Good : PermissionStatus.Error;
                    // For example, one mapping gives Error, two or more give Good, and a null list
                    // gives Error.
                    if (webConfig.applicationPoolConfig.virtualDirectorySvcHandleMappings != null && webConfig.applicationPoolConfig.virtualDirectorySvcHandleMappings.Count >= 2)
                    {
                        iisCheck.handlerMappingsConfigured = PermissionStatus.Good;
                    }
                    else
                    {
                        iisCheck.handlerMappingsConfigured = PermissionStatus.Error;
                    }

                    // A null mapping list is iterated as an empty one here.
                    foreach(IISHandlerMapping iisMapping in webConfig.applicationPoolConfig.virtualDirectorySvcHandleMappings ?? Enumerable.Empty<IISHandlerMapping>())
                    {
                        // IndexOf must be greater than zero, so a match at position 0 does not
                        // count. An empty version, which IndexOf finds at 0, never matches, and a
                        // null scriptProcessor or version throws.
                        if(iisMapping.scriptProcessor.IndexOf(webConfig.applicationPoolConfig.appPoolNETVersion, StringComparison.OrdinalIgnoreCase) > 0)
                        {
                            iisCheck.renreTroAppPoolConfigured = PermissionStatus.Good;
                            break;
                        }                       
                    }
                    // An empty list cannot have matched anything, so it is marked Warning; a null
                    // list is not.
                    if (webConfig.applicationPoolConfig.virtualDirectorySvcHandleMappings != null && webConfig.applicationPoolConfig.virtualDirectorySvcHandleMappings.Count() == 0)
                    {
                        iisCheck.renreTroAppPoolConfigured = PermissionStatus.Warning;
                    }
                    // Anything still Unknown, such as a null list or a list with no matching
                    // mapping, becomes Error.
                    if (iisCheck.renreTroAppPoolConfigured != PermissionStatus.Good && iisCheck.renreTroAppPoolConfigured != PermissionStatus.Warning)
                    {
                        iisCheck.renreTroAppPoolConfigured = PermissionStatus.Error;
                    }
                }
                if (webConfig.site != null)
                {
                    // Only WebException is caught. The bare Exception thrown for a non-OK response
                    // escapes this method and ValidateRenreTroHealth.
                    try
                    {
                        // Requests adminServiceURL with the credentials of the account running
                        // this process.
                        System.Net.WebRequest request = System.Net.WebRequest.Create(webConfig.site.adminServiceURL);
                        request.Credentials = CredentialCache.DefaultCredentials;
                        // For HTTP error codes, GetResponse itself throws WebException, which the
                        // catch records. Only a non-error code other than 200 reaches the throw
                        // below.
                        System.Net.HttpWebResponse response = (System.Net.HttpWebResponse)request.GetResponse();
                        if (response != null && response.StatusCode == System.Net.HttpStatusCode.OK)
                        {
                            iisCheck.renreTroAdminServiceAccessible = PermissionStatus.Good;
                        }
                        else
                        {
                            throw new Exception();
                        }
                    }
                    catch (WebException ex)
                    {
                        iisCheck.renreTroAdminServiceAccessible = PermissionStatus.Error;
                        iisCheck.exceptionDetails.Add(new ExceptionDetail()
                        {
                            exceptionMessage = ex.Message,
                            exceptionStack = ex.StackTrace
                        });
                    }
                }
                // wcfHTTPActivation is judged only for windowsVersion 6.2 or 6.3 and stays Unknown
                // otherwise; localServerInfo must be set by this point.
                if (localServerInfo.windowsVersion == 6.2 || localServerInfo.windowsVersion == 6.2 || localServerInfo.windowsVersion == 6.3)
                {
                    iisCheck.wcfHTTPActivation = webConfig.wcfHTTPActivation ? PermissionStatus.Good : PermissionStatus.Error;
                }
            }

            return iisCheck;
        }
        #endregion

        #region GetMSDTCServiceStatus
        /// <summary>
        /// Reports whether the MSDTC service on serverName is Running. A stopped or pending service
        /// gives false with no message, while a failure to query the service gives false with the
        /// exception message.
        /// </summary>
        public static CheckPermissionDetails GetMSDTCServiceStatus(string serverName)
        {
            CheckPermissionDetails checkPermission = new CheckPermissionDetails();

            try
            {
                // Reading Status queries the service manager on serverName. A missing service or
                // an unreachable machine throws, and the catch below handles it.
                ServiceController sc = new ServiceController("MSDTC",serverName);
                checkPermission.hasAccess = (sc.Status == ServiceControllerStatus.Running);
            }
            catch (Exception ex)
            {
                checkPermission.hasAccess = false;
                checkPermission.exception = ex.Message;
            }

            return checkPermission;
        }
        #endregion

        #region GetWMIServiceStatus
        /// <summary>
        /// Same pattern as GetMSDTCServiceStatus, for the Winmgmt service.
        /// </summary>
        public static CheckPermissionDetails GetWMIServiceStatus(string serverName)
        {
            CheckPermissionDetails checkPermission = new CheckPermissionDetails();

            try
            {
                ServiceController sc = new ServiceController("Winmgmt", serverName);
                checkPermission.hasAccess = (sc.Status == ServiceControllerStatus.Running);
            }
            catch (Exception ex)
            {
                checkPermission.hasAccess = false;
                checkPermission.exception = ex.Message;
            }

            return checkPermission;
        }
        #endregion

        #region GetRPCServiceStatus
        /// <summary>
        /// Same pattern, for the RpcSs service.
        /// </summary>
        public static CheckPermissionDetails GetRPCServiceStatus(string serverName)
        {
            CheckPermissionDetails checkPermission = new CheckPermissionDetails();

            try
            {
                ServiceController sc = new ServiceController("RpcSs", serverName);
                checkPermission.hasAccess = (sc.Status == ServiceControllerStatus.Running);
            }
            catch (Exception ex)
            {
                checkPermission.hasAccess = false;
                checkPermission.exception = ex.Message;
            }

            return checkPermission;
        }
        #endregion

        #region PingHost
        /// <summary>
        /// Reports whether a TCP connection to hostUri on portNumber can be opened. Only a
        /// SocketException is turned into false with a message.
        /// </summary>
        public static CheckPermissionDetails PingHost(string hostUri, int portNumber)
        {
            CheckPermissionDetails checkPermission = new CheckPermissionDetails();

            try
            {
                // The constructor connects at once and the client is disposed straight away, so
                // success only proves that the port accepted a connection. A null host, or a port
                // outside 0 to 65535, throws an argument exception that escapes this method.
                using (TcpClient client = new TcpClient(hostUri, portNumber))
                {
                    checkPermission.hasAccess = true;
                }
            }
            catch (SocketException ex)
            {
                checkPermission.hasAccess = false;
                checkPermission.exception = ex.Message;
            }

            return checkPermission;
        }
        #endregion

        #endregion
        #endregion
    }
}
