/*
 * Contract for a notification channel. It supplies global and per-alarm property schemas as
 * strings, sends one notification per call, and builds its typed settings `T` from channel
 * sections.
 */
using System.Collections.Generic;
using SELVETRO.Common.EntityObjects.Notifier.ExternalNotifications;
using SELVETRO.Notifier.Common;

namespace SELVETRO.Notifier.Common
{
    public interface IChannelNotification<T>
    {
        string GetGlobalPropertiesSchema();
        string GetAlarmPropertiesSchema();
        /// <summary>
        /// The notifications are keyed by monitor group category, with one `MonitorGroupData` per
        /// category.
        /// </summary>
        bool SendNotification(BizTalkEnvironment environment, Alarm alarm, string globalProperties, Dictionary<MonitorGroupTypeName, MonitorGroupData> notifications);
        T GetSettings(List<CustomNotificationChannel> channelSettings);
    }
}
