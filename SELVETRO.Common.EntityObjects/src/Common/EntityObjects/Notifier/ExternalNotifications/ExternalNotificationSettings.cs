/*
 * Abstract base for every external channel's settings, with an errors-and-warnings-only flag and
 * the proxy settings.
 */
namespace SELVETRO.Common.EntityObjects.Notifier.ExternalNotifications
{
    public abstract class ExternalNotificationSettings
    {
        public bool NotifyOnlyOnErrorsAndWarnings { get; set; }
        public ProxySettings ProxySettings { get; set; }
    }
}
