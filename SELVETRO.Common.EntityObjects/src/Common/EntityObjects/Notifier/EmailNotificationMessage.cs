/*
 * Bundles what one email notification needs: a body, the attachment list and the SMTP server
 * settings. The body carries XML data with an XSLT, the sender, subject and notification type, and
 * an attachment folder with count and size limits. Every member is a plain auto-property with no
 * checks, so any of them may be null, and the numeric limits may be zero.
 */
namespace SELVETRO.Common.EntityObjects.Notifier
{
    public class EmailNotificationMessage
    {
        public EmailMessageBody emailMessageBody { get; set; }

        public EmailAttachments emailAttachments
        {
            get;
            set;
        }

        public SMTPSetting sMTPSetting { get; set; }
    }

    public class EmailMessageBody
    {
        public string xmlData
        {
            get;
            set;
        }

        public string fromDisplayName { get; set; }

        public string fromEmailAddress { get; set; }

        public string xslt
        {
            get;
            set;
        }

        public string attachmentFolder { get; set; }

        /// <summary>
        /// The limit is a whole number of megabytes and starts at 0 when it is not set.
        /// </summary>
        public int maxAttachmentsSizeInMb { get; set; }

        public int maxAttachments { get; set; }


        public string subject { get; set; }

        public string notificationType { get; set; }
    }
}
