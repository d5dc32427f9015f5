/*
 * Holds a Teams webhook address and the message card text to post to it.
 */
namespace SELVETRO.Common.EntityObjects.Notifier.ExternalNotifications
{
    public class TeamsChannelSettings : ExternalNotificationSettings
    {
        public string TeamsWebHook { get; set; }
        public string MessageCard { get; set; }
    }
}
