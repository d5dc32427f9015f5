/*
 * Message kinds, with ConsolidatedMessage as the zero default. The later members resemble
 * `MonitorGroupTypeName` but in a different order, so their numeric values differ.
 */
namespace SELVETRO.Notifier.Common
{
    public enum MessageType
    {
        ConsolidatedMessage = 0,
        Application,
        BizTalk,
        SqlServer,
        SqlServerInstance,
        BizTalkEnvironment,
        Queues,
        AzureServices,
        FileLocation,
        Servers,
        MessageBoxQuery,
        TrackingDataQuery,
        BAMQuery,
        ESBQuery,
        EDIQuery,
        LogicAppsQuery,
        EventLogQuery,
        ProcessMonitors
    }
}
