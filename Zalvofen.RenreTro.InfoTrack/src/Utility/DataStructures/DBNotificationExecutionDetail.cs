/*
 * Carries one notification execution record as strings, linking execution, alarm, environment and
 * channel ids with property value strings and a DLL name; the class is public but its properties
 * are internal.
 */
namespace Zalvofen.RenreTro.InfoTrack.Utility.DataStructures
{
    public class DBNotificationExecutionDetail
    {
        internal string id { get; set; }
        internal string executionId { get; set; }
        internal string alarmId { get; set; }
        internal string environmentId { get; set; }
        internal string channelId { get; set; }
        internal string alarmPropertiesValues { get; set; }
        internal string globalPropertiesValues { get; set; }
        internal string dllName { get; set; }
    }
}
