/*
 * Holds the results of one environment's validation, split into IIS, per-identity directory, SQL
 * instance, configuration file and hotfix checks. Each check is made of PermissionStatus values,
 * plus exceptions where the check records them. Validate builds a new EnvironmentInfo for each
 * environment. All environments share one IISCheck and one HotFixCheck, which
 * ValidateRenreTroHealth computes once. BizTalkMgmtDetail just pairs an instance name with a
 * database name.
 */
namespace Zalvofen.RenreTro.TroubleshooterWindows.Entities
{
    public class EnvironmentInfo
    {
        public IISCheck iisCheck { get; set; }
        /// <summary>
        /// This and the two identity checks below stay null when the matching configuration is
        /// missing or its account name contains LocalSystem.
        /// </summary>
        public ActiveDirectoryCheck iisAppPoolIdentityCheck { get; set; }
        public ActiveDirectoryCheck monitoringServiceIdentityCheck { get; set; }
        public ActiveDirectoryCheck analyticsServiceIdentityCheck { get; set; }
        public SQLInstanceCheck sqlInstanceCheck { get; set; }
        public ConfigFileCheck configFileCheck { get; set; }
        /// <summary>
        /// Comes from a registry lookup that runs only when web information was found and the local
        /// Windows version is 6.0.
        /// </summary>
        public HotFixCheck hotFixCheck { get; set; }
    }

    /// <summary>
    /// One status per built-in group, BizTalk group or SQL role for a single service identity, as
    /// returned by ADHelper.GetUserPermissionsInfo.
    /// </summary>
    public class ActiveDirectoryCheck
    {
        public PermissionStatus builtInAdministratorsGroup { get; set; }
        public PermissionStatus bizTalkServerAdministratorsGroup { get; set; }
        public PermissionStatus bizTalkServerOperatorsGroup { get; set; }
        public PermissionStatus bizTalkApplicationUsersGroup { get; set; }
        public PermissionStatus bizTalkIsolatedHostUsersGroup { get; set; }
        public PermissionStatus ssoAdministratorsGroup { get; set; }
        public PermissionStatus sqlSysAdminRole { get; set; }
        public ExceptionDetailCollection exceptionDetails { get; set; }
    }

    public class HotFixCheck
    {
        public PermissionStatus hotFixKB980368Installed { get; set; }
    }

    /// <summary>
    /// GetIISCheck starts every status at Unknown and changes a status only for what it can test.
    /// For example, it judges wcfHTTPActivation only on version 6.2 or 6.3.
    /// </summary>
    public class IISCheck
    {
        public PermissionStatus windowsAuthenticationEnabled { get; set; }
        public PermissionStatus renreTroAdminServiceAccessible { get; set; }
        public PermissionStatus handlerMappingsConfigured { get; set; }
        public PermissionStatus renreTroAppPoolConfigured { get; set; }
        public PermissionStatus aspNETInstalled { get; set; }
        public PermissionStatus wcfHTTPActivation { get; set; }
        public PermissionStatus app32BitEnabled { get; set; }
        public PermissionStatus staticConetentInstalled { get; set; }

        public ExceptionDetailCollection exceptionDetails { get; set; }
    }

    public class SQLInstanceCheck
    {
        /// <summary>
        /// Filled for each environment from that environment's own management database and
        /// instance.
        /// </summary>
        public BizTalkMgmtDbPermissionCheck bizTalkMgmtDbPermissionCheck { get; set; }
    }

    public class ConfigFileCheck
    {
        public PermissionStatus webConfigCheck { get; set; }
        public PermissionStatus monitorConfigCheck { get; set; }
        public PermissionStatus analyticsConfigCheck { get; set; }

        public ExceptionDetailCollection exceptionDetails { get; set; }
    }

    public class BizTalkMgmtDbPermissionCheck
    {
        public PermissionStatus adm_OtherDatabases { get; set; }
        public PermissionStatus adm_Server2HostMapping { get; set; }
        public PermissionStatus adm_ServiceClass { get; set; }
        public PermissionStatus BizTalkDbVersion { get; set; }
        public PermissionStatus adm_BackupHistory { get; set; }
        public PermissionStatus bts_dynamicport_subids { get; set; }
        public PermissionStatus bts_dynamic_sendport_handlers { get; set; }

        public ExceptionDetailCollection ExceptionDetails { get; set; }
    }

    public class BizTalkMgmtDetail
    {
        public string SqlInstanceName { get; set; }
        public string DatabaseName { get; set; }
    }
}
