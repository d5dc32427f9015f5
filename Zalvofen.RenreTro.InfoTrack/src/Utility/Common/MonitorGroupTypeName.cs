namespace Zalvofen.RenreTro.InfoTrack.Utility.Common
{
   internal struct MonitorGroupTypeName
    {
        /// <summary>
        /// Maps each monitor group constant to the exact type-name string it holds. Constants and
        /// their strings are not always spelled alike, for example ENVIRONMENT is
        /// "BizTalkEnvironment".
        /// </summary>
        internal const string MONITOR_GROUP_BIZTALK = "BizTalk";
        internal const string MONITOR_GROUP_APPLICATION = "Application";
        internal const string MONITOR_GROUP_SQLINSTANCE = "SqlServerInstance";
        internal const string MONITOR_GROUP_ENVIRONMENT = "BizTalkEnvironment";
        /// <summary>
        /// The casing is mixed: "SQLServer" here, but "SqlServerInstance" above, so case-sensitive
        /// comparisons must match these strings exactly.
        /// </summary>
        internal const string MONITOR_GROUP_SQLSERVER = "SQLServer";
        internal const string MONITOR_GROUP_AZURESERVICES = "AzureServices";
        internal const string MONITOR_GROUP_QUEUES = "Queues";
        internal const string MONITOR_GROUP_FILELOCATION = "FileLocation";
        internal const string MONITOR_GROUP_SERVERS = "Servers";
    }
}
