/*
 * Holds the email channel's To and Cc lists, a use-email flag and two further address lists. No
 * list is set up here, so each one starts null.
 */
using System.Collections.Generic;

namespace SELVETRO.Common.EntityObjects.Notifier.ExternalNotifications
{
    public class SmtpSettings: ExternalNotificationSettings
    {
        public List<string> To { get; set; }
        public List<string> Cc { get; set; }
        public bool UseEmail { get; set; }
        public List<string> UpAlertEmails { get; set; }
        public List<string> AutoCorrectEmails { get; set; }
    }
}
