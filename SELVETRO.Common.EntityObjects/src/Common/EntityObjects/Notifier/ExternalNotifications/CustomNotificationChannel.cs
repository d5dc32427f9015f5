/*
 * Describes a custom notification channel by its internal name, its display name and a list of the
 * settings fields it needs.
 */
using System.Collections.Generic;

namespace SELVETRO.Common.EntityObjects.Notifier.ExternalNotifications
{
    public class CustomNotificationChannel
    {
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public List<CustomNotificationChannelSettings> Data { get; set; }
    }
}
