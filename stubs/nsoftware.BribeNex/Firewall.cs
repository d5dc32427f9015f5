// Stand-in for nsoftware.BribeNex (an outside FTP/Telnet component): the firewall (proxy) settings
// the FTP and server-availability checks set on it.
namespace nsoftware.BribeNex
{
    public enum FirewallTypes
    {
        fwNone,
        fwTunnel,
        fwSOCKS4,
        fwSOCKS5
    }

    public class Firewall
    {
        public FirewallTypes FirewallType { get; set; }
        public string Host { get; set; }
        public int Port { get; set; }
        public string User { get; set; }
        public string Password { get; set; }
    }
}
