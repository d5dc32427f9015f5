/*
 * Sends HTML mail through MailBee SMTP with settings loaded from the database when the helper is
 * constructed. Two dictionaries translate the stored authentication and SSL enums into MailBee
 * values. SendEmail builds the message and the server, wires the sent and not-sent events, and
 * sends. Any failure ends as a warning. The event handlers log the outcome and update the email
 * history. They key each entry by the first attachment's file name, or by the message id, with the
 * extension removed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Zalvofen.RenreTro.Analytics.Utility.Logging;
using Zalvofen.RenreTro.Analytics.Utility.Database;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using MailBee.Security;
using MailBee.SmtpMail;

using B360Database = Zalvofen.RenreTro.Analytics.Utility.Database.B360Database;

namespace Zalvofen.RenreTro.Analytics.Utility.Common
{
    internal class MailBeeHelper
    {
        /// <summary>
        /// Static, so all instances share the settings loaded most recently. Each new helper
        /// reloads them and replaces the previous ones.
        /// </summary>
        private static SMTPSetting _smptsetting;
        private Dictionary<SMTPAuthentication, MailBee.AuthenticationMethods> authenticationmodes;
        private Dictionary<SMTPSSLMode, SslStartupMode> sslModes;

        public MailBeeHelper()
        {
            _smptsetting = B360Database.MailConfigurationDB.GetSmtpSettings();
            // Missing or blank settings only produce a warning. A null setting makes SendEmail do
            // nothing, while blank values still lead to a send attempt.
            if (_smptsetting == null)
            {
                LogWarning("GetSmtpSetting", "SMTP Setting is not present in the database. Please use the UI to update the correct setting.");
            }
            else if (_smptsetting.serverName == "" || _smptsetting.adminEmailAddress == "")
            {
                LogWarning("GetSmtpSetting", "SMTP Setting is not configured (admin email or server name is blank). Please use the UI to update the correct setting.");
            }
            // An authentication value not listed here throws KeyNotFoundException at lookup in
            // SendEmail, which ends as a warning.
            authenticationmodes = new Dictionary<SMTPAuthentication, MailBee.AuthenticationMethods>()
            {
                { SMTPAuthentication.Anonymous, MailBee.AuthenticationMethods.None },
                { SMTPAuthentication.UsernamePassword, (MailBee.AuthenticationMethods)8 },
                { SMTPAuthentication.IntegratedWindowsAuthOverNtlm, (MailBee.AuthenticationMethods)128 }
            };

            sslModes = new Dictionary<SMTPSSLMode, SslStartupMode>()
            {
                { SMTPSSLMode.None, SslStartupMode.Manual },
                { SMTPSSLMode.Auto, (SslStartupMode)3 }
            };
        }

        public void SendEmail(string displayName, string emailAddress, string subject, string content, bool hasAttachements = false, MemoryStream attachements = null, string attachmentName = null)
        {
            try
            {
                // With no settings loaded, the call returns silently and neither event handler
                // runs, so no history update happens.
                if (_smptsetting != null)
                {
                    MailBee.Global.LicenseKey = Constants.MAILBEE_LICENSEKEY;
                    Smtp mailer = new Smtp();
                    mailer.Message.From.DisplayName = displayName;
                    mailer.Message.From.Email = _smptsetting.adminEmailAddress;
                    mailer.Message.To.AddFromString(emailAddress);
                    mailer.Message.Subject = subject;
                    mailer.Message.BodyHtmlText = content;
                    // Without an attachment, attachmentName becomes the MessageID, which the event
                    // handlers later turn into the email history key.
                    if (hasAttachements)
                        mailer.Message.Attachments.Add(attachements, attachmentName);
                    else
                        mailer.Message.MessageID = attachmentName;

                    SmtpServer server = new SmtpServer();
                    server.Name = _smptsetting.serverName;
                    server.AccountName = _smptsetting.userName;
                    server.Password = _smptsetting.password;
                    // A port outside the Int16 range, such as 70000, throws here and is caught
                    // below.
                    server.Port = Convert.ToInt16(_smptsetting.port);
                    server.AuthMethods = authenticationmodes[_smptsetting.authentication];
                    server.SslMode = sslModes[_smptsetting.sslMode];
                    server.SslProtocol = (SecurityProtocol)4080;
                    mailer.SmtpServers.Add(server);

                    // The handlers are attached before Send, so the send outcome reaches the email
                    // history through them.
                    mailer.MessageNotSent += Mailer_MessageNotSent;
                    mailer.MessageSent += Mailer_MessageSent;
                    mailer.Send();
                }
            }
            catch (Exception ex)
            {
                LogWarning("SendEmail", ex.ToString());
            }
        }

        private void Mailer_MessageSent(object sender, SmtpMessageSentEventArgs e)
        {
            // For a message without attachments and the id "<Weekly.pdf>", the brackets are
            // stripped to give "Weekly.pdf". UpdateEmailHistory then receives "Weekly".
            string fileName = e.MailMessage.HasAttachments ? e.MailMessage.Attachments[0].FilenameOriginal : e.MailMessage.MessageID.Replace("<", string.Empty).Replace(">", string.Empty);
            if (e.MailMessage.HasAttachments)
            {
                LogInfo("SendEmail", string.Format("BizTalk Reporting mail Sent to {0} with the attachement {1}", e.MailMessage.To.AsString, fileName));
            }
            else
            {
                LogInfo("SendEmail", string.Format("BizTalk Reporting mail Sent to {0}", e.MailMessage.To.AsString));
            }
            // Records success under the same key that the not-sent handler would use for a
            // failure.
            DatabaseManager.UpdateEmailHistory(Path.GetFileNameWithoutExtension(fileName), true);
        }

        private void Mailer_MessageNotSent(object sender, SmtpMessageNotSentEventArgs e)
        {
            // Derives the key the same way as on success, then records the failure together with
            // the reason logged just before.
            string fileName = e.MailMessage.HasAttachments ? e.MailMessage.Attachments[0].FilenameOriginal : e.MailMessage.MessageID.Replace("<", string.Empty).Replace(">", string.Empty);
            LogWarning("SendEmail", Convert.ToString(e.Reason));
            DatabaseManager.UpdateEmailHistory(Path.GetFileNameWithoutExtension(fileName), false);
        }

        private void LogInfo(string methodName, string message)
        {
            Logger.Info(AnalyticsServiceType.MailSender, string.Format("{0}:{1}. {2}", "MailBeeHelper", methodName, message));
        }

        private void LogWarning(string methodName, string message)
        {
            // Warnings carry a UTC timestamp on a 12-hour clock with AM/PM. Info lines from
            // LogInfo carry no timestamp.
            Logger.Warn(AnalyticsServiceType.MailSender, string.Format("{0} - {1}:{2}. {3}", DateTime.UtcNow.ToString("MM/dd/yyyy hh:mm:ss.fff tt"), "MailBeeHelper", methodName, message));
        }
    }
}
