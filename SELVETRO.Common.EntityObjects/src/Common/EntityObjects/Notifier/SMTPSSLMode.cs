/*
 * Two SMTP transport modes; NoSSL is 0 and so is the default.
 */
namespace SELVETRO.Common.EntityObjects.Notifier
{
    public enum SMTPSSLMode
    {
        NoSSL,
        DedicatedSSLPort
    }
}
