/*
 * Message output formats, where Html is the default zero value.
 */
namespace SELVETRO.Notifier.Common
{
    public enum MessageFormat
    {
        Html = 0,
        Text,
        Json,
        Xml,
        HtmlText
    }
}
