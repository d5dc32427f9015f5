namespace SELVETRO.Plugin.Common
{
    /// <summary>
    /// The integration server group a plug-in works on, as the hosts hand it over.
    /// </summary>
    public class BizTalkEnvironmentSetting
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string MgmtDbName { get; set; }
        public string MgmtDbSqlInstanceName { get; set; }
    }

    /// <summary>
    /// Outgoing proxy settings; the business service fills it with the password already decrypted.
    /// </summary>
    public class GatewayProxy
    {
        public bool useDefaultCredential { get; set; }
        public string server { get; set; }
        public int port { get; set; }
        public string pacURI { get; set; }
        public string domain { get; set; }
        public string userName { get; set; }
        public string password { get; set; }
    }

    /// <summary>
    /// Monitor group types; the hosts parse the group name into it case-insensitively.
    /// </summary>
    public enum MonitorGroupType
    {
        Application,
        BizTalk,
        SqlServer,
        SqlServerInstance,
        BizTalkEnvironment,
        Queues,
        AzureServices,
        Servers,
        FileLocation
    }

    public enum PluginDataFormat
    {
        Xml,
        Json
    }

    /// <summary>
    /// Plug-in names used for logging; the names match the plug-ins' "PluginName" export metadata.
    /// </summary>
    public enum PluginName
    {
        App,
        ReceiveLocation,
        SendPort,
        SendPortGroups,
        LogicApps,
        AzureServiceBusTopics,
        AzureServiceBusQueue,
        HostInstances,
        HostThrottling,
        WebEndpoints,
        DatabaseQuery,
        DatabaseSize,
        NTService,
        File,
        FTP,
        SFTP,
        IBMMQ,
        MSMQ
    }

    public enum ApplicationAuditArtifactType
    {
        Application,
        SendPort,
        ReceiveLocation,
        Orchestration,
        SendPortGroup
    }

    public enum ApplicationAuditOperation
    {
        Start,
        Stop,
        Enlist,
        Unenlist,
        Enable,
        Disable
    }

    public enum BizTalkHostInstanceOperation
    {
        Start,
        Stop,
        Disable
    }
}
