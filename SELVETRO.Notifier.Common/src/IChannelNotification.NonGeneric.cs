using System.Collections.Generic;

namespace SELVETRO.Notifier.Common
{
    /// <summary>
    /// Contract every alert channel implements to describe its settings as schemas and deliver
    /// alarms.
    /// </summary>
    public interface IChannelNotification
    {
        // get JSON Schema describing the JSON format that is expected for the Global Properties JSON string. http://json-schema.org
        string GetGlobalPropertiesSchema();
        // get JSON Schema describing the JSON format that is expected for the Alarm Properties JSON string. http://json-schema.org
        string GetAlarmPropertiesSchema();
        /// <summary>
        /// Sends one alarm's monitoring results, grouped by monitor group type, for the given
        /// environment; globalProperties is expected to match the global properties schema.
        /// </summary>
        bool SendNotification(BizTalkEnvironment environment, Alarm alarm, string globalProperties, Dictionary<MonitorGroupTypeName, MonitorGroupData> notifications);
    }
}
