// Stand-in for MailBee.NET (MailBee.SmtpMail): the SMTP mailer, its servers and its send queue as
// the project's mail code uses them. Send and SubmitToPickupFolder hand the message on to
// System.Net.Mail (SMTP server, or a .eml file in the pickup folder). A queued job is a .eml file
// that is sent as it stands; System.Net.Mail cannot send a stored message, so the queue speaks
// SMTP to the first server itself (TLS and AUTH LOGIN as the server settings say).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Text;
using MailBee.DnsMX;
using MailBee.Mime;
using MailBee.Security;
using Net = System.Net.Mail;

namespace MailBee.SmtpMail
{
    public class SmtpServer
    {
        public string Name { get; set; }
        public int Port { get; set; } = 25;
        public string AccountName { get; set; }
        public string Password { get; set; }
        public AuthenticationMethods AuthMethods { get; set; }
        public SslStartupMode SslMode { get; set; }
        public SecurityProtocol SslProtocol { get; set; }
    }

    public class SmtpServerCollection : List<SmtpServer>
    {
    }

    public class SmtpMessageSentEventArgs : EventArgs
    {
        public SmtpMessageSentEventArgs(MailMessage mailMessage)
        {
            MailMessage = mailMessage;
        }

        public MailMessage MailMessage { get; }
    }

    public class SmtpMessageNotSentEventArgs : EventArgs
    {
        public SmtpMessageNotSentEventArgs(MailMessage mailMessage, string reason)
        {
            MailMessage = mailMessage;
            Reason = reason;
        }

        public MailMessage MailMessage { get; }
        public string Reason { get; }
    }

    // The mailer's log: when enabled, one line per message sent or not sent.
    public class MailLog
    {
        public bool Enabled { get; set; }
        public string Filename { get; set; }
        public LogFormatOptions Format { get; set; }

        public void Clear()
        {
            if (Enabled && File.Exists(Filename))
            {
                File.WriteAllText(Filename, string.Empty);
            }
        }

        internal void Write(string line)
        {
            if (Enabled)
            {
                File.AppendAllText(Filename, DateTime.UtcNow.ToString("u") + " " + line + Environment.NewLine);
            }
        }
    }

    public class Smtp
    {
        private volatile bool abort;

        public static string LicenseKey { get; set; }

        public MailMessage Message { get; } = new MailMessage();
        public SmtpServerCollection SmtpServers { get; } = new SmtpServerCollection();
        public DnsServerCollection DnsServers { get; } = new DnsServerCollection();
        public MailLog Log { get; } = new MailLog();
        public int MaxThreadCount { get; set; }
        public bool IsBusy { get; private set; }
        public List<string> JobsPending { get; } = new List<string>();
        public List<string> JobsSuccessful { get; } = new List<string>();
        public List<string> JobsFailed { get; } = new List<string>();

        public event EventHandler<SmtpMessageSentEventArgs> MessageSent;
        public event EventHandler<SmtpMessageNotSentEventArgs> MessageNotSent;

        /// <summary>Sends Message through the first SMTP server; the outcome is raised as MessageSent or MessageNotSent.</summary>
        public bool Send()
        {
            try
            {
                SmtpServer server = SmtpServers[0];
                using (Net.SmtpClient client = new Net.SmtpClient(server.Name, server.Port))
                using (Net.MailMessage message = ToNetMessage(Message))
                {
                    // SmtpClient.EnableSsl in System.Net.Mail always means STARTTLS after a plain
                    // connect. So a server set to OnConnect is reached with STARTTLS here, not
                    // with TLS from the first byte as MailBee does; RelayFile below does open TLS
                    // on connect.
                    client.EnableSsl = server.SslMode != SslStartupMode.Manual;
                    if (server.AuthMethods != AuthenticationMethods.None && !string.IsNullOrEmpty(server.AccountName))
                    {
                        client.Credentials = new NetworkCredential(server.AccountName, server.Password);
                    }
                    client.Send(message);
                }
            }
            catch (Exception ex)
            {
                return Failed(Message, ex);
            }
            return Succeeded(Message);
        }

        /// <summary>Writes Message as the .eml file folder\filename, led by X-Sender and X-Receiver lines for the queue.</summary>
        public bool SubmitToPickupFolder(string folder, string filename, string senderEmail, string recipients, bool flag)
        {
            string temp = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(temp);
            try
            {
                // With SpecifiedPickupDirectory, SmtpClient writes the message as one .eml file
                // under a generated name. That is why a fresh temporary folder is used and its
                // only file is read back.
                using (Net.SmtpClient client = new Net.SmtpClient { DeliveryMethod = Net.SmtpDeliveryMethod.SpecifiedPickupDirectory, PickupDirectoryLocation = temp })
                using (Net.MailMessage message = ToNetMessage(Message))
                {
                    client.Send(message);
                }
                StringBuilder envelope = new StringBuilder("X-Sender: " + senderEmail + "\r\n");
                // Semicolons become commas because MailAddressCollection.Add takes a
                // comma-separated list.
                foreach (string recipient in Parse(recipients.Replace(';', ',')))
                {
                    envelope.Append("X-Receiver: " + recipient + "\r\n");
                }
                byte[] head = Encoding.ASCII.GetBytes(envelope.ToString());
                byte[] body = File.ReadAllBytes(Directory.GetFiles(temp)[0]);
                File.WriteAllBytes(Path.Combine(folder, filename), head.Concat(body).ToArray());
            }
            finally
            {
                Directory.Delete(temp, true);
            }
            return true;
        }

        /// <summary>Queues the .eml file emlFilename to be sent by SendJobs.</summary>
        public void AddJob(string tag, string emlFilename, bool flag, string senderEmail, string recipients)
        {
            // Only the path is queued here: tag, flag, senderEmail and recipients are ignored.
            // RelayFile then takes the envelope from the file's own X-Sender/X-Receiver lines or
            // its headers.
            JobsPending.Add(emlFilename);
        }

        /// <summary>Sends every pending .eml file in turn; each outcome is raised as MessageSent or MessageNotSent.</summary>
        public void SendJobs()
        {
            IsBusy = true;
            abort = false;
            try
            {
                // Jobs run one after another on the calling thread, so MaxThreadCount has no
                // effect in this stub. Abort is only seen between jobs, so a job already being
                // relayed is finished.
                while (JobsPending.Count > 0 && !abort)
                {
                    string path = JobsPending[0];
                    JobsPending.RemoveAt(0);
                    MailMessage message = new MailMessage { Filename = path };
                    try
                    {
                        RelayFile(SmtpServers[0], path);
                    }
                    catch (Exception ex)
                    {
                        JobsFailed.Add(path);
                        Failed(message, ex);
                        continue;
                    }
                    JobsSuccessful.Add(path);
                    Succeeded(message);
                }
            }
            finally
            {
                IsBusy = false;
            }
        }

        public void Abort()
        {
            abort = true;
        }

        private bool Succeeded(MailMessage message)
        {
            Log.Write("Sent " + (message.Filename ?? message.Subject));
            MessageSent?.Invoke(this, new SmtpMessageSentEventArgs(message));
            return true;
        }

        private bool Failed(MailMessage message, Exception ex)
        {
            Log.Write("Not sent " + (message.Filename ?? message.Subject) + ": " + ex.Message);
            MessageNotSent?.Invoke(this, new SmtpMessageNotSentEventArgs(message, ex.Message));
            return false;
        }

        private static Net.MailMessage ToNetMessage(MailMessage source)
        {
            Net.MailMessage message = new Net.MailMessage
            {
                From = new Net.MailAddress(source.From.Email, source.From.DisplayName),
                Subject = source.Subject,
                Body = source.BodyHtmlText,
                IsBodyHtml = true,
                Priority = source.Priority == MailPriority.Highest ? Net.MailPriority.High : Net.MailPriority.Normal
            };
            foreach (EmailAddress address in source.To)
            {
                message.To.Add(new Net.MailAddress(address.Email, address.DisplayName));
            }
            foreach (Attachment attachment in source.Attachments)
            {
                message.Attachments.Add(new Net.Attachment(new MemoryStream(attachment.Data), attachment.FilenameOriginal));
            }
            if (!string.IsNullOrEmpty(source.MessageID))
            {
                message.Headers["Message-ID"] = source.MessageID.StartsWith("<") ? source.MessageID : "<" + source.MessageID + ">";
            }
            return message;
        }

        // Sends a stored message as it stands: the envelope comes from its X-Sender/X-Receiver
        // lines (left out of the data), else from its From/To/Cc headers.
        private static void RelayFile(SmtpServer server, string path)
        {
            List<string> lines = File.ReadAllText(path).Replace("\r\n", "\n").Split('\n').ToList();
            string sender = null;
            List<string> recipients = new List<string>();
            while (lines.Count > 0 && (lines[0].StartsWith("X-Sender:", StringComparison.OrdinalIgnoreCase) || lines[0].StartsWith("X-Receiver:", StringComparison.OrdinalIgnoreCase)))
            {
                string value = lines[0].Substring(lines[0].IndexOf(':') + 1).Trim();
                if (lines[0].StartsWith("X-Sender:", StringComparison.OrdinalIgnoreCase)) sender = value; else recipients.Add(value);
                lines.RemoveAt(0);
            }
            if (sender == null || recipients.Count == 0)
            {
                Dictionary<string, string> headers = ReadHeaders(lines);
                if (sender == null && headers.ContainsKey("from")) sender = Parse(headers["from"]).First();
                if (recipients.Count == 0)
                {
                    foreach (string name in new[] { "to", "cc" })
                        if (headers.ContainsKey(name)) recipients.AddRange(Parse(headers[name]));
                }
            }

            using (TcpClient tcp = new TcpClient(server.Name, server.Port))
            {
                Stream stream = tcp.GetStream();
                // Both timeouts are in milliseconds, so each read or write may wait 100 seconds.
                tcp.ReceiveTimeout = tcp.SendTimeout = 100000;
                if (server.SslMode == SslStartupMode.OnConnect)
                {
                    stream = StartTls(stream, server.Name);
                }
                StreamReader reader = new StreamReader(stream, Encoding.ASCII);
                Func<string, int, string> command = (line, expected) =>
                {
                    if (line != null)
                    {
                        byte[] bytes = Encoding.UTF8.GetBytes(line + "\r\n");
                        stream.Write(bytes, 0, bytes.Length);
                    }
                    StringBuilder reply = new StringBuilder();
                    string replyLine;
                    do
                    {
                        replyLine = reader.ReadLine() ?? throw new IOException("The SMTP server closed the connection.");
                        reply.AppendLine(replyLine);
                    }
                    while (replyLine.Length > 3 && replyLine[3] == '-');
                    // Only the last line of a multi-line reply is checked, and only by prefix. An
                    // expected value of 25 therefore accepts 250, 251 or any code that starts with
                    // 25.
                    if (!replyLine.StartsWith(expected.ToString()))
                    {
                        throw new IOException("SMTP server answered: " + reply.ToString().Trim());
                    }
                    return reply.ToString();
                };

                command(null, 220);
                string features = command("EHLO " + Dns.GetHostName(), 250);
                if (server.SslMode != SslStartupMode.Manual && server.SslMode != SslStartupMode.OnConnect && features.IndexOf("STARTTLS", StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    command("STARTTLS", 220);
                    stream = StartTls(stream, server.Name);
                    reader = new StreamReader(stream, Encoding.ASCII);
                    command("EHLO " + Dns.GetHostName(), 250);
                }
                if (server.AuthMethods != AuthenticationMethods.None && !string.IsNullOrEmpty(server.AccountName))
                {
                    command("AUTH LOGIN", 334);
                    command(Convert.ToBase64String(Encoding.UTF8.GetBytes(server.AccountName)), 334);
                    command(Convert.ToBase64String(Encoding.UTF8.GetBytes(server.Password ?? string.Empty)), 235);
                }
                command("MAIL FROM:<" + sender + ">", 250);
                foreach (string recipient in recipients)
                {
                    command("RCPT TO:<" + recipient + ">", 25); // 250 or 251
                }
                command("DATA", 354);
                // Lines starting with a dot are doubled, as SMTP asks.
                command(string.Join("\r\n", lines.Select(l => l.StartsWith(".") ? "." + l : l)) + "\r\n.", 250);
                command("QUIT", 221);
            }
        }

        private static Stream StartTls(Stream stream, string host)
        {
            SslStream ssl = new SslStream(stream);
            ssl.AuthenticateAsClient(host);
            return ssl;
        }

        private static Dictionary<string, string> ReadHeaders(List<string> lines)
        {
            Dictionary<string, string> headers = new Dictionary<string, string>();
            string last = null;
            foreach (string line in lines.TakeWhile(l => l.Length > 0))
            {
                if ((line[0] == ' ' || line[0] == '\t') && last != null)
                {
                    headers[last] += " " + line.Trim();
                }
                else if (line.Contains(":"))
                {
                    last = line.Substring(0, line.IndexOf(':')).Trim().ToLowerInvariant();
                    headers[last] = line.Substring(line.IndexOf(':') + 1).Trim();
                }
            }
            return headers;
        }

        private static IEnumerable<string> Parse(string addresses)
        {
            Net.MailAddressCollection parsed = new Net.MailAddressCollection();
            parsed.Add(addresses);
            return parsed.Select(a => a.Address);
        }
    }
}
