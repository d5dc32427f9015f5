/*
 * Monitor group categories that `IChannelNotification.SendNotification` uses as keys. Unknown sits
 * in the middle at value 8, which shifts every later member.
 */
namespace SELVETRO.Notifier.Common
{
    public enum MonitorGroupTypeName
    {
        Application,
        BizTalk,
        SqlServer,
        SqlServerInstance,
        BizTalkEnvironment,
        Queues,
        AzureServices,
        Servers,
        Unknown,
        FileLocation,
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
