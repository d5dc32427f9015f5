/*
 * Three SMTP sign-in modes; Anonymous is 0 and so is the default value.
 */
namespace SELVETRO.Common.EntityObjects.Notifier
{
    public enum SMTPAuthentication
    {
        Anonymous,
        UsernamePassword,
        IntegratedWindowsAuthOverNtlm
    }
}
