// Stand-in for MailBee.NET (MailBee.dll): the licence setting and option enums the project's mail
// code sets. The licence key is only kept; no key is checked here.
namespace MailBee
{
    public static class Global
    {
        public static string LicenseKey { get; set; }
    }

    // Values as the callers use them: 031 casts 8 for basic and 128 for NTLM authentication.
    public enum AuthenticationMethods
    {
        None = 0,
        SaslLogin = 8,
        SaslNtlm = 128
    }

    public enum LogFormatOptions
    {
        Html
    }
}

namespace MailBee.Security
{
    // Manual starts no TLS; any other mode asks for TLS (System.Net.Mail offers STARTTLS only).
    public enum SslStartupMode
    {
        Manual = 0,
        OnConnect = 1
    }

    public enum SecurityProtocol
    {
        Auto = 0
    }
}

namespace MailBee.DnsMX
{
    using System.Collections.Generic;

    // DNS servers for sending straight to recipients' MX hosts; the stand-in always sends through
    // the SMTP servers it is given, so these are only kept.
    public class DnsServer
    {
        public string Name { get; set; }
    }

    public class DnsServerCollection : List<DnsServer>
    {
    }
}
