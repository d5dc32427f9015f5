/*
 * Holds a Slack channel's gateway URL, access token, user name and target channel name.
 */
namespace SELVETRO.Common.EntityObjects.Notifier.ExternalNotifications
{
    public class SlackSettings : ExternalNotificationSettings
    {
        public string GatewayUrl { get; set; }
        public string AccessToken { get; set; }
        public string UserName { get; set; }
        public string ChannelName { get; set; }
    }
}
