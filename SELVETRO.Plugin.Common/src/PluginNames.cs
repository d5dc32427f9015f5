/*
 * Holds the display names of the monitoring plugins as static string fields, so callers refer to
 * each name through its field.
 */
namespace SELVETRO.Plugin.Common
{
    /// <summary>
    /// The struct has no instance members; it only groups these static names.
    /// </summary>
    public struct PluginNames
    {
        public static string Orchestrations = "Orchestrations";
        /// <summary>
        /// Some values differ from their field names. An underscore in the field name becomes a
        /// space in the value, as in 'Service Instances' and 'System Resources', and DatabaseSize
        /// is spelled 'Database Size'.
        /// </summary>
        public static string Service_Instances = "Service Instances";
        public static string SendPortGroups = "SendPortGroups";
        public static string ReceiveLocations = "ReceiveLocations";
        public static string SendPorts = "SendPorts";

        public static string LogicApps = "LogicApps";
        public static string ApiApps = "ApiApps";
        public static string AzureServiceBusTopics = "AzureServiceBusTopics";

        public static string HostInstances = "HostInstances";
        public static string HostThrottling = "HostThrottling";

        public static string WebEndpoints = "WebEndpoints";
        public static string Database_Query = "Database Query";
        public static string BizTalkHealthMonitor = "BizTalkHealthMonitor";
        public static string DatabaseSize = "Database Size";
        public static string Disks = "Disks";
        public static string System_Resources = "System Resources";
        public static string EventLogs = "EventLogs";
        public static string NTService = "NTService";
        public static string SqlJobs = "SqlJobs";

        public static string File = "File";
        public static string FTP = "FTP";
        public static string SFTP = "SFTP";
        public static string AzureServiceBusQueue = "AzureServiceBusQueue";
        public static string IBMMQ = "IBMMQ";
        public static string MSMQ = "MSMQ";
        public static string BizTalkServerAvailability = "BizTalkServerAvailability";
    }
}
