// Stand-in for MailBee.NET (MailBee.Mime): the mail message the project's mail code fills in and
// reads back in its sent/not-sent handlers. It is handed on to System.Net.Mail by MailBee.SmtpMail.Smtp.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace MailBee.Mime
{
    public enum MailPriority
    {
        Normal,
        Highest
    }

    public class EmailAddress
    {
        public string DisplayName { get; set; }
        public string Email { get; set; }
    }

    public class EmailAddressCollection : List<EmailAddress>
    {
        public void AddFromString(string addresses)
        {
            Add(addresses);
        }

        // Takes one address or a list separated by commas or semicolons.
        public void Add(string addresses)
        {
            System.Net.Mail.MailAddressCollection parsed = new System.Net.Mail.MailAddressCollection();
            parsed.Add(addresses.Replace(';', ','));
            AddRange(parsed.Select(a => new EmailAddress { DisplayName = a.DisplayName, Email = a.Address }));
        }

        public string AsString
        {
            get { return string.Join(", ", this.Select(a => string.IsNullOrEmpty(a.DisplayName) ? a.Email : "\"" + a.DisplayName + "\" <" + a.Email + ">")); }
        }
    }

    public class Attachment
    {
        public string FilenameOriginal { get; set; }
        internal byte[] Data { get; set; }
    }

    public class AttachmentCollection : List<Attachment>
    {
        public void Add(Stream stream, string filename)
        {
            MemoryStream copy = new MemoryStream();
            stream.CopyTo(copy);
            Add(new Attachment { FilenameOriginal = filename, Data = copy.ToArray() });
        }

        public void Add(string path)
        {
            Add(new Attachment { FilenameOriginal = Path.GetFileName(path), Data = File.ReadAllBytes(path) });
        }
    }

    public class MailMessage
    {
        public EmailAddress From { get; } = new EmailAddress();
        public EmailAddressCollection To { get; } = new EmailAddressCollection();
        public string Subject { get; set; }
        public string BodyHtmlText { get; set; }
        public AttachmentCollection Attachments { get; } = new AttachmentCollection();
        public string MessageID { get; set; }
        public MailPriority Priority { get; set; }

        // The .eml file a queued job was read from.
        public string Filename { get; set; }

        public bool HasAttachments
        {
            get { return Attachments.Count > 0; }
        }
    }
}
