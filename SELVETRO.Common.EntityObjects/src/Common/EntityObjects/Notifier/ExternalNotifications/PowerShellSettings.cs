/*
 * Holds the script file path for a PowerShell channel, and declares ProxySettings. ProxySettings
 * holds a use flag, a default-credentials flag, the server, domain and credentials, and a port
 * kept as a string.
 */
namespace SELVETRO.Common.EntityObjects.Notifier.ExternalNotifications
{
    public class PowerShellSettings : ExternalNotificationSettings
    {
        public string FilePath { get; set; }
    }
    public class ProxySettings
    {
        public bool UseProxy { get; set; }
        public bool UseDefaultCredentials { get; set; }
        public string ServerName { get; set; }
        public string DomainName { get; set; }
        public string PortName { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
    }
}
